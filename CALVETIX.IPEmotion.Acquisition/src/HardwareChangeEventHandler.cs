namespace CALVETIX.IPEmotion.Acquisition
{
	/// <summary>
	/// Represents the method that will handle the HardwareChange event.
	/// </summary>
	public delegate void HardwareChangeEventHandler(object sender, HardwareChangeEventArgs e);
}
