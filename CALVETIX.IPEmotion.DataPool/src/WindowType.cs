/*
 * Lists the signal window types, with NoWindow as 0.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public enum WindowType
    {
        NoWindow = 0,
        Bartlett = 1,
        Blackmann = 2,
        Hamming = 3,
        Hanning = 4,
        BartlettHann = 5
    }
}
