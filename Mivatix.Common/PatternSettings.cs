/*
 * Stores two integers, N and M, and two path widths in the attributes A, B, C and D of a "pattern"
 * element. Reading and writing use the same mapping: N→A, M→B, PathLeft→C, PathRight→D. Unlike the
 * other settings readers, attribute names are matched with exact case. Attributes that are missing
 * or unknown leave the current values in place.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    /// <summary>
    /// Legacy spray pattern type - not used.
    /// </summary>
    public class PatternSettings : SettingsErrorHandler
    {
        public int N { get; set; }
        public int M { get; set; }
        public float PathLeft { get; set; }
        public float PathRight { get; set; }

        public PatternSettings()
        {
            SetDefaults();
        }

        public void SetDefaults()
        {
            N = 3;
            M = 6;
            PathLeft = 0.0F;
            PathRight = 0.0F;
        }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var element = doc.CreateElement("pattern");
            // The integers use plain ToString. The floats use F4 in the invariant culture, so 0.5
            // is saved as "0.5000".
            element.SetAttribute("A", N.ToString());
            element.SetAttribute("B", M.ToString());
            element.SetAttribute("C", PathLeft.ToString("F4", CultureInfo.InvariantCulture));
            element.SetAttribute("D", PathRight.ToString("F4", CultureInfo.InvariantCulture));
            return element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (var i = 0; i < node.Attributes.Count; i++)
            {
                // The name is not lower-cased, so an attribute written as "a" is ignored and N
                // keeps its current value.
                var attName = node.Attributes[i].Name;
                var attValue = node.Attributes[i].Value;
                switch (attName)
                {
                    case "A":
                        N = (int)ValidateSetting(attValue, attName, N, errors);
                        break;
                    case "B":
                        M = (int)ValidateSetting(attValue, attName, M, errors);
                        break;
                    case "C":
                        PathLeft = (float)ValidateSetting(attValue, attName, PathLeft, errors);
                        break;
                    case "D":
                        PathRight = (float)ValidateSetting(attValue, attName, PathRight, errors);
                        break;
                }
            }
        }
    }
}
