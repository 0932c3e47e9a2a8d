/*
 * Holds inertial sensor settings for the main (0) or first auxiliary (1) instance and serialises
 * them as an element named by instance, carrying an active attribute and one child element per
 * value. The constructor stores the instance before calling SetDefaults, because the default
 * device link equals the instance number. Turn-detection values are written only when detection is
 * on with a positive roll limit. FromXmlElement overwrites only what it finds, so omitted values
 * keep what the object held.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    /// <summary>
    /// Implements the configurable settings for aux/main INS
    /// </summary>
    public class InsSettings : SettingsErrorHandler
    {
        private readonly byte Instance;
        public InsSettings(byte insInstance)
        {
            // Values above 1 throw; byte rules out negatives.
            if (insInstance > 1)
                throw new ArgumentException("Invalid INS instance");
            Instance = insInstance;
            SetDefaults();
        }

        public bool IsActive { get; set; }
        public bool UseTurnDetection { get; set; }
        public float MaximumRollCorrection { get; set; }

        public bool OrientationLeft { get; set; }
        public float Offset { get; set; }
        public byte DeviceLink { get; set; }

        public InclinoType Inclino { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            string tagName = "main_ins";
            if (Instance == 1)
                tagName = "aux1_ins";
            XmlElement el = doc.CreateElement(tagName);
            el.SetAttribute("active", IsActive.ToString());

            XmlElement node = doc.CreateElement("orientation_left");
            node.InnerText = OrientationLeft.ToString();
            el.AppendChild(node);

            node = doc.CreateElement("offset");
            node.InnerText = Offset.ToString("F2", CultureInfo.InvariantCulture);
            el.AppendChild(node);

            node = doc.CreateElement("device_link");
            // The byte is written as a plain decimal number.
            node.InnerText = (DeviceLink).ToString("D");
            el.AppendChild(node);

            node = doc.CreateElement("inclino");
            node.InnerText = ((int)Inclino).ToString("D");
            el.AppendChild(node);

            // Both elements are skipped unless detection is on and the limit is positive:
            // UseTurnDetection false with a limit of 3.0 writes neither, and reloading into a
            // fresh object then gives a limit of 5.
            if (UseTurnDetection && MaximumRollCorrection > 0)
            {
                node = doc.CreateElement("turn_detection");
                node.InnerText = UseTurnDetection.ToString();
                el.AppendChild(node);
                node = doc.CreateElement("max_roll_correction");
                node.InnerText = MaximumRollCorrection.ToString("F2", CultureInfo.InvariantCulture);
                el.AppendChild(node);
            }
            return el;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                // active is honoured only as the first attribute; if another attribute comes
                // before it, IsActive keeps its current value.
                if (node.Attributes[0].Name == "active")
                {
                    IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
                }
            }
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement el = (XmlElement)node.ChildNodes[i];
                    string tagName = el.Name.ToLower();
                    string val = el.InnerText;
                    switch (tagName)
                    {
                        case "orientation_left":
                            OrientationLeft = (bool)ValidateSetting(this, val, tagName, OrientationLeft, errors);
                            break;
                        case "offset":
                            Offset = (float)ValidateSetting(this, val, tagName, Offset, errors);
                            break;
                        // Either tag name sets DeviceLink; writing always uses device_link.
                        case "antenna":
                        case "device_link":
                            DeviceLink = (byte)ValidateSetting(this, val, tagName, DeviceLink, errors);
                            break;
                        case "inclino":
                            Inclino = (InclinoType)ValidateSetting(this, val, tagName, Inclino, errors);
                            break;
                        case "turn_detection":
                            UseTurnDetection = (bool)ValidateSetting(this, val, tagName, UseTurnDetection, errors);
                            break;
                        case "max_roll_correction":
                            MaximumRollCorrection = (float)ValidateSetting(this, val, tagName, MaximumRollCorrection, errors);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public void SetDefaults()
        {
            Offset = 0;
            IsActive = false;
            OrientationLeft = false;
            UseTurnDetection = false;
            MaximumRollCorrection = 5f;
            Inclino = InclinoType.AccuStar;
            // Defaults the link to the instance number, 0 for main and 1 for aux, so Instance must
            // already be set, as the constructor ensures.
            DeviceLink = Instance;
        }
    }
}
