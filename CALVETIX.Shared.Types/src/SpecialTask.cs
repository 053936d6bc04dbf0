/*
 * Special tasks: GPS position, altitude and state, UTC time parts and mono audio, with explicit
 * values 0 to 13; Nothing is 0, so an unset value means no task.
 */
namespace CALVETIX.Shared.Types {

    /// <summary>
    /// The special tasks.
    /// </summary>
    public enum SpecialTask {

        Nothing = 0,
        GpsLongitudeDegrees = 1,
        GpsLongitudeFormatNmeaRaw = 2,
        GpsLatitudeDegrees = 3,
        GpsLatitudeFormatNmeaRaw = 4,
        GpsAltitude = 5,
        GpsState = 6,
        UtcHour = 7,
        UtcMinute = 8,
        UtcSecond = 9,
        UtcDay = 10,
        UtcMonth = 11,
        UtcYear = 12,
        AudioMono = 13,
    };
}
