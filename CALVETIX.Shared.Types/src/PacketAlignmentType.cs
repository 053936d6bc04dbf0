/*
 * Packet alignments of 8, 16 or 32, stored as the values 0, 1 and 2, not as the widths.
 */
namespace CALVETIX.Shared.Types {
    public enum PacketAlignmentType {

        PACKET_ALIGNMENT_8,

        PACKET_ALIGNMENT_16,

        PACKET_ALIGNMENT_32,
    }
}
