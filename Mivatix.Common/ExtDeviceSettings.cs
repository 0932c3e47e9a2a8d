using System;
using System.Xml;
using System.IO;
using System.Globalization;
using System.IO.Ports;
using System.Collections.Generic;

namespace Mivatix.Common
{
    /// <summary>
    /// Settings for an external rate-controller device. Serial line parameters depend on the device
    /// type and are not stored.
    /// </summary>
    public class ExtDeviceSettings : SettingsErrorHandler
    {
        public ExtDeviceSettings()
        {
            SetDefaults();
        }
        /// <summary>
        /// The map filename.
        /// </summary>
        public string Map { get; set; }
        public string MapName {
            // Returns an empty string when no map is set. Otherwise it returns the file name
            // without its folder or extension.
            get { return string.IsNullOrEmpty(Map) ? "" : Path.GetFileNameWithoutExtension(Map); }
        }

        /// <summary>
        /// The name of this variable rate control device. This value is only used for CAN rate controllers.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The variable rate control port number
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// Variable rate controller type
        /// </summary>
        public ExtDevType Type {get;set;}

        /// <summary>
        /// Scaling factor
        /// </summary>
        public float Scale { get; set; }

        /// <summary>
        /// The variable rate control baud rate.
        /// </summary>
        public int BaudRate
        {
            get
            {
                // The baud rate is fixed by the device type. Any type not listed here uses 9600.
                switch (Type)
                {
                    case ExtDevType.AmatronPlusSprayer:
                    case ExtDevType.AmatronPlusSpreader:
                    case ExtDevType.AmatronPlusSeeder:
                        return 19200;
                    case ExtDevType.Kverneland:
                        return 4800;
                    case ExtDevType.Startec:
                    case ExtDevType.AgrifacCondor:
                    default:
                        return 9600;
                }
            }
        }

        /// <summary>
        /// The number of stop bits used by the variable rate control device.
        /// </summary>
        public StopBits StopBits
        {
            get { return Type == ExtDevType.RavenSCS4000 ? StopBits.Two : StopBits.One; }
        }

        public int TransmissionInterval
        {
            // The interval is 100 for Startec and 1000 for every other type.
            get { return Type == ExtDevType.Startec ? 100 : 1000; }
        }

        //Store actual rate as a server metric. if no actual rate hardware is found, then always use settings rate
        public bool StoreActualRate { get; set; }

        /// <summary>
        /// Create xml element
        /// </summary>
        /// <param name="doc">Parent element's xml document</param>
        /// <returns>The newly created xml element</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("extdevice");
            XmlElement deviceElement = doc.CreateElement("devtype");
            deviceElement.InnerText = Type.ToString("D");
            element.AppendChild(deviceElement);

            // Map and Name are saved only when they are non-empty. Port, the device type, scaling
            // and StoreActualRate are always written.
            if (! string.IsNullOrEmpty(Map))
            {
                deviceElement = doc.CreateElement("map");
                deviceElement.InnerText = Map;
                element.AppendChild(deviceElement);
            }

            if (!string.IsNullOrEmpty(Name))
            {
                deviceElement = doc.CreateElement("name");
                deviceElement.InnerText = Name;
                element.AppendChild(deviceElement);
            }

            deviceElement = doc.CreateElement("port");
            deviceElement.InnerText = Port;
            element.AppendChild(deviceElement);

            deviceElement = doc.CreateElement("storeactualrate");
            // The bool is written as True or False and read back through ValidateSetting.
            deviceElement.InnerText = StoreActualRate.ToString();
            element.AppendChild(deviceElement);
            
            deviceElement = doc.CreateElement("scaling");
            deviceElement.InnerText = Scale.ToString("F4", CultureInfo.InvariantCulture);
            element.AppendChild(deviceElement);

            return element;
        }

        /// <summary>
        /// Populate properties based on data in xml node tree.
        /// </summary>
        /// <param name="node">Node to start processing.</param>
        /// <param name="errors">Information on problems loading settings.</param>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childNode = (XmlElement)node.ChildNodes[i];
                    var name = childNode.Name.ToLower();
                    var value = childNode.InnerText;
                    switch (name)
                    {
                        case "devtype":
                            Type = (ExtDevType)ValidateSetting(value, name, Type, errors);
                            break;
                        case "map":
                            Map = (string)ValidateSetting(value, name, Map, errors);
                            break;
                        case "name":
                            Name = (string)ValidateSetting(value, name, Name, errors);
                            break;
                        case "port":
                            Port = (string)ValidateSetting(value, name, Port, errors);
                            break;
                        case "scaling":
                            Scale = (float)ValidateSetting(value, name, Scale, errors);
                            break;
                        case "storeactualrate":
                            StoreActualRate = (bool)ValidateSetting(value, name, StoreActualRate, errors);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Set all properties to default values.
        /// </summary>
        public void SetDefaults()
        {
            StoreActualRate = false;
            Type = ExtDevType.Teejet844;
            Scale = 1.0F;
            Port = "COM1";
            Name = "";
            Map = "";
        }

    }
}
