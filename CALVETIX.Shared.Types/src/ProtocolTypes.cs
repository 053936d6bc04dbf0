/*
 * Flag set of protocols, one bit each from CCP at bit 0 to PROTOCOL_OSEKNM at bit 27, so a set is
 * built by OR-ing members.
 */
using System;

namespace CALVETIX.Shared.Types {

    [Flags]
    public enum ProtocolTypes {

        /// <summary>
        /// None is 0, so HasFlag(None) is true for every value; test for a protocol with its own
        /// nonzero bit.
        /// </summary>
        None = 0,

        CCP = 1,

        KWPonCAN = 2,

        FreeRunning = 4,

        GMLan = 8,

        XCPonCAN = 16,

        LIN = 32,

        XCPonFlexRay = 64,

        UDS = 128,

        XCPonUDP = 256,

        XCPonTCP = 512,

        XCPonTCPfx = 1024,

        FlexRay = 2048,

        J1939 = 4096,

        J1939WithDiagnostic = 8192,

        XCPonCANFD = 16384,

        SomeIp = 32768,

        Pdu = 65536,

        UDSonCANFD = 131072,

        UDSonEthernet = 262144,

        DltTcp = 524288,

        DltUdp = 1048576,

        CAN_FD = 2097152,

        NETXRAY = 4194304,

        PROTOCOL_EMOTION_UDS = 8388608,

        PROTOCOL_EMOTION_DAQ = 16777216,

        PROTOCOL_FLEXRAYCCP = 33554432,

        PROTOCOL_FIBEX_USING_EXT_DAQ = 67108864,

        PROTOCOL_OSEKNM = 134217728,
    }
}
