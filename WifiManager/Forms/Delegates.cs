/*
 * Declares callback signatures that take either a connection flag or a Wifi status event's sender
 * and arguments.
 */
using System.Windows.Forms;
using Mivatix.Wifi;

namespace WifiManager.Forms
{
	// Delegates
	delegate void SetVisibleCallback(bool online);
	public delegate void UpdateNetworkStatus(bool status);
	public delegate void UpdateWifiStatus(object sender, WifiStatusEventArgs e);
}
