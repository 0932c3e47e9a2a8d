/*
 * Main window of a touch-screen Wifi manager: it lists nearby access points in a tree view, lets
 * the operator pick one and connect, and shows whether the internet is reachable. On load it
 * either hides the Wifi controls on Linux or calls InitWifiManagerData, which, under the Selvodex
 * layout, unlocks Wifi only with an activation code matching a checksum of an Ethernet MAC
 * address, or with one of a limited number of demo runs counted in a file. Scan, connection and
 * watchdog events arrive from other threads and are marshalled onto the UI thread with Invoke. The
 * tree's node order mirrors the accessPoint list, so a checked node's index selects the access
 * point to connect to.
 */
using Mivatix.Common;
using Mivatix.Wifi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using WifiManager.Classes;
using WifiManager.Properties;

namespace WifiManager.Forms
{
  /// <summary>
  /// Summary description for frmMain.
  /// </summary>
  public class frmMain : Form
  {
    private const bool HIGH_RES_MODE = true;

    /// <summary>
    /// Activation code read from the first line of wifi.mivatix by LoadCheckSumData; keeps its
    /// starting value until a line is parsed as a number from 0 to 65535.
    /// </summary>
    static ushort ReadOutCodeFromFile = 9999;
    /// <summary>
    /// Dash-separated hex form of the last Ethernet address examined by ValidateCode, such as
    /// "00-1A-2B-3C-4D-5E"; rebuilt from empty for each Ethernet interface.
    /// </summary>
    static string MacAddress = "";

    // Flag that is set if the Demo license is used
    bool demoActivated = false;

    private Button btnRefresh;
    private Button btnExit;
    private Button btnHelp;

    // Selected access point
    private AccessPoint selectedAP;
    // Authentication request
    private AuthRequest authRequest;
    private Button btnConnect;
    private Button btnActivate;
    private Button btnDemo;

    private Panel pnlKeyBoard;
    private Panel pnlTop;
    private Panel pnlActions;
    private Panel pnlClose;
    private Panel pnlLogo;

    private TreeView trvHotspots;
    private ImageList imgListTreeView;
    private PictureBox pctOnline;
    private Label lblHeader;
    private Label lblVersion;
    private Label lblConnectedTo;
    private Label lblConnectionStatus;
    private Label lblMacAddress;
    private Label lblMacAddressCaption;
    private Label lblOnline;
    private Label lblNotAvailable;
    /// <summary>
    /// Modal progress dialog shared by btnRefresh_Click, which shows it, and
    /// onWifiConnectionStatusChanged, which closes it when a scan completes.
    /// </summary>
    frmRefresh RefreshScreen;
    private Action<bool> StatusConnection;

    private InternetWatchdog MyInternetWatchdog;
    /// <summary>
    /// Access points from the last scan, in the same order as the nodes of trvHotspots;
    /// ConnectToWifiNetwork relies on that order to map a node index to an entry.
    /// </summary>
    private List<AccessPoint> accessPoint;

    /// <summary>
    /// Replaced by every InitializeWifi call; the event handler is attached to each new instance.
    /// </summary>
    private static Wifi wifi;

    private readonly Controller controller;

    /// <summary>
    /// Demo runs still allowed, as 5 minus the count stored in info.mivatix; set only by
    /// AmountOfDemoLeft and lowered by btnDemo_Click.
    /// </summary>
    private static int DemoTimesLeft;

    private IContainer components = null;

    /// <summary>
    /// InitializeComponent has to run first so that SetLayouts finds the controls it resizes and
    /// moves.
    /// </summary>
    public frmMain(Controller controller)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      this.controller = controller;

      SetLayouts();
    }

    #region [Window Events]

    #region [OnLoad | OnClose | OnPaint | OnServerLogin]

    /// <summary>
    /// When the window is about to be presented to the operator, this event is
    /// fired.
    /// </summary>
    private void frmMain_Load(object sender, EventArgs e)
    {
      // Show the software release version
      this.Text = string.Format("ObroRix Wifi Manager {0}", Controller.Version);
      lblVersion.Text = string.Format("v{0}", Controller.Version);

      // Kept hidden until the watchdog reports a connection through onInternetConnectionChanged.
      lblOnline.Visible = false;
      pctOnline.Visible = false;

      // Check if running on linux or windows
      if (MivatixEnvironment.RunningPlatform == MivatixEnvironment.Platform.Linux)
      {
        controller.WriteLogMessage("Running in Linux OS");
        btnDemo.Visible = false;
        btnActivate.Visible = false;
        lblMacAddress.Visible = false;
        lblMacAddressCaption.Visible = false;
        lblConnectedTo.Visible = false;
        lblConnectionStatus.Visible = false;
        btnRefresh.Enabled = false;
        lblNotAvailable.Visible = true;
      }
      else
      {
        controller.WriteLogMessage("Running in Windows OS");
        lblNotAvailable.Visible = false;
        InitWifiManagerData();
      }

      // The watchdog starts on both platforms, so the online indicator works even where the Wifi
      // controls are hidden.
      controller.WriteLogMessage("Starting internet watchdog");
      MyInternetWatchdog = new InternetWatchdog();
      MyInternetWatchdog.InternetConnectionChanged += onInternetConnectionChanged;
    }

