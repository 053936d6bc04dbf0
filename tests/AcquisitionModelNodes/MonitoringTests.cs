/*
 * Builds a limit on the Speed signal that writes a value to an output channel with the range 0 to
 * 1. It checks that a value inside the range gives no status and a value outside it gives a single
 * warning.
 */
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class MonitoringTests
    {
        [Fact]
        public void LimitWarnsOfOutputValueOutsideTheOutputChannel()
        {
            IDServer ids = new IDServer();
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb source = ConfigurationTreeTests.BuildHardwareTree(configuration, ids);
            ChannelVariableDouble output = new ChannelVariableDouble(ids) { Name = "Alarm", DataDirection = DataDirection.OUTPUT };
            // With this range, 1 is a valid output value and 2 is not.
            output.SetPhysicalRange(0, 1);
            configuration.VariableConfiguration.AddChild(output);
            source.Active = true;
            output.Active = true;
            // Both channels are made known to the configuration as variables before the limit
            // refers to them.
            configuration.SetVariable(source);
            configuration.SetVariable(output);
            Limit limit = new Limit(ids);
            configuration.MonitoringConfiguration.LimitConfiguration.AddChild(limit);
            // The limit is given a formula channel as a child before its source and comparison are
            // set.
            limit.AddChild(new ChannelFormula(ids));
            limit.SourceChannel = source;
            limit.ComparisonValue = "80";
            limit.OutputChannel = output;
            limit.OutputValueString = "1";
            limit.MessageOutputPlaces = MessageOutputPlaces.OutputChannel;
            // The baseline: with output value 1 the limit reports nothing.
            Assert.Empty(limit.ConfigurationStatus.StatusList);

            limit.OutputValueString = "2";
            // The status is computed again explicitly after the change.
            limit.SetStatus();

            Assert.Equal(StatusType.STATUS_WARNING, limit.ConfigurationStatus.StatusList.Single().StatusType);
            // The instruction joins the source's name, "Speed" from BuildHardwareTree, with the
            // comparison value 80.
            Assert.Equal("Speed > 80", limit.CalculationInstruction);
        }
    }
}
