/*
 * Holds one CAN statistics record: frame counters by kind plus bus load. The record is either read
 * from a raw traffic buffer or written into FrameDataBytes from given values. For the traffic
 * statistics types, the counter positions the buffer constructor reads match those the value
 * constructor writes. ToString and ToTrafficAsciiString give the same one-line summary.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    using CALVETIX.Shared.Types;

    internal class CanStatistics : CanBaseFrame, ICanStatistics
    {
        public CanStatistics(byte[] buffer, int offset, DataType dataType)
            : base(buffer, offset, dataType)
        {
            int idOffset = 0;

            // For the two traffic statistics types, the first five counters sit one byte lower, at
            // 1, 3, 5, 7 and 9, where the value constructor writes them. Overload frames and bus
            // load stay at 12 and 14 in every layout.
            if (dataType == DataType.CanTrafficDataStatistics || dataType == DataType.CanFilteredTrafficDataStatistics)
            {
                idOffset = 1;
            }

            this.DataFrames = BitConverter.ToUInt16(buffer, offset + (2 - idOffset));
            this.RemoteFrames = BitConverter.ToUInt16(buffer, offset + (4 - idOffset));
            this.ExtendedDataFrames = BitConverter.ToUInt16(buffer, offset + (6 - idOffset));
            this.ExtendedRemoteFrames = BitConverter.ToUInt16(buffer, offset + (8 - idOffset));
            this.ErrorFrames = BitConverter.ToUInt16(buffer, offset + (10 - idOffset));
            this.OverloadFrames = BitConverter.ToUInt16(buffer, offset + 12);
            this.BusLoad = BitConverter.ToUInt16(buffer, offset + 14);

            Array.Copy(buffer, offset + 2, this.DataBytes, 0, this.DataBytes.Length);
        }

        public CanStatistics(ushort interfaceIndex, ushort stdDataFrames, ushort stdRemoteFrames, ushort extDataFrames, ushort extRemoteFrames, ushort errorFrames, ushort overloadFrames, ushort busLoad)
            : base(DataType.CanTrafficDataStatistics)
        {
            // 32 is the statistics frame marker, the same value FrameType returns.
            this.FrameDataBytes[this.PosType] = 32;

            Array.Copy(BitConverter.GetBytes(stdDataFrames), 0, this.FrameDataBytes, 1, 2);
            Array.Copy(BitConverter.GetBytes(stdRemoteFrames), 0, this.FrameDataBytes, 3, 2);
            Array.Copy(BitConverter.GetBytes(extDataFrames), 0, this.FrameDataBytes, 5, 2);
            Array.Copy(BitConverter.GetBytes(extRemoteFrames), 0, this.FrameDataBytes, 7, 2);
            Array.Copy(BitConverter.GetBytes(errorFrames), 0, this.FrameDataBytes, 9, 2);
            Array.Copy(BitConverter.GetBytes(overloadFrames), 0, this.FrameDataBytes, 12, 2);
            Array.Copy(BitConverter.GetBytes(busLoad), 0, this.FrameDataBytes, 14, 2);

            // Interface numbers are stored zero-based; an index of 0 wraps to 255 in the byte.
            this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);

            this.DataFrames = stdDataFrames;
            this.RemoteFrames = stdRemoteFrames;
            this.ExtendedDataFrames = extDataFrames;
            this.ExtendedRemoteFrames = extRemoteFrames;
            this.ErrorFrames = errorFrames;
            this.OverloadFrames = overloadFrames;
            this.BusLoad = busLoad;
        }

        public override bool IsCan
        {
            get { return true; }
        }

        public ushort DataFrames { get; }

        public ushort RemoteFrames { get; }

        public ushort ExtendedDataFrames { get; }

        public ushort ExtendedRemoteFrames { get; }

        public ushort ErrorFrames { get; }

        public ushort OverloadFrames { get; }

        public ushort BusLoad { get; }

        public override string ToString()
        {
            string statisticsMetaData = string.Empty;

            switch (this.DataType)
            {
                case DataType.CanTrafficDataStatistics:
                case DataType.CanFilteredTrafficDataStatistics:
                    statisticsMetaData = $"{this.InterfaceNo} ";
                    break;
            }

            // BusLoad is read as thousandths, so 250 divided by 1000 and formatted with P prints
            // as 25 percent in the culture's percent format. The interface number leads the line
            // only for the traffic statistics types.
            return $"{statisticsMetaData}Statistic: D {this.DataFrames} R {this.RemoteFrames} XD {this.ExtendedDataFrames} XR {this.ExtendedRemoteFrames} E {this.ErrorFrames} O {this.OverloadFrames} B {this.BusLoad / 1000.0:P}";
        }

        public override string ToTrafficAsciiString()
        {
            return this.ToString();
        }

        public override byte FrameType
        {
            get { return 32; }
        }

        public override byte Dlc { get { return 8; } }

        public override bool IsStatistic
        {
            get { return true; }
        }

        public override ICanStatistics CanStatisticFrame
        {
            get { return this; }
        }
    }
}
