namespace WifiManager.Classes
{
	// Delegates
	public delegate void ConnectionChangedHandler(bool connected);
}
