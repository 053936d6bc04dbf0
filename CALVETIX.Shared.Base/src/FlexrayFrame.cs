/*
 * FlexRay data frame with a receive or transmit direction, a DLC and a payload. It is read from a
 * buffer or built from values, and rendered in two text formats.
 */
namespace CALVETIX.Shared.Base
{
    using System.Text;

    using CALVETIX.Shared.Types;

    /// <summary>
    /// This is a flexray interface message
    /// </summary>
    internal class FlexrayFrame : FlexrayBaseFrame, IFlexrayFrame
    {
        public FlexrayFrame(byte[] buffer, int offset, DataType dataType, byte type)
            : base(buffer, offset, dataType)
        {
            // The direction comes from the type parameter rather than from the buffer.
            this.Dlc = buffer[offset + this.PosDlc];
            this.SetMessageType(type);
        }

        public FlexrayFrame(ushort interfaceIndex, ushort frameId, byte cycleCount, ushort dataCount, bool isTransmit, byte[] payloadData)
            : base(interfaceIndex, frameId, cycleCount, dataCount, payloadData)
        {
            byte messageType = this.GetMessageType(false, isTransmit, false);
            this.SetMessageType(messageType);
            this.FrameDataBytes[this.PosType] = messageType;

            // Dlc keeps dataCount cast to a byte, while the base constructor copies at most
            // MaxPayloadDataLength bytes of payload.
            this.Dlc = (byte)dataCount;
        }

        public string Data { get; }

        /// <summary>
        /// Returns 1 for received, 2 for transmitted, and 0 when the message type marks neither.
        /// </summary>
        public override byte FrameType 
        {
            get 
            {
                if (this.IsRx)
                {
                    return 1;
                }

                if (this.IsTx)
                {
                    return 2;
                }

                return 0;
            } 
        }

        public override byte Dlc { get; }

        public override string ToTrafficAsciiString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.AppendFormat("Fr RMSG ");

            if (this.DataType == DataType.FlexrayTrafficDataRingbuffer)
            {
                stringBuilder.AppendFormat("{0} ", this.InterfaceNo);
            }

            // Format index 3 is the direction. The order is identifier and cycle in hex, then
            // direction, five zero columns and the decimal DLC twice. Example: id 0x1A, cycle 5,
            // received, bytes 01 FF gives "Fr RMSG 1A 5 Rx 0 0 0 0 0 2 2 01 FF".
            stringBuilder.AppendFormat("{0:X} {1:X} {3} 0 0 0 0 0 {2} {2}",
                this.Identifier,
                this.Cycle,
                this.Dlc,
                this.IsRx ? "Rx" : "Tx");

            for (byte i = 0; i < this.Dlc; i++)
            {
                stringBuilder.AppendFormat(" {0:X2}", this.DataBytes[i]);
            }

            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (this.DataType == DataType.FlexrayTrafficDataRingbuffer)
            {
                stringBuilder.AppendFormat("{0} ", this.InterfaceNo);
            }

            // The same frame prints as "1A 5 Rx d 2 01 FF", with the cycle in decimal.
            stringBuilder.AppendFormat("{0:X} {1} {3} d {2}", this.Identifier, this.Cycle, this.Dlc, this.IsRx ? "Rx" : "Tx");

            for (byte i = 0; i < this.Dlc; i++)
            {
                stringBuilder.AppendFormat(" {0:X2}", this.DataBytes[i]);
            }

            return stringBuilder.ToString();
        }
    }
}
