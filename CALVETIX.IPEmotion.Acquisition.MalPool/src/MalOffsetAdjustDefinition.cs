using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Node for offset adjust definitions.
	/// </summary>
	public class MalOffsetAdjustDefinition : MalPoolObject
	{
		/// <summary>
		/// The indicator that this MAL supports offset adjust.
		/// </summary>
		public const string PARAMETER_AVAILABLE = "available";

		/// <summary>
		/// The maximum group index that this MAL offers through the GUI.
		/// </summary>
		public const string PARAMETER_MAX_GROUP_INDEX = "maxGroupIndex";

		/// <summary>
		/// The name of the option holding the group index as enum.
		/// </summary>
		public const string PARAMETER_GROUP_INDEX_PARAMETER = "groupIndexParameter";

		/// <summary>
		/// The constant parameter value for the group index.
		/// Used if <see cref="GroupIndexParameter"/> was not provided.
		/// </summary>
		public const string PARAMETER_GROUP_INDEX = "groupIndex";

		/// <summary>
		/// The name of the option holding the target value as enum.
		/// </summary>
		public const string PARAMETER_TARGET_VALUE_PARAMETER = "targetValueParameter";

		/// <summary>
		/// The constant parameter value for the target value.
		/// Used if <see cref="TargetValueParameter"/> was not provided.
		/// </summary>
		public const string PARAMETER_TARGET_VALUE = "targetValue";

		/// <summary>
		/// The flag that this MAL's option, group index (<see cref="GroupIndexParameter"/>) and target value (<see cref="TargetValueParameter"/>) are valid for a retreat
		/// function (which is only necessary for regular binary systems).
		/// Per default this flag is not set.
		/// </summary>
		public const string PARAMETER_RT_FUNCTION = "rtFunction";

		/// <summary>
		/// Gets or sets if offset adjust is available for this MAL.
		/// </summary>
		public bool Available
		{
			// Absent parameter means offset adjust is off; only an explicit true enables it.
			get { return GetValue(PARAMETER_AVAILABLE, false); }
			set { ChangeValue(PARAMETER_AVAILABLE, value); }
		}

		/// <summary>
		/// Gets or sets the maximum group index that the MAL can adjust offset amplification for.
		/// Only used if <see cref="Available"/> is <c>true</c>.
		/// </summary>
		public int MaxGroupIndex
		{
			// Falls back to 4 when the MAL does not set a maximum group index.
			get { return GetValue(PARAMETER_MAX_GROUP_INDEX, 4); }
			set { ChangeValue(PARAMETER_MAX_GROUP_INDEX, value); }
		}

		/// <summary>
		/// Gets or sets the name of the option holding the group index <b>as enum</b>.
		/// Only used if <see cref="Available"/> is <c>true</c>.
		/// If this option was not set, the group index constant <see cref="PARAMETER_GROUP_INDEX"/> was used.
		/// </summary>
		public String GroupIndexParameter
		{
			// When no option name is configured, the getter returns the constant parameter name
			// "groupIndex" itself, so callers always get a usable name.
			get { return GetValue(PARAMETER_GROUP_INDEX_PARAMETER, PARAMETER_GROUP_INDEX); }
			set { ChangeValue(PARAMETER_GROUP_INDEX_PARAMETER, value); }
		}

		/// <summary>
		/// Gets or sets the name of the option holding the target value <b>as enum</b>.
		/// Only used if <see cref="Available"/> is <c>true</c>.
		/// If this option was not set, the target value constant <see cref="PARAMETER_TARGET_VALUE"/> was used.
		/// </summary>
		public string TargetValueParameter
		{
			// Same fallback as the group index: the constant "targetValue" name is returned when
			// no option name is set.
			get { return GetValue(PARAMETER_TARGET_VALUE_PARAMETER, PARAMETER_TARGET_VALUE); }
			set { ChangeValue(PARAMETER_TARGET_VALUE_PARAMETER, value); }
		}

		/// <summary>
		/// Gets or sets if this MAL's option, group index (<see cref="GroupIndexParameter"/>) and target value (<see cref="TargetValueParameter"/>) are valid for a retreat
		/// function (which is only necessary for regular binary systems).
		/// Per default this flag is not set.
		/// </summary>
		public bool RtFunction
		{
			// Defaults to false, so the retreat function flag must be set explicitly.
			get { return GetValue(PARAMETER_RT_FUNCTION, false); }
			set { ChangeValue(PARAMETER_RT_FUNCTION, value); }
		}
	}
}
