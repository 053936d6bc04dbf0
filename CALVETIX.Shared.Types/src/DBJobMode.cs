/*
 * Flag bits for when a database job runs, with named sums of the begin, end, periodic and
 * single-shot bits.
 */
using System;

namespace CALVETIX.Shared.Types {
    [Flags]
    public enum DBJobMode {
        BEGIN_OF_MEA = (1 << 4),
        END_OF_MEA = (1 << 5),
        /// <summary>
        /// PERIODICALLY is 8 + 4 = 12, the same as PREAD plus PMEA; the sums add disjoint bits,
        /// e.g. BEGIN_END_OF_MEA_PERIODICALLY = 16 + 32 + 12 = 60.
        /// </summary>
        PERIODICALLY = ((1 << 3) + (1 << 2)),
        BEGIN_OF_MEA_PERIODICALLY = (BEGIN_OF_MEA + PERIODICALLY),
        END_OF_MEA_PERIODICALLY = (END_OF_MEA + PERIODICALLY),
        BEGIN_END_OF_MEA = (BEGIN_OF_MEA + END_OF_MEA),
        BEGIN_END_OF_MEA_PERIODICALLY = (BEGIN_OF_MEA + END_OF_MEA + PERIODICALLY),
        PREAD = (1 << 3),
        PMEA = (1 << 2),
        SINGLESHOT = (1 << 7),
        SINGLESHOT_PREAD = (SINGLESHOT + PREAD),
        SINGLESHOT_PMEA = (SINGLESHOT + PMEA),
        SINGLESHOT_BOM = (SINGLESHOT + BEGIN_OF_MEA)
    }
}
