/*
 * Checks how the ParameterType of a project parameter decides its visibility, its status while
 * empty and whether it is read-only. Each property has one theory, with the parameter type and the
 * expected result given as data.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class ProjectParameterTests
    {
        [Theory]
        [InlineData(ProjectParameterType.DYNO_POS, false)]
        [InlineData(ProjectParameterType.DYNO_RPM_UNIT, false)]
        [InlineData(ProjectParameterType.NoEdit, true)]
        public void DynoParametersAreHidden(ProjectParameterType type, bool visible)
        {
            MalProjectParameter parameter = new MalProjectParameter(new IDServer()) { ParameterType = type };

            // The dyno position and dyno RPM unit types hide the parameter, while NoEdit stays
            // visible.
            Assert.Equal(visible, parameter.IsVisible());
        }

        [Theory]
        [InlineData(ProjectParameterType.NotEmpty, StatusType.STATUS_ERROR)]
        [InlineData(ProjectParameterType.Optional, StatusType.STATUS_OK)]
        public void EmptyValueIsAnErrorOnlyWhereAValueIsRequired(ProjectParameterType type, StatusType status)
        {
            MalProjectParameter parameter = new MalProjectParameter(new IDServer()) { ParameterType = type };

            // A new parameter has no value, so NotEmpty reports an error and Optional reports OK.
            Assert.Equal(status, parameter.ConfigurationStatusType);
        }

        [Theory]
        [InlineData(ProjectParameterType.NotEmpty, false)]
        [InlineData(ProjectParameterType.NoEdit, true)]
        [InlineData(ProjectParameterType.Auto, true)]
        public void OnlyParametersThatTheUserMayNotEditAreReadOnly(ProjectParameterType type, bool readOnly)
        {
            // NoEdit and Auto are read-only; NotEmpty stays editable.
            Assert.Equal(readOnly, new MalProjectParameter(new IDServer()) { ParameterType = type }.ParameterReadOnly);
        }
    }
}
