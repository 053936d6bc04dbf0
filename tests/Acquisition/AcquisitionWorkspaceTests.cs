/*
 * Tests of AcquisitionWorkspace, each run against a workspace folder prepared by the TestWorkspace
 * helpers. They cover finding plug-ins in the database folder, saving the object pool when
 * channels or limits are added to a workspace that never loaded one, and reading and writing
 * channel values by name before and after hardware initialization. They also check that
 * configuration changes reach every registered handler. Every test opens the test workspace before
 * it builds an AcquisitionWorkspace.
 */
using System.Collections;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Tests.MalPool;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Acquisition
{
    /// <summary>
    /// Puts this class in the "ApplicationSettings" collection with the other acquisition test
    /// classes, so xUnit never runs them in parallel with each other.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class AcquisitionWorkspaceTests
    {
        [Fact]
        public void SetUpFindsThePlugInsOfTheDatabaseFolder()
        {
            string pool = TestWorkspace.OpenWithoutPlugIns();
            // Writes one plug-in description into the pool's "A" subfolder; the type id it returns
            // is what the discovered connection must report.
            string typeId = PlugInFiles.Write(pool + "A" + Path.DirectorySeparatorChar, "8DTA", "LOGGER01");

            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            // The MAL setup is initialized before Init, the same order ShippedPlugInTests uses in
            // its Start helper.
            workspace.InitMalSetup(true, true);
            workspace.Init(new UndoManager());

            // Single() fails the test if the folder yields no connection or more than one.
            MalConnection connection = workspace.MalSetup.ConnectionList.Cast<MalConnection>().Single();
            Assert.Equal(typeId, connection.MalDescription.TypeId);
            Assert.True(connection.Active);
        }

        [Fact]
        public void NoChannelsAddedBeforeThePoolWasLoadedStillSaveThePool()
        {
            TestWorkspace.Open();
            // The pool file is deleted first, so only the call under test can have written it; it
            // is deleted again afterwards so it is gone for later tests.
            string file = ApplicationSettings.GetApplicationDataDirectory("UserSettings") + "ObjectPool.xml";
            File.Delete(file);

            // A fresh workspace without Init, given an empty list, still has to write the pool
            // file.
            new AcquisitionWorkspace().AddChannelToChannelPool(new ArrayList());

            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        [Fact]
        public void NoLimitsAddedBeforeThePoolWasLoadedStillSaveThePool()
        {
            TestWorkspace.Open();
            string file = ApplicationSettings.GetApplicationDataDirectory("UserSettings") + "ObjectPool.xml";
            File.Delete(file);

            new AcquisitionWorkspace().AddLimitToLimitPool(new ArrayList());

            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        [Fact]
        public void ChannelValueIsSetAndReadByNameOnceTheHardwareIsInitialized()
        {
            TestWorkspace.Open();
            AcquisitionConfiguration saved = new AcquisitionConfiguration();
            saved.Initialize();
            // Two digits after the decimal point are why 12.5 later reads back as "12.50".
            ChannelVariableDouble setpoint = new ChannelVariableDouble(new IDServer()) { Name = "Setpoint", PhysicalUnit = "bar" };
            setpoint.DigitsAfterDecimalPoint = 2;
            saved.VariableConfiguration.AddChild(setpoint);
            string file = TestWorkspace.SaveConfiguration(saved);

            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            workspace.Init(new UndoManager());
            workspace.LoadAcquisitionConfiguration(file, false, false);
            File.Delete(file);
            // Before InitHardware the channel has no value, so it reads as NaN.
            Assert.True(double.IsNaN(workspace.GetNumericalChannelValue("Setpoint")));
            workspace.InitHardware(false);
            workspace.SetNumericalChannelValue("Setpoint", 12.5);
            // A name with no channel is expected not to throw, and that name still reads as NaN
            // below.
            workspace.SetNumericalChannelValue("Unknown", 1.0);

            Assert.Equal(12.5, workspace.GetNumericalChannelValue("Setpoint"));
            Assert.Equal("12.50", workspace.GetTextChannelValue("Setpoint"));
            // Passing true adds the physical unit, giving "12.50 bar".
            Assert.Equal("12.50 bar", workspace.AcquisitionConfiguration.GetChannelByIdAndName(-1, "Setpoint").GetActualValueAsString(true));
            Assert.True(double.IsNaN(workspace.GetNumericalChannelValue("Unknown")));
        }

        [Fact]
        public void EachRegisteredConfigurationHandlerIsCalledOnce()
        {
            TestWorkspace.Open();
            AcquisitionConfiguration saved = new AcquisitionConfiguration();
            saved.Initialize();
            string file = TestWorkspace.SaveConfiguration(saved);
            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            workspace.Init(new UndoManager());
            workspace.LoadAcquisitionConfiguration(file, false, false);
            File.Delete(file);
            int first = 0, second = 0;
            // Two handlers with separate counters: after one fired change, each must count exactly
            // 1, so a later registration neither replaces an earlier handler nor makes any handler
            // run twice.
            workspace.RegisterConfigurationChanged((sender, e) => first++);
            workspace.RegisterConfigurationChanged((sender, e) => second++);

            workspace.AcquisitionConfiguration.FireConfigurationChange(AcquisitionNodeGroups.Variable, ConfigurationActions.Modified);

            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }
    }
}
