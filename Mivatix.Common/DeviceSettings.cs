using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    /// <summary>
    /// Holds data that is unique to a specific implement device.
    /// </summary>
    public class DeviceSettings : SettingsErrorHandler
    {
        public OffsetSettings Offsets;
        public DeviceSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// Parses an xml data structure into a list of devices. Useful for getting on-headland details of the guidance
        /// device that is connected to this implement.
        /// </summary>
        /// <param name="node">First node of implement devices branch</param>
        /// <param name="errors">A list of errors recorded when finding settings.</param>
        public void FromXmlNode(XmlNode node, List<SettingsError> errors)
        {
            // Offsets are always replaced, so offsets from a previous load do not remain when the
            // node has no "offsets" child.
            Offsets = new OffsetSettings();

            // read attributes first
            for (var i = 0; i < node.Attributes.Count; i++)
            {
                var attName = node.Attributes[i].Name.ToLower();
                var attValue = node.Attributes[i].Value;
                switch (attName)
                {
                    case "id":
                        ID = (int)ValidateSetting(attValue, attName, ID, errors);
                        break;
                    case "connectiontype":
                        ConnectionType = (ImplementType)ValidateSetting(attValue, attName, ConnectionType, errors);
                        break;
                }
            }

            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childElement = (XmlElement)node.ChildNodes[i];
                    var key = childElement.Name.ToLower();
                    var keyValue = childElement.InnerText;
                    switch (key)
                    {
                        case "name":
                            Name = (string)ValidateSetting(keyValue, key, Name, errors);
                            break;
                        case "type":
                            Type = (DeviceType)ValidateSetting(keyValue, key, Type, errors);
                            break;
                        // The legacy format holds the beep flag as the text of this element. The
                        // newer format uses attributes A to D, where C overrides that text when
                        // present.
                        case "signal":
                            // kept for legacy support
                            if(!string.IsNullOrEmpty(keyValue))
                                HasHeadlandBeepSignal = (bool)ValidateSetting(keyValue, key, HasHeadlandBeepSignal, errors);
                            // end legacy support //
                            keyValue = childElement.GetAttribute("A");
                            if (!string.IsNullOrEmpty(keyValue))
                                OnHeadlandSignalOffset = (float)ValidateSetting(keyValue, key, OnHeadlandSignalOffset, errors);
                            keyValue = childElement.GetAttribute("B");
                            // When B is missing, the off offset copies the on offset. This means A
                            // must be read before B.
                            if (string.IsNullOrEmpty(keyValue))
                                OffHeadlandSignalOffset = OnHeadlandSignalOffset;
                            else
                                OffHeadlandSignalOffset = (float)ValidateSetting(keyValue, key, OffHeadlandSignalOffset, errors);
                            keyValue = childElement.GetAttribute("C");
                            if (!string.IsNullOrEmpty(keyValue))
                                HasHeadlandBeepSignal = (bool)ValidateSetting(keyValue, key, HasHeadlandBeepSignal, errors);
                            keyValue = childElement.GetAttribute("D");
                            if (!string.IsNullOrEmpty(keyValue))
                                HasHeadlandCanSignal = (bool)ValidateSetting(keyValue, key, HasHeadlandCanSignal, errors);
                            break;
                        case "offsets":
                            // Offsets are read from attributes of this child, whose expected
                            // element name is "Offsets", matching what ToXmlElement writes.
                            Offsets.FromXmlNode(node.ChildNodes[i], errors);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Create xml element
        /// </summary>
        /// <param name="doc">Parent element's xml document</param>
        /// <returns>The newly created xml element</returns>
        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement result;
            if (IsTractor)
            {
                result = doc.CreateElement("tractor");
                // An ID of 0 is the default and is not written. Tractors never write
                // ConnectionType, so on reload it keeps its default.
                if (ID != 0) result.SetAttribute("ID", ID.ToString());
            }
            else
            {
                result = doc.CreateElement("implement");
                if (ID != 0) result.SetAttribute("ID", ID.ToString());
                result.SetAttribute("ConnectionType", ConnectionType.ToString("D"));
            }

            XmlElement child = doc.CreateElement("Type");
            child.InnerText = Type.ToString("D");
            result.AppendChild(child);

            child = doc.CreateElement("Name");
            child.InnerText = Name;
            result.AppendChild(child);

            child = doc.CreateElement("Signal");
            child.SetAttribute("A", OnHeadlandSignalOffset.ToString("F4", CultureInfo.InvariantCulture));
            child.SetAttribute("B", OffHeadlandSignalOffset.ToString("F4", CultureInfo.InvariantCulture));
            child.SetAttribute("C", HasHeadlandBeepSignal.ToString());
            child.SetAttribute("D", HasHeadlandCanSignal.ToString());
            result.AppendChild(child);

            result.AppendChild(Offsets.ToXmlElement(doc));
            return result;
        }

        /// <summary>
        /// Compares devices by Name using ordinal ordering. obj must be a DeviceSettings, otherwise
        /// the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            var casted = (DeviceSettings)obj;
            return string.Compare(Name, casted.Name, System.StringComparison.Ordinal);
        }

        /// <summary>
        /// Copy settings from one object to another.
        /// </summary>
        /// <typeparam name="T">Must inherit this class.</typeparam>
        /// <returns>A shallow copy of this class.</returns>
        public T ShallowCopy<T>() where T : DeviceSettings
        {
            // Offsets is a reference, so the copy shares the same OffsetSettings object as the
            // original.
            return (T)MemberwiseClone();
        }

        #region Properties

        /// <summary>
        /// The port number that this device uses.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// The name of the yield unit / seed unit.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Does this device toggle a headland signal using serial.
        /// </summary>
        public bool HasHeadlandBeepSignal { get; set; }

        /// <summary>
        /// Does this device toggle a headland signal using the CAN module.
        /// </summary>
        public bool HasHeadlandCanSignal { get; set; }

        /// <summary>
        /// Amount of time in millseconds to toggle the twin-A-frame signal on.
        /// </summary>
        public float OnHeadlandSignalOffset { get; set; }

        /// <summary>
        /// Amount of time in millseconds to toggle the twin-A-frame signal off.
        /// </summary>
        public float OffHeadlandSignalOffset { get; set; }

        #endregion

        #region Type

        /// <summary>
        /// Broad type definition, ie. Plough, seeder, fertiliser, tractor.
        /// </summary>
        public DeviceType Type { get; set; }

        /// <summary>
        /// Implement connection type. [Front & Rear mounted or Trailed]
        /// </summary>
        public ImplementType ConnectionType { get; set; }

        /// <summary>
        /// Does this implement have a twin A-frame signal installed or does it use the CAN module to contol the implement.
        /// </summary>
        public bool HasHeadlandSignal { get { return HasHeadlandCanSignal || HasHeadlandBeepSignal; }  }

        /// <summary>
        /// Determines if this implement is mounted on the rear.
        /// </summary>
        public bool IsRearImplement { get { return ! IsFrontImplement && ! IsTractor; } }

        /// <summary>
        /// Determines if this implement is mounted on the front.
        /// </summary>
        public bool IsFrontImplement { get { return Type == DeviceType.FrontFrees; } }

        /// <summary>
        /// Determines if this device is a tractor or a tracked vehicle.
        /// </summary>
        public bool IsTractor { get { return Type == DeviceType.Tractor || Type == DeviceType.Track; } }

        #endregion

        #region Defaults

        /// <summary>
        /// Resets properties to default values.
        /// </summary>
        public void SetDefaults()
        {
            ID = 0;
            Name = "MyDevice";
            // The default is an implement, so ToXmlElement writes an "implement" element until
            // Type is set to Tractor or Track.
            Type = DeviceType.Seeder;
            HasHeadlandBeepSignal = true;
            HasHeadlandCanSignal = true;
            OnHeadlandSignalOffset = 0;
            OffHeadlandSignalOffset = 0;
            ConnectionType = ImplementType.RearMounted;
            // A fresh OffsetSettings applies its own defaults, including the 2.8 m wheel base.
            Offsets = new OffsetSettings();
        }

        #endregion
    }
}
