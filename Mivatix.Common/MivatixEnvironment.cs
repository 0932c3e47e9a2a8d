/*
 * Resolves where data, logs, settings and special files live on the running platform, and lists
 * removable drives and serial ports. Every path method starts from GetDriveRoot, which on first
 * use runs AutoDetectDataStructure to fix the static activeDrive and dataStructure once for the
 * process; later calls reuse them. dataStructure then chooses between two folder layouts: a newer
 * one built with Path.Combine under the drive root, and an older one built by concatenating
 * strings that end in backslashes. The folder getters create a missing folder before returning it,
 * except for the Startup and SystemRoot special folders, and GetPath only builds file paths. Mac
 * is recognised but rejected with ApplicationException wherever detection runs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;

namespace Mivatix.Common
{
  /// <summary>
  /// Helper class. Work with paths and directories in SpitFire 
  /// </summary>
  public static class MivatixEnvironment
  {
    public enum Platform
    {
      Windows,
      Linux,
      Mac
    }

    public enum SpecialFiles
    {
      Devices = 0,
      Register = 1,
      WorkData = 2,
      UserSettings = 3,
      SystemSettings = 4,
      MachineSettings = 5,
      License = 6,
      BaseStations = 7
    }

    public enum SpecialFolder
    {
      Startup = 0,
      SystemRoot = 1,
      Downloads = 2,
      Apps = 3,
      Temp = 4
    }
    
    public enum DataFolder
    {
      Root,
      Fields,
      Tasks,
      Vra,
      Overlap,
      Coverage,
      Grid,
      Boundary
    }

    public enum DiagnosticFolder
    {
      Can,
      Bin,
      Gps,
      Scm,
      Debug,
      Screenshots
    }

    public enum SettingsFolder
    {
      Root = 0,
      Loader = 1,
      BaseManager = 2,
      FieldManager = 3,
      UpdateManager = 4,
      MachineManager = 5,
      Machines = 6,
      LocalAppData = 7,
      CommonAppData = 8,
      Applications = 9
    }

    private enum DriveId
    {
      Unknown,
      C,
      D,
      Home
    }

    private enum DataStructureId
    {
      SBGuidance3,
      SBGuidance4
    }

    
    /// <summary>
    /// activeDrive also marks that detection is done: AutoDetectDataStructure does its work only
    /// while it is Unknown. dataStructure holds its default until that first pass sets it.
    /// </summary>
    private static DriveId activeDrive = DriveId.Unknown;
    private static DataStructureId dataStructure;
    
    

    /// <summary>
    /// Returns the data folder and creates it if missing. The newer layout uses
    /// root/MIVATIX/Data/&lt;name&gt;. The older layout sits under root\SBGuidance\, where Root
    /// and Fields share one folder and Vra and Grid share Shapefiles. Boundary throws in the older
    /// layout.
    /// </summary>
    public static string GetFolderPath(DataFolder folder)
    {
      string path = GetDriveRoot();

      if (dataStructure == DataStructureId.SBGuidance4)
      {
        path = Path.Combine(path, Path.Combine("MIVATIX", "Data"));
        switch (folder)
        {
          // Root stops at the Data folder itself, so it is also the parent of every other entry in
          // this branch.
          case DataFolder.Root: break;
          case DataFolder.Fields: path = Path.Combine(path, "Fields"); break;
          case DataFolder.Tasks: path = Path.Combine(path, "Tasks"); break;
          case DataFolder.Coverage: path = Path.Combine(path, "Coverage"); break;
          case DataFolder.Overlap: path = Path.Combine(path, "Overlap"); break;
          case DataFolder.Vra: path = Path.Combine(path, "Vra"); break;
          case DataFolder.Grid: path = Path.Combine(path, "Grid"); break;
          case DataFolder.Boundary: path = Path.Combine(path, "Boundary"); break;
          default: throw new ArgumentException("Invalid data folder");
        }
      }
      else
      {
        // The older layout relies on GetDriveRoot returning a root with a trailing backslash,
        // which the C and D cases do. Root and Fields share the resulting folder, and Tasks
        // appends TaskData\ after it.
        path += "SBGuidance\\";

        switch (folder)
        {
          case DataFolder.Root:
          case DataFolder.Fields: break;
          case DataFolder.Tasks: path += "TaskData\\"; break;
          case DataFolder.Overlap: path += "OverlapData\\"; break;
          case DataFolder.Coverage: path += "CoverageData\\"; break;
          case DataFolder.Vra:
          case DataFolder.Grid: path += "Shapefiles\\"; break;
          default: throw new ArgumentException("Invalid data folder");
        }
      }

      if (!Directory.Exists(path))
      {
        // CreateDirectory also creates any missing parent folders, so a first call on a fresh
        // system builds the whole chain.
        Directory.CreateDirectory(path);
      }

      return path;
    }

    public static string GetFolderPath(DiagnosticFolder folder)
    {
      string path = GetDriveRoot();

      if (dataStructure == DataStructureId.SBGuidance4)
      {
        // Only the newer layout adds a Diagnostics level. In the older layout the log folders sit
        // directly on the drive root: Can resolves to c:\CanLog, for example.
        path = Path.Combine(path, Path.Combine("MIVATIX", "Diagnostics"));
      }

      switch (folder)
      {
        case DiagnosticFolder.Can: path = Path.Combine(path, "CanLog"); break;
        case DiagnosticFolder.Bin: path = Path.Combine(path, "BinLog"); break;
        case DiagnosticFolder.Gps: path = Path.Combine(path, "GpsLog"); break;
        case DiagnosticFolder.Scm: path = Path.Combine(path, "ScmLog"); break;
        case DiagnosticFolder.Debug: path = Path.Combine(path, "Debug"); break;
        case DiagnosticFolder.Screenshots: path = Path.Combine(path, "Screenshots"); break;
        default: throw new ArgumentException("Invalid diagnostic folder");
      }

      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      return path;
    }

    /// <summary>
    /// In the older layout, Root and Machines have no folder and throw ArgumentException, and
    /// Applications is Program Files. LocalAppData and CommonAppData are the user's and the
    /// machine's application data folders in either layout.
    /// </summary>
    public static string GetFolderPath(SettingsFolder folder)
    {
      string path = GetDriveRoot();

      if (dataStructure == DataStructureId.SBGuidance4)
      {
        path = Path.Combine(path, Path.Combine("MIVATIX", "Settings"));

        switch (folder)
        {
          case SettingsFolder.Root: break;
          case SettingsFolder.Machines: path = Path.Combine(path, "Machines"); break;
          case SettingsFolder.Applications: path = Path.Combine(path, "Applications"); break;
          case SettingsFolder.LocalAppData: path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); break;
          case SettingsFolder.CommonAppData: path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); break;
          case SettingsFolder.BaseManager: path = Path.Combine(path, Path.Combine("Applications", "Base Manager")); break;
          case SettingsFolder.FieldManager: path = Path.Combine(path, Path.Combine("Applications", "Field Manager")); break;
          case SettingsFolder.Loader: path = Path.Combine(path, Path.Combine("Applications", "Loader")); break;
          case SettingsFolder.UpdateManager: path = Path.Combine(path, Path.Combine("Applications", "Update Manager")); break;
          case SettingsFolder.MachineManager: path = Path.Combine(path, Path.Combine("Applications", "Machine Manager")); break;
          default: throw new ArgumentException("Invalid application folder");
        }
      }
      else
      {
        // Older-layout application folders sit under Program Files on the detected drive, each
        // ending in a backslash. Applications returns Program Files itself.
        path += "Program Files\\";
        switch (folder)
        {
          case SettingsFolder.BaseManager: path += "SBGuidance Base Manager\\"; break;
          case SettingsFolder.FieldManager: path += "SBGuidance Perceel Manager\\"; break;
          case SettingsFolder.Loader: path += "SBGuidance Loader\\"; break;
          case SettingsFolder.UpdateManager: path += "SBGuidance Update Manager\\"; break;
          case SettingsFolder.MachineManager: path += "SBGuidance Machine Manager\\"; break;
          case SettingsFolder.Applications: break;
          case SettingsFolder.LocalAppData: path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); break;
          case SettingsFolder.CommonAppData: path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); break;
          default: throw new ArgumentException("Invalid application folder");
        }
      }

      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      return path;
    }

    public static string GetFolderPath(SpecialFolder folder)
    {
      string path = GetDriveRoot();

      switch (folder)
      {
        // Startup and SystemRoot return early, so neither folder is created here. Startup returns
        // MachineSettingsFolder exactly as the caller set it, which may be null.
        case SpecialFolder.Startup: return MachineSettingsFolder;
        case SpecialFolder.SystemRoot: return path;
        // Downloads and Temp use the newer-layout folder names whatever dataStructure is.
        case SpecialFolder.Downloads: path = Path.Combine(path, Path.Combine("MIVATIX", "Downloads")); break;
        case SpecialFolder.Temp: path = Path.Combine(path, Path.Combine("MIVATIX", "Temp")); break;
        case SpecialFolder.Apps:
          if (RunningPlatform == Platform.Windows)
          {
            // On Windows the Apps folder is fixed on drive C regardless of activeDrive. Program
            // Files (x86) is preferred when it exists, otherwise Program Files.
            path = "C:\\Program Files (x86)";
            if (!Directory.Exists(path))
            {
              path = "C:\\Program Files";
            }
          }
          else
          {
            path = Path.Combine(path, Path.Combine("MIVATIX", "Apps"));
          }
          break;
        default: throw new ArgumentException("Invalid special folder");
      }

      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      return path;
    }

    /// <summary>
    /// Returns the path to the specified file.
    /// </summary>
    /// <param name="file">The file for which to get the path.</param>
    /// <returns>The path of the specified file.</returns>
    /// <exception cref="ArgumentException">When the Machine Settings folder is not defined.</exception>
    public static string GetPath(SpecialFiles file)
    {
      if (file == SpecialFiles.MachineSettings && string.IsNullOrEmpty(MachineSettingsFolder))
      {
        throw new ArgumentException("Machine settings folder is not defined");
      }

      // Unlike the folder getters, nothing is created here. The first detection pass in the newer
      // layout does create the Data root and Settings\Machines, so the Settings and Data parents
      // of these files exist by then.
      string path = GetDriveRoot();

      if (dataStructure == DataStructureId.SBGuidance4)
      {
        path = Path.Combine(path, "MIVATIX");
        switch (file)
        {
          case SpecialFiles.Devices: return Path.Combine(path, Path.Combine("Settings", "devices.xml"));
          case SpecialFiles.Register: return Path.Combine(path, Path.Combine("Settings", "register.xml"));
          case SpecialFiles.WorkData: return Path.Combine(path, Path.Combine("Data", "workdata.xml"));
          case SpecialFiles.SystemSettings: return Path.Combine(path, Path.Combine("Settings", "system.xml"));
          case SpecialFiles.UserSettings: return Path.Combine(path, Path.Combine("Settings", "user.xml"));
          case SpecialFiles.License: return Path.Combine(path, Path.Combine("Settings", "license.slf"));
          case SpecialFiles.BaseStations: return Path.Combine(path, Path.Combine("Settings", "basestations.xml"));
          // MachineSettingsFolder is used as it is, not placed under the drive root.
          case SpecialFiles.MachineSettings: return Path.Combine(MachineSettingsFolder, "settings.xml");
          default: throw new ArgumentException("Invalid file");
        }
      }
      else
      {
        switch (file)
        {
          case SpecialFiles.Devices: return path + "SBGuidance\\devices.xml";
          case SpecialFiles.Register: return path + "SBGuidance\\register.xml";
          case SpecialFiles.WorkData: return path + "SBGuidance\\workdata.xml";
          case SpecialFiles.SystemSettings: return path + "SBGuidance\\system.xml";
          case SpecialFiles.UserSettings: return path + "SBGuidance\\user.xml";
          case SpecialFiles.License: return path + "SBGuidance\\license.slf";
          case SpecialFiles.BaseStations: return path + "SBGuidance\\basestations.xml";
          case SpecialFiles.MachineSettings: return MachineSettingsFolder + "\\settings.xml";
          default: throw new ArgumentException("Invalid file");
        }
      }
    }

    public static string[] GetRemovableDrives()
    {
      var result = new List<string>();

      if (RunningPlatform == Platform.Windows)
      {
        foreach (var driveInfo in DriveInfo.GetDrives())
        {
          if (driveInfo.DriveType != DriveType.Removable)
            continue;

          // The drive holding the data is skipped even when Windows reports it as removable. It is
          // matched by its letter appearing anywhere in the upper-cased drive name.
          if ((activeDrive == DriveId.C) && (driveInfo.Name.ToUpper().IndexOf("C:") != -1))
            continue;

          if ((activeDrive == DriveId.D) && (driveInfo.Name.ToUpper().IndexOf("D:") != -1))
            continue;

          // Drives with no ready media, such as an empty card reader, are left out.
          if (!driveInfo.IsReady)
            continue;

          result.Add(driveInfo.Name);
        }

        return result.ToArray();
      }
      else if (RunningPlatform == Platform.Linux)
      {
        // On Linux the per-user mount folder under /media is listed when it exists. Otherwise
        // every folder directly in /media is returned, except the internal card. Each entry is a
        // mount folder path, not a device name.
        var usbDrivesPath = Path.DirectorySeparatorChar + Path.Combine("media", Environment.GetEnvironmentVariable("USER"));

        if (!Directory.Exists(usbDrivesPath))
        {
          usbDrivesPath = Path.DirectorySeparatorChar + "media";
          result.AddRange(Directory.GetDirectories(usbDrivesPath));
          result.Remove("/media/mmcblk0p1"); // Remove internal eMMC card on IMX6 devices.
          return result.ToArray();
        }
        else
        {
          return Directory.GetDirectories(usbDrivesPath);
        }
      }
      else
      {
        throw new ApplicationException("Mac OS is not supported");
      }
    }

    /// <summary>
    /// Auto detect the writeable drive.
    /// </summary>
    /// <returns>
    /// The drive root path
    /// </returns>
    /// <exception cref="ApplicationException">On Mac, since it isn't supported.</exception>
    private static string GetDriveRoot()
    {
      // Detection runs at the start of every root lookup, but it does work only on the first call.
      AutoDetectDataStructure();

      switch (activeDrive)
      {
        // HOME carries no trailing separator, which is why the newer layout joins parts with
        // Path.Combine. The Windows roots end in a backslash, which the older layout's
        // concatenation needs.
        case DriveId.Home: return Environment.GetEnvironmentVariable("HOME");
        case DriveId.D: return "d:\\";
        case DriveId.C: return "c:\\";
      }

      return "c:\\";
    }

    /// <summary>
    /// Cleans the file name of unwanted characters.
    /// </summary>
    /// <param name="name">Name of the file to clean.</param>
    /// <returns>The cleaned filename.</returns>
    public static string GetCleanFileName(string name)
    {
      // Each character of the platform's invalid file-name and path sets is replaced with "_". For
      // example, "Field 1/2" becomes "Field 1_2". A character found in both sets simply gets a
      // second, harmless Replace pass.
      string invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
      foreach (char c in invalid)
      {
        name = name.Replace(c.ToString(), "_");
      }

      return name;
    }

    /// <summary>
    /// Get list of valid serial ports for current platform(OS).
    /// </summary>
    /// <returns>List of serial ports.</returns>
    public static string[] GetSerialPortNames()
    {
      if (RunningPlatform == Platform.Windows)
      {
        return SerialPort.GetPortNames();
      }
      else if (RunningPlatform == Platform.Linux)
      {
        // Linux gets a fixed list of six device paths, returned without checking that they exist.
        return new[]
        {
          "/dev/ttymxc0", "/dev/ttymxc2", "/dev/ttymxc4", // HMI8000
          "/dev/ttyS0", "/dev/ttyS1", "/dev/ttyS2" // HMI7000 HMI7500 
        };
      }
      else
      {
        throw new ApplicationException("Mac OS is not supported");
      }
    }

    public static Platform RunningPlatform
    {
      get
      {
        // Any PlatformID other than Unix and MacOSX, such as Win32NT, counts as Windows.
        switch (Environment.OSVersion.Platform)
        {
          case PlatformID.Unix:
            // Well, there are chances MacOSX is reported as Unix instead of MacOSX.
            // Instead of platform check, we'll do a feature checks (Mac specific root folders)
            if (Directory.Exists("/Applications") & Directory.Exists("/System") & Directory.Exists("/Users") & Directory.Exists("/Volumes"))
              return Platform.Mac;
            return Platform.Linux;

          case PlatformID.MacOSX:
            return Platform.Mac;
        }

        return Platform.Windows;
      }
    }

    public static Version SpitfireOSVersion
    {
      get
      {
        // Windows, or a missing version file, gives 0.0.0. Otherwise the file text goes to the
        // Version constructor, which throws on text it cannot parse.
        Version result = new Version(0, 0, 0);
        if (RunningPlatform != Platform.Windows)
        {
          string osVersionFilePath = "/etc/raven/version";
          if (File.Exists(osVersionFilePath))
            result = new Version(File.ReadAllText(osVersionFilePath));
        }

        return result;
      }
    }

    /// <summary>
    /// The folder path which contains the machine settings file.
    /// </summary>
    public static string MachineSettingsFolder { private get; set; }
    public static string ProfileName { get; set; }

    private static void AutoDetectDataStructure()
    {
      if (activeDrive == DriveId.Unknown)
      {
        if (RunningPlatform == Platform.Linux)
        {
          // activeDrive is set before the GetFolderPath calls below. Those calls reach
          // GetDriveRoot and re-enter this method, and with the marker already set the re-entry
          // returns at once instead of recursing. The calls also create the Data root and
          // Settings\Machines folders.
          activeDrive = DriveId.Home;
          dataStructure = DataStructureId.SBGuidance4;
          GetFolderPath(DataFolder.Root);
          GetFolderPath(SettingsFolder.Machines);
        }
        else if (RunningPlatform == Platform.Mac)
        {
          throw new ApplicationException("Mac OS is not supported");
        }
        else
        {
          try
          {
            // The Windows branch queries disk drives through System.Management and looks only at
            // the physical drive whose Index is 0.
            var driveObject = new ManagementClass("Win32_Diskdrive");

            // first iterate over all physical drives
            foreach (ManagementObject diskDrive in driveObject.GetInstances())
            {
              if ((uint)diskDrive["Index"] == 0)
              {
                var partitionObject = diskDrive.GetRelated("Win32_DiskPartition");
                // With more than one partition, its logical disks are searched for D:, compared
                // case-insensitively. With a single partition, C is assumed. A partition mapped to
                // several logical disks throws InvalidOperationException, which the catch below
                // absorbs.
                if (partitionObject.Count > 1)
                {
                  // found a first physical drive with several partitions, check if there's a D disk
                  foreach (ManagementObject partition in partitionObject)
                  {
                    var diskObject = partition.GetRelated("Win32_LogicalDisk");
                    if (diskObject.Count > 1)
                      throw new InvalidOperationException(); // Not foreseen

                    foreach (ManagementObject disk in diskObject)
                    {
                      if (string.Compare((string)disk["Name"], "d:", true) == 0)
                      {
                        activeDrive = DriveId.D;
                        break;
                      }
                    }

                    if (activeDrive == DriveId.D) // No need to check others
                      break;
                  }
                }
                else
                {
                  // found a first physical drive with 1 partition, assume it is the C drive
                  activeDrive = DriveId.C;
                }
              }

              // The loop stops once a drive is decided. Physical drives other than index 0 never
              // set activeDrive.
              if (activeDrive != DriveId.Unknown)
                break;
            }
          }
          catch (Exception ex)
          {
            // Any failure of the query, including the throw above, is only printed. The finally
            // block then falls back to C, so for example two partitions without a D: end up on C.
            Console.WriteLine(ex.Message);
          }
          finally
          {
            if (activeDrive == DriveId.Unknown)
            {
              activeDrive = DriveId.C;
            }
          }

          // An old-layout folder on C: overrides detection: drive C and the older layout are used
          // even if D: was found. Otherwise the newer layout is used on the detected drive, and
          // its Data root and Settings\Machines folders are created, with the same harmless
          // re-entry as on Linux.
          if (Directory.Exists("C:\\SBGuidance"))
          {
            activeDrive = DriveId.C;
            dataStructure = DataStructureId.SBGuidance3;
          }
          else
          {
            dataStructure = DataStructureId.SBGuidance4;
            GetFolderPath(DataFolder.Root);
            GetFolderPath(SettingsFolder.Machines);
          }
        }
      }
    }


    /// <summary>
    /// Renames files directly in the given folder so that their extensions are lower case;
    /// "map.SHP" becomes "map.shp", for example. Subfolders are not visited, and files with no
    /// extension or an already lower-case one are left alone. If a different file already has the
    /// new name, File.Move throws IOException and the remaining files are not renamed.
    /// </summary>
    public static void ConvertToLowerCaseFileExtension(string path)
    {
      var directory = new DirectoryInfo(path);
      FileInfo[] files = directory.GetFiles("*.*");

      foreach (var file in files)
      {
        var newFileName = Path.ChangeExtension(file.FullName, Path.GetExtension(file.FullName).ToLower());
        if (file.Extension.Length > 0 && !newFileName.Equals(file.FullName))
        {
          File.Move(file.FullName, newFileName);
        }
      }
    }
  }
}
