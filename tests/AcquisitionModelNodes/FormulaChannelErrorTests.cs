/*
 * Sets a formula with an unclosed bracket on a formula channel and checks that the channel reports
 * exactly one error naming the position.
 */
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class FormulaChannelErrorTests
    {
        [Fact]
        public void FormulaWithSyntaxErrorReportsItsPositionOnce()
        {
            IDServer ids = new IDServer();
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            configuration.Initialize();
            ChannelFormula formula = new ChannelFormula(ids) { Name = "Sum" };
            // The channel is placed in the calculation configuration before its formula is set.
            configuration.CalculationConfiguration.AddChild(formula);

            formula.Formula = "(1 + 2";

            // Single fails if the error is reported more than once. Position 6 is the length of
            // "(1 + 2", the point where the text ends with the bracket still open.
            Assert.Equal("There are too many opening brackets (. At closed end: position 6",
                formula.ConfigurationStatus.StatusList.Single().StateInformation);
        }
    }
}
