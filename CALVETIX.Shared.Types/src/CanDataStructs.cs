using System.Runtime.InteropServices;

namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Values are single bits, so one byte can tag the record kind.
    /// </summary>
    public enum CanMessageType : byte {

        STATE       = 0x00,
        RECEIVE     = 0x01,
        TRANSMIT    = 0x02, //transmit confirmation
        ERROR       = 0x04,
        REMOTE      = 0x08,
        TX_ACQ      = 0x10, //transmitt acquisition
        STATISTICS  = 0x20,
        FDFrame     = 0x40, //CAN FD frame
        BitrateSwitch = 0x80, //CAN FD bitrate switch
        Default     = 0x00, //none of the frame kinds above
    }


    /// <summary>
    /// Pack=1 gives an exact 18-byte layout (10 bytes, a 2-byte flags field, a 4-byte identifier)
    /// for native interop; reordering fields changes the binary format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CanMessageData {

        byte  type;
        byte  dlc;          //[0..15] Bits: Data length in bytes, higher bits are reserved
        byte  ucData1;
        byte  ucData2;
        byte  ucData3;
        byte  ucData4;
        byte  ucData5;
        byte  ucData6;
        byte  ucData7;
        byte  ucData8;
        ushort flags;
        uint   identifier;
    };


    /// <summary>
    /// Packed layout of 2 bytes plus seven 16-bit counters, 16 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CanStatisticsData {

        byte  type;         // CAN_MESSAGE_TYPE_STATISTICS
        byte  reserved;	    
        ushort dataFrames;         // namount data frames std cntr
        ushort remoteFrames;       // namount remote frames std cntr
        ushort extendedDataFrames; // namount data frames extended cntr
        ushort extendedRemoteFrames; // namount remote frames extended cntr
        ushort errorFrames;        // namount error frames cnt
        ushort overloadFrames;     // namount overload frames cnt
        /// <summary>
        /// Bus load in hundredths of a percent, e.g. 2500 means 25.00%.
        /// </summary>
        ushort busLoad;            // busload 0.01% increments
    };
}
