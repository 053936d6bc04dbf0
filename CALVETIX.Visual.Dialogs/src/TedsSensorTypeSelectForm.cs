/*
 * Shows a form in which the user picks a sensor template and a physical measurand, and returns the
 * full path of the matching .bin template file in the folder passed to the constructor. The
 * constructor builds the templates map from fixed file-name tables, keeps only files that exist on
 * disk, and fills the template combo with the map's keys. Choosing a template refills the
 * measurand combo from that template's inner map, sets the supply check box according to the
 * template type, and enables OK once a file can be resolved. The OK click looks up the file for
 * the chosen pair and, for templates 25, 30 and 31 with the box unchecked, rewrites the suffix of
 * the file name. Localized resource strings serve both as display text and as dictionary keys, so
 * the paired lookup methods convert between enum values and captions in both directions.
 */
using System;

using System.Drawing;

using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{

	/// <summary>
	/// Template selection requires usage of template types, measurand type are assigned to templates only.
	/// In addition the localized names are nedded.
	/// </summary>

	public class TedsSensorTypeSelectForm : IPEForm
	{

		/// <summary>
		/// The folder may end with a backslash or not. AddAvailableTemplate adds one when it is
		/// missing, so "dir" and "dir\" both produce "dir\file.bin".
		/// </summary>
		private readonly string templatePath; // Where are the templates?

		/// <summary>
		/// Only ipeButtonOK_Click sets this. It holds the resolved full path, or an empty string
		/// for a template type without a case. It stays null until OK is clicked, and also after
		/// Cancel.
		/// </summary>
		private string selectedFile; // File name of Teds template to apply.

		// Every template expects the presence of specific measurands plus a additional set of meaures may be supported:

		private enum TedsPhysicalMeasurandType
		{
			/// <summary>
			/// Numbering starts at 1, so the 0 that MeasurandName2MeasurandType returns for an
			/// unknown caption matches no member and lands in the default branch of any switch.
			/// </summary>
			Acceleration = 1,
			AngularPosition,
			Concentration,
			Current,
			Distance,
			ForceWeight,
			Frequency,
			Mass,
			MassFlow,
			MolarConcentration,
			Power,
			Pressure,
			RMSCurrent,
			RMSVoltage,
			Ratio,
			RelativeHumidity,
			RotationalVelocity,
			Strain,
			Temperature,
			Torque,
			Velocity,
			Voltage,
			VolumetricConcentration,
			VolumetricFlow
		}

		/// <summary>
		/// Compares the caption against each resource string in turn, using case-sensitive ordinal
		/// string.Equals, and returns the first match. A caption that matches none yields 0. A null
		/// argument throws NullReferenceException on the first Equals call.
		/// </summary>
		private TedsPhysicalMeasurandType MeasurandName2MeasurandType(string localizedMeasurandName)
		{
			if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_ACCELERATION)) return TedsPhysicalMeasurandType.Acceleration;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_ANGULARPOSITION)) return TedsPhysicalMeasurandType.AngularPosition;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_CONCENTRATION)) return TedsPhysicalMeasurandType.Concentration;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_CURRENT)) return TedsPhysicalMeasurandType.Current;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_DISTANCE)) return TedsPhysicalMeasurandType.Distance;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_FORCEWEIGHT)) return TedsPhysicalMeasurandType.ForceWeight;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_FREQUENCY)) return TedsPhysicalMeasurandType.Frequency;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_MASS)) return TedsPhysicalMeasurandType.Mass;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_MASSFLOW)) return TedsPhysicalMeasurandType.MassFlow;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_MOLARCONCENTRATION)) return TedsPhysicalMeasurandType.MolarConcentration;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_POWER)) return TedsPhysicalMeasurandType.Power;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_PRESSURE)) return TedsPhysicalMeasurandType.Pressure;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_RMSCURRENT)) return TedsPhysicalMeasurandType.RMSCurrent;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_RMSVOLTAGE)) return TedsPhysicalMeasurandType.RMSVoltage;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_RATIO)) return TedsPhysicalMeasurandType.Ratio;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_RELATIVEHUMIDITY)) return TedsPhysicalMeasurandType.RelativeHumidity;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_ROTATIONALVELOCITY)) return TedsPhysicalMeasurandType.RotationalVelocity;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_STRAIN)) return TedsPhysicalMeasurandType.Strain;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_TEMPERATURE)) return TedsPhysicalMeasurandType.Temperature;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_TORQUE)) return TedsPhysicalMeasurandType.Torque;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_VELOCITY)) return TedsPhysicalMeasurandType.Velocity;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_VOLTAGE)) return TedsPhysicalMeasurandType.Voltage;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_VOLUMETRICCONCENTRATION)) return TedsPhysicalMeasurandType.VolumetricConcentration;
			else if (localizedMeasurandName.Equals(Resources.TEDS_MEASURAND_NAME_VOLUMETRICFLOW)) return TedsPhysicalMeasurandType.VolumetricFlow;
			else return 0;
		}

		/// <summary>
		/// Inverse of MeasurandName2MeasurandType. Returns the resource text for the current UI
		/// culture, or an empty string for 0 or any value outside the enum. The constructor uses
		/// these texts as inner dictionary keys, so two measurands with the same translation would
		/// make its collection initializers throw ArgumentException.
		/// </summary>
		private string MeasurandType2MeasurandName(TedsPhysicalMeasurandType measurandType)
		{
			switch (measurandType)
			{
				case TedsPhysicalMeasurandType.Acceleration: return Resources.TEDS_MEASURAND_NAME_ACCELERATION;
				case TedsPhysicalMeasurandType.AngularPosition: return Resources.TEDS_MEASURAND_NAME_ANGULARPOSITION;
				case TedsPhysicalMeasurandType.Concentration: return Resources.TEDS_MEASURAND_NAME_CONCENTRATION;
				case TedsPhysicalMeasurandType.Current: return Resources.TEDS_MEASURAND_NAME_CURRENT;
				case TedsPhysicalMeasurandType.Distance: return Resources.TEDS_MEASURAND_NAME_DISTANCE;
				case TedsPhysicalMeasurandType.ForceWeight: return Resources.TEDS_MEASURAND_NAME_FORCEWEIGHT;
				case TedsPhysicalMeasurandType.Frequency: return Resources.TEDS_MEASURAND_NAME_FREQUENCY;
				case TedsPhysicalMeasurandType.Mass: return Resources.TEDS_MEASURAND_NAME_MASS;
				case TedsPhysicalMeasurandType.MassFlow: return Resources.TEDS_MEASURAND_NAME_MASSFLOW;
				case TedsPhysicalMeasurandType.MolarConcentration: return Resources.TEDS_MEASURAND_NAME_MOLARCONCENTRATION;
				case TedsPhysicalMeasurandType.Power: return Resources.TEDS_MEASURAND_NAME_POWER;
				case TedsPhysicalMeasurandType.Pressure: return Resources.TEDS_MEASURAND_NAME_PRESSURE;
				case TedsPhysicalMeasurandType.RMSCurrent: return Resources.TEDS_MEASURAND_NAME_RMSCURRENT;
				case TedsPhysicalMeasurandType.RMSVoltage: return Resources.TEDS_MEASURAND_NAME_RMSVOLTAGE;
				case TedsPhysicalMeasurandType.Ratio: return Resources.TEDS_MEASURAND_NAME_RATIO;
				case TedsPhysicalMeasurandType.RelativeHumidity: return Resources.TEDS_MEASURAND_NAME_RELATIVEHUMIDITY;
				case TedsPhysicalMeasurandType.RotationalVelocity: return Resources.TEDS_MEASURAND_NAME_ROTATIONALVELOCITY;
				case TedsPhysicalMeasurandType.Strain: return Resources.TEDS_MEASURAND_NAME_STRAIN;
				case TedsPhysicalMeasurandType.Temperature: return Resources.TEDS_MEASURAND_NAME_TEMPERATURE;
				case TedsPhysicalMeasurandType.Torque: return Resources.TEDS_MEASURAND_NAME_TORQUE;
				case TedsPhysicalMeasurandType.Velocity: return Resources.TEDS_MEASURAND_NAME_VELOCITY;
				case TedsPhysicalMeasurandType.Voltage: return Resources.TEDS_MEASURAND_NAME_VOLTAGE;
				case TedsPhysicalMeasurandType.VolumetricConcentration: return Resources.TEDS_MEASURAND_NAME_VOLUMETRICCONCENTRATION;
				case TedsPhysicalMeasurandType.VolumetricFlow: return Resources.TEDS_MEASURAND_NAME_VOLUMETRICFLOW;
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Member values equal the template numbers. Template26 becomes 26 implicitly, Template31
		/// to Template36 continue from the explicit 30 as 31 to 36, and Template39 is set
		/// explicitly. No member has the value 0.
		/// </summary>
		private enum TedsTemplateType
		{
			Template25 = 25,
			Template26,
			Template30 = 30,
			Template31,
			Template32,
			Template33,
			Template34,
			Template35,
			Template36,
			Template39 = 39
		}

		/// <summary>
		/// Same ordinal, first-match lookup as MeasurandName2MeasurandType, but for template
		/// captions. Both the combo handler and the OK handler call it, and for an unrecognised
		/// caption its 0 falls through to their default branches.
		/// </summary>
		private TedsTemplateType TemplateName2TemplateType(string localizedTemplateName)
		{
			if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_25_NAME)) return TedsTemplateType.Template25;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_26_NAME)) return TedsTemplateType.Template26;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_30_NAME)) return TedsTemplateType.Template30;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_31_NAME)) return TedsTemplateType.Template31;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_32_NAME)) return TedsTemplateType.Template32;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_33_NAME)) return TedsTemplateType.Template33;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_34_NAME)) return TedsTemplateType.Template34;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_35_NAME)) return TedsTemplateType.Template35;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_36_NAME)) return TedsTemplateType.Template36;
			else if (localizedTemplateName.Equals(Resources.TEDS_TEMPLATE_39_NAME)) return TedsTemplateType.Template39;
			else return 0;
		}

		/// <summary>
		/// Supplies the template captions that become the outer keys of templates, and through them
		/// the item texts of the template combo.
		/// </summary>
		private string TemplateType2TemplateName(TedsTemplateType templateType)
		{
			switch (templateType)
			{
				case TedsTemplateType.Template25: return Resources.TEDS_TEMPLATE_25_NAME;
				case TedsTemplateType.Template26: return Resources.TEDS_TEMPLATE_26_NAME;
				case TedsTemplateType.Template30: return Resources.TEDS_TEMPLATE_30_NAME;
				case TedsTemplateType.Template31: return Resources.TEDS_TEMPLATE_31_NAME;
				case TedsTemplateType.Template32: return Resources.TEDS_TEMPLATE_32_NAME;
				case TedsTemplateType.Template33: return Resources.TEDS_TEMPLATE_33_NAME;
				case TedsTemplateType.Template34: return Resources.TEDS_TEMPLATE_34_NAME;
				case TedsTemplateType.Template35: return Resources.TEDS_TEMPLATE_35_NAME;
				case TedsTemplateType.Template36: return Resources.TEDS_TEMPLATE_36_NAME;
				case TedsTemplateType.Template39: return Resources.TEDS_TEMPLATE_39_NAME;
				default: return string.Empty;
			}
		}

		/// <summary>
		/// Outer key is the localized template caption, inner key is the localized measurand
		/// caption, and the inner value is the full path of a file that existed when the form was
		/// built. The constructor fills it once; the template handler and the OK handler only read
		/// it.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> templates =
		new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

		/// <summary>
		/// Collect available templates (only those whose template file exists).
		/// </summary>

		public TedsSensorTypeSelectForm(string templPath)
			: base()
		{
			// Initialize component:

			InitializeComponent();

			// Both buttons start enabled, but OK is switched off again at the end of the
			// constructor until a selection can resolve a file.
			ipeButtonOK.Enabled = true;
			ipeButtonCancel.Enabled = true;

			// Must be assigned before the AddAvailableTemplate calls below, because they read it
			// to build every path.
			templatePath = templPath;

			// Add available templates:

			System.Collections.Generic.Dictionary<string, string> variants;

			// IEEE1451_4_0_8_30_B Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Acceleration), "IEEE1451_4_0_8_30_Acceleration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.AngularPosition), "IEEE1451_4_0_8_30_Angular_position_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Concentration), "IEEE1451_4_0_8_30_Concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Current), "IEEE1451_4_0_8_30_Current_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Distance), "IEEE1451_4_0_8_30_Distance_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.ForceWeight), "IEEE1451_4_0_8_30_Force_Weight_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Frequency), "IEEE1451_4_0_8_30_Frequency_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Mass), "IEEE1451_4_0_8_30_Mass_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MassFlow), "IEEE1451_4_0_8_30_Mass_flow_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MolarConcentration), "IEEE1451_4_0_8_30_Molar_Concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Power), "IEEE1451_4_0_8_30_Power_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Pressure), "IEEE1451_4_0_8_30_Presssure_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSCurrent), "IEEE1451_4_0_8_30_Rms_current_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSVoltage), "IEEE1451_4_0_8_30_Rms_voltage_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Ratio), "IEEE1451_4_0_8_30_Ratio_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RelativeHumidity), "IEEE1451_4_0_8_30_Relative_humidity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RotationalVelocity), "IEEE1451_4_0_8_30_Rotational_velocity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Strain), "IEEE1451_4_0_8_30_Strain_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Temperature), "IEEE1451_4_0_8_30_Temperature_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Torque), "IEEE1451_4_0_8_30_Torque_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Velocity), "IEEE1451_4_0_8_30_Velocity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Voltage), "IEEE1451_4_0_8_30_Voltage_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricConcentration), "IEEE1451_4_0_8_30_Volumetric_concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricFlow), "IEEE1451_4_0_8_30_Volumetric_flow_excitation.bin"}
			};
			// The enum value is turned into its caption first, so that caption becomes both the
			// dictionary key and the text shown in the template combo. The template is registered
			// only if one of the listed files exists.
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template30), variants);

			// IEEE1451_4_0_8_25_Linear Transfer Function
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Acceleration), "IEEE1451_4_0_8_25_Acceleration_transfer.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.ForceWeight), "IEEE1451_4_0_8_25_Force_transfer.bin"}
			};
			// Only two measurands are listed, so only these can appear for this template. The OK
			// handler may strip "_transfer" from the chosen file name.
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template25), variants);

			// IEEE1451_4_0_8_26_TEDS-Provided Enumerated Transfer Function (no variants)
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template26), variants);

			// IEEE1451_4_0_8_31_B Loop Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Acceleration), "IEEE1451_4_0_8_31_Acceleration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.AngularPosition), "IEEE1451_4_0_8_31_Angular_position_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Concentration), "IEEE1451_4_0_8_31_Concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Current), "IEEE1451_4_0_8_31_Current_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Distance), "IEEE1451_4_0_8_31_Distance_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.ForceWeight), "IEEE1451_4_0_8_31_Force_Weight_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Frequency), "IEEE1451_4_0_8_31_Frequency_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Mass), "IEEE1451_4_0_8_31_Mass_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MassFlow), "IEEE1451_4_0_8_31_Mass_flow_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MolarConcentration), "IEEE1451_4_0_8_31_Molar_Concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Power), "IEEE1451_4_0_8_31_Power_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Pressure), "IEEE1451_4_0_8_31_Presssure_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSCurrent), "IEEE1451_4_0_8_31_Rms_current_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSVoltage), "IEEE1451_4_0_8_31_Rms_voltage_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Ratio), "IEEE1451_4_0_8_31_Ratio_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RelativeHumidity), "IEEE1451_4_0_8_31_Relative_humidity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RotationalVelocity), "IEEE1451_4_0_8_31_Rotational_velocity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Strain), "IEEE1451_4_0_8_31_Strain_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Temperature), "IEEE1451_4_0_8_31_Temperature_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Torque), "IEEE1451_4_0_8_31_Torque_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Velocity), "IEEE1451_4_0_8_31_Velocity_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Voltage), "IEEE1451_4_0_8_31_Voltage_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricConcentration), "IEEE1451_4_0_8_31_Volumetric_concentration_excitation.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricFlow), "IEEE1451_4_0_8_31_Volumetric_flow_excitation.bin"}
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template31), variants);

			// IEEE1451_4_0_8_32 Enumeration Without Excitation (no variants)
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template32), variants);

			// IEEE1451_4_0_8_33 Calibration Format Without Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Acceleration), "IEEE1451_4_0_8_33_Acceleration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.AngularPosition), "IEEE1451_4_0_8_33_Angular_position.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Concentration), "IEEE1451_4_0_8_33_Concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Current), "IEEE1451_4_0_8_33_Current.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Distance), "IEEE1451_4_0_8_33_Distance.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.ForceWeight), "IEEE1451_4_0_8_33_Force_Weight.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Frequency), "IEEE1451_4_0_8_33_Frequency.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Mass), "IEEE1451_4_0_8_33_Mass.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MassFlow), "IEEE1451_4_0_8_33_Mass_flow.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MolarConcentration), "IEEE1451_4_0_8_33_Molar_Concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Power), "IEEE1451_4_0_8_33_Power.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Pressure), "IEEE1451_4_0_8_33_Pressure.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSCurrent), "IEEE1451_4_0_8_33_Rms_current.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSVoltage), "IEEE1451_4_0_8_33_Rms_voltage.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Ratio), "IEEE1451_4_0_8_33_Ratio.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RelativeHumidity), "IEEE1451_4_0_8_33_Relative_humidity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RotationalVelocity), "IEEE1451_4_0_8_33_Rotational_velocity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Strain), "IEEE1451_4_0_8_33_Strain.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Temperature), "IEEE1451_4_0_8_33_Temperature.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Torque), "IEEE1451_4_0_8_33_Torque.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Velocity), "IEEE1451_4_0_8_33_Velocity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Voltage), "IEEE1451_4_0_8_33_Voltage.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricConcentration), "IEEE1451_4_0_8_33_Volumetric_concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricFlow), "IEEE1451_4_0_8_33_Volumetric_flow.bin"}
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template33), variants);

			// IEEE1451_4_0_8_34 LVDT/RVDT Sensors Without Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Distance), "IEEE1451_4_0_8_34_Distance.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.AngularPosition), "IEEE1451_4_0_8_34_Angular_position.bin"}
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template34), variants);

			// IEEE1451_4_0_8_35 Strain Gauge Sensors Without Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Strain), "IEEE1451_4_0_8_35.bin"}
			};
			// A single measurand, so choosing this template auto-selects it and leaves the
			// measurand combo disabled.
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template35), variants);

			// IEEE1451_4_0_8_36 B Coefficient Temperature Sensors Without Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Temperature), "IEEE1451_4_0_8_36_B_Compensated.bin"}
			};
			// Also a single entry, handled the same way as template 35 by the template handler.
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template36), variants);

			// IEEE1451_4_0_8_39 (Universal Template) Excitation
			variants = new System.Collections.Generic.Dictionary<string, string>()
			{
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Acceleration), "IEEE1451_4_0_8_39_Acceleration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.AngularPosition), "IEEE1451_4_0_8_39_Angular_position.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Concentration), "IEEE1451_4_0_8_39_Concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Current), "IEEE1451_4_0_8_39_Current.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Distance), "IEEE1451_4_0_8_39_Distance.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.ForceWeight), "IEEE1451_4_0_8_39_Force_Weight.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Frequency), "IEEE1451_4_0_8_39_Frequency.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Mass), "IEEE1451_4_0_8_39_Mass.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MassFlow), "IEEE1451_4_0_8_39_Mass_flow.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.MolarConcentration), "IEEE1451_4_0_8_39_Molar_Concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Power), "IEEE1451_4_0_8_39_Power.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Pressure), "IEEE1451_4_0_8_39_Pressure.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSCurrent), "IEEE1451_4_0_8_39_Rms_current.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RMSVoltage), "IEEE1451_4_0_8_39_Rms_voltage.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Ratio), "IEEE1451_4_0_8_39_Ratio.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RelativeHumidity), "IEEE1451_4_0_8_39_Relative_humidity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.RotationalVelocity), "IEEE1451_4_0_8_39_Rotational_velocity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Strain), "IEEE1451_4_0_8_39_Strain.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Temperature), "IEEE1451_4_0_8_39_Temperature.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Torque), "IEEE1451_4_0_8_39_Torque.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Velocity), "IEEE1451_4_0_8_39_Velocity.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.Voltage), "IEEE1451_4_0_8_39_Voltage.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricConcentration), "IEEE1451_4_0_8_39_Volumetric_concentration.bin"},
				{MeasurandType2MeasurandName(TedsPhysicalMeasurandType.VolumetricFlow), "IEEE1451_4_0_8_39_Volumetric_flow.bin"}
			};
			AddAvailableTemplate(TemplateType2TemplateName(TedsTemplateType.Template39), variants);

			// Fill templates:

			ipeComboBoxEditTemplate.Properties.Items.Clear();
			// Offers only the templates that passed the file check. The item strings are exactly
			// the outer keys of templates, which the handlers rely on when they cast the selected
			// item back into a key.
			foreach (string templateName in templates.Keys) ipeComboBoxEditTemplate.Properties.Items.Add(templateName);

			// Fill known measurand types:

			ipeComboBoxEditPhysicalMeasurand.Properties.Items.Clear();
			// The measurand list stays empty and disabled until a template is chosen.
			// ipeComboBoxEditTemplate_SelectedIndexChanged fills and enables it.
			ipeComboBoxEditPhysicalMeasurand.Enabled = false;

			// The template handler later sets the check box state for each template type.
			supplyRequired.Enabled = false;

			// Runs after the earlier enable and overrides it, so OK starts unavailable until a
			// template, and where needed a measurand, is selected.
			ipeButtonOK.Enabled = false;

		}

		/// <summary>
		/// Builds the inner map for one template. It skips entries with a null or empty file name,
		/// joins templatePath and the file name with exactly one backslash, and keeps an entry only
		/// when File.Exists reports the file. The template is added under key only if at least one
		/// entry survived, so an empty variants map adds nothing. A repeated key makes
		/// templates.Add throw ArgumentException.
		/// </summary>
		private void AddAvailableTemplate(string key, System.Collections.Generic.Dictionary<string, string> variants)
		{
			bool anyTemplateFound = false;

			System.Collections.Generic.Dictionary<string, string> theseTemplates = new System.Collections.Generic.Dictionary<string, string>();

			foreach (string variantName in variants.Keys)
			{
				string variantFile = variants[variantName];
				// A null or empty file name marks an unsupported measurand and is skipped before
				// any path is built.
				if (string.IsNullOrEmpty(variantFile))
				{
					// Variant not supported, (no file assigned.)
					continue;
				}
				else
				{
					string path = templatePath;
					// A null templatePath would throw NullReferenceException here, but only for a
					// template that has at least one named file.
					if (!path.EndsWith(@"\")) path += @"\";
					path += variantFile;
					// Missing files are dropped one at a time, so a template may offer fewer
					// measurands than its table lists.
					if (!System.IO.File.Exists(path))
					{
						// Template file does not exists.
						continue;
					}
					anyTemplateFound = true;
					// Stores the full path, not the bare file name. The OK handler returns this
					// path as is, or with one suffix swapped.
					theseTemplates.Add(variantName, path);
				}
			}

			if (anyTemplateFound) templates.Add(key, theseTemplates);
		}

		/// <summary>
		/// Paint the form.
		/// </summary>

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);

			// OnLoad, OnShown, OnPaint, OnResize.
			// To prevent the screen from flickering we delay the showing of the controls.
			// The Opacity gets back to 100% as the initial dialog location and optimal
			// sizes are determined in OnShown event.

			this.Opacity = 0d;

			// The Teds selection buttons have an optimal size (taken from the buttons themselves.)

			int buttonSize = Math.Max(ipeButtonCancel.Size.Width, ipeButtonOK.Size.Width);
			// Minimum and maximum are set to the same size, which fixes both buttons at the wider
			// of their two widths while keeping OK's height. For example, Cancel at 80 px and OK
			// at 75 px makes both buttons 80 px wide.
			ipeButtonOK.MinimumSize = new Size(buttonSize, ipeButtonOK.Size.Height);
			ipeButtonOK.MaximumSize = ipeButtonOK.MinimumSize;
			ipeButtonCancel.MinimumSize = ipeButtonOK.MinimumSize;
			ipeButtonCancel.MaximumSize = ipeButtonCancel.MinimumSize;

			// Adjust the sizes:

			int width = 0;
			// Measures each template caption with the combo's own width calculation and keeps the
			// largest, so no entry is cut off. With no templates the width stays 0.
			foreach (string s in ipeComboBoxEditTemplate.Items)
			{
				int w = ipeComboBoxEditTemplate.CalculateMinimumComboBoxWidth(s);
				if (w > width) width = w;
			}
			// Applies that width as the combo's minimum width and keeps its current minimum
			// height.
			ipeComboBoxEditTemplate.MinimumSize = new Size(width, ipeComboBoxEditTemplate.MinimumSize.Height);

			// Caps both button layout cells at their current size, so the layout does not stretch
			// them when the form widens.
			layoutControlItemCancel.MaxSize = layoutControlItemCancel.Size;
			layoutControlItemOK.MaxSize = layoutControlItemOK.Size;

		}

		/// <summary>
		/// Use all available space - forbind to shrink
		/// </summary>

		protected override void OnShown(System.EventArgs e)
		{
			base.OnShown(e);

			// Fits the client area to the layout control's preferred size plus its margins. This
			// is measured after OnLoad has fixed the button and combo widths.
			ClientSize = new Size(layoutControl1.PreferredSize.Width + layoutControl1.Margin.Size.Width, layoutControl1.PreferredSize.Height + layoutControl1.Margin.Size.Height);
			// Size includes the window frame, so setting MinimumSize to it keeps the user from
			// shrinking the form below the fitted layout.
			MinimumSize = Size;

			// Shows the form that OnLoad hid, now that its final size is set.
			this.Opacity = 1d;

		}

		/// <summary>
		/// The dialog's result, read by the caller after the form closes. It is filled only when
		/// ipeButtonOK_Click runs.
		/// </summary>
		public string SelectedTemplateFile
		{
			get { return selectedFile; }
		}

		/// <summary>
		/// Keeps the measurand combo, the supply check box and OK consistent with the chosen
		/// template. With no template selected, everything downstream is cleared and disabled.
		/// Otherwise the measurand list is rebuilt from the template's inner map, a previous choice
		/// is kept where possible, and the check box caption and state follow the template type.
		/// </summary>
		private void ipeComboBoxEditTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			// Enable the measurands matching the template:

			if (ipeComboBoxEditTemplate.SelectedIndex < 0)
			{
				// Clearing the template selection also empties and disables everything downstream,
				// so no stale measurand or OK state remains.
				ipeComboBoxEditPhysicalMeasurand.Properties.Items.Clear();
				ipeComboBoxEditPhysicalMeasurand.Enabled = false;
				supplyRequired.Enabled = false;
				ipeButtonOK.Enabled = false;
			}
			else
			{
				string templateKey = (string)ipeComboBoxEditTemplate.Items[ipeComboBoxEditTemplate.SelectedIndex];
				// Captures the current measurand text before the list is cleared. A measurand
				// offered by both the old and the new template then stays selected; for example,
				// switching from template 30 to 39 with Temperature chosen keeps Temperature if
				// both files exist.
				string measurandSelection = ipeComboBoxEditPhysicalMeasurand.SelectedIndex >= 0 ? (string)ipeComboBoxEditPhysicalMeasurand.Properties.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex] : string.Empty;

				ipeComboBoxEditPhysicalMeasurand.Properties.Items.Clear();
				foreach (string s in templates[templateKey].Keys) ipeComboBoxEditPhysicalMeasurand.Properties.Items.Add(s);


				// Resets the selection so that an index from the old list never points into the
				// new one.
				ipeComboBoxEditPhysicalMeasurand.SelectedIndex = -1;
				// The combo is enabled only when there is a real choice. A single entry is
				// auto-selected below and the combo stays disabled.
				ipeComboBoxEditPhysicalMeasurand.Enabled = ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count > 1;
				if (ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count == 1)
				{
					// A lone measurand is picked automatically, so templates with one file need
					// only the template choice.
					ipeComboBoxEditPhysicalMeasurand.SelectedIndex = 0;
				}
				else if (ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count > 1)
				{
					// When the previous measurand is not in the new list, the combo stays
					// unselected and OK remains off until the user picks one.
					int index = ipeComboBoxEditPhysicalMeasurand.Properties.Items.IndexOf(measurandSelection);
					if (index >= 0) ipeComboBoxEditPhysicalMeasurand.SelectedIndex = index;
				}
				// Sets the final OK state for this handler after any index changes above. OK is
				// enabled when the template has no measurands or one is selected.
				ipeButtonOK.Enabled = ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count < 1 || ipeComboBoxEditPhysicalMeasurand.SelectedIndex >= 0;

				// Adjust the drop down view rows:
				if (ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count > ipeComboBoxEditPhysicalMeasurand.Properties.DropDownRows)
				{
					// Grows the drop-down only when there are more items than rows. It allows at
					// most 30 rows and about 600 px of height, but never fewer than 7 rows. For
					// example, 24 items at 20 px need 480 px, which fits, so 24 rows; at 30 px
					// they need 720 px, which is over 600, so 600/30 = 20 rows; at 100 px the
					// result is 6, raised to 7. A zero height never reaches the division, because
					// 0 times the rows is not above 600.
					int dropDownRows = Math.Min(ipeComboBoxEditPhysicalMeasurand.Properties.Items.Count, 30);
					if (ipeComboBoxEditPhysicalMeasurand.ClientSize.Height * dropDownRows > 600) dropDownRows = 600 / ipeComboBoxEditPhysicalMeasurand.ClientSize.Height;
					dropDownRows = Math.Max(7, dropDownRows);
					ipeComboBoxEditPhysicalMeasurand.Properties.DropDownRows = dropDownRows;
				}

				// An unrecognised caption gives 0 and lands in the default branch below.
				TedsTemplateType templateType = TemplateName2TemplateType(templateKey);
				// Captions and tooltips are reset to the excitation texts on every template
				// change, so the transfer-function texts set for template 25 do not carry over to
				// other templates.
				supplyRequired.ToolTip = Resources.TOOLTIP_TEDS_SENSOR_EXCITATION_REQUIERED;
				layoutControlItem3.Text = Resources.CAPTION_TEDS_SENSOR_EXCITATION_REQUIERED;
				layoutControlItem3.OptionsToolTip.ToolTip = Resources.TOOLTIP_TEDS_SENSOR_EXCITATION_REQUIERED;
				switch (templateType)
				{
					// For template 25 the box asks whether a transfer-function file is wanted. It
					// starts unchecked, and an unchecked box makes the OK handler strip
					// "_transfer" from the file name.
					case TedsTemplateType.Template25:
						supplyRequired.ToolTip = Resources.TOOLTIP_TEDS_SENSOR_TRANSFER_FUNCTION_SPECIFIED;
						layoutControlItem3.Text = Resources.CAPTION_TEDS_SENSOR_TRANSFER_FUNCTION_SPECIFIED;
						layoutControlItem3.OptionsToolTip.ToolTip = Resources.TOOLTIP_TEDS_SENSOR_TRANSFER_FUNCTION_SPECIFIED;
						supplyRequired.Enabled = true;
						supplyRequired.Checked = false;
						break;
					case TedsTemplateType.Template26:
						supplyRequired.Enabled = false;
						supplyRequired.Checked = false;
						break;
					// Templates 30 and 31 leave the choice to the user and keep whatever the box
					// already held, so the choice survives switching between them. Unchecked
					// selects the _noexcitation or _loopexcitation file in the OK handler.
					case TedsTemplateType.Template30:
					case TedsTemplateType.Template31:
						supplyRequired.Enabled = true;
						// Use current settings of supplyRequired.Checked.
						break;
					// The remaining types get fixed, disabled states. Here the box only displays a
					// state; the OK handler does not read it for these templates.
					case TedsTemplateType.Template32:
					case TedsTemplateType.Template33:
						supplyRequired.Enabled = false;
						supplyRequired.Checked = true;
						break;
					case TedsTemplateType.Template34:
					case TedsTemplateType.Template35:
						supplyRequired.Enabled = false;
						supplyRequired.Checked = true;
						break;
					case TedsTemplateType.Template36:
						supplyRequired.Enabled = false;
						supplyRequired.Checked = false;
						break;
					// Template 39 shares the default branch, so an unrecognised caption also shows
					// the box checked and disabled.
					case TedsTemplateType.Template39:
					default:
						supplyRequired.Enabled = false;
						supplyRequired.Checked = true;
						break;
				}

			}
		}

		/// <summary>
		/// Enables OK once a measurand is chosen, and disables it when the measurand selection is
		/// cleared.
		/// </summary>
		private void ipeComboBoxEditPhysicalMeasurand_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ipeButtonOK.Enabled = ipeComboBoxEditPhysicalMeasurand.SelectedIndex >= 0;
		}

		/// <summary>
		/// Resolves the selected template and measurand captions to the stored path and writes it
		/// to selectedFile. The OK button's DialogResult then closes the form with OK. Both combos
		/// are indexed with their SelectedIndex, so both must hold a selection; the handlers above
		/// keep OK disabled until they do.
		/// </summary>
		private void ipeButtonOK_Click(object sender, EventArgs e)
		{
			string templateKey = (string)ipeComboBoxEditTemplate.Items[ipeComboBoxEditTemplate.SelectedIndex];
			// Switches on the enum value rather than on the caption text, because the captions
			// change with the UI culture.
			TedsTemplateType templateType = TemplateName2TemplateType(templateKey);
			switch (templateType)
			{
				case TedsTemplateType.Template25:
					// Template25, transfer has excitation or not.

					string measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					// selectedFile becomes templatePath joined with the file name, exactly as
					// AddAvailableTemplate stored it.
					selectedFile = templates[templateKey][measurandName];
					// Unchecked, "...\IEEE1451_4_0_8_25_Force_transfer.bin" becomes
					// "...\IEEE1451_4_0_8_25_Force.bin". Checked keeps the _transfer file.
					if (!supplyRequired.Checked) selectedFile = selectedFile.Replace("_transfer.", ".");
					break;

				case TedsTemplateType.Template30:
					// Template30, Excitation required or not.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					// Unchecked, "..._30_Mass_excitation.bin" becomes
					// "..._30_Mass_noexcitation.bin". The trailing dot in the search text ties the
					// match to the suffix just before the extension.
					if (!supplyRequired.Checked) selectedFile = selectedFile.Replace("_excitation.", "_noexcitation.");
					break;

				case TedsTemplateType.Template31:
					// Template31, Excitation required or not.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					// Here an unchecked box swaps in _loopexcitation, so
					// "..._31_Strain_excitation.bin" becomes "..._31_Strain_loopexcitation.bin".
					if (!supplyRequired.Checked) selectedFile = selectedFile.Replace("_excitation.", "_loopexcitation.");
					break;

				case TedsTemplateType.Template33:
					// Template 33, always no exccitation.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					// Templates 33 to 39 return the stored path unchanged, whatever the check box
					// shows.
					selectedFile = templates[templateKey][measurandName];
					break;

				case TedsTemplateType.Template34:
					// Template 34, always no excitation.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					break;

				case TedsTemplateType.Template35:
					// Template 35, always no excitation.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					break;

				case TedsTemplateType.Template36:
					// Template 36, always no excitation.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					break;

				case TedsTemplateType.Template39:
					// Template 39 always use excitation.

					measurandName = (string)ipeComboBoxEditPhysicalMeasurand.Items[ipeComboBoxEditPhysicalMeasurand.SelectedIndex];
					selectedFile = templates[templateKey][measurandName];
					break;

				default:
					// Template 26, template 32 and the 0 returned for an unknown caption all end
					// here. They give an empty string rather than null, so the caller can tell
					// that OK was clicked.
					selectedFile = string.Empty;
					break;
			}
		}


		#region "Vom Win Form Designer generierter Code"

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Die Bereinigung der verwendeten Ressourcen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// Releases the component container only on an explicit dispose and only when it
			// exists. The base call then disposes the form and its child controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Für die Designerunterstützung ist diese Methode erforderlich. Der Inhalt der Methode
		/// muss nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TedsSensorTypeSelectForm));
			this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.supplyRequired = new CALVETIX.Visual.Controls.IPECheckEdit();
			this.ipeComboBoxEditPhysicalMeasurand = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.ipeComboBoxEditTemplate = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditPhysicalMeasurand.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditTemplate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeButtonCancel
			// 
			this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.layoutControl1;
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.supplyRequired);
			this.layoutControl1.Controls.Add(this.ipeComboBoxEditPhysicalMeasurand);
			this.layoutControl1.Controls.Add(this.ipeComboBoxEditTemplate);
			this.layoutControl1.Controls.Add(this.ipeButtonOK);
			this.layoutControl1.Controls.Add(this.ipeButtonCancel);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1120, 181, 437, 497);
			this.layoutControl1.Root = this.layoutControlGroup1;
			// 
			// supplyRequired
			// 
			resources.ApplyResources(this.supplyRequired, "supplyRequired");
			this.supplyRequired.Name = "supplyRequired";
			this.supplyRequired.StyleController = this.layoutControl1;
			// 
			// ipeComboBoxEditPhysicalMeasurand
			// 
			resources.ApplyResources(this.ipeComboBoxEditPhysicalMeasurand, "ipeComboBoxEditPhysicalMeasurand");
			this.ipeComboBoxEditPhysicalMeasurand.Name = "ipeComboBoxEditPhysicalMeasurand";
			this.ipeComboBoxEditPhysicalMeasurand.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.ipeComboBoxEditPhysicalMeasurand.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditPhysicalMeasurand.Properties.Buttons"))))});
			this.ipeComboBoxEditPhysicalMeasurand.Properties.CaseSensitiveSearch = true;
			this.ipeComboBoxEditPhysicalMeasurand.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.ipeComboBoxEditPhysicalMeasurand.Properties.ValidateOnEnterKey = true;
			this.ipeComboBoxEditPhysicalMeasurand.StyleController = this.layoutControl1;
			this.ipeComboBoxEditPhysicalMeasurand.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditPhysicalMeasurand_SelectedIndexChanged);
			// 
			// ipeComboBoxEditTemplate
			// 
			resources.ApplyResources(this.ipeComboBoxEditTemplate, "ipeComboBoxEditTemplate");
			this.ipeComboBoxEditTemplate.Name = "ipeComboBoxEditTemplate";
			this.ipeComboBoxEditTemplate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.ipeComboBoxEditTemplate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditTemplate.Properties.Buttons"))))});
			this.ipeComboBoxEditTemplate.Properties.CaseSensitiveSearch = true;
			this.ipeComboBoxEditTemplate.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.ipeComboBoxEditTemplate.Properties.ValidateOnEnterKey = true;
			this.ipeComboBoxEditTemplate.StyleController = this.layoutControl1;
			this.ipeComboBoxEditTemplate.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditTemplate_SelectedIndexChanged);
			// 
			// ipeButtonOK
			// 
			this.ipeButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
			this.ipeButtonOK.Name = "ipeButtonOK";
			this.ipeButtonOK.StyleController = this.layoutControl1;
			this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCancel,
            this.layoutControlItemOK,
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(328, 110);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemCancel
			// 
			this.layoutControlItemCancel.Control = this.ipeButtonCancel;
			this.layoutControlItemCancel.Location = new System.Drawing.Point(243, 72);
			this.layoutControlItemCancel.Name = "layoutControlItemCancel";
			this.layoutControlItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
			this.layoutControlItemCancel.Size = new System.Drawing.Size(85, 38);
			this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
			this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemCancel.TextVisible = false;
			// 
			// layoutControlItemOK
			// 
			this.layoutControlItemOK.Control = this.ipeButtonOK;
			this.layoutControlItemOK.Location = new System.Drawing.Point(158, 72);
			this.layoutControlItemOK.Name = "layoutControlItemOK";
			this.layoutControlItemOK.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 5, 2, 2);
			this.layoutControlItemOK.Size = new System.Drawing.Size(85, 38);
			this.layoutControlItemOK.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
			this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemOK.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 72);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(158, 38);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.ipeComboBoxEditTemplate;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItem1.Size = new System.Drawing.Size(328, 24);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(174, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem2.Control = this.ipeComboBoxEditPhysicalMeasurand;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.layoutControlItem2.Size = new System.Drawing.Size(328, 24);
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.TextSize = new System.Drawing.Size(174, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.supplyRequired;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.layoutControlItem3.Size = new System.Drawing.Size(328, 24);
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.TextSize = new System.Drawing.Size(174, 13);
			// 
			// TedsSensorTypeSelectForm
			// 
			this.AcceptButton = this.ipeButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.Controls.Add(this.layoutControl1);
			this.MaximizeBox = false;
			this.Name = "TedsSensorTypeSelectForm";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditPhysicalMeasurand.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditTemplate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			this.ResumeLayout(false);

		}
		private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
		private CALVETIX.Visual.Controls.IPEButton ipeButtonOK;
		/// <summary>
		/// Hosts every input control. OnShown sizes the form from this control's preferred size.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		/// <summary>
		/// OnLoad caps this cell's MaxSize at its current size.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		/// <summary>
		/// Lists the measurand captions of the chosen template. Its item strings are the inner keys
		/// of templates.
		/// </summary>
		private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditPhysicalMeasurand;
		/// <summary>
		/// Lists the template captions. Its item strings are the outer keys of templates.
		/// </summary>
		private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditTemplate;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		/// <summary>
		/// A check box whose meaning the template handler switches between "excitation required"
		/// and "transfer function specified". The OK handler reads it only for templates 25, 30 and
		/// 31.
		/// </summary>
		private IPECheckEdit supplyRequired;
		/// <summary>
		/// The layout item that holds supplyRequired. Its caption and tooltip are rewritten on
		/// every template change.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		#endregion

	}

}
