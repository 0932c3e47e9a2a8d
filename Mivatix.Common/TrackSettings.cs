/*
 * Holds track steering settings and converts them to and from a "track" XML element: valve output
 * levels, a no-steering zone, the Zf value and direction flags. The constructor applies
 * SetDefaults. FromXmlElement overwrites only the values it finds and sends each through the
 * inherited ValidateSetting, so invalid text keeps the current value and is logged in the caller's
 * error list. Valve output values are handled by a helper that maps lettered attributes to
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;


namespace Mivatix.Common
{
    public class TrackSettings : SettingsErrorHandler
    {
        private float _zf;

        public float MinOutputLeft { get; set; }
        public float MinOutputRight { get; set; }
        public float MaxOutput { get; set; }
        public float NoSteeringZone { get; set; }
        public float CenterForward { get; set; }
        public float CenterBackward { get; set; }
        /// <summary>
        /// The setter clamps to [1, 2]: assigning 0.5 stores 1 and assigning 3 stores 2, so a file
        /// value of "2.50" reads back as 2. NaN fails both comparisons and is stored unchanged.
        /// </summary>
        public float Zf
        {
            get { return _zf; }
            set { _zf = value; if (_zf < 1) _zf = 1; if (_zf > 2) _zf = 2; }
        }
        public bool Inverted { get; set; }
        public bool InvertBackwardSteering { get; set; }
        public bool SingleOutput { get; set; }

        public TrackSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// Flags go on the root as attributes, and valve output values go in lettered attributes
        /// with two decimals, e.g. a CenterForward of 2.45 is written as "2.45".
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var root = doc.CreateElement("track");
            root.SetAttribute("inverted", Inverted.ToString());
            root.SetAttribute("invert_reverse", InvertBackwardSteering.ToString());
            root.SetAttribute("single_output", SingleOutput.ToString());

            var node = doc.CreateElement("valve_output");
            // The letter order does not follow property order: A is CenterForward, B the left
            // minimum, C the right minimum, D the maximum and E CenterBackward.
            // parseValveOutputNode must use the same mapping.
            node.SetAttribute("A", CenterForward.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("B", MinOutputLeft.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("C", MinOutputRight.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("D", MaxOutput.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("E", CenterBackward.ToString("F2", CultureInfo.InvariantCulture));
            root.AppendChild(node);

            node = doc.CreateElement("zf");
            node.InnerText = Zf.ToString("F2", CultureInfo.InvariantCulture);
            root.AppendChild(node);

            node = doc.CreateElement("no_steering");
            node.InnerText = NoSteeringZone.ToString("F2", CultureInfo.InvariantCulture);
            root.AppendChild(node);

            return root;
        }

        /// <summary>
        /// Updates in place without resetting. Names are lower-cased, so matching ignores case,
        /// unknown names are skipped and a repeated entry overwrites the earlier one.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                for (var i = 0; i < node.Attributes.Count; i++)
                {
                    var name = node.Attributes[i].Name.ToLower();
                    var innerText = node.Attributes[i].Value;

                    switch (name)
                    {
                        case "inverted":
                            Inverted = (bool)ValidateSetting(this, innerText, name, Inverted, errors);
                            break;
                        case "invert_reverse":
                            InvertBackwardSteering = (bool)ValidateSetting(this, innerText, name, InvertBackwardSteering, errors);
                            break;
                        case "single_output":
                            SingleOutput = (bool)ValidateSetting(this, innerText, name, SingleOutput, errors);
                            break;
                    }
                }
            }

            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;

                var childNode = (XmlElement)node.ChildNodes[i];

                var name = childNode.Name.ToLower();
                var innerText = childNode.InnerText;

                switch (name)
                {
                    case "valve_output":
                        parseValveOutputNode(childNode, errors);
                        break;
                    case "zf":
                        // Zf goes through its clamping setter. An out-of-range value is stored
                        // within limits rather than rejected, and it adds no error.
                        Zf = (float)ValidateSetting(this, innerText, name, Zf, errors);
                        break;
                    case "no_steering":
                        NoSteeringZone = (float)ValidateSetting(this, innerText, name, NoSteeringZone, errors);
                        break;
                }
            }
        }

        public void SetDefaults()
        {
            MinOutputLeft = 0;
            MinOutputRight = 0;
            CenterForward = 2.45f;
            CenterBackward = 2.45f;
            MaxOutput = 1;
            NoSteeringZone = 0;
            Zf = 1;
            Inverted = false;
            SingleOutput = false;
            InvertBackwardSteering = false;
        }

        /// <summary>
        /// Any missing attribute leaves its property unchanged. Names are lower-cased, so the
        /// upper-case letters written by ToXmlElement match. Errors are tagged with the letter,
        /// e.g. "a", rather than with the element name.
        /// </summary>
        private void parseValveOutputNode(XmlElement element, List<SettingsError> errors)
        {
            if (!element.HasAttributes)
                return;

            for (var j = 0; j < element.Attributes.Count; j++)
            {
                var attName = element.Attributes[j].Name.ToLower();
                var attVal = element.Attributes[j].InnerText;

                switch (attName)
                {
                    case "a":
                        CenterForward = (float)ValidateSetting(this, attVal, attName, CenterForward, errors);
                        break;
                    case "b":
                        MinOutputLeft = (float)ValidateSetting(this, attVal, attName, MinOutputLeft, errors);
                        break;
                    case "c":
                        MinOutputRight = (float)ValidateSetting(this, attVal, attName, MinOutputRight, errors);
                        break;
                    case "d":
                        MaxOutput = (float)ValidateSetting(this, attVal, attName, MaxOutput, errors);
                        break;
                    case "e":
                        CenterBackward = (float)ValidateSetting(this, attVal, attName, CenterBackward, errors);
                        break;
                }
            }
        }
    }
}
