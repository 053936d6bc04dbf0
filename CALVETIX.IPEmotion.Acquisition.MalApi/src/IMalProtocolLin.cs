/*
 * LIN protocol node with settable message lengths and version, plus a read-only CAN database
 * message list.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des LIN-Protokolls
    /// </summary>
    public interface IMalProtocolLin : IMalProtocol, IMalNode
    {
        byte[] MessageLengths
        {
            get;
            set;
        }

        /// <summary>
        /// Version is a double here, unlike the int Version of the GM LAN and KWP interfaces and
        /// the ushort Version of XCP.
        /// </summary>
        double Version
        {
            get;
            set;
        }

        IMalMessageListCanDb MalMessageListCanDb { get; }
    }
}
