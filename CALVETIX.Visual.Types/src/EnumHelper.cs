using System;
using System.ComponentModel;
using System.Reflection;

namespace CALVETIX.Visual.Types
{
	/// <summary>
	/// Extentions for Enum Types
	/// </summary>
	public static class EnumHelper
	{
		/// <summary>
		/// Gets description from the provided Enum
		/// </summary>
		/// <param name="en">Provided Enumeration</param>
		/// <returns>Description</returns>
		public static string GetDescription(Enum en)
		{
			// For a combined flags value or an undefined number, ToString yields no single member
			// name, so GetMember finds nothing and the plain ToString text is returned.
			var type = en.GetType();
			var memInfo = type.GetMember(en.ToString());

			if (memInfo.Length > 0)
			{
				object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (attrs.Length > 0)
					return ((DescriptionAttribute)attrs[0]).Description;
			}
			return en.ToString();
		}

		/// <summary>
		/// Gets value from corresponding description
		/// </summary>
		/// <typeparam name="T">Enum type</typeparam>
		/// <param name="description">The description.</param>
		/// <returns>Value</returns>
		/// <exception cref="System.ArgumentException">Not found. - description</exception>
		/// <exception cref="System.InvalidOperationException"></exception>
		public static T GetValueFromDescription<T>(string description)
		{
			var type = typeof(T);
			// Checked at run time because the generic parameter carries no enum constraint.
			if (!type.IsEnum) throw new InvalidOperationException();
			// GetFields also returns the enum's value__ instance field, which is only reached when
			// nothing earlier matched.
			foreach (var field in type.GetFields())
			{
				// A field with a Description matches only on that text, never on its own name;
				// fields without one match on their name.
				if (Attribute.GetCustomAttribute(field,
				                                 typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
				{
					if (attribute.Description == description)
						return (T)field.GetValue(null);
				}
				else if (field.Name == description)
					return (T)field.GetValue(null);
			}

			// The description is passed as the parameter name, so the exception reports it there
			// rather than in the message.
			throw new ArgumentException("Not found.", description);
		}
	}
}
