using System;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin ui condition property with enum parameter.
	/// </summary>
    public class PluginUiConditionPropertyEnumAttribute : PluginUiConditionPropertyAttribute
	{
		/// <summary>
		/// Constructs a new instance of this class.
		/// </summary>
		/// <param name="enumType">The parameter enum type.</param>
	    public PluginUiConditionPropertyEnumAttribute(Type enumType)
		{
			EnumType = enumType;
		}

		/// <summary>
		/// The enum type that contains the allowed values for this condition property.
		/// </summary>
		public Type EnumType { get; set; }

		/// <summary>
		/// Returns the parameter value generated from specified string.
		/// </summary>
		/// <param name="valueAsString">The parameter value as string.</param>
		/// <returns>The parameter value.</returns>
	    public override Object CreateValue(String valueAsString)
		{
			// Enum.Parse is case-sensitive here and throws on unknown names or a null EnumType, so
			// bad condition text surfaces as an exception.
			return Enum.Parse(EnumType, valueAsString);
		}

	    public override string GetValueType()
	    {
	        // The full CLR type name, including namespace, serves as the value type name.
	        return EnumType.ToString();
	    }
	}
}
