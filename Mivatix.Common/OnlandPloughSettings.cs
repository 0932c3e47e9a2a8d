/*
 * Extends SideShiftSettings with left, right, max and center plough widths and a reverse-direction
 * flag, stored in an "onland_plough" element. ToXmlElement writes the type and can attributes on
 * its own element and copies in the base element's child content. It then adds a plough_width
 * element with the four widths as attributes and a direction element. FromXmlElement lets the base
 * class read the node first, then reads the plough_width attributes and the direction flag.
 * SetDefaults resets the base properties first and then this class's own properties.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class OnlandPloughSettings : SideShiftSettings
    {
        public OnlandPloughSettings()
        {
            // SetDefaults here resets both the inherited and the own properties, because it calls
            // base.SetDefaults first.
            SetDefaults();
        }

        public bool ReverseDirection { get; set; }
        public float PloughWidthRight { get; set; }
        public float PloughWidthLeft { get; set; }
        public float PloughWidthMax { get; set; }
        public float PloughWidthCenter { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var element = doc.CreateElement("onland_plough");
            // Type and UseCanModule are inherited. Type is written as its numeric enum value, and
            // UseCanModule as "True" or "False".
            element.SetAttribute("type", Type.ToString("D"));
            element.SetAttribute("can", UseCanModule.ToString());

            var child = base.ToXmlElement(doc);
            // Copying InnerXml keeps only the base element's children and text. The base element's
            // name and any attributes it set are not carried over.
            element.InnerXml = child.InnerXml;

            child = doc.CreateElement("plough_width");
            // Each width is written with F4 in the invariant culture, so 1.23456 is saved as
            // "1.2346" with a dot separator.
            child.SetAttribute("left", PloughWidthLeft.ToString("F4", CultureInfo.InvariantCulture));
            child.SetAttribute("right", PloughWidthRight.ToString("F4", CultureInfo.InvariantCulture));
            child.SetAttribute("max", PloughWidthMax.ToString("F4", CultureInfo.InvariantCulture));
            child.SetAttribute("center", PloughWidthCenter.ToString("F4", CultureInfo.InvariantCulture));
            element.AppendChild(child);

            child = doc.CreateElement("direction");
            child.InnerText = ReverseDirection.ToString();
            element.AppendChild(child);

            return element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // The base class reads the same node before this loop. The loop then handles only
            // plough_width and direction and skips every other name.
            base.FromXmlElement(node, errors);
            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childElement = (XmlElement)node.ChildNodes[i];
                    var key = childElement.Name.ToLower();
                    var value = childElement.InnerText;
                    switch (key)
                    {
                        case "plough_width":
                            // Every plough_width attribute is optional. A missing attribute leaves
                            // that width at its current value, and unknown attribute names are
                            // ignored.
                            if (childElement.HasAttributes)
                            {
                                for (var j = 0; j < childElement.Attributes.Count; j++)
                                {
                                    var subName = childElement.Attributes[j].Name.ToLower();
                                    // For an attribute, InnerText is its value. The lower-cased
                                    // name makes "Left" and "left" match the same width.
                                    var subValue = childElement.Attributes[j].InnerText;
                                    switch (subName)
                                    {
                                        case "left":
                                            PloughWidthLeft = (float)ValidateSetting(subValue, subName, PloughWidthLeft, errors);
                                            break;
                                        case "right":
                                            PloughWidthRight = (float)ValidateSetting(subValue, subName, PloughWidthRight, errors);
                                            break;
                                        case "max":
                                            PloughWidthMax = (float)ValidateSetting(subValue, subName, PloughWidthMax, errors);
                                            break;
                                        case "center":
                                            PloughWidthCenter = (float)ValidateSetting(subValue, subName, PloughWidthCenter, errors);
                                            break;
                                    }
                                }
                            }
                            break;
                        case "direction":
                            // ToXmlElement writes this as "True" or "False" from bool.ToString.
                            ReverseDirection = (bool)ValidateSetting(value, key, ReverseDirection, errors);
                            break;
                    }
                }
            }
        }

        public void SetDefaults()
        {
            // The base reset runs first, so the assignments below are not overwritten by it.
            base.SetDefaults();
            PloughWidthLeft = 0.0F;
            PloughWidthRight = 0.0F;
            ReverseDirection = false;
            PloughWidthMax = 0;
            PloughWidthCenter = 0;
        }
    }
}
