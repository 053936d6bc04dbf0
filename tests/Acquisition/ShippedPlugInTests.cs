using System;
using System.IO;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Acquisition
{
    /// <summary>
    /// The plug-ins that ship in the program's database folder (MAL), set up as the start sets
    /// them up; the Lite edition keeps one active, the one the user made active in the setup.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class ShippedPlugInTests
    {
        private static AcquisitionWorkspace Start()
        {
            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            workspace.InitMalSetup(true, true);
            workspace.Init(new UndoManager());
            return workspace;
        }

        [Fact]
        public void SerialSystemAddedFromItsShippedTemplateRunsThePlugInsComPortHooks()
        {
            string pool = TestWorkspace.OpenWithoutPlugIns();
            ProgramBuild.CopyTree(Path.Combine(ProgramBuild.Folder, "MAL"), pool);
            File.Delete(Settings.MalFileName);
            // The user makes Serial the active plug-in in place of the first one.
            MalSetup setup = Start().MalSetup;
            foreach (MalConnection connection in setup.ConnectionList)
                connection.Active = connection.Name == "Serial";
            setup.Save();
            AcquisitionWorkspace workspace = Start();
            AcquisitionConfiguration empty = new AcquisitionConfiguration();
            empty.Initialize();
            string file = TestWorkspace.SaveConfiguration(empty);
            workspace.LoadAcquisitionConfiguration(file, false, false);
            MalConfiguration serial = (MalConfiguration)workspace.AcquisitionConfiguration.HardwareConfiguration.MalConfigurationArray[0];

            serial.AddSystem("SerialSystem");
            MalNode second = (MalNode)serial.AddSystem("SerialSystem");

            Assert.Equal("Serial.SystemSerial", second.Extension.GetType().FullName);
            Assert.Equal(2, second.GetParameter("comPort"));
            Assert.Contains("[1|255]", Assert.Throws<ParameterValueInvalidException>(() => second.SetParameterValue("comPort", 300)).Message);
            Assert.Contains("COM Port 1 is used", Assert.Throws<ParameterValueInvalidException>(() => second.SetParameterValue("comPort", 1)).Message);
        }
    }
}
