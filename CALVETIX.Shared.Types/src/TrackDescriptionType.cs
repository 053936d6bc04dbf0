/*
 * Track description modes OFF, TRACK and SHIFT and their driver variants, values 0 to 4.
 */
namespace CALVETIX.Shared.Types {
    public enum TrackDescriptionType {

        OFF,

        TRACK,

        SHIFT,

        TRACK_DRIVER,

        SHIFT_DRIVER,
    }
}
