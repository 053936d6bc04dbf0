/*
 * LIN status frame whose 16-bit status word is turned into four flags: sleep, wakeup, buffer
 * overflow and communication error. One constructor reads status, interface and identifier from a
 * buffer. The other writes a new ErrorLIN frame holding the status word. Both go through
 * SetStatusFlags, and ToString lists whichever flags are set.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using CALVETIX.Shared.Types;

    internal class LinStatusFrame : BaseTrafficData, ILinStatusFrame
    {
        public LinStatusFrame(byte[] buffer, int offset, DataType dataType)
            : base(dataType)
        {
            SetStatusFlags(BitConverter.ToUInt16(buffer, offset + 2));
            // The interface byte is zero-based in the frame and one-based in InterfaceNo. This
            // matches the index - 1 written by the other constructor.
            InterfaceNo = buffer[offset + PosInterface] + 1;
            Identifier = BitConverter.ToUInt32(buffer, offset + PosId);
        }

        public LinStatusFrame(ushort interfaceIndex, ushort status)
            : base(DataType.ErrorLIN)
        {
            var type = (byte)(0b100_00_0_00);
            var statusData = BitConverter.GetBytes(status);

            FrameDataBytes[PosType] = type;
            FrameDataBytes[PosInterface] = (byte)(interfaceIndex - 1);
            Array.Copy(statusData, 0, FrameDataBytes, PosFirstData, statusData.Length);
            SetStatusFlags(status);

            InterfaceNo = interfaceIndex;
        }

        protected sealed override int PosInterface => base.PosInterface;
        protected sealed override int PosId => base.PosId;

        /// <summary>
        /// Bit 0 sets Wakeup and bit 2 sets Sleep. Any of bits 8–10 sets BufferOverflow, and any of
        /// bits 11–14 sets CommunicationError; other bits are ignored. Flags are only ever set,
        /// never cleared, so a status of 0x0101 gives Wakeup and BufferOverflow.
        /// </summary>
        private void SetStatusFlags(ushort state)
        {
            if ((state & 0b1) != 0) Wakeup = true;
            if ((state & 0b100) != 0) Sleep = true;
            if ((state & 0b111_00000_000) != 0) BufferOverflow = true;
            if ((state & 0b1111_00000_000_000) != 0) CommunicationError = true;
        }

        public bool Sleep { get; private set; }

        public bool Wakeup { get; private set; }

        public bool BufferOverflow { get; private set; }

        public bool CommunicationError { get; private set; }

        public override string ToString()
        {
            // With no flag set, the result is just "Status:".
            var statusfield = "Status:";
            if (Sleep) statusfield += " sleep";
            if (Wakeup) statusfield += " wakeup";
            if (BufferOverflow) statusfield += " buffer overflow";
            if (CommunicationError) statusfield += " communication error";

            return statusfield;
        }

        public override string ToTrafficAsciiString() => ToString();

        public override byte FrameType => 0;

        public override byte Dlc => 0;

        public override bool IsStatus => true;

        public override ILinStatusFrame LinStateFrame => this;

        public override bool IsCan => false;

        public override bool IsLin => true;

        public override bool IsFlexray => false;

        public override bool IsStatistic => false;
    }
}
