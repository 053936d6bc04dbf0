using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class ProjectParameterTests
    {
        /// <summary>
        /// The dyno position and RPM unit types are hidden, while NoEdit stays visible.
        /// </summary>
        [Theory]
        [InlineData(ProjectParameterType.DYNO_POS, false)]
        [InlineData(ProjectParameterType.DYNO_RPM_UNIT, false)]
        [InlineData(ProjectParameterType.NoEdit, true)]
        public void DynoParametersAreHidden(ProjectParameterType type, bool visible)
        {
            MalProjectParameter parameter = new MalProjectParameter(new IDServer()) { ParameterType = type };

            Assert.Equal(visible, parameter.IsVisible());
        }
    }
}
