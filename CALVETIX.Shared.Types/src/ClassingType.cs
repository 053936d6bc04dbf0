/*
 * Classing modes for sorting and counting, pinned to explicit values 0 to 7 so stored numbers keep
 * their meaning.
 */
namespace CALVETIX.Shared.Types {

    /// <summary>
    /// Classification mode for sortings and counting.
    /// </summary>
    public enum ClassingType
    {
        RandomSampleCount               = 0,
        VonBisCount                     = 1,
        VonNachCount                    = 2,
        LevelCrossingCount              = 3,
        Rainflow                        = 4,
        TimeAtLevel                     = 5,
        RandomSampleCountCompound       = 6,
        TimeAtLevelCompound             = 7
    }
}
