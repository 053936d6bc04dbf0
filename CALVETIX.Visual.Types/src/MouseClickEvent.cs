/*
 * Tells single mouse clicks apart from double clicks, with values 0 and 1.
 */
namespace CALVETIX.Visual.Types
{
	public enum MouseClickEvent
	{
		SingleClick = 0,
		DoubleClick = 1
	}
}
