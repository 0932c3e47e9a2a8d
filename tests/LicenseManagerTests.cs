/*
 * Checks LicenseManager: the hardware ID format, the refusal of missing and unreadable licence
 * files, granting everything when licensing is off, and how SyncSystemTime sets the clock. The
 * clock test puts recording scripts named date and hwclock first on PATH and changes TZ. It
 * restores both variables afterwards because they are process-wide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Mivatix.Lic;
using Xunit;

namespace Tests
{
    public class LicenseManagerTests
    {
        [Fact]
        public void HardwareIdHasThreeGroupsOfFour()
        {
            // Three groups of four letters or digits joined by hyphens, for example
            // AB12-CD34-EF56.
            Assert.Matches(new Regex("^[0-9A-Za-z]{4}-[0-9A-Za-z]{4}-[0-9A-Za-z]{4}$"), new LicenseManager().GetHardwareId());
        }

        [Fact]
        public void MissingAndUnreadableLicencesAreRefused()
        {
            var manager = new LicenseManager { Active = true };

            // A missing file throws a plain Exception and still fills in both error texts; the
            // trial key given here is rejected as well.
            var ex = Assert.Throws<Exception>(() => manager.LoadLicenseFile("/no/such/licence.lic", "ABCD1234"));
            Assert.Equal("Failed to load software license!", ex.Message);
            Assert.Equal("File does not exist", manager.LicenseFileError);
            Assert.Equal("Trial key is invalid", manager.TrialKeyError);
            Assert.False(manager.HasLicenseFile);

            string file = Path.GetTempFileName();
            try
            {
                // An empty temporary file exists but cannot be read as a licence, so
                // HasLicenseFile turns true while Valid and the SectionControl activation stay
                // false.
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
            // With Active false, no exception is thrown for the missing file and no file error is
            // recorded.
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
            // date records the time it would set, in seconds since 1970, read in a zone two hours
            // east of UTC.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string record = Path.Combine(folder, "record");
            foreach (string command in new[] { "date", "hwclock" })
            {
                string script = Path.Combine(folder, command);
                // For date, the bash substitution replaces a leading -s in each argument with -d,
                // so the real /bin/date only parses the requested time instead of setting the
                // clock. hwclock just records its arguments.
                string line = command == "date" ? "date $(/bin/date \"${@/#-s/-d}\" +%s)" : command + " $*";
                File.WriteAllText(script, "#!/bin/bash\necho \"" + line + "\" >> '" + record + "'\n");
                Process.Start("chmod", "+x '" + script + "'").WaitForExit();
            }
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            string zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "XYZ-2");
            try
            {
                // Confirms that the script really shadows the system date before the manager is
                // called.
                var which = new Process { StartInfo = new ProcessStartInfo("/bin/bash", "-c \"command -v date\"") { UseShellExecute = false, RedirectStandardOutput = true } };
                which.Start();
                Assert.Equal(Path.Combine(folder, "date"), which.StandardOutput.ReadToEnd().Trim());
                which.WaitForExit();

                var utc = new DateTime(2031, 5, 6, 7, 8, 9, DateTimeKind.Utc);
                Assert.True(manager.SyncSystemTime(utc));
                // The expected seconds come from the UTC instant, so the record matches only if
                // the time handed to date denotes that same instant in the shifted zone.
                string seconds = ((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString();
                // date must run before hwclock -w, which copies the system time to the hardware
                // clock.
                Assert.Equal(new[] { "date " + seconds, "hwclock -w" }, File.ReadAllLines(record));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("TZ", zone);
                Directory.Delete(folder, true);
            }
        }
    }
}
