/*
 * Holds the NTRIP correction client settings and converts them to and from an ntrip XML element:
 * global flags, diff-age monitoring, serial port names, the GGA interval and two caster connection
 * records. NtripConnectionDetails is a struct that serializes itself as a network1 or network2
 * child, and the outer ToXmlElement and FromXmlElement delegate to it. Because Network1 and
 * Network2 are public fields, calling the struct's FromXmlElement through them updates the stored
 * values in place. Loading overwrites only what the XML contains. Afterwards it forces
 * DefaultServer back to 0 when the secondary network is off.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Mivatix.Common
{
    public class NtripSettings : SettingsErrorHandler
    {
        public NtripSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// SetDefaults rebuilds both records with instance numbers 1 and 2, which decide the
        /// network1 or network2 element names they write.
        /// </summary>
        public NtripConnectionDetails Network1,
           Network2;

        public struct NtripConnectionDetails
        {
            public byte Instance;
            public string Name;
            public string Address;
            public CountryCode Country;
            public int Port;
            public string Stream;
            public DiffCorrType DiCoType;
            public string Username;
            public string Password;

            /// <summary>
            /// Strings start empty rather than null, the port starts at 80, and the two enums start
            /// at their NONE and UNDEFINED members.
            /// </summary>
            public NtripConnectionDetails(byte instance)
            {
                Instance = instance;
                DiCoType = DiffCorrType.NONE;
                Name = "";
                Stream = "";
                Username = "";
                Password = "";
                Address = "";
                Country = CountryCode.UNDEFINED;
                Port = 80;
            }

            public XmlElement ToXmlElement(XmlDocument doc)
            {
                // Instance 1 gives the element name network1, which matches the case labels in the
                // outer FromXmlElement.
                XmlElement node = doc.CreateElement(string.Format("network{0}", Instance));
                // Format "D" writes the enum's numeric value rather than its member name; the same
                // applies to Country below.
                node.SetAttribute("B", DiCoType.ToString("D"));
                // Username, password, stream and country are written only when a stream is set.
                // With an empty Stream the element carries just attribute B, and a later load
                // leaves those four fields unchanged.
                if (!string.IsNullOrEmpty(Stream))
                {
                    node.SetAttribute("C", Username);
                    node.SetAttribute("D", Password);
                    node.SetAttribute("E", Stream);
                    node.SetAttribute("F", Country.ToString("D"));
                }

                XmlElement node2 = doc.CreateElement("name");
                node2.InnerText = Name;
                node.AppendChild(node2);
                node2 = doc.CreateElement("address");
                node2.InnerText = Address;
                node.AppendChild(node2);
                node2 = doc.CreateElement("port");
                node2.InnerText = Port.ToString();
                node.AppendChild(node2);

                return node;
            }

            public void FromXmlElement(XmlElement node, List<SettingsError> errors)
            {
                // Attribute names are uppercased, so c and C reach the same case. Attribute A is
                // accepted and ignored, and any name outside A to F is skipped.
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    string n = node.Attributes[i].Name.ToUpper();
                    string value = node.Attributes[i].Value;
                    switch (n)
                    {
                        case "A":
                            break;
                        case "B":
                            DiCoType = (DiffCorrType)SettingsErrorHandler.ValidateSetting(this, value, n, DiCoType, errors);
                            break;
                        case "C":
                            Username = (string)ValidateSetting(this, value, n, Username, errors);
                            break;
                        case "D":
                            Password = (string)ValidateSetting(this, value, n, Password, errors);
                            break;
                        case "E":
                            Stream = (string)ValidateSetting(this, value, n, Stream, errors);
                            break;
                        case "F":
                            Country = (CountryCode)ValidateSetting(this, value, n, Country, errors);
                            break;
                        default:
                            break;
                    }
                }

                // Child names are compared exactly as written, without lowercasing or a node-type
                // check. Text or whitespace nodes and any other names simply match no case.
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    string n = node.ChildNodes[i].Name;
                    string value = node.ChildNodes[i].InnerText;

                    switch (n)
                    {
                        case "name":
                            Name = (string)SettingsErrorHandler.ValidateSetting(this, value, n, Name, errors);
                            break;
                        case "address":
                            Address = (string)SettingsErrorHandler.ValidateSetting(this, value, n, Address, errors);
                            break;
                        case "port":
                            Port = (int)ValidateSetting(this, value, n, Port, errors);
                            break;
                    }
                }
            }
        }

        public bool IsActive { get; set; }
        public bool AutoStart { get; set; }
        public bool UseInternetConnection { get; set; }
        public InternetProviderHardware InternetProvider { get; set; }
        public bool UseSecundaryNetwork { get; set; }

        public bool MonitorDiffAge { get; set; }
        public int MaxDiffAge { get; set; }
        public byte DefaultServer { get; set; }

        public string DiCoIN_Port { get; set; }
        public string GGAOUT_Port { get; set; }
        public int GGAInterval { get; set; }

        public XmlElement ToXmlElement(XmlDocument doc)
        {
            XmlElement node = doc.CreateElement("ntrip");
            node.SetAttribute("active", IsActive.ToString());
            // An inactive configuration writes only the active attribute, so no other setting or
            // network is saved. On reload those keep their current values, such as the defaults.
            if (IsActive)
            {
                var node2 = doc.CreateElement("defaultserver");
                node2.InnerText = DefaultServer.ToString();
                node.AppendChild(node2);
                node2 = doc.CreateElement("autostart");
                node2.InnerText = AutoStart.ToString();
                node.AppendChild(node2);

                node2 = doc.CreateElement("useinternet");
                node2.InnerText = UseInternetConnection.ToString();
                // The hardware choice travels as a numeric attribute on the useinternet element
                // and is read back from there.
                node2.SetAttribute("hardware", InternetProvider.ToString("D"));
                node.AppendChild(node2);

                node2 = doc.CreateElement("monitordiffage");
                node2.InnerText = MonitorDiffAge.ToString();
                node2.SetAttribute("maxage", MaxDiffAge.ToString());
                node.AppendChild(node2);

                node2 = doc.CreateElement("usesecundarynetwork");
                node2.InnerText = UseSecundaryNetwork.ToString();
                node.AppendChild(node2);

                // The dicoport and ggaport elements are written only when UseInternetConnection is
                // false; when it is true, loading keeps the port names already held.
                if (!UseInternetConnection)
                {
                    node2 = doc.CreateElement("dicoport");
                    node2.InnerText = DiCoIN_Port;
                    node.AppendChild(node2);
                    node2 = doc.CreateElement("ggaport");
                    node2.InnerText = GGAOUT_Port;
                    node.AppendChild(node2);
                }
                node2 = doc.CreateElement("interval");
                node2.InnerText = GGAInterval.ToString();
                node.AppendChild(node2);

                // Network1 is written whenever the configuration is active. Network2 follows only
                // when UseSecundaryNetwork is set, so its details are not saved otherwise.
                node.AppendChild(Network1.ToXmlElement(doc));

                if (UseSecundaryNetwork)
                    node.AppendChild(Network2.ToXmlElement(doc));
            }
            return node;
        }

        public void FromXmlElement(XmlElement node, List<SettingsError> errors)
        {
            // The reader, like the writer's layout, expects active as the first attribute and
            // ignores it anywhere else.
            if (node.HasAttributes && node.Attributes[0].Name == "active")
            {
                IsActive = (bool)ValidateSetting(this, node.Attributes[0].Value, node.Attributes[0].Name, IsActive, errors);
            }

            for (int i = 0; i < node.ChildNodes.Count; i = i + 1)
            {
                if (node.ChildNodes[i].GetType() == typeof(XmlElement))
                {
                    var element = (XmlElement)node.ChildNodes[i];
                    string name = element.Name.ToLower();
                    string value = element.InnerText;

                    switch (name)
                    {
                        case "defaultserver":
                            DefaultServer = (byte)ValidateSetting(this, value, name, DefaultServer, errors);
                            break;

                        case "autostart":
                            AutoStart = (bool)ValidateSetting(this, value, name, AutoStart, errors);
                            break;

                        case "useinternet":
                            UseInternetConnection = (bool)ValidateSetting(this, value, name, UseInternetConnection, errors);
                            // The hardware attribute is optional; when it is absent or empty,
                            // InternetProvider keeps its current value.
                            value = element.GetAttribute("hardware");
                            if (!string.IsNullOrEmpty(value))
                            {
                                InternetProvider = (InternetProviderHardware)ValidateSetting(this, value, "hardware", InternetProvider, errors);
                            }
                            break;

                        case "monitordiffage":
                            MonitorDiffAge = (bool)ValidateSetting(this, value, name, MonitorDiffAge, errors);
                            // The maxage attribute is likewise optional and rides on
                            // monitordiffage, so both the flag and the limit come from this one
                            // element.
                            value = element.GetAttribute("maxage");
                            if (!string.IsNullOrEmpty(value))
                            {
                                MaxDiffAge = (int)ValidateSetting(this, value, "maxage", MaxDiffAge, errors);
                            }
                            break;

                        case "usesecundarynetwork":
                            UseSecundaryNetwork = (bool)ValidateSetting(this, value, name, UseSecundaryNetwork, errors);
                            break;

                        // ToXmlElement never writes these four elements. When a username, password
                        // or correction type appears directly under ntrip it fills Network1, and a
                        // caster element is ignored.
                        case "caster":         
                            break;
                        case "user":
                             Network1.Username = (string)ValidateSetting(this, value, name, Network1.Username, errors);
                             break;
                        case "password":
                            Network1.Password = (string)ValidateSetting(this, value, name, Network1.Password, errors);
                            break;
                        case "dicotype":
                            Network1.DiCoType = (DiffCorrType)ValidateSetting(this, value, name, Network1.DiCoType, errors);
                            break;

                        case "dicoport":
                            DiCoIN_Port = (string)ValidateSetting(this, value, name, DiCoIN_Port, errors);
                            break;
                        case "ggaport":
                            GGAOUT_Port = (string)ValidateSetting(this, value, name, GGAOUT_Port, errors);
                            break;
                        case "interval":
                            GGAInterval = (int)ValidateSetting(this, value, name, GGAInterval, errors);
                            break;

                        // Network1 is a field of struct type, so the call below changes the stored
                        // record itself rather than a copy.
                        case "network1":
                            Network1.FromXmlElement(element, errors);
                            break;
                        case "network2":
                            Network2.FromXmlElement(element, errors);
                            break;

                        default:
                            break;
                    }
                }
            }
            // This runs after all children are read, so element order does not matter. For
            // example, defaultserver 1 together with usesecundarynetwork False ends as 0.
            if (!UseSecundaryNetwork && DefaultServer != 0) DefaultServer = 0;
        }

        public void SetDefaults()
        {
            // The networks are recreated first, which wipes any loaded caster details; calling
            // this after FromXmlElement discards what was loaded.
            Network1 = new NtripConnectionDetails(1);
            Network2 = new NtripConnectionDetails(2);

            IsActive = false;
            AutoStart = false;
            DefaultServer = 0;
            DiCoIN_Port = "COM2";
            GGAOUT_Port = "COM3";
            GGAInterval = 10;
            UseInternetConnection = false;
            UseSecundaryNetwork = false;
            MonitorDiffAge = false;
            MaxDiffAge = 20;
            InternetProvider = InternetProviderHardware.GeoConnect;
        }
    }
}
