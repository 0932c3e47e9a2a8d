/*
 * Groups five settings objects (manifold, sensor, controller, look-ahead and line acquisition) and
 * saves and loads them together as child elements of one XML element. The constructor creates all
 * five and then resets them through SetDefaults. ToXmlElement asks each object for its own
 * element, and FromXmlElement sends each child element to the matching object by its lower-cased
 * name. An object whose element is missing from the XML keeps its current values. If an element
 * name appears twice, the later element is read over the earlier one.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class ControlUnitSettings : SettingsErrorHandler
    {
        public ControllerSettings controllerCfg;
        public LookAheadSettings lookaheadCfg;
        public ManifoldSettings manifoldCfg;
        public AngleSensorSettings sensorCfg;
        public LineAcquisitionSettings lineAcquistionCfg;

        /// <summary>
        /// All five fields must be assigned before SetDefaults runs, because SetDefaults calls
        /// SetDefaults on each of them and a null field would throw.
        /// </summary>
        public ControlUnitSettings()
        {
            manifoldCfg = new ManifoldSettings();
            sensorCfg = new AngleSensorSettings();
            controllerCfg = new ControllerSettings();
            lookaheadCfg = new LookAheadSettings();
            lineAcquistionCfg = new LineAcquisitionSettings();
            SetDefaults();
        }

        /// <summary>
        /// Create xml element
        /// </summary>
        /// <param name="doc">Parent element's xml document</param>
        /// <param name="name">The name of the element.</param>
        /// <returns>The newly created xml element</returns>
        public XmlElement ToXmlElement(XmlDocument doc, string name)
        {
            // The caller chooses the outer element's name. The child names come from each settings
            // object, and loading matches children by name, not by their order.
            var result = doc.CreateElement(name);
            result.AppendChild(manifoldCfg.ToXmlElement(doc));
            result.AppendChild(sensorCfg.ToXmlElement(doc));
            result.AppendChild(controllerCfg.ToXmlElement(doc));
            result.AppendChild(lookaheadCfg.ToXmlElement(doc));
            result.AppendChild(lineAcquistionCfg.ToXmlElement(doc));
            return result;
        }

        /// <summary>
        /// Populate values from an xml node.
        /// </summary>
        /// <param name="node">Node to start processing at</param>
        /// <param name="errors">List to record settings errors</param>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            int maxIndex = node.ChildNodes.Count - 1;
            for (int index = 0; index <= maxIndex; index++)
            {
                // The exact type check skips text, whitespace and comment nodes, so only real
                // child elements reach the switch.
                if (node.ChildNodes[index].GetType() == typeof(XmlElement))
                {
                    var childElement = (XmlElement)node.ChildNodes[index];
                    // Lower-casing makes matching ignore case, so both "Manifold" and "MANIFOLD"
                    // load manifoldCfg. Unknown names are ignored.
                    switch (childElement.Name.ToLower())
                    {
                        case "manifold":
                            manifoldCfg.FromXmlElement(childElement, errors);
                            break;
                        case "sensor":
                        // "wheel" is a second accepted name for the same sensor settings. Both
                        // names load into sensorCfg.
                        case "wheel":
                            sensorCfg.FromXmlElement(childElement, errors);
                            break;
                        case "controller":
                            controllerCfg.FromXmlElement(childElement, errors);
                            break;
                        case "look_ahead":
                            lookaheadCfg.FromXmlElement(childElement, errors);
                            break;
                        case "line_acquisition":
                            lineAcquistionCfg.FromXmlElement(childElement, errors);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Reset all properties to default values.
        /// </summary>
        public void SetDefaults()
        {
            controllerCfg.SetDefaults();
            manifoldCfg.SetDefaults();
            sensorCfg.SetDefaults();
            lookaheadCfg.SetDefaults();
            lineAcquistionCfg.SetDefaults();
        }
    }
}
