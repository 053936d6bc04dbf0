namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "External".
	/// </summary>
	public class MalOptionExternal : MalOption
	{
		/// <summary>
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.EXTERNAL; } }

		/// <summary>
		/// Gets the value checked against constraints.
		/// </summary>
		/// <param name="value">The value to check. Never <c>null</c>.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns><inheritdoc/></returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			// External values are not validated; anything passed in is returned unchanged, null
			// included.
			return value;
		}

		/// <summary>
		/// Gets the member value of the option from the options settings by calling the getter argument function for the MAL option.
		/// </summary>
		/// <param name="settings"><inheritdoc/></param>
		/// <returns><inheritdoc/></returns>
		public override object GetMemberValue(MalOptionsSettings settings)
		{
			// Without a description there is no getter to call, so null is returned despite the
			// base contract of never null.
			if (settings.MalDescription == null)
			{
				return null;
			}

			// The value lives in the MAL description, read through its option getter, not in the
			// settings store.
			return settings.MalDescription.CallOptionGetter(Name);
		}

		/// <summary>
		/// Sets the member value of the option from the options settings by calling the setter argument function for the MAL option.
		/// <para>Does nothing if <paramref name="settings"/> contains <c>null</c>.</para>
		/// </summary>
		/// <param name="settings"><inheritdoc/></param>
		/// <param name="newValue"><inheritdoc/></param>
		public virtual void SetMemberValue(MalOptionsSettings settings, object newValue)
		{
			if (settings.MalDescription == null)
			{
				return;
			}

			// Forwards the raw value with no constraint check.
			settings.MalDescription.CallOptionSetter(Name, newValue);
		}
	}
}
