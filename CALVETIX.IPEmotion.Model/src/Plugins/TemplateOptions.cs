/*
 * Template option flags. Each named entry is one bit, so options combine with |, and None (0)
 * means no option is set.
 */
using System;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Flags for the templates options.
    /// </summary>
    [Flags]
    public enum TemplateOptions : uint
    {
        None = 0x0000,
        OdtOptimization = 0x0001,
        FormulaOwner = 0x0002,
        DaqListPolling = 0x0004,
        BitMaskOptimization = 0x0008,
        DaqListPollingMultiple = 0x0010,
        OdtSignalSplitting = 0x0020
    }
}
