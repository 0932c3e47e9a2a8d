/*
 * Holds a controller type, a list of tuning entries, PID2 settings and a reverse gain, and writes
 * them to and reads them from a "controller" element. Loading clears the tuning list first, so the
 * tune elements in the XML replace the list rather than adding to it. After loading, the PI and
 * PID types are turned into PID2, so a loaded object never keeps those two types. SetDefaults
 * rebuilds a five-entry tuning table from simple formulas of the entry index.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Globalization;

namespace Mivatix.Common
{
    public class ControllerSettings : SettingsErrorHandler
    {
        /// <summary>
        /// Parameters and PID2 must exist before SetDefaults, which clears and refills the list and
        /// resets PID2.
        /// </summary>
        public ControllerSettings()
        {
            Parameters = new List<TuneSettings>();
            PID2 = new Pid2Settings();
            SetDefaults();
        }

        public ControllerType Type { get; set; }

        public List<TuneSettings> Parameters { get; set; }

        public Pid2Settings PID2 { get; set; }

        public float ReverseGain { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            var result = doc.CreateElement("controller");

            var contType = doc.CreateElement("type");
            // The "D" format writes the enum's numeric value, not its name.
            contType.InnerText = Type.ToString("D");
            result.AppendChild(contType);

            for (var i = 0; i < Parameters.Count; i++)
            {
                result.AppendChild(Parameters[i].ToXmlElement(doc));
            }
            result.AppendChild(PID2.ToXmlElement(doc));

            contType = doc.CreateElement("reverse");
            // F2 with the invariant culture always writes a dot and two decimals. For example,
            // 1.234 is saved as "1.23", so precision beyond two places is lost when saved and
            // loaded again.
            contType.InnerText = ReverseGain.ToString("F2", CultureInfo.InvariantCulture);
            result.AppendChild(contType);

            return result;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // Because the list is cleared here, XML with no tune elements leaves Parameters empty
            // instead of keeping the five default entries.
            Parameters.Clear();
            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var childElement = (XmlElement)node.ChildNodes[i];
                    var key = childElement.Name.ToLower();
                    var value = childElement.InnerText;
                    switch (key)
                    {
                        case "type":
                            Type = (ControllerType)ValidateSetting(value, key, Type, errors);
                            break;
                        case "pid2":
                            PID2.FromXmlElement(childElement, errors);
                            break;
                        // Each tune element adds a new entry in document order. Duplicates are
                        // kept as separate entries.
                        case "tune":
                            TuneSettings setting = new TuneSettings();
                            setting.FromXmlElement(childElement, errors);
                            Parameters.Add(setting);
                            break;
                        case "reverse":
                            ReverseGain = (float)ValidateSetting(value, key, ReverseGain, errors);
                            break;
                    }
                }
            }
            // convert legacy setting
            if (Type == ControllerType.PI_Control || Type == ControllerType.PID_Control)
            {
                // This also runs when the XML had no type element. In that case Type still holds
                // the PI_Control default, so it becomes PID2_Control after any load.
                Type = ControllerType.PID2_Control;
            }
        }

        /// <summary>
        /// Set all properties to default values.
        /// </summary>
        public void SetDefaults()
        {
            Type = ControllerType.PI_Control;
            Parameters.Clear();
            // Builds five entries for i = 0 to 4. Speed is 1.25, 1.75, 2.25, 2.75 and 3.25. PGain
            // follows 0.1i² − 0.9i + 3.2, giving 3.2, 2.4, 1.8, 1.4 and 1.2, and PiGain copies it.
            // PiPeriod is 8, 10, 12, 14 and 16.
            for (var i = 0; i <= 4; i++)
            {
                TuneSettings tmp = new TuneSettings();
                tmp.Speed = 1.25F + i * 0.5F;
                tmp.PGain = 0.1F * i * i - 0.9F * i + 3.2F;
                tmp.PiGain = tmp.PGain;
                tmp.PiPeriod = 8 + i * 2;
                Parameters.Add(tmp);
            }
            PID2.SetDefaults();
            ReverseGain = 1.0F;
        }
    }
}
