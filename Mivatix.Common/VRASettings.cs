/*
 * Holds variable-rate application settings (an active flag, a list of external devices, a DBF
 * filter string and an X/Y offset) and reads and writes them as a VRA XML element. The constructor
 * applies SetDefaults and then creates the empty device list; SetDefaults never touches the list.
 * ToXmlElement writes children only while IsActive is true. FromXmlElement mirrors this by reading
 * the active attribute first and returning before the children when it is false. HasAgrifacVra and
 * HasLfiVra scan the list for a device of their type and report false whenever the settings are
 * inactive.
 */
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class VRASettings : SettingsErrorHandler
    {
        /// <summary>
        /// This is a public field rather than a property. The constructor creates it and
        /// FromXmlElement appends to it.
        /// </summary>
        public List<ExtDeviceSettings> ExternalDevices;

        public bool IsActive { get; set; }

        public bool HasAgrifacVra
        {
            get
            {
                if (IsActive == true)
                {
                    foreach (ExtDeviceSettings extDev in ExternalDevices)
                    {
                        if (extDev.Type == ExtDevType.AgrifacCondor)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool HasLfiVra
        {
            get
            {
                if (IsActive == true)
                {
                    foreach (ExtDeviceSettings extDev in ExternalDevices)
                    {
                        if (extDev.Type == ExtDevType.LFI)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }

        public float OffsetX { get; set; }
        public float OffsetY { get; set; }
        public string DbfFilter { get; set; }

        public VRASettings()
        {
            SetDefaults();

            ExternalDevices = new List<ExtDeviceSettings>();
        }


        public void SetDefaults()
        {
            IsActive = false;
            // The default is a single comma-separated string of four names, stored and read back
            // as one value.
            DbfFilter = "rate,rating,dose,dosering";
            OffsetX = 0.0f;
            OffsetY = 0.0f;
        }

        #region Xml Methods
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("VRA");
            element.SetAttribute("active", IsActive.ToString());
            if (IsActive)
            {
                foreach (ExtDeviceSettings extDev in ExternalDevices)
                {
                    element.AppendChild(extDev.ToXmlElement(doc));
                }

                XmlElement child = doc.CreateElement("filter");
                child.InnerText = DbfFilter;
                element.AppendChild(child);

                child = doc.CreateElement("offset");
                // Offsets use the invariant culture with three decimals, so 0.25 is written as
                // 0.250 regardless of the machine's regional settings.
                child.SetAttribute("X", OffsetX.ToString("F3", System.Globalization.CultureInfo.InvariantCulture));
                child.SetAttribute("Y", OffsetY.ToString("F3", System.Globalization.CultureInfo.InvariantCulture));
                element.AppendChild(child);
            }

            return element;
        }


        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            
            if (node.HasAttributes)
            {
                // Only the first attribute is checked, so if active is not first, IsActive keeps
                // its current value.
                if (node.Attributes[0].Name == "active")
                {
                    IsActive = (bool)ValidateSetting((SettingsErrorHandler)this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
                }
            }

            // With IsActive false, nothing else is read, so devices, filter and offset keep their
            // current values.
            if (IsActive == false) return;

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    XmlElement element = (XmlElement)node.ChildNodes[i];
                    string name = element.Name.ToLower();
                    string value = element.InnerText;

                    switch (name)
                    {
                        case "extdevice":
                            ExtDeviceSettings extDevSettings = new ExtDeviceSettings();
                            extDevSettings.FromXmlElement(element, errors);
                            // Each extdevice element adds a new entry. The list is not cleared
                            // first, so reading into an object that already has devices appends to
                            // them.
                            ExternalDevices.Add(extDevSettings);
                            break;

                        case "filter":
                            DbfFilter = (string)ValidateSetting((SettingsErrorHandler)this, value, name, DbfFilter, errors);
                            break;

                        // X and Y are both validated under the name offset. A missing or empty
                        // attribute leaves that offset unchanged.
                        case "offset":
                            value = element.GetAttribute("X");
                            if (!string.IsNullOrEmpty(value))
                                OffsetX = (float)ValidateSetting((SettingsErrorHandler)this, value, name, OffsetX, errors);
                            value = element.GetAttribute("Y");
                            if (!string.IsNullOrEmpty(value))
                                OffsetY = (float)ValidateSetting((SettingsErrorHandler)this, value, name, OffsetY, errors);
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
