/*
 * Holds the drain settings, a machine link flag and a length threshold, and maps them to a "drain"
 * XML element with one child per value. FromXmlElement matches child names after lowercasing them,
 * ignores unknown elements and leaves a property unchanged when its element is missing. The
 * constructor applies SetDefaults first.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class DrainSettings : SettingsErrorHandler
    {
        public DrainSettings() { SetDefaults(); }

        public bool MachineLink { get; set; }

        public float LengthThreshold { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("drain");

            XmlElement __subElement = doc.CreateElement("machine_link");
            __subElement.InnerText = this.MachineLink.ToString();
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("length_threshold");
            // Two decimals in the invariant culture, so 100 is written as "100.00" and a value
            // such as 12.346 reads back as 12.35 on a later load.
            __subElement.InnerText = this.LengthThreshold.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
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
                        case "machine_link":
                            MachineLink = (bool)ValidateSetting(this, __elementValue, __elementName, MachineLink, errors);
                            break;

                        case "length_threshold":
                            LengthThreshold = (float)ValidateSetting(this, __elementValue, __elementName, LengthThreshold, errors);
                            break;
                    }

                    #endregion Switch
                }
            }
        }

        public void SetDefaults()
        {
            MachineLink = false;
            // These values stay in place for any element that FromXmlElement does not find.
            LengthThreshold = 100.0f;
        }
    }
}
