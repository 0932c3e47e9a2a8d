/*
 * Builds and hands out the program's folder and file paths under one root folder on the system
 * disk. It picks drive C: or D: by asking WMI which logical drives sit on the first physical disk.
 * The lazily created singleton's constructor first detects the drive, then fills the V2 path table
 * from it. When the root folder is missing and the running executable's name starts with
 * SBGUIDANCE, it also creates the V2 folders and copies data from the fixed C:\SBGuidance layout
 * and the per-machine folders into them. All tables are static and shared, and callers read them
 * through GetPath and choose the machine settings file with SetMachineName.
 */
using System;
using System.IO;
using System.Management;

namespace Mivatix.Common
{
  public sealed class PathManager
  {
    #region Member
    /// <summary>
    /// Folder name placed directly under the active drive root; every V2 path starts with it.
    /// </summary>
    private const String ROOT_PATH = "MIVATIX";
    /// <summary>
    /// Per-machine V1 folders sit at the drive root as this prefix followed by the machine name,
    /// and CopyV1DataToV2 strips the prefix to recover that name.
    /// </summary>
    private const String V1_MACHINE_PATH_PREFIX = "SBGuidance";
    
    /// <summary>
    /// Values are indexes into pathsV1, so their order must match the array literal in
    /// FillPathData.
    /// </summary>
    private enum PathIdsV1
    {
      Sbguidance,
      SbguidanceDevicesFile,
      SbguidanceRegisterFile,
      SbguidanceSystemFile,
      SbguidanceUserFile,
      SbguidanceWorkDataFile,
      SbguidanceLicenseFile,
      SbguidanceTaskData,
      SbguidanceOverlapData,
      SbguidanceShapeFiles,
      CanLog,
      BinLog,
      GpsLog,
    }
    
    /// <summary>
    /// Values are indexes into pathsV2 (28 slots, sized by MaxDisks). Entries before MaxPaths are
    /// the folders and files that CreateNewFolderStructure walks, and the two disk roots sit
    /// between MaxPaths and MaxDisks.
    /// </summary>
    public enum PathIdsV2
    {
      Root,
      RootData,
        RootDataWorkDataFile,
        RootDataFields,
        RootDataTasks,
        RootDataVra,
        RootDataOverlap,
        RootDataOverlapFile,
      RootDiagnostics,
        RootDiagnosticsCanLog,
        RootDiagnosticsBinLog,
        RootDiagnosticsGpsLog,
        RootDiagnosticsErrorLogFile,
        RootDiagnosticsCanLogFile,
        RootDiagnosticsTraceFile,
      RootSettings,
        RootSettingsMachines,
          RootSettingsMachinesFile,
          RootSettingsMachinesGpsSimFile,
        RootSettingsApplications,
        RootSettingsDevicesFile,
        RootSettingsRegisterFile,
        RootSettingsSystemFile,
        RootSettingsUserFile,
        RootSettingsLicenseFile,
        
      /// <summary>
      /// Marker only: its slot (25) is never filled, and GetPath returns an empty string for it.
      /// </summary>
      MaxPaths,
      
      UsbDiskRoot,
      ActiveDiskRoot,
      
      MaxDisks,
    }

    /// <summary>
    /// Values index driveNames, so DriveC maps to "C:", DriveD to "D:" and DriveInvalid (3) to
    /// "INVALID"; FillPathData and IsCFPartition depend on this numeric order.
    /// </summary>
    public enum DriveIds
    {
      DriveC,
      DriveD,
      DriveMaxDrives,
      DriveInvalid = DriveMaxDrives + 1,
    }

    /// <summary>
    /// Volatile, so a thread reading it outside the lock in Instance sees a fully constructed
    /// object.
    /// </summary>
    private static volatile PathManager instance;
    private static readonly object lockObject = new Object();
    
    private static String[] pathsV1;
    private static String[] pathsV2;
    /// <summary>
    /// Reset to DriveInvalid by the constructor; UpdateActiveDrive does its work only while the
    /// value is invalid, and FillPathData does nothing while it is.
    /// </summary>
    private static DriveIds activeDrive;
    private static String[] driveNames;
    /// <summary>
    /// Pairs each V1 file or folder with its V2 destination for CopyV1DataToV2.
    /// </summary>
    private static PathV1ToV2Entry[] linkV1ToV2Paths;
    
