using System.Runtime.InteropServices;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>Represents a callback-method for inputting double and integer information, regardless of usage, into the data stream.
    /// See the item kernel's documentation for notes about its location and timing within the stream.</summary>
    /// <param name="fileTime">The time of the limit action in days after "01 Jan 1601 00:00:00" multiplied by 10<sup>7</sup>.</param>
    /// <param name="type">The type of the output message.
    /// <para>Possible values:
    /// <br /><c>0</c> : 'outo_info'
    /// <br /><c>1</c> : 'outo_infomap'
    /// <br /><c>2</c> : 'outo_warning'
    /// <br /><c>3</c> : 'outo_warnmap'
    /// <br /><c>4</c> : 'outo_error'
    /// <br /><c>5</c> : 'outo_errormap'
    /// <br /><c>6</c> : 'outo_fatalerror'
    /// <br /><c>7</c> : 'outo_status'
    /// </para></param>
    /// <param name="message">A unicode text string used to identify the data type.</param>
    /// <param name="objectId">The object's externally defined identification, as defined in the property group 'Questions' when it is used.</param>
	public delegate void OutputDataCallbackHandler(long fileTime, ushort type, [MarshalAs(UnmanagedType.LPWStr)] string message, uint objectId);
}
