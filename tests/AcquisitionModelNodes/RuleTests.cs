/*
 * Tests two refusal rules. A CAN connector refuses a protocol combination that a
 * ProtocolCombinationChanging handler cancels. An unlicensed configuration may not add a storage
 * group.
 */
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class RuleTests
    {
        [Fact]
        public void ProtocolCombinationIsRefusedWhenAHandlerCancelsIt()
        {
            MalConnectorCan connector = new MalConnectorCan(new IDServer());
            // With no handler attached, the combination is allowed.
            Assert.True(connector.IsProtocolCombinationAllowed(ProtocolTypes.J1939));

            // The handler cancels only J1939, so CCP stays allowed.
            connector.ProtocolCombinationChanging += (sender, e) => e.Cancel = e.Combination == ProtocolTypes.J1939;

            Assert.False(connector.IsProtocolCombinationAllowed(ProtocolTypes.J1939));
            Assert.True(connector.IsProtocolCombinationAllowed(ProtocolTypes.CCP));
        }

        [Fact]
        public void UnlicensedProgramMayAddNoStorageGroup()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            configuration.Initialize();

            Assert.Throws<UserOperationInvalidException>(() => configuration.StorageConfiguration.AddNewStorageGroup());
            // The refused call leaves no group behind.
            Assert.Empty(configuration.StorageConfiguration.StorageGroupArray);
        }
    }
}