    /// <summary>
    /// Null until SetMachineName is first called.
    /// </summary>
    private static String activeMachineName;
    #endregion
    
    #region constructor/destructor
    /// <summary>
    /// FillPathData also runs in UpdateActiveDrive's finally block, so the second call rebuilds the
    /// same tables. CheckAndUpdateFolderStructure needs them filled first. If drive detection
    /// throws, the exception leaves the constructor, instance stays null, and the next Instance
    /// access tries again.
    /// </summary>
    PathManager()
    {
      activeDrive = DriveIds.DriveInvalid;
      driveNames = new String[] { "C:", "D:", "MAX", "INVALID" };
      
      UpdateActiveDrive();
      FillPathData();
      CheckAndUpdateFolderStructure();
    }
    #endregion
    
    #region properties
    /// <summary>
    /// Double-checked locking: the lock is taken only while no instance exists yet, and the inner
    /// check stops two racing threads from both constructing one.
    /// </summary>
    public static PathManager Instance 
    {      
      get
      {
        if (instance == null) 
        {
          lock (lockObject) 
          {
            if (instance == null) 
            {
              instance = new PathManager();
            }
          }
        }
        return instance;
      }      
    }
    #endregion
    
    #region setup paths
    /// <summary>
    /// One row of the V1-to-V2 migration table, holding enum indexes rather than path strings.
    /// </summary>
    private struct PathV1ToV2Entry
    {
      public PathIdsV1 pathV1;
      public PathIdsV2 pathV2;
    }

