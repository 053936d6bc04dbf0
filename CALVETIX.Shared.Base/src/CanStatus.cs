/*
 * Decodes CAN controller status flags into separate booleans and renders them as text, from either
 * a raw traffic buffer or values given to the constructor. CanFdStatusFrame reuses CanStatusFrame
 * unchanged and differs only in the data type its five-argument constructor picks. Both paths end
 * in SetFlags, which only turns properties on; each constructor calls it exactly once.
 */
namespace CALVETIX.Shared.Base
{
    using System;

    using CALVETIX.Shared.Types;

    internal class CanFdStatusFrame : CanStatusFrame
    {
        public CanFdStatusFrame(byte[] buffer, int offset, DataType dataType)
            : base(buffer, offset, dataType)
        {
        }

        /// <summary>
        /// Unlike the CanStatusFrame overload, this one defaults to the filtered statistics data
        /// type.
        /// </summary>
        public CanFdStatusFrame(ushort interfaceIndex, uint identifier, byte dlc, ulong status, byte flags)
            : base(interfaceIndex, identifier, dlc, status, flags, DataType.CanFilteredTrafficDataStatistics)
        {
        }

        public CanFdStatusFrame(ushort interfaceIndex, uint identifier, byte dlc, ulong status, byte flags, DataType dataType)
            : base(interfaceIndex, identifier, dlc, status, flags, dataType)
        {
        }
    }

    internal class CanStatusFrame : CanBaseFrame, ICanStatusFrame
    {
        public CanStatusFrame(byte[] buffer, int offset, DataType dataType)
            : base(buffer, offset, dataType)
        {
            // Status types carry the flags at PosFlags, statistics types at the first data byte.
            // For any other data type, Flags is not assigned here before it is decoded.
            switch (dataType)
            {
                case DataType.CanTrafficDataStatus:
                case DataType.CanFilteredTrafficDataStatus:
                    this.Flags = BitConverter.ToUInt16(buffer, offset + this.PosFlags);
                    break;

                case DataType.CanTrafficDataStatistics:
                case DataType.CanFilteredTrafficDataStatistics:
                    this.Flags = BitConverter.ToUInt16(buffer, offset + this.PosFirstData);
                    break;
            }

            this.SetFlags(this.Flags);
        }

        public CanStatusFrame(ushort interfaceIndex, uint identifier, byte dlc, ulong status, byte flags)
            : this(interfaceIndex, identifier, dlc, status, flags, DataType.CanTrafficDataStatistics)
        {
        }

        public CanStatusFrame(ushort interfaceIndex, uint identifier, byte dlc, ulong status, byte flags, DataType dataType)
            : base(dataType)
        {
            byte[] idBytes = BitConverter.GetBytes(identifier);

            // 0 is the status frame marker, the same value FrameType returns.
            this.FrameDataBytes[this.PosType] = 0;
            // The DLC is clamped to MaxPayloadDataLength.
            this.FrameDataBytes[this.PosDlc] = Math.Min(dlc, MaxPayloadDataLength);

            Array.Copy(BitConverter.GetBytes(status), 0, this.FrameDataBytes, this.PosFirstData, 8);
            // Flags arrive as a byte here, so this path can only set the four chip status bits.
            // Buffer overflow (0x0700) and communication error (0xF000) need the 16-bit flags read
            // from a buffer.
            this.FrameDataBytes[this.PosFlags] = flags;
            this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);
            Array.Copy(idBytes, 0, this.FrameDataBytes, this.PosId, idBytes.Length);

            this.SetFlags(flags);
        }

        /// <summary>
        /// Each bit group sets its property only when present, and nothing resets one, so several
        /// can be true at once. Example: 0x0102 sets ChipStatusErrorWarning and BufferOverflow.
        /// </summary>
        private void SetFlags(ushort flags)
        {
            if ((flags & 0x01) != 0)
            {
                this.ChipStatusErrorActive = true;
            }

            if ((flags & 0x02) != 0)
            {
                this.ChipStatusErrorWarning = true;
            }

            if ((flags & 0x04) != 0)
            {
                this.ChipStatusErrorPassive = true;
            }

            if ((flags & 0x08) != 0)
            {
                this.ChipStatusErrorOffline = true;
            }

            if ((flags & 0x0700) != 0)
            {
                this.BufferOverflow = true;
            }

            if ((flags & 0xf000) != 0)
            {
                this.CommunicationError = true;
            }
        }

        /// <summary>
        /// Sealed so that derived frames such as CanFdStatusFrame keep the base flags position.
        /// </summary>
        protected override sealed int PosFlags
        {
            get { return base.PosFlags; }
        }

        public override bool IsCan
        {
            get { return true; }
        }

        public bool ChipStatusErrorActive { get; private set; }

        public bool ChipStatusErrorWarning { get; private set; }

        public bool ChipStatusErrorPassive { get; private set; }

        public bool ChipStatusErrorOffline { get; private set; }

        public bool BufferOverflow { get; private set; }

        public bool CommunicationError { get; private set; }

        public override string ToString()
        {
            string statusMetaData = string.Empty;

            // Only the statistics data types prefix the interface number. Status types print just
            // "Status:" followed by the active flags in a fixed order.
            switch (this.DataType)
            {
                case DataType.CanTrafficDataStatistics:
                case DataType.CanFilteredTrafficDataStatistics:
                    statusMetaData = $"{this.InterfaceNo} ";
                    break;
            }

            statusMetaData += "Status:";

            if (this.ChipStatusErrorActive)
            {
                statusMetaData += " chip status error active";
            }

            if (this.ChipStatusErrorWarning)
            {
                statusMetaData += " chip status error warning";
            }

            if (this.ChipStatusErrorPassive)
            {
                statusMetaData += " chip status error passive";
            }

            if (this.ChipStatusErrorOffline)
            {
                statusMetaData += " chip status error offline";
            }

            if (this.BufferOverflow)
            {
                statusMetaData += " buffer overflow";
            }

            if (this.CommunicationError)
            {
                statusMetaData += " communication error";
            }

            return statusMetaData;
        }

        public override string ToTrafficAsciiString()
        {
            return this.ToString();
        }

        public override byte FrameType
        {
            get { return 0; }
        }

        public override byte Dlc { get { return 0; } }

        public override bool IsStatus
        {
            get { return true; }
        }

        public override ICanStatusFrame CanStateFrame
        {
            get { return this; }
        }
    }
}
