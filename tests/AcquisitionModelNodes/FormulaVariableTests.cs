/*
 * Sets scope trigger formulas that refer to variables a new configuration does not have, and
 * checks the error status and which quoted names it lists.
 */
using System.Linq;
using System.Threading.Tasks;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class FormulaVariableTests
    {
        [Theory]
        [InlineData("Speed > 10", "")]
        [InlineData("\"Rpm\" + 1 /* 5\" screen */", " (\"Rpm\")")]
        public void ScopeTriggerWithUnknownVariableGetsAnErrorNamingItsUnknownQuotedNames(string trigger, string names)
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            Scope scope = new Scope();
            // The trigger channel is registered with the configuration so that its variables are
            // resolved against it.
            configuration.AddExternalFormula(scope.TriggerFormulaChannel);

            // the name scan runs apart, so a scan that never ends fails the test instead of hanging the suite
            Assert.True(Task.Run(() => scope.TriggerFormula = trigger).Wait(10000));
            // Single demands exactly one status entry.
            var status = scope.TriggerFormulaChannel.ConfigurationStatus.StatusList.Single();
            Assert.Equal(StatusType.STATUS_ERROR, status.StatusType);
            // An unquoted name adds nothing to the message. In the second case only "Rpm" is
            // listed, so the quote inside the comment does not count as a name.
            Assert.Equal("There is an operand in the formula that is variable and referenced to an unknown variable to resolve" + names, status.StateInformation);
        }
    }
}
