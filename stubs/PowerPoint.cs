// stand-in for PowerPoint and its interop assembly Microsoft.Office.Interop.PowerPoint:
// slides and shapes kept in memory, only the members that DCap and its example call
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint {
    public enum PpParagraphAlignment { ppAlignLeft }

    public class Application {
        private CommandBars commandBars = new CommandBars();
        private Presentation presentation = new Presentation();
        private Window window;

        public event Action<Selection> WindowSelectionChange;

        public Application() {
            window = new Window(presentation.Slides);
        }

        public CommandBars CommandBars { get { return commandBars; } }
        public Window ActiveWindow { get { return window; } }
        public Presentation ActivePresentation { get { return presentation; } }

        // the user drags a rectangle with the pressed "ShapeRectangle" tool
        public Shape DrawRectangle(float left, float top, float width, float height) {
            return Draw("ShapeRectangle", shapes => shapes.AddShape(MsoAutoShapeType.msoShapeRectangle, left, top, width, height));
        }

        // the user draws with the pressed "ShapeStraightConnectorArrow" tool; a null end is left loose
        public Shape DrawConnector(Shape begin, Shape end) {
            return Draw("ShapeStraightConnectorArrow", shapes => {
                Shape connector = shapes.Add(MsoShapeType.msoAutoShape, MsoAutoShapeType.msoShapeMixed);
                connector.ConnectorFormat = new ConnectorFormat(connector, begin, end);
                return connector;
            });
        }

        // then PowerPoint releases the tool, selects the new shape and tells the add-ins
        private Shape Draw(string idMso, Func<Shapes, Shape> add) {
            // DrawRectangle and DrawConnector have no counterpart on PowerPoint's Application.
            // They act out a user's drag: they throw if the matching built-in tool is not pressed,
            // release the tool, and only then raise WindowSelectionChange, which PowerPoint raises
            // by itself whenever the selection changes.
            if (!commandBars.GetPressedMso(idMso)) {
                throw new InvalidOperationException(String.Format("{0} is not pressed", idMso));
            }
            Shape shape = add(window.View.Slide.Shapes);
            commandBars.ExecuteMso(idMso);
            if (WindowSelectionChange != null) {
                WindowSelectionChange(new Selection(shape));
            }
            return shape;
        }
    }

    public class Presentation {
        private Slides slides = new Slides();

        public Presentation() {
            slides.Add();
        }

        public Slides Slides { get { return slides; } }
    }

    public class Window {
        private View view;

        public Window(Slides slides) {
            view = new View(slides);
        }

        public View View { get { return view; } }
    }

    public class View {
        private Slides slides;
        private Slide slide;

        public View(Slides slides) {
            this.slides = slides;
            GotoSlide(1);
        }

        public Slide Slide { get { return slide; } }

        public void GotoSlide(int index) {
            slide = slides[index];
        }
    }

    public class Slides : IEnumerable {
        private List<Slide> slides = new List<Slide>();

        public Slide this[int index] { get { return slides[index - 1]; } }

        /// <summary>
        /// Takes no arguments and always appends, unlike PowerPoint's Slides.Add, which needs an
        /// index and a layout and inserts the slide there.
        /// </summary>
        public Slide Add() {
            Slide slide = new Slide(slides.Count + 1);
            slides.Add(slide);
            return slide;
        }

        public IEnumerator GetEnumerator() {
            return slides.GetEnumerator();
        }
    }

    public class Slide {
        private int slideNumber;
        private Shapes shapes;
        internal int lastId;

        public Slide(int slideNumber) {
            this.slideNumber = slideNumber;
            shapes = new Shapes(this);
        }

        public int SlideNumber { get { return slideNumber; } }
        public Shapes Shapes { get { return shapes; } }
    }

    // the shapes at the top of a slide, or in a group
    public class Shapes : IEnumerable {
        internal List<Shape> items = new List<Shape>();
        internal Slide slide;

        internal Shapes(Slide slide) {
            this.slide = slide;
        }

        public int Count { get { return items.Count; } }
        public Shape this[int index] { get { return items[index - 1]; } }

        internal Shape Add(MsoShapeType type, MsoAutoShapeType autoShapeType) {
            Shape shape = new Shape(++slide.lastId, type, autoShapeType);
            shape.parent = this;
            items.Add(shape);
            return shape;
        }

        public Shape AddShape(MsoAutoShapeType type, float left, float top, float width, float height) {
            Shape shape = Add(MsoShapeType.msoAutoShape, type);
            shape.Left = left;
            shape.Top = top;
            shape.Width = width;
            shape.Height = height;
            return shape;
        }

        public Shape AddPolyline(float[,] points) {
            float left = float.MaxValue, top = float.MaxValue, right = float.MinValue, bottom = float.MinValue;
            for (int i = 0; i < points.GetLength(0); i++) {
                left = Math.Min(left, points[i, 0]);
                right = Math.Max(right, points[i, 0]);
                top = Math.Min(top, points[i, 1]);
                bottom = Math.Max(bottom, points[i, 1]);
            }
            return AddShape(MsoAutoShapeType.msoShapeMixed, left, top, right - left, bottom - top);
        }

        public ShapeRange Range(string[] names) {
            return new ShapeRange(items.FindAll(shape => Array.IndexOf(names, shape.Name) >= 0));
        }

        public IEnumerator GetEnumerator() {
            return items.GetEnumerator();
        }
    }

    public class Shape {
        public readonly int Id;
        public readonly string Name;
        public readonly MsoShapeType Type;
        public MsoAutoShapeType AutoShapeType;
        public float Left, Top, Width, Height;
        public readonly Tags Tags = new Tags();
        private readonly TextFrame textFrame = new TextFrame();
        public readonly FillFormat Fill = new FillFormat();
        public readonly LineFormat Line = new LineFormat();
        /// <summary>
        /// These two fields stay null on other kinds of shape, so reading through them gives a
        /// NullReferenceException. PowerPoint raises a COMException instead for ConnectorFormat on
        /// a non-connector and for GroupItems on a non-group.
        /// </summary>
        public ConnectorFormat ConnectorFormat;  // a connector's only
        public Shapes GroupItems;  // a group's only
        internal Shapes parent;

        internal Shape(int id, MsoShapeType type, MsoAutoShapeType autoShapeType) {
            Id = id;
            Name = String.Format("Shape {0}", id);
            Type = type;
            AutoShapeType = autoShapeType;
        }

        // a group holds no text of its own
        public TextFrame TextFrame {
            get {
                if (Type == MsoShapeType.msoGroup) {
                    throw new COMException("a group has no text frame");
                }
                return textFrame;
            }
        }
    }

    // the selected shapes: DCap selects one at a time, so what is read comes from the first
    public class ShapeRange {
        private List<Shape> shapes;

        internal ShapeRange(List<Shape> shapes) {
            this.shapes = shapes;
        }

        public MsoAutoShapeType AutoShapeType {
            get { return shapes[0].AutoShapeType; }
            set { shapes.ForEach(shape => shape.AutoShapeType = value); }
        }
        public float Left { get { return shapes[0].Left; } }
        public float Top { get { return shapes[0].Top; } }
        public float Width { get { return shapes[0].Width; } }
        public float Height { get { return shapes[0].Height; } }
        public Tags Tags { get { return shapes[0].Tags; } }
        public TextFrame TextFrame { get { return shapes[0].TextFrame; } }
        public FillFormat Fill { get { return shapes[0].Fill; } }
        public LineFormat Line { get { return shapes[0].Line; } }

        public void Delete() {
            shapes.ForEach(shape => shape.parent.items.Remove(shape));
        }

        // moves the shapes into a new group in their place
        public Shape Group() {
            Shape group = shapes[0].parent.Add(MsoShapeType.msoGroup, MsoAutoShapeType.msoShapeMixed);
            group.GroupItems = new Shapes(group.parent.slide);
            Delete();
            foreach (Shape shape in shapes) {
                shape.parent = group.GroupItems;
                group.GroupItems.items.Add(shape);
            }
            return group;
        }
    }

    public class Selection {
        private Shape shape;

        internal Selection(Shape shape) {
            this.shape = shape;
        }

        public ShapeRange ShapeRange { get { return new ShapeRange(new List<Shape> { shape }); } }
        public TextRange TextRange { get { return shape.TextFrame.TextRange; } }
    }

    // a tag never added reads as ""
    public class Tags {
        private Dictionary<string, string> tags = new Dictionary<string, string>();

        public string this[string Name] { get { return tags.ContainsKey(Name) ? tags[Name] : ""; } }

        public void Add(string Name, string Value) {
            tags[Name] = Value;
        }
    }

    // where a connector's ends are glued: a connector in a group cannot reach a shape outside that group
    public class ConnectorFormat {
        private Shape connector, begin, end;

        internal ConnectorFormat(Shape connector, Shape begin, Shape end) {
            this.connector = connector;
            this.begin = begin;
            this.end = end;
        }

        public MsoTriState BeginConnected { get { return (begin != null) ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public MsoTriState EndConnected { get { return (end != null) ? MsoTriState.msoTrue : MsoTriState.msoFalse; } }
        public Shape BeginConnectedShape { get { return Reach(begin); } }
        public Shape EndConnectedShape { get { return Reach(end); } }

        private Shape Reach(Shape shape) {
            if (connector.parent != connector.parent.slide.Shapes && shape.parent != connector.parent) {
                throw new COMException("the connected shape is outside of the connector's group");
            }
            return shape;
        }
    }

    public class TextFrame {
        public readonly TextRange TextRange = new TextRange();
        public MsoVerticalAnchor VerticalAnchor;
        public float MarginTop;
    }

    public class TextRange {
        public string Text = "";
        public readonly Font Font = new Font();
        public readonly ParagraphFormat ParagraphFormat = new ParagraphFormat();
    }

    public class Font {
        public readonly ColorFormat Color = new ColorFormat();
        public float Size;
    }

    public class ParagraphFormat {
        public PpParagraphAlignment Alignment;
    }

    public class ColorFormat {
        public int RGB;
    }

    public class FillFormat {
        public readonly ColorFormat ForeColor = new ColorFormat();
    }

    public class LineFormat {
        public readonly ColorFormat ForeColor = new ColorFormat();
        public float Weight;
        public MsoLineStyle Style;
        public MsoArrowheadStyle EndArrowheadStyle;
        public MsoArrowheadWidth EndArrowheadWidth;
        public MsoArrowheadLength EndArrowheadLength;
    }
}
