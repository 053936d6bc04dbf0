/*
 * Declares a single value holding a settable double, with settable display digits.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface INumericSingleValue : ISingleValue
    {
        double Value { get; set; }
        int DigitsAfterDecimalPoint { get; set; }
    }
}
