namespace CALVETIX.Shared.Types
{
    public static class DataTypeExtension
    {
        /// <summary>
        /// Size of one traffic record: type and DLC bytes, the payload, then flags, interface and
        /// identifier in the last six bytes. FlexRay records take 262 bytes, CAN FD records 72,
        /// all others 16.
        /// </summary>
        public static int GetTrafficMessageSize(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.FLEXRAY_TRAFFIC:
                case DataType.FlexrayDynamic:
                case DataType.FlexrayTrafficDataRingbuffer:
                    return 262;
                case DataType.CAN_FD_TRAFFIC:
                case DataType.Can2:
                case DataType.SimOut:
                case DataType.CanIfCtrlTx:
                case DataType.CanIfCtrlRx:
                    return 72;
                default:
                    return 16;
            }
        }

        /// <summary>
        /// Payload bytes of one traffic record: 254, 64 or 8.
        /// </summary>
        public static int GetTrafficPayloadMessageSize(this DataType dataType)
        {
            return dataType.GetTrafficMessageSize() - 8;
        }

        /// <summary>
        /// Size in bytes of one value of a numeric data type; 0 for all others.
        /// </summary>
        public static int GetDataSize(this DataType dataType)
        {
            switch (dataType)
            {
                case DataType.BIT:
                case DataType.U_INT8:
                case DataType.INT8:
                    return 1;
                case DataType.U_INT16:
                case DataType.INT16:
                    return 2;
                case DataType.U_INT32:
                case DataType.INT32:
                case DataType.FLOAT32:
                    return 4;
                case DataType.U_INT64:
                case DataType.INT64:
                case DataType.FLOAT64:
                    return 8;
                case DataType.FLOAT96:
                    return 12;
                default:
                    return 0;
            }
        }
    }
}
