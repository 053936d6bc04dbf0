/*
 * Tests how nodes of an acquisition configuration take values from their place in the tree.
 * BuildHardwareTree makes the chain configuration, system, CAN connector, message and signal. The
 * tests then check sample rate, scaling, undo, measure points, reference values, cross references
 * and CAN FD lengths on that chain. Some tests build single nodes on their own instead: an XCP DAQ
 * list, a CAN FD connector with a protocol, and an auto-administration service. Tests that work
 * with units first call UnitConverter.Init with a path in the temp folder.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class ConfigurationTreeTests
    {
        /// <summary>A configuration with one device: system, CAN connector, message and signal.</summary>
        internal static SignalCanDb BuildHardwareTree(AcquisitionConfiguration configuration, IDServer ids)
        {
            configuration.Initialize();
            MalConfiguration malConfiguration = new MalConfiguration(ids);
            MalSystem system = new MalSystem(ids) { Name = "Logger" };
            MalConnectorCan connector = new MalConnectorCan(ids) { Name = "CAN1" };
            MessageCanDb message = new MessageCanDb(ids) { Name = "Engine" };
            SignalCanDb signal = new SignalCanDb(ids) { Name = "Speed" };
            configuration.HardwareConfiguration.AddChild(malConfiguration);
            malConfiguration.AddChild(system);
            system.AddChild(connector);
            connector.AddChild(message);
            message.AddChild(signal);
            // The sample rate is set on the system only; the signal reads it through its
            // ancestors, so SamplingRate is 100 in the first test.
            system.SetOrAddValue(MalNode.PARAMETER_SAMPLE_RATE, 100.0);
            signal.DataType = DataType.U_INT16;
            signal.SensorMin = 0;
            signal.SensorMax = 65535;
            // Sensor range 0 to 65535 mapped onto -100 to 555.35 gives a factor of (555.35 + 100)
            // / 65535 = 0.01 and an offset of -100; raw 0 is therefore -100.
            signal.SetPhysicalRange(-100, 555.35);
            return signal;
        }

        [Fact]
        public void SignalTakesSampleRateAndScalingFromTheTree()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb signal = BuildHardwareTree(configuration, new IDServer());
            // After SetVariable the configuration finds the signal by its ID, as the next asserts
            // check.
            configuration.SetVariable(signal);

            Assert.Equal(100.0, signal.SamplingRate);
            Assert.Same(signal, configuration.GetChannelById(signal.ID));
            Assert.Equal(0.01, signal.ScalingFactor, 9);
            Assert.Equal(-100.0, signal.PhysicalValueFromByteArray(BitConverter.GetBytes((ushort)0)), 9);
            // Output -90 is raw (-90 + 100) / 0.01 = 1000 = 0x03E8, written as the bytes E8 03
            // with the low byte first.
            Assert.Equal(new byte[] { 0xE8, 0x03 }, signal.GetOutputValueFromString("-90"));
        }

        [Fact]
        public void ChangeOfDisplayRangeIsUndone()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb signal = BuildHardwareTree(configuration, new IDServer());
            // The undo manager is attached after the tree is built; Undo then reverts the last
            // change, 20, back to 10.
            configuration.SetWorkspaceData(null, new UndoManager());
            signal.DisplayMin = 10;
            signal.DisplayMin = 20;

            configuration.UndoManager.Undo();

            Assert.Equal(10.0, signal.DisplayMin);
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("")]
        public void OutputValueThatIsNoNumberIsRefused(string text)
        {
            SignalCanDb signal = BuildHardwareTree(new AcquisitionConfiguration(), new IDServer());

            // Neither a word nor an empty string parses as a number, so both must raise the
            // refusal instead of returning bytes.
            Assert.Throws<ParameterValueInvalidException>(() => signal.GetOutputValueFromString(text));
        }

        [Fact]
        public void XcpDaqListTakesItsCpuLoadFactors()
        {
            DaqListXcp daqList = new DaqListXcp(new IDServer());

            // A new DAQ list starts with a queue factor of zero.
            Assert.Equal(0.0, daqList.CpuLoadOdtFactorQueue);
            daqList.CpuLoadOdtFactorQueue = 1.5;
            daqList.CpuLoadOdtElementLoad = 0.25;

            Assert.Equal(1.5, daqList.CpuLoadOdtFactorQueue);
            Assert.Equal(0.25, daqList.CpuLoadOdtElementLoad);
        }

        [Fact]
        public void SignalOfAnotherMeasurePointIsNotConfigured()
        {
            IDServer ids = new IDServer();
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb speed = BuildHardwareTree(configuration, ids);
            speed.MeasurePointGroup = "Engine";
            speed.MeasurePoint = "Front";
            MeasurePointGroup group = new MeasurePointGroup { Name = "Engine" };
            configuration.MeasurePointConfiguration.AddGroup(group);
            group.AddPoint(new MeasurePoint { Name = "Front" });
            group.AddPoint(new MeasurePoint { Name = "Rear" });
            MeasurePointPlanSignal signal = new MeasurePointPlanSignal();
            signal.SetOrAddValue("name", "Speed");
            signal.SetOrAddValue(MeasurePointPlanSignal.PARAMETER_GROUP, "Engine");
            // The plan signal has the same name and group as Speed but asks for Rear, while Speed
            // sits at Front, so HasSignal is false.
            signal.SetOrAddValue(MeasurePointPlanSignal.PARAMETER_POINT, "Rear");

            Assert.False(configuration.MeasurePointConfiguration.HasSignal(signal));
        }

        [Fact]
        public void ShortReferenceValueIsKeptAndFilledUp()
        {
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            IDServer ids = new IDServer();
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb speed = BuildHardwareTree(configuration, ids);
            configuration.SetVariable(speed);
            // The profile refers to the U_INT16 signal by its ID, which gives its steps a two-byte
            // value size.
            ProfileGenerator profile = new ProfileGenerator { SourceChannelId = speed.ID };
            configuration.AddChild(profile);
            SequenceControlStepArray steps = new SequenceControlStepArray(ids);
            profile.AddChild(steps);
            SequenceControlStepReferenceValue step = new SequenceControlStepReferenceValue();
            steps.AddChild(step);

            // A single byte for a two-byte source is kept as the low byte and filled up with a
            // zero, giving E8 00.
            step.ReferenceValue = new byte[] { 0xE8 };

            Assert.Equal(new byte[] { 0xE8, 0x00 }, step.ReferenceValue);
        }

        [Fact]
        public void DataRateEqualToTheBaudRateIsWritten()
        {
            IDServer ids = new IDServer();
            // The connector starts with different rates: a baud rate of 500000 and a data rate of
            // 2000000.
            MalConnectorCanFd connector = new MalConnectorCanFd(ids) { BaudRate = 500000, DataRate = 2000000 };
            ProtocolFreerunning protocol = new ProtocolFreerunning(ids);
            connector.AddChild(protocol);

            // Setting the protocol's rate equal to the baud rate must still be written through to
            // the connector's DataRate.
            protocol.Datarate = 500000;

            Assert.Equal(500000.0, connector.DataRate);
        }

        [Fact]
        public void MessageMarkedFdTakesAnFdDataLength()
        {
            // The parent of the signal from BuildHardwareTree is its message.
            MessageCanDb message = (MessageCanDb)BuildHardwareTree(new AcquisitionConfiguration(), new IDServer()).Parent;
            message.IsFd = true;

            // With IsFd set, a DLC of 64 gives a length of 64 bytes.
            message.Dlc = 64;

            Assert.Equal(64, message.Length);
        }

        /// <summary>
        /// A service that counts its DoAutoAdministration calls, so the test can see how often the
        /// administration ran it.
        /// </summary>
        private class CountingService : MalService
        {
            public int Runs;

            public override void DoAutoAdministration()
            {
                Runs++;
            }
        }

        [Fact]
        public void AnAddedServiceIsAdministeredOnlyWhenTheAdministrationRuns()
        {
            CountingService service = new CountingService();
            MalServiceAutoAdministration administration = new MalServiceAutoAdministration();

            administration.AddService(service);
            administration.DoAutoAdministration();

            // Across AddService and one DoAutoAdministration, the service must run exactly once.
            Assert.Equal(1, service.Runs);
        }

        [Fact]
        public void SequenceControlStepIsReferencedOncePerChannel()
        {
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            IDServer ids = new IDServer();
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb speed = BuildHardwareTree(configuration, ids);
            configuration.SetVariable(speed);
            SequenceControl control = new SequenceControl();
            configuration.AddChild(control);
            control.AddChild(new ChannelFormulaTriggerStart(ids));
            control.AddChild(new ChannelFormulaTriggerHold(ids));
            control.AddChild(new ChannelFormulaTriggerStop(ids));
            SequenceControlStepArray steps = new SequenceControlStepArray(ids);
            control.AddChild(steps);
            SequenceControlStepCheckChannel step = new SequenceControlStepCheckChannel();
            steps.AddChild(step);
            step.AddChild(new ChannelFormula(ids));
            step.SourceChannel = speed;
            ChannelCrossReference speedReference = new ChannelCrossReference(speed);
            // One reference is for speed and one for an unrelated new signal; the step names only
            // speed as its source.
            List<ChannelCrossReference> references = new List<ChannelCrossReference> { speedReference, new ChannelCrossReference(new SignalCanDb(ids)) };

            control.BuildChannelCrossReference(references);

            // The step names speed as its SourceChannel and also holds a formula child, yet speed
            // must get exactly one entry.
            Assert.Single(speedReference.CrossReferenceList);
        }
    }
}
