/*
 * Holds the IDs of an attached tractor and of front and rear implements, and maps them to an
 * "attached_devices" XML element. A zero ID means no device: ToXmlElement writes only IDs above
 * zero, and FromXmlElement sorts each "implement" element into the front or rear slot by its
 * numeric Type attribute. HasAny reports whether any of the three IDs is nonzero.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace Mivatix.Common
{
    public class AttachedDevicesSettings : SettingsErrorHandler
    {
        public int TractorId { get; set; }

        public int FrontImplementId { get; set; }

        public int RearImplementId { get; set; }

        /// <summary>
        /// True when any ID is nonzero. All zero gives false, while TractorId 0, FrontImplementId 0
        /// and RearImplementId 7 give true through the right-hand test. A negative ID also counts
        /// here, even though ToXmlElement does not write it.
        /// </summary>
        public bool HasAny
        {
            get
            {
                return !(TractorId == 0 && FrontImplementId == 0) ||
                    RearImplementId != 0;
            }
        }

        public AttachedDevicesSettings() { SetDefaults(); }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element;
            XmlElement __root = doc.CreateElement("attached_devices");

            // Each device is written only when its ID is above zero, so the root comes out empty
            // when none is set. Both implements share the element name and differ only in their
            // Type attribute, which holds the enum's decimal byte value.
            if (TractorId > 0)
            {
                __element = doc.CreateElement("tractor");
                __element.InnerText = TractorId.ToString();
                __root.AppendChild(__element);
            }

            if (RearImplementId > 0)
            {
                __element = doc.CreateElement("implement");
                __element.SetAttribute("ID", RearImplementId.ToString());
                __element.SetAttribute("Type", ((byte)ImplementType.RearMounted).ToString("D"));
                __root.AppendChild(__element);
            }

            if (FrontImplementId > 0)
            {
                __element = doc.CreateElement("implement");
                __element.SetAttribute("ID", FrontImplementId.ToString());
                __element.SetAttribute("Type", ((byte)ImplementType.FrontMounted).ToString("D"));
                __root.AppendChild(__element);
            }

            return __root;
        }

        /// <summary>
        /// A comment or text node inside the root is skipped.
        /// </summary>
        public void FromXmlElement(XmlNode node, List<SettingsError> errors)
        {
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;
                XmlElement __element = (XmlElement)node.ChildNodes[i];
                string __elementName = __element.Name.ToLower();
                string __elementValue = __element.InnerText;

                #region Switch

                // A later "tractor" or "implement" element in the document overwrites the earlier
                // value of the same slot.
                switch (__elementName)
                {
                    case "tractor":
                        this.TractorId = (int)ValidateSetting(this, __elementValue, __elementName, this.TractorId, errors);
                        break;

                    case "implement":
                        string implementType;
                        // An implement without a Type attribute is ignored entirely. Type must
                        // parse as a byte: byte.Parse throws on non-numeric text or values above
                        // 255, and that exception is not caught here.
                        if (!string.IsNullOrEmpty(implementType = __element.GetAttribute("Type")))
                        {
                            string implementID = __element.GetAttribute("ID");

                            ImplementType type = (ImplementType)byte.Parse(implementType);
                            // Only FrontMounted selects the front slot. Every other type value,
                            // including values outside the enum, is stored as the rear implement.
                            if (type == ImplementType.FrontMounted)
                            {
                                this.FrontImplementId = (int)ValidateSetting(this, implementID, __elementName, this.FrontImplementId, errors);
                            }
                            else
                            {
                                this.RearImplementId = (int)ValidateSetting(this, implementID, __elementName, this.RearImplementId, errors);
                            }
                        }
                        break;

                }

                #endregion Switch
            }
        }

        /// <summary>
        /// Zero in every slot means no attached device, so HasAny is false and ToXmlElement writes
        /// an empty root.
        /// </summary>
        public void SetDefaults()
        {
            this.TractorId = 0;
            this.FrontImplementId = 0;
            this.RearImplementId = 0;
        }
    }
}
