/*
 * Gives PowerPoint its entry points in order. The constructor publishes the add-in through
 * Globals, whose Application the ribbon's export handlers read. CreateRibbonExtensibilityObject
 * builds the Ribbon, and Startup then subscribes that ribbon to selection changes, so Startup must
 * come after it.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap {
    // the add-in as PowerPoint loads it: created with the host's Application, asked for its ribbon, then started
    public class ThisAddIn {
        private Application application;
        private Ribbon ribbon;

        public ThisAddIn(Application application) {
            this.application = application;
            Globals.ThisAddIn = this;
        }

        public Application Application { get { return application; } }

        public IRibbonExtensibility CreateRibbonExtensibilityObject() {
            ribbon = new Ribbon();
            return ribbon;
        }

        public void Startup() {
            Application.WindowSelectionChange += ribbon.OnSelectionChange;
        }
    }

    internal static class Globals {
        private static ThisAddIn thisAddIn;

        internal static ThisAddIn ThisAddIn { get { return thisAddIn; } set { thisAddIn = value; } }
    }
}
