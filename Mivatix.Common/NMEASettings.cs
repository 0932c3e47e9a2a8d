/*
 * Holds the serial output settings for an NMEA stream (baud rate, interval, message selection,
 * implement-antenna flag and a two-dimensional antenna offset) and converts them to and from an
 * nmea XML element. ToXmlElement writes every value as a child element, with floats in invariant
 * culture. FromXmlElement walks the children by lowercased name and passes each text through the
 * inherited ValidateSetting with the current value and the shared errors list. Unknown children
 * are ignored, and missing ones keep the values already held, which are normally those from
 * SetDefaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Drawing;

namespace Mivatix.Common
{
    public class NMEASettings : SettingsErrorHandler
    {
        public NMEASettings()
        {
            SetDefaults();
        }

        public int Baudrate { get; set; }

        public float Interval { get; set; }

        public bool UseImplementAntenna { get; set; }

        public PointF AntennaOffset { get; set; }
        
        public int Messages { get; set; }

        /// <summary>
        /// The id parameter is written only as an attribute, which lets the caller tell several
        /// nmea elements apart; FromXmlElement does not read it back.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc, byte id)
        {
            XmlElement node = doc.CreateElement("nmea");
            node.SetAttribute("id", id.ToString());
            XmlElement node2 = doc.CreateElement("baudrate");
            node2.InnerText = Baudrate.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("interval");
            // Invariant culture keeps the file readable on any locale; an interval of 0.25 is
            // saved and reloaded as 0.25.
            node2.InnerText = Interval.ToString(CultureInfo.InvariantCulture);
            node.AppendChild(node2);

            node2 = doc.CreateElement("message");
            node2.InnerText = Messages.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("aux");
            node2.InnerText = UseImplementAntenna.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("offsets");
            // F3 rounds each offset to three decimals, so an X of 0.12345 is saved as 0.123 and
            // reloads as 0.123.
            node2.SetAttribute("X", AntennaOffset.X.ToString("F3", CultureInfo.InvariantCulture));
            node2.SetAttribute("Y", AntennaOffset.Y.ToString("F3", CultureInfo.InvariantCulture));
            node.AppendChild(node2);
            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Only element children are handled; text, whitespace and comment nodes fail the type
            // check and are skipped.
            for (int i = 0; i < node.ChildNodes.Count; i = i + 1)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var element = (XmlElement)node.ChildNodes[i];
                    string name = element.Name.ToLower();
                    string value = element.InnerText;

                    switch (name)
                    {
                        case "baudrate":
                            Baudrate = (int)ValidateSetting(this, value, name, Baudrate, errors);
                            break;

                        case "interval":
                            Interval = (float)ValidateSetting(this, value, name, Interval, errors);
                            break;

                        case "message":
                            Messages = (int)ValidateSetting(this, value, name, Messages, errors);
                            break;

                        case "aux":
                            UseImplementAntenna = (bool)ValidateSetting(this, value, name, UseImplementAntenna, errors);
                            break;

                        case "offsets":
                            // Each axis starts from 0 rather than from the current offset. An
                            // offsets element carrying only X="0.5" therefore loads as (0.5, 0),
                            // even if Y held another value before.
                            float x = 0;
                            float y = 0;
                            value = element.GetAttribute("X");
                            if (!string.IsNullOrEmpty(value))
                                x = (float)ValidateSetting(this, value, name, AntennaOffset.X, errors);
                            value = element.GetAttribute("Y");
                            if (!string.IsNullOrEmpty(value))
                                y = (float)ValidateSetting(this, value, name, AntennaOffset.Y, errors);
                            // PointF is a struct returned by a property, so the offset is replaced
                            // as a whole instead of setting X or Y in place.
                            AntennaOffset = new PointF(x, y);
                            break;
                      
                        default:
                            break;
                    }
                }
            }
        }

        public void SetDefaults()
        {
            // These defaults are what any child missing from a loaded element falls back to,
            // because FromXmlElement never resets values itself.
            Baudrate = 38400;
            Interval = 1.0F;
            Messages = 0;
            UseImplementAntenna = false;
            AntennaOffset = new PointF();
        }
    }
}
