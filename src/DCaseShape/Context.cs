/*
 * Context tool: it reuses the rectangle button, then turns the selected shape into a rounded
 * rectangle. The shape gets a serial "Context: C" label, the default text, frame, fill and line
 * styles, and node tags of type Context.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Context : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.AutoShapeType = MsoAutoShapeType.msoShapeRoundedRectangle;

            selection.TextRange.Text = serialName.Create("Context: C");
            ApplyDefaultTextRange(selection.TextRange);
            ApplyDefaultTextFrame(selection.ShapeRange.TextFrame);
            ApplyDefaultFillFormat(selection.ShapeRange.Fill);
            ApplyDefaultLineFormat(selection.ShapeRange.Line);
            // Because it is tagged as a node, DCaseElement later parses this text for the name and
            // description.
            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_NODE, "Context");
        }
    }
}
