/*
 * Holds terminal-wide settings (identification, a last-modified stamp, a trial key, UI flags,
 * binary and CAN logging options, and the DAS board and CAN hardware types) plus nested GPS and
 * Digi settings, and converts them to and from a system XML element. The constructor creates the
 * Gps and Digi objects before calling SetDefaults(true), which resets the scalar fields and then
 * asks both nested objects to reset themselves. ToXmlElement writes identification first, then the
 * scalar elements, then the nested blocks. FromXmlElement lower-cases each child name and
 * dispatches on it, so the order of elements in the file does not matter. It hands identification
 * to GetIdentificationParameters and the nested blocks to their own readers, and values absent
 * from the XML keep their prior values.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class SystemSettings : SettingsErrorHandler
    {

        public GpsSettings Gps { get; set; }
        public DigiSettings Digi { get; set; }

        /// <summary>
        /// Set to the current local time by SetDefaults and written using the current culture's
        /// default DateTime format.
        /// </summary>
        public DateTime Modified { get; set; }

        public BoardType DasBoard { get; set; }
        public CanManufacturer CanHardware { get; set; }

        public string Modifier { get; set; }
        public string TerminalName { get; set; }
        public string SerialNumber { get; set; }

        public string TrialKey { get; set; }

        public bool Beeper { get; set; }
        public bool Cursor { get; set; }
        public bool HasInternet { get; set; }
        public bool AutoEnableCanFilter { get; set; }

        public bool CanLog { get; set; }
        public bool BlfLog { get; set; }
        public bool AscLog { get; set; }
        public bool BinLog { get; set; }
        /// <summary>
        /// Serialized as attribute A of binlog; defaults to 100.
        /// </summary>
        public int BinLogInterval { get; set; }

        /// <summary>
        /// Serialized as attribute B of binlog; defaults to 0.
        /// </summary>
        public int BinLogMessages { get; set; }

        public SystemSettings()
        {
            // Gps and Digi must exist before SetDefaults(true) calls SetDefaults on both of them.
            // Swapping these lines with the call below would throw a NullReferenceException.
            Gps = new GpsSettings();
            Digi = new DigiSettings();

            SetDefaults(true);
        }

        /// <summary>
        /// With resetAll false, only this object's own fields are reset and Gps and Digi keep their
        /// current settings.
        /// </summary>
        public void SetDefaults(bool resetAll)
        {
            Beeper = true;
            Cursor = false;
            BinLog = false;
            BinLogInterval = 100;
            BinLogMessages = 0;
            CanHardware = CanManufacturer.UNKNOWN;
            CanLog = true;
            BlfLog = false;
            AscLog = false;
            DasBoard = BoardType.AX10410A;
            Modifier = "EXAMPLE COMPANY";
            // Each reset stamps the current time, so two resets produce different Modified values.
            Modified = DateTime.Now;
            TerminalName = "";
            SerialNumber = "Txxx-xxxx";
            TrialKey = "000-000-000";
            HasInternet = false;
            AutoEnableCanFilter = false;

            if (resetAll)
            {
                Gps.SetDefaults();
                Digi.SetDefaults();
            }
        }

        #region Xml
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement system = doc.CreateElement("system");

            //Identification
            XmlElement identification = doc.CreateElement("identification");

            XmlElement child = doc.CreateElement("serial");
            child.InnerText = SerialNumber;
            identification.AppendChild(child);

            child = doc.CreateElement("name");
            child.InnerText = TerminalName;
            identification.AppendChild(child);

            system.AppendChild(identification);

            //Modified
            child = doc.CreateElement("modified");
            // The name attribute is left out when Modifier is null or empty. The reader skips an
            // empty attribute, so in that case Modifier keeps whatever value the object already
            // held.
            if (!string.IsNullOrEmpty(Modifier))
                child.SetAttribute("name", Modifier);
            // DateTime.ToString() with no arguments uses the current culture, so the saved text
            // depends on the machine's regional settings at save time.
            child.InnerText = Modified.ToString();
            system.AppendChild(child);

            //Trial key
            child = doc.CreateElement("trialkey");
            child.InnerText = TrialKey;
            system.AppendChild(child);

            child = doc.CreateElement("beeper");
            child.InnerText = Beeper.ToString();
            system.AppendChild(child);

            child = doc.CreateElement("cursor");
            child.InnerText = Cursor.ToString();
            system.AppendChild(child);

            child = doc.CreateElement("internet");
            child.InnerText = HasInternet.ToString();
            system.AppendChild(child);

            child = doc.CreateElement("binlog");
            child.InnerText = BinLog.ToString();
            // binlog stores the on/off flag as its text, with the interval and message count as
            // attributes A and B.
            child.SetAttribute("A", BinLogInterval.ToString());
            child.SetAttribute("B", BinLogMessages.ToString());
            system.AppendChild(child);

            child = doc.CreateElement("das");
            // Format D stores the enum's numeric value, here and for CanHardware below.
            child.InnerText = DasBoard.ToString("D");
            system.AppendChild(child);

            child = doc.CreateElement("can");
            // The CAN element holds the hardware type as its text, while the four logging and
            // filter flags go into attributes A to D.
            child.InnerText = CanHardware.ToString("D");
            child.SetAttribute("A", CanLog.ToString());
            child.SetAttribute("B", BlfLog.ToString());
            child.SetAttribute("C", AscLog.ToString());
            child.SetAttribute("D", AutoEnableCanFilter.ToString());
            system.AppendChild(child);

            //Gps system
            system.AppendChild(Gps.ToXmlElement(doc));

            //Digi system
            system.AppendChild(Digi.ToXmlElement(doc));

            return system;
        }

        public void FromXmlElement(XmlNode node, List<SettingsError> errors)
        {
            // A comment or text node directly under this element is skipped, as in VRASettings and
            // ExternalEventSettings.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;
                XmlElement element = (XmlElement)node.ChildNodes[i];
                // Lower-casing makes the match case-insensitive, so Beeper and BEEPER both reach
                // the beeper case. The lowered name is also the name recorded with any error.
                string name = element.Name.ToLower();
                string value = element.InnerText;

                switch (name)
                {
                    case "gps":
                        Gps.FromXmlElement(element, errors);
                        break;

                    case "digi":
                        Digi.FromXmlElement(element, errors);
                        break;

                    case "identification":
                        GetIdentificationParameters(element, errors);
                        break;

                    case "modified":
                        // The element text is validated before the name attribute, and the
                        // attribute is reported as modified/name so the two can be told apart in
                        // the error list.
                        Modified = (DateTime)ValidateSetting((SettingsErrorHandler)this, value, name, Modified, errors);
                        value = element.GetAttribute("name");
                        if (!string.IsNullOrEmpty(value))
                            Modifier = (string)ValidateSetting((SettingsErrorHandler)this, value, name + "/name", Modifier, errors);
                        break;

                    case "trialkey":
                        TrialKey = (string)ValidateSetting((SettingsErrorHandler)this, value, name, TrialKey, errors);
                        break;

                    case "beeper":
                        Beeper = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, Beeper, errors);
                        break;
                    case "cursor":
                        Cursor = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, Cursor, errors);
                        break;

                    case "internet":
                        HasInternet = (bool)SystemSettings.ValidateSetting((SettingsErrorHandler)this, value, name, HasInternet, errors);
                        break;

                    case "binlog":

                        // For elements with attributes, the text and each attribute are validated
                        // separately under names such as binlog/A. A missing or empty attribute is
                        // skipped and keeps its current value.
                        BinLog = (bool)SystemSettings.ValidateSetting((SettingsErrorHandler)this, value, name, BinLog, errors);
                        value = element.GetAttribute("A");

                        if (!string.IsNullOrEmpty(value))
                            BinLogInterval = (int)SystemSettings.ValidateSetting((SettingsErrorHandler)this, value, name + "/A", BinLogInterval, errors);

                        value = element.GetAttribute("B");
                        if (!string.IsNullOrEmpty(value))
                            BinLogMessages = (int)ValidateSetting((SettingsErrorHandler)this, value, name + "/B", BinLogMessages, errors);

                        break;
                    case "das":
                        DasBoard = (BoardType)ValidateSetting((SettingsErrorHandler)this, value, name, DasBoard, errors);
                        break;

                    case "can":
                        CanHardware = (CanManufacturer)ValidateSetting((SettingsErrorHandler)this, value, name, CanHardware, errors);
                        value = element.GetAttribute("A");
                        if (!string.IsNullOrEmpty(value))
                            CanLog = (bool)ValidateSetting((SettingsErrorHandler)this, value, name + "/A", CanLog, errors);
                        value = element.GetAttribute("B");
                        if (!string.IsNullOrEmpty(value))
                            BlfLog = (bool)ValidateSetting((SettingsErrorHandler)this, value, name + "/B", BlfLog, errors);
                        value = element.GetAttribute("C");
                        if (!string.IsNullOrEmpty(value))
                            AscLog = (bool)ValidateSetting((SettingsErrorHandler)this, value, name + "/C", AscLog, errors);
                        value = element.GetAttribute("D");
                        if (!string.IsNullOrEmpty(value))
                            AutoEnableCanFilter = (bool)ValidateSetting((SettingsErrorHandler)this, value, name + "/D", AutoEnableCanFilter, errors);
                        break;



                }

            }


        }

        /// <summary>
        /// Reads the serial and name children of the identification element and ignores any other
        /// children. Matching is case-insensitive, and errors are reported as serial or name
        /// without an identification prefix.
        /// </summary>
        private void GetIdentificationParameters(XmlNode node, List<SettingsErrorHandler.SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // As in FromXmlElement, a non-element child is skipped.
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;
                XmlElement element = (XmlElement)node.ChildNodes[i];
                string lower = element.Name.ToLower();
                string innerText = element.InnerText;
                switch (lower)
                {
                    case "serial":
                        SerialNumber = (string)ValidateSetting((SettingsErrorHandler)this, innerText, lower, SerialNumber, errors);
                        break;
                    case "name":
                        TerminalName = (string)ValidateSetting((SettingsErrorHandler)this, innerText, lower, TerminalName, errors);
                        break;
                }
            }
        }
        #endregion
    }
}
