namespace WifiManager.Forms
{
    /// <summary>
    /// Shown when the terminal has no Wifi adapter. OK closes it.
    /// </summary>
    public class frmNoWifiCard : frmMessageBox
    {
        public frmNoWifiCard(bool isSelvodex)
            : base("No Wifi adapter was found", false, isSelvodex)
        {
            Name = "frmNoWifiCard";
        }
    }
}
