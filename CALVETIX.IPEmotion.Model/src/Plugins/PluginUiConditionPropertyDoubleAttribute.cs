using System;
using System.Globalization;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// Represents a plugin UI condition property with double parameter.
	/// </summary>
    public class PluginUiConditionPropertyDoubleAttribute : PluginUiConditionPropertyAttribute
	{
		/// <summary>
		/// Creates new condition property value from string.
		/// </summary>
		/// <param name="valueAsString">The condition property value as string.</param>
		/// <returns>The generated condition property value.</returns>
        public override Object CreateValue(String valueAsString)
		{
			// TryParse uses the invariant culture, so the decimal separator is a point; text
			// that does not parse yields null.
			double retVal = 0;
			if (Double.TryParse(valueAsString, NumberStyles.Float, CultureInfo.InvariantCulture, out retVal) == true)
			{
				return retVal;
			}
			else
			{
				// Callers get null rather than an exception for unparsable text, unlike the enum
				// variant.
				return null;
			}
        }

        /// <summary>
        /// Returns the value type name
        /// </summary>
        /// <returns>Type name</returns>
        public override String GetValueType()
        {
            // This name is returned in place of the CLR type name.
            return "double";
        }
    }
}
