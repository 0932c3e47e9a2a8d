/*
 * Holds the settings for external event sources (remote USB control, two I/O control flags,
 * external analog signals and a nested Grayhill block) and converts them to and from an XML
 * element named extevents. The constructor runs SetDefaults, which clears every flag except the
 * two Ignore flags, sets each AI high and low entry to ExtEventType.None and creates a fresh
 * GrayhillSettings. ToXmlElement writes the current values. FromXmlElement walks the child
 * elements of such a node and overwrites only the properties whose elements it finds, passing each
 * text through the inherited ValidateSetting along with the shared error list. Any setting absent
 * from the XML keeps the value it held before the call, so loading right after SetDefaults leaves
 * defaults for missing entries.
 */
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    /// <summary>
    /// Inherits ValidateSetting and the SettingsError type, which every case in FromXmlElement
    /// uses.
    /// </summary>
    public class ExternalEventSettings : SettingsErrorHandler
    {
        public bool IsActive
        {
            get
            {
                // Computed, not stored: it is true as soon as any one source is switched on,
                // including the nested Grayhill block. Because it has no setter, the active
                // attribute written by ToXmlElement only summarises these flags.
                return UseRemoteUsbControl || UseExternalSignals || UseIoControlFromImu || UseIoControlFromRcu || Grayhill.IsActive;
            }
        }

        /// <summary>
        /// Serialized as attribute A of the IoControl element.
        /// </summary>
        public bool UseIoControlFromImu { get; set; }

        /// <summary>
        /// Serialized as attribute B of the IoControl element.
        /// </summary>
        public bool UseIoControlFromRcu { get; set; }

        public bool UseRemoteUsbControl { get; set; }

        public bool UseExternalSignals { get; set; }

        public bool InvertOpMode { get; set; }
        public bool IgnoreOperatorPresence { get; set; }
        public bool IgnoreSteeringMode { get; set; }
        public bool InvertSteeringMode { get; set; }

        public GrayhillSettings Grayhill { get; set; }

        /// <summary>
        /// Holds one ExtEventType per analog input and level, for inputs 2, 3, 4, 6 and 7. They are
        /// written to XML only while UseExternalSignals is true.
        /// </summary>
        public ExtEventType AI2High { get; set; }
        public ExtEventType AI2Low { get; set; }
        public ExtEventType AI3High { get; set; }
        public ExtEventType AI3Low { get; set; }
        public ExtEventType AI4High { get; set; }
        public ExtEventType AI4Low { get; set; }
        public ExtEventType AI6High { get; set; }
        public ExtEventType AI6Low { get; set; }
        public ExtEventType AI7High { get; set; }
        public ExtEventType AI7Low { get; set; }

        public ExternalEventSettings()
        {
            // Defaults are applied here so that Grayhill already exists when IsActive or
            // ToXmlElement dereference it.
            SetDefaults();
        }

        public void SetDefaults()
        {
            InvertOpMode = false;
            UseIoControlFromImu = false;
            UseIoControlFromRcu = false;
            UseRemoteUsbControl = false;
            UseExternalSignals = false;
            // Unlike the other flags, the two Ignore flags default to true.
            IgnoreOperatorPresence = true;
            IgnoreSteeringMode = true;
            InvertSteeringMode = false;
            AI2High = ExtEventType.None;
            AI2Low = ExtEventType.None;
            AI3High = ExtEventType.None;
            AI3Low = ExtEventType.None;
            AI4High = ExtEventType.None;
            AI4Low = ExtEventType.None;
            AI6High = ExtEventType.None;
            AI6Low = ExtEventType.None;
            AI7High = ExtEventType.None;
            AI7Low = ExtEventType.None;
            // A new GrayhillSettings replaces any previous instance, so a caller still holding the
            // old one no longer sees changes made through this object.
            Grayhill = new GrayhillSettings();

        }

        #region Xml
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement element = doc.CreateElement("extevents");
            element.SetAttribute("active", IsActive.ToString());

            XmlElement child = doc.CreateElement("RemoteUsbControl");
            child.InnerText = UseRemoteUsbControl.ToString();
            element.AppendChild(child);

            child = doc.CreateElement("IoControl");
            // Both I/O flags share one element and are stored as attributes A and B.
            child.SetAttribute("A", UseIoControlFromImu.ToString());
            child.SetAttribute("B", UseIoControlFromRcu.ToString());
            element.AppendChild(child);

            child = doc.CreateElement("InvertOpMode");
            child.InnerText = InvertOpMode.ToString();
            element.AppendChild(child);

            child = doc.CreateElement("IgnoreOperatorPresence");
            child.InnerText = IgnoreOperatorPresence.ToString();
            element.AppendChild(child);

            child = doc.CreateElement("IgnoreSteeringMode");
            child.InnerText = IgnoreSteeringMode.ToString();
            element.AppendChild(child);

            child = doc.CreateElement("InvertSteeringMode");
            child.InnerText = InvertSteeringMode.ToString();
            element.AppendChild(child);

            // The Grayhill block serializes itself and is nested at this position, between the
            // steering flags and ExternalSignals.
            element.AppendChild(Grayhill.ToXmlElement(doc));

            // The ExternalSignals flag is always written, even when it is false.
            child = doc.CreateElement("ExternalSignals");
            child.InnerText = UseExternalSignals.ToString();
            element.AppendChild(child);

            // The ten AI entries are written only while external signals are enabled. When the
            // flag is false they are left out, and on the next load they keep whatever values the
            // object held beforehand.
            if (UseExternalSignals)
            {
                child = doc.CreateElement("AI2High");
                // Format D writes the enum's numeric value instead of its name. Renaming an
                // ExtEventType member therefore leaves saved files readable, but renumbering one
                // changes their meaning.
                child.InnerText = AI2High.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI2Low");
                child.InnerText = AI2Low.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI3High");
                child.InnerText = AI3High.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI3Low");
                child.InnerText = AI3Low.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI4High");
                child.InnerText = AI4High.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI4Low");
                child.InnerText = AI4Low.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI6High");
                child.InnerText = AI6High.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI6Low");
                child.InnerText = AI6Low.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI7High");
                child.InnerText = AI7High.ToString("D");
                element.AppendChild(child);

                child = doc.CreateElement("AI7Low");
                child.InnerText = AI7Low.ToString("D");
                element.AppendChild(child);
            }

            return element;
        }


        /// <summary>
        /// Element names are matched case-sensitively here, unlike the lower-casing readers in
        /// SystemSettings and VRASettings, so an element spelled remoteusbcontrol is ignored. Names
        /// that match no case fall through the switch without adding an error entry.
        /// </summary>
        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            if (node.HasAttributes)
            {
                if (node.Attributes[0].Name == "active")
                {
                }
            }

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {

                // Comment, text and whitespace nodes fail this exact type test and are skipped.
                if (node.ChildNodes[i].GetType() == typeof(System.Xml.XmlElement))
                {

                    XmlElement element = (XmlElement)node.ChildNodes[i];
                    string name = element.Name;
                    string value = element.InnerText;

                    switch (element.Name)
                    {

                        case "RemoteUsbControl":
                            // The current value is passed in with the text and element name, and
                            // the result is unboxed to bool. That cast throws InvalidCastException
                            // unless ValidateSetting returns a boxed bool.
                            UseRemoteUsbControl = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, UseRemoteUsbControl, errors);
                            break;

                        case "InvertOpMode":
                            InvertOpMode = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, InvertOpMode, errors);
                            break;

                        case "IgnoreOperatorPresence":
                            IgnoreOperatorPresence = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, IgnoreOperatorPresence, errors);
                            break;

                        case "IgnoreSteeringMode":
                            IgnoreSteeringMode = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, IgnoreSteeringMode, errors);
                            break;

                        case "InvertSteeringMode":
                            InvertSteeringMode = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, InvertSteeringMode, errors);
                            break;

                        case "IoControl":
                            // IoControl keeps its values in attributes, so value is replaced by
                            // each attribute's text in turn. GetAttribute returns an empty string
                            // for a missing attribute, so an absent A or B leaves that flag
                            // unchanged.
                            value = element.GetAttribute("A");
                            
                            if (!string.IsNullOrEmpty(value))
                            {
                                UseIoControlFromImu = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, UseIoControlFromImu, errors);
                            }

                            value = element.GetAttribute("B");
                            
                            if (!string.IsNullOrEmpty(value))
                            {
                                UseIoControlFromRcu = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, UseIoControlFromRcu, errors);
                            }

                            break;

                        case "Grayhill":
                            // Grayhill parses its own children into the existing instance and adds
                            // any problems to the same error list.
                            Grayhill.FromXmlElement(element, errors);
                            break;

                        case "ExternalSignals":
                            // The AI cases below do not check this flag, so AI elements present in
                            // the XML are loaded even when ExternalSignals is false or appears
                            // later in the file.
                            UseExternalSignals = (bool)ValidateSetting((SettingsErrorHandler)this, value, name, UseExternalSignals, errors);
                            break;

                        case "AI2High":
                            // Each AI value is validated against the current setting and cast back
                            // to ExtEventType.
                            AI2High = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI2High, errors);
                            break;

                        case "AI2Low":
                            AI2Low = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI2Low, errors);
                            break;

                        case "AI3High":
                            AI3High = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI3High, errors);
                            break;

                        case "AI3Low":
                            AI3Low = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI3Low, errors);
                            break;

                        case "AI4High":
                            AI4High = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI4High, errors);
                            break;

                        case "AI4Low":
                            AI4Low = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI4Low, errors);
                            break;

                        case "AI6High":
                            AI6High = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI6High, errors);
                            break;

                        case "AI6Low":
                            AI6Low = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI6Low, errors);
                            break;

                        case "AI7High":
                            AI7High = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI7High, errors);
                            break;

                        case "AI7Low":
                            AI7Low = (ExtEventType)ValidateSetting((SettingsErrorHandler)this, value, name, AI7Low, errors);
                            break;
                    }

                }
            }
        }
        #endregion
    }
}
