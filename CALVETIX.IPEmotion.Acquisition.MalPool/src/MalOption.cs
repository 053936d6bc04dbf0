using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Base class for all options.
	/// <para>
	/// See remarks.
	/// </para>
	/// </summary>
	/// <remarks>
	/// For every option type <c>Option&lt;Type&gt;</c> handled in subclasses the functions <see cref="GetCheckedValue"/>,
	/// <see cref="SetInitValue"/> and <see cref="GetMemberValue"/> and property <see cref="InitValue"/> have to be implemented.
	/// </remarks>
	public abstract class MalOption : MalPoolObject
	{
		/// <summary>
		/// Parameter name for common caption parameter.
		/// </summary>
		public const string PARAMETER_CAPTION = "caption";

		/// <summary>
		/// Parameter name for common description parameter.
		/// </summary>
		public const string PARAMETER_DESCRIPTION = "description";

		/// <summary>
		/// Parameter name for common configuration mode parameter.
		/// </summary>
		public const string PARAMETER_CONFIGURATION = "configuration";

		/// <summary>
		/// Parameter name for common initial value.
		/// </summary>
		public const string PARAMETER_INIT_VALUE = "initValue";

		/// <summary>
		/// The type of this option.
		/// </summary>
		public virtual MalOptionType OptionType { get { return MalOptionType.UNDEFINED; } }

		/// <summary>
		/// The string representation of the option type.
		/// </summary>
		public string OptionTypeString { get { return OptionType.ToString(); } }

		/// <summary>
		/// Display name for this option used in GUIs.
		/// </summary>
		public string Caption
		{
			get { return GetValue(PARAMETER_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_CAPTION, value); }
		}

		/// <summary>
		/// Additional description explaining this option used in tool tips.
		/// </summary>
		public string Description
		{
			get { return GetValue(PARAMETER_DESCRIPTION, String.Empty); }
			set { ChangeValue(PARAMETER_DESCRIPTION, value); }
		}

		/// <summary>
		/// Marks this option to be only configurable at scanning (=true) or not yet at scanning (=false) or later (=not defined).
		/// </summary>
		public bool Configuration
		{
			get { return GetValue(PARAMETER_CONFIGURATION, false); }
			set { ChangeValue(PARAMETER_CONFIGURATION, value); }
		}

		/// <summary>
		/// Gets or sets a list of possible values. They will be displayed as sequence in GUIs.
		/// </summary>
		public MalValueList ValueList
		{
			get
			{
				// Returns the first value list child only; any further value list children are
				// ignored.
				foreach (ParamObject child in ChildList)
				{
					if (child is MalValueList)
					{
						return child as MalValueList;
					}
				}
				return null;
			}
			set
			{
				// Removing before adding keeps at most one value list child; assigning null just
				// removes the existing one.
				if (ValueList != null)
				{
					ChildList.Remove(ValueList);
				}
				if (value != null)
				{
					AddChild(value);
				}
			}
		}

		/// <summary>
		/// The initial value (can be null).
		/// Use <see cref="GetCheckedValue"/> to check if the value meets the option constraints.
		/// If no initial value is returned the value is used on scanning from the project or a saved setup and <see cref="SetMemberValue"/> is called for intializing it.
		/// </summary>
		public virtual object InitValue
		{
			// Base options have no initial value; subclasses override this to read their stored
			// init value.
			get { return null; }
			set { }
		}

		#region Abstract boundary members

		/// <summary>
		/// Sets the initial value from this option to your configuration data container.
		/// <para>
		/// Be aware that throwing exceptions in the implementation of this method leads to IPEmotion failing completionly.
		/// </para>
		/// </summary>
		/// <param name="malDescription">The data container instance to write <b>Key and Value</b> to.</param>
		/// <exception cref="ParameterValueInvalidException">The init value is in wrong format.</exception>
		public virtual void SetInitValue(ParamObject malDescription)
		{
			// Get the initial value (formats to boundary value even if it is wrong).
			string errorDescription = String.Empty;

			// A null result means the init value failed the constraints; the error text comes back
			// through the ref parameter.
			object checkedValue = GetCheckedValue(InitValue, ref errorDescription);
			if (checkedValue == null)
			{
				throw new ParameterValueInvalidException(errorDescription);
			}

			// Writes under the option's own name, so the key in the description matches what
			// GetMemberValue later looks up.
			malDescription.SetValue(Name, checkedValue);
		}

		/// <summary>
		/// Gets the value for this option using the passed options settings.
		/// <para>
		/// Be aware that throwing exceptions in the implementation of this method leads to IPEmotion failing completionly.
		/// </para>
		/// </summary>
		/// <param name="settings">The options settings to get the actual value from. Never <c>null</c>.</param>
		/// <returns>The setting or init value, a boundary value in case of invalid format. Never <c>null</c>.</returns>
		public virtual object GetMemberValue(MalOptionsSettings settings)
		{
			// A missing setting falls back to the init value, so an option never stored still
			// reads a value when InitValue is non-null.
			return settings.GetValue(Name, InitValue);
		}

		/// <summary>
		/// Sets the value for this option using the passed options settings.
		/// <para>
		/// Be aware that throwing exceptions in the implementation of this method leads to IPEmotion failing completionly.
		/// </para>
		/// </summary>
		/// <param name="settings">The options settings to set the value from. Never <c>null</c>.</param>
		/// <param name="newValue">The new value for the option. Never <c>null</c>.</param>
		/// <exception cref="ParameterValueInvalidException">The new value is in wrong format.</exception>
		public virtual void SetMemberValue(MalOptionsSettings settings, object newValue)
		{
			string errorDescription = String.Empty;

			// Check boundaries and format value (e.g. round to resolution for double types).
			if ((newValue = GetCheckedValue(newValue, ref errorDescription)) == null)
			{
				throw new ParameterValueInvalidException(errorDescription);
			}

			// The checked value, not the raw input, is stored, so rounding or normalisation from
			// GetCheckedValue takes effect.
			settings.SetOrAddValue(Name, newValue);
		}

		/// <summary>
		/// Is called at transfer from option object to option settings (see <see cref="SetInitValue"/>, <see cref="GetMemberValue"/>) to ensure the boundaries of the
		/// option are met.
		/// This function should work only locally if all necessary information are given within the object and is also called during loading from file. Do not rely on
		/// the GUI except for error logging.<br/>
		/// <br/>
		/// <b>Be aware:</b> A wrong input is not answered with null or exception but with returning your boundary value.
		/// </summary>
		/// <param name="value">The value to transfer to boundaries.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// This can be a modified value (e.g. round to resolution for double types).
		/// This can be a previous known valid value in case of wrong value format.
		/// This can be <c>null</c> if no boundary value could be returned (description is given in the errorDescription parameter).
		/// </returns>
		public virtual object GetCheckedValue(object value, ref string errorDescription)
		{
			// The base accepts nothing: any option type without an override makes SetInitValue and
			// SetMemberValue throw.
			return null;
		}

		/// <summary>
		/// Gets the realtime value as displayable string content.
		/// This function should work only locally if all necessary information are given within the object and is called often at runtime.
		/// Therefore do not access the GUI or resources within this function.
		/// </summary>
		/// <param name="value">The value to display.</param>
		/// <returns>The display value (independently to culture e.g. with English decimal separator...).
		/// <para/>
		/// Special case Onlinevalues:<br/>
		/// The displayed value can consist of several parts spanning over several columns.
		/// The parts are seperated by controlcharacter '\r'.<br/>
		/// For example Bitpattern/Boolean = 0/1/DisplayoffBit/DisplayonBit. In this case it is split into 4 columns.
		/// <para/>
		/// One part represents a number of positional characters:
		/// The first character is'<' means this is Align Left and is optional (default Align Right)
		/// Number length are the following digits (there must be at least one otherwise this is not a valid position member)
		/// and finally the group/decimal seperator exchange character (preceded by '*') optionally followed by some more characters.
		/// This is also optional (default '.' is used. Including the case when no digit is present).
		/// At the moment only the seperator is set so in the end the displayed columns part is e.g. "10*," for Align Right, 10 character, convert '.' to ','.
		/// </returns>
		public virtual String GetDisplayValue(object value)
		{
			// Throws on a null value; callers must pass a non-null value.
			return value.ToString();
		}

		/// <summary>
		/// Gets the display value using a configurable enum value.
		/// <para>
		/// Per default returns <see cref="GetDisplayValue(Object)"/> from the value in <see cref="MalValue"/>.
		/// </para>
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual String GetDisplayValue(MalValue value)
		{
			return GetDisplayValue(value.Value);
		}

		/// <summary>
		/// Gets the value for this option using the passed options settings as string.
		/// <para>
		/// Be aware that throwing exceptions in the implementation of this method leads to IPEmotion failing completionly.
		/// </para>
		/// </summary>
		/// <param name="settings">The options settings to get the actual value from. Never <c>null</c>.</param>
		/// <returns>
		/// The setting or init value, a boundary value in case of invalid format.
		/// <para/>
		/// For options like <see cref="MalOptionDouble"/> the invariant culture string representation is used.
		/// This allows MAL-independent word collections to be exported and imported to MAL descriptions.
		/// </returns>
		public virtual string GetMemberValueAsInvariantCultureString(MalOptionsSettings settings)
		{
			// Uses the current culture's ToString; number types needing stable text override this.
			return GetMemberValue(settings).ToString();
		}

		/// <summary>
		/// Sets the value from a string in an option.
		/// <para>
		/// Be aware that throwing exceptions in the implementation of this method leads to IPEmotion failing completionly.
		/// </para>
		/// </summary>
		/// <param name="settings">The options settings to set the value from. Never <c>null</c>.</param>
		/// <param name="newValue">The new value for the option as string. Never <c>null</c>.</param>
		/// <para>
		/// For options like <see cref="MalOptionDouble"/> the invariant culture string representation is expected.
		/// This allows MAL-independent word collections to be exported and imported to MAL descriptions.
		/// If this representation contained global settings other than the invariant culture a MAL is not able to convert it accordingly.
		/// </para>
		public virtual void SetMemberValueFromInvariantCultureString(MalOptionsSettings settings, object newValue)
		{
			this.SetMemberValue(settings, newValue);
		}

		#endregion

		/// <summary>
		/// Information about the value list or an empty string if not available.
		/// </summary>
		public string ValueListInfo { get { return (ValueList == null) ? "NotAvailable" : String.Format("{0} entries", ValueList.ChildList.Count); } }

		#region Static functions

		/// <summary>
		/// Indicates of an option type is handled as enum as if options with this type have <c>Configuration == true</c>.
		/// </summary>
		public static bool IsEnumType(MalOptionType optionType)
		{
			// Only ENUM_INT32 counts as an enum type; other options with value lists do not.
			return (optionType == MalOptionType.ENUM_INT32);
		}

		#endregion
	}
}
