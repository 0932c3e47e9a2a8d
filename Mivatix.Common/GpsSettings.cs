/*
 * Holds the GPS receiver configuration and converts it to and from a gps XML element in the user
 * settings document. The constructor creates the nested radio and NTRIP settings objects and then
 * applies defaults, so a new instance starts fully populated. ToXmlElement writes each scalar
 * value as a child element, some in element text and some in attributes, then appends the nested
 * objects' own elements. FromXmlElement walks the children, matches tag names and routes each
 * value through the inherited ValidateSetting, handing radio and ntrip children to the nested
 * objects. Values absent from the XML keep whatever the object already held.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    /// <summary>
    /// Implements GPS settings
    /// </summary>
    public class GpsSettings : SettingsErrorHandler
    {
        public GpsSettings()
        {
            // Radio and Ntrip must exist before SetDefaults runs, because SetDefaults calls their
            // own SetDefaults and would throw a NullReferenceException on a null object.
            Radio = new RadioSettings();
            Ntrip = new NtripSettings();
            SetDefaults();
        }

        #region Properties
        /// <summary>
        /// GPS sensor type selection
        /// </summary>
        public ReceiverType Type { get; set; }

        /// <summary>
        /// Coordinate reference system
        /// </summary>
        public CoordinateType Crs { get; set; }

        /// <summary>
        /// GPS baseline warning
        /// </summary>
        public int BaselineWarning { get; set; }
        /// <summary>
        /// PVT update rate
        /// </summary>
        public int PvtUpdateRate { get; set; }

        /// <summary>
        /// LogToFile and DiagnosticLogging travel together as attributes A and B of a single
        /// logging element.
        /// </summary>
        public bool LogToFile { get; set; }
        public bool DiagnosticLogging { get; set; }
        public bool OutlierDetection { get; set; }
        public bool PvtModeFilter { get; set; }
        /// <summary>
        /// Stored with two decimals in the A attribute of outlier_detection, so 0.4 is written as
        /// 0.40 and any digits beyond the second are rounded away on a round trip.
        /// </summary>
        public float OutlierDetectionSensitivity { get; set; }
        public string SimulatorPort { get; set; }

        /// <summary>
        /// Fixed mode (static 2D/3D, static GNSS)
        /// </summary>
        public PositionFixMode FixMode { get; set; }

        /// <summary>
        /// Radio settings object
        /// </summary>
        public RadioSettings Radio { get; set; }

        /// <summary>
        /// Ntrip settings object
        /// </summary>
        public NtripSettings Ntrip { get; set; }

        /// <summary>
        /// Maximum differential GPS age
        /// </summary>
        public int MaxDiffAge { get; set; }

        /// <summary>
        /// Whether the receiver has radio link (any type)
        /// </summary>
        public bool HasRadio { get { return Radio.Pdl || Radio.Satel || Radio.Adl; } }
        #endregion

        #region Serialisation
        /// <summary>
        /// Serializes the user settings
        /// </summary>
        /// <param name="doc">the user settings document</param>
        /// <returns>the GPS settings XML element</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement el = doc.CreateElement("gps");
            XmlElement node = doc.CreateElement("type");
            // Enums are written as their integer value in plain decimal form, so the file holds
            // numbers rather than enum names.
            node.InnerText = ((int)Type).ToString("D");
            el.AppendChild(node);
            node = doc.CreateElement("crs");
            node.InnerText = ((int)Crs).ToString("D");
            el.AppendChild(node);
            node = doc.CreateElement("baseline_warning");
            node.InnerText = BaselineWarning.ToString();
            el.AppendChild(node);
            node = doc.CreateElement("max_diff_age");
            // max_diff_age carries its value in attribute A, not in the element text, and
            // FromXmlElement reads it from the same place.
            node.SetAttribute("A", MaxDiffAge.ToString());
            el.AppendChild(node);
            node = doc.CreateElement("logging");
            // bool.ToString gives True or False.
            node.SetAttribute("A", LogToFile.ToString());
            node.SetAttribute("B", DiagnosticLogging.ToString());
            el.AppendChild(node);
            node = doc.CreateElement("outlier_detection");
            node.InnerText = OutlierDetection.ToString();
            // The invariant culture keeps a dot as the decimal separator whatever the machine
            // locale, so a file written under one culture parses under another.
            node.SetAttribute("A", OutlierDetectionSensitivity.ToString("F2", CultureInfo.InvariantCulture));
            el.AppendChild(node);
            node = doc.CreateElement("pvtmode_filter");
            node.InnerText = PvtModeFilter.ToString();
            el.AppendChild(node);
            node = doc.CreateElement("pvt_rate");
            node.InnerText = PvtUpdateRate.ToString();
            el.AppendChild(node);
            node = doc.CreateElement("nmea_sim_port");
            node.InnerText = SimulatorPort;
            el.AppendChild(node);
            node = doc.CreateElement("fix_mode");
            node.InnerText = ((int)FixMode).ToString("D");
            el.AppendChild(node);
            // The nested objects build their own elements, which become children of gps after all
            // the scalar settings.
            el.AppendChild(Radio.ToXmlElement(doc));
            el.AppendChild(Ntrip.ToXmlElement(doc));
            return el;
        }
        /// <summary>
        /// Parses the user settings XML document
        /// </summary>
        /// <param name="node">XML root element</param>
        /// <param name="errors">List of parsing errors</param>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // The object is not reset first: properties change only for elements present, so
            // missing tags keep current values, which after construction are the defaults.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // The exact type check skips text, whitespace and comment nodes, whose cast to
                // XmlElement would fail.
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement el = (XmlElement)node.ChildNodes[i];
                    // Lower-casing makes the match case-insensitive, so TYPE and type both select
                    // the first case.
                    string tagName = el.Name.ToLower();
                    string val = el.InnerText;
                    switch (tagName)
                    {
                        case "type":
                            // ValidateSetting receives the text together with the current value,
                            // the tag name and the shared error list, and its object result is
                            // cast back to the property's type.
                            Type = (ReceiverType)ValidateSetting(this, val, tagName, Type, errors);
                            break;
                        case "crs":
                            Crs = (CoordinateType)ValidateSetting(this, val, tagName, Crs, errors);
                            break;
                        case "baseline_warning":
                            BaselineWarning = (int)ValidateSetting(this, val, tagName, BaselineWarning, errors);
                            break;
                        case "max_diff_age":
                            // The element text is ignored here; an empty or absent A attribute
                            // leaves MaxDiffAge untouched instead of passing an empty string on.
                            val = el.GetAttribute("A");
                            if (!string.IsNullOrEmpty(val))
                                MaxDiffAge = (int)ValidateSetting(this, val, tagName, MaxDiffAge, errors);
                            break;
                        case "logging":
                            val = el.GetAttribute("A");
                            if (!string.IsNullOrEmpty(val))
                                LogToFile = (bool)ValidateSetting(this, val, tagName, LogToFile, errors);
                            val = el.GetAttribute("B");
                            if (!string.IsNullOrEmpty(val))
                                DiagnosticLogging = (bool)ValidateSetting(this, val, tagName, DiagnosticLogging, errors);
                            break;
                        case "outlier_detection":
                            // The element text holds the on/off flag while attribute A holds the
                            // sensitivity, so one element fills two properties.
                            OutlierDetection = (bool)ValidateSetting(this, val, tagName, OutlierDetection, errors);
                            val = el.GetAttribute("A");
                            if (!string.IsNullOrEmpty(val))
                                OutlierDetectionSensitivity = (float)ValidateSetting(this, val, tagName, OutlierDetectionSensitivity, errors);
                            break;
                        case "pvtmode_filter":
                            PvtModeFilter = (bool)ValidateSetting(this, val, tagName, PvtModeFilter, errors);
                            break;
                        case "pvt_rate":
                            PvtUpdateRate = (int)ValidateSetting(this, val, tagName, PvtUpdateRate, errors);
                            break;
                        case "nmea_sim_port":
                            // Taken verbatim without ValidateSetting; an empty element sets the
                            // port to an empty string.
                            SimulatorPort = val;
                            break;
                        case "fix_mode":
                            FixMode = (PositionFixMode)ValidateSetting(this, val, tagName, FixMode, errors);
                            break;
                        case "radio":
                            // The whole child element is delegated, and the nested parser adds its
                            // problems to the same errors list.
                            Radio.FromXmlElement(el, errors);
                            break;
                        case "ntrip":
                            Ntrip.FromXmlElement(el, errors);
                            break;
                        // Unknown tags are skipped silently, so extra elements cause no errors.
                        default:
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the default values for the settings that 
        /// don't have defaults in the user XML file
        /// </summary>
        public void SetDefaults()
        {
            // Also resets the nested radio and NTRIP objects below, so one call restores the
            // complete GPS configuration; both objects must be non-null.
            Type = ReceiverType.AsteRx2e;
            Crs = CoordinateType.LOCAL;
            BaselineWarning = 10;
            LogToFile = false;
            DiagnosticLogging = true;
            OutlierDetection = true;
            OutlierDetectionSensitivity = 0.4f;
            PvtModeFilter = false;
            PvtUpdateRate = 10;
            MaxDiffAge = 20;
            SimulatorPort = "COM10";
            FixMode = PositionFixMode.UNKNOWN;

            Radio.SetDefaults();
            Ntrip.SetDefaults();
        }
        #endregion
    }
}