    /// <summary>
    /// Paints the window background.
    /// </summary>
    private void frmMain_Paint(object sender, PaintEventArgs e)
    {
      controller.WriteLogMessage("frmMain_Paint");
      LinearGradientBrush backgroundBrush = new LinearGradientBrush(new RectangleF(0, 0, Width, Height),
          Color.MidnightBlue, Color.DodgerBlue, LinearGradientMode.Vertical);
      // The Selvodex layout swaps the blue gradient for a red one; the first brush is disposed
      // before being replaced so no GDI handle is left behind.
      if (controller.UseSelvodexLayout)
      {
        backgroundBrush.Dispose();
        backgroundBrush = new LinearGradientBrush(new RectangleF(0, 0, Width, Height),
          Color.Maroon, Color.Red, LinearGradientMode.Vertical);
      }

      e.Graphics.FillRectangle(backgroundBrush, new RectangleF(0, 0, Width, Height));
      backgroundBrush.Dispose();
    }

    /// <summary>
    /// When this window is closed, this event is fired, where resources may
    /// be released gracefully.
    /// </summary>
    private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
    {
      controller.LeaveFullScreen(this);
    }

    #endregion [OnLoad | OnClose | OnPaint | OnServerLogin]

    private void trvHotspots_OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
      // Unchecks every other top-level node so at most one network stays selected; nodes with the
      // same text as the clicked one are skipped.
      foreach (TreeNode n in trvHotspots.Nodes)
        if (n.Text != e.Node.Text) CheckNode(n, false);

      // Only top-level nodes toggle, and only when the click lands right of the given X offset;
      // their children then follow the parent's new state.
      if (e.Node.Parent == null)
      {
        if (e.X > 56)
        {
          CheckNode(e.Node, !e.Node.Checked);
        }

        foreach (TreeNode n in e.Node.Nodes)
          CheckNode(n, e.Node.Checked);
      }
      btnConnect.Enabled = true;
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      controller.WriteLogMessage("btnRefresh_Click()");
      try
      {
        // A failing rescan means the adapter could not be reached; the status label, icon and
        // dialog report it and the refresh dialog is never shown.
        wifi.Rescan_wifi_network();
      }
      catch
      {
        lblConnectionStatus.Text = "Check Wifi Module";
        btnConnect.Image = Properties.Resources.globeconnect3;
        frmMessageBox _frmMessageBox = new frmMessageBox("Check Wifi Module", false, controller.UseSelvodexLayout);
        _frmMessageBox.ShowDialog();
        return;
      }

