/*
 * Base for classifications whose classes form a second, compound dimension, with its own lower and
 * upper limit, class count, hysteresis and open-boundary flag. Each value lives in the parameter
 * set under one of the string keys below, and each setter follows one pattern: skip unchanged
 * values, validate or repair related values, store through SetOrAddRecordableValue, raise
 * ConfiguredRtInit, and for limits and class count also notify every classification channel. The
 * string properties parse culture-formatted text and forward it to the typed setters. The two
 * class-count checks keep the product of both class counts within ClassCountMax.
 */
using System;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Shared;
using System.Globalization;
using mdl = CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	#region ClassificationCompound

	public abstract class ClassificationCompound : Classification
	{
		/// <summary>
		/// Parameter-set keys for the compound values; subclasses also use them as keys when
		/// mapping properties to macro names.
		/// </summary>
		public const string PARAMETER_LIMIT_LOWER_COMPOUND = "limitLowerCompound";
		public const string PARAMETER_LIMIT_UPPER_COMPOUND = "limitUpperCompound";
		public const string PARAMETER_CLASS_COUNT_COMPOUND = "classCountCompound";
		public const string PARAMETER_HYSTERESIS_COMPOUND = "hysteresisCompound";
		public const string PARAMETER_USE_OPEN_BOUNDARY_CLASSES_COMPOUND = "useOpenBoundaryClassesCompound";

		#region properties from IParameterObject
		/// <summary>
		/// property to query or set the value of the parameter which should be stored in parameterSet
		/// </summary>
		public double LimitLowerCompound
		{
			get
			{
				return (double)GetValue(PARAMETER_LIMIT_LOWER_COMPOUND, 0d);
			}
			set
			{
				// Equal values return at once, so no change event or recording happens for a no-op
				// assignment.
				if (value != LimitLowerCompound)
				{
					// check wether the value is bigger than actual value of LimitLowerCompound
					// if yes then update LimitUpperCompound
					if (value >= LimitUpperCompound)
					{
						LimitUpperCompound = value + Math.Abs(LimitUpperCompound - LimitLowerCompound);
						// inform about the compound value has been set automatically
						SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.CLASSIFICATION_AUTOMATIC_UPDATE_UPPER_LIMIT));
					}
					
					// Lower is stored only after any upper adjustment, which is what keeps the
					// nested setter comparing against the old lower value.
					SetOrAddRecordableValue(PARAMETER_LIMIT_LOWER_COMPOUND, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					NotifyAllClassificationChannels();
				}
			}
		}

		public double LimitUpperCompound
		{
			get
			{
				return (double)GetValue(PARAMETER_LIMIT_UPPER_COMPOUND, 1d);
			}
			set
			{
				if (value != LimitUpperCompound)
				{
					// check wether the value is smaller than actual value of LimitLowerCompound
					// if yes then update LimitLowerCompound
					if (value <= LimitLowerCompound)
					{
						LimitLowerCompound = value - Math.Abs(LimitUpperCompound - LimitLowerCompound);
						// inform about the compound value has been set automatically
						SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.CLASSIFICATION_AUTOMATIC_UPDATE_LOWER_LIMIT));
					}
					
					SetOrAddRecordableValue(PARAMETER_LIMIT_UPPER_COMPOUND, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					NotifyAllClassificationChannels();
				}
			}
		}

		public int ClassCountCompound
		{
			get
			{
				// Defaults to 10 classes when no value is stored.
				return (int)GetValue(PARAMETER_CLASS_COUNT_COMPOUND, 10);
			}

			set
			{
				if (value != ClassCountCompound)
				{
					// Negative counts are rejected; zero passes this check and goes on to the
					// product check.
					if (value < 0)
					{
						throw new ParameterValueInvalidException(Properties.Resources.NEGATIVE_VALUE_NOT_ALLOWED);
					}

					// Throws before anything is stored when count times ClassCount would exceed
					// ClassCountMax.
					CheckClassCountCompoundMax(value);
					
					SetOrAddRecordableValue(PARAMETER_CLASS_COUNT_COMPOUND, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
					NotifyAllClassificationChannels();
				}
			}
		}

		public double HysteresisCompound
		{
			get
			{
				return (double)GetValue(PARAMETER_HYSTERESIS_COMPOUND, 0d);
			}
			set
			{
				if (value != HysteresisCompound)
				{
					// Unlike the limits and class count, hysteresis and the open-boundary flag
					// raise only the node change and do not call NotifyAllClassificationChannels.
					SetOrAddRecordableValue(PARAMETER_HYSTERESIS_COMPOUND, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
			}
		}

		public override bool UseOpenBoundaryClassesCompound
		{
			get
			{
				return (bool)GetValue(PARAMETER_USE_OPEN_BOUNDARY_CLASSES_COMPOUND, false);
			}
			set
			{
				if (value != UseOpenBoundaryClassesCompound)
				{
					SetOrAddRecordableValue(PARAMETER_USE_OPEN_BOUNDARY_CLASSES_COMPOUND, value);
					FireNodeChange(ConfigurationActions.ConfiguredRtInit);
				}
			}
		}
		#endregion

		protected ClassificationCompound()
		{
		}

		protected ClassificationCompound(IDServer idServer)
			: base(idServer)
		{
		}

		/// <summary>
		/// Tell whether the single classes are vectors or single values.
		/// </summary>
		/// <returns>True if the classes are vectors</returns>
		public override bool IsMatrix()
		{
			return true;
		}

		/// <summary>
		/// Is the field specified by fieldName read only
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public override bool IsReadOnlyMember(string fieldName)
		{
			// These compound fields stay editable whatever the base class decides; every other
			// field name is answered by the base.
			switch (fieldName)
			{
				case "LimitLowerCompoundString":
				case "ClassCountCompoundString":
				case "LimitUpperCompoundString":
				case "UseOpenBoundaryClassesCompound":
					return false;
			}
			return base.IsReadOnlyMember(fieldName);
		}

		/// <summary>
		/// Converts this node and its children into macro code.
		/// </summary>
		/// <returns>The generated VBScript string</returns>
		protected override string CommandToVBScriptCode(String command, Object[] parameter, String hier)
		{
			// Commands other than the two below produce an empty string.
			string code = string.Empty;
			switch (command)
			{
				case "AddClassificationChannel":
					// parameter[0] must be a MalNode; its own script path is embedded as the
					// argument.
					code = "Set x = " + hier + ".AddClassificationChannel(" + ((MalNode)parameter[0]).HierarchieToScriptCode() + ", Nothing)";
					break;
				case "DeleteClassification":
					code = "Call " + hier + ".DeleteClassification(" + ((MalNode)parameter[0]).HierarchieToScriptCode() + ")";
					break;
			}
			return code;
		}
		#region string properties

		#region LimitLowerCompoundString
		public override string LimitLowerCompoundString
		{
			// ToString uses the current culture, matching the current-culture parse in the setter,
			// so displayed text parses back to the same value.
			get { return LimitLowerCompound.ToString(); }
			set
			{
				// Text equal to the current display string is ignored, which avoids a parse and a
				// change event.
				if (value == LimitLowerCompoundString)
					return;
				double val;
				try
				{
					val = Convert.ToDouble(value, CultureInfo.CurrentCulture.NumberFormat);
				}
				catch
				{
					// Any conversion failure, whether bad format or overflow, surfaces as
					// ParameterValueInvalidException.
					throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
				}
				LimitLowerCompound = val;
			}
		}
		#endregion LimitLowerCompoundString

		#region LimitUpperCompoundString
		public override string LimitUpperCompoundString
		{
			get { return LimitUpperCompound.ToString(); }
			set
			{
				if (value == LimitUpperCompoundString)
					return;
				double val;
				try
				{
					val = Convert.ToDouble(value, CultureInfo.CurrentCulture.NumberFormat);
				}
				catch
				{
					throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
				}
				LimitUpperCompound = val;
			}
		}
		#endregion LimitUpperCompoundString

		#region ClassCountCompoundString
		public override string ClassCountCompoundString
		{
			get { return ClassCountCompound.ToString(); }
			set
			{
				if (value == ClassCountCompoundString)
					return;
				int val;
				try
				{
					// Integer parsing rejects fractional text such as "2.5", which ends up in the
					// same exception.
					val = Convert.ToInt32(value, CultureInfo.CurrentCulture.NumberFormat);
				}
				catch
				{
					throw new ParameterValueInvalidException(Properties.Resources.VALUE_NOT_AVAILABLE);
				}
				ClassCountCompound = val;
			}
		}
		#endregion ClassCountCompoundString

		#endregion string properties
		
		protected override void CheckClassCountMax(int classCount)
		{
			// Limits the plain class count given the compound count. Example: if ClassCountMax is
			// 1000 and ClassCountCompound is 10, a class count of 150 gives 1500 > 1000, and the
			// message reports 1000 / 10 = 100 as the largest allowed value.
			if (classCount * ClassCountCompound > ClassCountMax)
			{
				int maxClassCount = ClassCountMax / ClassCountCompound;
				throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_SMALLER_EQUAL_TO_REFERENCE_VALUE, maxClassCount));
			}
		}

		protected void CheckClassCountCompoundMax(int classCountCompound)
		{
			// Symmetric check for the compound count against the current ClassCount, with integer
			// division giving the reported maximum.
			if (classCountCompound * ClassCount > ClassCountMax)
			{
				int maxClassCountCompound = ClassCountMax / ClassCount;
				throw new ParameterValueInvalidException(string.Format(Properties.Resources.VALUE_SMALLER_EQUAL_TO_REFERENCE_VALUE, maxClassCountCompound));
			}
			
		}
	}

	#endregion ClassificationCompound
}
