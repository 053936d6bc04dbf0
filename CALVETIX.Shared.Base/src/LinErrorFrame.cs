/*
 * LIN error frame built on the CAN error frame base. It is either parsed from a buffer by that
 * base or assembled from its fields.
 */
namespace CALVETIX.Shared.Base
{
    using System;
    using CALVETIX.Shared.Types;

    internal class LinErrorFrame : CanErrorFrame
    {
        public LinErrorFrame(byte[] buffer, int offset, DataType dataType, byte type)
            : base(buffer, offset, dataType, type)
        {
        }

        public LinErrorFrame(ushort interfaceIndex, uint identifier, byte dlc, bool isTransmit, byte[] payloadData)
            : base(DataType.ErrorLIN)
        {
            // The message type is set on the base first; only the copy written into the frame
            // bytes gets bit 7 added.
            var type = GetMessageType(false, isTransmit, true);
            SetMessageType(type);
            type |= 0x80;
            var idData = BitConverter.GetBytes(identifier);

            FrameDataBytes[PosType] = type;
            // The interface index is one-based here and stored zero-based in the frame.
            FrameDataBytes[PosInterface] = (byte)(interfaceIndex - 1);

            if (payloadData != null)
            {
                // The DLC byte is capped at MaxPayloadDataLength. With no payload, the DLC byte is
                // not written.
                FrameDataBytes[PosDlc] = Math.Min(dlc, MaxPayloadDataLength);
                Array.Copy(payloadData, 0, FrameDataBytes, PosFirstData, dlc);
            }

            Array.Copy(idData, 0, FrameDataBytes, PosId, idData.Length);
        }

        public override bool IsLin => true;

        public override bool IsCan => false;
    }
}
