/*
 * Checks what DCaseFile makes of slides drawn through Host: the XML written for nodes and links,
 * one file per slide that holds D-Case shapes, the warnings given instead of a file, and how a
 * node's text splits into name and description. xUnit builds a new instance for each test, so each
 * test gets its own temporary folder, which Dispose deletes with its contents.
 */
using System;
using System.IO;
using DCap.Example;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;

namespace DCap.Tests {
    public class ExportTests : IDisposable {
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ExportTests() {
            Directory.CreateDirectory(folder);
        }

        public void Dispose() {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ExportsTheSlide() {
            Host host = new Host();
            Shape goal = host.Draw("Goal", 10, 10);
            // The angle brackets check that the description is written escaped, and the \r ends
            // the name G1.
            goal.TextFrame.TextRange.Text = "Goal: G1\rThe system is <safe>";
            Shape strategy = host.Draw("Strategy", 10, 100);
            Shape module = host.Draw("Module", 200, 100);
            Shape supportedBy = host.Link("SupportedBy", goal, strategy);
            Shape inContextOf = host.Link("InContextOf", strategy, module);

            DCaseFile file = new DCaseFile();
            file.LoadFromSlide(host.Application.ActiveWindow.View.Slide);
            Assert.Empty(file.Warnings);
            file.SaveToFile(Path.Combine(folder, "slide.dcase"));
            string text = File.ReadAllText(Path.Combine(folder, "slide.dcase"));
            // Node ids are the type name followed by the shape's Id, for example "Goal3" for a
            // shape whose Id is 3.
            Assert.Contains(String.Format("<dcase:node type=\"Goal\" id=\"Goal{0}\" name=\"G1\">\n<dcase:description>The system is &lt;safe&gt;</dcase:description>", goal.Id), text);
            // A Module's id, and the target of a link to it, come from the second member of its
            // group (GroupItems counts from 1), not from the group shape.
            Assert.Contains(String.Format("<dcase:node type=\"Module\" id=\"Module{0}\" name=\"D", module.GroupItems[2].Id), text);
            Assert.Contains(String.Format("<dcase:link type=\"SupportedBy\" id=\"SupportedBy{0}\" name=\"SupportedBy{0}\" source=\"Goal{1}\" target=\"Strategy{2}\">", supportedBy.Id, goal.Id, strategy.Id), text);
            Assert.Contains(String.Format("<dcase:link type=\"InContextOf\" id=\"InContextOf{0}\" name=\"InContextOf{0}\" source=\"Strategy{1}\" target=\"Module{2}\">", inContextOf.Id, strategy.Id, module.GroupItems[2].Id), text);
        }

        [Fact]
        public void ExportsEachSlideThatHoldsSomething() {
            Host host = new Host();
            host.Application.ActivePresentation.Slides.Add();
            host.Application.ActivePresentation.Slides.Add();
            host.Draw("Goal", 10, 10);
            host.Application.ActiveWindow.View.GotoSlide(3);
            host.Draw("Strategy", 10, 10);

            DCaseFile file = new DCaseFile();
            file.LoadFromSlides(host.Application.ActivePresentation.Slides);
            Assert.Empty(file.Warnings);
            // SaveToFile writes one file per slide that has content, adding the slide number in
            // three digits: slide 3 gives name_003.dcase, and the empty slide 2 gives no file.
            file.SaveToFile(Path.Combine(folder, "name.dcase"));
            Assert.Contains("type=\"Goal\"", File.ReadAllText(Path.Combine(folder, "name_001.dcase")));
            Assert.False(File.Exists(Path.Combine(folder, "name_002.dcase")));
            Assert.Contains("type=\"Strategy\"", File.ReadAllText(Path.Combine(folder, "name_003.dcase")));
        }

        [Fact]
        public void WarnsInsteadOfExporting() {
            Host host = new Host();
            DCaseFile file = new DCaseFile();
            file.LoadFromSlides(host.Application.ActivePresentation.Slides);
            Assert.Equal(new string[] { "There is no D-Case object to export." }, file.Warnings);

            host.Draw("Goal", 10, 10);
            host.Application.ActivePresentation.Slides.Add();
            host.Application.ActiveWindow.View.GotoSlide(2);
            // Only the slide passed in is read, so slide 2 warns even though slide 1 holds a Goal.
            // The single warning also shows that a new load replaces the earlier load's warnings.
            file.LoadFromSlide(host.Application.ActiveWindow.View.Slide);
            Assert.Equal(new string[] { "There is no D-Case object to export." }, file.Warnings);

            Shape goal = host.Draw("Goal", 10, 10);
            goal.TextFrame.TextRange.Text = "Goal: G1";
            // A null end leaves the link's target unglued.
            host.Link("SupportedBy", goal, null);
            // PowerPoint's own rectangle tool, pressed while no D-Case button is chosen, makes a
            // target with no D-Case tags.
            host.Application.CommandBars.ExecuteMso("ShapeRectangle");
            host.Link("InContextOf", goal, host.Application.DrawRectangle(200, 10, 120, 60));
            Shape strategy = host.Draw("Strategy", 10, 100);
            // Text without a "Strategy: " prefix is taken whole as the name, hence "Strategy:S2"
            // in the warning.
            strategy.TextFrame.TextRange.Text = "S2";
            Shape grouped = host.Link("SupportedBy", goal, strategy);
            // Grouping the link with its target but not with its source leaves the Goal outside
            // the link's group, so reading the source fails and is reported.
            host.Application.ActiveWindow.View.Slide.Shapes.Range(new string[] { grouped.Name, strategy.Name }).Group();

            string[] warnings = {
                "SupportedBy link on slide 2\r\n· source is Goal:G1\r\n· target is not connected to any object",
                "InContextOf link on slide 2\r\n· source is Goal:G1\r\n· target is connected to an object that is not D-Case",
                "SupportedBy link on slide 2\r\n· source is connected to an object outside of the link's group\r\n· target is Strategy:S2"
            };
            file.LoadFromSlide(host.Application.ActiveWindow.View.Slide);
            Assert.Equal(warnings, file.Warnings);
            // All slides give the same three warnings, because slide 1's lone Goal has no links to
            // report.
            file.LoadFromSlides(host.Application.ActivePresentation.Slides);
            Assert.Equal(warnings, file.Warnings);
        }

        /// <summary>
        /// The prefix is dropped. Text without a prefix is the whole name. With several lines, the
        /// first line after the prefix is the name and the rest, \r kept, is the description.
        /// </summary>
        [Theory]
        [InlineData("Goal: G1", "G1", "")]
        [InlineData("The system is safe", "The system is safe", "")]
        [InlineData("Goal: G1\rfirst\rsecond", "G1", "first\rsecond")]
        public void ReadsNameAndDescriptionFromTheText(string text, string name, string description) {
            Host host = new Host();
            Shape goal = host.Draw("Goal", 10, 10);
            goal.TextFrame.TextRange.Text = text;
            DCaseElement element = new DCaseElement(goal, host.Application.ActiveWindow.View.Slide);
            Assert.Equal(name, element.name);
            Assert.Equal(description, element.description);
        }
    }
}
