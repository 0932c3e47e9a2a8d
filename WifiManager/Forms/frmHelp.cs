namespace WifiManager.Forms
{
    /// <summary>
    /// Help for the main window: what each of its buttons does. OK closes it.
    /// </summary>
    public class frmHelp : frmMessageBox
    {
        private const string HELP_TEXT = "Refresh: search for Wifi networks\n" +
                                         "Connect: join the checked network\n" +
                                         "Help: show this help\n" +
                                         "Exit: close the Wifi Manager";

        public frmHelp(bool isSelvodex)
            : base(HELP_TEXT, false, isSelvodex)
        {
            Name = "frmHelp";
            Text = "Wifi Manager Help";
        }
    }
}
