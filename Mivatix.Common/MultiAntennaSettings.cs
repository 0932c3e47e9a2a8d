/*
 * Holds the multi-antenna on/off flag and the fixed-frame flag, and converts them to and from a
 * multi_antenna XML element. The constructor runs SetDefaults, so a new object is inactive with
 * fixed frame off. FromXmlElement then overwrites only the values it finds. It passes each one
 * through the inherited ValidateSetting together with the current value and the shared errors
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mivatix.Common
{
    public class MultiAntennaSettings : SettingsErrorHandler
    {
        public MultiAntennaSettings()
        {
            SetDefaults();
        }

        public bool IsActive { get; set; }

        public bool IsFixedFrame { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("multi_antenna");
            node.SetAttribute("active", IsActive.ToString());
            // The fixedframe child is written only when active. An inactive object therefore
            // serializes as just the attribute, and a later load leaves IsFixedFrame at whatever
            // it already held.
            if (IsActive)
            {
                var node2 = doc.CreateElement("fixedframe");
                node2.InnerText = IsFixedFrame.ToString();
                node.AppendChild(node2);
            }
            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // The active flag is read only when it is the element's first attribute; otherwise
            // IsActive keeps its prior value.
            if (node.HasAttributes && node.Attributes[0].Name == "active")
            {
                IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
            }
            
            for (int i = 0; i < node.ChildNodes.Count; i = i + 1)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                    {
                        var element = (XmlElement)node.ChildNodes[i];
                        string name = element.Name.ToLower();
                        string value = element.InnerText;

                        switch (name)
                        {
                            case "fixedframe":
                                IsFixedFrame = (bool)ValidateSetting(this, value, name, IsFixedFrame, errors);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        public void SetDefaults()
        {
            IsActive = false;
            IsFixedFrame = false;
        }
    }
}
