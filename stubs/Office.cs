// stand-in for Office's Microsoft.Office.Core, which PowerPoint hands its add-ins:
// only the members that DCap and its example call
namespace Microsoft.Office.Core {
    /// <summary>
    /// msoTrue is 1 in this stub, unlike Office, where it is -1.
    /// </summary>
    public enum MsoTriState { msoFalse, msoTrue }
    public enum MsoShapeType { msoAutoShape, msoGroup }
    public enum MsoAutoShapeType { msoShapeMixed, msoShapeRectangle, msoShapeRoundedRectangle, msoShapeOval, msoShapeParallelogram, msoShapeDiamond }
    public enum MsoVerticalAnchor { msoAnchorTop }
    public enum MsoLineStyle { msoLineSingle, msoLineThinThin }
    public enum MsoArrowheadStyle { msoArrowheadTriangle }
    public enum MsoArrowheadWidth { msoArrowheadWide }
    public enum MsoArrowheadLength { msoArrowheadLong }

    public interface IRibbonExtensibility {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonControl {
        string Id { get; }
    }

    public interface IRibbonUI {
        void Invalidate();
    }

    // PowerPoint's built-in drawing tools: one is pressed at a time
    public class CommandBars {
        private string pressed;

        public void ExecuteMso(string idMso) {
            pressed = (pressed == idMso) ? null : idMso;
        }

        public bool GetPressedMso(string idMso) {
            return pressed == idMso;
        }
    }
}
