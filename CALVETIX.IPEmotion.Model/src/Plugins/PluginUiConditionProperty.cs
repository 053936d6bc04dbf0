using System;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// This Attribute should be used to show/hide properties conditional in UI
	/// </summary>
	[AttributeUsage(AttributeTargets.Property,AllowMultiple  = true, Inherited = false)]  
	public class PluginUiConditionPropertyAttribute : Attribute
	{
		/// <summary>
		/// returns a value for the value type, these value types are implemented in the plugin framework 
		/// but the implementation of the type of conditionProperty must live in the plugin itself, the
		/// plugin framework simply instantiate the conditonProperty.
		/// </summary>
		/// <param name="valueAsString"></param>
		/// <returns></returns>
		public virtual object CreateValue(string valueAsString)
		{
			// The base attribute creates no value. Subclasses return null for text they cannot
			// parse.
			return null;
		}

		/// <summary>
		/// returns the type of the value
		/// </summary>
		/// <returns></returns>
		public virtual string GetValueType() { return String.Empty; }
	}

	/// <summary>
	/// A Value of a boolean condition property
	/// </summary>
	public class PluginUiConditionPropertyBooleanAttribute : PluginUiConditionPropertyAttribute
	{
		/// <summary>
		/// This method returns the value of Boolean type
		/// </summary>
		/// <param name="valueAsString"></param>
		/// <returns></returns>
		public override object CreateValue(string valueAsString)
		{
			bool boolValue;
			// Only text that bool.TryParse accepts gives a value, and anything else gives null.
			if (bool.TryParse(valueAsString, out boolValue))
			{
				return boolValue;
			}
			return null;
		}

		/// <summary>
		/// returns the type of the value
		/// </summary>
		/// <returns></returns>
		public override string GetValueType()
		{
			return "bool";
		}
	}
}
