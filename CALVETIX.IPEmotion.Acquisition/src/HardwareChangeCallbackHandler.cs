using System.Runtime.InteropServices;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>Represents a callback-method for hardware-change events, i.e., status changes during hardware detection, reset, initialization, ...</summary>
	/// <param name="mode">The hardware-change type for which the callback was generated.
	/// <para>Possible values:
	/// <br /><c>0</c> : Hardware detection
	/// <br /><c>1</c> : Hardware exit
	/// <br /><c>2</c> : Hardware reset
	/// <br /><c>3</c> : Hardware initialization
	/// <br /><c>4</c> : Hardware synchronization
	/// <br /><c>5</c> : Hardware time-slot mapping
	/// <br /><c>6</c> : Shunt check manual run
	/// <br /><c>7</c> : Shunt check active
    /// <br /><c>8</c> : Offset compensation manual run
	/// <br /><c>9</c> : Offset compensation active</para>
	/// </param>
	/// <param name="id">A use-specific identification which was given to the kernel by the user as an execution parameter.
	/// Maximum <c>65,535</c>.</param>
	/// <param name="description">A unicode text string with information about the hardware initiator e.g. the
	/// serial and type numbers of the hardware being used.</param>
	public delegate void HardwareChangeCallbackHandler(uint mode, uint id, [MarshalAs(UnmanagedType.LPWStr)] string description);
}
