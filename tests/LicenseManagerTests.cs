using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Mivatix.Lic;
using Xunit;

namespace Tests
{
    public class LicenseManagerTests
    {
        [Fact]
        public void HardwareIdHasThreeGroupsOfFour()
        {
            Assert.Matches(new Regex("^[0-9A-Za-z]{4}-[0-9A-Za-z]{4}-[0-9A-Za-z]{4}$"), new LicenseManager().GetHardwareId());
        }

        [Fact]
        public void MissingAndUnreadableLicencesAreRefused()
        {
            var manager = new LicenseManager { Active = true };

            var ex = Assert.Throws<Exception>(() => manager.LoadLicenseFile("/no/such/licence.lic", "ABCD1234"));
            Assert.Equal("Failed to load software license!", ex.Message);
            Assert.Equal("File does not exist", manager.LicenseFileError);
            Assert.Equal("Trial key is invalid", manager.TrialKeyError);
            Assert.False(manager.HasLicenseFile);

            string file = Path.GetTempFileName();
            try
            {
                Assert.Throws<Exception>(() => manager.LoadLicenseFile(file, "ABCD1234"));
                Assert.Equal("Unknown error: 1", manager.LicenseFileError);
                Assert.True(manager.HasLicenseFile);
                Assert.False(manager.Valid);
                Assert.False(manager.HasActivation(CategoryId.Modules, ModuleId.SectionControl));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void InactiveLicensingLoadsNothingAndGrantsEverything()
        {
            var manager = new LicenseManager { Active = false };
            manager.LoadLicenseFile("/no/such/licence.lic", "ABCD1234");
            Assert.Null(manager.LicenseFileError);
            Assert.True(manager.HasActivation(CategoryId.Modules, ModuleId.SectionControl));
        }

        [Fact]
        public void SyncSystemTimeRejectsOldTimesAndSetsTheClockOtherwise()
        {
            var manager = new LicenseManager();
            Assert.False(manager.SyncSystemTime(new DateTime(1999, 12, 31)));

            // date and hwclock are recording scripts here: this machine's clock is never changed.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string record = Path.Combine(folder, "record");
            foreach (string command in new[] { "date", "hwclock" })
            {
                string script = Path.Combine(folder, command);
                File.WriteAllText(script, "#!/bin/bash\necho \"" + command + " $*\" >> '" + record + "'\n");
                Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                var which = new Process { StartInfo = new ProcessStartInfo("/bin/bash", "-c \"command -v date\"") { UseShellExecute = false, RedirectStandardOutput = true } };
                which.Start();
                Assert.Equal(Path.Combine(folder, "date"), which.StandardOutput.ReadToEnd().Trim());
                which.WaitForExit();

                Assert.True(manager.SyncSystemTime(new DateTime(2031, 5, 6, 7, 8, 9)));
                for (int i = 0; i < 50 && (!File.Exists(record) || File.ReadAllLines(record).Length < 2); i++)
                    Thread.Sleep(100);
                string[] lines = File.ReadAllLines(record);
                Assert.Contains("date -s 2031-05-06 07:08:09", lines);
                Assert.Contains("hwclock -w", lines);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }
    }
}
