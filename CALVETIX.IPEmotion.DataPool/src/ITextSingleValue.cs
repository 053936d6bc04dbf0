/*
 * Declares a single value holding settable text.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface ITextSingleValue : ISingleValue
    {
        string Value { get; set; }
    }
}
