/*
 * Central application object that sets up logging, settings and localization, and offers helpers
 * for forms and components. The constructor runs in a fixed order. It opens the diagnostics log in
 * the local app data folder, moves settings left in the install folder, reads the language and
 * loads Settings. Only then does it create the ResourceManager and the culture. These two are
 * static, so GetResourceString and GetResourceBitmap work without an instance, as CustomLabel and
 * KeyboardButton use them, but strings are found only once a Controller exists. Terminate closes
 * the log and exits.
 */
namespace WifiManager {
    using System;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;
    using WifiManager.Classes;
    using WifiManager.Forms;

    public class Controller {
        /// <summary>
        /// Static and set by the constructor through SetCultureInfo; while null,
        /// ResourceManager.GetString looks up strings for the current UI culture.
        /// </summary>
        private static CultureInfo CultureInfo;
        private static ResourceManager ResourceManager;
        private readonly StreamWriter log;

        /// <summary>
        /// Each read builds a new Font, and the cell style properties below build new objects too,
        /// so callers never share one instance.
        /// </summary>
        public static Font StandardFont => new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold);

        public static Font ButtonFont => new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);

        public static DataGridViewCellStyle CheckedCellStyle {
            get {
                DataGridViewCellStyle cs = new DataGridViewCellStyle();
                cs.Font = StandardFont;
                cs.ForeColor = Color.White;
                cs.BackColor = Color.DodgerBlue;
                return cs;
            }
        }

        public static DataGridViewCellStyle UncheckedCellStyle {
            get {
                DataGridViewCellStyle cs = new DataGridViewCellStyle();
                cs.Font = StandardFont;
                cs.ForeColor = Color.Black;
                cs.BackColor = Color.Empty;
                return cs;
            }
        }

        public TerminalWidth CurrentTerminalWidth {
            get;
            set;
        }

        public bool IsTerminal {
            get;
            set;
        }

        public string Language {
            get;
            set;
        }

        public Settings MySettings {
            get;
            set;
        }

        public static string Version {
            get {
                Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                string build = "";
                // build always starts empty, so only a build number above zero is shown: version
                // 4.2.0 gives "4.2", and 4.2.3 gives "4.2.3".
                if (!string.IsNullOrEmpty(build) || version.Build > 0) {
                    build = "." + version.Build;
                }
                return string.Format("{0}.{1}{2}", version.Major, version.Minor, build);
            }
        }

        public bool UseSelvodexLayout {
            get;
            private set;
        }

        public Controller(bool isSelvodex) {
            UseSelvodexLayout = isSelvodex;

            string appDataFolder = Mivatix.Common.MivatixEnvironment.GetFolderPath(Mivatix.Common.MivatixEnvironment.SettingsFolder.LocalAppData);

            // Diagnostics
            FileInfo logFile = new FileInfo(Path.Combine(appDataFolder, Constants.FILE_DIAGNOSTICS));
            // The size is in bytes; a log over 100000 bytes is deleted and a new one started,
            // otherwise messages are appended.
            if (logFile.Exists && logFile.Length > Constants.MAX_LOG_SIZE)
                logFile.Delete();
            log = new StreamWriter(logFile.FullName, true);
            // Flushing every write keeps the log complete if the application stops without
            // Terminate.
            log.AutoFlush = true;
            WriteLogMessage("----Application startup----");
            WriteLogMessage(string.Format("SBGuidance WiFi Manager {0}", Version));

            // Runs before Settings is created, so a file moved from the install folder is the one
            // loaded below.
            TransferSettings(appDataFolder);

            try {
                // If either step throws, the error is shown and startup continues with Language or
                // MySettings left null; SetCultureInfo then logs that localization failed.
                Language = GetSystemLanguage();

                // Settings
                MySettings = new Settings(Path.Combine(appDataFolder, Constants.FILE_SETTINGS));
            }
            catch (Exception ex) {
                string msg = string.Format("Error loading settings file: {0}", ex.Message);
                frmMessageBox msgBox = new frmMessageBox(msg, false, UseSelvodexLayout);
                msgBox.ShowDialog();
            }

            // Until this line runs, GetResourceString returns an empty string for every key.
            ResourceManager = new ResourceManager("WifiManager.Resources.AssemblyResources", System.Reflection.Assembly.GetExecutingAssembly());
            SetCultureInfo();
        }

        public void Terminate() {
            WriteLogMessage("End of session");
            log.Close();
            Application.Exit();
        }

        public void SetCultureInfo() {
            if (Language != null) {
                CultureInfo = new CultureInfo(Language);
                WriteLogMessage(string.Format("Applying localization: {0}", Language));
            }
            else {
                WriteLogMessage("Failed to load localization");
            }
        }

        public void EnterFullScreen(Form form) {
            if (IsTerminal) {
                WriteLogMessage("Going into terminal mode");
                form.FormBorderStyle = FormBorderStyle.None;
                form.Location = new Point(0, 0);
                form.Size = new Size(Screen.GetBounds(form).Width, Screen.GetBounds(form).Height);
                // The cursor stays visible only when Control alone is held while entering full
                // screen.
                if (Control.ModifierKeys != Keys.Control)
                    Cursor.Hide();
            }
        }

        public void LeaveFullScreen(Form form) {
            if (IsTerminal) {
                Cursor.Show();
            }
            // Exits whether or not the form was in terminal mode.
            Application.Exit();
        }

        public void ErrorHandler(Exception ex) {
            string msg = GetResourceString("msgError");
            frmMessageBox msgBox = new frmMessageBox(msg, false, UseSelvodexLayout);
            msgBox.ShowDialog();
            WriteLogMessage(ex.Message);
            // Only the first inner exception is logged; deeper ones are not.
            if (ex.InnerException != null)
                WriteLogMessage(ex.InnerException.Message);
        }

        public void WriteLogMessage(string message) {
            // Throws once Terminate has closed the writer, so it must not be called after that.
            log.WriteLine(string.Format("{0}  {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), message));
        }

        private void TransferSettings(string appDataFolder) {
            // Check for settings in install folder
            string originFile = Path.Combine(Application.StartupPath, Constants.FILE_SETTINGS);
            if (File.Exists(originFile)) {
                // Perform update from old SBGuidance 3 data structure
                WriteLogMessage("Upgrade to SBGuidance 4 data structure");
                WriteLogMessage("Target location is " + appDataFolder);

                // Copy settings file
                string targetFile = Path.Combine(appDataFolder, Constants.FILE_SETTINGS);
                // Overwrites any settings file already in the app data folder, then removes the
                // original so the move happens only once.
                File.Copy(originFile, targetFile, true);
                File.Delete(originFile);
                WriteLogMessage(string.Format("Move {0}", Constants.FILE_SETTINGS));

                // Check for existing diagnostics file
                originFile = Path.Combine(Application.StartupPath, Constants.FILE_DIAGNOSTICS);
                if (File.Exists(originFile))
                    File.Delete(originFile);
                // Logged whether or not a file was there to delete.
                WriteLogMessage(string.Format("Delete {0}", Constants.FILE_DIAGNOSTICS));
            }
        }

        public static string GetResourceString(string resourceName) {
            if (ResourceManager != null) {
                string s = ResourceManager.GetString(resourceName, CultureInfo);
                // A missing or empty string returns the key itself, which CustomLabel detects in
                // order to fall back to its own text.
                return String.IsNullOrEmpty(s) ? resourceName : s;
            }
            return "";
        }

        public static Bitmap GetResourceBitmap(string resourceName) {
            try {
                // Resources are embedded under the WifiManager.Resources prefix, so "bKey.png" is
                // read as WifiManager.Resources.bKey.png. A missing resource returns null. A
                // stream that is not a valid image makes the Bitmap constructor throw, which
                // becomes an ArgumentException.
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("WifiManager.Resources.{0}", resourceName));
                if (stream != null)
                    return new Bitmap(stream);
            }
            catch {
                throw new ArgumentException("Bitmap not found");
            }
            return null;
        }

        private static string GetSystemLanguage() {
            // Falls back to EN when loader.xml or its loader/language node is missing; the text is
            // later used as a culture name.
            string result = "EN";
            string file = Path.Combine(Mivatix.Common.MivatixEnvironment.GetFolderPath(Mivatix.Common.MivatixEnvironment.SettingsFolder.CommonAppData), "loader.xml");
            if (File.Exists(file)) {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(file);
                XmlNode nodeLanguage = doc.SelectSingleNode("loader/language");
                if (nodeLanguage != null)
                    result = nodeLanguage.InnerText;
            }
            return result;
        }
    }
}
