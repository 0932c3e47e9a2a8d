/*
 * Groups two SIM card settings and writes them as "sim" children of a "digi" element, with SIM1 at
 * index 0 and SIM2 at index 1. Both SimCardSettings objects are created in the constructor before
 * SetDefaults runs, because SetDefaults delegates to them.
 */
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class DigiSettings : SettingsErrorHandler
    {
        public SimCardSettings SIM1 { get; set; }

        public SimCardSettings SIM2 { get; set; }

        public DigiSettings()
        {
            SIM1 = new SimCardSettings();
            SIM2 = new SimCardSettings();
            SetDefaults();
        }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("digi");

            __element.AppendChild(SIM1.ToXmlElement(doc, 0));
            __element.AppendChild(SIM2.ToXmlElement(doc, 1));

            return __element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            XmlElement __root;

            // The XPath picks the first direct "sim" child whose index attribute equals 0. If
            // there is none, SIM1 keeps its current values, and the same holds for index 1 and
            // SIM2.
            if ((__root = (XmlElement)node.SelectSingleNode("sim[@index=0]")) != null)
                SIM1.FromXmlElement(__root, errors);

            if ((__root = (XmlElement)node.SelectSingleNode("sim[@index=1]")) != null)
                SIM2.FromXmlElement(__root, errors);
        }

        public void SetDefaults()
        {
            this.SIM1.SetDefaults();
            this.SIM2.SetDefaults();
        }
    }
}
