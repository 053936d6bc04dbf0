/*
 * Line orientations: horizontal, vertical and the two diagonals, Slant and BackSlant.
 */
namespace CALVETIX.Visual.Types
{
	public enum LineDirection
	{
		Horizontal = 0,
		Vertical = 1,
		Slant = 2,
		BackSlant = 3
	}
}
