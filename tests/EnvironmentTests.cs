/*
 * Checks the path helpers of MivatixEnvironment, the round trips and labels of the unit converter,
 * and the instance range of HiResStopwatch. TemporaryHome redirects HOME and XDG_DATA_HOME for the
 * rest of the process, so the folder tests run against a fresh directory. These variables and
 * MachineSettingsFolder are process-wide, so the tests rely on the assembly-wide switch that turns
 * off parallel test runs.
 */
using System;
using System.IO;
using Mivatix.Common;
using Xunit;

namespace Tests
{
    public class EnvironmentTests
    {
        /// <summary>
        /// Points HOME at a new temporary folder: the real home is never written. Mono reads the
        /// user's application data folder from XDG_DATA_HOME, else from the HOME it started with.
        /// </summary>
        internal static string TemporaryHome()
        {
            // The GUID name gives each call its own folder, so files left by an earlier test
            // cannot collide with new ones.
            string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, ".local", "share"));
            return home;
        }

        [Fact]
        public void FoldersAndFilesLieUnderHome()
        {
            string home = TemporaryHome();

            // Besides returning the path, GetFolderPath is expected to create the Fields folder,
            // as the next assertion checks.
            Assert.Equal(Path.Combine(home, "MIVATIX", "Data", "Fields"), MivatixEnvironment.GetFolderPath(MivatixEnvironment.DataFolder.Fields));
            Assert.True(Directory.Exists(Path.Combine(home, "MIVATIX", "Data", "Fields")));
            Assert.Equal(Path.Combine(home, "MIVATIX", "Diagnostics", "GpsLog"), MivatixEnvironment.GetFolderPath(MivatixEnvironment.DiagnosticFolder.Gps));
            Assert.Equal(Path.Combine(home, "MIVATIX", "Settings", "Applications", "Loader"), MivatixEnvironment.GetFolderPath(MivatixEnvironment.SettingsFolder.Loader));
            Assert.Equal(Path.Combine(home, "MIVATIX", "Temp"), MivatixEnvironment.GetFolderPath(MivatixEnvironment.SpecialFolder.Temp));
            Assert.Equal(Path.Combine(home, "MIVATIX", "Settings", "system.xml"), MivatixEnvironment.GetPath(MivatixEnvironment.SpecialFiles.SystemSettings));

            // MachineSettingsFolder is static, so it is cleared before this check and again at the
            // end, leaving no folder set for other tests. With no folder set, GetPath cannot build
            // the machine settings path and throws.
            MivatixEnvironment.MachineSettingsFolder = null;
            Assert.Throws<ArgumentException>(() => MivatixEnvironment.GetPath(MivatixEnvironment.SpecialFiles.MachineSettings));
            MivatixEnvironment.MachineSettingsFolder = Path.Combine(home, "tractor");
            Assert.Equal(Path.Combine(home, "tractor", "settings.xml"), MivatixEnvironment.GetPath(MivatixEnvironment.SpecialFiles.MachineSettings));
            MivatixEnvironment.MachineSettingsFolder = null;
        }

        [Fact]
        public void FileNamesAreCleanedAndExtensionsLowered()
        {
            Assert.Equal("a_b", MivatixEnvironment.GetCleanFileName("a/b"));

            string folder = TemporaryHome();
            foreach (string name in new[] { "A.TXT", "b.kml", "NAME" })
                File.WriteAllText(Path.Combine(folder, name), name);

            // Only the extension is lowered: A.TXT becomes A.txt. b.kml is already lower case and
            // NAME has no extension, so both keep their names.
            MivatixEnvironment.ConvertToLowerCaseFileExtension(folder);

            string[] names = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
            // Ordinal order puts upper-case letters before lower-case ones, which is why b.kml
            // comes last.
            Array.Sort(names, StringComparer.Ordinal);
            Assert.Equal(new[] { "A.txt", "NAME", "b.kml" }, names);
        }

        [Fact]
        public void SerialPortsAreTheTerminalsOwn()
        {
            Assert.Contains("/dev/ttymxc0", MivatixEnvironment.GetSerialPortNames());
        }
    }

    public class UnitConverterTests
    {
        [Fact]
        public void ConvertThenInvertGivesTheValueBackWithItsLabel()
        {
            foreach (SpeedUnit unit in Enum.GetValues(typeof(SpeedUnit)))
            {
                // The last argument sets the decimals shown in the label. Invert must take the
                // shown number back to the original value within three decimal places, or whole
                // units for the area check.
                float shown = UnitConverter.Convert(2.5f, unit, out string label, 1);
                Assert.EndsWith(" " + UnitConverter.GetUoM(unit), label);
                Assert.Equal(2.5f, UnitConverter.Invert(shown, unit), 3);
            }
            foreach (LengthUnit unit in Enum.GetValues(typeof(LengthUnit)))
            {
                float shown = UnitConverter.Convert(1.5f, unit, out string label, 0);
                Assert.EndsWith(" " + UnitConverter.GetUoM(unit), label);
                Assert.Equal(1.5f, UnitConverter.Invert(shown, unit), 3);
            }
            foreach (AreaUnit unit in Enum.GetValues(typeof(AreaUnit)))
            {
                float shown = UnitConverter.Convert(25000f, unit, out string label, 2);
                Assert.EndsWith(" " + UnitConverter.GetUoM(unit), label);
                Assert.Equal(25000f, UnitConverter.Invert(shown, unit), 0);
            }
            foreach (PressureUnit unit in Enum.GetValues(typeof(PressureUnit)))
            {
                float shown = UnitConverter.Convert(2f, unit, out string label, 1);
                Assert.EndsWith(" " + UnitConverter.GetUoM(unit), label);
                Assert.Equal(2f, UnitConverter.Invert(shown, unit), 3);
            }
            UnitConverter.Convert(2.5f, SpeedUnit.KilometerPerHour, out string kmh, 1);
            // 2.5 times 3.6 gives 9.0. 2.5 / 0.0254 gives 98.425, which shows with one decimal as
            // 98.4 and inverts back to 2.5.
            Assert.Equal("9,0 km/h", kmh);
            UnitConverter.Convert(2.5f, SpeedUnit.InchPerSecond, out string ips, 1);
            Assert.Equal("98.4 in/s", ips);
            Assert.Equal(2.5f, UnitConverter.Invert(98.425f, SpeedUnit.InchPerSecond), 3);
            // 20 * 9 / 5 + 32 = 68.
            UnitConverter.Convert(20f, TemperatureUnit.Fahrenheit, out string fahrenheit, 0);
            Assert.Equal("68 " + UnitConverter.GetUoM(TemperatureUnit.Fahrenheit), fahrenheit);
        }
    }

    public class HiResStopwatchTests
    {
        [Fact]
        public void OnlyInstancesOneAndTwoExist()
        {
            var stopwatch = new HiResStopwatch();
            stopwatch.Start(1);
            stopwatch.Start(2);
            Assert.True(stopwatch.Stop(1) >= 0);
            // Instances 1 and 2 are valid; 0 and 3 lie just outside that range on either side and
            // must throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => stopwatch.Start(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => stopwatch.Stop(3));
        }
    }
}
