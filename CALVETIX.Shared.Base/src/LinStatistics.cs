/*
 * LIN bus statistics: a data frame count, an error frame count and a bus load value. They are
 * either read from a received buffer or written into a new ErrorLIN frame. Both constructors use
 * the same byte positions for the ErrorLIN layout.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using CALVETIX.Shared.Types;

    internal class LinStatistics : BaseTrafficData, ILinStatistics
    {
        public LinStatistics(byte[] buffer, int offset, DataType dataType)
            : base(dataType)
        {
            var shift = 0;
            // For ErrorLIN, the counters sit one byte earlier, at offsets 1 and 9 instead of 2 and
            // 10, and the interface byte is read. Bus load is at offset 14 in both layouts.
            if (dataType == DataType.ErrorLIN)
            {
                shift = 1;
                // The stored interface number is one-based.
                InterfaceNo = buffer[offset + PosInterface] + 1;
            }

            DataFrames = BitConverter.ToUInt16(buffer, offset + 2 - shift);
            ErrorFrames = BitConverter.ToUInt16(buffer, offset + 10 - shift);
            BusLoad = BitConverter.ToUInt16(buffer, offset + 14);

            Array.Copy(buffer, offset + 2, DataBytes, 0, DataBytes.Length);
        }

        public LinStatistics(ushort interfaceIndex, ushort dataFrames, ushort errorFrames, ushort busLoad)
            : base(DataType.ErrorLIN)
        {
            var type = (byte)(0b10100000);
            FrameDataBytes[PosType] = type;
            FrameDataBytes[PosInterface] = (byte)(interfaceIndex - 1);
            // Writing at 1, 9 and 14 matches the ErrorLIN positions the buffer constructor reads.
            Array.Copy(BitConverter.GetBytes(dataFrames), 0, FrameDataBytes, 1, 2);
            Array.Copy(BitConverter.GetBytes(errorFrames), 0, FrameDataBytes, 9, 2);
            Array.Copy(BitConverter.GetBytes(busLoad), 0, FrameDataBytes, 14, 2);

            DataFrames = dataFrames;
            ErrorFrames = errorFrames;
            BusLoad = busLoad;
        }

        protected sealed override int PosInterface => base.PosInterface;

        public ushort DataFrames { get; }

        public ushort ErrorFrames { get; }

        public ushort BusLoad { get; }

        /// <summary>
        /// Bus load is treated as thousandths: 250 becomes 0.25, which the P format shows as 25
        /// percent with two decimals in the current culture's style.
        /// </summary>
        public override string ToString() => $"Statistic: D {DataFrames} E {ErrorFrames} B {BusLoad / 1000.0:P}";

        public override string ToTrafficAsciiString() => ToString();

        public override byte FrameType => 0b00100000;

        public override byte Dlc => 8;

        public override bool IsStatistic => true;

        public override ILinStatistics LinStatisticsFrame => this;

        public override bool IsCan => false;

        public override bool IsFlexray => false;

        public override bool IsLin => true;
    }
}
