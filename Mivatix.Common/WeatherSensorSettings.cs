/*
 * Holds a weather sensor's type and port name, and maps them to a "weathersensor" XML element with
 * a "type" child and a "port" child. FromXmlElement reads the children back by lowercase name and
 * ignores unknown ones.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class WeatherSensorSettings : SettingsErrorHandler
    {
        public ExtSensorType Type { get; set; }

        public String Port { get; set; }

        /// <summary>
        /// Unlike the constructors of the other settings classes here, this one does not call
        /// SetDefaults. Type therefore starts at the enum's zero value and Port at null until
        /// SetDefaults or FromXmlElement sets them.
        /// </summary>
        public WeatherSensorSettings() { }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("weathersensor");
            XmlElement __subElement = doc.CreateElement("type");

            // The type is written as its decimal byte value, not as its enum name.
            __subElement.InnerText = ((byte)Type).ToString("D");
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("port");
            __subElement.InnerText = this.Port;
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
                        case "type":
                            this.Type = (ExtSensorType)ValidateSetting(this, __elementValue, __elementName, this.Type, errors);
                            break;

                        case "port":
                            // A missing "port" element leaves Port as it was, which is null if
                            // SetDefaults was never called.
                            this.Port = (string)ValidateSetting(this, __elementValue, __elementName, this.Port, errors);
                            break;
                    }

                    #endregion Switch
                }
            }
        }

        public void SetDefaults()
        {
            this.Type = ExtSensorType.None;
            this.Port = "COM4";
        }
    }
}
