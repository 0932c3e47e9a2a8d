/*
 * Holds the steering valve manifold configuration: left and right output ranges, inversion,
 * digital mode flags and controller gains. Two gains are clamped in their setters, and Valid
 * checks the analog ranges for consistency. ToXmlElement writes an inverted attribute plus left,
 * right, ehv, digital and centering child elements. FromXmlElement reads them back through
 * ValidateSetting and assigns through the property setters, so the clamps also apply to values
 * loaded from XML. Anything missing from the element keeps the current value, which after
 * construction is the default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    public class ManifoldSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Backing fields for the clamped gain properties, written only through their setters.
        /// </summary>
        private float _userGain, _dealerGain;

        public float MaxLeft { get; set; }
        public float MaxRight { get; set; }
        public float MinLeft { get; set; }
        public float MinRight { get; set; }
        public bool Inverted { get; set; }
        public bool IsDigital { get; set; }
        public bool Enable10V { get; set; }
        public bool HasAutoCenter { get; set; }
        public bool HasManualReleaseCenter { get; set; }

        public float PGain { get; set; }
        public float IGain { get; set; }
        public float DGain { get; set; }
        public float DelayCompensation { get; set; }
        public float UserGain
        {
            get { return _userGain; }
            set
            {
                // Out-of-range input is clamped, not rejected: 2.0 becomes 1.5 and 0.2 becomes
                // 0.5.
                _userGain = value;
                if (_userGain < 0.5f) _userGain = 0.5f;
                if (_userGain > 1.5f) _userGain = 1.5f;
            }
        }
        public float DealerGain
        {
            get { return _dealerGain; }
            set
            {
                // Clamped to 0.5 through 5, so 7 becomes 5 and 0 becomes 0.5.
                _dealerGain = value;
                if (_dealerGain < 0.5f) _dealerGain = 0.5f;
                if (_dealerGain > 5f) _dealerGain = 5f;
            }
        }
        public bool Valid
        {
            get
            {
                // Digital manifolds skip the range checks. For analog ones both maxima must be
                // non-zero, at most 10 and above their minimum: the defaults (min 2, max 9.9)
                // pass, while MaxLeft 10.5, or MaxLeft equal to MinLeft, fails. The single |
                // operators evaluate both sides but give the same result as ||.
                if (IsDigital)
                    return true;
                else if ((MaxLeft == 0) | (MaxRight == 0))
                    return false;
                else if (MaxLeft > 10 | MaxRight > 10)
                    return false;
                else if (MaxLeft <= MinLeft | MaxRight <= MinRight)
                    return false;
                else
                    return true;
            }
        }

        public ManifoldSettings()
        {
            SetDefaults();
        }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            // Range bounds and gains are written with two decimals in invariant culture, except
            // IGain.
            XmlElement el = doc.CreateElement("manifold"); ;
            el.SetAttribute("inverted", Inverted.ToString());
            XmlElement node = doc.CreateElement("left");
            node.SetAttribute("min", MinLeft.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("max", MaxLeft.ToString("F2", CultureInfo.InvariantCulture));
            el.AppendChild(node);
            node = doc.CreateElement("right");
            node.SetAttribute("min", MinRight.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("max", MaxRight.ToString("F2", CultureInfo.InvariantCulture));
            el.AppendChild(node);
            // The ehv attributes map A to UserGain, B to PGain, C to IGain, D to DGain and E to
            // DealerGain, and FromXmlElement reads the same letters.
            node = doc.CreateElement("ehv");
            node.SetAttribute("A", UserGain.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("B", PGain.ToString("F2", CultureInfo.InvariantCulture));
            // IGain keeps three decimals, so the default 0.01 is written as 0.010, and a gain of
            // 0.004 survives instead of rounding to 0.00.
            node.SetAttribute("C", IGain.ToString("F3", CultureInfo.InvariantCulture));
            node.SetAttribute("D", DGain.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("E", DealerGain.ToString("F2", CultureInfo.InvariantCulture));
            el.AppendChild(node);
            node = doc.CreateElement("digital");
            // The element text carries IsDigital and attribute A carries Enable10V.
            node.InnerText = IsDigital.ToString();
            node.SetAttribute("A", Enable10V.ToString());
            el.AppendChild(node);
            node = doc.CreateElement("auto-center");
            node.InnerText = HasAutoCenter.ToString();
            el.AppendChild(node);
            node = doc.CreateElement("manual-release-center");
            node.InnerText = HasManualReleaseCenter.ToString();
            el.AppendChild(node);

            return el;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                // inverted is read only when it is the element's first attribute.
                if (node.Attributes[0].Name == "inverted")
                {
                    Inverted = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, Inverted, errors);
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
                        case "left":
                            // With attributes, min and max are read separately; an element without
                            // attributes is read from its text, which sets only MinLeft and leaves
                            // MaxLeft unchanged.
                            if (el.HasAttributes)
                            {
                                for (int j = 0; j < el.Attributes.Count; j++)
                                {
                                    string tagName2 = el.Attributes[j].Name.ToLower();
                                    string val2 = el.Attributes[j].InnerText;
                                    switch (tagName2)
                                    {
                                        case "min":
                                            MinLeft = (float)ValidateSetting(this, val2, tagName2, MinLeft, errors);
                                            break;
                                        case "max":
                                            MaxLeft = (float)ValidateSetting(this, val2, tagName2, MaxLeft, errors);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                                MinLeft = (float)ValidateSetting(this, val, tagName, MinLeft, errors);
                            break;
                        // Same handling as left, for the right side.
                        case "right":
                            if (el.HasAttributes)
                            {
                                for (int j = 0; j < el.Attributes.Count; j++)
                                {
                                    string tagName2 = el.Attributes[j].Name.ToLower();
                                    string val2 = el.Attributes[j].InnerText;
                                    switch (tagName2)
                                    {
                                        case "min":
                                            MinRight = (float)ValidateSetting(this, val2, tagName2, MinRight, errors);
                                            break;
                                        case "max":
                                            MaxRight = (float)ValidateSetting(this, val2, tagName2, MaxRight, errors);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                                MinRight = (float)ValidateSetting(this, val, tagName, MinRight, errors);
                            break;
                        case "ehv":
                            // Each ehv attribute is optional, and an empty or absent one leaves
                            // its gain untouched; all five report errors under the tag name ehv.
                            val = el.GetAttribute("A");
                            if (!string.IsNullOrEmpty(val))
                                UserGain = (float)ValidateSetting(this, val, tagName, UserGain, errors);
                            val = el.GetAttribute("B");
                            if (!string.IsNullOrEmpty(val))
                                PGain = (float)ValidateSetting(this, val, tagName, PGain, errors);
                            val = el.GetAttribute("C");
                            if (!string.IsNullOrEmpty(val))
                                IGain = (float)ValidateSetting(this, val, tagName, IGain, errors);
                            val = el.GetAttribute("D");
                            if (!string.IsNullOrEmpty(val))
                                DGain = (float)ValidateSetting(this, val, tagName, DGain, errors);
                            val = el.GetAttribute("E");
                            if (!string.IsNullOrEmpty(val))
                                DealerGain = (float)ValidateSetting(this, val, tagName, DealerGain, errors);
                            break;
                        case "digital":
                            IsDigital = (bool)ValidateSetting(this, val, tagName, IsDigital, errors);
                            val = el.GetAttribute("A");
                            if (!string.IsNullOrEmpty(val))
                                Enable10V = (bool)ValidateSetting(this, val, tagName, Enable10V, errors);
                            break;
                        case "auto-center":
                            HasAutoCenter = (bool)ValidateSetting(this, val, tagName, HasAutoCenter, errors);
                            break;
                        case "manual-release-center":
                            HasManualReleaseCenter = (bool)ValidateSetting(this, val, tagName, HasManualReleaseCenter, errors);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        public void SetDefaults()
        {
            PGain = 10;
            IGain = 0.01f;
            DGain = 5;
            MinLeft = 2;
            MinRight = 2;
            MaxLeft = 9.9f;
            MaxRight = 9.9f;
            // These go through the setters' clamps, and 1 lies inside both ranges, so it is kept
            // as is.
            UserGain = 1;
            DealerGain = 1;
            Inverted = false;
            IsDigital = false;
            Enable10V = false;
            HasAutoCenter = false;
            HasManualReleaseCenter = false;
            DelayCompensation = 0;
        }
    }
}
