using System;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>What the ErrorHandler writes of an error to the logfile.</summary>
    [Flags]
    public enum LogfileFlags
    {
        Disable = 0,
        WriteMessage = 0x1,
        WriteWithTag = 0x2,
        WriteCode = 0x4,
        WriteInfoList = 0x8
    }
}
