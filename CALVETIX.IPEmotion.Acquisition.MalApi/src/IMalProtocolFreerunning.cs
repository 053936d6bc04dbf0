/*
 * Free-running protocol node exposing a read-only J1939 flag and a read-only CAN database message
 * list.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des Freerunning-Protokolls
    /// </summary>
    public interface IMalProtocolFreerunning : IMalProtocol, IMalNode
    {
        bool IsJ1939 { get; }

        IMalMessageListCanDb MalMessageListCanDb { get; }
    }
}
