/*
 * Shared base for the D-Case shape tools. Each subclass names a built-in PowerPoint shape button
 * to reuse and, in Draw, restyles and tags the shape in the given Selection. The button helpers
 * press or release that built-in button through the command bars, and the Apply helpers set the
 * common text, frame, fill, line and tag defaults.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing;

namespace DCap.DCaseShape {
    public abstract class Base {
        /// <summary>
        /// This field is static, so a single instance is shared by every subclass.
        /// </summary>
        protected static SerialName serialName = new SerialName();
        public abstract MsoAutoShapeType originalShapeType { get; }
        protected abstract string originalButtonIdMso { get; }

        public abstract void Draw(Selection selection);

        public bool IsPressedOriginalButton() {
            return Globals.ThisAddIn.Application.CommandBars.GetPressedMso(originalButtonIdMso);
        }

        public void ExecuteOriginalButton() {
            // Running the same control both presses and releases it, so each helper first checks
            // the pressed state to avoid undoing it.
            if (!IsPressedOriginalButton()) {
                Globals.ThisAddIn.Application.CommandBars.ExecuteMso(originalButtonIdMso);
            }
        }

        public void CancelOriginalButton() {
            if (IsPressedOriginalButton()) {
                Globals.ThisAddIn.Application.CommandBars.ExecuteMso(originalButtonIdMso);
            }
        }

        protected void ApplyDefaultTextRange(TextRange textRange) {
            textRange.Font.Color.RGB = Color.Black.ToArgb();
            textRange.Font.Size = 11;
            textRange.ParagraphFormat.Alignment = PpParagraphAlignment.ppAlignLeft;
        }

        protected void ApplyDefaultTextFrame(TextFrame textFrame) {
            textFrame.VerticalAnchor = MsoVerticalAnchor.msoAnchorTop;
            textFrame.MarginTop = 0;
        }

        protected void ApplyDefaultFillFormat(FillFormat fillFormat) {
            // ToArgb orders red and blue differently from Office's RGB value, but black and white
            // have equal channels, so the result is unaffected.
            fillFormat.ForeColor.RGB = Color.White.ToArgb();
        }

        protected void ApplyDefaultLineFormat(LineFormat lineFormat) {
            lineFormat.ForeColor.RGB = Color.Black.ToArgb();
            lineFormat.Weight = 1.5f;
        }

        /// <summary>
        /// Kind should be one of DCaseFile's TAG_KIND values, since DCaseElement compares against
        /// those.
        /// </summary>
        protected void ApplyTags(Tags tags, string kind, string type) {
            tags.Add("DCASE", "DCASE");
            tags.Add("DCASE_KIND", kind);
            tags.Add("DCASE_TYPE", type);
        }
    }
}
