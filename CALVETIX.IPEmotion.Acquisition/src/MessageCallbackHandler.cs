using System.Runtime.InteropServices;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Represents a callback-method for messages inside of acquisition kernel process.
    /// </summary>
    /// <param name="fileTime">The time of the status event in days after "01 Jan 1601 00:00:00" multiplied by 10<sup>7</sup>.</param>
    /// <param name="type">The type of the status message.
    /// <para> Possible values:
    /// <br /><c>0</c> : 'info'
    /// <br /><c>1</c> : 'infomap'
    /// <br /><c>2</c> : 'warning'
    /// <br /><c>3</c> : 'warnmap'
    /// <br /><c>4</c> : 'error'
    /// <br /><c>5</c> : 'errormap'
    /// <br /><c>6</c> : 'fatalerror'
    /// <br /><c>7</c> : 'status'
    /// </para></param>
    /// <param name="message">A unicode text string with information about the status message.</param>
    /// <param name="source">A unicode text string with information about the error initiator e.g. the
    /// hardware and its serial and type numbers.</param>
    public delegate void MessageCallbackHandler(long fileTime, ushort type, [MarshalAs(UnmanagedType.LPWStr)] string message, [MarshalAs(UnmanagedType.LPWStr)] string source);
}
