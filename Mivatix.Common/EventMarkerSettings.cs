/*
 * Two event-marker settings classes that each save to an element whose "active" attribute is
 * always present, while the child values are written only when active. Both constructors call
 * SetDefaults, so loading overlays only the values actually found on top of the defaults. Loading
 * hands each raw string to ValidateSetting from SettingsErrorHandler, together with the setting
 * name, the current value and the caller's error list. The result is then cast to the property's
 * type, so the returned object must be of that boxed type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Mivatix.Common
{
    public class EventMarkerSettings : Mivatix.Common.SettingsErrorHandler
    {
        public EventMarkerSettings()
        {
            // FromXmlElement assigns only the elements it finds, so these defaults remain for
            // anything absent.
            SetDefaults();
        }

        public bool IsActive { get; set; }
        public float MarkerDistance { get; set; }
        public float MarkerMargin { get; set; }
        public SignalOutType SignalOut { get; set; }

        #region Load/Save

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("eventmarker");
            // bool.ToString gives "True" or "False".
            node.SetAttribute("active", IsActive.ToString());

            // An inactive marker saves no distances, so reloading it keeps whatever distance,
            // margin and signal the object already holds.
            if (IsActive)
            {
                XmlElement el;

                el = doc.CreateElement("distance");
                // Two fixed decimals in invariant culture: 2.0 becomes "2.00", and 0.045 is
                // rounded, so precision below hundredths is lost on save.
                el.InnerText = MarkerDistance.ToString("F2", CultureInfo.InvariantCulture);
                node.AppendChild(el);

                el = doc.CreateElement("margin");
                el.InnerText = MarkerMargin.ToString("F2", CultureInfo.InvariantCulture);
                node.AppendChild(el);

                el = doc.CreateElement("signalout");
                // The enum is stored as its integer value, not its name.
                el.InnerText = ((int)SignalOut).ToString("D");
                node.AppendChild(el);
            }

            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Only the first attribute is checked, and the name match is case-sensitive, unlike
            // the child elements.
            if (node.HasAttributes && node.Attributes[0].Name == "active") {
                // The (bool) cast requires ValidateSetting to return a boxed bool; any other type
                // throws InvalidCastException.
                IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value,
                    node.Attributes[0].Name, IsActive, errors);
            }

            for (int i = 0; i < node.ChildNodes.Count; i++) {
                // Non-element children such as whitespace and comments are ignored.
                if (node.ChildNodes[i].GetType() == typeof(XmlElement)) {
                    XmlElement item = (XmlElement)node.ChildNodes[i];
                    // Lower-casing lets "Distance" or "DISTANCE" match the cases below.
                    string name = item.Name.ToLower();
                    string val = item.InnerText;

                    switch (name) {
                        case "distance":
                            MarkerDistance = (float)ValidateSetting(this,
                                val, name, MarkerDistance, errors);
                            break;
                        case "margin":
                            MarkerMargin = (float)ValidateSetting(this,
                                val, name, MarkerMargin, errors);
                            break;
                        case "signalout":
                            SignalOut = (SignalOutType)ValidateSetting(this,
                                val, name, SignalOut, errors);
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Restores an inactive marker 2.0 apart with a 0.04 margin and a beep output.
        /// </summary>
        public void SetDefaults()
        {
            IsActive = false;
            MarkerDistance = 2.0f;
            MarkerMargin = 0.04f;
            SignalOut = SignalOutType.BEEP;
        }
    }

    /// <summary>
    /// Follows the same save and load pattern as EventMarkerSettings, under the element
    /// "eventmarker2", with two input distances in place of distance and margin.
    /// </summary>
    public class EventMarker2Settings : Mivatix.Common.SettingsErrorHandler
    {
        public EventMarker2Settings()
        {
            SetDefaults();
        }

        public bool IsActive { get; set; }
        public float InputDistance1 { get; set; }
        public float InputDistance2 { get; set; }
        public SignalOutType SignalOut { get; set; }

        #region Load/Save

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("eventmarker2");
            node.SetAttribute("active", IsActive.ToString());

            // As above, the child values are written only while the marker is active.
            if (IsActive) {
                XmlElement el;

                el = doc.CreateElement("input1");
                el.InnerText = InputDistance1.ToString("F2", CultureInfo.InvariantCulture);
                node.AppendChild(el);

                el = doc.CreateElement("input2");
                el.InnerText = InputDistance2.ToString("F2", CultureInfo.InvariantCulture);
                node.AppendChild(el);

                el = doc.CreateElement("signalout");
                el.InnerText = ((int)SignalOut).ToString("D");
                node.AppendChild(el);
            }

            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // The same first-attribute, case-sensitive check applies here.
            if (node.HasAttributes && node.Attributes[0].Name == "active") {
                IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value,
                    node.Attributes[0].Name, IsActive, errors);
            }

            for (int i = 0; i < node.ChildNodes.Count; i++) {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement)) {
                    XmlElement item = (XmlElement)node.ChildNodes[i];
                    string name = item.Name.ToLower();
                    string val = item.InnerText;

                    // The names are compared after lower-casing, and unknown elements are ignored.
                    switch (name) {
                        case "input1":
                            InputDistance1 = (float)ValidateSetting(
                                this, val, name, InputDistance1, errors);
                            break;
                        case "input2":
                            InputDistance2 = (float)ValidateSetting(
                                this, val, name, InputDistance2, errors);
                            break;
                        case "signalout":
                            SignalOut = (SignalOutType)ValidateSetting(
                                this, val, name, SignalOut, errors);
                            break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Both input distances start at 2.0 with a beep output, and the marker starts inactive.
        /// </summary>
        public void SetDefaults()
        {
            IsActive = false;
            InputDistance1 = 2.0f;
            InputDistance2 = 2.0f;
            SignalOut = SignalOutType.BEEP;
        }
    }
}
