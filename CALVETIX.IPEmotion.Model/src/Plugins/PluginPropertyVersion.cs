/*
 * Version number held as a double. Input is read with '.' as the decimal separator whatever the
 * culture. It is checked against a value list or a range, without resolution or tolerance
 * matching, and displayed with one decimal place.
 */
using System;
using System.Globalization;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    public class PluginPropertyVersion : PluginPropertyDouble
    {
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            double readValue;

            // A double is taken as it is. Other input is parsed as text with NumberStyles.Any and
            // a '.' separator, so "1.5" reads as 1.5 under any culture.
            if (!(value is double))
            {
                NumberFormatInfo numFormat = new NumberFormatInfo();
                numFormat.NumberDecimalSeparator = ".";
                if (!Double.TryParse(value.ToString(), NumberStyles.Any, numFormat, out readValue))
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                    return null;
                }
            }
            else
                readValue = (double)value;

            if (this.ValueList != null)
            {
                foreach (PluginValue pValue in this.ValueList)
                {
                    if (readValue == (double)(pValue.Value))
                        return readValue;
                }
                errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (readValue < this.MinValue || readValue > this.MaxValue)
            {
                errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                return null;
            }
            
            return readValue;

        }
        public override string GetDisplayValue(object value)
        {
            double doubleValue = (double)value;
            NumberFormatInfo numFormat = new NumberFormatInfo();
            numFormat.NumberDecimalSeparator = ".";
            // "F1" with '.' renders 2 as "2.0" and 1.5 as "1.5".
            return doubleValue.ToString("F1", numFormat);
        }
    }
}
