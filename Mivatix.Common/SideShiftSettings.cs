/*
 * Holds side-shift steering settings and converts them to and from a "sideshift" XML element. The
 * constructor applies SetDefaults, which also creates the AngleSensorSettings object.
 * FromXmlElement then overwrites only what it finds, passing each value through the inherited
 * ValidateSetting, so bad text keeps the current value and adds to the caller's error list.
 * HasSensor links the two directions: ToXmlElement writes the auto-centre and sensor elements only
 * when it is true, and reading a sensor element sets it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    public class SideShiftSettings : SettingsErrorHandler
    {
        public SideShiftSettings()
        {
            SetDefaults();
        }

        public bool UseCanModule { get; set; }

        public SteeringType Type { get; set; }
        public float MinInputError { get; set; }
        public float MaxInputError { get; set; }

        public bool HasSensor { get; set; }
        public bool HasAutoCenter { get; set; }
        public float AutoCenterMargin { get; set; }

        public float SampleDistance { get; set; }

        public int PWM { get; set; }
        public int PulseLength { get; set; }

        public int AnalogOutChannel { get; set; }
        public float AnalogOutRange { get; set; }
        public float AnalogOutDBLeft { get; set; }
        public float AnalogOutDBRight { get; set; }

        public float PropGain { get; set; }

        public AngleSensorSettings Sensor { get; set; }

        public bool Inverted { get; set; }
        public bool SteerWithZeroSpeed { get; set; }

        /// <summary>
        /// Builds the element but does not attach it to doc. Floats use invariant culture with two
        /// or four decimals, e.g. a PropGain of 1.237 is saved as "1.24", so precision beyond that
        /// is lost across a save and reload.
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var root = doc.CreateElement("sideshift");
            // Type is written numerically ("D" format). On read, Enum.Parse accepts that form and
            // the IsDefined check rejects a number that matches no member.
            root.SetAttribute("type", Type.ToString("D"));
            root.SetAttribute("can", UseCanModule.ToString());

            var node = doc.CreateElement("input_error");
            node.SetAttribute("min", MinInputError.ToString("F4", CultureInfo.InvariantCulture));
            node.SetAttribute("max", MaxInputError.ToString("F4", CultureInfo.InvariantCulture));
            root.AppendChild(node);

            node = doc.CreateElement("inverted");
            node.InnerText = Inverted.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("zero_speed");
            node.InnerText = SteerWithZeroSpeed.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("prop_gain");
            node.InnerText = PropGain.ToString("F2", CultureInfo.InvariantCulture);
            root.AppendChild(node);

            node = doc.CreateElement("sample_distance");
            node.InnerText = SampleDistance.ToString("F4", CultureInfo.InvariantCulture);
            root.AppendChild(node);

            node = doc.CreateElement("pulse_length");
            node.InnerText = PulseLength.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("pwm");
            node.InnerText = PWM.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("analog_out");
            // Attribute mapping: A is the channel, B the range, C the left value and D the right
            // value. The upper-case letters matter because the reader matches them
            // case-sensitively.
            node.SetAttribute("A", AnalogOutChannel.ToString());
            node.SetAttribute("B", AnalogOutRange.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("C", AnalogOutDBLeft.ToString("F2", CultureInfo.InvariantCulture));
            node.SetAttribute("D", AnalogOutDBRight.ToString("F2", CultureInfo.InvariantCulture));
            root.AppendChild(node);

            // When HasSensor is false, HasAutoCenter and AutoCenterMargin are not saved. A later
            // reload therefore keeps whatever values the reading object already holds for them.
            if (HasSensor)
            {
                node = doc.CreateElement("auto_center");
                node.SetAttribute("margin", AutoCenterMargin.ToString("F2", CultureInfo.InvariantCulture));
                node.InnerText = HasAutoCenter.ToString();
                root.AppendChild(node);

                // Sensor must be non-null here; SetDefaults ensures this for any constructed
                // instance.
                root.AppendChild(Sensor.ToXmlElement(doc));
            }

            return root;
        }

        /// <summary>
        /// Updates in place without resetting, so anything absent keeps its current value. Root
        /// attribute and element names are lower-cased before matching, so "Type" and "type" both
        /// work, and unknown names are ignored. A repeated element or attribute overwrites the
        /// earlier one.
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
                        case "type":
                            Type = (SteeringType)ValidateSetting(this, innerText, name, Type, errors);
                            break;
                        case "can":
                            UseCanModule = (bool)ValidateSetting(this, innerText, name, UseCanModule, errors);
                            break;
                    }
                }
            }

            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                // The exact type test skips comments, text and whitespace nodes.
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childNode = (XmlElement)node.ChildNodes[i];

                    var name = childNode.Name.ToLower();
                    var innerText = childNode.InnerText;

                    switch (name)
                    {
                        // min and max are read independently, and either may be missing. The
                        // attribute name, not the element name, is passed to ValidateSetting, so
                        // errors report "min" or "max".
                        case "input_error":
                            if (childNode.HasAttributes)
                            {
                                for (var j = 0; j < childNode.Attributes.Count; j++)
                                {
                                    var attName = childNode.Attributes[j].Name.ToLower();
                                    var attVal = childNode.Attributes[j].InnerText;

                                    switch (attName)
                                    {
                                        case "min":
                                            MinInputError = (float)ValidateSetting(this, attVal, attName, MinInputError, errors);
                                            break;
                                        case "max":
                                            MaxInputError = (float)ValidateSetting(this, attVal, attName, MaxInputError, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "analog_out":
                            if (childNode.HasAttributes)
                            {
                                for (var j = 0; j < childNode.Attributes.Count; j++)
                                {
                                    // Unlike the other attribute loops, these names are not
                                    // lower-cased. Only the upper-case A to D written by
                                    // ToXmlElement match here; lower-case letters are ignored.
                                    var attName = childNode.Attributes[j].Name;
                                    var attVal = childNode.Attributes[j].InnerText;

                                    switch (attName)
                                    {
                                        case "A":
                                            AnalogOutChannel = (int)ValidateSetting(this, attVal, attName, AnalogOutChannel, errors);
                                            break;
                                        case "B":
                                            AnalogOutRange = (float)ValidateSetting(this, attVal, attName, AnalogOutRange, errors);
                                            break;
                                        case "C":
                                            AnalogOutDBLeft = (float)ValidateSetting(this, attVal, attName, AnalogOutDBLeft, errors);
                                            break;
                                        case "D":
                                            AnalogOutDBRight = (float)ValidateSetting(this, attVal, attName, AnalogOutDBRight, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "auto_center":
                            // The inner text gives the flag and the margin attribute gives the
                            // margin. Reading this element does not set HasSensor, so without a
                            // sensor element these values will not be written back out.
                            HasAutoCenter = (bool)ValidateSetting(this, innerText, name, HasAutoCenter, errors);

                            if (childNode.HasAttributes)
                            {
                                for (var j = 0; j < childNode.Attributes.Count; j++)
                                {
                                    var attName = childNode.Attributes[j].Name.ToLower();
                                    var attVal = childNode.Attributes[j].InnerText;

                                    switch (attName)
                                    {
                                        case "margin":
                                            AutoCenterMargin = (float)ValidateSetting(this, attVal, attName, AutoCenterMargin, errors);
                                            break;
                                    }
                                }
                            }
                            break;

                        case "prop_gain":
                            PropGain = (float)ValidateSetting(this, innerText, name, PropGain, errors);
                            break;

                        case "sample_distance":
                            SampleDistance = (float)ValidateSetting(this, innerText, name, SampleDistance, errors);
                            break;

                        case "pulse_length":
                            PulseLength = (int)ValidateSetting(this, innerText, name, PulseLength, errors);
                            break;

                        case "pwm":
                            PWM = (int)ValidateSetting(this, innerText, name, PWM, errors);
                            break;

                        case "inverted":
                            Inverted = (bool)ValidateSetting(this, innerText, name, Inverted, errors);
                            break;

                        case "zero_speed":
                            SteerWithZeroSpeed = (bool)ValidateSetting(this, innerText, name, SteerWithZeroSpeed, errors);
                            break;

                        case "sensor":
                            // Any sensor element switches HasSensor on before delegating, even if
                            // its contents then fail to parse. Sensor must already exist, which
                            // SetDefaults ensures.
                            HasSensor = true;
                            Sensor.FromXmlElement(childNode, errors);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Resets all values and replaces Sensor with a new object. Any reference to the previous
        /// sensor settings object is then no longer connected to this instance.
        /// </summary>
        public void SetDefaults()
        {
            UseCanModule = false;

            Type = SteeringType.Digital_OnOff;
            MinInputError = 0.02f;
            MaxInputError = 0.2f;

            HasAutoCenter = false;
            HasSensor = false;
            AutoCenterMargin = 0.2f;
            
            Inverted = false;
            PulseLength = 300;

            SampleDistance = 0.5f;
            PWM = 100;
            PropGain = 1;

            AnalogOutChannel = 1;
            AnalogOutRange = 9.9f;
            AnalogOutDBLeft = 0;
            AnalogOutDBRight = 0;

            SteerWithZeroSpeed = false;

            Sensor = new AngleSensorSettings();
            Sensor.SetDefaults();
        }
    }
}
