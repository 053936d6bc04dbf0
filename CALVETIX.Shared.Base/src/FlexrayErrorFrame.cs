/*
 * FlexRay error frame with no payload, reported as frame type 4 with a DLC of 0 and the text
 * "ErrorFrame".
 */
namespace CALVETIX.Shared.Base
{
    using CALVETIX.Shared.Types;

    internal class FlexrayErrorFrame : FlexrayBaseFrame, ICanErrorFrame
    {
        public FlexrayErrorFrame(byte[] buffer, int offset, DataType dataType, byte type)
            : base(buffer, offset, dataType)
        {
        }

        /// <summary>
        /// Passes no payload, so the base constructor writes neither a DLC byte nor data.
        /// </summary>
        public FlexrayErrorFrame(ushort interfaceIndex, ushort frameId, byte cycleCount, ushort dataCount)
            : base(interfaceIndex, frameId, cycleCount, dataCount, null)
        {
            // The error marker is kept both as the message type and in the raw type byte, so both
            // views agree.
            byte errorMarker = this.GetMessageType(false, false, true);
            this.SetMessageType(errorMarker);
            this.FrameDataBytes[this.PosType] = errorMarker;
        }

        public override string ToString()
        {
            return "ErrorFrame";
        }

        public override string ToTrafficAsciiString()
        {
            return this.ToString();
        }

        public override byte FrameType
        {
            get { return 4; }
        }

        public override byte Dlc { get { return 0; } }
    }
}
