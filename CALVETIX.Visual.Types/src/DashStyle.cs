/*
 * Dash patterns for drawn lines, from Solid through DashDotDot, with fixed values 0 to 4.
 */
namespace CALVETIX.Visual.Types
{
	public enum DashStyle
	{
		Solid = 0,
		Dash = 1,
		Dot = 2,
		DashDot = 3,
		DashDotDot = 4
	}
}
