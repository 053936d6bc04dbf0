namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using IPEmotion.Base;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Connector for CAN databases; supports CAN and CAN FD protocol flags.
    /// </summary>
    public class CanDbConnector : ImporterConnector
    {
        #region implement ImporterConnector
        public override ProtocolTypes SupportedProtocols
        {

            get
            {
                return ProtocolTypes.CAN | ProtocolTypes.CANFD;
            }
        }

        public override CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto)
        {
            return CharacteristicSupport.Castable;
        }

        /// <summary>
        /// Result ignores the protocol and depends only on CanFdSupported.
        /// </summary>
        public override bool SupportsCanFD(ProtocolTypes proto)
        {
            return CanFdSupported;
        }
        
        /// <summary>
        /// Only exact single flag values match; combined flags fall to default and return false.
        /// J1939 and LOGSEQ variants report no event triggered signals.
        /// </summary>
        public override bool SupportsEventTriggeredSignals(ProtocolTypes protoType) {
            switch (protoType) {
                case ProtocolTypes.CAN:
                    return true;
                case ProtocolTypes.J1939:
                    return false;
                case ProtocolTypes.UDS_OVER_CAN:
                    return true;
                case ProtocolTypes.LOGSEQ_OVER_CAN:
                    return false;
                case ProtocolTypes.LIN:
                    return true;
                case ProtocolTypes.UDS_OVER_LIN:
                    return true;
                case ProtocolTypes.CCP_OVER_LIN:
                    return true;
                case ProtocolTypes.LOGSEQ_OVER_LIN:
                    return false;
                case ProtocolTypes.CANFD:
                    return true;
                case ProtocolTypes.J1939FD:
                    return false;
                case ProtocolTypes.UDS_OVER_CANFD:
                    return true;
                case ProtocolTypes.LOGSEQ_OVER_CANFD:
                    return false;
                default:
                    return false;
            }

        }

        /// <summary>
        /// Derives physical ranges for every CAN signal once the import has built the tree.
        /// </summary>
        public override void InitAfterImport()
        {
            IParamObjectList sigList = GetChildListWithType(typeof(CanDbSignal), true);
            foreach (CanDbSignal sig in sigList)
            {
                sig.InitAfterImport();
            }
        }
        #endregion

        public bool CanFdSupported { get; set; }
    }
}
