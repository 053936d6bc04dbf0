using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Options for mal templates.
    /// This type is serialized in the binary format. Its values are hard coded. Do not change!
    /// </summary>
    [Flags]
    public enum TemplateOptions : uint
    {
        /// <summary>
        /// Each option is a single bit, so options combine with bitwise OR; None = 0 means no
        /// option set.
        /// </summary>
        None                    = 0x00000000,
        OdtOptimization         = 0x00000001,
        FormulaOwner            = 0x00000002,
        DaqListPolling          = 0x00000004,
        BitMaskOptimization     = 0x00000008,
        DaqListPollingMultiple  = 0x00000010,
        OdtSignalSplitting      = 0x00000020,
    }
}
