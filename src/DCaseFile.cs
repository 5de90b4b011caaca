/*
 * Converts PowerPoint slides into dcase XML documents. A load method clears the shared items and
 * warnings lists, then passes each slide to SlideToString, which walks the slide's shapes through
 * ShapeToElement and renders them as DCaseElement values, storing one fragment per slide. A slide
 * with any warning yields an empty fragment. SaveToFile must follow a load and writes each
 * non-empty fragment inside a dcase root element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DCap.Properties;

namespace DCap {
    public class DCaseFile {
        public enum Kind { NODE, LINK, UNKNOWN };
        /// <summary>
        /// Base.ApplyTags writes these same literal keys and values, so the two must stay in step
        /// for tagged shapes to be recognised.
        /// </summary>
        public const string TAG_DCASE = "DCASE";
        public const string TAG_KIND = "DCASE_KIND";
        public const string TAG_KIND_NODE = "DCASE_KIND_NODE";
        public const string TAG_KIND_LINK = "DCASE_KIND_LINK";
        public const string TAG_KIND_GROUP = "DCASE_KIND_GROUP";
        public const string TAG_TYPE = "DCASE_TYPE";
        /// <summary>
        /// Holds one fragment per loaded slide, in slide order. An empty string marks a slide with
        /// no elements or with warnings.
        /// </summary>
        private List<string> items = new List<string>();
        private List<string> warnings = new List<string>();
        private bool exportAll;

        public List<String> Warnings { get { return warnings; } }

        public void LoadFromSlide(Microsoft.Office.Interop.PowerPoint.Slide slide) {
            items.Clear();
            warnings.Clear();
            exportAll = false;

            string content = SlideToString(slide);
            if (warnings.Count == 0 && content.Length == 0) {
                warnings.Add(Resources.MessageNoObject);
                return;
            }
            items.Add(content);
        }
        
        public void LoadFromSlides(Microsoft.Office.Interop.PowerPoint.Slides slides) {
            items.Clear();
            warnings.Clear();
            exportAll = true;

            int size = 0;
            string content;
            // Empty fragments are still added so that each index matches its slide's position,
            // which SaveToFile uses for file numbering.
            foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in slides) {
                content = SlideToString(slide);
                items.Add(content);
                size += content.Length;
            }
            // Warnings are shared across all slides, so a warning on any slide suppresses this
            // message.
            if (warnings.Count == 0 && size == 0) {
                warnings.Add(Resources.MessageNoObject);
            }
        }

        public void SaveToFile(string fileName) {
            if (exportAll) {
                string ext = System.IO.Path.GetExtension(fileName);
                // For example, C:\out\case.xml gives the base C:\out\case, and the third slide (i
                // = 2) is saved as C:\out\case_003.xml.
                string baseName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(fileName), System.IO.Path.GetFileNameWithoutExtension(fileName));
                for (int i = 0; i < items.Count; i++) {
                    if (items[i].Length > 0) {
                        SaveToFile(String.Format("{0}_{1:000}{2}", baseName, (i + 1), ext), items[i]);
                    }
                }
            } else {
                SaveToFile(fileName, items[0]);
            }
        }

        private void SaveToFile(string fileName, string contents) {
            using (System.IO.StreamWriter sw = System.IO.File.CreateText(fileName)) {
                // The id is the file name without its extension, followed by a yyyyMMddHHmmss
                // stamp of the local time.
                string id = System.IO.Path.GetFileNameWithoutExtension(fileName) + DateTime.Now.ToString("yyyyMMddHHmmss");
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                sw.WriteLine(String.Format("<dcase:dcase xmlns:dcase=\"http://www.dependable-os.net/2010/06/dcase\" id=\"{0}\">", id));
                sw.WriteLine("<dcase:description/>");
                sw.WriteLine("<dcase:properties/>");
                sw.WriteLine(contents);
                sw.WriteLine("</dcase:dcase>");
            }
        }

        private string SlideToString(Microsoft.Office.Interop.PowerPoint.Slide slide) {
            List<DCaseElement> nodes = new List<DCaseElement>();
            List<DCaseElement> links = new List<DCaseElement>();

            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in slide.Shapes) {
                ShapeToElement(shape, slide, nodes, links);
            }
            // This counts warnings for the whole load, so once one slide has produced a warning,
            // every later slide also returns an empty fragment.
            if (warnings.Count == 0) {
                // String.Join calls each element's ToString to get its XML. Nodes are written
                // before links.
                string ns = (nodes.Count > 0) ? String.Format("<dcase:nodes>\n{0}\n</dcase:nodes>\n", String.Join("\n", nodes)) : "";
                string ls = (links.Count > 0) ? String.Format("<dcase:links>\n{0}\n</dcase:links>\n", String.Join("\n", links)) : "";
                return ns + ls;
            } else {
                return "";
            }
        }
        
        private void ShapeToElement(Microsoft.Office.Interop.PowerPoint.Shape shape, Microsoft.Office.Interop.PowerPoint.Slide slide, List<DCaseElement> nodes, List<DCaseElement> links) {
            
            // A group shape is not converted itself; its members are visited recursively at any
            // depth.
            if (shape.Type == Microsoft.Office.Core.MsoShapeType.msoGroup) {
                foreach (Microsoft.Office.Interop.PowerPoint.Shape subShape in shape.GroupItems) {
                    ShapeToElement(subShape, slide, nodes, links);
                }
            } else {
                DCaseElement element = new DCaseElement(shape, slide);
                // Warned elements are not emitted, and shapes whose kind tag is neither node nor
                // link are dropped without a warning.
                if (element.hasWarning) {
                    warnings.Add(element.warning);
                } else if (element.kind == Kind.NODE) {
                    nodes.Add(element);
                } else if (element.kind == Kind.LINK) {
                    links.Add(element);
                }
            }
        }
    }
}
