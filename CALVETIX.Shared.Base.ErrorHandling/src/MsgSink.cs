using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Where a message of the message log goes; sinks combine.</summary>
    [Flags]
    public enum MsgSink
    {
        /// <summary>The output window and the message log file.</summary>
        MsgSinkOutputWindow = 0x1,
        /// <summary>The trace file.</summary>
        MsgSinkTrace = 0x2,
        All = 0xFFFF
    }
}
