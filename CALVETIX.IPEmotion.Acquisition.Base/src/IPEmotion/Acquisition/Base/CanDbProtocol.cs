/*
 * Represents a CAN or CAN FD protocol node in an imported database tree. Its message list is a
 * direct child, added and removed through the inherited child methods and found again by
 * CanMessageList. The bit timing values for the classic and fast phases are plain stored
 * properties, with no checks between them.
 */
namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;

    /// <summary>
    /// CAN protocol node; holds one message list as a direct child.
    /// </summary>
    public class CanDbProtocol : ImporterObject, IFreeRunningProtocol, ICanMsgBasedProtocol, ICanFdBasedProtocol
    {
        public bool IsJ1939 { get; set; }

        /// <summary>
        /// Nothing prevents adding a second list, but CanMessageList still returns only one.
        /// </summary>
        public void AddCanMsgList(ICanMessageList canMsgListToAdd) {
            AddChild(canMsgListToAdd);
        }
        public ICanMessageList CanMessageList { 
            get {
                // Looks only at direct children and returns null if no list exists.
                return GetChildWithType(typeof(ICanMessageList), false) as ICanMessageList;
            }
        }

        public void RemoveCanMsgList(ICanMessageList canMsgListToRemove) {
            RemoveChild(canMsgListToRemove);
        }

        public uint Baudrate { get; set; }
        public double Datarate { get; set; }
        /// <summary>
        /// UseFd is stored on its own; nothing here ties the Fd timing values to it.
        /// </summary>
        public bool UseFd { get; set; }
        public byte BtlCycles { get; set; }
        public double SamplePoint { get; set; }
        public byte Sjw { get; set; }
        public double SamplePointFast { get; set; }
        public byte FdBtlCycles { get; set; }
        public byte FdReceiverSamplePoint { get; set; }
        public byte FdSenderSamplePoint { get; set; }
        public byte FdSjw { get; set; }
        public byte FdSyncEdge { get; set; }
        public bool FdTransceiverDelayCompensation { get; set; }
    }
}
