/*
 * Saves correction radio settings to a "radio" XML element and loads them back, recording
 * per-setting problems in a caller-supplied error list. ToXmlElement writes one child element per
 * property, with the Satel frequency array flattened to one string by writeSatelFrequencies.
 * FromXmlElement walks the child elements and passes each text through ValidateSetting, with the
 * property's current value supplied as the last argument. The frequency string is split back into
 * an array by parseSatelFrequencies.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Mivatix.Common
{
    /// <summary>
    /// Correction radio settings, including an optional list of Satel frequencies stored as one
    /// space-separated string.
    /// </summary>
    public class RadioSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Defaults are set first, so any property whose element is absent from a loaded node keeps
        /// its default value.
        /// </summary>
        public RadioSettings()
        {
            SetDefaults();
        }

        public bool Satel { get; set; }
        public bool Pdl { get; set; }
        public bool Adl { get; set; }
        public string Port { get; set; }
        public float[] SatelFrequencies { get; set; }
        public DiffCorrType InputType { get; set; }
        public bool EnableGPIO { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("radio");
            XmlElement node2 = doc.CreateElement("satel");
            node2.InnerText = Satel.ToString();
            node.AppendChild(node2);
            // Written from Pdl but never read back; on load only the pdl element sets Pdl.
            node2 = doc.CreateElement("aggps262");
            node2.InnerText = Pdl.ToString();
            node.AppendChild(node2);
            node2 = doc.CreateElement("pdl");
            node2.InnerText = Pdl.ToString();
            node.AppendChild(node2);
            node2 = doc.CreateElement("adl");
            node2.InnerText = Adl.ToString();
            node.AppendChild(node2);
            node2 = doc.CreateElement("port");
            node2.InnerText = Port;
            node.AppendChild(node2);
            // An empty list writes no element, so reloading keeps the current frequencies.
            if (SatelFrequencies.Length != 0)
            {
                node2 = doc.CreateElement("satel_frequency");
                node2.InnerText = writeSatelFrequencies();
                node.AppendChild(node2);
            }
            node2 = doc.CreateElement("input_type");
            // The "D" format writes the enum's underlying integer rather than its name.
            node2.InnerText = InputType.ToString("D");
            node.AppendChild(node2);
            node2 = doc.CreateElement("enable_gpio");
            node2.InnerText = EnableGPIO.ToString();
            node.AppendChild(node2);
            return node;
        }

        /// <summary>
        /// Assigns only the properties whose elements appear in node and leaves the rest unchanged.
        /// Text and comment nodes are skipped, and unknown element names fall through to default.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i = i + 1)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var element = (XmlElement)node.ChildNodes[i];
                    // Lowercasing makes the match case-insensitive, so "PDL" and "pdl" both set
                    // Pdl.
                    string name = element.Name.ToLower();
                    string value = element.InnerText;

                    switch (name)
                    {
                        case "satel":
                            // The cast relies on ValidateSetting returning an object of the same
                            // type as the value passed as its last argument.
                            Satel = (bool)ValidateSetting(this, value, name, Satel, errors);
                            break;
                        case "pdl":
                            Pdl = (bool)ValidateSetting(this, value, name, Pdl, errors);
                            break;
                        case "adl":
                            Adl = (bool)ValidateSetting(this, value, name, Adl, errors);
                            break;
                        case "port":
                            Port = (string)ValidateSetting(this, value, name, Port, errors);
                            break;
                        case "satel_frequency":                            
                            // A bad number is added to errors and read as 0.
                            parseSatelFrequencies(value, name, errors);
                            break;
                        case "input_type":
                            InputType = (DiffCorrType)ValidateSetting(this, value, name, InputType, errors);
                            break;
                        case "enable_gpio":
                            EnableGPIO = (bool)ValidateSetting(this, value, name, EnableGPIO, errors);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole array, sized to the number of tokens; "438.1  440.5" yields two
        /// entries. An empty element yields an empty array, which ToXmlElement then omits on the
        /// next save.
        /// </summary>
        private void parseSatelFrequencies(string value, string name, List<SettingsError> errors)
        {
            // Empty entries, from a double space or an empty element, are skipped.
            string[] values = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            SatelFrequencies = new float[values.Length];

            for(int i=0; i<values.Length; i++)
            {
                // Each token is validated on its own, so one bad entry does not stop the rest from
                // loading.
                SatelFrequencies[i] = (float)ValidateSetting(this, values[i], name, 0f, errors);
            }
        }

        /// <summary>
        /// Example: 438.1 and 440.5 become "438.1000 440.5000", using invariant culture so the
        /// decimal point survives any locale.
        /// </summary>
        private string writeSatelFrequencies()
        {
            string value = "";
            for (int i = 0; i < SatelFrequencies.Length; i++)
            {
                value += SatelFrequencies[i].ToString("F4", CultureInfo.InvariantCulture);
                // A space is added between entries but not after the last one, so the result has
                // no trailing space.
                if (i < SatelFrequencies.Length - 1)
                    value += " ";
            }

            return value;
        }

        /// <summary>
        /// Can be called again later to reset all seven properties, including replacing any loaded
        /// frequency list.
        /// </summary>
        public void SetDefaults()
        {
            Satel = true;
            Pdl = false;
            Adl = false;
            Port = "COM3";
            // An empty array, not null, so ToXmlElement can check Length without a null test.
            SatelFrequencies = new float[0];
            InputType = DiffCorrType.RTCM3_x;
            EnableGPIO = false;
        }
    }
}
