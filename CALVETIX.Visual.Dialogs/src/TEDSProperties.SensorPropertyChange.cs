/*
 * Re-exposes several inherited control properties as plain pass-throughs, and applies one edited
 * vertical-grid cell value to the sensor model. ChangeSensorPropertyValue receives the grid field
 * name, the cell-change arguments and the sensor. It casts the sensor to the specific and
 * TEDS-specific sensor interfaces, then chooses a branch by field name. That branch parses the
 * cell text and writes it into the sensor or its base sensor, returning true only when something
 * was applied. Along the way it writes the physicalDisplayUnit field, reads sourceChannel to size
 * calibration initials, and reads the propertyName2UserPropertyDescription map to locate
 * user-defined properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using CALVETIX.Visual.Controls;
using DevExpress.XtraVerticalGrid.Events;

namespace CALVETIX.Visual.Dialogs
{
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraVerticalGrid;
	using CALVETIX.Shared.Base;
	using CALVETIX.Shared.Base.ErrorHandling;
	using CALVETIX.Shared.Model;
	using CALVETIX.Shared.SensorDatabase;
	using CALVETIX.Shared.Types;
	using CALVETIX.Shared;
	using System.Text.RegularExpressions;

	/// <summary>
	/// Property editor for TEDS.
	/// </summary>
	public partial class TEDSProperties : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
	{
		#region Properties

		#region IDisposable

		/// <summary>
		/// Returns the base container unchanged; the attributes hide it from IntelliSense and the
		/// designer property grid and keep it out of code-coverage figures.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public System.ComponentModel.IContainer Container => base.Container;

		#endregion IDisposable

		#region Control

		/// <summary>
		/// Getter and setter forward straight to the base site, so behaviour is the same as the
		/// inherited property; only the browsing and coverage attributes are added.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override ISite Site
		{
			get { return base.Site; }
			set { base.Site = value; }
		}

		/// <summary>
		/// Gives the control a default minimum size of 100 by 100 pixels, so layouts cannot shrink
		/// it below that unless a minimum size is set explicitly.
		/// </summary>
		protected override Size DefaultMinimumSize => new Size(100, 100);

		/// <summary>
		/// Gets/sets the description of this control for use in an accessibility aid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string AccessibleDefaultActionDescription
		{
			get { return base.AccessibleDefaultActionDescription; }
			set { base.AccessibleDefaultActionDescription = value; }
		}

		/// <summary>
		/// Gets/sets the description of this control for use in an accessibility aid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string AccessibleDescription
		{
			get { return base.AccessibleDescription; }
			set { base.AccessibleDescription = value; }
		}

		/// <summary>
		/// Gets/sets the name of this control for use in an accessibility aid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string AccessibleName
		{
			get { return base.AccessibleName; }
			set { base.AccessibleName = value; }
		}

		/// <summary>
		/// Gets/sets the role of this control for use in an accessibility aid.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public AccessibleRole AccessibleRole
		{
			get { return base.AccessibleRole; }
			set { base.AccessibleRole = value; }
		}

		/// <summary>
		/// Gets/Sets a value indicating whether the control can accept data that the
		/// user drags onto it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; }
		}

		/// <summary>
		/// This and the following overrides forward to the base implementation unchanged; they
		/// exist only to carry the same hidden, non-browsable, coverage-excluded attributes.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Point AutoScrollOffset
		{
			get { return base.AutoScrollOffset; }
			set { base.AutoScrollOffset = value; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			set { base.BackgroundImageLayout = value; }
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override BindingContext BindingContext
		{
			get { return base.BindingContext; }
			set { base.BindingContext = value; }
		}

		/// <summary>
		/// Gets a value indicating whether a control can receive focus.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool CanFocus => base.CanFocus;

		/// <summary>
		/// Gets a value indicating whether the control can be selected.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool CanSelect => base.CanSelect;

		/// <summary>
		/// Gets or sets a value indicating whether the control has captured the mouse.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		/// <summary>
		/// Gets/sets a value indicating whether changes to causes validation will
		/// propagate to this controls child controls.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		#endregion Control

		#endregion Properties

		#region event handler

		/// <summary>
		/// Returns true when fieldName is handled and the needed sensor view is available, and
		/// false otherwise, including for any field name not listed below. Most branches cast the
		/// sensor straight to SpecificSensorDataBaseEntry, and many cast its BaseSensor to
		/// SensorDataBaseEntry, so callers must pass those concrete types. Cell values are read as
		/// strings, except for the two calibration dates, which must be DateTime.
		/// </summary>
		private bool ChangeSensorPropertyValue(string fieldName, CellValueChangedEventArgs e, ISensorSpec sensor)
		{
			// The casts use as, so the TEDS-specific view is null whenever the specific view is
			// null; branches guarded by the TEDS view therefore need the most specific sensor
			// type.
			ISpecificSensorSpec currentSpecificSensor = sensor as ISpecificSensorSpec;
			ISpecificTedsSensorSpec currentSpecificTedsPropertyDataBaseEntry = currentSpecificSensor as ISpecificTedsSensorSpec;
			switch (fieldName)
			{
				case "PhysicalUnit":
					{
						if (sensor != null)
						{
							// The unit text is stored as the base sensor's preferred unit and
							// mirrored into physicalDisplayUnit, so the control's display unit
							// follows the edit.
							string newString = (string)e.Value;

							((SpecificSensorDataBaseEntry)sensor).BaseSensor.PreferredSensorPhysicalUnit = newString;
							physicalDisplayUnit = newString;
							return true;
						}
						break;
					}

				case "CalibrationDate":
					{
						if (currentSpecificSensor != null)
						{
							// The validity span must be measured before the date is overwritten;
							// moving the calibration date ten days later then moves the expiration
							// date ten days later too.
							TimeSpan calibrationExpirationDuration = currentSpecificSensor.CalibrationExpirationDate - currentSpecificSensor.CalibrationDate;
							currentSpecificSensor.CalibrationDate = (DateTime)e.Value;
							currentSpecificSensor.CalibrationExpirationDate = currentSpecificSensor.CalibrationDate + calibrationExpirationDuration;
							return true;
						}
					}

					break;

				case "CalibrationExpirationDate":
					{
						if (currentSpecificSensor != null)
						{
							// Only the expiration date changes, so the validity span grows or
							// shrinks instead of shifting.
							currentSpecificSensor.CalibrationExpirationDate = (DateTime)e.Value;
							return true;
						}
					}

					break;

				case "CalibrationInitials":
					{
						if (currentSpecificSensor != null)
						{
							// Stays 0 when the source channel is not a TEDS channel, in which case
							// the Remove below cuts the text to an empty string.
							int maxStringLength = 0;
							TEDSPropertiesEdit.TedsChannel tedsChannel = sourceChannel.SourceChannel as TEDSPropertiesEdit.TedsChannel;
							if (tedsChannel != null)
							{
								IEditableTedsProperty editbleTedsProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationInitials);
								switch (editbleTedsProperty.DataType)
								{
									case TedsDataTypes.ASCII:
										// BitCount / 5 gives one character per five bits: a 15-bit
										// field allows 3 characters. Any other data type throws
										// NotImplementedException.
										maxStringLength = (int)editbleTedsProperty.BitCount / 5;
										break;

									case TedsDataTypes.BINARY:
									case TedsDataTypes.BINARYINTEGER:
									case TedsDataTypes.FLOAT:
									default:
										throw new NotImplementedException();
								}
							}

							string strValue = (string)e.Value;
							// Pads with blocks of ten spaces and then trims to the exact width.
							// For example, "ab" with a width of 3 becomes twelve characters, then
							// "ab ", and is stored uppercased as "AB ".
							while (strValue.Length < maxStringLength)
							{
								strValue += "          ";
							}

							if (strValue.Length > maxStringLength)
							{
								strValue = strValue.Remove(maxStringLength);
							}

							currentSpecificSensor.CalibrationInitials = strValue.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
							return true;
						}
					}

					break;

				case "SensorPhysicalMin":
					{
						if (sensor != null)
						{
							// Only the numeric part of the parsed text is written into the
							// existing minimum, so the range's unit is kept; the maximum branch
							// below works the same way.
							ValueWithUnit minValue = new ValueWithUnit((string)e.Value);
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorPhysicalRange.MinValue.Value = minValue.Value;
							return true;
						}
					}

					break;

				case "SensorPhysicalMax":
					{
						if (sensor != null)
						{
							ValueWithUnit maxValue = new ValueWithUnit((string)e.Value);
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorPhysicalRange.MaxValue.Value = maxValue.Value;
							return true;
						}
					}

					break;

				case "SensorOutputMin":
					{
						if (sensor != null)
						{
							string output = (string)e.Value;
							// For frequency-output and Smart 4-20 mA sensors a trailing "/V" is
							// removed before parsing, so "4 mA/V" is parsed as "4 mA".
							if ((((SpecificSensorDataBaseEntry)sensor).SensorTypeId == SensorType.FrequencyOutput || ((SpecificSensorDataBaseEntry)sensor).SensorTypeId == SensorType.Smart4to20mA) && output.EndsWith("/V"))
							{
								output = output.Remove(output.Length - 2);
							}

							ValueWithUnit minValue = new ValueWithUnit(output);
							// The output range is replaced as a whole: the new minimum is paired
							// with the old maximum, the old minimum's unit type and the old
							// symmetry flag.
							RangeWithUnit rangeValue = ((SpecificSensorDataBaseEntry)sensor).SensorOutputRange;
							((SpecificSensorDataBaseEntry)sensor).SensorOutputRange = new RangeWithUnit(minValue.Value, rangeValue.MaxValue.Value, rangeValue.MinValue.UnitType, 0, rangeValue.IsSymetric);
							return true;
						}
					}

					break;

				case "SensorOutputMax":
					{
						if (sensor != null)
						{
							string output = (string)e.Value;
							if ((((SpecificSensorDataBaseEntry)sensor).SensorTypeId == SensorType.FrequencyOutput || ((SpecificSensorDataBaseEntry)sensor).SensorTypeId == SensorType.Smart4to20mA) && output.EndsWith("/V"))
							{
								output = output.Remove(output.Length - 2);
							}

							ValueWithUnit maxValue = new ValueWithUnit(output);
							// Mirrors the minimum branch, except the unit type is taken from the
							// old maximum.
							RangeWithUnit rangeValue = ((SpecificSensorDataBaseEntry)sensor).SensorOutputRange;
							((SpecificSensorDataBaseEntry)sensor).SensorOutputRange = new RangeWithUnit(rangeValue.MinValue.Value, maxValue.Value, rangeValue.MaxValue.UnitType, 0, rangeValue.IsSymetric);
							return true;
						}
					}

					break;

				case "SensorSupplyMin":
					{
						if (sensor != null)
						{
							ValueWithUnit minValue = new ValueWithUnit((string)e.Value);
							// The supply range is rebuilt from the new minimum, the old maximum
							// and the old physical dimension, keeping the symmetry flag.
							RangeWithUnit rangeValue = ((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply;
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply = new RangeWithUnit(minValue.Value, rangeValue.MaxValue.Value, rangeValue.PhysicalDimension, 0, rangeValue.IsSymetric);
							return true;
						}
					}

					break;

				case "SensorSupplyMax":
					{
						if (sensor != null)
						{
							ValueWithUnit maxValue = new ValueWithUnit((string)e.Value);
							// Rebuilt like the minimum case, but keeps the old minimum and takes
							// the new maximum.
							RangeWithUnit rangeValue = ((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply;
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply = new RangeWithUnit(rangeValue.MinValue.Value, maxValue.Value, rangeValue.PhysicalDimension, 0, rangeValue.IsSymetric);
							return true;
						}
					}

					break;

				case "ReferenceSensorSupply":
					{
						if (sensor != null)
						{
							// The new reference keeps the previous reference's unit type and
							// subtype; only its number comes from the cell text.
							ValueWithUnit referenceValue = new ValueWithUnit((string)e.Value);

							ValueWithUnit refSupply = ((SpecificSensorDataBaseEntry)sensor).BaseSensor.ReferenceSensorSupply;
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.ReferenceSensorSupply = new ValueWithUnit(referenceValue.Value, refSupply.UnitType, refSupply.SubType);

							// adapt sensor supply if necessary
							if (((SpecificSensorDataBaseEntry)sensor).SensorTypeId == SensorType.Smart4to20mA)
							{
								// refSupply is reused for the supply minimum. For Smart 4-20 mA
								// sensors a minimum above the new reference is lowered to it:
								// minimum 12 with reference 10 becomes 10, while minimum 8 stays.
								refSupply = ((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply.MinValue;
								if (refSupply.Value > referenceValue.Value)
								{
									((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupply.MinValue = new ValueWithUnit(referenceValue.Value, refSupply.UnitType, refSupply.SubType);
								}
							}

							return true;
						}
					}

					break;

				case "SensorSupplyCurrentMax":
					{
						if (sensor != null)
						{
							// Writes only the number into the existing maximum current, so its
							// unit is unchanged.
							ValueWithUnit maxValue = new ValueWithUnit((string)e.Value);
							((SpecificSensorDataBaseEntry)sensor).BaseSensor.SensorSupplyCurrentMax.Value = maxValue.Value;
							return true;
						}
					}

					break;

				case "SensorExcitationType":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// Only the three listed display names change the excitation type; any
							// other text leaves it as it was, yet the method still reports
							// success.
							string tempStr = (string)e.Value;
							switch (tempStr)
							{
								case "DC":
									((SpecificSensorDataBaseEntry)sensor).ExcitationType = TedsSensorExcitationType.DC;
									break;

								case "Bipolar DC":
									((SpecificSensorDataBaseEntry)sensor).ExcitationType = TedsSensorExcitationType.BipolarDC;
									break;

								case "AC (rms)":
									((SpecificSensorDataBaseEntry)sensor).ExcitationType = TedsSensorExcitationType.ACrms;
									break;
							}
							return true;
						}
					}

					break;

				case "Resistance":
					{
						if (currentSpecificSensor != null)
						{
							// Guarded by the specific view rather than the TEDS view, but it still
							// needs the base sensor to be a SensorDataBaseEntry.
							ValueWithUnit resistanceValue = new ValueWithUnit((string)e.Value);
							((SensorDataBaseEntry)((SpecificSensorDataBaseEntry)sensor).BaseSensor).Resistance = resistanceValue.Value;
							return true;
						}
					}

					break;

				case "BridgeType":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// Each recognised bridge name also resets the bridge factor and
							// lateral strain factor, so earlier edits to those are overwritten.
							// Full bridge gives 4.0 and 0.0, and quarter bridge gives 1.0 and 0.3.
							string bridgePropertyValue = (string)e.Value;
							SensorDataBaseEntry bridgeSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.QuarterBridge120Ohm)))
							{
								bridgeSensor.BridgeType = BridgeType.QuarterBridge120Ohm;
								bridgeSensor.BridgeFactor = 1.0;
								bridgeSensor.LateralStrainFactor = 0.0;
							}
							else if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge)))
							{
								bridgeSensor.BridgeType = BridgeType.HalfBridge;
								bridgeSensor.BridgeFactor = 2.0;
								bridgeSensor.LateralStrainFactor = 0.0;
							}
							else if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.QuarterBridge)))
							{
								bridgeSensor.BridgeType = BridgeType.QuarterBridge;
								bridgeSensor.BridgeFactor = 1.0;
								bridgeSensor.LateralStrainFactor = 0.3;
							}
							else if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.FullBridge)))
							{
								bridgeSensor.BridgeType = BridgeType.FullBridge;
								bridgeSensor.BridgeFactor = 4.0;
								bridgeSensor.LateralStrainFactor = 0.0;
							}
							else if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge1x1)))
							{
								bridgeSensor.BridgeType = BridgeType.HalfBridge1x1;
								bridgeSensor.BridgeFactor = 2.0;
								bridgeSensor.LateralStrainFactor = 0.3;
							}
							else if (bridgePropertyValue.Equals(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge)))
							{
								bridgeSensor.BridgeType = BridgeType.HalfBridge;
								bridgeSensor.BridgeFactor = 2.0;
								bridgeSensor.LateralStrainFactor = 0.3;
							}
							else
							{
								// An unrecognised name sets Unknown and clears the lateral strain
								// factor but leaves the bridge factor untouched.
								bridgeSensor.BridgeType = BridgeType.Unknown;
								bridgeSensor.LateralStrainFactor = 0.0;
							}

							return true;
						}
					}

					break;

				case "SensorSensitivity":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							ValueWithUnit value;
							string subType;
							// Only the numeric part of the extracted value is stored in the
							// sensor's Sensitivity.
							bool result = ExtraceSensitivityValue((string)e.Value, out value, out subType);
							((SpecificSensorDataBaseEntry)sensor).Sensitivity = value.Value;
							return true;
						}
					}

					break;
				case "BridgeFactor":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// Parses the cell text and stores only its numeric part as the bridge
							// factor; the next two branches do the same for lateral strain and k
							// factor.
							SensorDataBaseEntry bridgeSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							ValueWithUnit value = new ValueWithUnit((string)e.Value);
							bridgeSensor.BridgeFactor = value.Value;
							return true;
						}
					}

					break;

				case "LateralStrainFactor":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							SensorDataBaseEntry bridgeSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							ValueWithUnit value = new ValueWithUnit((string)e.Value);
							bridgeSensor.LateralStrainFactor = value.Value;
							return true;
						}
					}

					break;

				case "KFactor":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							SensorDataBaseEntry strainSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							ValueWithUnit value = new ValueWithUnit((string)e.Value);
							strainSensor.KFactor = value.Value;
							return true;
						}
					}

					break;

				case "ThermocoupleType":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// Display names are compared exactly against each thermocouple type's
							// name; any text that matches none sets ThermocoupleType.None.
							string tempPropertyValue = (string)e.Value;
							SensorDataBaseEntry temperatureSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.B)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.B;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.E)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.E;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.J)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.J;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.K)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.K;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.M)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.M;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.N)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.N;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.R)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.R;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.S)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.S;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.CustomUserDefined)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.CustomUserDefined;
							}
							else if (tempPropertyValue.Equals(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.T)))
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.T;
							}
							else
							{
								temperatureSensor.ThermocoupleType = ThermocoupleType.None;
							}

							// For standard types the physical and output ranges are overwritten in
							// place with the parser's tables for that type, discarding manual
							// range edits; None and CustomUserDefined keep their current ranges.
							if (temperatureSensor.ThermocoupleType != ThermocoupleType.None && temperatureSensor.ThermocoupleType != ThermocoupleType.CustomUserDefined)
							{
								temperatureSensor.SensorPhysicalRange.MinValue.Value = TedsParser.ThermocouplePhysicalRange(temperatureSensor.ThermocoupleType).MinValue.Value;
								temperatureSensor.SensorPhysicalRange.MaxValue.Value = TedsParser.ThermocouplePhysicalRange(temperatureSensor.ThermocoupleType).MaxValue.Value;
								temperatureSensor.SensorOutputRange.MinValue.Value = TedsParser.ThermocoupleSensorRange(temperatureSensor.ThermocoupleType).MinValue.Value;
								temperatureSensor.SensorOutputRange.MaxValue.Value = TedsParser.ThermocoupleSensorRange(temperatureSensor.ThermocoupleType).MaxValue.Value;
							}
							return true;
						}
					}

					break;

				case "ColdJunctionCompensationType":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							string coldJunctionPropertyValue = (string)e.Value;
							SensorDataBaseEntry temperatureSensor = ((SensorDataBaseEntry)(((SpecificSensorDataBaseEntry)sensor).BaseSensor));
							// Compensation is turned on only for an exact match of this text; any
							// other value, including a case difference, turns it off.
							temperatureSensor.ColdJunctionCompensation = coldJunctionPropertyValue.Equals("Sensor compensated for 0°C cold junction");
							return true;
						}
					}

					break;

				case "ChannelName":
					{
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// The name is written through the sensor interface itself, but the
							// branch still requires the TEDS-specific view.
							sensor.ChannelName = (string)e.Value;
							return true;
						}
					}

					break;

				case "ACDCCoupling":
				case "HighPassCutoffFrequency":
				case "MassBelow":
				case "Polarity":
				case "ReferenceFrequency":
				case "ReferenceTemperature":
				case "ResponseTime":
				case "SensitivityDirection":
				case "Stiffness":
				case "Weight":
				case "LowPassFrequency":
				case "ResonanceFrequency":
				case "QualityFactor":
				case "AmplitudeSlope":
				case "TemperatureCoefficient":
				case "GageTransverseSensitivity":
				case "GageOffset":
				case "YoungsModulus":
				case "GageArea":
					{
						// These fields are stored as strings in the sensor's UserProperties
						// dictionary, keyed by the user-facing description rather than the field
						// name.
						if (currentSpecificTedsPropertyDataBaseEntry != null)
						{
							// A field name that maps to Invalid skips the update and ends in the
							// final return false.
							TedsEditableProperty property = Propertyname2PropertyEnum(fieldName);
							if (property != TedsEditableProperty.Invalid)
							{
								string usrPropertyName = propertyName2UserPropertyDescription.ContainsKey(fieldName) ? propertyName2UserPropertyDescription[fieldName] : string.Empty;
								if (string.IsNullOrEmpty(usrPropertyName))
								{
									return false;
								}

								// Only existing entries are overwritten; no new key is added.
								// ResponseTime alone retries under the key "Transducer Response
								// Time" before giving up.
								if (!((SpecificSensorDataBaseEntry)sensor).UserProperties.ContainsKey(usrPropertyName))
								{
									if (fieldName.Equals("ResponseTime"))
									{
										usrPropertyName = "Transducer Response Time";
										if (!((SpecificSensorDataBaseEntry)sensor).UserProperties.ContainsKey(usrPropertyName))
										{
											return false;
										}
									}
									else
									{
										return false;
									}
								}

								((SpecificSensorDataBaseEntry)sensor).UserProperties[usrPropertyName] = (string)e.Value;
								return true;
							}
						}
					}

					break;
			}

			// Reached for unknown field names and whenever a branch's guard fails, telling the
			// caller that no sensor value was changed.
			return false;
		}

		#endregion event handler
	}
}
