/*
 * Declares video frame width, height and codec name.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface IVideoProperties
    {
        int Width { get; }
        int Height { get; }
        string CodecIdName { get; }
    }
}
