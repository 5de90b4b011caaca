/*
 * Drives the add-in from Main as a user would. The Host constructor loads DCap, each Draw presses
 * a D-Case button and drags a rectangle with the tool that button pressed, each Link glues a
 * connector between two drawn shapes, and the export reads the active slide.
 */
using System;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.Example {
    // one user's session: each node, a Module and links, then "Export slide" and its save dialog
    static class Program {
        /// <summary>
        /// Windows Forms dialogs, such as the SaveFileDialog that the export opens, need a
        /// single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static void Main() {
            Host host = new Host();
            Shape goal = host.Draw("Goal", 260, 20);
            // This replaces the text the node was drawn with. The line before \r becomes the
            // exported name and the rest becomes its description.
            goal.TextFrame.TextRange.Text = "Goal: G1\rThe system is safe";
            Shape context = host.Draw("Context", 460, 20);
            Shape strategy = host.Draw("Strategy", 260, 120);
            strategy.TextFrame.TextRange.Text = "Strategy: S1\rArgue over each hazard";
            Shape module = host.Draw("Module", 20, 220);
            Shape evidence = host.Draw("Evidence", 180, 220);
            Shape monitor = host.Draw("Monitor", 340, 220);
            Shape undeveloped = host.Draw("Undeveloped", 500, 220);
            host.Link("InContextOf", goal, context);
            host.Link("SupportedBy", goal, strategy);
            host.Link("SupportedBy", strategy, module);
            host.Link("SupportedBy", strategy, evidence);
            host.Link("SupportedBy", strategy, monitor);
            host.Link("SupportedBy", strategy, undeveloped);

            Console.WriteLine("Export slide: choose the .dcase file in the save dialog");
            host.Ribbon.OnExportSlide(new Host.Control("ExportSlide"));
        }
    }
}
