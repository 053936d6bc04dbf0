/*
 * Packet type that inherits all identifier handling and checks from PacketSerial.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace Serial
{
    public class PacketData : PacketSerial
    {
        // Methods...
        // PacketData...
    }
}
