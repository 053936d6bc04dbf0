/*
 * Holds FlexRay statistics: data and error frame counts plus bus load. They are read from a raw
 * buffer, or written into FrameDataBytes for a ring-buffer record whose type byte carries marker
 * 32.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    using CALVETIX.Shared.Types;

    internal class FlexrayStatistics : FlexrayBaseFrame, IFlexrayStatistics
    {
        public FlexrayStatistics(byte[] buffer, int offset, DataType dataType)
            : base(buffer, offset, dataType)
        {
            // The ring buffer layout, which the constructor below writes, holds both counters one
            // byte lower.
            int idOffset = dataType == DataType.FlexrayTrafficDataRingbuffer ? 1 : 0;
            // Other data types keep the counters at 2 and 10; bus load is at 14 in both layouts.
            this.DataFrames = BitConverter.ToUInt16(buffer, offset + (2 - idOffset));
            this.ErrorFrames = BitConverter.ToUInt16(buffer, offset + (10 - idOffset));
            this.BusLoad = BitConverter.ToUInt16(buffer, offset + 14);
        }

        public FlexrayStatistics(ushort interfaceIndex, ushort dataFrames, ushort errorFrames, ushort busLoad)
            : base(DataType.FlexrayTrafficDataRingbuffer)
        {
            // 32 is the same marker that FrameType returns for statistics.
            byte statisticMarker = 32;
            this.FrameDataBytes[this.PosType] = statisticMarker;
            // Interface numbers are stored zero-based.
            this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);

            Array.Copy(BitConverter.GetBytes(dataFrames), 0, this.FrameDataBytes, 1, 2);
            Array.Copy(BitConverter.GetBytes(errorFrames), 0, this.FrameDataBytes, 9, 2);
            Array.Copy(BitConverter.GetBytes(busLoad), 0, this.FrameDataBytes, 14, 2);

            this.DataFrames = dataFrames;
            this.ErrorFrames = errorFrames;
            this.BusLoad = busLoad;
        }

        public ushort DataFrames { get; }

        public ushort ErrorFrames { get; }

        public ushort BusLoad { get; }

        public override string ToString()
        {
            // BusLoad counts thousandths, so 250 prints as 25 percent. Unlike the CAN statistics
            // text, no interface number is shown.
            return $"Statistic: D {this.DataFrames} E {this.ErrorFrames} B {this.BusLoad / 1000.0:P}";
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

        public override IFlexrayStatistics FlexrayStatisticsFrame
        {
            get { return this; }
        }
    }
}
