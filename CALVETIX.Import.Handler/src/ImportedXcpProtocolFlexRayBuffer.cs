/*
 * Describes one FlexRay buffer read during import: its ID and length, and its LPDU placement by
 * slot ID, offset, cycle repetition and channel. It also records which XCP packet kinds the buffer
 * carries. Each of these values, except the ID, has a matching Fixed flag stored beside it. Having
 * no access modifier, the class is internal to this assembly.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Implemantation of import type for xcp on flexray buffer
    /// </summary>
    class ImportedXcpProtocolFlexRayBuffer : IXcpProtocolFlexRayBuffer
    {
        #region IXcpProtocolFlexRayBuffer Members

        public byte BufferId { get; set; }

        public bool BufferLenFixed { get; set; }

        /// <summary>
        /// Stored as a byte, so lengths range from 0 to 255.
        /// </summary>
        public byte BufferLen { get; set; }

        public bool LpduSlotIdFixed { get; set; }

        public ushort LpduSlotId { get; set; }

        public bool LpduOffsetFixed { get; set; }

        public byte LpduOffset { get; set; }

        public bool LpduCycleRepetitionFixed { get; set; }

        public byte LpduCycleRepetition { get; set; }

        public bool LpduChannelFixed { get; set; }

        public LpduChannelType LpduChannel { get; set; }

        public PacketAssignmentType XcpPacketCmd { get; set; }

        public PacketAssignmentType XcpPacketCmdResponseOrError { get; set; }

        public PacketAssignmentType XcpPacketEventOrServiceRequest { get; set; }

        public PacketAssignmentType XcpPacketDaq { get; set; }

        public PacketAssignmentType XcpPacketStim { get; set; }

        #endregion
    }
}
