/*
 * Keeps the user's sort, export and import choices in an XML file. The constructor first writes a
 * default file if none exists and sets the three defaults. It then loads the file and overrides
 * each value it finds under settings/user. Values are stored as the enums' numeric form, written
 * with the "D" format and read back with int.Parse. Save rebuilds the root element with only these
 * three values and writes it to the same path.
 */
namespace WifiManager.Classes {
    using System;
    using System.IO;
    using System.Xml;

    public class Settings {
        private readonly XmlDocument doc;
        private readonly string settingsFile;

        public SortMode Sort { get; set; }

        public ExportMode Export { get; set; }

        public ImportMode Import { get; set; }

        public Settings(string file) {
            settingsFile = file;

            if (!File.Exists(settingsFile)) {
                Create(settingsFile);
            }
            // Defaults are set before reading, so any entry missing from the file or failing to
            // parse keeps them.
            Sort = SortMode.Name;
            Export = ExportMode.SBGuidanceKml;
            Import = ImportMode.SBGuidanceKml;

            // Read settings file
            doc = new XmlDocument();
            // A null resolver stops the document from loading external resources such as DTDs.
            doc.XmlResolver = null;
            doc.Load(this.settingsFile);

            XmlNode nodes = doc.SelectSingleNode("settings/user");

            if (nodes != null) {
                for (int i = 0; i < nodes.ChildNodes.Count; i++) {
                    // Names are lowercased, so sortMethod and SORTMETHOD both match; names not in
                    // the switch, such as language, are ignored.
                    string childNodeName = nodes.ChildNodes[i].Name.ToLower();
                    string childNodeVal = nodes.ChildNodes[i].InnerText;
                    try {
                        switch (childNodeName) {
                            case "sortmethod":
                                // The cast accepts any integer, including ones no SortMode member
                                // has. A non-numeric value makes int.Parse throw, which the catch
                                // below writes to the console before the loop moves to the next
                                // entry.
                                Sort = (SortMode)int.Parse(childNodeVal);
                                break;

                            case "exportmethod":
                                Export = (ExportMode)int.Parse(childNodeVal);
                                break;

                            case "importmethod":
                                Import = (ImportMode)int.Parse(childNodeVal);
                                break;
                        }
                    }
                    catch (Exception ex) {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the default file in two passes. The declaration and an empty settings root are
        /// saved, then reloaded without whitespace nodes. The user element with its defaults is
        /// then added, and the file is saved again.
        /// </summary>
        private static void Create(string fileName) {
            FileStream fs = File.Create(fileName);
            XmlDocument document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "utf-8", null));
            document.AppendChild(document.CreateElement("settings"));
            document.Save(fs);
            fs.Close();
            //remove whitespace nodes
            XmlTextReader reader = new XmlTextReader(fileName);
            reader.WhitespaceHandling = WhitespaceHandling.None;
            document.Load(reader);
            reader.Close();
            //create data for file
            XmlElement settings = document.DocumentElement;
            XmlElement user = document.CreateElement("user");

            if (settings != null) {
                XmlElement type = document.CreateElement("language");
                type.InnerText = "EN";
                user.AppendChild(type);
                type = document.CreateElement("sortMethod");
                // The "D" format writes the enum as its number, matching the int.Parse in the
                // constructor.
                type.InnerText = SortMode.Name.ToString("D");
                user.AppendChild(type);
                type = document.CreateElement("exportMethod");
                type.InnerText = ExportMode.SBGuidanceKml.ToString("D");
                user.AppendChild(type);
                type = document.CreateElement("importMethod");
                type.InnerText = ImportMode.SBGuidanceKml.ToString("D");
                user.AppendChild(type);
                type = document.CreateElement("includeRegistrationFiles");
                // bool.ToString writes "False" here.
                type.InnerText = false.ToString();
                user.AppendChild(type);
                settings.AppendChild(user);
            }
            document.Save(fileName);
        }

        public void Save() {
            XmlNode settings = doc.SelectSingleNode("settings");

            XmlElement root = doc.CreateElement("settings");
            XmlElement user = doc.CreateElement("user");
            XmlElement node = doc.CreateElement("sortMethod");
            node.InnerText = Sort.ToString("D");
            user.AppendChild(node);
            node = doc.CreateElement("exportMethod");
            node.InnerText = Export.ToString("D");
            user.AppendChild(node);
            node = doc.CreateElement("importMethod");
            node.InnerText = Import.ToString("D");
            user.AppendChild(node);
            root.AppendChild(user);

            // The new root replaces the old one, so language and includeRegistrationFiles written
            // by Create are not kept in the saved file.
            doc.ReplaceChild(root, settings);
            doc.Save(settingsFile);
        }
    }
}
