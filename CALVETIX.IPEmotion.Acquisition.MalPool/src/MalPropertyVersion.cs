using System;
using System.Globalization;
using CALVETIX.IPEmotion.Acquisition.MalApi;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I describe the version number of a configuration element in the mal</para>
    /// </summary>
    public class MalPropertyVersion : MalPropertyDouble
    {
        public override object GetCheckedValue(object value, ref String errorDescription)
        {
            double version;

            if (!(value is double))
            {
                // A fixed "." separator makes parsing independent of the user's culture, so "1.5"
                // is read as 1.5 even where the comma is the decimal separator.
                NumberFormatInfo formatProvider = new NumberFormatInfo();
                formatProvider.NumberDecimalSeparator = ".";
                if (!(Double.TryParse(value.ToString(), NumberStyles.Any & ~NumberStyles.AllowThousands, formatProvider, out version)))
                {
                    errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                    return null;
                }
            }
            else
            {
                version = (double)value;
            }

            // --- check the number against the allowed values 
            if (ValueList != null)
            {
                foreach (MalValue mi in ValueList)
                {
                    // Exact double equality is used, so 1.1 must match a list entry bit for bit.
                    if (version == (double)mi.Value)
                        return version;
                }

                // --- set the error message
                errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // --- check the number against the min max
            if (version < MinValue || version > MaxValue)
            {
                // --- set the error message
                errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
                return null;
            }

            return version;
        }


        public override string GetDisplayValue(object value)
        {
            double version = (double)value;
            NumberFormatInfo formatProvider = new NumberFormatInfo();
            formatProvider.NumberDecimalSeparator = ".";
            // Always one decimal place with ".", so 2 displays as "2.0" and 1.25 is rounded to one
            // decimal place.
            return version.ToString("F1", formatProvider);
        }
    }
}
