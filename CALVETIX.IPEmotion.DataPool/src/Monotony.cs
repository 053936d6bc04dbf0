/*
 * Lists the two directions of monotony, increasing and decreasing.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public enum Monotony
	{
		Increasing = 0,
		Decreasing = 1
	}
}
