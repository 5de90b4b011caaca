/*
 * Evidence tool: it starts from the rectangle button and then reshapes the selection into an oval.
 * The oval gets a serial "Evidence: E" label, the default text, frame, fill and line styles, and
 * node tags of type Evidence.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Evidence : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }    // behave as square
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.AutoShapeType = MsoAutoShapeType.msoShapeOval;

            // The same serialName instance is shared with every other shape tool.
            selection.TextRange.Text = serialName.Create("Evidence: E");
            ApplyDefaultTextRange(selection.TextRange);
            ApplyDefaultTextFrame(selection.ShapeRange.TextFrame);
            ApplyDefaultFillFormat(selection.ShapeRange.Fill);
            ApplyDefaultLineFormat(selection.ShapeRange.Line);
            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_NODE, "Evidence");
        }
    }
}
