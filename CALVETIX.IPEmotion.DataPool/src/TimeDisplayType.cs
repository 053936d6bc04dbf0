/*
 * Lists the time display modes: global default, absolute and relative.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public enum TimeDisplayType
    {
        GlobalDefault = 0,

        Absolute = 1,

        Relative = 2
    }
}
