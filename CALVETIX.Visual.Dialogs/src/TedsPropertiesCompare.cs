/*
 * Shows two sensor specifications side by side in a read-only vertical grid and tints the values
 * that differ between them. Init either blanks the view or calls UpdateTedsSensorProperties. That
 * method builds a TEDSChannelComparer, fills three header editors per side, adds category rows in
 * a fixed order and finally sets the grid's DataSource to the comparer's two TedsProperties. The
 * grid then pulls each cell through the CustomUnboundData handler, which uses the parent
 * category's caption as the group key and the row's FieldName as the property key in record 0 or
 * record 1. Rows where PropertyValuesAreEqual reports a mismatch get DifferncesColor as their
 * background. The remaining members forward or hide inherited control members, and every event
 * redeclared here throws when a handler is attached or removed through this type.
 */
#region UsingDirectives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Skins;

using DevExpress.XtraEditors;

using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;

using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Visual.Controls;

using DevExpress.XtraVerticalGrid.Events;
using CALVETIX.Visual.Dialogs.Properties;
using DevExpress.Utils;
using System.Linq;
using System.Resources;

#endregion

namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// This usercontrol is used for displaying sensor properties read from a TEDS.
	/// </summary>
	public class TEDSPropertiesCompare : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
	{
		#region private Variables

		/// <summary>
		/// Background that marks a difference. UpdateTedsSensorProperties puts it on the read-only
		/// appearance of the side-2 header editors, and CreateRow and CreateDateRow put it on a
		/// grid row when their readOnly argument is false. Its alpha is 255, so it fully covers
		/// whatever background the skin would otherwise paint.
		/// </summary>
		private static readonly Color DifferncesColor = Color.FromArgb(255, 255, 192, 192);

		/// <summary>
		/// Replaced by every UpdateTedsSensorProperties call. Every Add...Information method and
		/// every Has... helper reads its TedsGroups1 and TedsGroups2, so they can only run after
		/// the comparer for the current pair of channels has been assigned. Its
		/// HasCalibrationInformation, HasDmsInformation, HasLinearizationInformation and
		/// HasAdditionalInformation flags decide which optional categories appear.
		/// </summary>
		private TEDSChannelComparer tedsComparer;
		/// <summary>
		/// Maps a user-defined property name, exactly as it appears as a key in the user-properties
		/// group, to its tooltip text. When no entry matches, AddAdditionalInformation uses the
		/// name itself as the tooltip. The default string comparer applies, so keys must match in
		/// case and spacing: "Resistance" finds its tooltip, while "resistance" would get its own
		/// name. As a static initializer, it reads the resource strings once, when the type is
		/// first used, in the UI culture active at that moment.
		/// </summary>
		private static readonly Dictionary<string, string> userPropertyDescriptions2PropertyToolTip = new Dictionary<string, string>()
		{
			{ "AC or DC Coupling", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_ACDC_COUPLING},
			{ "Transducer Response Time", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_TRANSDUCER_RESPONSE_TIME},
			{ "Response Time", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_RESPONSE_TIME},
			{ "High pass cut-off frequency (F hp)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_HIGH_PASS_CUTOFF_FREQUENCY},
			{ "Transducer weight", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_WEIGHT},
			{ "Sensitivity direction (x,y,z)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSITIVITY_DIRECTION},
			{ "Stiffness of transducer", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_STIFFNESS},
			{ "Mass below gage", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_MASS_BELOW},
			{ "Polarity (Sign)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_POLARITY},
			{ "Reference frequency (F ref)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_RESONANCE_FREQUENCY},
			{ "Reference temperature (T ref)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_REFERENCE_TEMPERATURE},
			{ "Measurement location ID", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_MEASUREMENT_LOCATION_ID},
			{ "Low pass cut-off frequency (F lp)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_LOW_PASS_CUTOFF_FREQUENCY},
			{ "Resonance frequency (F res)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_RESONANCE_FREQUENCY},
			{ "Quality factor @ F res (Q)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_QUALITY_FACTOR},
			{ "Amplitude slope (a)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_AMPLITUDE_SLOPE},
			{ "Temperature coefficient (b)", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_TEMPERATURE_COEFFICIENT},
			{ "Resistance", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_RESISTANCE},
			{ "Transverse Sensitivity", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_GAGE_TRANSVERSE_SENSITIVITY},
			{ "Gage bridge offset", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_GAGE_OFFSET},
			{ "Young's Modulus", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_YOUNGS_MODULUS},
			{ "Area of each gage element", CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_GAGE_AREA},
		};

		/// <summary>
		/// Defaults to 30. The value is handed to the TEDSChannelComparer constructor, and that
		/// comparer is only built inside UpdateTedsSensorProperties. A value set later through
		/// CalibrationWarningDays therefore reaches the grid only at the next Init call that gets
		/// as far as that method.
		/// </summary>
		int calibrationWarningDays = 30;
		#endregion

		#region Initialisation / Dispose

		/// <summary>
		/// Constructor
		/// </summary>
		public TEDSPropertiesCompare()
		{
			// Creates the grid, the header editors, the column labels and the layout, and wires
			// the grid's CustomUnboundData and CustomDrawRowHeaderCell handlers. Every later step
			// uses ipevGridSensorProperties, so this has to run first.
			InitializeComponent();
			// Auto shows scrollbars only when the rows or records do not fit. This matters because
			// the number of rows changes with the optional categories and optional rows each TEDS
			// brings.
			ipevGridSensorProperties.ScrollVisibility = DevExpress.XtraVerticalGrid.ScrollVisibility.Auto;
		}

		/// <summary>
		/// Initialises an instance
		/// </summary>
		/// <param name="channel">
		/// Channel, whose sensor properties are displayed
		/// </param>
		public void Init(ISpecificSensorSpec channel, ISpecificSensorSpec channel2)
		{
			// clear all information
			if ((( channel == null) || (channel.TedsId == 0)) 
				&& ((channel2 == null) || (channel2.TedsId == 0)))
			{
				// Reached only when neither side carries a TEDS, meaning each channel is null or
				// has TedsId 0. If only one side has a non-zero TedsId, the else branch runs
				// instead and shows the other side blank or with whatever its groups hold. Here
				// all six header editors are emptied.
				ipeTextEditManufacturer1.Text = string.Empty;
				ipeTextEditSensorName1.Text = string.Empty;
				ipeTextEditSerialnumber1.Text = string.Empty;
				ipeTextEditManufacturer2.Text = string.Empty;
				ipeTextEditSensorName2.Text = string.Empty;
				ipeTextEditSerialnumber2.Text = string.Empty;
				// Clearing the rows removes every category built by an earlier update. Setting
				// DataSource to null drops the two records, so the grid stays empty until an Init
				// call with at least one TEDS rebuilds it.
				ipevGridSensorProperties.Rows.Clear();
				ipevGridSensorProperties.DataSource = null;
			}
			else
			{
				// At least one channel has a non-zero TedsId here. The other one may still be null
				// or have TedsId 0; UpdateTedsSensorProperties handles a null channel on either
				// side by blanking that side's header editors.
				UpdateTedsSensorProperties(channel, channel2);
			}
		}

		/// <summary>
		/// Updates view with all necessary information from the TEDS
		/// </summary>
		private void UpdateTedsSensorProperties(ISpecificSensorSpec channel, ISpecificSensorSpec channel2)
		{
			// Each update rebuilds the whole row tree. Without this clear, a second Init would
			// append a second copy of every category below the first one.
			ipevGridSensorProperties.Rows.Clear();
			// The user cannot resize row values or the header panel, so the widths stay at what
			// OnSizeChanged computes from the grid's client width.
			ipevGridSensorProperties.OptionsBehavior.ResizeRowValues = false;
			ipevGridSensorProperties.OptionsBehavior.ResizeHeaderPanel = false;

			// A fresh comparer is built for each update from both channels and the current
			// CalibrationWarningDays. All row-building calls below read its groups and flags, and
			// its two TedsProperties become the grid's two records at the end of this method.
			tedsComparer = new TEDSChannelComparer(channel, channel2, CalibrationWarningDays);

			// display manufacturer in the first header label
			if (channel != null)
			{
				// Side 1 fills the left column of header editors, at x 0 in the layout. These
				// texts are also the left-hand operands of the equality checks that tint the
				// side-2 editors further down.
				ipeTextEditManufacturer1.Text = channel.Manufacturer;
				ipeTextEditSensorName1.Text = channel.SensorName;
				ipeTextEditSerialnumber1.Text = channel.SensorSerialNumber;
			}
			else
			{
				// A null first channel shows empty texts. Those compare equal only to side-2 texts
				// that are empty as well.
				ipeTextEditManufacturer1.Text = string.Empty;
				ipeTextEditSensorName1.Text = string.Empty;
				ipeTextEditSerialnumber1.Text = string.Empty;
			}

			if (channel2 != null)
			{
				// Side 2 fills the right column of header editors, at x 155 in the layout. These
				// are the only header editors that ever get tinted.
				ipeTextEditManufacturer2.Text = channel2.Manufacturer;
				ipeTextEditSensorName2.Text = channel2.SensorName;
				ipeTextEditSerialnumber2.Text = channel2.SensorSerialNumber;
			}
			else
			{
				// Same blanking as for side 1 when the second channel is null.
				ipeTextEditManufacturer2.Text = string.Empty;
				ipeTextEditSensorName2.Text = string.Empty;
				ipeTextEditSerialnumber2.Text = string.Empty;
			}

			//Tag the editors by the textbox
			ipeTextEditManufacturer2.Properties.AppearanceReadOnly.BackColor = ipeTextEditManufacturer1.Text.Equals(ipeTextEditManufacturer2.Text) ? ipeTextEditManufacturer2.Properties.Appearance.BackColor : DifferncesColor;
			// Manufacturer, sensor name and serial number are each compared the same way. The
			// side-2 editor keeps its normal background when both texts are equal and gets
			// DifferncesColor otherwise. AppearanceReadOnly is the appearance that shows, because
			// InitializeComponent makes these editors read-only. string.Equals is ordinal and
			// case-sensitive, so "SN-01" against "sn-01" is marked as different. The side-1
			// editors are never tinted.
			ipeTextEditSensorName2.Properties.AppearanceReadOnly.BackColor = ipeTextEditSensorName1.Text.Equals(ipeTextEditSensorName2.Text) ? ipeTextEditSensorName2.Properties.Appearance.BackColor : DifferncesColor;
			ipeTextEditSerialnumber2.Properties.AppearanceReadOnly.BackColor = ipeTextEditSerialnumber1.Text.Equals(ipeTextEditSerialnumber2.Text) ? ipeTextEditSerialnumber2.Properties.Appearance.BackColor : DifferncesColor;

			// create and add the first child row for the header
			BaseRow childRow0 = CreateRow("Sensor properties", "RowCaptions", true);
			// The top row is built with FieldName "RowCaptions" and readOnly true, so it never
			// gets the difference color. CustomUnboundData recognizes that name and fills the row
			// with the per-record column titles, and CustomDrawRowHeaderCell draws its caption
			// bold and centered. Here its own font is also made bold.
			childRow0.Appearance.Font = new Font(childRow0.Appearance.Font, FontStyle.Bold);
			// Without UseFont the appearance ignores the bold font assigned on the previous line
			// and keeps the grid's default font.
			childRow0.Appearance.Options.UseFont = true;
			// This row is added before any category, so it stays the first row and acts as the
			// column header for the two records.
			ipevGridSensorProperties.Rows.Add(childRow0);

			// Calibration is the only category placed ahead of the physical range, and it appears
			// only when the comparer reports calibration data. AddCalibrationInformation checks
			// the same flag again on entry.
			if (tedsComparer.HasCalibrationInformation)
				AddCalibrationInformation();

			// Physical range, sensor range and sensor supply are added on every update, even if
			// neither side has those groups. In that case their rows show empty cells on both
			// sides. Because PropertyValuesAreEqual treats two missing groups as equal, those rows
			// stay untinted.
			AddPhysicalRangeInformation();

			AddSensorRangeInformation();

			AddSensorSupplyInformation();

			// DMS, linearization and user-defined categories follow in this order, each only when
			// the comparer flags it. The order of these calls is the order of the categories on
			// screen.
			if (tedsComparer.HasDmsInformation)
				AddDmsInformation();

			if (tedsComparer.HasLinearizationInformation)
				AddLinearizationInformation();

			if (tedsComparer.HasAdditionalInformation)
				AddAdditionalInformation();

			// Record 0 is the first channel and record 1 the second. CustomUnboundData casts
			// DataSource back to List<TedsProperties> and indexes it by ListSourceRowIndex, so the
			// data source must stay a list in exactly this order. It is assigned last, once every
			// row and its FieldName exist.
			ipevGridSensorProperties.DataSource = new List<TedsProperties>() { tedsComparer.TedsGroups1, tedsComparer.TedsGroups2 };
		}

		/// <summary>
		/// Creates a category row
		/// </summary>
		/// <param name="caption">
		/// Caption of the category
		/// </param>
		private CategoryRow CreateCategory(string caption)
		{
			// The caption is more than a label. CustomUnboundData uses the caption of a row's
			// parent category as the group key into TedsProperties, so every caller passes the
			// same resource string it uses for its own TedsGroups lookup. A caption that differs
			// from the group key would leave every child row empty. This method never returns
			// null.
			IpeCategoryRow result = new IpeCategoryRow();
			// Category rows can neither take focus nor be resized, the same as the editor rows
			// built by CreateRow.
			result.OptionsRow.AllowFocus = false;
			result.OptionsRow.AllowSize = false;

			result.Properties.Caption = caption;
			// String is the unbound type for every row in this control, since each group in
			// TedsProperties is a Dictionary<string, string>.
			result.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
			return result;
		}

		/// <summary>
		/// Creates a row
		/// </summary>
		/// <param name="caption">
		///  Caption of the row
		/// </param>
		/// <param name="propName">
		/// property name
		/// </param>
		/// <returns>Created row</returns>
		private static BaseRow CreateRow(string caption, string propName, bool readOnly)
		{
			// Static, because it uses no instance state. The readOnly flag really means "both
			// sides agree": callers pass the result of PropertyValuesAreEqual, and false turns on
			// the difference background. The header row passes true so it is never tinted.
			EditorRow result = new EditorRow();
			//following two statemetns deactivate the ability to select the name from the properties
			result.OptionsRow.AllowFocus = false;
			result.OptionsRow.AllowSize = false;

			// Caption is what the row header shows, while FieldName below is what the data lookup
			// uses. That split lets AddAdditionalInformation show a different caption for
			// "Resistance" while still fetching the value stored under "Resistance".
			result.Properties.Caption = caption;
			// An empty placeholder. The texts shown for the two records are set per cell by the
			// CustomUnboundData handler, based on FieldName.
			result.Properties.Value = string.Empty;
			result.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
			// Must equal a key in the group dictionary of the parent category, such as
			// "PhysicalUnit" inside the physical-unit group. The header row uses the reserved name
			// "RowCaptions" instead.
			result.Properties.FieldName = propName;
			// The color goes on the row's appearance. UseBackColor tells that appearance to use it
			// instead of the color inherited from the grid.
			if (!readOnly)
			{
				result.Appearance.BackColor = DifferncesColor;
				result.Appearance.Options.UseBackColor = true;
			}

			// Filtering is switched off, so these rows offer no filter interface.
			result.Properties.OptionsFilter.AllowFilter = false;
			// Tag is cleared, and nothing in this control reads it.
			result.Tag = null;
			return result;
		}

		/// <summary>
		/// Creates a row
		/// </summary>
		/// <param name="caption">
		///  Caption of the row
		/// </param>
		/// <param name="propName">
		/// property name, which is used in the unbound data event to get the
		/// value for this row
		/// </param>
		/// <returns>Created row</returns>
		private BaseRow CreateDateRow(string caption, string propName, bool readOnly)
		{
			// Differs from CreateRow only in the initial Value. It is an instance method although
			// it uses no instance state.
			EditorRow result = new EditorRow();
			//following two statemetns deactivate the ability to select the name from the properties
			result.OptionsRow.AllowFocus = false;
			result.OptionsRow.AllowSize = false;

			result.Properties.Caption = caption;
			// The placeholder is today's date as a short date string in the current culture. The
			// values shown for the two records still come from CustomUnboundData through
			// FieldName.
			result.Properties.Value = DateTime.Now.ToShortDateString();
			result.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
			result.Properties.FieldName = propName;
			if (!readOnly)
			{
				result.Appearance.BackColor = DifferncesColor;
				result.Appearance.Options.UseBackColor = true;
			}
			result.Properties.OptionsFilter.AllowFilter = false;
			result.Tag = null;
			return result;
		}

		/// <summary>
		/// Display calibration information
		/// </summary>
		private void AddCalibrationInformation()
		{
			// The caller checks the same flag first, so this return matters only if the method is
			// called from elsewhere. In that case the grid simply gets no calibration category.
			if (!tedsComparer.HasCalibrationInformation)
				return;

			// One resource string serves three purposes: category caption, group key in both
			// TedsGroups, and caption of the first child row.
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION;

			// add calibration category
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			// Each category is expanded so its rows are visible without a click.
			categoryRow.Expanded = true;
			// The category is added to the grid before its children are filled. Children appended
			// to ChildRows afterwards still appear under it.
			ipevGridSensorProperties.Rows.Add(categoryRow);

			// A missing group yields null rather than an indexer failure. PropertyValuesAreEqual
			// treats null as "group absent", so if only one side has calibration data, every row
			// in this category is tinted.
			Dictionary<string, string>  calibration1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION) ? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION] : null;
			Dictionary<string, string>  calibration2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION) ? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION] : null;
			// add inner calibration rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION;
			// The CalibrationValid row reuses the category caption as its own label and carries no
			// tooltip.
			bool readonlyValue = PropertyValuesAreEqual("CalibrationValid", calibration1, calibration2);
			BaseRow calibrationValidRow = CreateRow(caption, "CalibrationValid", readonlyValue);
			categoryRow.ChildRows.Add(calibrationValidRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_DATE;
			readonlyValue = PropertyValuesAreEqual("CalibrationDate", calibration1, calibration2);
			// The cast to EditorRow holds because CreateRow and CreateDateRow both build EditorRow
			// instances. The cast is what exposes Properties.ToolTip.
			EditorRow dateRow = (EditorRow)CreateDateRow(caption, "CalibrationDate", readonlyValue);
			// Only the date, expiration date and initials rows in this category get a tooltip.
			dateRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_CALIBRATION_DATE;
			categoryRow.ChildRows.Add(dateRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_EXPIRATION_DATE;
			readonlyValue = PropertyValuesAreEqual("CalibrationExpirationDate", calibration1, calibration2);
			EditorRow dateExpiryRow = (EditorRow)CreateDateRow(caption, "CalibrationExpirationDate", readonlyValue);
			dateExpiryRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_CALIBRATION_EXPIRATION_DATE;
			categoryRow.ChildRows.Add(dateExpiryRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_INITIALS;
			readonlyValue = PropertyValuesAreEqual("CalibrationInitials", calibration1, calibration2);
			// The key here is "CalibrationInitials". AddAdditionalInformation separately skips a
			// user property named "Calibration Initials", with a space.
			EditorRow labRow = (EditorRow )CreateRow(caption, "CalibrationInitials", readonlyValue);
			labRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_CALIBRATION_INITIALS;
			categoryRow.ChildRows.Add(labRow);
		}

		/// <summary>
		/// Decides whether both sides agree on one property, counting a missing group or key as a
		/// value of its own. The cases, traced: both groups null gives true; one group null gives
		/// false; key in only one group gives false; key in neither gives true; key in both
		/// compares the strings. The result becomes the readOnly argument of CreateRow, where false
		/// means tinted.
		/// </summary>
		bool PropertyValuesAreEqual(string property, Dictionary<string, string> properties1, Dictionary<string, string> properties2)
		{
			// This compares the null states of the two groups. Exactly one group missing, for
			// example side 1 with a calibration group and side 2 without, counts as a difference.
			if ((properties1 != null) != (properties2 != null))
				return false;
			// Reaching here with properties1 null means properties2 is null too, so two missing
			// groups count as equal.
			if (properties1 == null)
				return true;
			// Both groups exist at this point. A key present on one side only, such as
			// "SensorSupplyCurrentMax" on side 1 alone, counts as a difference.
			if (properties1.ContainsKey(property) != properties2.ContainsKey(property))
				return false; 
			// A key absent on both sides counts as equal, so the row shows two empty cells without
			// being tinted.
			if (!properties1.ContainsKey(property))
				return true;
			// Ordinal, case-sensitive comparison of the stored texts. "1.5" and "1.50" are
			// therefore reported as different even though they are numerically equal.
			return properties1[property].Equals(properties2[property]);
		}	

		/// <summary>
		/// Displays physical Range Information
		/// </summary>
		private void AddPhysicalRangeInformation()
		{
			// Added on every update. SENSOR_PHYSICAL_UNIT_TYPE_CAPTION serves as the category
			// caption, the group key and the caption of the first child row.
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION;
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			// Same null-for-missing-group lookup as in the calibration category. If neither side
			// has the group, both variables are null and every row here stays untinted.
			Dictionary<string, string> unitType1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION] : null;
			Dictionary<string, string> unitType2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION] : null;
			// add inner rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION;
			// The dimension-name row gets no tooltip, while the unit, minimum and maximum rows
			// each get one.
			bool readonlyValue = PropertyValuesAreEqual("PhysicalDimensionName", unitType1,  unitType2);
			EditorRow typeRow = (EditorRow )CreateRow(caption, "PhysicalDimensionName", readonlyValue);
			categoryRow.ChildRows.Add(typeRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_CAPTION;
			readonlyValue = PropertyValuesAreEqual("PhysicalUnit", unitType1,  unitType2);
			EditorRow unitRow = (EditorRow )CreateRow(caption, "PhysicalUnit", readonlyValue);
			// Tooltips are plain resource texts, set per row after creation, because CreateRow
			// itself sets none.
			unitRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_PHYSICAL_UNIT;
			categoryRow.ChildRows.Add(unitRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_MINIMUM_CAPTION;
			readonlyValue = PropertyValuesAreEqual("PhysicalMin", unitType1,  unitType2);
			// Keys PhysicalMin and PhysicalMax are compared as stored strings, not as numbers.
			EditorRow minRow = (EditorRow )CreateRow(caption, "PhysicalMin", readonlyValue);
			minRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_PHYSICAL_MIN;
			categoryRow.ChildRows.Add(minRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_MAXIMUM_CAPTION;
			readonlyValue = PropertyValuesAreEqual("PhysicalMax", unitType1,  unitType2);
			EditorRow maxRow = (EditorRow )CreateRow(caption, "PhysicalMax", readonlyValue);
			maxRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_PHYSICAL_MAX;
			categoryRow.ChildRows.Add(maxRow);
		}

		/// <summary>
		/// Displays sensor Range Information
		/// </summary>
		private void AddSensorRangeInformation()
		{
			// add sensor range category
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
			// Added on every update. The output-unit-type caption doubles as the group key, just
			// as the physical caption does in the previous category.
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			// Looks up the sensor-range group on each side, giving null where a side has no such
			// group.
			Dictionary<string, string> unitTypeGroup1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION] : null;
			Dictionary<string, string> unitTypeGroup2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION] : null;
			// add inner rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
			bool readonlyValue = PropertyValuesAreEqual("OutputDimensionName", unitTypeGroup1, unitTypeGroup2);
			EditorRow typeRow = (EditorRow)CreateRow(caption, "OutputDimensionName", readonlyValue);
			categoryRow.ChildRows.Add(typeRow);

			// The label reuses SENSOR_PHYSICAL_UNIT_CAPTION while the data key is SensorUnit.
			// Caption and key are independent, and only the key decides which value is fetched.
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_CAPTION;
			readonlyValue = PropertyValuesAreEqual("SensorUnit", unitTypeGroup1, unitTypeGroup2);
			EditorRow unitRow = (EditorRow )CreateRow(caption, "SensorUnit", readonlyValue);
			unitRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_UNIT;
			categoryRow.ChildRows.Add(unitRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_MINIMUM_CAPTION;
			// The minimum and maximum rows use the shared SENSOR_MINIMUM_CAPTION and
			// SENSOR_MAXIMUM_CAPTION labels. Their keys SensorMin and SensorMax keep them apart
			// from PhysicalMin and PhysicalMax.
			readonlyValue = PropertyValuesAreEqual("SensorMin", unitTypeGroup1, unitTypeGroup2);
			EditorRow minRow = (EditorRow )CreateRow(caption, "SensorMin", readonlyValue);
			minRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_MIN;
			categoryRow.ChildRows.Add(minRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_MAXIMUM_CAPTION;
			readonlyValue = PropertyValuesAreEqual("SensorMax", unitTypeGroup1, unitTypeGroup2);
			EditorRow maxRow = (EditorRow)CreateRow(caption, "SensorMax", readonlyValue);
			maxRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_MAX;
			categoryRow.ChildRows.Add(maxRow);
		}

		/// <summary>
		/// Displays sensor Supply Information
		/// </summary>
		private void AddSensorSupplyInformation()
		{
			// add sensor supply category
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION;
			// Added on every update. The supply caption is also the key HasSensorSupplyCurrentMax
			// uses to find the supply group.
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			Dictionary<string, string>  unitTypeGroup1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION] : null;
			Dictionary<string, string>  unitTypeGroup2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION] : null;
			// add inner rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_MIN_CAPTION;
			// Minimum, maximum and reference supply rows are always present in this category,
			// whether or not either side holds those keys.
			bool readonlyValue = PropertyValuesAreEqual("SensorSupplyMin", unitTypeGroup1, unitTypeGroup2);
			EditorRow minRow = (EditorRow )CreateRow(caption, "SensorSupplyMin", readonlyValue);
			minRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_MIN;
			categoryRow.ChildRows.Add(minRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_MAX_CAPTION;
			readonlyValue = PropertyValuesAreEqual("SensorSupplyMax", unitTypeGroup1, unitTypeGroup2);
			EditorRow maxRow = (EditorRow )CreateRow(caption, "SensorSupplyMax", readonlyValue);
			maxRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_MAX;
			categoryRow.ChildRows.Add(maxRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_REFERENCE_SUPPLY;
			readonlyValue = PropertyValuesAreEqual("ReferenceSensorSupply", unitTypeGroup1, unitTypeGroup2);
			EditorRow referenceRow = (EditorRow )CreateRow(caption, "ReferenceSensorSupply", readonlyValue);
			referenceRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_REF;
			categoryRow.ChildRows.Add(referenceRow);

			// The maximum supply current row appears only if at least one side has the key, so
			// comparing two sensors without it adds no empty row. When only one side has it,
			// PropertyValuesAreEqual returns false and the row is tinted.
			if (HasSensorSupplyCurrentMax())
			{
				caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CURRENT_MAX_CAPTION;
				readonlyValue = PropertyValuesAreEqual("SensorSupplyCurrentMax", unitTypeGroup1, unitTypeGroup2);
				EditorRow currentRow = (EditorRow)CreateRow(caption, "SensorSupplyCurrentMax", readonlyValue);
				currentRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_CURERNT_MAX;
				categoryRow.ChildRows.Add(currentRow);
			}

			// The excitation type row comes last in the supply category, after the optional
			// current row.
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_EXCITATION_TYPE_CAPTION;
			readonlyValue = PropertyValuesAreEqual("SensorExcitationType", unitTypeGroup1, unitTypeGroup2);
			EditorRow excitationTypeRow = (EditorRow)CreateRow(caption, "SensorExcitationType", readonlyValue);
			excitationTypeRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_EXCITATION_TYPE;
			categoryRow.ChildRows.Add(excitationTypeRow);
		}

		/// <summary>
		/// Checks side 1, then side 2, for the SensorSupplyCurrentMax key inside the supply group,
		/// and returns true if either side has it. Each ContainsKey test on the group runs before
		/// the indexer, so a side without a supply group is skipped instead of indexed.
		/// </summary>
		private bool HasSensorSupplyCurrentMax()
		{
			if (tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION) && tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION].ContainsKey("SensorSupplyCurrentMax"))
				return true;
			else if (tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION) && tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION].ContainsKey("SensorSupplyCurrentMax"))
				return true;
			return false;
		}

		/// <summary>
		/// Displays DMS Information
		/// </summary>
		private void AddDmsInformation()
		{
			// add DMS properties category
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION;
			// Only called when HasDmsInformation is set. The DMS caption is also the group key
			// used by HasLateralStrainFactor and HasEpsilonMax.
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			Dictionary<string, string>  dmsProperty1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION] : null;
			Dictionary<string, string>  dmsProperty2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION] : null;
			// add inner rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_BRIDGE_TYPE;
			// Bridge type, k-factor and bridge factor rows are added whenever the DMS category
			// exists.
			bool readonlyValue = PropertyValuesAreEqual("BridgeType", dmsProperty1, dmsProperty2);
			EditorRow typeRow = (EditorRow)CreateRow(caption, "BridgeType", readonlyValue);
			typeRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_SENSOR_BRIDGE_TYPE;
			categoryRow.ChildRows.Add(typeRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_KFACTOR_CAPTION;
			readonlyValue = PropertyValuesAreEqual("KFactor", dmsProperty1, dmsProperty2);
			EditorRow kRow = (EditorRow)CreateRow(caption, "KFactor", readonlyValue);
			kRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_BRIDGE_K_FACTOR;
			categoryRow.ChildRows.Add(kRow);

			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_BRIDGE_FACTOR_CAPTION;
			readonlyValue = PropertyValuesAreEqual("BridgeFactor", dmsProperty1, dmsProperty2);
			EditorRow factorRow = (EditorRow)CreateRow(caption, "BridgeFactor", readonlyValue);
			factorRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_BRIDGE_FACTOR;
			categoryRow.ChildRows.Add(factorRow);

			// The lateral strain factor row is optional and decided by HasLateralStrainFactor, so
			// it is present when either side has the key.
			if (HasLateralStrainFactor())
			{
				caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_LATERAL_STRAIN_FACTOR_CAPTION;
				readonlyValue = PropertyValuesAreEqual("LateralStrainFactor", dmsProperty1, dmsProperty2);
				EditorRow lateralRow = (EditorRow)CreateRow(caption, "LateralStrainFactor", readonlyValue);
				lateralRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_BRIDGE_LATERAL_STRAIN_FACTOR;
				categoryRow.ChildRows.Add(lateralRow);
			}

			// This "Resistance" lives in the DMS group. The user-properties group can also hold a
			// "Resistance" key, and the two never mix because the lookup is scoped by the parent
			// category's caption.
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_RESISTANCE_CAPTION;
			readonlyValue = PropertyValuesAreEqual("Resistance", dmsProperty1, dmsProperty2);
			EditorRow resistanceRow = (EditorRow)CreateRow(caption, "Resistance", readonlyValue);
			resistanceRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_BRIDGE_RESISTANCE;
			categoryRow.ChildRows.Add(resistanceRow);

			// The maximum strain row is optional and comes last. It follows the same either-side
			// rule as the lateral strain factor.
			if (HasEpsilonMax())
			{
				caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_MAX_STRAIN_CAPTION;
				readonlyValue = PropertyValuesAreEqual("EpsilonMax", dmsProperty1, dmsProperty2);
				EditorRow epsRow = (EditorRow)CreateRow(caption, "EpsilonMax", readonlyValue);
				epsRow.Properties.ToolTip = CALVETIX.Visual.Dialogs.Properties.Resources.TOOLTIP_TEDS_BRIDGE_EPXILON_MAX;
				categoryRow.ChildRows.Add(epsRow);
			}
		}

		/// <summary>
		/// Same either-side test as HasSensorSupplyCurrentMax, applied to LateralStrainFactor in
		/// the DMS group.
		/// </summary>
		private bool HasLateralStrainFactor()
		{
			if (tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION) && tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION].ContainsKey("LateralStrainFactor"))
				return true;
			else if (tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION) && tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION].ContainsKey("LateralStrainFactor"))
				return true;
			return false;
		}

		/// <summary>
		/// Same either-side test, for EpsilonMax in the DMS group.
		/// </summary>
		private bool HasEpsilonMax()
		{
			if (tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION) && tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION].ContainsKey("EpsilonMax"))
				return true;
			else if (tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION) && tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION].ContainsKey("EpsilonMax"))
				return true;
			return false;
		}


		/// <summary>
		/// Adds Linearization Information
		/// </summary>
		private void AddLinearizationInformation()
		{
			// Only called when HasLinearizationInformation is set. The category holds a single
			// row, which reuses the category caption as its label.
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			Dictionary<string, string>  unitTypeGroup1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION] : null;
			Dictionary<string, string>  unitTypeGroup2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION] : null;
			// add inner rows
			caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
			// Only the LinearizationType key is compared and shown. Other keys in the
			// linearization group get no row.
			bool readonlyValue = PropertyValuesAreEqual("LinearizationType", unitTypeGroup1, unitTypeGroup2);
			EditorRow typeRow = (EditorRow )CreateRow(caption, "LinearizationType", readonlyValue);
			categoryRow.ChildRows.Add(typeRow);
		}

		/// <summary>
		/// Adds Additional Information
		/// </summary>
		private void AddAdditionalInformation()
		{
			// Repeats the caller's HasAdditionalInformation check before any row is added.
			if (!tedsComparer.HasAdditionalInformation)
				return;

			// The user-properties caption is the group key CustomUnboundData will use for every
			// row in this category.
			string caption = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION;
			CategoryRow categoryRow = CreateCategory(caption);
			if (null == categoryRow)
				return;

			categoryRow.Expanded = true;
			ipevGridSensorProperties.Rows.Add(categoryRow);

			Dictionary<string, string>  unitTypeGroup1 = tedsComparer.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION)? tedsComparer.TedsGroups1[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION] : null;
			Dictionary<string, string>  unitTypeGroup2 = tedsComparer.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION)? tedsComparer.TedsGroups2[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION] : null;

			// Builds the union of property names from both sides, so a property known to only one
			// sensor still gets a row.
			List<string> properties = new List<string>();
			if (unitTypeGroup1 != null)
			{
				// Side 1's keys come first, in the dictionary's enumeration order.
				foreach (string prop in unitTypeGroup1.Keys)
					properties.Add(prop);
			}

			if (unitTypeGroup2 != null)
			{
				foreach (string prop in unitTypeGroup2.Keys)
				{
					// Side-2 keys are appended only if they are new. List.Contains is a linear
					// scan, done once per side-2 key. Example: side 1 {A, B} and side 2 {B, C}
					// give rows A, B, C in that order.
					if (!properties.Contains(prop))
						properties.Add(prop);
				}
			}

			// add inner rows
			foreach (string userProp in properties)
			{
				// A user property named "Calibration Initials" gets no row in this category.
				if (userProp.Equals("Calibration Initials"))
					continue;
				// A name present on only one side returns false here, so that row is tinted.
				bool readonlyValue = PropertyValuesAreEqual(userProp, unitTypeGroup1, unitTypeGroup2);
				// Only the caption changes for "Resistance", which is shown with the impedance
				// label. The FieldName passed to CreateRow stays "Resistance", so the value is
				// still fetched under that key.
				caption = userProp.Equals("Resistance") ? CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_IMPEDANCE_CAPTION : userProp;
				EditorRow userRow = (EditorRow)CreateRow(caption, userProp, readonlyValue);
				// Falls back to the property name when the map has no tooltip for it. A name such
				// as "Sensor notes" would show "Sensor notes" as its own tooltip.
				string toolTip = userPropertyDescriptions2PropertyToolTip.ContainsKey(userProp) ? userPropertyDescriptions2PropertyToolTip[userProp] : userProp;
				userRow.Properties.ToolTip = toolTip;
				categoryRow.ChildRows.Add(userRow);
			}
		}

		#endregion

		#region private Methods

		/// <summary>
		/// Supplies every cell value to the grid. The row's FieldName selects the property, the
		/// parent category's caption selects the group, and ListSourceRowIndex selects which
		/// TedsProperties in DataSource to read, 0 for the first channel and 1 for the second.
		/// Anything missing resolves to an empty string, so absent data never raises here.
		/// </summary>
		private void ipevGridSensorProperties_CustomUnboundData(object sender, CustomDataEventArgs e)
		{
			// Only value requests are answered. InitializeComponent makes the grid non-editable,
			// so no edited values have to be stored back.
			if (!e.IsGetData)
				return;

			TedsProperties tedsGroup;
			// The same FieldName that CreateRow stored, such as "PhysicalUnit" or a user property
			// name.
			string propName = e.RowProperties.FieldName;
			// The header row shows fixed titles per record instead of TEDS data.
			if (propName.Equals("RowCaptions"))
			{
				switch (e.ListSourceRowIndex)
				{
					// Record 0, the first channel, is titled with the TEDS_COMPARE_CONFIGURATION
					// resource text.
					case 0:
						e.Value = CALVETIX.Visual.Dialogs.Properties.Resources.TEDS_COMPARE_CONFIGURATION;
						break;
					// Record 1, the second channel, is titled with the TEDS_COMPARE_TEDS resource
					// text.
					case 1:
						e.Value = CALVETIX.Visual.Dialogs.Properties.Resources.TEDS_COMPARE_TEDS;
						break;
					// Any other record index gets an empty header cell.
					default:
						e.Value = string.Empty;
						break;
				}
			}
			else
			{
				// A row whose parent is not a CategoryRow gets an empty group name. The lookup
				// below then finds no group, unless a group with an empty name exists.
				CategoryRow parentRow = e.Row.ParentRow as CategoryRow;
				string groupName = parentRow != null ? parentRow.Properties.Caption : string.Empty;
				switch (e.ListSourceRowIndex)
				{
					case 0:
						// Reads the first element of the list assigned in
						// UpdateTedsSensorProperties.
						tedsGroup = ((List<TedsProperties>)ipevGridSensorProperties.DataSource)[0];
						if (tedsGroup.ContainsKey(groupName))
						{
							// Both levels are checked: a missing group or a missing key each yield
							// an empty string. For example, side 1 without "EpsilonMax" shows a
							// blank cell while side 2 shows its value.
							e.Value = tedsGroup[groupName].ContainsKey(propName) ? tedsGroup[groupName][propName] : string.Empty;
						}
						else
						{
							e.Value = string.Empty;
						}
						break;
					case 1:
						// Reads the second element of the same list, with the same two-level
						// fallback.
						tedsGroup = ((List<TedsProperties>)ipevGridSensorProperties.DataSource)[1];
						if (tedsGroup.ContainsKey(groupName))
						{
							e.Value = tedsGroup[groupName].ContainsKey(propName) ? tedsGroup[groupName][propName] : string.Empty;
						}
						else
						{
							e.Value = string.Empty;
						}
						break;
					default:
						// With the two-element data source built in UpdateTedsSensorProperties,
						// indexes above 1 do not arise. A third record would show text such as
						// "RowIndex 2".
						e.Value = "RowIndex " + e.ListSourceRowIndex;
						break;
				}
			}
		}
		/// <summary>
		/// Restyles only the header cell of the "RowCaptions" row. Every other row keeps the far
		/// (right) alignment that InitializeComponent sets on the row header panel.
		/// </summary>
		private void IpevGridSensorProperties_CustomDrawRowHeaderCell(object sender, CustomDrawRowHeaderCellEventArgs e)
		{
			string name = e.Row.Properties.FieldName;
			if (name.Equals("RowCaptions"))
			{
				// A new bold Font is created from the current one on every draw of that cell.
				e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
				e.Appearance.Options.UseFont = true;
				// Centered alignment takes effect only because UseTextOptions is set on the next
				// line.
				e.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
				e.Appearance.Options.UseTextOptions = true;
			}
		}
		#endregion

		#region Skin support
		/// <summary>
		/// Sets the skin.
		/// </summary>
		/// <param name="currentSkin">The current skin.</param>
		public virtual void AdaptToSkin(Skin currentSkin)
		{
			// Translates the system control color through the current skin, so the control's
			// background matches the skin.
			BackColor = currentSkin.TranslateColor(SystemColors.Control);

			// Walks only the direct children. InitializeComponent adds ipeLayout1 as the only
			// direct child, so deeper controls are reached only if that layout forwards the call
			// itself.
			foreach (Control control in Controls)
			{
				// Looks up the interface by its simple name, then calls AdaptToSkin on the child
				// through a cast.
				if (control.GetType().GetInterface("ISkinAdaption") != null)
					((ISkinAdaption) control).AdaptToSkin(currentSkin);
			}
		}

		/// <summary>
		/// Initializes the tool tip controller. As the 
		/// standard implementation this function can be used
		/// to initialize child controls' tool tips.
		/// This showld only be done by the top parent controls
		/// in which the tool tips should appear. If not all
		/// tool tips are shown twice.
		/// </summary>
		/// <param name="controller">The controller.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitToolTipController(IPEToolTipController controller)
		{
			// Same direct-children walk as AdaptToSkin, passing the controller on to children that
			// implement IToolTipController by name.
			foreach (Control control in Controls)
			{
				if (control.GetType().GetInterface("IToolTipController") != null)
					((IToolTipController) control).InitToolTipController(controller);
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Calculates the layout.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			// The base handling runs first. It raises the inherited SizeChanged event, which
			// handlers reach only through a base-typed reference, because this class redeclares
			// SizeChanged to throw.
			base.OnSizeChanged(e);

			// Three pixels are taken off the grid's client width before splitting it. The row
			// header gets half of the rest, and each record gets half of the header width.
			// Example: a client width of 403 leaves 400, giving a 200-pixel header and two
			// 100-pixel records, 400 in total. Integer division drops remainders, so 404 gives the
			// same widths and leaves one pixel unused.
			int clientWidth = (ipevGridSensorProperties.ClientSize.Width - 3);
			int rowHeaderWidth = clientWidth / 2;
			int rowValueWidth = rowHeaderWidth / 2;
			ipevGridSensorProperties.RowHeaderWidth = rowHeaderWidth;
			// RecordWidth applies to each record, and the grid always holds two records when
			// filled. Two quarters plus the half-width header fill the computed width.
			ipevGridSensorProperties.RecordWidth = rowValueWidth;
		}
		#endregion

		#region Hidden properties
		/* hide the events which are not of our interest */
		#region Container
		/// <summary><!-- auto-generated! -->
		/// Gets the container containing the TedsProperties object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.ComponentModel.IContainer Container
		{
			// Read-only and forwards to base.Container. The attributes hide it from IntelliSense
			// and the property grid and exclude it from coverage. Because it uses new rather than
			// override, a reference typed as a base class reaches the inherited member directly.
			get { return base.Container; }
		}
		#endregion

		#region protected override Size DefaultMinimumSize
		/// <summary>
		/// Gets the default minimum size of the control.
		/// </summary>
		protected override System.Drawing.Size DefaultMinimumSize
		{
			// The control will not be laid out smaller than 100 by 100 pixels unless a MinimumSize
			// is set explicitly.
			get { return new System.Drawing.Size(100, 100); }
		}
		#endregion

		#region public override Site

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.ComponentModel.ISite Site
		{
			// A plain pass-through override. Its only effect is to mark Site as hidden from
			// designers and IntelliSense.
			get { return base.Site; }
			set { base.Site = value; }
		}
		#endregion

		#region public new string AccessibleDefaultActionDescription
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleDefaultActionDescription
		{
			// The accessibility strings and the AccessibleRole below all forward to the base
			// unchanged. Only their visibility in tools differs.
			get { return base.AccessibleDefaultActionDescription; }
            set { base.AccessibleDefaultActionDescription = value; }
		}
		#endregion

		#region public new string AccessibleDescription
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleDescription
		{
			get { return base.AccessibleDescription; }
            set { base.AccessibleDescription = value; }
		}
		#endregion

		#region public new string AccessibleName
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleName
		{
			get { return base.AccessibleName; }
            set { base.AccessibleName = value; }
		}
		#endregion

		#region public new AccessibleRole AccessibleRole
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AccessibleRole AccessibleRole
		{
			get { return base.AccessibleRole; }
            set { base.AccessibleRole = value; }
		}
		#endregion

		#region public override bool AllowDrop
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AllowDrop
		{
			// Drag-and-drop can still be enabled through this pass-through, although the drag
			// events below throw when subscribed through this type.
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; }
		}
		#endregion

		#region public override Point AutoScrollOffset
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Point AutoScrollOffset
		{
			get { return base.AutoScrollOffset; }
			set { base.AutoScrollOffset = value; }
		}
		#endregion

		#region public override Color BackColor
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Color BackColor
		{
			// AdaptToSkin writes the skin-translated color through this property. Observers cannot
			// subscribe to BackColorChanged through this type, because that redeclared event
			// throws.
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		#endregion

		#region public override Image BackgroundImage
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		#endregion

		#region public override ImageLayout BackgroundImageLayout
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			set { base.BackgroundImageLayout = value; }
		}
		#endregion

		#region public override BindingContext BindingContext
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.BindingContext BindingContext
		{
			get { return base.BindingContext; }
			set { base.BindingContext = value; }
		}
		#endregion

		#region public new bool CanFocus
		/// <summary><!-- auto-generated! -->
		/// Gets a value indicating whether the control can receive focus.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanFocus
		{
			// CanFocus and CanSelect are read-only pass-throughs. The grid's rows are separately
			// made non-focusable in CreateCategory and CreateRow.
			get { return base.CanFocus; }
		}
		#endregion

		#region public new bool CanSelect
		/// <summary><!-- auto-generated! -->
		/// Gets a value indicating whether the control can be selected.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanSelect
		{
			get { return base.CanSelect; }
		}
		#endregion

		#region public new bool Capture
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Capture
		{
			get { return base.Capture; }
            set { base.Capture = value; }
		}
		#endregion

		#region public new bool CausesValidation
		/// <summary><!-- auto-generated! -->
		/// Gets or sets a value indicating whether the control causes validation 
		/// to be performed on any controls requiring validation when it receives focus.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
		}
		#endregion

		#region public new Rectangle ClientRectangle
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Drawing.Rectangle ClientRectangle
		{
			get { return base.ClientRectangle; }
		}
		#endregion

		#region public new Size ClientSize
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Drawing.Size ClientSize
		{
			get { return base.ClientSize;  }
            set { base.ClientSize = value; }
		}
		#endregion

		#region public new string CompanyName
		/// <summary><!-- auto-generated! -->
		/// Gets the name of the company or creator of the application containing the 
		/// control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string CompanyName
		{
			get { return base.CompanyName; }
		}
		#endregion

		#region public new bool ContainsFocus
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool ContainsFocus
		{
			get { return base.ContainsFocus; }
		}
		#endregion

		#region public override ContextMenu ContextMenu
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.ContextMenu ContextMenu
		{
			get { return base.ContextMenu; }
			set { base.ContextMenu = value; }
		}
		#endregion

		#region public override ContextMenuStrip ContextMenuStrip
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set { base.ContextMenuStrip = value; }
		}
		#endregion

		#region public new Control.ControlCollection Controls
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Control.ControlCollection Controls
		{
			// AdaptToSkin and InitToolTipController enumerate this collection, and
			// InitializeComponent adds ipeLayout1 through it. All of them reach base.Controls.
			get { return base.Controls; }
		}
		#endregion

		#region public new bool Created
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Created
		{
			get { return base.Created; }
		}
		#endregion

		#region public override Cursor Cursor
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.Cursor Cursor
		{
			get { return base.Cursor; }
			set { base.Cursor = value; }
		}
		#endregion

		#region public new ControlBindingsCollection DataBindings
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.ControlBindingsCollection DataBindings
		{
			get { return base.DataBindings; }
		}
		#endregion

		#region public override DisplayRectangle
		/// <summary><!-- auto-generated! -->
		/// Gets the rectangle that represents the display area of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Rectangle DisplayRectangle
		{
			// Read-only override. It returns the base display area unchanged.
			get { return base.DisplayRectangle; }
		}
		#endregion

		#region public new bool Disposing
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Disposing
		{
			// Disposing and IsDisposed below forward the base flags, which Dispose at the end of
			// the class sets through base.Dispose.
			get { return base.Disposing; }
		}
		#endregion

		#region public override Font Font
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Font Font
		{
			// Font is forwarded unchanged. InitializeComponent sets AutoScaleMode.Font, so the
			// base scaling keys off this font.
			get { return base.Font; }
			set { base.Font = value; }
		}
		#endregion

		#region public override Color ForeColor
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Drawing.Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		#endregion

		#region public new IntPtr Handle
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new IntPtr Handle
		{
			// Reading Handle forwards to Control.Handle, which creates the native window if it
			// does not exist yet.
			get { return base.Handle; }
		}
		#endregion

		#region public new bool HasChildren
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool HasChildren
		{
			get { return base.HasChildren; }
		}
		#endregion

		#region public new ImeMode ImeMode
		/// <summary><!-- auto-generated! -->
		/// Gets or sets the Input Method Editor (IME) mode supported by the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.ImeMode ImeMode
		{
			get { return base.ImeMode; }
            set { base.ImeMode = value; }
		}
		#endregion

		#region public new bool IsAccessible
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsAccessible
		{
			get { return base.IsAccessible; }
            set { base.IsAccessible = value; }
		}
		#endregion

		#region public new bool IsDisposed
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsDisposed
		{
			get { return base.IsDisposed; }
		}
		#endregion

		#region public new bool IsHandleCreated
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsHandleCreated
		{
			get { return base.IsHandleCreated; }
		}
		#endregion

		#region public new bool IsMirrored
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsMirrored
		{
			get { return base.IsMirrored; }
		}
		#endregion

		#region public override LayoutEngine LayoutEngine
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			get { return base.LayoutEngine; }
		}
		#endregion

		#region public new string Name
		/// <summary><!-- auto-generated! -->
		/// Gets or sets the name of the TedsProperties object.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string Name
		{
			// InitializeComponent sets Name through this property, so the value lands on the base
			// control.
			get { return base.Name; }
            set { base.Name = value; }
		}
		#endregion

		#region public new Padding Padding
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Padding Padding
		{
			get { return base.Padding; }
            set { base.Padding = value; }
		}
		#endregion

		#region public new Size PreferredSize
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Drawing.Size PreferredSize
		{
			get { return base.PreferredSize; }
		}
		#endregion

		#region public new string ProductName
		/// <summary><!-- auto-generated! -->
		/// Gets the Product name of the InnerObject.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string ProductName
		{
			get { return base.ProductName; }
		}
		#endregion

		#region public new string ProductVersion
		/// <summary><!-- auto-generated! -->
		/// Gets the version of the product the control belongs to.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string ProductVersion
		{
			get { return base.ProductVersion; }
		}
		#endregion

		#region public new bool RecreatingHandle
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool RecreatingHandle
		{
			get { return base.RecreatingHandle; }
		}
		#endregion

		#region public new Region Region
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Drawing.Region Region
		{
			get { return base.Region; }
            set { base.Region = value; }
		}
		#endregion

		#region public override RightToLeft RightToLeft
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}
		#endregion

		#region public new object Tag
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new object Tag
		{
			// The control's own Tag, unrelated to the row Tag values that CreateRow and
			// CreateDateRow set to null.
			get { return base.Tag; }
            set { base.Tag = value; }
		}
		#endregion

		#region public new Control TopLevelControl
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Control TopLevelControl
		{
			get { return base.TopLevelControl; }
		}
		#endregion

		#region public new bool UseWaitCursor
		/// <summary><!-- auto-generated! -->
		/// Gets or sets a value indicating whether to use the wait cursor for the 
		/// current control and all child controls.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool UseWaitCursor
		{
			get { return base.UseWaitCursor; }
			set { base.UseWaitCursor = value; }
		}
		#endregion

		#region public new bool Visible
		/// <summary><!-- auto-generated! -->
		/// Gets or sets a value indicating whether the TedsProperties object is visible.
		/// </summary>
		public new bool Visible
		{
			// Unlike its neighbours, this property carries no hiding attributes. It therefore
			// stays visible in the designer and IntelliSense while still forwarding to
			// base.Visible.
			get { return base.Visible; }
			set { base.Visible = value; }
		}
		#endregion

		#region public override bool AutoSize
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
            set { base.AutoSize = value; }
		}
		#endregion

		#region public new AutoSizeMode AutoSizeMode
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AutoSizeMode AutoSizeMode
		{
			get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
		}
		#endregion

		#region public override AutoValidate AutoValidate
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.AutoValidate AutoValidate
		{
			get { return base.AutoValidate; }
            set { base.AutoValidate = value; }
		}
		#endregion

		#region public new BorderStyle BorderStyle
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
		}
		#endregion

		#region public new AppearanceObject Appearance
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new DevExpress.Utils.AppearanceObject Appearance
		{
			// Read-only access to the DevExpress appearance of the user control. It is separate
			// from the row and editor appearances that carry DifferncesColor.
			get { return base.Appearance; }
		}
		#endregion

		#region public override ContainerUserLookAndFeel LookAndFeel
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
		{
			// Read-only access to the container look-and-feel. Skinning is handled by AdaptToSkin.
			get { return base.LookAndFeel; }
		}
		#endregion
		#endregion

		#region hide events

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the BackColor property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackColorChanged
		{
			// Attaching or removing a handler through a reference of this type throws
			// System.Exception with a message naming the event. The same holds for every event
			// redeclared below. Because new hides rather than overrides, a reference typed as
			// Control or XtraUserControl reaches the inherited event and works normally.
			add { throw new Exception("The SensorProperties does not support the BackColorChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the BackColorChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the BackgroundImage property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageChanged
		{
			add { throw new Exception("The SensorProperties does not support the BackgroundImageChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the BackgroundImageChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the BackgroundImageLayout property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BackgroundImageLayoutChanged
		{
			add { throw new Exception("The SensorProperties does not support the BackgroundImageLayoutChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the BackgroundImageLayoutChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the BindingContext property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler BindingContextChanged
		{
			add { throw new Exception("The SensorProperties does not support the BindingContextChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the BindingContextChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the CausesValidation property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler CausesValidationChanged
		{
			add { throw new Exception("The SensorProperties does not support the CausesValidationChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the CausesValidationChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ChangeUICues property is changed.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event UICuesEventHandler ChangeUICues
		{
			add { throw new Exception("The SensorProperties does not support the ChangeUICues Event."); }
			remove { throw new Exception("The SensorProperties does not support the ChangeUICues Event."); }
		}

		/// <summary>
		/// Occurs when the value of the Click property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Click
		{
			// Blocking Click subscription does not stop mouse input. The grid and editors inside
			// still receive clicks themselves.
			add { throw new Exception("The SensorProperties does not support the Click Event."); }
			remove { throw new Exception("The SensorProperties does not support the Click Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ClientSize property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ClientSizeChanged
		{
			add { throw new Exception("The SensorProperties does not support the ClientSizeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ClientSizeChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ContextMenu property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuChanged
		{
			add { throw new Exception("The SensorProperties does not support the ContextMenuChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ContextMenuChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ContextMenuStrip property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ContextMenuStripChanged
		{
			add { throw new Exception("The SensorProperties does not support the ContextMenuStripChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ContextMenuStripChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a new control is added to the TedsProperties.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlAdded
        {
			// Controls.Add in InitializeComponent still raises the inherited ControlAdded event
			// internally. Only subscribing through this type throws.
			add { throw new Exception("The SensorProperties does not support the ControlAdded Event."); }
			remove { throw new Exception("The SensorProperties does not support the ControlAdded Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a control is removed from the TedsProperties.
		/// </summary>		
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ControlEventHandler ControlRemoved
        {
            add { throw new Exception("The SensorProperties does not support the ControlRemoved Event."); }
            remove { throw new Exception("The SensorProperties does not support the ControlRemoved Event."); }
        }

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Cursor property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler CursorChanged
		{
			add { throw new Exception("The SensorProperties does not support the CursorChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the CursorChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Dock property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DockChanged
		{
			add { throw new Exception("The SensorProperties does not support the DockChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the DockChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is double clicked.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DoubleClick
		{
			add { throw new Exception("The SensorProperties does not support the DoubleClick Event."); }
			remove { throw new Exception("The SensorProperties does not support the DoubleClick Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a drag-and-drop operation is completed.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragDrop
		{
			add { throw new Exception("The SensorProperties does not support the DragDrop Event."); }
			remove { throw new Exception("The SensorProperties does not support the DragDrop Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when an object is dragged into the control's bounds.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragEnter
		{
			add { throw new Exception("The SensorProperties does not support the DragEnter Event."); }
			remove { throw new Exception("The SensorProperties does not support the DragEnter Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when an object is dragged out of the control's bounds.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler DragLeave
		{
			add { throw new Exception("The SensorProperties does not support the DragLeave Event."); }
			remove { throw new Exception("The SensorProperties does not support the DragLeave Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when an object is dragged over the control's bounds.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event DragEventHandler DragOver
		{
			add { throw new Exception("The SensorProperties does not support the DragOver Event."); }
			remove { throw new Exception("The SensorProperties does not support the DragOver Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Enabled property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler EnabledChanged
		{
			add { throw new Exception("The SensorProperties does not support the EnabledChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the EnabledChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is entered.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Enter
		{
			add { throw new Exception("The SensorProperties does not support the Enter Event."); }
			remove { throw new Exception("The SensorProperties does not support the Enter Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Font property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler FontChanged
		{
			add { throw new Exception("The SensorProperties does not support the FontChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the FontChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ForeColor property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ForeColorChanged
		{
			add { throw new Exception("The SensorProperties does not support the ForeColorChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ForeColorChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs during a drag-and-drop operation and enables the drag source to 
		/// modify the appearance of the cursor.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event GiveFeedbackEventHandler  GiveFeedback
		{
			add { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
			remove { throw new Exception("The SensorProperties does not support the GiveFeedback Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control receives focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler GotFocus
		{
			add { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
			remove { throw new Exception("The SensorProperties does not support the GotFocus Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control's handle is created.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler HandleCreated
		{
			add { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
			remove { throw new Exception("The SensorProperties does not support the HandleCreated Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control's handle is destroyed.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler HandleDestroyed
		{
			add { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
			remove { throw new Exception("The SensorProperties does not support the HandleDestroyed Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the user requests help for a control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event HelpEventHandler HelpRequested
		{
			add { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
			remove { throw new Exception("The SensorProperties does not support the HelpRequested Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the ImeMode property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ImeModeChanged
		{
			add { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ImeModeChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control's display requires redrawing.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event InvalidateEventHandler Invalidated
		{
			add { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
			remove { throw new Exception("The SensorProperties does not support the Invalidated Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a key is pressed while the control has focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyDown
		{
			add { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyDown Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a key is pressed while the control has focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyPressEventHandler KeyPress
		{
			add { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyPress Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a key is released while the control has focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event KeyEventHandler KeyUp
		{
			add { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
			remove { throw new Exception("The SensorProperties does not support the KeyUp Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a control should reposition its child controls.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event LayoutEventHandler Layout
		{
			// Layout of the inner ipeLayout1 still happens. Only subscribing to this control's
			// Layout event through this type throws.
			add { throw new Exception("The SensorProperties does not support the Layout Event."); }
			remove { throw new Exception("The SensorProperties does not support the Layout Event."); }
		}
		
		/// <summary><!-- auto-generated! -->
		/// Occurs when the input focus leaves the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Leave
		{
			add { throw new Exception("The SensorProperties does not support the Leave Event."); }
			remove { throw new Exception("The SensorProperties does not support the Leave Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Location property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler LocationChanged
		{
			add { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the LocationChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control loses focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler LostFocus
		{
			add { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
			remove { throw new Exception("The SensorProperties does not support the LostFocus Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Margin property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MarginChanged
		{
			add { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the MarginChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the MouseCapture changes to or from the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseCaptureChanged
		{
			add { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseCaptureChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is clicked by the mouse.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseClick
		{
			add { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseClick Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is double-clicked by the mouse.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDoubleClick
		{
			add { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseDoubleClick Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer is over the control and a mouse button is 
		/// pressed.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseDown
		{
			add { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseDown Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer enters the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseEnter
		{
			add { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseEnter Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer hovers over the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseHover
		{
			add { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseHover Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer leaves the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler MouseLeave
		{
			add { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseLeave Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer is moved over the control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseMove
		{
			add { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseMove Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the mouse pointer is over the control and a mouse button is 
		/// released.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseUp
		{
			add { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseUp Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the user rotates the mouse wheel while the control has focus.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event MouseEventHandler MouseWheel
		{
			add { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
			remove { throw new Exception("The SensorProperties does not support the MouseWheel Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is moved.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Move
		{
			add { throw new Exception("The SensorProperties does not support the Move Event."); }
			remove { throw new Exception("The SensorProperties does not support the Move Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Padding property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler PaddingChanged
		{
			add { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the PaddingChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is redrawn.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event PaintEventHandler Paint
		{
			// Painting is unaffected. Only subscription through this type throws, and
			// CustomDrawRowHeaderCell on the grid is a separate event.
			add { throw new Exception("The SensorProperties does not support the Paint Event."); }
			remove { throw new Exception("The SensorProperties does not support the Paint Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the Parent property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler ParentChanged
		{
			add { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the ParentChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs before the KeyDown event when a key is pressed while focus is on 
		/// this control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event PreviewKeyDownEventHandler PreviewKeyDown
		{
			add { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
			remove { throw new Exception("The SensorProperties does not support the PreviewKeyDown Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the user requests accessibility help for a control.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
		{
			add { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
			remove { throw new Exception("The SensorProperties does not support the QueryAccessibilityHelp Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs during a drag-and-drop operation and enables the drag source to 
		/// determine whether the drag-and-drop operation should be canceled.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event QueryContinueDragEventHandler QueryContinueDrag
		{
			add { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
			remove { throw new Exception("The SensorProperties does not support the QueryContinueDrag Event."); }
		}


		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Region property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler RegionChanged
		{
			add { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the RegionChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is resized.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Resize
		{
			// The OnSizeChanged override still runs on resize, because it is a virtual method call
			// rather than an event subscription.
			add { throw new Exception("The SensorProperties does not support the Resize Event."); }
			remove { throw new Exception("The SensorProperties does not support the Resize Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the RightToLeft property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler RightToLeftChanged
		{
			add { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the RightToLeftChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the value of the Size property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new event EventHandler SizeChanged
		{
			// The column widths still follow the size through the OnSizeChanged override, even
			// though subscribing here throws.
			add { throw new Exception("The SensorProperties does not support the SizeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the SizeChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the StyleChanged event occurs.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler StyleChanged
		{
			add { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the StyleChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when a user preference color setting changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler SystemColorsChanged
		{
			add { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the SystemColorsChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the TabIndex property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TabIndexChanged
		{
			add { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TabIndexChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the TabStop property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TabStopChanged
		{
			add { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TabStopChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the Text property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler TextChanged
		{
			add { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the TextChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is finished validating.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Validated
		{
			add { throw new Exception("The SensorProperties does not support the Validated Event."); }
			remove { throw new Exception("The SensorProperties does not support the Validated Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control is validating.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event CancelEventHandler Validating
		{
			add { throw new Exception("The SensorProperties does not support the Validating Event."); }
			remove { throw new Exception("The SensorProperties does not support the Validating Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the Visible property value changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler VisibleChanged
		{
			// Visible itself stays usable. Only change notification through this type throws.
			add { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the VisibleChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the control has been scrolled.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event ScrollEventHandler Scroll
		{
			add { throw new Exception("The SensorProperties does not support the Scroll Event."); }
			remove { throw new Exception("The SensorProperties does not support the Scroll Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the AutoSize property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler AutoSizeChanged
		{
			add { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the AutoSizeChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs when the AutoValidateChanged property changes.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler AutoValidateChanged
		{
			add { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
			remove { throw new Exception("The SensorProperties does not support the AutoValidateChanged Event."); }
		}

		/// <summary><!-- auto-generated! -->
		/// Occurs before the TedsProperties becomes visible for the first time.
		/// </summary>
		/// <remarks>This class does not support this event!</remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new event EventHandler Load
		{
			// Load is also blocked, so any setup has to go through the constructor or Init rather
			// than a Load handler.
			add { throw new Exception("The SensorProperties does not support the Load Event."); }
			remove { throw new Exception("The SensorProperties does not support the Load Event."); }
		}
		#endregion

		#region CalibrationWarningDays
		/// <summary>
		/// Read by UpdateTedsSensorProperties when it builds the TEDSChannelComparer. Changing it
		/// does not rebuild the grid; call Init again to apply a new value.
		/// </summary>
		public int CalibrationWarningDays {
			get {
				return calibrationWarningDays;
			}
			set {
				// Stored as given, with no range check here. The comparer receives whatever value
				// is present at the next update.
				calibrationWarningDays = value;
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Side-1 header editors: manufacturer, sensor name and serial number of the first channel.
		/// They are read-only and sit in the left column at x 0, each with a caption.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit ipeTextEditManufacturer1;
		private DevExpress.XtraEditors.TextEdit ipeTextEditSensorName1;
		private DevExpress.XtraEditors.TextEdit ipeTextEditSerialnumber1;
		/// <summary>
		/// The comparison grid. Rows are built in code, and values come from CustomUnboundData for
		/// the two records in DataSource.
		/// </summary>
		private IPEVGrid ipevGridSensorProperties;
		/// <summary>
		/// The only direct child of this control, holding every editor, label and the grid.
		/// AdaptToSkin and InitToolTipController reach it first.
		/// </summary>
		private IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		/// <summary>
		/// Side-2 header editors in the right column at x 155, shown without captions.
		/// UpdateTedsSensorProperties tints their read-only background when their text differs from
		/// side 1.
		/// </summary>
		private DevExpress.XtraEditors.TextEdit ipeTextEditManufacturer2;
		private DevExpress.XtraEditors.TextEdit ipeTextEditSensorName2;
		private DevExpress.XtraEditors.TextEdit ipeTextEditSerialnumber2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		/// <summary>
		/// Bold labels above the two header columns: textEdit1 sits over side 1 at x 0 and
		/// textEdit2 over side 2 at x 155. Their texts come from the resource file.
		/// </summary>
		private IPELabel textEdit2;
		private IPELabel textEdit1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the components container created in InitializeComponent, and only when
			// called from Dispose rather than a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Base disposal runs in both cases and disposes the child controls, including
			// ipeLayout1 with the grid and editors.
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TEDSPropertiesCompare));
			this.ipevGridSensorProperties = new IPEVGrid();
			this.ipeTextEditSerialnumber1 = new DevExpress.XtraEditors.TextEdit();
			this.ipeLayout1 = new IPELayout();
			this.textEdit2 = new IPELabel();
			this.textEdit1 = new IPELabel();
			this.ipeTextEditSerialnumber2 = new DevExpress.XtraEditors.TextEdit();
			this.ipeTextEditManufacturer2 = new DevExpress.XtraEditors.TextEdit();
			this.ipeTextEditSensorName2 = new DevExpress.XtraEditors.TextEdit();
			this.ipeTextEditSensorName1 = new DevExpress.XtraEditors.TextEdit();
			this.ipeTextEditManufacturer1 = new DevExpress.XtraEditors.TextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.ipevGridSensorProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditManufacturer2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditManufacturer1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			this.SuspendLayout();
			// 
			// ipevGridSensorProperties
			// 
			this.ipevGridSensorProperties.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
			this.ipevGridSensorProperties.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ipevGridSensorProperties.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
			resources.ApplyResources(this.ipevGridSensorProperties, "ipevGridSensorProperties");
			this.ipevGridSensorProperties.Name = "ipevGridSensorProperties";
			this.ipevGridSensorProperties.OptionsBehavior.Editable = false;
			this.ipevGridSensorProperties.CustomUnboundData += new DevExpress.XtraVerticalGrid.Events.CustomDataEventHandler(this.ipevGridSensorProperties_CustomUnboundData);
			this.ipevGridSensorProperties.CustomDrawRowHeaderCell += new DevExpress.XtraVerticalGrid.Events.CustomDrawRowHeaderCellEventHandler(this.IpevGridSensorProperties_CustomDrawRowHeaderCell);
			// 
			// ipeTextEditSerialnumber1
			// 
			resources.ApplyResources(this.ipeTextEditSerialnumber1, "ipeTextEditSerialnumber1");
			this.ipeTextEditSerialnumber1.Name = "ipeTextEditSerialnumber1";
			this.ipeTextEditSerialnumber1.Properties.ReadOnly = true;
			this.ipeTextEditSerialnumber1.StyleController = this.ipeLayout1;
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.Controls.Add(this.textEdit2);
			this.ipeLayout1.Controls.Add(this.textEdit1);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSerialnumber2);
			this.ipeLayout1.Controls.Add(this.ipeTextEditManufacturer2);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSensorName2);
			this.ipeLayout1.Controls.Add(this.ipevGridSensorProperties);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSerialnumber1);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSensorName1);
			this.ipeLayout1.Controls.Add(this.ipeTextEditManufacturer1);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1389, 147, 564, 634);
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// textEdit2
			// 
			this.textEdit2.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("textEdit2.Appearance.Font")));
			this.textEdit2.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			resources.ApplyResources(this.textEdit2, "textEdit2");
			this.textEdit2.Bold = true;
			this.textEdit2.Name = "textEdit2";
			this.textEdit2.StyleController = this.ipeLayout1;
			// 
			// textEdit1
			// 
			this.textEdit1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("textEdit1.Appearance.Font")));
			this.textEdit1.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			resources.ApplyResources(this.textEdit1, "textEdit1");
			this.textEdit1.Bold = true;
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditSerialnumber2
			// 
			resources.ApplyResources(this.ipeTextEditSerialnumber2, "ipeTextEditSerialnumber2");
			this.ipeTextEditSerialnumber2.Name = "ipeTextEditSerialnumber2";
			this.ipeTextEditSerialnumber2.Properties.ReadOnly = true;
			this.ipeTextEditSerialnumber2.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditManufacturer2
			// 
			resources.ApplyResources(this.ipeTextEditManufacturer2, "ipeTextEditManufacturer2");
			this.ipeTextEditManufacturer2.Name = "ipeTextEditManufacturer2";
			this.ipeTextEditManufacturer2.Properties.ReadOnly = true;
			this.ipeTextEditManufacturer2.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditSensorName2
			// 
			resources.ApplyResources(this.ipeTextEditSensorName2, "ipeTextEditSensorName2");
			this.ipeTextEditSensorName2.Name = "ipeTextEditSensorName2";
			this.ipeTextEditSensorName2.Properties.ReadOnly = true;
			this.ipeTextEditSensorName2.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditSensorName1
			// 
			resources.ApplyResources(this.ipeTextEditSensorName1, "ipeTextEditSensorName1");
			this.ipeTextEditSensorName1.Name = "ipeTextEditSensorName1";
			this.ipeTextEditSensorName1.Properties.ReadOnly = true;
			this.ipeTextEditSensorName1.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditManufacturer1
			// 
			resources.ApplyResources(this.ipeTextEditManufacturer1, "ipeTextEditManufacturer1");
			this.ipeTextEditManufacturer1.Name = "ipeTextEditManufacturer1";
			this.ipeTextEditManufacturer1.Properties.ReadOnly = true;
			this.ipeTextEditManufacturer1.StyleController = this.ipeLayout1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem3,
			this.layoutControlGroup2,
			this.layoutControlItem4,
			this.layoutControlItem6,
			this.layoutControlItem7,
			this.layoutControlItem8,
			this.layoutControlItem9});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(400, 230);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.ipeTextEditManufacturer1;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 17);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItem1.Size = new System.Drawing.Size(155, 24);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new System.Drawing.Size(69, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem2.Control = this.ipeTextEditSensorName1;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 41);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.layoutControlItem2.Size = new System.Drawing.Size(155, 24);
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.TextSize = new System.Drawing.Size(69, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.ipeTextEditSerialnumber1;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 65);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.layoutControlItem3.Size = new System.Drawing.Size(155, 30);
			this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 6);
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.TextSize = new System.Drawing.Size(69, 13);
			// 
			// layoutControlGroup2
			// 
			this.layoutControlGroup2.AllowCustomizeChildren = false;
			this.layoutControlGroup2.AllowHide = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem5});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 95);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup2.Size = new System.Drawing.Size(400, 135);
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.ipevGridSensorProperties;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(394, 129);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.ipeTextEditManufacturer2;
			this.layoutControlItem4.Location = new System.Drawing.Point(155, 17);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(245, 24);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.ipeTextEditSensorName2;
			this.layoutControlItem6.Location = new System.Drawing.Point(155, 41);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(245, 24);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.ipeTextEditSerialnumber2;
			this.layoutControlItem7.Location = new System.Drawing.Point(155, 65);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(245, 30);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.textEdit1;
			this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(155, 17);
			this.layoutControlItem8.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.TextSize = new System.Drawing.Size(69, 13);
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.textEdit2;
			this.layoutControlItem9.Location = new System.Drawing.Point(155, 0);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(245, 17);
			this.layoutControlItem9.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 0, 0);
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// TEDSPropertiesCompare
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ipeLayout1);
			this.Name = "TEDSPropertiesCompare";
			((System.ComponentModel.ISupportInitialize)(this.ipevGridSensorProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			this.ipeLayout1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialnumber2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditManufacturer2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditManufacturer1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
