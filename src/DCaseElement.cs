using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using DCap.Properties;

namespace DCap {
    /// <summary>
    /// One D-Case element read from a tagged shape. Kind stays UNKNOWN for shapes without a known
    /// DCASE_KIND tag, and ToString then yields nothing.
    /// </summary>
    public struct DCaseElement {
        /// <summary>
        /// The code relies only on group 2 (name, trimmed) and group 4 (description, kept as is) of
        /// this resource pattern.
        /// </summary>
        private static Regex regex = new Regex(Resources.RegexDCaseParameters);
        public DCaseFile.Kind kind;
        public string type;
        public string name;
        public string id;      // for logical
        public string description;     // only for node
        public string source;  // only for link
        public string target;  // only for link
        public bool hasWarning;
        public string warning;

        public DCaseElement(Microsoft.Office.Interop.PowerPoint.Shape shape, Microsoft.Office.Interop.PowerPoint.Slide slide) {
            kind = DCaseFile.Kind.UNKNOWN;
            type = shape.Tags[DCaseFile.TAG_TYPE];
            name = "";
            // Shape Id is appended directly, so type "Goal" and Id 12 give "Goal12"; connectors
            // resolve their ends to this same form.
            id = type + shape.Id; // omit underscore here
            source = "";
            target = "";
            description = "";
            hasWarning = false;
            warning = "";

            string kindTag = shape.Tags[DCaseFile.TAG_KIND];

            if (kindTag == DCaseFile.TAG_KIND_NODE) {
                kind = DCaseFile.Kind.NODE;
                Match match = regex.Match(shape.TextFrame.TextRange.Text);
                // With no match these groups have no captures, so name and description stay empty.
                if (match.Groups[2].Captures.Count > 0) {
                    name = match.Groups[2].Captures[0].Value.Trim();
                }
                if (match.Groups[4].Captures.Count > 0) {
                    description = match.Groups[4].Captures[0].Value;
                }
            } else if (kindTag == DCaseFile.TAG_KIND_LINK) {
                kind = DCaseFile.Kind.LINK;
                Microsoft.Office.Interop.PowerPoint.ConnectorFormat connector = shape.ConnectorFormat;
                // Each end gets a note even when it is fine, because the combined warning always
                // lists both ends.
                string sourceWarning = null;
                string targetWarning = null;

                // Connectors must be connected to an object on a slide, but does not need to be grouped.
                if (connector.BeginConnected == Microsoft.Office.Core.MsoTriState.msoFalse) { // kind of TriState
                    // the connector is not connected to an object
                    hasWarning = true;
                    sourceWarning = String.Format(Resources.FormatNoObject, "source");
                } else {
                    try {
                        if (connector.BeginConnectedShape.Tags[DCaseFile.TAG_DCASE] != DCaseFile.TAG_DCASE) {
                            // the connector is connected to an object, but it is not DCASE
                            hasWarning = true;
                            sourceWarning = String.Format(Resources.FormatInvalidObject, "source");
                        } else {
                            // A connector ending on a tagged Module group gets the group branch
                            // below, so source becomes the id of the group's node subshape,
                            // matching the exported node.
                            DCaseElement sourceElement = new DCaseElement(connector.BeginConnectedShape, slide);
                            source = sourceElement.id;
                            sourceWarning = String.Format("source is {0}:{1}", sourceElement.type, sourceElement.name);
                        }
                    } catch (COMException) {
                        // unless connected to an object on a slide, but the object is not grouped
                        hasWarning = true;
                        sourceWarning = String.Format(Resources.FormatOutsideOfGroup, "source");
                    }
                }

                if (connector.EndConnected == Microsoft.Office.Core.MsoTriState.msoFalse) { // not same as connector.EndConnected == false
                    // the connector is not connected to an object
                    hasWarning = true;
                    targetWarning = String.Format(Resources.FormatNoObject, "target");
                } else {
                    try {
                        if (connector.EndConnectedShape.Tags[DCaseFile.TAG_DCASE] != DCaseFile.TAG_DCASE) {
                            // the connector is connected to an object, but it is not DCASE
                            hasWarning = true;
                            targetWarning = String.Format(Resources.FormatInvalidObject, "target");
                        } else {
                            DCaseElement targetElement = new DCaseElement(connector.EndConnectedShape, slide);
                            target = targetElement.id;
                            targetWarning = String.Format("target is {0}:{1}", targetElement.type, targetElement.name);
                        }
                    } catch (COMException) {
                        // unless connected to an object on a slide, but the object is not grouped
                        hasWarning = true;
                        targetWarning = String.Format(Resources.FormatOutsideOfGroup, "target");
                    }
                }
                
                if (hasWarning) {
                    // Slide number and type head the warning; the source and target lines follow.
                    warning = String.Format("{0}\r\n· {1}\r\n· {2}", String.Format(Resources.FormatObjectAndSlide, type, slide.SlideNumber), sourceWarning, targetWarning);
                    // A warned link keeps name empty and is never exported.
                    return; // stop here if this element has warnings
                }
                // Links have no text of their own, so the exported name repeats the id.
                name = id;  // set the ID as the name
            } else if (kindTag == DCaseFile.TAG_KIND_GROUP) {
                // ShapeToElement never builds an element from an msoGroup shape, so this branch
                // serves connector ends on a group. The first NODE subshape wins; with none, kind
                // stays UNKNOWN.
                foreach (Microsoft.Office.Interop.PowerPoint.Shape subShape in shape.GroupItems) {
                    DCaseElement subElement = new DCaseElement(subShape, slide);
                    if (subElement.kind == DCaseFile.Kind.NODE) {
                        kind = subElement.kind;
                        id = subElement.id;
                        name = subElement.name;
                        description = subElement.description;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Used through String.Join in SlideToString. Only node name and description are
        /// XML-escaped; type, id and link fields go out verbatim.
        /// </summary>
        public override String ToString() {
            if (kind == DCaseFile.Kind.NODE) {
                return String.Format("<dcase:node type=\"{0}\" id=\"{1}\" name=\"{2}\">\n<dcase:description>{3}</dcase:description>\n<dcase:properties/>\n</dcase:node>", type, id, SecurityElement.Escape(name), SecurityElement.Escape(description));
            } else if (kind == DCaseFile.Kind.LINK) {
                return String.Format("<dcase:link type=\"{0}\" id=\"{1}\" name=\"{2}\" source=\"{3}\" target=\"{4}\">\n<dcase:description/>\n<dcase:properties/>\n</dcase:link>", type, id, name, source, target);
            } else {
                return "";
            }
        }
    }
}
