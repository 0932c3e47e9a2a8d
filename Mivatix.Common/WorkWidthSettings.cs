/*
 * Holds default working widths plus nested pattern settings and moves them to and from a
 * "default_width" XML element. The constructor creates Pattern before SetDefaults, which resets it
 * too; reading overwrites only the children present.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Mivatix.Common
{
    public class WorkWidthSettings : SettingsErrorHandler
    {
        #region Properties
        public float Machine { get; set; }
        public float Sprayer { get; set; }
        public PatternSettings Pattern { get; set; }        
        #endregion

        #region Constructors
        public WorkWidthSettings()
        {
            // Pattern must exist first because SetDefaults calls Pattern.SetDefaults.
            Pattern = new PatternSettings();
            SetDefaults();
        }
        #endregion

        #region XmlSerialization
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement widthElement = doc.CreateElement("default_width");

            XmlElement n;

            n = doc.CreateElement("machine");
            // Widths are written with four decimals in the invariant culture, e.g. 3 becomes
            // "3.0000".
            n.InnerText = Machine.ToString("F4", CultureInfo.InvariantCulture);
            widthElement.AppendChild(n);

            n = doc.CreateElement("sprayer");
            n.InnerText = Sprayer.ToString("F4", CultureInfo.InvariantCulture);
            widthElement.AppendChild(n);
            
            widthElement.AppendChild(Pattern.ToXmlElement(doc));

            return widthElement;
        }
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // Only children that are exactly XmlElement are read; text and comment nodes are
                // skipped.
                if (node.ChildNodes[i].GetType() != typeof(XmlElement)) continue;
                XmlElement n = (XmlElement)node.ChildNodes[i];
                string name = n.Name.ToLower();
                string val = n.InnerText;
                switch (name)
                {
                    // "default" is accepted as another name for machine, though the writer always
                    // emits "machine"; if both appear, the later one in document order wins.
                    case "default":
                    case "machine":
                        Machine = (float)ValidateSetting(this, val, name, Machine, errors);
                        break;
                    case "sprayer":
                        Sprayer = (float)ValidateSetting(this, val, name, Sprayer, errors);
                        break;
                    case "pattern":
                        // Pattern parsing is delegated and shares this errors list.
                        Pattern.FromXmlElement(n, errors);
                        break;
                }
            }
        }
        #endregion

        #region Methods
        public void SetDefaults()
        {
            Machine = 3;
            Sprayer = 0;
            Pattern.SetDefaults();
        }
        #endregion
    }
}
