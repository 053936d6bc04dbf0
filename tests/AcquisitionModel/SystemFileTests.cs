/*
 * Exports a serial system to an .isf file twice, changing its comPort in between, then imports the
 * file into the hardware configuration. The checks are that the value of the later export is the
 * one read back and that the import adds a second system to the configuration.
 */
using System;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    /// <summary>A system is exported to a system file and imported from it into the hardware configuration.</summary>
    [Collection("ApplicationSettings")]
    public class SystemFileTests
    {
        public SystemFileTests()
        {
            TestWorkspace.Open();
        }

        [Fact]
        public void SystemExportedTwiceToOneFileIsImportedBack()
        {
            PlugIn plugIn = new PlugIn();
            // The range 1 to 255 makes 7 a valid value for the change below.
            MalSystem system = (MalSystem)plugIn.JoinSerialWithOneSystem(new MalParameterInt32 { Name = "comPort", InitValue = 1, MinValue = 1, MaxValue = 255 }, out MalConfiguration configuration);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".isf");
            system.ExportSystem(file, false, false);
            system.SetParameterValue("comPort", 7);

            // The second export goes to the same file, and the import must see its value of 7, not
            // the first export's 1.
            system.ExportSystem(file, false, false);
            MalSystem imported = plugIn.Configuration.HardwareConfiguration.ImportSystemFromIsf(file, false);
            File.Delete(file);

            Assert.Equal(7, imported.GetParameter("comPort"));
            // The configuration now holds the original system and the imported one.
            Assert.Equal(2, configuration.ChildList.Count);
        }
    }
}
