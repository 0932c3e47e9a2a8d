/*
 * Holds the main and auxiliary guidance types and their attitude determination types, stored as
 * four integer attributes on a single guidance element with no children. FromXmlElement reads the
 * attributes back in any order, matching names case-insensitively; unknown attributes are ignored
 * and absent ones leave the current value. The constructor fills defaults first, so a partial
 * element still yields a complete object.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mivatix.Common
{
    public class GuidanceSettings : SettingsErrorHandler
    {
        public GuidanceSettings()
        {
            SetDefaults();
        }

        public GuidanceType Main { get; set; }
        public GuidanceType Aux { get; set; }
        public AttitudeDeterminationType MainAtt { get; set; }
        public AttitudeDeterminationType AuxAtt { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement("guidance");
            // Enum values are written as decimal integers, so the file holds enum numbers, not
            // names.
            el.SetAttribute("main", ((int)Main).ToString("D"));
            el.SetAttribute("aux", ((int)Aux).ToString("D"));
            el.SetAttribute("main_att", ((int)MainAtt).ToString("D"));
            el.SetAttribute("aux_att", ((int)AuxAtt).ToString("D"));
            return el;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Only attributes are examined; any child elements of the node are ignored.
            for (int i = 0; i < node.Attributes.Count; i++)
            {
                string tagName = node.Attributes[i].Name.ToLower();
                string val = node.Attributes[i].Value;
                switch (tagName)
                {
                    case "main":
                        Main = (GuidanceType)ValidateSetting(this, val, tagName, Main, errors);
                        break;
                    case "aux":
                        Aux = (GuidanceType)ValidateSetting(this, val, tagName, Aux, errors);
                        break;
                    case "main_att":
                        MainAtt = (AttitudeDeterminationType)ValidateSetting(this, val, tagName, MainAtt, errors);
                        break;
                    case "aux_att":
                        AuxAtt = (AttitudeDeterminationType)ValidateSetting(this, val, tagName, AuxAtt, errors);
                        break;
                    default:
                        break;
                }
            }
        }
        public void SetDefaults()
        {
            Main = GuidanceType.Auto_CAN;
            Aux = GuidanceType.None;
            MainAtt = AttitudeDeterminationType.DynamIQ;
            AuxAtt = AttitudeDeterminationType.None;
        }
    }
}