      RefreshScreen = new frmRefresh(controller.UseSelvodexLayout);
      // Blocks until onWifiConnectionStatusChanged closes the dialog on ScanComplete, so the tree
      // is rebuilt only after the scan has finished.
      RefreshScreen.ShowDialog(this);
      // Rebuilds the tree keeping the operator's current choice checked, instead of the network
      // already connected.
      UpdateTreeViewCurrentSelected();
    }

    private void btnExit_Click(object sender, EventArgs e)
    {
      controller.Terminate();
    }

    private void btnHelp_Click(object sender, EventArgs e)
    {
      frmHelp _frmHelp = new frmHelp(controller.UseSelvodexLayout);
      _frmHelp.ShowDialog(this);
    }

    private void btnConnect_Click(object sender, EventArgs e)
    {
      ConnectToWifiNetwork();
    }

    private void btnActivate_Click(object sender, EventArgs e)
    {
      controller.WriteLogMessage("btnActivate_Click()");
      frmKeyboard _frmKeyboard = new frmKeyboard();
      KeyboardSetup s = new KeyboardSetup();
      s.Type = KeyboardType.AlphaNumeric;
      s.AllowedCharacters = 20;
      s.Negative = false;
      s.Comment = "Password";
      s.AllowRussian = true;
      _frmKeyboard.SetLayout(s);
      _frmKeyboard.ShowDialog();
      // Whatever was typed replaces the whole content of wifi.mivatix; FileMode.Truncate opens an
      // existing file and empties it, and does not create one.
      string code = _frmKeyboard.Result.ToString();
      if (!string.IsNullOrEmpty(code))
      {
        string path = MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.Applications);
        string completePath = Path.Combine(path, "wifi.mivatix");

        FileStream myFile = File.Open(completePath, FileMode.Truncate, FileAccess.ReadWrite);
        StreamWriter sw = new StreamWriter(myFile);
        sw.WriteLine(code);
        sw.Close();
        // Reloads the stored code so ValidateCode compares against the value just written; Wifi
        // itself is only unlocked at the next start, as the message says.
        LoadCheckSumData();

        string text = ValidateCode() ? "Restart Appliction to apply password" : "Wrong password";
        frmMessageBox _frmMessageBox = new frmMessageBox(text, false, controller.UseSelvodexLayout);
        _frmMessageBox.ShowDialog();
      }
    }

    private void btnDemo_Click(object sender, EventArgs e)
    {
      controller.WriteLogMessage("btnDemo_Click()");
      // With no demo runs left the button does nothing; DemoTimesLeft is filled in by
      // AmountOfDemoLeft when InitWifiManagerData finds no valid code.
      if (DemoTimesLeft == 0) return;
      try
      {
        string path = MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.Applications);
        string completePath = Path.Combine(path, "info.mivatix");
        FileStream myFile = File.Open(completePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        StreamWriter sw = new StreamWriter(myFile);
        // The file stores runs used, not runs left: with 3 left the click lowers it to 2 and
        // writes 5 - 2 = 3.
        DemoTimesLeft--;
        sw.Write((5 - DemoTimesLeft).ToString());
        sw.Close();
        myFile.Close();
        // Lets InitWifiManagerData pass the license gate for this session even though ValidateCode
        // still fails.
        demoActivated = true;
        InitWifiManagerData();
      }
      catch (Exception exc)
      {
        Console.WriteLine(exc.Message);
      }
    }

    private static void CheckNode(TreeNode node, bool check)
    {
      // Image index 0 is the unchecked picture and 1 the checked one in imgListTreeView, so the
      // icon always matches the Checked flag.
      node.Checked = check;
      switch (check)
      {
        case false:
          node.SelectedImageIndex = node.ImageIndex = 0;
          break;
        case true:
          node.SelectedImageIndex = node.ImageIndex = 1;
          break;
      }
    }

    private void onInternetConnectionChanged(bool connected)
    {
      controller.WriteLogMessage("onInternetConnectionChanged()");
      // Raised from the watchdog's thread; the call is re-issued on the UI thread, where the same
      // method runs the else branch.
      if (InvokeRequired)
      {
        SetVisibleCallback d = onInternetConnectionChanged;
        Invoke(d, new object[] { connected });
      }
      else
      {
        if (connected)
        {
          lblOnline.Visible = true;
          pctOnline.Visible = true;
        }
        else
        {
          lblOnline.Visible = false;
          pctOnline.Visible = false;
        }
      }
    }

    private void onCompleteConnection(bool status)
    {
      controller.WriteLogMessage("onCompleteConnection()");
      if (InvokeRequired)
      {
        UpdateNetworkStatus d = onCompleteConnection;
        Invoke(d, new object[] { status });
      }
      else
      {
        // Shows whatever network the Wifi layer now reports as connected, whatever the outcome
        // passed in status.
        lblConnectionStatus.Text = wifi.connected_network();
      }
    }

    private void onWifiConnectionStatusChanged(object sender, WifiStatusEventArgs e)
    {
      controller.WriteLogMessage("onWifiConnectionStatusChanged()");
      // Not allowed to updated the window using another thread, we need to invoke
      // the method in the correct thread.
      if (InvokeRequired)
      {
        UpdateWifiStatus d = onWifiConnectionStatusChanged;
        Invoke(d, new object[] { sender, e });
      }
      else
      {
        try
        {
          // Rebuilds the list on every status change, checking the network that is actually
          // connected.
          UpdateTreeViewCurrentConnection();

          if (e.NewStatus.notificationCode == WifiStatus.ScanComplete)
          {
            // Ends the modal wait in btnRefresh_Click; InitializeWifi also creates a RefreshScreen
            // so the first scan has a dialog to close.
            RefreshScreen.Close();
          }
        }
        catch
        {
          // Any failure while rebuilding or closing leaves an empty list rather than a partly
          // built one; the icon updates below still run.
          trvHotspots.Nodes.Clear();
        }

        if (e.NewStatus.notificationCode == WifiStatus.ConnectionComplete)
        {
          btnConnect.Image = Properties.Resources.globeconnect4;
        }
        if (e.NewStatus.notificationCode == WifiStatus.Disconnected)
        {
          btnConnect.Image = Properties.Resources.globeconnect3;
          lblConnectionStatus.Text = "Disconnected";
        }
      }
    }

    private bool ValidateCode()
    {
      NetworkInterface[] allNetworkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
      if (allNetworkInterfaces == null || allNetworkInterfaces.Length < 1)
      {
        return false;
      }
      foreach (NetworkInterface networkInterface in allNetworkInterfaces)
      {
        IPInterfaceProperties iPProperties = networkInterface.GetIPProperties();
        // Only interfaces typed Ethernet take part; the method returns true on the first whose
        // checksum matches and false if none does or no interface exists.
        if (networkInterface.NetworkInterfaceType.ToString() == "Ethernet")
        {
          MacAddress = "";
          byte[] addressBytes = networkInterface.GetPhysicalAddress().GetAddressBytes();
          // Byte 0 and byte 1 are both weighted 66, later bytes 66 × index. For 01-02-03 the sum
          // is 1×66 + 2×66×1 + 3×66×2 = 594; totals wrap modulo 65536 in an unchecked context.
          ushort sum = 0;
          for (int i = 0; i < addressBytes.Length; i++)
          {
            if (i == 0)
            {
              sum += (ushort)(addressBytes[i] * 66);
            }
            else
            {
              sum += (ushort)(addressBytes[i] * 66 * i);
            }
            MacAddress += addressBytes[i].ToString("X2");
            if (i != addressBytes.Length - 1)
            {
              MacAddress += "-";
            }
          }
          // The label also shows the operator which address the code must be built from.
          lblMacAddress.Text = MacAddress;

          if (sum == ReadOutCodeFromFile)
          {
            return true;
          }
        }
      }
      return false;
    }

    private void LoadCheckSumData()
    {
      controller.WriteLogMessage("LoadCheckSumData()");
      try
      {
        string path = MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.Applications);
        string completePath = Path.Combine(path, "wifi.mivatix");
        // OpenOrCreate creates an empty file if none exists; ReadLine then gives null, which
        // Convert.ToUInt16 turns into 0.
        FileStream LoadFile = File.Open(completePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
        StreamReader streamreader = new StreamReader(LoadFile);
        ReadOutCodeFromFile = Convert.ToUInt16(streamreader.ReadLine());
        streamreader.Close();
      }
      catch (Exception exc)
      {
        // A line that is not a number from 0 to 65535 throws here and leaves ReadOutCodeFromFile
        // at its previous value.
        Console.WriteLine(exc.Message);
      }
    }

    private void InitWifiManagerData()
    {
      // Only the Selvodex layout is license-gated; the other layout starts Wifi directly with the
      // activation controls hidden.
      if (controller.UseSelvodexLayout)
      {
        LoadCheckSumData();

        // Also reached again from btnDemo_Click, where demoActivated lets the gate pass.
        if (ValidateCode() || demoActivated)
        {
          InitializeWifi();
          InitializeConnection();
          btnActivate.Visible = false;
          btnDemo.Visible = false;
          btnRefresh.Enabled = true;
          lblMacAddressCaption.Visible = false;
          lblMacAddress.Visible = false;
        }
        else
        {
          btnRefresh.Enabled = false;
          btnActivate.Visible = true;
          // Also loads DemoTimesLeft as a side effect, which btnDemo_Click needs.
          btnDemo.Text = "Demo Activation Left: " + AmountOfDemoLeft();
        }
      }
      else
      {
        btnActivate.Visible = false;
        btnDemo.Visible = false;
        lblMacAddressCaption.Visible = false;
        lblMacAddress.Visible = false;
        InitializeWifi();
        InitializeConnection();
      }
    }

    private void InitializeWifi()
    {
      controller.WriteLogMessage("InitializeWifi()");
      wifi = new Wifi();

      // Check if WIFI card exists
      if (wifi.NoWifiAvailable)
      {
        frmNoWifiCard noWifiCardDialog = new frmNoWifiCard(controller.UseSelvodexLayout);
        noWifiCardDialog.ShowDialog(this);
        // Without a card the list and help button stay disabled and no scan is started.
        EnableForm(false);
      }
      else
      {
        // Add event handler.
        wifi.ConnectionStatusChanged += onWifiConnectionStatusChanged;

        EnableForm(true);
        try
        {
          wifi.Rescan_wifi_network();
        }
        catch
        {
          lblConnectionStatus.Text = "Check Wifi Module";
          btnConnect.Image = Properties.Resources.globeconnect3;
          frmMessageBox _frmMessageBox = new frmMessageBox("Check Wifi Module", false, controller.UseSelvodexLayout);
          _frmMessageBox.ShowDialog();
          return;
        }

        // Not shown here; it only needs to exist so the first ScanComplete event can close it.
        RefreshScreen = new frmRefresh(controller.UseSelvodexLayout);
        UpdateTreeViewCurrentConnection();
      }
    }

    private void UpdateTreeViewCurrentSelected()
    {
      controller.WriteLogMessage("UpdateTreeViewCurrentSelected()");

      var selected = string.Empty;

      // The name alone, without the signal strength in front of it, which a rescan may change.
      foreach (TreeNode n in trvHotspots.Nodes)
        if (n.Checked) selected = n.Text.Substring(n.Text.IndexOf('%') + 1).TrimStart();

      accessPoint = wifi.GetAccessPoints();

      TreeNode t;
      trvHotspots.Nodes.Clear();
      foreach (var s in accessPoint)
      {
        // Three spaces after 100 and four otherwise, so names line up after two-digit strengths:
        // "100%   Home" and "85%    Home".
        if (s.SignalStrength == 100)
        {
          t = new TreeNode(s.SignalStrength + "%   " + s.Name);
        }
        else
        {
          t = new TreeNode(s.SignalStrength + "%    " + s.Name);
        }
        // Rechecks the operator's choice by name, because the scan may have changed its position
        // and its signal strength.
        if (selected == s.Name)
        {
          CheckNode(t, true);
          lblConnectionStatus.Text = wifi.connected_network();
        }
        trvHotspots.Nodes.Add(t);
      }
    }
    private void UpdateTreeViewCurrentConnection()
    {
      controller.WriteLogMessage("UpdateTreeViewCurrentConnection()");
      accessPoint = wifi.GetAccessPoints();

      TreeNode t;
      trvHotspots.Nodes.Clear();
      foreach (AccessPoint s in accessPoint)
      {
        if (s.SignalStrength == 100)
        {
          t = new TreeNode(s.SignalStrength + "%   " + s.Name);
        }
        else
        {
          t = new TreeNode(s.SignalStrength + "%    " + s.Name);
        }
        if (wifi.connected_network() == s.Name)
        {
          CheckNode(t, true);
        }
        trvHotspots.Nodes.Add(t);
      }
    }

    private void InitializeConnection()
    {
      controller.WriteLogMessage("InitializeConnection()");
      // Only an existing connection enables the Connect button here; otherwise it stays disabled
      // until a node is clicked.
      if (wifi.connected_network() != "")
      {
        btnConnect.Image = Properties.Resources.globeconnect4;
        btnConnect.Enabled = true;
        lblConnectionStatus.Text = wifi.connected_network();
      }
    }

    private void ConnectToWifiNetwork()
    {
      int i = -1;

      // If several nodes are checked, the last one's index is used.
      foreach (TreeNode n in trvHotspots.Nodes)
        if (n.Checked) i = n.Index;

      // No network is checked: there is nothing to connect to.
      if (i == -1)
        return;

      // Valid only because the nodes were built from accessPoint in the same order and no node was
      // added or removed since.
      selectedAP = accessPoint[i];

      // Create a request object
      authRequest = new AuthRequest(selectedAP);

      // The callback runs on the connection's thread; onCompleteConnection marshals itself to the
      // UI thread.
      StatusConnection = (s) => { onCompleteConnection(s); };

      // If a password is required set it, but only if the access point
      // i WPA protected, if not an exception will be thrown.
      if (authRequest.IsPasswordRequired)
      {
        frmKeyboard _frmKeyboard = new frmKeyboard();
        KeyboardSetup s = new KeyboardSetup();
        s.Type = KeyboardType.AlphaNumeric;
        s.AllowedCharacters = 20;
        s.Negative = false;
        s.Comment = "Wifi password";
        s.AllowRussian = true;
        _frmKeyboard.SetLayout(s);
        // Cancel connects to nothing, whatever was typed.
        if (_frmKeyboard.ShowDialog() != DialogResult.OK)
          return;
        string password = _frmKeyboard.Result.ToString();

        // An empty password connects to nothing and leaves the status label unchanged.
        if (!string.IsNullOrEmpty(password))
        {
          if (selectedAP.IsValidPassword(password))
          {
            authRequest.Password = password;

            // Start an asynchronous connect to the selected access point.
            selectedAP.ConnectAsync(authRequest, true, StatusConnection);
          }
          else
          {
            lblConnectionStatus.Text = "Password not allowed !";
          }
        }
      }
      else
      {
        // Update the user.
        lblConnectionStatus.Text = "Connecting";
        // Start an asynchronous connect to the selected access point.
        selectedAP.ConnectAsync(authRequest, true, StatusConnection);
      }
    }

    private static bool CheckForInternetConnection()
    {
      try
      {
        var ping = new Ping();
        var address = "google.com";
        var buffer = new byte[32];
        var timeout = 1000;
        var pingOptions = new PingOptions();
        var reply = ping.Send(address, timeout, buffer, pingOptions);

        return (reply.Status == IPStatus.Success);
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Set window positions and resizes all elements that are childs of the
    /// desktop form.
    /// </summary>
    private void SetLayouts()
    {
      controller.WriteLogMessage("Initializing window layout...");
      lblHeader.Font = Controller.StandardFont;

      // Check the screem resolution.
      var bounds = Screen.GetBounds(this);
      // Only widths of 800 or 1024 count as a terminal; any other screen gets a fixed 1030×794
      // window and is treated as 1024 wide.
      switch (bounds.Width)
      {
        case 800:
          controller.IsTerminal = true;
          controller.CurrentTerminalWidth = TerminalWidth.RES800;
          controller.WriteLogMessage("Detected 800x600 resolution");
          break;
        case 1024:
          controller.IsTerminal = true;
          controller.CurrentTerminalWidth = TerminalWidth.RES1024;
          controller.WriteLogMessage("Detected 1024x768 resolution");
          break;
        default:
          /// for test purposes the window is given a size of 1024 x 768
          controller.IsTerminal = false;
          Size = new Size(1030, 794);
          controller.CurrentTerminalWidth = TerminalWidth.RES1024;
          break;
      }

      controller.EnterFullScreen(this);

      // Move the keyboard panel according to the screen resolution.
      if (controller.CurrentTerminalWidth == TerminalWidth.RES1024)
      {
        controller.WriteLogMessage("Resizing window...");
        // The default case also sets RES1024, so the keyboard panel moves down on desktop screens
        // too.
        pnlKeyBoard.Location = new Point(pnlKeyBoard.Location.X, pnlKeyBoard.Location.Y + 220);
      }
    }

    /// <summary>
    /// Enables or disables the network list and the help button.
    /// </summary>
    private void EnableForm(bool enable)
    {
      trvHotspots.Enabled = enable;
      btnHelp.Enabled = enable;
    }

    private void UpdateNodes()
    {
      foreach (TreeNode n in trvHotspots.Nodes)
      {
        if (n.Checked)
        {
          var port = (Guid)n.Tag;
          foreach (TreeNode c in n.Nodes)
          {
            if (c.Checked)
            {
              port = (Guid)c.Tag;
            }
          }
        }
      }
    }

    private static int AmountOfDemoLeft()
    {
      int AmountOfDemos = 0;
      try
      {
        string path = MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.Applications);
        string completePath = Path.Combine(path, "info.mivatix");
        // A missing file is created holding "0", meaning no demo has been used yet and five
        // remain.
        if (!File.Exists(completePath))
        {
          FileStream myFile = File.Open(completePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
          StreamWriter sw = new StreamWriter(myFile);
          sw.Write("0");
          sw.Close();
          myFile.Close();
        }
        FileStream LoadFile = File.Open(
            completePath,
            FileMode.OpenOrCreate,
            FileAccess.ReadWrite);
        StreamReader streamreader = new StreamReader(LoadFile);

        // The file holds runs used: "2" gives 3 left. An empty file reads as 0, giving 5; on any
        // exception the method returns 0 and DemoTimesLeft keeps its previous value.
        AmountOfDemos = 5 - Convert.ToUInt16(streamreader.ReadLine());
        DemoTimesLeft = AmountOfDemos;
        streamreader.Close();
        LoadFile.Close();
      }
      catch (Exception exc)
      {
        Console.WriteLine(exc.Message);
      }
      return AmountOfDemos;
    }

    #endregion [Window Events]

    #region [Dispose]

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Releases the components container, which owns the tree view's image list.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion [Dispose]

    #region [Component Designer generated code]

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      pnlKeyBoard = new System.Windows.Forms.Panel();
      pnlTop = new System.Windows.Forms.Panel();
      lblNotAvailable = new System.Windows.Forms.Label();
      trvHotspots = new System.Windows.Forms.TreeView();
      imgListTreeView = new System.Windows.Forms.ImageList(components);
      pnlActions = new System.Windows.Forms.Panel();
      pctOnline = new System.Windows.Forms.PictureBox();
      pnlLogo = new System.Windows.Forms.Panel();
      pnlClose = new System.Windows.Forms.Panel();
      btnExit = new System.Windows.Forms.Button();
      btnDemo = new System.Windows.Forms.Button();
      lblOnline = new System.Windows.Forms.Label();
      lblMacAddressCaption = new System.Windows.Forms.Label();
      lblMacAddress = new System.Windows.Forms.Label();
      btnActivate = new System.Windows.Forms.Button();
      lblConnectionStatus = new System.Windows.Forms.Label();
      btnConnect = new System.Windows.Forms.Button();
      lblConnectedTo = new System.Windows.Forms.Label();
      lblVersion = new System.Windows.Forms.Label();
      btnHelp = new System.Windows.Forms.Button();
      btnRefresh = new System.Windows.Forms.Button();
      lblHeader = new System.Windows.Forms.Label();
      pnlTop.SuspendLayout();
      pnlActions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(pctOnline)).BeginInit();
      pnlClose.SuspendLayout();
      SuspendLayout();
      // 
      // pnlKeyBoard
      // 
      pnlKeyBoard.Location = new System.Drawing.Point(18, 36);
      pnlKeyBoard.Name = "pnlKeyBoard";
      pnlKeyBoard.Size = new System.Drawing.Size(200, 100);
      pnlKeyBoard.TabIndex = 48;
      // 
      // pnlTop
      // 
      pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
      pnlTop.BackColor = System.Drawing.Color.Transparent;
      pnlTop.Controls.Add(lblNotAvailable);
      pnlTop.Controls.Add(trvHotspots);
      pnlTop.Controls.Add(lblHeader);
      pnlTop.ForeColor = System.Drawing.SystemColors.ControlText;
      pnlTop.Location = new System.Drawing.Point(6, 0);
      pnlTop.Name = "pnlTop";
      pnlTop.Size = new System.Drawing.Size(533, 569);
      pnlTop.TabIndex = 44;
      // 
      // lblNotAvailable
      // 
      lblNotAvailable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
      lblNotAvailable.BackColor = System.Drawing.Color.White;
      lblNotAvailable.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblNotAvailable.Location = new System.Drawing.Point(9, 241);
      lblNotAvailable.Name = "lblNotAvailable";
      lblNotAvailable.Size = new System.Drawing.Size(510, 88);
      lblNotAvailable.TabIndex = 41;
      lblNotAvailable.Text = "Not available in this version...";
      lblNotAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // trvHotspots
      // 
      trvHotspots.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
      trvHotspots.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      trvHotspots.FullRowSelect = true;
      trvHotspots.HideSelection = false;
      trvHotspots.ImageIndex = 0;
      trvHotspots.ImageList = imgListTreeView;
      trvHotspots.Indent = 40;
      trvHotspots.ItemHeight = 40;
      trvHotspots.Location = new System.Drawing.Point(4, 26);
      trvHotspots.Name = "trvHotspots";
      trvHotspots.SelectedImageIndex = 0;
      trvHotspots.Size = new System.Drawing.Size(526, 540);
      trvHotspots.TabIndex = 40;
      trvHotspots.NodeMouseClick += trvHotspots_OnNodeMouseClick;
      // 
      // imgListTreeView
      // 
      imgListTreeView.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imgListTreeView.ImageStream");
      imgListTreeView.TransparentColor = System.Drawing.Color.Transparent;
      imgListTreeView.Images.SetKeyName(0, "treeviewUnCheck.png");
      imgListTreeView.Images.SetKeyName(1, "treeviewCheck.png");
      // 
      // pnlActions
      // 
      pnlActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Right)));
      pnlActions.BackColor = System.Drawing.Color.Transparent;
      pnlActions.Controls.Add(btnDemo);
      pnlActions.Controls.Add(lblOnline);
      pnlActions.Controls.Add(pctOnline);
      pnlActions.Controls.Add(lblMacAddressCaption);
      pnlActions.Controls.Add(lblMacAddress);
      pnlActions.Controls.Add(btnActivate);
      pnlActions.Controls.Add(lblConnectionStatus);
      pnlActions.Controls.Add(btnConnect);
      pnlActions.Controls.Add(lblConnectedTo);
      pnlActions.Controls.Add(lblVersion);
      pnlActions.Controls.Add(pnlLogo);
      pnlActions.Controls.Add(btnHelp);
      pnlActions.Controls.Add(btnRefresh);
      pnlActions.Location = new System.Drawing.Point(545, 0);
      pnlActions.Name = "pnlActions";
      pnlActions.Size = new System.Drawing.Size(236, 489);
      pnlActions.TabIndex = 46;
      // 
      // pctOnline
      // 
      pctOnline.BackgroundImage = (System.Drawing.Image)resources.GetObject("pctOnline.BackgroundImage");
      pctOnline.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      pctOnline.ErrorImage = null;
      pctOnline.InitialImage = null;
      pctOnline.Location = new System.Drawing.Point(12, 257);
      pctOnline.Name = "pctOnline";
      pctOnline.Size = new System.Drawing.Size(44, 44);
      pctOnline.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      pctOnline.TabIndex = 59;
      pctOnline.TabStop = false;
      // 
      // pnlLogo
      // 
      pnlLogo.BackColor = System.Drawing.Color.Transparent;
      pnlLogo.BackgroundImage = Properties.Resources.mivatix;
      pnlLogo.BackgroundImageLayout = ImageLayout.Zoom;
      pnlLogo.Location = new System.Drawing.Point(10, 3);
      pnlLogo.Name = "pnlLogo";
      pnlLogo.Size = new System.Drawing.Size(217, 67);
      pnlLogo.TabIndex = 48;
      // 
      // pnlClose
      // 
      pnlClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      pnlClose.BackColor = System.Drawing.Color.Transparent;
      pnlClose.Controls.Add(btnExit);
      pnlClose.Location = new System.Drawing.Point(545, 495);
      pnlClose.Name = "pnlClose";
      pnlClose.Size = new System.Drawing.Size(236, 74);
      pnlClose.TabIndex = 47;
      // 
      // btnExit
      // 
      btnExit.BackColor = System.Drawing.SystemColors.Control;
      btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnExit.Image = Properties.Resources.exit48;
      btnExit.Location = new System.Drawing.Point(7, 15);
      btnExit.Name = "btnExit";
      btnExit.Size = new System.Drawing.Size(220, 60);
      btnExit.TabIndex = 12;
      btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnExit.UseVisualStyleBackColor = true;
      btnExit.Click += btnExit_Click;
      // 
      // btnDemo
      // 
      btnDemo.BackColor = System.Drawing.SystemColors.Control;
      btnDemo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      btnDemo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnDemo.Location = new System.Drawing.Point(117, 420);
      btnDemo.Name = "btnDemo";
      btnDemo.Size = new System.Drawing.Size(110, 60);
      btnDemo.TabIndex = 61;
      btnDemo.Text = "Demo Activation Left: ";
      btnDemo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnDemo.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      btnDemo.UseMnemonic = false;
      btnDemo.UseVisualStyleBackColor = false;
      btnDemo.Click += btnDemo_Click;
      // 
      // lblOnline
      // 
      lblOnline.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblOnline.ForeColor = System.Drawing.Color.LightGray;
      lblOnline.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      lblOnline.Location = new System.Drawing.Point(62, 269);
      lblOnline.Name = "lblOnline";
      lblOnline.Size = new System.Drawing.Size(119, 21);
      lblOnline.TabIndex = 60;
      lblOnline.Text = "Online";
      lblOnline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblMacAddressCaption
      // 
      lblMacAddressCaption.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblMacAddressCaption.ForeColor = System.Drawing.Color.LightGray;
      lblMacAddressCaption.Location = new System.Drawing.Point(3, 331);
      lblMacAddressCaption.Name = "lblMacAddressCaption";
      lblMacAddressCaption.Size = new System.Drawing.Size(227, 21);
      lblMacAddressCaption.TabIndex = 58;
      lblMacAddressCaption.Text = "Mac Address:";
      lblMacAddressCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblMacAddress
      // 
      lblMacAddress.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblMacAddress.ForeColor = System.Drawing.Color.LightGray;
      lblMacAddress.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      lblMacAddress.Location = new System.Drawing.Point(3, 366);
      lblMacAddress.Name = "lblMacAddress";
      lblMacAddress.Size = new System.Drawing.Size(230, 21);
      lblMacAddress.TabIndex = 57;
      lblMacAddress.Text = "-";
      lblMacAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnActivate
      // 
      btnActivate.BackColor = System.Drawing.SystemColors.Control;
      btnActivate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      btnActivate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnActivate.Location = new System.Drawing.Point(3, 420);
      btnActivate.Name = "btnActivate";
      btnActivate.Size = new System.Drawing.Size(110, 60);
      btnActivate.TabIndex = 0;
      btnActivate.Text = "Activate Wifi Manager";
      btnActivate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnActivate.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
      btnActivate.UseMnemonic = false;
      btnActivate.UseVisualStyleBackColor = false;
      btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
      // 
      // lblConnectionStatus
      // 
      lblConnectionStatus.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblConnectionStatus.ForeColor = System.Drawing.Color.LightGray;
      lblConnectionStatus.Location = new System.Drawing.Point(6, 196);
      lblConnectionStatus.Name = "lblConnectionStatus";
      lblConnectionStatus.Size = new System.Drawing.Size(227, 21);
      lblConnectionStatus.TabIndex = 55;
      lblConnectionStatus.Text = "No Connection";
      lblConnectionStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnConnect
      // 
      btnConnect.BackColor = System.Drawing.SystemColors.Control;
      btnConnect.Enabled = false;
      btnConnect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnConnect.Image = Properties.Resources.globeconnect3;
      btnConnect.Location = new System.Drawing.Point(78, 92);
      btnConnect.Name = "btnConnect";
      btnConnect.Size = new System.Drawing.Size(60, 60);
      btnConnect.TabIndex = 50;
      btnConnect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnConnect.UseVisualStyleBackColor = true;
      btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
      // 
      // lblConnectedTo
      // 
      lblConnectedTo.Font = new System.Drawing.Font("Trebuchet MS", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblConnectedTo.ForeColor = System.Drawing.Color.LightGray;
      lblConnectedTo.Location = new System.Drawing.Point(6, 165);
      lblConnectedTo.Name = "lblConnectedTo";
      lblConnectedTo.Size = new System.Drawing.Size(221, 21);
      lblConnectedTo.TabIndex = 41;
      lblConnectedTo.Text = "Connected to:";
      lblConnectedTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblVersion
      // 
      lblVersion.BackColor = System.Drawing.Color.Transparent;
      lblVersion.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblVersion.ForeColor = System.Drawing.Color.White;
      lblVersion.Location = new System.Drawing.Point(184, 3);
      lblVersion.Name = "lblVersion";
      lblVersion.Size = new System.Drawing.Size(52, 20);
      lblVersion.TabIndex = 49;
      lblVersion.Text = "v1.0.0";
      lblVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // btnHelp
      // 
      btnHelp.BackColor = System.Drawing.SystemColors.Control;
      btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnHelp.Image = Properties.Resources.help;
      btnHelp.Location = new System.Drawing.Point(144, 92);
      btnHelp.Name = "btnHelp";
      btnHelp.Size = new System.Drawing.Size(60, 60);
      btnHelp.TabIndex = 13;
      btnHelp.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnHelp.UseVisualStyleBackColor = true;
      btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // btnRefresh
      // 
      btnRefresh.BackColor = System.Drawing.SystemColors.Control;
      btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
      btnRefresh.Image = Properties.Resources.refresh;
      btnRefresh.Location = new System.Drawing.Point(12, 92);
      btnRefresh.Name = "btnRefresh";
      btnRefresh.Size = new System.Drawing.Size(60, 60);
      btnRefresh.TabIndex = 8;
      btnRefresh.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      btnRefresh.UseVisualStyleBackColor = true;
      btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
      // 
      // lblHeader
      // 
      lblHeader.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      lblHeader.ForeColor = System.Drawing.Color.White;
      lblHeader.Location = new System.Drawing.Point(3, 3);
      lblHeader.Name = "lblHeader";
      lblHeader.Size = new System.Drawing.Size(425, 20);
      lblHeader.TabIndex = 15;
      lblHeader.Text = "Available Wifi networks:";
      // 
      // frmMain
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      BackColor = System.Drawing.SystemColors.ControlDarkDark;
      ClientSize = new System.Drawing.Size(785, 581);
      Controls.Add(pnlClose);
      Controls.Add(pnlActions);
      Controls.Add(pnlTop);
      Controls.Add(pnlKeyBoard);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
      MaximizeBox = false;
      Name = "frmMain";
      SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "Wifi Manager";
      FormClosed += frmMain_FormClosed;
      Load += frmMain_Load;
      Paint += frmMain_Paint;
      pnlTop.ResumeLayout(false);
      pnlActions.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(pctOnline)).EndInit();
      pnlClose.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion [Component Designer generated code]

  }
}
