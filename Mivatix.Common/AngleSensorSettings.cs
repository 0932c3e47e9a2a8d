/*
 * Holds an angle sensor's calibration limits, center, offset, scale and placement, and converts
 * them to and from a "sensor" XML element. Min, Max and Range are derived from Left and Right. The
 * Center setter clamps against them, so Center depends on the Left and Right in place at the
 * moment it is assigned. ToXmlElement writes each value as a child element, FromXmlElement reads
 * the children back by lowercase name through the inherited ValidateSetting, and SetDefaults gives
 * a starting state that Valid accepts.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class AngleSensorSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Backing store for Center, so that the setter can clamp a value before storing it.
        /// </summary>
        float _center;

        public byte Placement { get; set; }

        public float Left { get; set; }

        public float Right { get; set; }

        public float Scale { get; set; }

        public float CenterOffset { get; set; }

        /// <summary>
        /// Clamped on every assignment to the current [Min, Max]. With Left 1.0 and Right 4.0,
        /// setting 5.0 stores 4.0 and setting 0.2 stores 1.0. Changing Left or Right afterwards
        /// does not re-clamp the stored value.
        /// </summary>
        public float Center
        {
            get { return _center; }
            set
            {
                _center = value;
                _center = Math.Max(_center, Min);
                _center = Math.Min(_center, Max);
            }
        }

        /// <summary>
        /// Left and Right may come in either order, because Min and Max sort them: Left 4.0 and
        /// Right 1.0 give Min 1.0, Max 4.0 and Range 3.0.
        /// </summary>
        public float Min
        {
            get { return Math.Min(Left, Right); }
        }

        public float Max
        {
            get { return Math.Max(Left, Right); }
        }

        public float Range
        {
            get { return Max - Min; }
        }

        public bool Valid
        {
            get
            {
                // All three positions must lie in 0.5..4.5 and Scale must be positive. The Center
                // bounds checks catch a Center that was clamped earlier but fell outside after
                // Left or Right changed, e.g. Center 2.5 followed by Left set to 3.0 gives Min
                // 3.0, so Valid is false.
                if (Left < 0.5f | Right < 0.5f | Center < 0.5f) return false;
                else if (Left > 4.5f | Right > 4.5f | Center > 4.5f) return false;
                else if (Scale <= 0) return false;
                else if (Center > Max) return false;
                else if (Center < Min) return false;
                else return true;
            }
        }

        public AngleSensorSettings() { SetDefaults(); }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("sensor");
            XmlElement __left = doc.CreateElement("left");
            XmlElement __right = doc.CreateElement("right");
            XmlElement __center = doc.CreateElement("center");
            XmlElement __centerOffset = doc.CreateElement("center_offset");
            XmlElement __scale = doc.CreateElement("scale");
            XmlElement __placement = doc.CreateElement("placement");

            // Values are written with two decimals in the invariant culture, so 2.456 becomes
            // "2.46" on any locale and reads back rounded.
            __left.InnerText = Left.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __right.InnerText = Right.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __center.InnerText = Center.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __centerOffset.InnerText = CenterOffset.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __scale.InnerText = Scale.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __placement.InnerText = this.Placement.ToString();

            __element.AppendChild(__left);
            __element.AppendChild(__right);
            __element.AppendChild(__center);
            __element.AppendChild(__centerOffset);
            __element.AppendChild(__scale);
            __element.AppendChild(__placement);

            return __element;
        }

        public void FromXmlElement(XmlNode node, List<SettingsError> errors)
        {
            // Only child elements are read. Names are lowercased, so their case does not matter,
            // unknown names are ignored, and a missing element leaves its property unchanged.
            // Elements are applied in document order, so a "center" placed before "left" and
            // "right" is clamped against the previous Left and Right.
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
                        case "left":
                            this.Left = (float)ValidateSetting(this, __elementValue, __elementName, this.Left, errors);
                            break;

                        case "right":
                            this.Right = (float)ValidateSetting(this, __elementValue, __elementName, this.Right, errors);
                            break;

                        case "center":
                            this.Center = (float)ValidateSetting(this, __elementValue, __elementName, this.Center, errors);
                            break;

                        case "center_offset":
                            this.CenterOffset = (float)ValidateSetting(this, __elementValue, __elementName, this.CenterOffset, errors);
                            break;

                        case "scale":
                            this.Scale = (float)ValidateSetting(this, __elementValue, __elementName, this.Scale, errors);
                            break;

                        case "placement":
                            this.Placement = (byte)ValidateSetting(this, __elementValue, __elementName, this.Placement, errors);
                            break;

                    }

                    #endregion Switch
                }
            }
        }

        public void SetDefaults()
        {
            // Left and Right are set before Center, so the clamp in the Center setter uses the new
            // bounds 1.0..4.0 and keeps 2.5 as it is.
            this.Left = 1.0f;
            this.Right = 4.0f;
            this.Center = 2.5f;
            this.CenterOffset = 0.0f;
            this.Scale = 1.0f;
            this.Placement = 0;
        }

    }
}
