/*
 * FlexRay channel references where ChannelAB, 3, combines the bits of ChannelA 1 and ChannelB 2.
 */
namespace CALVETIX.Shared.Types {
    public enum FlexRayChannelRef {

        ChannelA = 1,

        ChannelB = 2,

        ChannelAB = 3,
    }
}
