// Stand-in for the maker's Wi-Fi library Mivatix.Wifi, which cannot be had here: no Wi-Fi device
// is driven. Only the members that WifiManager calls are here. Its networks come from a plain text
// file named by the environment variable MIVATIX_WIFI_NETWORKS, one network a line:
// name;signal;password (no password: an open network). No file means no Wi-Fi adapter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Mivatix.Wifi
{
    /// <summary>The WLAN notification codes that WifiManager reads.</summary>
    public struct WifiStatus
    {
        public const int ScanComplete = 7;
        public const int ConnectionComplete = 10;
        public const int ConnectionAttemptFail = 11;
        public const int Disconnected = 21;

        public int notificationCode;
    }

    public class WifiStatusEventArgs : EventArgs
    {
        public WifiStatusEventArgs(int notificationCode)
        {
            NewStatus = new WifiStatus { notificationCode = notificationCode };
        }

        public WifiStatus NewStatus { get; private set; }
    }

    public class Wifi
    {
        public const string NetworksVariable = "MIVATIX_WIFI_NETWORKS";

        /// <summary>A scan takes this long before it reports its end, as a real one does.</summary>
        private const int ScanMilliseconds = 500;

        private readonly object sync = new object();
        private List<AccessPoint> accessPoints = new List<AccessPoint>();
        private string connected = "";

        public event EventHandler<WifiStatusEventArgs> ConnectionStatusChanged;

        public Wifi()
        {
            string file = Environment.GetEnvironmentVariable(NetworksVariable);
            NoWifiAvailable = string.IsNullOrEmpty(file) || !File.Exists(file);
            if (!NoWifiAvailable)
                accessPoints = ReadNetworks();
        }

        public bool NoWifiAvailable { get; private set; }

        /// <summary>
        /// Reads the networks again and reports the end of the scan on a thread of its own. A
        /// connected network that is gone is disconnected. Throws when the adapter (the file) is gone.
        /// </summary>
        public void Rescan_wifi_network()
        {
            var found = ReadNetworks();
            bool lost;
            lock (sync)
            {
                accessPoints = found;
                lost = connected != "" && !found.Exists(ap => ap.Name == connected);
                if (lost)
                    connected = "";
            }
            new Thread(() =>
            {
                Thread.Sleep(ScanMilliseconds);
                if (lost)
                    Raise(WifiStatus.Disconnected);
                Raise(WifiStatus.ScanComplete);
            }) { IsBackground = true }.Start();
        }

        public string connected_network()
        {
            lock (sync)
                return connected;
        }

        public List<AccessPoint> GetAccessPoints()
        {
            lock (sync)
                return new List<AccessPoint>(accessPoints);
        }

        internal void Connect(AccessPoint accessPoint, AuthRequest request, Action<bool> onComplete)
        {
            bool success = !accessPoint.IsSecured || request.Password == accessPoint.Password;
            if (success)
            {
                lock (sync)
                    connected = accessPoint.Name;
            }
            Raise(success ? WifiStatus.ConnectionComplete : WifiStatus.ConnectionAttemptFail);
            if (onComplete != null)
                onComplete(success);
        }

        private void Raise(int notificationCode)
        {
            var handler = ConnectionStatusChanged;
            if (handler != null)
                handler(this, new WifiStatusEventArgs(notificationCode));
        }

        private List<AccessPoint> ReadNetworks()
        {
            var result = new List<AccessPoint>();
            foreach (string line in File.ReadAllLines(Environment.GetEnvironmentVariable(NetworksVariable)))
            {
                string[] parts = line.Split(';');
                if (parts.Length < 2 || parts[0].Trim().Length == 0)
                    continue;
                uint signal;
                uint.TryParse(parts[1].Trim(), out signal);
                result.Add(new AccessPoint(this, parts[0].Trim(), Math.Min(signal, 100), parts.Length > 2 ? parts[2] : ""));
            }
            return result;
        }
    }

    public class AccessPoint
    {
        private readonly Wifi wifi;

        internal AccessPoint(Wifi wifi, string name, uint signalStrength, string password)
        {
            this.wifi = wifi;
            Name = name;
            SignalStrength = signalStrength;
            Password = password;
        }

        public string Name { get; private set; }

        /// <summary>0 to 100.</summary>
        public uint SignalStrength { get; private set; }

        internal string Password { get; private set; }

        internal bool IsSecured
        {
            get { return Password.Length > 0; }
        }

        /// <summary>A WPA passphrase: 8 to 63 characters.</summary>
        public bool IsValidPassword(string password)
        {
            return password != null && password.Length >= 8 && password.Length <= 63;
        }

        /// <summary>Connects on a thread of its own, then calls back with the outcome.</summary>
        public void ConnectAsync(AuthRequest request, bool overwrite, Action<bool> onComplete)
        {
            new Thread(() => wifi.Connect(this, request, onComplete)) { IsBackground = true }.Start();
        }
    }

    public class AuthRequest
    {
        public AuthRequest(AccessPoint accessPoint)
        {
            IsPasswordRequired = accessPoint.IsSecured;
        }

        public bool IsPasswordRequired { get; private set; }

        public string Password { get; set; }
    }
}
