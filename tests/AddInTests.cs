/*
 * Checks the ribbon through Host. Choosing a D-Case button presses a built-in tool, and drawing
 * with that tool tags the shape and releases both button and tool. Shapes from PowerPoint's own
 * tools stay untagged. Every callback named in the ribbon XML must exist on Ribbon with the
 * signature Office calls it with.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DCap.Example;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;

// the add-in is one per process, as in PowerPoint
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DCap.Tests {
    public class AddInTests {
        [Fact]
        public void DrawsANodeWithTheChosenTool() {
            Host host = new Host();
            host.Toggle("Goal", true);
            Assert.True(host.Application.CommandBars.GetPressedMso("ShapeRectangle"));
            // Counting before the drag lets the later assertion prove that the selection change
            // refreshed the ribbon, not only the toggle.
            int invalidated = host.Invalidated;

            Shape goal = host.Application.DrawRectangle(10, 10, 120, 60);
            Assert.Equal("DCASE_KIND_NODE", goal.Tags["DCASE_KIND"]);
            Assert.Equal("Goal", goal.Tags["DCASE_TYPE"]);
            Assert.False(host.Application.CommandBars.GetPressedMso("ShapeRectangle"));
            Assert.False(host.IsPressed("Goal"));
            Assert.True(host.Invalidated > invalidated);

            // numbered per prefix: a Strategy between two Goals leaves the Goals' count alone
            int serial = int.Parse(goal.TextFrame.TextRange.Text.Substring("Goal: G".Length));
            // Example: if the Goal reads "Goal: G3", serial is 3; the Strategy keeps its own
            // count, and the next Goal must read "Goal: G4".
            Assert.StartsWith("Strategy: S", host.Draw("Strategy", 10, 100).TextFrame.TextRange.Text);
            Assert.Equal(String.Format("Goal: G{0}", serial + 1), host.Draw("Goal", 10, 200).TextFrame.TextRange.Text);
        }

        [Fact]
        public void DrawsAModuleAsAGroup() {
            Host host = new Host();
            Shape module = host.Draw("Module", 10, 10);
            // A count of one shows that only the group remains at the top of the slide.
            Assert.Equal(1, host.Application.ActiveWindow.View.Slide.Shapes.Count);
            Assert.Equal(MsoShapeType.msoGroup, module.Type);
            Assert.Equal("DCASE_KIND_GROUP", module.Tags["DCASE_KIND"]);
            Shape node = module.GroupItems.Cast<Shape>().Single(shape => shape.Tags["DCASE_KIND"] == "DCASE_KIND_NODE");
            Assert.Equal("Module", node.Tags["DCASE_TYPE"]);
            Assert.StartsWith("Module: D", node.TextFrame.TextRange.Text);
            Assert.Equal(MsoVerticalAnchor.msoAnchorTop, node.TextFrame.VerticalAnchor);
            Assert.True(node.TextFrame.MarginTop > 0);
        }

        [Fact]
        public void DrawsALinkBetweenTwoNodes() {
            Host host = new Host();
            Shape link = host.Link("SupportedBy", host.Draw("Goal", 10, 10), host.Draw("Strategy", 10, 100));
            Assert.Equal("DCASE_KIND_LINK", link.Tags["DCASE_KIND"]);
            Assert.Equal("SupportedBy", link.Tags["DCASE_TYPE"]);
            Assert.False(host.IsPressed("SupportedBy"));
        }

        [Fact]
        public void ReleasesTheChosenTool() {
            Host host = new Host();
            host.Toggle("Goal", true);
            host.Toggle("SupportedBy", true);
            // Choosing the link cancels the Goal first, so only the connector tool stays pressed.
            Assert.False(host.Application.CommandBars.GetPressedMso("ShapeRectangle"));
            Assert.False(host.IsPressed("Goal"));
            Assert.True(host.Application.CommandBars.GetPressedMso("ShapeStraightConnectorArrow"));

            host.Toggle("SupportedBy", false);
            Assert.False(host.Application.CommandBars.GetPressedMso("ShapeStraightConnectorArrow"));
            Assert.False(host.IsPressed("SupportedBy"));

            // PowerPoint's own tools draw plain shapes, also when the user takes one while a Goal is chosen
            host.Application.CommandBars.ExecuteMso("ShapeRectangle");
            // With no D-Case button chosen, OnSelectionChange does nothing, and the missing DCASE
            // tag reads as "".
            Assert.Equal("", host.Application.DrawRectangle(10, 10, 120, 60).Tags["DCASE"]);
            host.Toggle("Goal", true);
            // Pressing the connector tool releases the rectangle tool that the Goal pressed. The
            // connector's type also differs from the one the Goal waits for, so the connector
            // stays untagged.
            host.Application.CommandBars.ExecuteMso("ShapeStraightConnectorArrow");
            Assert.Equal("", host.Application.DrawConnector(null, null).Tags["DCASE"]);
        }

        [Fact]
        public void RibbonCallbacksTakeWhatOfficePasses() {
            // Every attribute of the embedded ribbon XML whose name starts with "on" or "get" is
            // taken as a callback method name.
            XDocument ui = XDocument.Parse(new Ribbon().GetCustomUI("Microsoft.PowerPoint.Presentation"));
            foreach (XAttribute callback in ui.Descendants().Attributes().Where(attribute => attribute.Name.LocalName.StartsWith("on") || attribute.Name.LocalName.StartsWith("get"))) {
                string element = callback.Parent.Name.LocalName;
                Type[] parameters;
                // Office passes IRibbonUI to customUI's onLoad, a control and the pressed state to
                // a toggle button's onAction, and only the control to the others; only getPressed
                // returns bool.
                if (element == "customUI") {
                    parameters = new Type[] { typeof(IRibbonUI) };
                } else if (element == "toggleButton" && callback.Name == "onAction") {
                    parameters = new Type[] { typeof(IRibbonControl), typeof(bool) };
                } else {
                    parameters = new Type[] { typeof(IRibbonControl) };
                }
                Type returns = (callback.Name == "getPressed") ? typeof(bool) : typeof(void);
                // GetMethod gives null when no public method takes these parameters, so ?. makes
                // the check fail with the callback's name as the message.
                Assert.True(typeof(Ribbon).GetMethod(callback.Value, parameters)?.ReturnType == returns, callback.Value);
            }
        }
    }
}
