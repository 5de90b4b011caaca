/*
 * Keeps at most one chosen DCaseShape object, from the moment a D-Case button is toggled until
 * PowerPoint reports the shape drawn with it. OnToggle presses the chosen object's tool.
 * PowerPoint releases that tool after the drag and selects the new shape, and OnSelectionChange
 * then hands that selection to the chosen object to draw. The export handlers build a DCaseFile
 * from one slide or from all slides and pass it to Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using DCap.DCaseShape;

namespace DCap {
    // the D-Case tab: a toggle button for each DCaseShape class (its id is the class name) and the exports
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility {
        private IRibbonUI ribbon;
        private List<Base> shapes = new List<Base> { new Goal(), new Strategy(), new Context(), new Evidence(), new Monitor(), new Undeveloped(), new Module(), new SupportedBy(), new InContextOf() };
        private Base chosen;

        public string GetCustomUI(string ribbonID) {
            using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream("DCap.Ribbon.xml"))) {
                return reader.ReadToEnd();
            }
        }

        public void Ribbon_Load(IRibbonUI ribbonUI) {
            ribbon = ribbonUI;
        }

        public void OnToggle(IRibbonControl control, bool pressed) {
            // Cancelling first releases the previous object's tool, so switching buttons or
            // unpressing one leaves no earlier tool pressed.
            if (chosen != null) {
                chosen.CancelOriginalButton();
                chosen = null;
            }
            if (pressed) {
                // The control id must equal one of the class names in shapes, such as "Goal" or
                // "SupportedBy".
                chosen = shapes.Find(shape => shape.GetType().Name == control.Id);
                chosen.ExecuteOriginalButton();
            }
            // Invalidate makes Office ask getPressed again, so only the chosen button shows
            // pressed.
            ribbon.Invalidate();
        }

        public bool GetPressed(IRibbonControl control) {
            return chosen != null && chosen.GetType().Name == control.Id;
        }

        // PowerPoint has released its tool and selected the shape the user drew with it
        public void OnSelectionChange(Microsoft.Office.Interop.PowerPoint.Selection selection) {
            // Both conditions must hold: the chosen tool has been released, and the selected shape
            // has the type the chosen object draws with. A shape made with another PowerPoint tool
            // while a button is chosen therefore stays plain.
            if (chosen != null && !chosen.IsPressedOriginalButton() && selection.ShapeRange.AutoShapeType == chosen.originalShapeType) {
                chosen.Draw(selection);
                chosen = null;
                ribbon.Invalidate();
            }
        }

        public void OnExportSlide(IRibbonControl control) {
            DCaseFile file = new DCaseFile();
            file.LoadFromSlide(Globals.ThisAddIn.Application.ActiveWindow.View.Slide);
            Save(file);
        }

        public void OnExportAllSlides(IRibbonControl control) {
            DCaseFile file = new DCaseFile();
            file.LoadFromSlides(Globals.ThisAddIn.Application.ActivePresentation.Slides);
            Save(file);
        }

        // warnings instead of a file
        private void Save(DCaseFile file) {
            if (file.Warnings.Count > 0) {
                MessageBox.Show(String.Join("\r\n", file.Warnings), "D-Case");
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Filter = "D-Case (*.dcase)|*.dcase";
                if (dialog.ShowDialog() == DialogResult.OK) {
                    file.SaveToFile(dialog.FileName);
                }
            }
        }
    }
}
