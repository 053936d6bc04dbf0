/*
 * Checks that a J1939 message refuses a priority of 8, naming the range, and keeps its old value.
 */
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class J1939Tests
    {
        [Fact]
        public void PriorityAboveSevenIsRefusedWithItsRange()
        {
            MessageJ1939 message = new MessageJ1939(new IDServer());

            ParameterValueInvalidException e = Assert.Throws<ParameterValueInvalidException>(() => message.Priority = 8);
            // The message names 7, the upper bound of the range.
            Assert.Contains("7", e.Message);
            // The refused value does not replace the priority of 0 that a new message has.
            Assert.Equal(0, message.Priority);
        }
    }
}
