/*
 * Holds the front axle's update rate and steering range limiter, and maps them to a "dual_axle"
 * XML element. The limiter is a struct whose four fields are written as attributes A to D of one
 * child element, while the update rate is a child element of its own. Both are public fields, so
 * FromXmlElement can assign into the struct's fields in place.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class DualAxleSettings : SettingsErrorHandler
    {
        public int FrontUpdateRate;

        /// <summary>
        /// A field rather than a property, so FrontRangeLimiter.Active = ... changes the stored
        /// struct directly. Through a property, the compiler would reject an assignment to a member
        /// of the returned copy.
        /// </summary>
        public SteerRangeLimiter FrontRangeLimiter;

        /// <summary>
        /// A value type: copying FrontRangeLimiter out and changing the copy does not change these
        /// settings.
        /// </summary>
        public struct SteerRangeLimiter
        {
            public bool Active;
            public int Min, Max;
            public float InputLimit;
        }

        public DualAxleSettings()
        {
            SetDefaults();
        }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("dual_axle");
            XmlElement __root;

            __root = doc.CreateElement("front_range_limiter");
            __root.SetAttribute("A", FrontRangeLimiter.Active.ToString());
            __root.SetAttribute("B", FrontRangeLimiter.Min.ToString());
            __root.SetAttribute("C", FrontRangeLimiter.Max.ToString());
            // InputLimit is written with four decimals in the invariant culture, e.g. 1.0 becomes
            // "1.0000". Min and Max are plain integers, and Active is "True" or "False".
            __root.SetAttribute("D", FrontRangeLimiter.InputLimit.ToString("F4", NumberFormatInfo.InvariantInfo));
            __element.AppendChild(__root);

            __root = doc.CreateElement("front_update_rate");
            __root.InnerText = FrontUpdateRate.ToString();
            __element.AppendChild(__root);

            return __element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement __element = (XmlElement)node.ChildNodes[i];
                    string __elementName = __element.Name.ToLower();
                    string __elementValue = __element.InnerText;

                    #region Switch

                    switch (__elementName)
                    {
                        case "front_range_limiter":
                            // Attribute names are compared as written, with no lowercasing, so
                            // only uppercase A to D are recognized. Other attributes are ignored,
                            // and a missing attribute leaves its field unchanged.
                            if (__element.HasAttributes)
                            {
                                for (int j = 0; j < __element.Attributes.Count; j++)
                                {
                                    string __attrName = __element.Attributes[j].Name;
                                    string __attrValue = __element.Attributes[j].InnerText;

                                    switch (__attrName)
                                    {
                                        case "A":
                                            FrontRangeLimiter.Active = (bool)ValidateSetting(this, __attrValue, __attrName, FrontRangeLimiter.Active, errors);
                                            break;

                                        case "B":
                                            FrontRangeLimiter.Min = (int)ValidateSetting(this, __attrValue, __attrName, FrontRangeLimiter.Min, errors);
                                            break;

                                        case "C":
                                            FrontRangeLimiter.Max = (int)ValidateSetting(this, __attrValue, __attrName, FrontRangeLimiter.Max, errors);
                                            break;

                                        case "D":
                                            FrontRangeLimiter.InputLimit = (float)ValidateSetting(this, __attrValue, __attrName, FrontRangeLimiter.InputLimit, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "front_update_rate":
                            this.FrontUpdateRate = (int)ValidateSetting(this, __elementValue, __elementName, FrontUpdateRate, errors);
                            break;
                    }

                    #endregion Switch
                }
            }
        }

        public void SetDefaults()
        {
            this.FrontUpdateRate = 100;
            // The whole struct is replaced, so all four limiter fields are reset together.
            this.FrontRangeLimiter = new SteerRangeLimiter
            {
                Active = false,
                Min = 5,
                Max = 80,
                InputLimit = 1.0f
            };
        }
    }
}
