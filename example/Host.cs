using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;

namespace DCap.Example {
    // does PowerPoint's part on the stand-in in stubs/: loads DCap as PowerPoint does, and acts as its user
    public class Host : IRibbonUI {
        private Application application = new Application();
        private Ribbon ribbon;
        private int invalidated;

        public Host() {
            ThisAddIn addIn = new ThisAddIn(application);
            // The ribbon must exist before Startup, which subscribes its OnSelectionChange;
            // Ribbon_Load then gives it this host as its IRibbonUI.
            ribbon = (Ribbon)addIn.CreateRibbonExtensibilityObject();
            // The XML is unused; a missing Ribbon.xml resource still fails here.
            ribbon.GetCustomUI("Microsoft.PowerPoint.Presentation");
            ribbon.Ribbon_Load(this);
            addIn.Startup();
        }

        public Application Application { get { return application; } }
        public Ribbon Ribbon { get { return ribbon; } }
        public int Invalidated { get { return invalidated; } }

        public void Invalidate() {
            // Counted so tests can see that the ribbon asked for a redraw.
            invalidated++;
        }

        // the user clicks a toggle button of the D-Case tab
        public void Toggle(string id, bool pressed) {
            ribbon.OnToggle(new Control(id), pressed);
        }

        public bool IsPressed(string id) {
            return ribbon.GetPressed(new Control(id));
        }

        // the user chooses a node and drags a rectangle: the shape on the slide that it became
        public Shape Draw(string id, float left, float top) {
            Toggle(id, true);
            application.DrawRectangle(left, top, 120, 60);
            // The last shape, not DrawRectangle's result: the add-in may replace the rectangle, as
            // a Module becomes a group.
            Shapes shapes = application.ActiveWindow.View.Slide.Shapes;
            return shapes[shapes.Count];
        }

        // the user chooses a link and draws it from begin to end
        public Shape Link(string id, Shape begin, Shape end) {
            Toggle(id, true);
            return application.DrawConnector(begin, end);
        }

        public class Control : IRibbonControl {
            private string id;

            public Control(string id) {
                this.id = id;
            }

            public string Id { get { return id; } }
        }
    }
}
