/*
 * Holds one tractor or implement and converts it to and from XML. FromXmlNode reads the id and
 * connectiontype attributes and the name, type, signal and offsets child elements, all matched
 * case-insensitively. ToXmlElement writes a "tractor" or "implement" element, with enums stored as
 * integers, which Enum.Parse can read back. CompareTo orders devices by Name, and SetDefaults only
 * touches Offsets.
 */
using System;
using System.Xml;

namespace Mivatix.Common
{
    public struct Device : IComparable
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool HeadlandSignal { get; set; }
        public DeviceType Type { get; set; }
        public ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// A public field rather than a property; FromXmlNode replaces it with a new OffsetSettings
        /// before reading anything.
        /// </summary>
        public OffsetSettings Offsets;

        public bool IsFrontImplement { get { return (Type == DeviceType.FrontFrees); } }
        /// <summary>
        /// Both Tractor and Track count as tractors, and this decides the root element name and
        /// whether ConnectionType is written.
        /// </summary>
        public bool IsTractor { get { return (Type == DeviceType.Tractor || Type == DeviceType.Track); } }

        public void FromXmlNode(XmlNode node)
        {
            // A node without an offsets child leaves Offsets as this freshly constructed instance
            // rather than the previous one.
            Offsets = new OffsetSettings();

            for (int i = 0; i < node.Attributes.Count; i++)
            {
                // Lower-casing lets the "ID" and "ConnectionType" attributes written by
                // ToXmlElement match these cases.
                switch (node.Attributes[i].Name.ToLower())
                {
                    case "id":
                        // Int32.Parse throws on non-numeric text; nothing here catches it.
                        ID = Int32.Parse(node.Attributes[i].Value);
                        break;

                    case "connectiontype":
                        // Enum.Parse accepts the numeric text ToXmlElement writes, so "2" gives
                        // Pulled, as well as member names.
                        ConnectionType = (ConnectionType)Enum.Parse(typeof(ConnectionType), node.Attributes[i].Value);
                        break;
                }
            }

            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // Text, whitespace and comment nodes are skipped.
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    switch (node.ChildNodes[i].Name.ToLower())
                    {
                        case "name":
                            Name = node.ChildNodes[i].InnerText;
                            break;

                        case "type":
                            Type = (DeviceType)System.Enum.Parse(typeof(DeviceType), node.ChildNodes[i].InnerText);
                            break;

                        case "signal":
                            // Boolean.Parse accepts the "True" that ToXmlElement writes.
                            HeadlandSignal = Boolean.Parse(node.ChildNodes[i].InnerText);
                            break;

                        case "offsets":
                            // Errors from the offsets go into a new list that is dropped, so the
                            // caller never sees them.
                            Offsets.FromXmlNode(node.ChildNodes[i], new System.Collections.Generic.List<SettingsErrorHandler.SettingsError>());
                            break;
                    }
                }
            }
        }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement xName, xType, xOffsets;
            XmlElement xBase;

            if (IsTractor)
            {
                xBase = doc.CreateElement("tractor");
                // An ID of 0 is not written; FromXmlNode does not reset ID, so reading it back
                // yields 0 only if the receiving struct already held 0.
                if(ID != 0)
                    xBase.SetAttribute("ID", ID.ToString());
            }
            else
            {
                xBase = doc.CreateElement("implement");
                if (ID != 0)
                    xBase.SetAttribute("ID", ID.ToString());
                // Written as a number, for example Pulled becomes "2".
                xBase.SetAttribute("ConnectionType", ((int)ConnectionType).ToString("D"));
            }

            xType = doc.CreateElement("Type");
            xType.InnerText = ((int)Type).ToString("D");
            xBase.AppendChild(xType);

            xName = doc.CreateElement("Name");
            xName.InnerText = Name;
            xBase.AppendChild(xName);

            // Signal is only written when true; on reading, a missing Signal leaves HeadlandSignal
            // unchanged.
            if (HeadlandSignal)
            {
                XmlElement xSig = doc.CreateElement("Signal");
                xSig.InnerText = HeadlandSignal.ToString();
                xBase.AppendChild(xSig);
            }

            xOffsets = Offsets.ToXmlElement(doc);
            xBase.AppendChild(xOffsets);

            return xBase;
        }

        public int CompareTo(Object obj)
        {
            // Unboxing throws InvalidCastException if obj is not a Device, and
            // NullReferenceException if it is null.
            Device that = (Device)obj;
            // Uses the culture-sensitive string comparison; a null Name on this device throws.
            return Name.CompareTo(that.Name);
        }

        public void SetDefaults()
        {
            Offsets.SetDefaults();
        }
    }
}
