/*
 * Lists the search directions, up and down.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public enum SearchDirection
    {
        Up = 0,
        Down = 1
    }
}
