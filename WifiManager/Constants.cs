/*
 * File names and the log size limit, in bytes, that Controller uses at startup.
 */
namespace WifiManager {
    public class Constants {
        public const string BUILD = "";
        public const string FILE_DIAGNOSTICS = "wm.log";
        public const string FILE_SETTINGS = "settings.xml";
        public const int MAX_LOG_SIZE = 100000;
    }
}
