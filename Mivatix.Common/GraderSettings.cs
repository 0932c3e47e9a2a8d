/*
 * Holds a grader steering configuration and maps it to a "grader" XML element. Type and the CAN
 * flag go on the root as attributes, and the input error bounds go on one child as min and max
 * attributes. The analog output values go on another child as attributes A to D, and that child is
 * written only for non-digital steering types. FromXmlElement reads the root attributes first,
 * then walks the children, lowercasing every name so that the uppercase A to D written out match
 * the lowercase cases. Values absent from the XML keep what they held before, which after
 * construction are the SetDefaults values.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class GraderSettings : SettingsErrorHandler
    {
        public GraderSettings() { SetDefaults(); }

        public bool UseCanModule { get; set; }

        /// <summary>
        /// Decides whether ToXmlElement writes the analog_out child. It defaults to Digital_OnOff,
        /// for which that child is left out.
        /// </summary>
        public SteeringType Type { get; set; }

        public float MinInputError { get; set; }

        public float MaxInputError { get; set; }

        public float ErrorLimitation { get; set; }

        public float SampleDistance { get; set; }

        public int PulseLength { get; set; }

        public int PWM { get; set; }

        public int AnalogOutChannel { get; set; }

        public float AnalogOutRange { get; set; }

        public float AnalogOutDBLeft { get; set; }

        public float AnalogOutDBRight { get; set; }

        public float PropGain { get; set; }

        public bool Inverted { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("grader");
            // Type is stored as its decimal byte value, and the CAN flag as "True" or "False".
            __element.SetAttribute("type", ((byte)Type).ToString("D"));
            __element.SetAttribute("can", UseCanModule.ToString());

            XmlElement __subElement = doc.CreateElement("input_error");
            // Four decimals in the invariant culture, so 0.02 is written as "0.0200" on any
            // locale.
            __subElement.SetAttribute("min", MinInputError.ToString("F4", CultureInfo.InvariantCulture));
            __subElement.SetAttribute("max", MaxInputError.ToString("F4", CultureInfo.InvariantCulture));
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("inverted");
            __subElement.InnerText = this.Inverted.ToString();
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("prop_gain");
            // PropGain keeps only two decimals, unlike the four used for the distance and error
            // values, so 1.256 reads back as 1.26.
            __subElement.InnerText = PropGain.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("sample_distance");
            __subElement.InnerText = SampleDistance.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("pulse_length");
            __subElement.InnerText = this.PulseLength.ToString();
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("pwm");
            __subElement.InnerText = this.PWM.ToString();
            __element.AppendChild(__subElement);

            __subElement = doc.CreateElement("error_limitation");
            __subElement.InnerText = this.ErrorLimitation.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            __element.AppendChild(__subElement);


            // Analog output values are written only for non-digital types. When a Digital_OnOff
            // configuration is saved and loaded again, the analog values come from whatever the
            // object held beforehand, not from the file.
            if (Type != SteeringType.Digital_OnOff)
            {
                __subElement = doc.CreateElement("analog_out");
                __subElement.SetAttribute("A", AnalogOutChannel.ToString());
                __subElement.SetAttribute("B", AnalogOutRange.ToString("F2", CultureInfo.InvariantCulture));
                __subElement.SetAttribute("C", AnalogOutDBLeft.ToString("F2", CultureInfo.InvariantCulture));
                __subElement.SetAttribute("D", AnalogOutDBRight.ToString("F2", CultureInfo.InvariantCulture));
                __element.AppendChild(__subElement);
            }

            return __element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Root attributes are matched after lowercasing, so "Type" or "CAN" are accepted as
            // well. Unknown attributes are ignored.
            if (node.HasAttributes)
            {
                for (int j = 0; j < node.Attributes.Count; j++)
                {
                    string attrName = node.Attributes[j].Name.ToLower();
                    string attrValue = node.Attributes[j].Value;

                    switch (attrName)
                    {
                        case "type":
                            this.Type = (SteeringType)ValidateSetting(this, attrValue, attrName, Type, errors);
                            break;

                        case "can":
                            this.UseCanModule = (bool)ValidateSetting(this, attrValue, attrName, UseCanModule, errors);
                            break;
                    }
                }
            }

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
                        case "input_error":
                            // An input_error element without attributes changes nothing, and
                            // either bound may appear on its own.
                            if (__element.HasAttributes)
                            {
                                for (int j = 0; j < __element.Attributes.Count; j++)
                                {
                                    string __attrName = __element.Attributes[j].Name.ToLower();
                                    string __attrValue = __element.Attributes[j].InnerText;

                                    switch (__attrName)
                                    {
                                        case "min":
                                            this.MinInputError = (float)ValidateSetting(this, __attrValue, __attrName, MinInputError, errors);
                                            break;

                                        case "max":
                                            this.MaxInputError = (float)ValidateSetting(this, __attrValue, __attrName, MaxInputError, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "analog_out":
                            // Read regardless of the Type set on the root, so a file that has
                            // analog_out for a digital type still loads these values.
                            if (__element.HasAttributes)
                            {
                                for (int j = 0; j < __element.Attributes.Count; j++)
                                {
                                    // Lowercasing maps the uppercase A to D written by
                                    // ToXmlElement onto these cases: a is AnalogOutChannel, b is
                                    // AnalogOutRange, c is AnalogOutDBLeft and d is
                                    // AnalogOutDBRight.
                                    string attrName = __element.Attributes[j].Name.ToLower();
                                    string attrValue = __element.Attributes[j].InnerText;

                                    switch (attrName)
                                    {
                                        case "a":
                                            AnalogOutChannel = (int)ValidateSetting(this, attrValue, attrName, AnalogOutChannel, errors);
                                            break;

                                        case "b":
                                            AnalogOutRange = (float)ValidateSetting(this, attrValue, attrName, AnalogOutRange, errors);
                                            break;

                                        case "c":
                                            AnalogOutDBLeft = (float)ValidateSetting(this, attrValue, attrName, AnalogOutDBLeft, errors);
                                            break;

                                        case "d":
                                            AnalogOutDBRight = (float)ValidateSetting(this, attrValue, attrName, AnalogOutDBRight, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "prop_gain":
                            this.PropGain = (float)ValidateSetting(this, __elementValue, __elementName, this.PropGain, errors);
                            break;

                        case "sample_distance":
                            this.SampleDistance = (float)ValidateSetting(this, __elementValue, __elementName, this.SampleDistance, errors);
                            break;

                        case "pulse_length":
                            this.PulseLength = (int)ValidateSetting(this, __elementValue, __elementName, this.PulseLength, errors);
                            break;

                        case "pwm":
                            this.PWM = (int)ValidateSetting(this, __elementValue, __elementName, this.PWM, errors);
                            break;

                        case "error_limitation":
                            this.ErrorLimitation = (float)ValidateSetting(this, __elementValue, __elementName, this.ErrorLimitation, errors);
                            break;

                        case "inverted":
                            this.Inverted = (bool)ValidateSetting(this, __elementValue, __elementName, this.Inverted, errors);
                            break;
                    }

                    #endregion Switch
                }
            }
        }

        /// <summary>
        /// Digital_OnOff is the default type, so a freshly created object writes no analog_out
        /// element, even though the AnalogOut values are set here.
        /// </summary>
        public void SetDefaults()
        {
            UseCanModule = false;
            this.Type = SteeringType.Digital_OnOff;
            MinInputError = 0.02f;
            MaxInputError = 0.5f;
            Inverted = false;
            this.PulseLength = 300;
            SampleDistance = 0.5f;
            PWM = 100;
            ErrorLimitation = 0.0f;
            PropGain = 1.0f;
            AnalogOutChannel = 1;
            AnalogOutRange = 9.9f;
            AnalogOutDBLeft = 0.0f;
            AnalogOutDBRight = 0.0f;
        }
    }
}
