using System.Collections.Generic;
using System.Xml;
using Mivatix.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class MachineSettingsTests
    {
        static MachineSettings RoundTrip(MachineSettings settings, List<SettingsErrorHandler.SettingsError> errors)
        {
            var doc = new XmlDocument();
            var element = settings.ToXmlElement(doc);
            var loaded = new MachineSettings();
            loaded.FromXmlElement(element, errors);
            return loaded;
        }

        [Fact]
        public void MachineSettingsWrittenAndReadBackAreEqual()
        {
            var settings = new MachineSettings();
            settings.AutoEnableTwin = true;
            settings.UseHeadingForSafeMode = false;
            settings.OfftrackErrorReference = 2;
            settings.Guidance.Aux = GuidanceType.SideShift;
            settings.Implement.Name = "Plough 5";

            var errors = new List<SettingsErrorHandler.SettingsError>();
            var loaded = RoundTrip(settings, errors);

            Assert.Empty(errors);
            Assert.True(loaded.AutoEnableTwin);
            Assert.False(loaded.UseHeadingForSafeMode);
            Assert.Equal(2, loaded.OfftrackErrorReference);
            Assert.Equal(GuidanceType.SideShift, loaded.Guidance.Aux);
            Assert.Equal("Plough 5", loaded.Implement.Name);
        }
    }
}
