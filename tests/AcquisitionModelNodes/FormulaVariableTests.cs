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
        [Fact]
        public void ScopeTriggerWithUnknownUnquotedVariableGetsAnError()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            Scope scope = new Scope();
            configuration.AddExternalFormula(scope.TriggerFormulaChannel);

            Assert.True(Task.Run(() => scope.TriggerFormula = "Speed > 10").Wait(10000));
            Assert.Equal(StatusType.STATUS_ERROR, scope.TriggerFormulaChannel.ConfigurationStatus.StatusList.Single().StatusType);
        }
    }
}
