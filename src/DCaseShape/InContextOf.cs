/*
 * InContextOf tool: it borrows the straight arrow connector button. The selected connector is
 * styled as a black double line with a triangle head and tagged as an InContextOf link.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System.Drawing;

namespace DCap.DCaseShape {
    class InContextOf : Base {
        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeMixed; } }    // behave as a line pattern button
        protected override string originalButtonIdMso { get { return "ShapeStraightConnectorArrow"; } }

        public override void Draw(Selection selection) {
            selection.ShapeRange.Line.Style = MsoLineStyle.msoLineThinThin;
            selection.ShapeRange.Line.EndArrowheadStyle = MsoArrowheadStyle.msoArrowheadTriangle;
            selection.ShapeRange.Line.ForeColor.RGB = Color.Black.ToArgb();
            // ApplyDefaultLineFormat is not used here because it would reset this weight to 1.5.
            selection.ShapeRange.Line.Weight = 3;
            // As a link, it exports only when both ends are attached to shapes tagged DCASE.
            ApplyTags(selection.ShapeRange.Tags, DCaseFile.TAG_KIND_LINK, "InContextOf");
        }
    }
}
