/*
 * Module tool: it replaces the drawn rectangle with a group made of a tab-like header polyline and
 * a body rectangle beneath it. CreateModule builds both parts from the selection's bounds and tags
 * the body as the Module node. Draw then deletes the original shape, styles and tags the group,
 * and adjusts the body's text frame.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.DCaseShape {
    class Module : Base {
        /// <summary>
        /// This is points per centimetre (72 / 2.54), so 0.1f * CENTI is a 1 mm margin.
        /// </summary>
        private float CENTI = 28.346f;

        public override MsoAutoShapeType originalShapeType { get { return MsoAutoShapeType.msoShapeRectangle; } }
        protected override string originalButtonIdMso { get { return "ShapeRectangle"; } }

        public override void Draw(Selection selection) {
            Shape module = CreateModule(selection);
            // The original shape can only be deleted after CreateModule has read its geometry.
            selection.ShapeRange.Delete();

            ApplyDefaultFillFormat(module.Fill);
            ApplyDefaultLineFormat(module.Line);
            ApplyTags(module.Tags, DCaseFile.TAG_KIND_GROUP, "Module");
            // GroupItems is 1-based, so item 2 is the body, which was added after the header.
            module.GroupItems[2].TextFrame.VerticalAnchor = MsoVerticalAnchor.msoAnchorTop;
            module.GroupItems[2].TextFrame.MarginTop = 0.1f * CENTI;
        }

        private Shape CreateModule(Selection selection) {
            Slide slide = Globals.ThisAddIn.Application.ActiveWindow.View.Slide;

            // create module header
            float top = selection.ShapeRange.Top;
            float left = selection.ShapeRange.Left;
            // The header spans 40% of the width and 25% of the height. For example, a 200×100
            // selection at (0,0) gives a header from (0,0) to (80,25).
            float hBottom = top + (float)(selection.ShapeRange.Height * 0.25);
            float hRight = left + (float)(selection.ShapeRange.Width * 0.4);
            float[,] points = {
                              { left, top },
                              { hRight, top },
                              { hRight, hBottom },
                              { left, hBottom },
                              { left, top }
                              };
            // The point list returns to its first corner, which closes the outline.
            Shape header = slide.Shapes.AddPolyline(points);
            // The body starts under the header and fills the rest of the selection's height.
            Shape body = slide.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, selection.ShapeRange.Left, selection.ShapeRange.Top + header.Height, selection.ShapeRange.Width, selection.ShapeRange.Height - header.Height);
            ApplyDefaultTextRange(body.TextFrame.TextRange);
            body.TextFrame.TextRange.Text = serialName.Create("Module: D");
            ApplyTags(body.Tags, DCaseFile.TAG_KIND_NODE, "Module");

            return slide.Shapes.Range(new string[] { header.Name, body.Name }).Group();
        }
    }
}
