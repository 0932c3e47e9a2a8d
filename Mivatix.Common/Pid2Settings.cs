/*
 * Holds four float gains, sets them to fixed defaults, and converts them to and from a "pid2" XML
 * element whose attributes A, B, C and D carry pGain, iGain, dGain and iMax. Values are written
 * with the invariant culture. When reading, each attribute's text goes through the inherited
 * ValidateSetting.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    /// <summary>
    /// Gains for the PID2 steering controller, which ControllerSettings uses for all loaded
    /// configurations.
    /// </summary>
    public class Pid2Settings : SettingsErrorHandler
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Pid2Settings()
        {
            // FromXmlElement only assigns attributes it finds, so any gain missing from the
            // element keeps the default set here.
            SetDefaults();
        }

        public float pGain { get; set; }

        public float iGain { get; set; }

        public float dGain { get; set; }

        public float iMax { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            // The single-letter attribute names must match the cases in FromXmlElement, or saved
            // gains will not be reloaded.
            var result = doc.CreateElement("pid2");
            // The gains are saved in full, so 0.645 is reloaded as 0.645.
            result.SetAttribute("A", pGain.ToString(CultureInfo.InvariantCulture));
            result.SetAttribute("B", iGain.ToString(CultureInfo.InvariantCulture));
            result.SetAttribute("C", dGain.ToString(CultureInfo.InvariantCulture));
            result.SetAttribute("D", iMax.ToString(CultureInfo.InvariantCulture));
            return result;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (var i = 0; i < node.Attributes.Count; i++)
            {
                // Attribute names are matched case-sensitively. Unknown names are ignored.
                var attName = node.Attributes.Item(i).Name;
                var attValue = node.Attributes.Item(i).Value;
                switch (attName)
                {
                    case "A":
                        // Each case passes the property's current value to ValidateSetting and
                        // casts the result to float. XML forbids duplicate attributes, so each
                        // gain is set at most once per call.
                        pGain = (float)ValidateSetting(attValue, attName, pGain, errors);
                        break;
                    case "B":
                        iGain = (float)ValidateSetting(attValue, attName, iGain, errors);
                        break;
                    case "C":
                        dGain = (float)ValidateSetting(attValue, attName, dGain, errors);
                        break;
                    case "D":
                        iMax = (float)ValidateSetting(attValue, attName, iMax, errors);
                        break;
                }
            }
        }

        public void SetDefaults()
        {
            // A new instance that loads nothing saves exactly these values: A=12, B=4.8, C=0.64,
            // D=10.
            pGain = 12.0F;
            iGain = 4.8F;
            dGain = 0.64F;
            iMax = 10.0F;
        }
    }
}
