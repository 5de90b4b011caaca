using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Module : Base {
        private float CENTI = (float)28.346;

        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            Shape module = CreateModule(selection);
            selection.ShapeRange.Delete();

            ApplyDefaultFillFormat(module.Fill);
            ApplyDefaultLineFormat(module.Line);
            ApplyTags(module.Tags, DCaseFile.TAG_KIND_GROUP, "Module");
            module.GroupItems[2].TextFrame.VerticalAnchor = MsoVerticalAnchor.msoAnchorTop;
            module.GroupItems[2].TextFrame.MarginTop = 0.1f * CENTI;
        }

        private Shape CreateModule(Selection selection) {
            Slide dNow = Globals.ThisAddIn.Application.ActiveWindow.View.Slide;

            // create modul header
            float top = selection.ShapeRange.Top;
            float left = selection.ShapeRange.Left;
            float hTop = top + (float)(selection.ShapeRange.Height * 0.25);
            float hRight = left + (float)(selection.ShapeRange.Width * 0.4);
            float[,] points = {
                              { left, top },
                              { hRight, top },
                              { hRight, hTop },
                              { left, hTop },
                              { left, top }
                              };
            Shape hexagon = dNow.Shapes.AddPolyline(points);
            Shape innerHexagon = dNow.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, selection.ShapeRange.Left, selection.ShapeRange.Top + hexagon.Height, selection.ShapeRange.Width, selection.ShapeRange.Height - hexagon.Height);
            ApplyDefaultTextRange(innerHexagon.TextFrame.TextRange);
            innerHexagon.TextFrame.TextRange.Text = serialName.Create("Module: D");
            ApplyTags(innerHexagon.Tags, DCaseFile.TAG_KIND_NODE, "Module");

            return dNow.Shapes.Range(new string[] { hexagon.Name, innerHexagon.Name }).Group();
        }
    }
}
