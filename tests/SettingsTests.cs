/*
 * Round-trips machine, system and user settings through XML. Checks that bad values become errors
 * while reading goes on, and that an inactive registration loads as inactive. The assembly
 * attribute turns off parallel runs for every test class in this assembly, because other tests
 * change process-wide environment variables and static folder settings.
 */
using System.Collections.Generic;
using System.Xml;
using Mivatix.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SettingsTests
    {
        [Fact]
        public void MachineSettingsWrittenAndReadBackAreEqual()
        {
            var settings = new MachineSettings();
            settings.AutoEnableTwin = true;
            settings.UseHeadingForSafeMode = false;
            settings.OfftrackErrorReference = 2;
            settings.Guidance.Aux = GuidanceType.SideShift;
            settings.Implement.Name = "Plough 5";
            settings.Nmea2.Interval = 0.25f;
            settings.Registration.Var1 = VariableInputField.GpsSpeed;
            var doc = new XmlDocument();
            XmlElement machine = settings.ToXmlElement(doc);
            // The comments added to the machine and registration elements check that the readers
            // skip non-element nodes. machine["registration"] returns the first child element of
            // that name.
            machine.PrependChild(doc.CreateComment("profile"));
            machine["registration"].PrependChild(doc.CreateComment("fields"));

            var errors = new List<SettingsErrorHandler.SettingsError>();
            var loaded = new MachineSettings();
            loaded.FromXmlElement(machine, errors);

            Assert.Empty(errors);
            Assert.True(loaded.AutoEnableTwin);
            Assert.False(loaded.UseHeadingForSafeMode);
            Assert.Equal(2, loaded.OfftrackErrorReference);
            Assert.Equal(GuidanceType.SideShift, loaded.Guidance.Aux);
            Assert.Equal("Plough 5", loaded.Implement.Name);
            Assert.Equal(0.25f, loaded.Nmea2.Interval);
            Assert.Equal(VariableInputField.GpsSpeed, loaded.Registration.Var1);
        }

        [Fact]
        public void SystemAndUserSettingsWrittenAndReadBackAreEqual()
        {
            var system = new SystemSettings { TerminalName = "T-42", BinLogInterval = 17, Beeper = false };
            var user = new UserSettings { Name = "Anna", ElevationMask = 12, Theme = InterfaceTheme.Raven, Nightview = true };
            var errors = new List<SettingsErrorHandler.SettingsError>();

            var loadedSystem = new SystemSettings();
            // Each settings object is written to a fresh document and read straight back into a
            // new instance with default values, and both reads share one error list.
            loadedSystem.FromXmlElement(system.ToXmlElement(new XmlDocument()), errors);
            var loadedUser = new UserSettings();
            loadedUser.FromXmlElement(user.ToXmlElement(new XmlDocument()), errors);

            Assert.Empty(errors);
            Assert.Equal("T-42", loadedSystem.TerminalName);
            Assert.Equal(17, loadedSystem.BinLogInterval);
            Assert.False(loadedSystem.Beeper);
            Assert.Equal("Anna", loadedUser.Name);
            Assert.Equal(12, loadedUser.ElevationMask);
            Assert.Equal(InterfaceTheme.Raven, loadedUser.Theme);
            Assert.True(loadedUser.Nightview);
        }

        [Fact]
        public void BadValuesBecomeErrorsAndKeepTheDefault()
        {
            var doc = new XmlDocument();
            // The text twelve is not an integer and 99 is expected to fail as a theme. The name
            // element comes after both, so the test also shows that reading goes on after an
            // error.
            doc.LoadXml("<user><elevation_mask>twelve</elevation_mask><theme>99</theme><name>Bo</name></user>");
            var user = new UserSettings();
            int mask = user.ElevationMask;
            InterfaceTheme theme = user.Theme;
            var errors = new List<SettingsErrorHandler.SettingsError>();

            user.FromXmlElement(doc.DocumentElement, errors);

            // Errors arrive in document order, each tagged with its element name, and the message
            // names the settings class.
            Assert.Equal(new[] { "elevation_mask", "theme" }, errors.ConvertAll(e => e.Element));
            Assert.Contains("in UserSettings", errors[0].Exception.Message);
            // The failed elements leave the values the constructor set.
            Assert.Equal(mask, user.ElevationMask);
            Assert.Equal(theme, user.Theme);
            Assert.Equal("Bo", user.Name);
        }

        [Fact]
        public void InactiveRegistrationLoadsInactive()
        {
            var doc = new XmlDocument();
            // The saved element carries active="False" and no children. The new instance starts
            // active, so only reading the attribute can turn it off.
            var saved = new RegistrationSettings { IsActive = false };
            var loaded = new RegistrationSettings();

            loaded.FromXmlElement(saved.ToXmlElement(doc), new List<SettingsErrorHandler.SettingsError>());

            Assert.False(loaded.IsActive);
        }
    }
}
