/*
 * Undeveloped tool: it starts from the rectangle button and then reshapes the selection into a
 * diamond. The diamond gets a serial "Undeveloped: U" label, the default text, frame, fill and
 * line styles, and node tags of type Undeveloped.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Undeveloped : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }  // behave as square
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.AutoShapeType = MsoAutoShapeType.msoShapeDiamond;

            // The same serialName instance is shared with every other shape tool.
            selection.TextRange.Text = serialName.Create("Undeveloped: U");
            ApplyDefaultTextRange(selection.TextRange);
            ApplyDefaultTextFrame(selection.ShapeRange.TextFrame);
            ApplyDefaultFillFormat(selection.ShapeRange.Fill);
            ApplyDefaultLineFormat(selection.ShapeRange.Line);
            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_NODE, "Undeveloped");
        }
    }
}
