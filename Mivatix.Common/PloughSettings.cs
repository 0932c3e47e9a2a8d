/*
 * Holds the settings of a plough: four values A to D, physical and user width limits, a
 * no-steering margin, several behaviour flags and two first-furrow corrections. It converts them
 * to and from a ploegen XML element. Floats are written with four decimals in invariant culture,
 * grouped as attributes where they belong together. The user width properties clamp themselves
 * against the physical limits whenever they are set. The order in which limits and user values are
 * assigned, in SetDefaults and during loading, therefore decides the result. FromXmlElement
 * changes only the values it finds and reports problems through the shared errors list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Mivatix.Common
{
    public class PloughSettings : SettingsErrorHandler
    {
        public PloughSettings()
        {
            SetDefaults();
        }
        
        /// <summary>
        /// A to D are saved only as the attributes a to d of the polynome child element.
        /// </summary>
        public float A { get; set; }
        public float B { get; set; }
        public float C { get; set; }
        public float D { get; set; }
        public float MaxWidth { get; set; }
        public float MinWidth { get; set; }
        private float _maxUserWidth;
        /// <summary>
        /// The setter caps the value at MaxWidth: with MaxWidth 3.0, assigning 3.5 stores 3.0,
        /// while 2.5 is kept. Lowering MaxWidth later does not re-clamp a value already stored.
        /// </summary>
        public float MaxUserWidth
        {
            get
            { return _maxUserWidth; }
            set
            { _maxUserWidth = value <= MaxWidth ? value : MaxWidth; }
        }
        private float _minUserWidth;
        /// <summary>
        /// The setter raises the value to at least MinWidth: with MinWidth 1.5, assigning 1.0
        /// stores 1.5. It compares only against MinWidth, and a later change of MinWidth leaves the
        /// stored value as it is.
        /// </summary>
        public float MinUserWidth
        {
            get
            { return _minUserWidth; }
            set
            { _minUserWidth = value >= MinWidth ? value : MinWidth; }
        }
        public float NoSteering_Margin { get; set; }
        public bool Inverted { get; set; }
        public bool UseAnalogOutput { get; set; }
        public bool ReverseDirection { get; set; }
        public bool HasAutoCenter { get; set; }
        public bool LockOnTrack { get; set; }
        public bool TurnDetection { get; set; }
        public int FirstFurrowCorrection { get; set; }
        public int FirstFurrowCorrection2 { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("ploegen");
            XmlElement node2 = doc.CreateElement("polynome");
            // F4 rounds to four decimals, so a value of 0.123456 is written as 0.1235 and the
            // reload sees only the rounded value.
            node2.SetAttribute("a", A.ToString("F4", CultureInfo.InvariantCulture));
            node2.SetAttribute("b", B.ToString("F4", CultureInfo.InvariantCulture));
            node2.SetAttribute("c", C.ToString("F4", CultureInfo.InvariantCulture));
            node2.SetAttribute("d", D.ToString("F4", CultureInfo.InvariantCulture));
            node.AppendChild(node2);

            node2 = doc.CreateElement("inverted");
            node2.InnerText = Inverted.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("autocenter");
            node2.InnerText = HasAutoCenter.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("lockontrack");
            node2.InnerText = LockOnTrack.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("turndetection");
            node2.InnerText = TurnDetection.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("useanalogoutput");
            node2.InnerText = UseAnalogOutput.ToString();
            node.AppendChild(node2);

            node2 = doc.CreateElement("direction");
            node2.InnerText = ReverseDirection.ToString();
            node.AppendChild(node2);

            // The width element is written before userwidth. On reload the limits are therefore in
            // place before the user widths are clamped against them.
            node2 = doc.CreateElement("width");
            node2.SetAttribute("max", MaxWidth.ToString("F4", CultureInfo.InvariantCulture));
            node2.SetAttribute("min", MinWidth.ToString("F4", CultureInfo.InvariantCulture));
            node.AppendChild(node2);

            node2 = doc.CreateElement("userwidth");
            node2.SetAttribute("max", MaxUserWidth.ToString("F4", CultureInfo.InvariantCulture));
            node2.SetAttribute("min", MinUserWidth.ToString("F4", CultureInfo.InvariantCulture));
            node.AppendChild(node2);

            node2 = doc.CreateElement("nosteering_margin");
            node2.InnerText = NoSteering_Margin.ToString("F4", CultureInfo.InvariantCulture); ;
            node.AppendChild(node2);

            // The two corrections share one element as attributes a and b, which the reader
            // matches in exactly that lower case.
            node2 = doc.CreateElement("first_furrow");
            node2.SetAttribute("a", FirstFurrowCorrection.ToString()); 
            node2.SetAttribute("b", FirstFurrowCorrection2.ToString());
            node.AppendChild(node2);

            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Children are matched by lowercased name in document order, and non-element nodes
            // such as comments are skipped.
            for (int i = 0; i < node.ChildNodes.Count; i = i + 1)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var element = (XmlElement)node.ChildNodes[i];
                    string name = element.Name.ToLower();
                    string value = element.InnerText;

                    switch (name)
                    {
                        case "polynome":
                            if (element.HasAttributes)
                            {
                                // Attribute names here are compared in their written case, unlike
                                // element names, which are lowercased; unknown attributes are
                                // skipped.
                                for (int j = 0; j <= element.Attributes.Count - 1; j = j + 1)
                                {
                                    string n = element.Attributes.Item(j).Name;
                                    string v = element.Attributes.Item(j).Value;

                                    switch (n)
                                    {
                                        case "a":
                                            A = (float)ValidateSetting(this, v, n, A, errors);
                                            break;
                                        case "b":
                                            B = (float)ValidateSetting(this, v, n, B, errors);
                                            
                                            break;
                                        case "c":
                                            C = (float)ValidateSetting(this, v, n, C, errors);
                            
                                            break;
                                        case "d":
                                            D = (float)ValidateSetting(this, v, n, D, errors);
                                            break;

                                        default:
                                            break;
                                    }
                                }
                            }
                            break;

                        case "inverted":
                            Inverted = (bool)ValidateSetting(this, value, name, Inverted, errors);
                            break;

                        case "autocenter":
                            HasAutoCenter = (bool)ValidateSetting(this, value, name, HasAutoCenter, errors);
                            break;

                        case "lockontrack":
                            LockOnTrack = (bool)ValidateSetting(this, value, name, LockOnTrack, errors);
                            break;

                        case "turndetection":
                            TurnDetection = (bool)ValidateSetting(this, value, name, TurnDetection, errors);
                            break;

                        case "useanalogoutput":
                            UseAnalogOutput = (bool)ValidateSetting(this, value, name, UseAnalogOutput, errors);
                            break;

                        case "direction":
                            ReverseDirection = (bool)ValidateSetting(this, value, name, ReverseDirection, errors);
                            break;

                        case "width":
                            if (element.HasAttributes)
                            {
                                for (int j = 0; j < element.Attributes.Count; j = j + 1)
                                {
                                    string n = element.Attributes.Item(j).Name;
                                    string v = element.Attributes.Item(j).Value;

                                    switch (n)
                                    {
                                        case "max":
                                            // The physical limits themselves get no range check
                                            // here, and changing them does not adjust user widths
                                            // that were already loaded.
                                            MaxWidth = (float)ValidateSetting(this, v, n, MaxWidth, errors);
                                            break;
                                        case "min":
                                            MinWidth = (float)ValidateSetting(this, v, n, MinWidth, errors);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;

                        case "userwidth":
                            if (element.HasAttributes)
                            {
                                for (int j = 0; j < element.Attributes.Count; j = j + 1)
                                {
                                    string n = element.Attributes.Item(j).Name;
                                    string v = element.Attributes.Item(j).Value;

                                    switch (n)
                                    {
                                        case "max":
                                            // This assignment goes through the clamping setter. If
                                            // width max 3.0 was read earlier and userwidth max is
                                            // 3.5, MaxUserWidth becomes 3.0. If userwidth came
                                            // first in the file, the clamp used the limit held at
                                            // that moment.
                                            MaxUserWidth = (float)ValidateSetting(this, v, n, MaxUserWidth, errors);
                                            break;
                                        case "min":
                                            MinUserWidth = (float)ValidateSetting(this, v, n, MinUserWidth, errors);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            break;
                        case "nosteering_margin":
                            // The margin is read from the element text, while the width groups
                            // above come from attributes.
                            NoSteering_Margin = (float)ValidateSetting(this, value, name, NoSteering_Margin, errors);
                            break;

                        case "first_furrow":
                            // The first_furrow element normally carries a and b attributes. One
                            // with no attributes has its text read into FirstFurrowCorrection
                            // alone, which leaves FirstFurrowCorrection2 untouched.
                            if (element.HasAttributes)
                            {
                                for (int j = 0; j < element.Attributes.Count; j = j + 1)
                                {
                                    string n = element.Attributes.Item(j).Name;
                                    string v = element.Attributes.Item(j).Value;

                                    switch (n)
                                    {
                                        case "a":
                                            FirstFurrowCorrection = (int)ValidateSetting(this, v, n, FirstFurrowCorrection, errors);
                                            break;

                                        case "b":
                                            FirstFurrowCorrection2 = (int)ValidateSetting(this, v, n, FirstFurrowCorrection2, errors);
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            FirstFurrowCorrection = (int)ValidateSetting(this, value, name, FirstFurrowCorrection, errors);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        public void SetDefaults()
        {
            A = 0.0F;
            B = 0.0F;
            C = 0.0F;
            D = 0.0F;

            // The limits are set before the user widths because the user width setters clamp
            // against them. In the reverse order on a new object, MaxUserWidth would be capped by
            // MaxWidth's initial 0 and stored as 0.
            MaxWidth = 3.0F;
            MinWidth = 1.5F;
            MaxUserWidth = MaxWidth;
            MinUserWidth = MinWidth;
            NoSteering_Margin = 0.02F;

            // ReverseDirection is not assigned here, so it keeps its current value, which is false
            // on a new object. LockOnTrack is the only flag set to true.
            Inverted = false;
            UseAnalogOutput = false;
            HasAutoCenter = false;
            LockOnTrack = true;
            TurnDetection = false;
            FirstFurrowCorrection = 0;
            FirstFurrowCorrection2 = 0;
        }
    }
}
