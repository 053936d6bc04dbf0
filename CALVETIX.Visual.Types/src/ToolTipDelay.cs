/*
 * Tooltip delay choices, from Off through Fast and Normal to Long.
 */
namespace CALVETIX.Visual.Types
{
	public enum ToolTipDelay
	{
		Off = 0,
		Fast = 1,
		Normal = 2,
		Long = 3
	}
}
