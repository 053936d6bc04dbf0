/*
 * Job mode flags stored in a ushort; the bits match the single flags of DBJobMode, plus
 * IgnoreChannels at bit 6.
 */
using System;

namespace CALVETIX.Shared.Types
{

    /// <summary>
    /// Specifies the job mode.
    /// </summary>
    [Flags]
    public enum JobMode : ushort
    {
        PeriodicallyMea = (1 << 2),

        PeriodicallyRead = (1 << 3),

        BeginOfMea = (1 << 4),

        EndOfMea = (1 << 5),

        IgnoreChannels = (1 << 6),

        SingleShot = (1 << 7),
    }
}
