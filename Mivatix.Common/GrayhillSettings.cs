/*
 * Holds an active flag and a list of ID-to-event mappings, and maps them to a "Grayhill" XML
 * element. The flag is attribute A, and each mapping is a "Function" child carrying the ID in A
 * and the event type in B. FromXmlElement appends mappings to Functions instead of replacing the
 * list, so loading relies on SetDefaults having created an empty list first.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mivatix.Common
{
    public class GrayhillSettings : SettingsErrorHandler
    {
        public GrayhillSettings() { SetDefaults(); }

        public bool IsActive { get; set; }

        /// <summary>
        /// Public field. SetDefaults replaces it with a new list, so any reference held to the old
        /// list no longer sees later changes.
        /// </summary>
        public List<Configuration> Functions;

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement __element = doc.CreateElement("Grayhill");

            // Writing has a side effect: an active flag with no functions is switched off on this
            // object itself, not only in the output.
            if ((IsActive == true) && (Functions.Count == 0))
            {
                IsActive = false;
            }

            __element.SetAttribute("A", IsActive.ToString());

            XmlElement __subelement;
            foreach (var conf in Functions)
            {
                __subelement = doc.CreateElement("Function");
                __subelement.SetAttribute("A", conf.ID.ToString());
                __subelement.SetAttribute("B", ((byte)conf.Function).ToString("D"));
                __element.AppendChild(__subelement);
            }

            return __element;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            String __stringValue;
            __stringValue = node.GetAttribute("A");
            // The flag is read from attribute A. An absent attribute yields an empty string from
            // GetAttribute, and that string is still passed on.
            this.IsActive = (bool)ValidateSetting(this,
                                                  __stringValue,
                                                  "Grayhill",
                                                  this.IsActive,
                                                  errors);


            // Every child element becomes one entry whatever its name. Entries are added to the
            // existing list, so reading twice without SetDefaults in between doubles them.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // A comment or text node is skipped.
                if (node.ChildNodes[i].GetType() != typeof(XmlElement))
                    continue;
                Configuration __conf;
                __conf = new Configuration();
                XmlElement __root = (XmlElement)node.ChildNodes[i];

                __stringValue = __root.GetAttribute("A");
                // A missing or empty attribute skips validation and leaves the field at the
                // struct's zero value.
                if (!(String.IsNullOrEmpty(__stringValue)))
                    __conf.ID = (int)ValidateSetting(this,
                                                   __stringValue,
                                                   "ID",
                                                   __conf.ID,
                                                   errors);

                __stringValue = __root.GetAttribute("B");
                if (!(String.IsNullOrEmpty(__stringValue)))
                    __conf.Function = (ExtEventType)ValidateSetting(this,
                                                                     __stringValue,
                                                                     "Function",
                                                                     __conf.Function,
                                                                     errors);

                this.Functions.Add(__conf);
            }
        }

        public void SetDefaults()
        {
            IsActive = false;
            Functions = new List<Configuration>();
        }

        public struct Configuration
        {
            public int ID;
            public ExtEventType Function;
        }

    }
}