    /// <summary>
    /// Every V2 path is built by appending to an already-set parent entry, so the assignment order
    /// below matters.
    /// </summary>
    private static void FillPathData()
    {
      if ((int)activeDrive >= (int)DriveIds.DriveInvalid)
      {
        return;
      }
      
      // V1 paths always point at C:, whichever drive is active.
      pathsV1 = new String[]
      {
        @"C:\SBGuidance\",
        @"C:\SBGuidance\Devices.xml",
        @"C:\SBGuidance\Register.xml",
        @"C:\SBGuidance\System.xml",
        @"C:\SBGuidance\User.xml",
        @"C:\SBGuidance\WorkData.xml",
        @"C:\SBGuidance\License.slf",
        @"C:\SBGuidance\TaskData\",
        @"C:\SBGuidance\OverlapData\",
        @"C:\SBGuidance\ShapeFiles\",
        @"C:\Canlog\",
        @"C:\BinLog\",
        @"C:\GpsLog\",
      };

      pathsV2 = new String[(int)PathIdsV2.MaxDisks];
      
      // With DriveD active this gives "D:\MIVATIX\", and every other V2 path is built from it.
      pathsV2[(int)PathIdsV2.Root] = driveNames[(int)activeDrive] + @"\" + ROOT_PATH + @"\";
      pathsV2[(int)PathIdsV2.RootData] = pathsV2[(int)PathIdsV2.Root] + @"Data" + @"\";
      pathsV2[(int)PathIdsV2.RootDataWorkDataFile] = pathsV2[(int)PathIdsV2.RootData] + @"WorkData.xml";
      pathsV2[(int)PathIdsV2.RootDataFields] = pathsV2[(int)PathIdsV2.RootData] + @"Fields" + @"\";
      pathsV2[(int)PathIdsV2.RootDataTasks] = pathsV2[(int)PathIdsV2.RootData] + @"Tasks" + @"\";
      pathsV2[(int)PathIdsV2.RootDataVra] = pathsV2[(int)PathIdsV2.RootData] + @"Vra" + @"\";
      pathsV2[(int)PathIdsV2.RootDataOverlap] = pathsV2[(int)PathIdsV2.RootData] + @"Overlap" + @"\";
      pathsV2[(int)PathIdsV2.RootDataOverlapFile] = pathsV2[(int)PathIdsV2.RootDataOverlap] + @"overlap.xml";
      pathsV2[(int)PathIdsV2.RootDiagnostics] = pathsV2[(int)PathIdsV2.Root] + @"Diagnostics" + @"\";
      pathsV2[(int)PathIdsV2.RootDiagnosticsCanLog] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"CanLog" + @"\"; 
      pathsV2[(int)PathIdsV2.RootDiagnosticsBinLog] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"BinLog" + @"\";
      pathsV2[(int)PathIdsV2.RootDiagnosticsGpsLog] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"GpsLog" + @"\";
      pathsV2[(int)PathIdsV2.RootDiagnosticsErrorLogFile] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"error.log";
      pathsV2[(int)PathIdsV2.RootDiagnosticsTraceFile] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"trace.txt";
      pathsV2[(int)PathIdsV2.RootDiagnosticsCanLogFile] = pathsV2[(int)PathIdsV2.RootDiagnostics] + @"can.log";
      pathsV2[(int)PathIdsV2.RootSettings] = pathsV2[(int)PathIdsV2.Root] + @"Settings" + @"\";
      pathsV2[(int)PathIdsV2.RootSettingsMachines] = pathsV2[(int)PathIdsV2.RootSettings] + @"Machines" + @"\";
      // Stays empty until SetMachineName; IsMachineNameSet and CreateNewFolderStructure both test
      // for the empty string.
      pathsV2[(int)PathIdsV2.RootSettingsMachinesFile] = String.Empty;
      pathsV2[(int)PathIdsV2.RootSettingsMachinesGpsSimFile] = pathsV2[(int)PathIdsV2.RootSettingsMachines] + @"gpssim.csv";
      pathsV2[(int)PathIdsV2.RootSettingsApplications] = pathsV2[(int)PathIdsV2.RootSettings] + @"Applications" + @"\";
      pathsV2[(int)PathIdsV2.RootSettingsDevicesFile] = pathsV2[(int)PathIdsV2.RootSettings] + @"Devices.xml";
      pathsV2[(int)PathIdsV2.RootSettingsRegisterFile] = pathsV2[(int)PathIdsV2.RootSettings] + @"Register.xml";
      pathsV2[(int)PathIdsV2.RootSettingsSystemFile] = pathsV2[(int)PathIdsV2.RootSettings] + @"System.xml";
      pathsV2[(int)PathIdsV2.RootSettingsUserFile] = pathsV2[(int)PathIdsV2.RootSettings] + @"User.xml";
      pathsV2[(int)PathIdsV2.RootSettingsLicenseFile] = pathsV2[(int)PathIdsV2.RootSettings] + @"License.slf";
      // With DriveC active this gives "D:\", and with DriveD active it gives "E:\".
      pathsV2[(int)PathIdsV2.UsbDiskRoot] = (activeDrive == DriveIds.DriveC) ? @"D:\" : @"E:\";
      pathsV2[(int)PathIdsV2.ActiveDiskRoot] = driveNames[(int)activeDrive] + @"\";

      // The V1 root folder itself is not listed; its .kml files, year task subfolders and machine
      // folders are copied separately in CopyV1DataToV2.
      linkV1ToV2Paths = new PathV1ToV2Entry[]
      {
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceTaskData, pathV2 = PathIdsV2.RootDataTasks},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceOverlapData, pathV2 = PathIdsV2.RootDataOverlap},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceShapeFiles, pathV2 = PathIdsV2.RootDataVra},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.CanLog, pathV2 = PathIdsV2.RootDiagnosticsCanLog},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.BinLog, pathV2 = PathIdsV2.RootDiagnosticsBinLog},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.GpsLog, pathV2 = PathIdsV2.RootDiagnosticsGpsLog},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceDevicesFile, pathV2 = PathIdsV2.RootSettingsDevicesFile},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceRegisterFile, pathV2 = PathIdsV2.RootSettingsRegisterFile},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceSystemFile, pathV2 = PathIdsV2.RootSettingsSystemFile},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceUserFile, pathV2 = PathIdsV2.RootSettingsUserFile},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceWorkDataFile, pathV2 = PathIdsV2.RootDataWorkDataFile},
        new PathV1ToV2Entry(){pathV1 = PathIdsV1.SbguidanceLicenseFile, pathV2 = PathIdsV2.RootSettingsLicenseFile},
      };
    }
    
    /// <summary>
    /// Sets activeDrive to DriveD only when physical disk 0 holds both C: and D:, and to DriveC in
    /// every other case that doesn't throw.
    /// </summary>
    private static void UpdateActiveDrive()
    {
      if (activeDrive != DriveIds.DriveInvalid)
      {
        return;
      }
      
      try
      {
        activeDrive = DriveIds.DriveInvalid;
        ManagementClass mgmtObj = new ManagementClass("Win32_Diskdrive");
        
        foreach (ManagementObject deviceObj in mgmtObj.GetInstances())
        {
          // Only the physical disk with WMI index 0 is examined.
          if ((uint)deviceObj["Index"] != 0)
          {
            continue;
          }
          
          ManagementObjectCollection partitionObjs = deviceObj.GetRelated("Win32_DiskPartition");
          // A disk with fewer than two partitions is skipped; if no disk passes, the method ends
          // with DriveC after the loop.
          if (partitionObjs.Count < 2)
          {
            continue;
          }

          bool[] driveExisting = new bool[2];
          for (int driveId = 0; driveId < 2; driveId++)
          {
            driveExisting[driveId] = false;
          }
          
          foreach (ManagementObject partition in partitionObjs)
          {
            ManagementObjectCollection drives = partition.GetRelated("Win32_LogicalDisk");
            // A partition carrying more than one logical disk throws. The finally block still
            // runs, but FillPathData returns early because activeDrive is still invalid.
            if (drives.Count > 1)
            {
              throw new InvalidOperationException();
            }

            foreach (ManagementObject drive in drives)
            {
              for (int driveId = 0; driveId < 2; driveId++)
              {
                // Case-insensitive match of the logical disk name against "C:" and "D:" only.
                if (String.Compare((String)drive["Name"], driveNames[driveId], true) == 0)
                {
                  driveExisting[driveId] = true;
                }
              }
            }
          }
          
          // For example, if disk 0 holds C: and E:, then D: is missing and the result is DriveC;
          // if it holds C: and D:, the loop passes and the result is DriveD.
          for (int driveId = 0; driveId < 2; driveId++)
          {
            if (driveExisting[driveId] == false)
            {             
              activeDrive = DriveIds.DriveC;
              return;
            }
          }
          
          activeDrive = DriveIds.DriveD;
          return;
        }
        
        activeDrive = DriveIds.DriveC;
      }
      finally
      {
        // Refreshes the path tables whether detection returned normally or threw.
        FillPathData();
      }
    }
    #endregion    
    
    #region handle older folder structure 
    /// <summary>
    /// Migration runs at most once per missing root folder, and only for an executable whose name
    /// starts with SBGUIDANCE.
    /// </summary>
    private static void CheckAndUpdateFolderStructure()
    {
      if (IsFolderStructureV2())
      {
        return;
      }
      
      String[] cmdLineArgs = Environment.GetCommandLineArgs();
      // For example, "C:\App\SBGuidance.exe" becomes "SBGUIDANCE", and IndexOf returns 0; any name
      // that starts with that text also matches.
      String invokingExeFileName = Path.GetFileNameWithoutExtension(cmdLineArgs[0].ToUpper());
      
      if ((cmdLineArgs.Length > 0) && (invokingExeFileName.IndexOf("SBGUIDANCE") == 0))
      {
        CreateNewFolderStructure();
        CopyV1DataToV2();
      }
    }
    
    private static bool IsFolderStructureV2()
    {
      // Only the root folder's existence is checked, not its contents.
      return Directory.Exists(pathsV2[(int)PathIdsV2.Root]);
    }
    
    /// <summary>
    /// Directory.CreateDirectory also creates missing parents. The loop stops before MaxPaths, so
    /// the null slot and the disk roots are never visited.
    /// </summary>
    private static void CreateNewFolderStructure()
    {
      for (int i = 0; i < (int)PathIdsV2.MaxPaths; i++)
      {
        // Entries with an extension are file paths, and the machine file stays empty until
        // SetMachineName, so no folder is created for them.
        if (pathsV2[i].Length == 0 || Path.HasExtension(pathsV2[i]))
        {
          continue;
        }
        
        if (!Directory.Exists(pathsV2[i]))
        {
          Directory.CreateDirectory(pathsV2[i]);
        }
      }
    }

    /// <summary>
    /// Every copy passes overwrite false, so File.Copy throws IOException if the destination file
    /// exists, and that exception propagates out of the constructor.
    /// </summary>
    private static void CopyV1DataToV2()
    {
      if (!Directory.Exists(pathsV1[(int)PathIdsV1.Sbguidance]))
      {
        return;
      }
      
      for (int i = 0; i < linkV1ToV2Paths.Length; i++)
      {
        // An entry with an extension is treated as a single file; any other entry is treated as a
        // folder.
        if (Path.HasExtension(pathsV1[(int)linkV1ToV2Paths[i].pathV1]))
        {
          if (File.Exists(pathsV1[(int)linkV1ToV2Paths[i].pathV1]))
          {
            File.Copy(pathsV1[(int)linkV1ToV2Paths[i].pathV1], pathsV2[(int)linkV1ToV2Paths[i].pathV2], false);
          }
        }
        else
        {
          if (Directory.Exists(pathsV1[(int)linkV1ToV2Paths[i].pathV1]))
          {
            // Only top-level files are copied; task year subfolders are handled further down.
            String[] files = Directory.GetFiles(pathsV1[(int)linkV1ToV2Paths[i].pathV1]);
            foreach (String file in files)
            {
              String nameAndExtension = Path.GetFileName(file);
              String destinationFileName = Path.Combine(pathsV2[(int)linkV1ToV2Paths[i].pathV2], nameAndExtension);
              
              File.Copy(file, destinationFileName, false);
            }
          }
        }
      }
      
      // Field .kml files in the V1 root go into the V2 Fields folder.
      String[] fieldKmlFiles = Directory.GetFiles(pathsV1[(int)PathIdsV1.Sbguidance], "*.kml");
      foreach (String file in fieldKmlFiles)
      {
        String nameAndExtension = Path.GetFileName(file);
        String destinationFileName = Path.Combine(pathsV2[(int)PathIdsV2.RootDataFields], nameAndExtension);
          
        File.Copy(file, destinationFileName, false);
      }
      
      String[] taskDirectories = Directory.Exists(pathsV1[(int)PathIdsV1.SbguidanceTaskData]) ?
                                 Directory.GetDirectories(pathsV1[(int)PathIdsV1.SbguidanceTaskData]) : new String[0];
      foreach (String directory in taskDirectories)
      {
        Uri baseUri = new Uri(pathsV1[(int)PathIdsV1.SbguidanceTaskData]);
        Uri directoryUri = new Uri(directory);
        // For example, base "C:\SBGuidance\TaskData\" and directory "C:\SBGuidance\TaskData\abcd"
        // give "abcd". Unlike the machine branch, the result is not unescaped.
        String directoryName = baseUri.MakeRelativeUri(directoryUri).OriginalString;
        
        // Only subfolders whose name is as long as the current year's digits (four characters) are
        // copied.
        if (directoryName.Length != DateTime.Now.Year.ToString().Length)
        {
          continue;
        }
        
        String destinationDirectory = pathsV2[(int)PathIdsV2.RootDataTasks] + directoryName + @"\";
        if (!Directory.Exists(destinationDirectory))
        {
          Directory.CreateDirectory(destinationDirectory);
        }
        
        String[] files = Directory.GetFiles(directory);
        foreach (String file in files)
        {
          String nameAndExtension = Path.GetFileName(file);
          String destinationFileName = Path.Combine(destinationDirectory, nameAndExtension);
          
          File.Copy(file, destinationFileName, false);
        }
      }

      // Searches the active drive root; with C: active, "C:\SBGuidance" itself also matches the
      // pattern.
      String[] machineDirectories = Directory.GetDirectories(driveNames[(int)activeDrive] + @"\", V1_MACHINE_PATH_PREFIX + "*");
      foreach (String directory in machineDirectories)
      {
        Uri baseUri = new Uri(driveNames[(int)activeDrive] + @"\");
        Uri directoryUri = new Uri(directory);
        // Uri escapes characters such as spaces, so "SBGuidance My Tractor" comes back as
        // "SBGuidance%20My%20Tractor"; unescaping restores the folder name.
        String directoryName = Uri.UnescapeDataString(baseUri.MakeRelativeUri(directoryUri).OriginalString);
        
        // "SBGuidanceTractor" becomes "Tractor", and a bare "SBGuidance" becomes empty and is
        // skipped.
        directoryName = directoryName.Remove(0, V1_MACHINE_PATH_PREFIX.Length);
        if (directoryName.Length == 0)
        {
          continue;
        }
        
        String destinationDirectory = pathsV2[(int)PathIdsV2.RootSettingsMachines] + directoryName + @"\";
        if (!Directory.Exists(destinationDirectory))
        {
          Directory.CreateDirectory(destinationDirectory);
        }
        
        // Only settings.xml is copied from each machine folder.
        String sourceFileName = directory + @"\settings.xml";
        String destinationFileName = Path.Combine(destinationDirectory, "settings.xml");
        
        if (File.Exists(sourceFileName))
        {
          File.Copy(sourceFileName, destinationFileName, false);
        }
      }
    }
    #endregion
    
    #region path manipulation
    /// <summary>
    /// Points the machine file slot at settings.xml inside Machines\&lt;machineName&gt;, creates
    /// that folder if needed and records the name. Afterwards IsMachineNameSet returns true and
    /// GetPath returns the file path.
    /// </summary>
    public void SetMachineName(String machineName)
    {
      String machinePath = pathsV2[(int)PathIdsV2.RootSettingsMachines] + machineName + @"\";
      pathsV2[(int)PathIdsV2.RootSettingsMachinesFile] = machinePath + @"\settings.xml";

      if (!Directory.Exists(machinePath))
      {
        Directory.CreateDirectory(machinePath);
      }

      activeMachineName = machineName;
    }

    /// <summary>
    /// Returns an empty string for the MaxPaths marker and for values at or above MaxDisks;
    /// RootSettingsMachinesFile is also empty until SetMachineName.
    /// </summary>
    public String GetPath(PathIdsV2 pathId)
    {
      return ((pathId == PathIdsV2.MaxPaths) || ((int)pathId >= (int)PathIdsV2.MaxDisks)) ? 
              String.Empty : pathsV2[(int)pathId];
    }

    /// <summary>
    /// Checks drive names from index 0 up to activeDrive: with DriveC active only "C:" counts, and
    /// with DriveD active both "C:" and "D:" count.
    /// </summary>
    public Boolean IsCFPartition(String path)
    {
      for (int driveId = 0; driveId <= (int)activeDrive; driveId++)
      {
        // Substring match anywhere in the uppercased path, so "d:\logs" becomes "D:\LOGS" and
        // matches "D:".
        if (path.ToUpper().IndexOf(driveNames[driveId]) != -1)
        {
          return true;
        }
      }
      
      return false;
    }
    
    /// <summary>
    /// Lists the immediate subfolder names of the Machines folder. DirectoryInfo.GetDirectories
    /// throws DirectoryNotFoundException if that folder doesn't exist.
    /// </summary>
    public String[] GetMachineNames()
    {
      DirectoryInfo directoryInfo = new DirectoryInfo(pathsV2[(int)PathIdsV2.RootSettingsMachines]);
      DirectoryInfo[] machineDirectories = directoryInfo.GetDirectories();
      String[] machineNames = new String[machineDirectories.Length];

      for (int indexDir = 0; indexDir < machineDirectories.Length; indexDir++)
      {
        machineNames[indexDir] = machineDirectories[indexDir].Name;
      }

      return machineNames;
    }

    /// <summary>
    /// True once SetMachineName has replaced the empty machine file path.
    /// </summary>
    public Boolean IsMachineNameSet()
    {
      return pathsV2[(int)PathIdsV2.RootSettingsMachinesFile] != String.Empty;
    }

    /// <summary>
    /// Returns null before the first SetMachineName call.
    /// </summary>
    public String GetActiveMachineName()
    {
      return activeMachineName;
    }
    #endregion
  }
}
