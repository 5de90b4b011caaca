/*
 * Goal tool: it keeps the rectangle drawn by the rectangle button and labels it with a serial
 * "Goal: G" name. It then applies the default text, fill and line styles and tags the shape as a
 * Goal node.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Goal : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.AutoShapeType = MsoAutoShapeType.msoShapeRectangle;

            selection.TextRange.Text = serialName.Create("Goal: G");
            ApplyDefaultTextRange(selection.TextRange);
            ApplyDefaultFillFormat(selection.ShapeRange.Fill);
            ApplyDefaultLineFormat(selection.ShapeRange.Line);

            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_NODE, "Goal");

            // Unlike the other node tools, this one skips ApplyDefaultTextFrame, so only the top
            // anchor is set and the top margin keeps its default.
            selection.ShapeRange.TextFrame.VerticalAnchor = MsoVerticalAnchor.msoAnchorTop;
        }
    }
}
