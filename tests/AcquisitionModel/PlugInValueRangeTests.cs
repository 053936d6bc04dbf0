/*
 * Checks that a node of a joined plug-in refuses a value that breaks its limits, and that the
 * refusal reports the limit. Each test builds a plug-in description through PlugIn and joins it to
 * a new configuration. It then sets a value outside a range, a value list or a resolution and
 * reads the exception message. xUnit makes a new instance per test, so the constructor opens the
 * test workspace before each one. The shared collection keeps these tests from running in parallel
 * with other tests that use the application settings.
 */
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    /// <summary>A value outside the range of a plug-in parameter or property is refused with the range.</summary>
    [Collection("ApplicationSettings")]
    public class PlugInValueRangeTests
    {
        public PlugInValueRangeTests()
        {
            TestWorkspace.Open();
        }

        [Fact]
        public void ComPortOutOfRangeIsRefusedWithTheRange()
        {
            // comPort allows 1 to 255 and starts at 1, so 300 lies above the maximum.
            MalNode serial = new PlugIn().JoinSerialWithOneSystem(new MalParameterInt32 { Name = "comPort", InitValue = 1, MinValue = 1, MaxValue = 255 }, out _);

            string message = Assert.Throws<ParameterValueInvalidException>(() => serial.SetParameterValue("comPort", 300)).Message;

            Assert.Contains("[1|255]", message);
            // The refused value leaves the parameter at its InitValue of 1, so a failed set
            // changes nothing.
            Assert.Equal(1, serial.GetParameter("comPort"));
        }

        [Fact]
        public void ValueMissingFromTheListIsRefusedAsNotAvailable()
        {
            var mode = new MalParameterUInt8 { Name = "mode", InitValue = (byte)1 };
            mode.ValueList = new MalValueList();
            mode.ValueList.ChildList.Add(new MalValue((byte)1));
            MalNode serial = new PlugIn().JoinSerialWithOneSystem(mode, out _);

            // The value list holds only 1, so setting 2 is refused, and the whole message is the
            // not-available text with no range in it.
            Assert.Equal("}not available{", Assert.Throws<ParameterValueInvalidException>(() => serial.SetParameterValue("mode", 2)).Message);
        }

        [Fact]
        public void ValueOffTheResolutionIsRefusedWithTheResolution()
        {
            MalNode serial = new PlugIn().JoinSerialWithOneSystem(new MalParameterDouble { Name = "timeout", InitValue = 1, MinValue = 0, MaxValue = 10, Resolution = 0.25 }, out _);

            // 1.8 lies inside 0 to 10 but falls between the 0.25 steps 1.75 and 2.0, so it fails
            // on resolution rather than on range.
            string message = Assert.Throws<ParameterValueInvalidException>(() => serial.SetParameterValue("timeout", 1.8)).Message;

            Assert.Contains("[0.25]", message);
        }

        [Fact]
        public void SampleRateOutOfRangeIsRefusedWithTheRange()
        {
            PlugIn plugIn = new PlugIn();
            // Templates are indexed in the order of Add: the module is 0, the system holding child
            // 0 is 1, and the configuration holding child 1 is 2; Loaded takes these indices.
            MalTemplate module = plugIn.Add(MalClassType.MalModule, "ProcessModule", "ProcessModuleConfig");
            PlugIn.AddProperty(module, new MalPropertyDouble { Name = "SampleRate", MaxValue = 1000 });
            plugIn.Add(MalClassType.MalSystem, "StatusSystem", "CStatusSystemConfig", 0);
            plugIn.Add(MalClassType.MalConfiguration, "Main", "GeneralModuleConfig", 1);
            MalConfiguration configuration = plugIn.Join("Status.dll", "Status");
            MalNode system = configuration.AddSystem(plugIn.Loaded(configuration, 1));
            MalNode processModule = system.CreateSubSystem(plugIn.Loaded(system, 0), -1, false, true);

            // SampleRate has only a maximum of 1000, so 5000 is refused and only the closing
            // "1000]" of the range is matched.
            string message = Assert.Throws<ParameterValueInvalidException>(() => processModule.SampleRate = 5000).Message;

            Assert.Contains("1000]", message);
        }
    }
}
