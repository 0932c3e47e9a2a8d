/*
 * Holds the stop-and-go signal settings and serialises them as a stopandgo element with an active
 * attribute. Child elements for the signal output and the flags are written only while IsActive is
 * true, so an inactive configuration saves just the attribute, and reloading it into a fresh
 * object leaves those properties at their defaults. FromXmlElement reads the attribute and any
 * recognised children, overwriting only the values present.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mivatix.Common
{
    public class StopAndGoSettings : SettingsErrorHandler
    {
        public StopAndGoSettings()
        {
            SetDefaults();
        }
        public bool IsActive { get; set; }
        public SignalOutType SignalOut { get; set; }
        public bool AutoResume { get; set; }
        public bool HeadlandStop { get; set; }
        public bool LinkWithAutoSteer { get; set; }
        public bool InvertedSignal { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement("stopandgo");
            el.SetAttribute("active", IsActive.ToString());
            // When inactive, the signal type and flags are not saved, so their current values are
            // lost across a save and reload.
            if (IsActive)
            {
                XmlElement node = doc.CreateElement("signalout");
                // SignalOut is stored as its integer value.
                node.InnerText = ((int)SignalOut).ToString("D");
                el.AppendChild(node);
                node = doc.CreateElement("resume");
                node.InnerText = AutoResume.ToString();
                el.AppendChild(node);
                node = doc.CreateElement("headlandstop");
                node.InnerText = HeadlandStop.ToString();
                el.AppendChild(node);
                node = doc.CreateElement("autosteer_link");
                node.InnerText = LinkWithAutoSteer.ToString();
                el.AppendChild(node);
                node = doc.CreateElement("inverted");
                node.InnerText = InvertedSignal.ToString();
                el.AppendChild(node);
            }
            return el;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                // active is read only when it is the first attribute; otherwise IsActive keeps its
                // value.
                if (node.Attributes[0].Name == "active")
                {
                    IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
                }
            }
            // Children are read even when active is false, so a file can set the flags on an
            // inactive configuration.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement el = (XmlElement)node.ChildNodes[i];
                    // Tag names are compared lower-cased, and unknown tags are ignored.
                    string tagName = el.Name.ToLower();
                    string val = el.InnerText;
                    switch (tagName)
                    {
                        case "signalout":
                            SignalOut = (SignalOutType)ValidateSetting(this, val, tagName, SignalOut, errors);
                            break;
                        case "resume":
                            AutoResume = (bool)ValidateSetting(this, val, tagName, AutoResume, errors);
                            break;
                        case "headlandstop":
                            HeadlandStop = (bool)ValidateSetting(this, val, tagName, HeadlandStop, errors);
                            break;
                        case "autosteer_link":
                            LinkWithAutoSteer = (bool)ValidateSetting(this, val, tagName, LinkWithAutoSteer, errors);
                            break;
                        case "inverted":
                            InvertedSignal = (bool)ValidateSetting(this, val, tagName, InvertedSignal, errors);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        public void SetDefaults()
        {
            IsActive = false;
            AutoResume = false;
            HeadlandStop = false;
            InvertedSignal = false;
            LinkWithAutoSteer = false;
            SignalOut = SignalOutType.FWD;
        }
    }
}
