/*
 * Tests device plug-in extensions running under their acquisition model nodes. Each test builds a
 * small plug-in with PlugIn, joins it to a new configuration and drives the resulting nodes. The
 * tests cover attaching a configuration extension and running detection, the COM port a new serial
 * system takes, passing a module's sample rate down to its channel, and refusing a command outside
 * the mode it allows.
 */
using System.Threading;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    /// <summary>
    /// The device plug-in extensions (030, 040, 041) run under their host, the node of the
    /// acquisition model, which creates them from the plug-in's templates and calls them.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class PlugInExtensionTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the workspace is opened before every one.
        /// </summary>
        public PlugInExtensionTests()
        {
            TestWorkspace.Open();
        }

        [Fact]
        public void OptrisConfigurationIsAttachedAndPassesTheDetection()
        {
            PlugIn plugIn = new PlugIn();
            plugIn.Add(MalClassType.MalConfiguration, "Main", "OptrisConfiguration");
            // The extension class named in the template is looked up in this assembly and
            // namespace, giving the full name checked below.
            MalConfiguration configuration = plugIn.Join("de.evsator.ipe.optris.dll", "de.evsator.ipe.optris");

            // Detection runs in two steps, Pre before Post. Post gets an event that is never
            // signalled and reports whether detection was cancelled.
            plugIn.Configuration.PreDetectHardware();
            bool cancelled = plugIn.Configuration.PostDetectHardware(new ManualResetEvent(false));

            Assert.Equal("de.evsator.ipe.optris.OptrisConfiguration", configuration.Extension.GetType().FullName);
            // The extension points back to the very node it was attached to.
            Assert.Same(configuration, configuration.Extension.MalNode);
            Assert.False(cancelled);
        }

        [Fact]
        public void NewSerialSystemTakesTheLowestFreeComPort()
        {
            PlugIn plugIn = new PlugIn();
            MalTemplate system = plugIn.Add(MalClassType.MalSystem, "SerialSystem", "SystemSerial");
            PlugIn.AddParameter(system, new MalParameterInt32 { Name = "comPort", InitValue = 1 });
            PlugIn.AddParameter(system, new MalParameterString { Name = "ExtensionLibrary" });
            plugIn.Add(MalClassType.MalConfiguration, "Main", "ConfigurationSerial", 0);
            MalConfiguration configuration = plugIn.Join("Serial.dll", "Serial");

            // Both systems come from the same loaded template, so the second differs only because
            // port 1 is already taken.
            MalNode first = configuration.AddSystem(plugIn.Loaded(configuration, 0));
            MalNode second = configuration.AddSystem(plugIn.Loaded(configuration, 0));

            Assert.Equal(1, first.GetParameter("comPort"));
            Assert.Equal(2, second.GetParameter("comPort"));
        }

        [Fact]
        public void ProcessModuleSampleRatePassesToItsChannels()
        {
            PlugIn plugIn = new PlugIn();
            // Indices for the children below: 0 is the channel, 1 the module over it, 2 the system
            // over the module, and 3 the configuration over the system.
            MalTemplate channel = plugIn.Add(MalClassType.MalPacket, "CpuLoadProcess", string.Empty);
            MalTemplate module = plugIn.Add(MalClassType.MalModule, "ProcessModule", "ProcessModuleConfig", 0);
            PlugIn.AddProperty(channel, new MalPropertyDouble { Name = "SampleRate", MaxValue = 1000 });
            // Only the module's property names a change notification. That handler is what is
            // expected to pass the rate to the channel.
            PlugIn.AddProperty(module, new MalPropertyDouble { Name = "SampleRate", MaxValue = 1000, Notification = "SampleRateChanged" });
            plugIn.Add(MalClassType.MalSystem, "StatusSystem", "CStatusSystemConfig", 1);
            plugIn.Add(MalClassType.MalConfiguration, "Main", "GeneralModuleConfig", 2);
            MalConfiguration configuration = plugIn.Join("Status.dll", "Status");
            // The node tree is built top down, each level from the child template loaded under its
            // parent, with -1 as the position argument.
            MalNode system = configuration.AddSystem(plugIn.Loaded(configuration, 2));
            MalNode processModule = system.CreateSubSystem(plugIn.Loaded(system, 1), -1, false, true);
            MalNode cpuLoad = processModule.CreateSubSystem(plugIn.Loaded(processModule, 0), -1, false, true);
            // The channel starts at a different rate, so reading 50 afterwards shows the module's
            // value was passed on.
            cpuLoad.SampleRate = 10;

            processModule.SampleRate = 50;

            Assert.Equal(50.0, cpuLoad.SampleRate);
        }

        /// <summary>
        /// A device command reaches the kernel, which answers without a device; a command that the
        /// plug-in allows only during acquisition is refused in the configuration.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DeviceCommandRunsOnlyInTheModeItIsAllowedIn(bool inConfiguration)
        {
            PlugIn plugIn = new PlugIn();
            MalTemplate system = plugIn.Add(MalClassType.MalSystem, "Logger", string.Empty);
            MalCommandList commands = new MalCommandList();
            // Acquisition is always allowed. Whether the command may run in configuration mode is
            // what the theory varies.
            commands.AddChild(new MalCommand { Name = "Reset", Code = 7, Configuration = inConfiguration, Acquisition = true });
            system.AddChild(commands);
            plugIn.Add(MalClassType.MalConfiguration, "Main", string.Empty, 0);
            MalConfiguration configuration = plugIn.Join("Status.dll", "Status");
            MalNode logger = configuration.AddSystem(plugIn.Loaded(configuration, 0));

            // When the command is allowed here the call must simply return. Otherwise it must
            // throw RuntimeException.
            if (inConfiguration)
                logger.ExecuteCommand("Reset", 0, new byte[0]);
            else
                Assert.Throws<RuntimeException>(() => logger.ExecuteCommand("Reset", 0, new byte[0]));
        }
    }
}
