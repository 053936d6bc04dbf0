/*
 * Read-only filter entry made of three bytes: an index, a mask and a value.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IMalSignalDataFilter
    {
        byte FilterIndex
        {
            get;
        }

        byte FilterMask
        {
            get;
        }

        byte FilterValue
        {
            get;
        }
    }
}
