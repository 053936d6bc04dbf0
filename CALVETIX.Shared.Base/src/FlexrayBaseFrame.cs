/*
 * Base for FlexRay traffic frames. It reads identifier, interface, cycle and flags from a raw
 * buffer, or writes them with the payload into FrameDataBytes for a ring-buffer frame. The fixed
 * positions below are sealed so every derived frame shares one layout.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    using CALVETIX.Shared.Types;

    internal abstract class FlexrayBaseFrame : BaseTrafficData
    {
        protected FlexrayBaseFrame(DataType dataType)
            : base(dataType)
        {
        }

        protected FlexrayBaseFrame(byte[] buffer, int offset, DataType dataType)
            : this(dataType)
        {
            this.SetIdentifier(BitConverter.ToUInt16(buffer, offset + this.PosId), false);

            // Only ring-buffer frames carry an interface number. It is stored zero-based, so 0
            // reads as interface 1.
            if (dataType == DataType.FlexrayTrafficDataRingbuffer)
            {
                this.InterfaceNo = buffer[offset + this.PosInterface] + 1;
            }

            this.Cycle = buffer[offset + this.PosCycleCount];
            this.Flags = BitConverter.ToUInt16(buffer, offset + this.PosFlags);

            Array.Copy(buffer, offset + 2, this.DataBytes, 0, this.DataBytes.Length);
        }

        /// <summary>
        /// The DLC byte and payload are written only when payloadData is given, and payloadData
        /// must hold at least the clamped count.
        /// </summary>
        protected FlexrayBaseFrame(ushort interfaceIndex, ushort frameId, byte cycleCount, ushort dataCount, byte[] payloadData)
            : this(DataType.FlexrayTrafficDataRingbuffer)
        {
            this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);
            this.FrameDataBytes[this.PosCycleCount] = cycleCount;

            if (payloadData != null)
            {
                // The payload is clamped to MaxPayloadDataLength bytes.
                byte byteCount = (byte)Math.Min(dataCount, MaxPayloadDataLength);
                this.FrameDataBytes[this.PosDlc] = byteCount;

                Array.Copy(payloadData, 0, this.FrameDataBytes, this.PosFirstData, byteCount);
            }

            byte[] idBytes = BitConverter.GetBytes(frameId);
            Array.Copy(idBytes, 0, this.FrameDataBytes, this.PosId, idBytes.Length);

            this.SetIdentifier(frameId, false);
            this.Cycle = cycleCount;
            this.InterfaceNo = interfaceIndex;
        }

        /// <summary>
        /// Flags take two bytes at 256 and the identifier two at 258, followed by the cycle count
        /// at 260 and the interface at 261.
        /// </summary>
        protected override sealed int PosFlags
        {
            get { return 256; }
        }

        protected override sealed int PosId
        {
            get { return 258; }
        }

        private int PosCycleCount
        {
            get { return 260; }
        }

        protected override sealed int PosInterface
        {
            get { return 261; }
        }

        public override bool IsStatistic
        {
            get { return false; }
        }

        public override bool IsCan
        {
            get { return false; }
        }

        public override bool IsLin
        {
            get { return false; }
        }

        public override bool IsFlexray
        {
            get { return true; }
        }
    }
}
