namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Signed and unsigned 32-bit are swapped compared with the other widths: INT32 is 5 and
    /// U_INT32 is 6. Values are stored numbers; 256 and up are compound types, 4096 and up media
    /// types.
    /// </summary>
    public enum DataType {

        BIT = 0,
        U_INT8 = 1, INT8 = 2,
        U_INT16 = 3, INT16 = 4,
        U_INT32 = 6, INT32 = 5,
        U_INT64 = 7, INT64 = 8,
        FLOAT32 = 9,
        FLOAT64 = 10,
        FLOAT96 = 14,
        BLOCK_FIXED = 256,
        TEXT_FIXED = 257,
        CAN_TRAFFIC = 258,
        CAN_FD_TRAFFIC = 259,
        CLASSIFICATION_1D = 260,
        CLASSIFICATION_2D = 261,
        FLEXRAY_TRAFFIC = 262,
        FFT = 263,
        CAN_TRAFFIC_INDEX = 264,
        CAN_FD_TRAFFIC_INDEX = 265,
        FLEXRAY_TRAFFIC_INDEX = 266,
        LIN_TRAFFIC = 267,
        LIN_TRAFFIC_INDEX = 268,
        ETH_TRAFFIC = 269,
        ETH_TRAFFIC_INDEX = 270,
        BLOCK = 4096,
        TEXT = 4097,
        PICTURE = 4098,
        VIDEO = 4099,
        MOTION = 4100,
        MOTION_PICTURE = 4101,
        UNDEFINED = 65535,
        Can2 = 271,
        CanIfCtrlTx = 272,
        CanIfCtrlRx = 273,
        CanIfCanTx = 274,
        CanContactTx = 275,
        CanHwLayerRx = 276,
        CanTrafficDataStatistics = 277,
        CanTrafficDataStatus = 278,
        CanFilteredTrafficDataStatistics = 279,
        CanFilteredTrafficDataStatus = 280,
        Lin2 = 281,
        ErrorLIN = 282,
        FlexrayDynamic = 283,
        FlexrayTrafficDataRingbuffer = 284,
        SimOut = 285,
        Obdii = 286,
        DiagnosticTroubleCode = 287,
        UDSDiagnosticTroubleCode = 288,
        CAN1939DiagnosticTroubleCodeMessage = 289,
        CAN1939DM04FreezeFrameMessage = 290,
        CAN1939DM19CalibrationInformationMessage = 291,
        CAN1939DM24SupportMessage = 292,
        CAN1939DM25ExpandedFreezeFrameMessage = 293,
        CAN1939DM31TroubleCodesMessage = 294,
        CURVE = 295,
        MAP = 296,
        TIME32 = 297,
        TIME64 = 298,
        /// <summary>
        /// CAN and CAN FD traffic in the extended record layout, whose statistics counters sit
        /// one byte lower, and the traffic channels of their messages.
        /// </summary>
        CanExt = 299,
        CanFdExt = 300,
        CanXMessages = 301,
        CanFDXMessages = 302,
        /// <summary>
        /// Raw data of a data logger, which takes data of any format.
        /// </summary>
        DataLogger_Raw = 303,
        /// <summary>
        /// Bus channels of the acquisition workspace (multiplexed CAN, extended multiplexed CAN from
        /// a file, multiplexed FlexRay, J1939, ISO TP) and the data types of the traffic records
        /// decoded from them (raw or symbolic). Values guessed: no file states them.
        /// </summary>
        CanMux = 304,
        CAN_ExtMux_File = 305,
        FlexRayMux = 306,
        J1939 = 307,
        ISOTP = 308,
        CanSymbolicData = 309,
        J1939RawData = 310,
        J1939SymbolicData = 311,
        FlexraySymbolicData = 312,
    }
}
