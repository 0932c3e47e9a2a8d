/*
 * Plain data holder for one wireless access point. It keeps a name, an unsigned signal strength, a
 * connected flag and a security flag, each in a private field behind a get/set property with no
 * checks.
 */
using System.Resources;
using System.Windows.Forms;
using Mivatix.Common.Forms;
using WifiManager.Resources;
namespace WifiManager.Forms
{
    public class acces_point
    {
        private string _name;
        private uint _signalStrength;
        private bool _isConnected;
        private bool _security;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public uint SignalStrength
        {
            get { return _signalStrength; }
            set { _signalStrength = value; }
        }
        public bool IsConnected
        {
            get { return _isConnected; }
            set { _isConnected = value; }
        }
        public bool security
        {
            get { return _security; }
            set { _security = value; }
        }
    }
}
