/*
 * SupportedBy tool: it borrows the straight arrow connector button. The selected connector is
 * styled as a single line with a wide, long triangle head and the default black 1.5 point line,
 * then tagged as a SupportedBy link.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class SupportedBy : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeMixed; } }    // behave as line
        protected override string originalButtonIdMso { get { return "ShapeStraightConnectorArrow"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.Line.Style = MsoLineStyle.msoLineSingle;
            selection.ShapeRange.Line.EndArrowheadStyle = MsoArrowheadStyle.msoArrowheadTriangle;
            selection.ShapeRange.Line.EndArrowheadWidth = MsoArrowheadWidth.msoArrowheadWide;
            selection.ShapeRange.Line.EndArrowheadLength = MsoArrowheadLength.msoArrowheadLong;
            // This call sets only colour and weight, so the arrowhead settings above remain in
            // place.
            ApplyDefaultLineFormat(selection.ShapeRange.Line);
            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_LINK, "SupportedBy");
        }
    }
}
