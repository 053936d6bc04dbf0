/*
 * Two modes, Config and Measurement; IOffsetAdjust exposes the current one through its Mode
 * property.
 */
namespace CALVETIX.Visual.Types
{
	public enum EMode
	{
		Config = 0,
		Measurement = 1
	}
}
