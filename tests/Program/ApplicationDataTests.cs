/*
 * Round-trips a complete system export. A plug-in with packet, system and configuration classes is
 * set up in an empty pool, and the workspace is initialised step by step as the test shows. A
 * system with two subsystems and a variable Setpoint is added, and the system is exported to a
 * zip. After reloading the empty configuration the zip is imported again, and the test checks the
 * zip's two entries, the one system with its two children, and that Setpoint came back.
 */
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using Ionic.Zip;
using Xunit;

namespace CALVETIX.Tests.Program
{
    /// <summary>The program's application object in an acquisition workspace set up as the program's start does it.</summary>
    [Collection("ApplicationSettings")]
    public class ApplicationDataTests
    {
        [Fact]
        public void CompleteSystemExportIsImportedBackWithTheWorkspace()
        {
            string pool = TestWorkspace.OpenWithoutPlugIns();
            PlugIn plugIn = new PlugIn();
            plugIn.Add(MalClassType.MalPacket, "Channel", string.Empty);
            plugIn.Add(MalClassType.MalSystem, "Logger", string.Empty, 0);
            plugIn.Add(MalClassType.MalConfiguration, "Main", string.Empty, 1);
            plugIn.Join("Status.dll", "Status", pool + "Logger" + Path.DirectorySeparatorChar);
            AcquisitionConfiguration saved = new AcquisitionConfiguration();
            saved.Initialize();
            // Saves an empty, initialised configuration to a file whose path is loaded twice below
            // and deleted at the end.
            string empty = TestWorkspace.SaveConfiguration(saved);

            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            // The application object is created for this workspace and attached to it before the
            // plug-in setup and Init.
            workspace.ApplicationData = new ApplicationData(workspace);
            workspace.InitMalSetup(true, true);
            workspace.Init(new UndoManager());
            workspace.NewOnlineViewConfiguration();
            workspace.LoadAcquisitionConfiguration(empty, false, false);
            MalConfiguration configuration = (MalConfiguration)workspace.AcquisitionConfiguration.HardwareConfiguration.MalConfigurationArray[0];
            MalSystem system = (MalSystem)configuration.AddSystem(plugIn.Loaded(configuration, 1));
            // Two subsystems, so the imported system must show two children.
            system.CreateSubSystem(plugIn.Loaded(system, 0), -1, false, true);
            system.CreateSubSystem(plugIn.Loaded(system, 0), -1, false, true);
            // A variable outside the hardware tree, checked after the import to show the export
            // carries variables too.
            workspace.AcquisitionConfiguration.VariableConfiguration.AddChild(new ChannelVariableDouble(new IDServer()) { Name = "Setpoint" });
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".zip");

            system.ExportSystem(file, true, false);
            // Reloading the empty configuration drops the system and the variable, so what the
            // asserts find came through the import.
            workspace.LoadAcquisitionConfiguration(empty, false, false);
            workspace.AcquisitionConfiguration.HardwareConfiguration.ImportSystemFromIsf(file, true);

            using (ZipFile zip = ZipFile.Read(file))
                Assert.Equal(new[] { "IPEmotion.ibf", "IPEmotion.isf" }, zip.EntryFileNames.OrderBy(n => n));
            MalSystem imported = workspace.AcquisitionConfiguration.GetSystemList().Single();
            Assert.Equal(2, imported.ChildList.Count);
            Assert.NotNull(workspace.AcquisitionConfiguration.GetChannelByIdAndName(-1, "Setpoint"));
            // The files are deleted only once all assertions pass.
            File.Delete(file);
            File.Delete(empty);
        }
    }
}
