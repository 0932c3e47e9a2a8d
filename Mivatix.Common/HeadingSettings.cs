/*
 * Holds the heading configuration for one of two instances, main (0) or first auxiliary (1), and
 * converts it to and from a single XML element whose name depends on that instance. All values
 * live in single-letter attributes. ToXmlElement chooses which ones to write from Type:
 * fixed-frame attitude writes the three offsets, the antenna configuration and the L flag, while
 * any other type writes the F, I, J and K flags. FromXmlElement accepts every letter regardless of
 * Type, so values omitted on write keep their current values on load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    public class HeadingSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Either 0 or 1, as the constructor enforces; it selects the element name in ToXmlElement.
        /// </summary>
        private readonly byte Instance;
        public HeadingSettings(byte headingInstance)
        {
            // byte rules out negatives, so this check leaves exactly 0 and 1; any other value
            // throws before defaults are set.
            if (headingInstance > 1)
                throw new ArgumentException("Invalid heading instance");
            Instance = headingInstance;
            SetDefaults();
        }

        public HeadingType Type { get; set; }
        public FixedFrameConfiguration AntennaConfiguration { get; set; }
        public float YawOffset { get; set; }
        public float RollOffset { get; set; }
        public float PitchOffset { get; set; }
        public bool EnablePitch { get; set; }
        public bool EnableDriftCompensation { get; set; }
        public bool IncludeDynamIQ { get; set; }
        public bool UseDynamIQHeading { get; set; }
        public bool GpsHeadingXTend { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            string tagName = "main_heading";
            // Instance 0 keeps main_heading.
            if (Instance == 1)
                tagName = "aux1_heading";
            XmlElement el = doc.CreateElement(tagName);
            el.SetAttribute("A", ((int)Type).ToString("D"));
            // Only the group matching the current Type is written, so after a save and a reload
            // into a fresh object the other group's properties are back at their defaults.
            if (Type == HeadingType.FixedFrameAttitude)
            {
                // Two decimals in invariant culture: a yaw offset of 1.237 is stored as 1.24.
                el.SetAttribute("B", YawOffset.ToString("F2", CultureInfo.InvariantCulture));
                el.SetAttribute("C", RollOffset.ToString("F2", CultureInfo.InvariantCulture));
                el.SetAttribute("D", PitchOffset.ToString("F2", CultureInfo.InvariantCulture));
                el.SetAttribute("E", ((int)AntennaConfiguration).ToString("D"));
                el.SetAttribute("L", IncludeDynamIQ.ToString());
            }
            else
            {
                el.SetAttribute("F", UseDynamIQHeading.ToString());
                el.SetAttribute("I", GpsHeadingXTend.ToString());
                el.SetAttribute("J", EnablePitch.ToString());
                el.SetAttribute("K", EnableDriftCompensation.ToString());
            }
            return el;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // An element without attributes changes nothing.
            if (node.HasAttributes)
            {
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    // Upper-casing lets a lower-case name such as a match case A.
                    string tagName = node.Attributes[i].Name.ToUpper();
                    // For an attribute node, InnerText is the attribute's value.
                    string val = node.Attributes[i].InnerText;
                    switch (tagName)
                    {
                        case "A":
                            Type = (HeadingType)ValidateSetting(this, val, tagName, Type, errors);
                            break;
                        // Offsets and flags are applied even when Type is not fixed-frame, and
                        // attribute order doesn't matter because Type only decides what is
                        // written.
                        case "B":
                            YawOffset = (float)ValidateSetting(this, val, tagName, YawOffset, errors);
                            break;
                        case "C":
                            RollOffset = (float)ValidateSetting(this, val, tagName, RollOffset, errors);
                            break;
                        case "D":
                            PitchOffset = (float)ValidateSetting(this, val, tagName, PitchOffset, errors);
                            break;
                        case "E":
                            AntennaConfiguration = (FixedFrameConfiguration)ValidateSetting(this, val, tagName, AntennaConfiguration, errors);
                            break;
                        case "F":
                            UseDynamIQHeading = (bool)ValidateSetting(this, val, tagName, UseDynamIQHeading, errors);
                            break;
                        case "I":
                            GpsHeadingXTend = (bool)ValidateSetting(this, val, tagName, GpsHeadingXTend, errors);
                            break;
                        case "J":
                            EnablePitch = (bool)ValidateSetting(this, val, tagName, EnablePitch, errors);
                            break;
                        case "K":
                            EnableDriftCompensation = (bool)ValidateSetting(this, val, tagName, EnableDriftCompensation, errors);
                            break;
                        case "L":
                            IncludeDynamIQ = (bool)ValidateSetting(this, val, tagName, IncludeDynamIQ, errors);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        public void SetDefaults()
        {
            Type = HeadingType.VehicleHeading;
            AntennaConfiguration = FixedFrameConfiguration.LeftRight;
            YawOffset = 0;
            RollOffset = 0;
            PitchOffset = 0;
            UseDynamIQHeading = true;
            GpsHeadingXTend = false;
            EnablePitch = false;
            EnableDriftCompensation = false;
            IncludeDynamIQ = false;
        }
    }
}
