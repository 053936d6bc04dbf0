/*
 * Picks the start or end cap of a line, with fixed values 0 and 1.
 */
namespace CALVETIX.Visual.Types
{
	public enum ArrowCap
	{
		StartCap = 0,
		EndCap = 1
	}
}
