/*
 * Describes an imported CAN database connector that works only with free-running acquisition. It
 * reports every characteristic as a measurement and takes its CAN FD answer from the settable
 * CanFdSupported flag. After import it has each CanDbSignal anywhere below it initialise itself.
 */
namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using IPEmotion.Base;
    using CALVETIX.Shared.Types;

    public class CanDbConnector : ImporterConnector
    {
        #region implement ImporterConnector
        /// <summary>
        /// FreeRunning is the only protocol flag this connector reports.
        /// </summary>
        public override ProtocolTypes SupportedProtocols
        {

            get
            {
                return ProtocolTypes.FreeRunning;
            }
        }

        /// <summary>
        /// The protocol argument is ignored, and every protocol gets the same answer.
        /// </summary>
        public override CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto)
        {
            return CharacteristicSupport.AsMeasurement;
        }

        /// <summary>
        /// The protocol argument is ignored, so CAN FD support depends only on CanFdSupported.
        /// </summary>
        public override bool SupportsCanFD(ProtocolTypes proto)
        {
            return CanFdSupported;
        }
        
        /// <summary>
        /// Only exact single flag values match; combined flags fall to default and return false.
        /// J1939 reports no event triggered signals.
        /// </summary>
        public override bool SupportsEventTriggeredSignals(ProtocolTypes protoType) {
            switch (protoType) {
                case ProtocolTypes.FreeRunning:
                    return true;
                case ProtocolTypes.J1939:
                    return false;
                case ProtocolTypes.UDS:
                    return true;
                case ProtocolTypes.LIN:
                    return true;
                case ProtocolTypes.UDSonCANFD:
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// The true argument searches the whole subtree, so signals nested in messages or PDUs are
        /// reached too. Call this once the imported signals are in place.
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
