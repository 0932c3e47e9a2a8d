/*
 * Holds coverage display settings (trigger, direction use, alternating color and marker size) and
 * maps them to a "coverage" XML element with one child per value. The color is stored by name and
 * resolved again when read. FromXmlElement matches child names after lowercasing and leaves a
 * value unchanged when its element is missing. SetDefaults, called by the constructor, fills every
 * property.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;

namespace Mivatix.Common
{
    public class CoverageSettings : SettingsErrorHandler
    {
        public AutomationType Trigger { get; set; }

        public bool UseDirection { get; set; }

        public Color AlternatingColor { get; set; }

        public int MarkerSize { get; set; }

        public CoverageSettings() { SetDefaults(); }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("coverage");
            XmlElement __subElement = doc.CreateElement("use_direction");

            // bool.ToString writes "True" or "False".
            __subElement.InnerText = this.UseDirection.ToString();
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("trigger");
            // The trigger is written as its decimal byte value, not as its enum name.
            __subElement.InnerText = ((byte)Trigger).ToString("D");
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("color");
            // Color.Name is the color's name for named colors. For a color built from ARGB values
            // it is a hexadecimal string instead.
            __subElement.InnerText = AlternatingColor.Name;
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("marker_size");
            __subElement.InnerText = this.MarkerSize.ToString();
            __element.AppendChild(__subElement);

            return __element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement __element = (XmlElement)node.ChildNodes[i];
                    string __elementName = __element.Name.ToLower();
                    string __elementValue = __element.InnerText;

                    #region Switch

                    switch (__elementName)
                    {
                        case "use_direction":
                            UseDirection = (bool)ValidateSetting(this, __elementValue, __elementName, UseDirection, errors);
                            break;

                        case "trigger":
                            Trigger = (AutomationType)ValidateSetting(this, __elementValue, __elementName, Trigger, errors);
                            break;

                        case "color":
                            // The validated string is resolved with Color.FromName. A name that is
                            // not a known color, such as the hex string written for a custom ARGB
                            // color, yields a color whose IsKnownColor is false, and that color is
                            // replaced by DeepSkyBlue.
                            AlternatingColor = Color.FromName((string)ValidateSetting(this,
                                __elementValue, __elementName, AlternatingColor.Name, errors));
                            if (!AlternatingColor.IsKnownColor)
                                AlternatingColor = Color.DeepSkyBlue;
                            break;

                        case "marker_size":
                            MarkerSize = (int)ValidateSetting(this, __elementValue, __elementName, MarkerSize, errors);
                            break;
                    }

                    #endregion Switch
                }
            }
        }

        /// <summary>
        /// DeepSkyBlue here matches the fallback that FromXmlElement applies to unknown color
        /// names.
        /// </summary>
        public void SetDefaults()
        {
            MarkerSize = 7;
            UseDirection = false;
            Trigger = AutomationType.Autosteer;
            AlternatingColor = Color.DeepSkyBlue;
        }
    }
}
