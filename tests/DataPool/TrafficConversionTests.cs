/*
 * Checks that converting CAN traffic with a mapping that names no description file fails with
 * ParameterValueInvalidException and not with some other error.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using Xunit;
using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

namespace CALVETIX.Tests.DataPool
{
    public class TrafficConversionTests
    {
        [Fact]
        public void ConversionWithoutDescriptionFileReportsItsOwnMessage()
        {
            DataGroup group = new Pool().CreateGroup("Test");
            BlockSignal traffic = group.AddBlockSignal("CAN 1", 1, 0.0, 0.001, DataType.CAN_TRAFFIC);
            // Record.Exception returns null if Convert succeeds, which IsType rejects; IsType also
            // rejects a derived exception type.
            TrafficToSignalConverter converter = new TrafficToSignalConverter(traffic, group, new List<TrafficDescriptionFileMapping> { new TrafficDescriptionFileMapping() });

            Assert.IsType<ParameterValueInvalidException>(Record.Exception(() => converter.Convert()));
        }
    }
}
