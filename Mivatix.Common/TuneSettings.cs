/*
 * Holds one set of steering tune values and moves it to and from a single XML element whose
 * attributes carry each value. A new instance starts from SetDefaults; FromXmlElement then
 * overwrites only the attributes it finds, while ToXmlElement always writes all nine. Parsing and
 * error collection go through the inherited ValidateSetting.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

namespace Mivatix.Common
{
    public class TuneSettings : SettingsErrorHandler
    {
        #region Constructors
        /// <summary>
        /// Defaults are set here, so an instance read from XML keeps them for any attribute the
        /// element lacks.
        /// </summary>
        public TuneSettings()
        {
            SetDefaults();
        }
        #endregion
        
        #region Properties
        public float Speed { get; set; }
        public float PGain { get; set; }
        public float PGainAmp { get; set; }
        public float PiGain { get; set; }
        public float PiGainAmp { get; set; }
        public float PiPeriod { get; set; }
        public float PiPeriodAmp { get; set; }
        public float Pid2Amp { get; set; }
        public float Pid2Offset { get; set; }
        #endregion

        #region XmlSerialization
        /// <summary>
        /// Writes every value as a two-decimal, invariant-culture string, so the decimal point is a
        /// dot in every locale and precision is cut, e.g. 1.237 becomes "1.24".
        /// </summary>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement tuneElement = doc.CreateElement("tune");

            tuneElement.SetAttribute("speed", Speed.ToString("F2", CultureInfo.InvariantCulture));
            // Attribute names do not follow the property names: gain_amp, gain, period_amp and
            // period hold the Pi values, c1 and c2 the P values, and d1 and d2 the Pid2 values;
            // FromXmlElement uses the same mapping.
            tuneElement.SetAttribute("gain_amp", PiGainAmp.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("gain", PiGain.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("period_amp", PiPeriodAmp.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("period", PiPeriod.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("c1", PGainAmp.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("c2", PGain.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("d1", Pid2Amp.ToString("F2", CultureInfo.InvariantCulture));
            tuneElement.SetAttribute("d2", Pid2Offset.ToString("F2", CultureInfo.InvariantCulture));

            return tuneElement;
        }
        /// <summary>
        /// Reads attributes only, matching names case-insensitively through ToLower; unknown
        /// attributes are skipped and missing ones leave the current value. Each recognized value
        /// passes through ValidateSetting together with its current value and the shared errors
        /// list, and the result is cast to float.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // An element without attributes changes nothing.
            if (node.HasAttributes)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    string name = node.Attributes.Item(i).Name.ToLower();
                    string val = node.Attributes.Item(i).Value;
                    switch (name)
                    {
                        case "speed":
                            Speed = (float)ValidateSetting(this, val, name, Speed, errors);
                            break;
                        case "gain":
                            PiGain = (float)ValidateSetting(this, val, name, PiGain, errors);
                            break;
                        case "gain_amp":
                            PiGainAmp = (float)ValidateSetting(this, val, name, PiGainAmp, errors);
                            break;
                        case "period":
                            PiPeriod = (float)ValidateSetting(this, val, name, PiPeriod, errors);
                            break;
                        case "period_amp":
                            PiPeriodAmp = (float)ValidateSetting(this, val, name, PiPeriodAmp, errors);
                            break;
                        case "c1":
                            PGainAmp = (float)ValidateSetting(this, val, name, PGainAmp, errors);
                            break;
                        case "c2":
                            PGain = (float)ValidateSetting(this, val, name, PGain, errors);
                            break;
                        case "d1":
                            Pid2Amp = (float)ValidateSetting(this, val, name, Pid2Amp, errors);
                            break;
                        case "d2":
                            Pid2Offset = (float)ValidateSetting(this, val, name, Pid2Offset, errors);
                            break;
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The four values ending in Amp start at 1 and the other five at 0.
        /// </summary>
        public void SetDefaults()
        {
            Speed = 0;
            PiGain = 0;
            PiGainAmp = 1;
            PiPeriod = 0;
            PiPeriodAmp = 1;
            Pid2Amp = 1;
            Pid2Offset = 0;
            PGain = 0;
            PGainAmp = 1;
        }
        #endregion
    }
}
