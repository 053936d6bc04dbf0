/*
 * Runs a sample measurement on a scalable channel and shows the rounded average, its physically
 * scaled value and a plot of the samples. The user picks one of three modes in a combo box:
 * snapshot, a fixed sample count or a duration in seconds. The count or duration edit is checked
 * against the channel's sample rate, and the derived other quantity is shown beside it. A button
 * click asks the data source for samples, drops NaN values when enough remain, fills the binding
 * source that feeds the plot diagram, averages and rounds to the chosen digits, then raises
 * MeasuredValueChanged. Source has to be set before an acquisition or a switch to count or seconds
 * mode, since those paths read it; unit, range, device mode and scaling settings are read at
 * acquisition time. Widths are measured from text in OnLoad and the control width is recomputed on
 * each later layout pass.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using NPlot;
using DevExpress.Skins; 

namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// Class to display/set sample meausrements.
	/// </summary>
	public class SampleMeasurement : DevExpress.XtraEditors.XtraUserControl,
		CALVETIX.Visual.Controls.ISkinAdaption, CALVETIX.Visual.Controls.IToolTipController
	{
		/// <summary>
		/// Data source for the measurement.
		/// </summary>
		private IScalableChannel dataSource;
		/// <summary>
		/// Average value of the measurement.
		/// </summary>
		private double average;
		/// <summary>
		/// Base unit of the channel values. The Unit setter compares against it to decide whether
		/// existing results must be discarded, and the acquisition passes it to ValueWithUnit to
		/// pick a display unit and factor.
		/// </summary>
		private string unit = string.Empty;
		/// <summary>
		/// Number of decimal places for the displayed average, kept in step with the spin edit
		/// through scalingDecimalDigits_ValueChanged and the DecimalDigits setter. The starting
		/// value matches the DefaultValue attribute on DecimalDigits.
		/// </summary>
		private int digits = 3;
		/// <summary>
		/// Holds the raw acquired samples in base units (not divided by the display factor). After
		/// an acquisition with NaN values it may be replaced by a shorter array holding only the
		/// usable samples, and its Average feeds the displayed result.
		/// </summary>
		private readonly MeasurementDataCache measureData = new MeasurementDataCache();
		/// <summary>
		/// Plot control to draw measured data.
		/// </summary>
		private readonly PlotControlOnlineBase scalingMeasurement;
		/// <summary>
		/// Diagram wrapper built in the constructor around the plot control, the look and feel and
		/// the binding source. Its Unit is set before each acquisition and DiagramDataChanged is
		/// called whenever the binding source contents change.
		/// </summary>
		private readonly MeasurementDiagram onlineDataDiagram;
		/// <summary>
		/// Upper and lower limits are set only through RangeMax and RangeMin, passed unchanged to
		/// AcquireValues, and the larger magnitude of the two picks the display unit for the plot
		/// and the average.
		/// </summary>
		private double rangeMax;
		private double rangeMin;
		/// <summary>
		/// Passed through unchanged to the data source on every acquisition; it starts empty until
		/// DeviceMode is set.
		/// </summary>
		private string deviceMode = String.Empty;
		/// <summary>
		/// Last skin handed to AdaptToSkin. The acquisition applies it to the progress dialog only
		/// when it is not null, so a dialog shown before any skin adaption keeps its own look.
		/// </summary>
		private DevExpress.Skins.Skin actualSkin;

		/// <summary>
		/// List of skin assemblies.
		/// </summary>
		private List<System.Reflection.Assembly> skinAssemblies;

		/// <summary>
		/// Flag to control layout event. "true" if component is loaded.
		/// </summary>
		private bool isLoaded;

		/// <summary>
		/// Inclusive bounds for a sample count; MeasureCountValid accepts 2 through 32000. The
		/// lower bound also sets when NaN-filtered data has too few usable samples.
		/// </summary>
		private const int MinCountOfSamples = 2;
		private const int MaxCountOfSamples = 32000;
		/// <summary>
		/// Inclusive bounds for a measurement duration in seconds, checked by MeasureTimeValid in
		/// both count and seconds modes, since a count is turned into a duration through the sample
		/// rate.
		/// </summary>
		private const double MinMeasurementTime = 0.01; // in seconds
		private const double MaxMeasurementTime = 3600; // in seconds =1 hour
		/// <summary>
		/// Private controller that receives copied settings in InitToolTipController and is then
		/// handed on to child controls, so the children never share the caller's controller
		/// instance.
		/// </summary>
		private readonly IPEToolTipController toolTipController = new IPEToolTipController();
		private IPELabel ipeLabelSamplesOrSecondsUnit;
		/// <summary>
		/// Combo box whose SelectedIndex drives every mode switch in this class: 0 is snapshot, 1
		/// is sample count, 2 is seconds. The constructor fills its items in that order, so
		/// reordering them would change the meaning of each branch.
		/// </summary>
		private IPEComboBoxEdit measurementMode;
		private IPELabel scalingAcquiredPhysValue;
		private IPELabel scalingMeasurePhysUnitLabel;
		private IPESpinEdit scalingDecimalDigits;
		private IPELabel scalingAcquiredValue;
		private IPEPanel scalingMeasurementPanel;
		private IPELabel scalingMeasureUnitLabel;
		private IPEButton startAcquisition;
		/// <summary>
		/// Single edit that holds either a sample count (index 1, numeric mask) or a duration in
		/// seconds (index 2, no mask). Its ErrorText is set by the validity checks to show the
		/// allowed range.
		/// </summary>
		private IPETextEdit countOfSamplesOrSeconds;
		private IPELabel sampleTimeOrCountUnit;
		/// <summary>
		/// Read-only display of the quantity derived from the edit: the duration in count mode, the
		/// sample count in seconds mode. It is emptied whenever the entered value is out of range.
		/// </summary>
		private IPELabel sampleTimeOrCount;
		/// <summary>
		/// Holds LinearizationData items (index, scaled value) for the plot. It is cleared and
		/// refilled on every acquisition and cleared when the unit changes.
		/// </summary>
		private System.Windows.Forms.BindingSource onlineDataBindingSource;
		private IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		/// <summary>
		/// Group holding the count/seconds edit, its unit label and the derived value. It is hidden
		/// whenever snapshot mode is selected, both on mode change and again on load and layout.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Implements the class for the class "CALVETIX.Visual.Dialogs.SampleMeasurement" with the help of
		/// the default constructor.
		/// </summary>
		public SampleMeasurement()
		{
			// Must come first: it creates the combo box, panel and binding source that the rest of
			// the constructor uses. The plot control is created afterwards because it is not part
			// of the designer layout.
			InitializeComponent();
			this.scalingMeasurement = new PlotControlOnlineBase();

			// The plot is configured without title, legend or information box and with a light
			// grid; tracking is on the Y axis only.
			this.scalingMeasurement.BackColor = SystemColors.Control;
			this.scalingMeasurement.GridColor = Color.LightGray;
			this.scalingMeasurement.HasLegend = false;
			this.scalingMeasurement.HasTitle = false;
			this.scalingMeasurement.InformationBoxVisible = false;
			this.scalingMeasurement.InformationTextForTooSmallDiagram = "";
			this.scalingMeasurement.IsDirty = false;
			this.scalingMeasurement.IsGridActive = true;
			this.scalingMeasurement.LegendPosition = NPlot.LegendPosition.Right;
			this.scalingMeasurement.Name = "scalingMeasurement";
			this.scalingMeasurement.PlotBackColor = Color.White;
			this.scalingMeasurement.PlotBackImage = null;
			this.scalingMeasurement.TabStop = false;
			this.scalingMeasurement.Title = "";
			this.scalingMeasurement.TrackingAxis = NPlot.TrackingAxis.Y;

			// Filling the panel lets the plot resize with the layout item that hosts the panel.
			this.scalingMeasurement.Dock = DockStyle.Fill;
			scalingMeasurementPanel.Controls.Add(scalingMeasurement);

			// Initialize measurement mode items
			measurementMode.Items.Clear();
			// The items are added in the order that defines the indices used by every switch in
			// this class: snapshot, count of values, seconds.
			measurementMode.Items.Add(Dialogs.Properties.Resources.MEASUREMENT_SNAPSHOT);
			measurementMode.Items.Add(Dialogs.Properties.Resources.MEASUREMENT_COUNT_OF_VALUES);
			measurementMode.Items.Add(Dialogs.Properties.Resources.MEASUREMENT_SECONDS);
			// If this raises SelectedIndexChanged, the handler takes the snapshot branch, which
			// neither shows the count group nor reads the data source that is still null here.
			measurementMode.SelectedIndex = 0;
			measurementMode.ToolTip = Dialogs.Properties.Resources.TOOLTIP_SNAPSHOT;

			// The diagram is built only after the binding source has been cleared, so it starts
			// from an empty list.
			onlineDataBindingSource.Clear();
			onlineDataDiagram = new MeasurementDiagram(this.scalingMeasurement, this.LookAndFeel,
				onlineDataBindingSource);
            // With a zero-length array the loop body never runs: the cache holds an empty array,
            // the binding source stays empty and the diagram is refreshed with no points.
            double[] emptyData = new double[0];
            this.measureData.Data = emptyData;
            onlineDataBindingSource.Clear();
            for (int i = 0; i < emptyData.Length; i++)
            {
                var item = new LinearizationData(i, emptyData[i]);
                onlineDataBindingSource.Add(item);
            }
            onlineDataDiagram.DiagramDataChanged();
        }

        /// <summary>
        /// Sets fonts and minimum sizes of the controls.
        /// </summary>
        /// <param name="e">Event data for event Load.</param>
        protected override void OnLoad(EventArgs e)
		{
			// Runs the base load first; only then are the fonts and appearance settings that the
			// width measurements below rely on in place.
			base.OnLoad(e);

			#region Workaround to make "scalingAcquiredValue" and "scalingMeasureUnitLabel" unit bold.

			// Each label gets a bold copy of the control's appearance font. The widths measured
			// later for these two labels also use a bold font, so the two must stay in step.
			scalingAcquiredValue.Font = new Font(Appearance.Font, FontStyle.Bold);
			scalingMeasureUnitLabel.Font = new Font(Appearance.Font, FontStyle.Bold);
			#endregion Workaround

			// Get minimum sizes
			this.SetControlsMinMaxSizes();

			// Ready for drawing now.
			isLoaded = true;
			// Hides the count/seconds group again in case the designer or resources made it
			// visible while snapshot is still selected.
			if (measurementMode.SelectedIndex == 0)
				layoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// Starts with empty result labels and tooltips until the first acquisition or a Value
			// assignment.
			ClearMeasuredValue();
		}

		/// <summary>
		/// Runs the control width calculation on every layout pass once the control has loaded, and
		/// keeps the count/seconds group hidden while snapshot mode is selected. Before load it
		/// only runs the base layout, because the item minimum sizes it relies on are set in
		/// OnLoad.
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			// The base layout runs first, so the layout items' MinSize values read by the width
			// calculation reflect the current pass.
			base.OnLayout(e);

			// If not already loaded, leave
			if (!this.isLoaded)
				return;

			// Get minimum sizes
			this.SetControlMinMaxSizes();
			// Repeated on every layout because layout changes could otherwise bring the hidden
			// group back in snapshot mode.
			if (this.measurementMode.SelectedIndex == 0)
				this.layoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

        // Document this function, because there are so many parameters to discover && it would be really slow at run time
        // to get these constants for several controls every time. Computations are based on set font && are simply inserted

        /// <summary>
        /// Determines the sizes of the controls according to the language of the text ofthe control.
        /// </summary>
        private void SetControlsMinMaxSizes()
		{
			// Generous bounding box for TextRenderer.MeasureText, so the measured single-line
			// widths are not clipped.
			Size paintSpace = new Size(2048, 2048);

			// Calculate measurementMode control size.
			// Compute width of the longest item available.
			int lookAndFeelOffset = 0;
			// Finds the widest mode caption in the current font, e.g. items measuring 80, 112 and
			// 95 pixels leave 112.
			foreach (object item in measurementMode.Items)
			{
				Size tmpSize = TextRenderer.MeasureText(item.ToString(), Appearance.Font,
					paintSpace, TextFormatFlags.Default);
				// Running maximum; the variable starts at 0, so with no items only the button and
				// padding widths would remain.
				lookAndFeelOffset = tmpSize.Width > lookAndFeelOffset ? tmpSize.Width : lookAndFeelOffset;
			}

			// The view info can be null (for example before the editor has computed its layout),
			// so fixed fallbacks are used for the drop-down button width depending on touch UI
			// mode.
			DevExpress.XtraEditors.ViewInfo.ComboBoxViewInfo viewInfo = measurementMode.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.ComboBoxViewInfo;
			int buttonWidth = viewInfo != null ?
				viewInfo.RightButtons.Width : (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 26 : 13);
			int maskPadding;
			// The horizontal text padding starts from the editor's mask box padding and adds 2 for
			// non-skin styles, or the skin's text box content margins (2 if that skin element is
			// missing).
			if (viewInfo != null)
			{
				maskPadding = viewInfo.Item.MaskBoxPadding.Horizontal;
				if (viewInfo.LookAndFeel.ActiveStyle != DevExpress.LookAndFeel.ActiveLookAndFeelStyle.Skin)
					maskPadding += 2;
				else
				{
					SkinElement element = EditorsSkins.GetSkin(viewInfo.LookAndFeel)[EditorsSkins.SkinTextBox];
					maskPadding += element == null ? 2 : element.ContentMargins.Width;
				}
			}
			else
				maskPadding = DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 16 : 2;

			// Total combo width is text + button + 2 + padding. Example: text 112, button 13,
			// padding 2 gives 129; the start button's preferred width replaces it if larger.
			lookAndFeelOffset += buttonWidth + 2 + maskPadding;
			// Compare the width of the items with the proposed minimum Width of the "startAcquisition" control.
			lookAndFeelOffset = Math.Max(lookAndFeelOffset, this.startAcquisition.PreferredSize.Width); // Proposed minimum Width
			//Get minimum width for "measurementMode" control
			this.measurementMode.MinimumSize = new Size(lookAndFeelOffset, this.measurementMode.PreferredSize.Height);
			// Setting the maximum to the minimum fixes the combo width, and the start button below
			// gets the same fixed width, so the two stacked controls line up.
			this.measurementMode.MaximumSize = this.measurementMode.MinimumSize;
			// Get minimum width for "startAcquisition" control
			this.startAcquisition.MinimumSize = new Size(lookAndFeelOffset, this.startAcquisition.PreferredSize.Height);
			this.startAcquisition.MaximumSize = this.startAcquisition.MinimumSize;

			// Calculate control sizes. 
			// Determine minimum width of control by looking at the size when 6 Ms whould be displayed.
			Size hTmp = TextRenderer.MeasureText("MMMMMM", Appearance.Font, paintSpace, TextFormatFlags.Default);
			// Set minimum width for "ipeLabelSamplesOrSecondsUnit" (label between the text boxes for delay && count)
			this.ipeLabelSamplesOrSecondsUnit.MinimumSize = new Size(hTmp.Width, this.ipeLabelSamplesOrSecondsUnit.MinimumSize.Height);
			// Set minimum width for "sampleTimeOrCountUnit" (unit label beside "sampleTimeOrCount")
			this.sampleTimeOrCountUnit.MinimumSize = new Size(hTmp.Width, this.sampleTimeOrCountUnit.MinimumSize.Height);
			// Set minimum width for "scalingMeasurePhysUnitLabel" (unit label in the region with results of measurement)
			this.scalingMeasurePhysUnitLabel.MinimumSize = new Size(hTmp.Width, this.scalingMeasurePhysUnitLabel.MinimumSize.Height);
			// Determine minimum width of control by looking at the size when 6 Ms whould be displayed.
			Size hTmpBold = TextRenderer.MeasureText("MMMMMM", new Font(Appearance.Font, FontStyle.Bold), paintSpace,
				TextFormatFlags.Default);
			// Set minimum width for "scalingMeasureUnitLabel" (unit label to "scalingAcquiredValue")
			this.scalingMeasureUnitLabel.MinimumSize = new Size(hTmpBold.Width, this.scalingMeasureUnitLabel.MinimumSize.Height);
			// Determine minimum width of control by looking at the size when 1 M and to iterate spin keys whould be displayed.
			Size sizeMask = TextRenderer.MeasureText("M", Appearance.Font, paintSpace, TextFormatFlags.Default);
			// to iterate spin keys whould be displayed.
			int buttonsWidth = this.scalingDecimalDigits.Width - this.scalingDecimalDigits.MaskBox.Width;
			// Set minimum width for "scalingDecimalDigits" (control at the left of the region where the results 
			// of the measurement will be displayed
			this.scalingDecimalDigits.MinimumSize = new Size(sizeMask.Width + buttonsWidth, sizeMask.Height);
			// A maximum height of 0 leaves the height unlimited while the width is fixed to one
			// character plus the spin buttons.
			this.scalingDecimalDigits.MaximumSize = new Size(sizeMask.Width + buttonsWidth, 0);
			// Determine minimum size of control by looking at the size when "1234.5" whould be displayed.
			Size hTmpCountOfSamples = TextRenderer.MeasureText("1234.5", Appearance.Font, paintSpace, TextFormatFlags.Default);
			// Set minimum width for "countOfSamplesOrSeconds" (text box for the counted samples)
			this.countOfSamplesOrSeconds.MinimumSize = new Size(hTmpCountOfSamples.Width + maskPadding,
				this.countOfSamplesOrSeconds.MinimumSize.Height);
			// Set minimum width for "sampleTimeOrCount" (label between "countOfSamplesOrSeconds" (countOfSamplesOrSeconds) && 
			// "sampleTimeOrCountUnit" (seconds unit))
			this.sampleTimeOrCount.MinimumSize = new Size(hTmpCountOfSamples.Width + maskPadding,
				this.sampleTimeOrCount.MinimumSize.Height);
			// Determine minimum size of control by looking at the size when a double value in exponential format with leading minus sign would be displayed.
			Size hLblValueAquire = TextRenderer.MeasureText("-1.234E-56", Appearance.Font, paintSpace, TextFormatFlags.Default);
			// Set minimum width for "scalingAcquiredPhysValue" (label with the measretument value as physical value)
			this.scalingAcquiredPhysValue.MinimumSize = new Size(hLblValueAquire.Width, this.scalingAcquiredPhysValue.MinimumSize.Height);
			// Determine minimum size of control by looking at the size when a double value in exponential format with leading minus sign would be displayed in bold style.
			Size hLblValueAquireBold = TextRenderer.MeasureText("-1.234E-56", new Font(Appearance.Font, FontStyle.Bold), paintSpace,
				TextFormatFlags.Default);
			// Set minimum width for "scalingAcquiredValue" (label with the measretument value as voltage)
			this.scalingAcquiredValue.MinimumSize = new Size(hLblValueAquireBold.Width, this.scalingAcquiredValue.MinimumSize.Height);

			// The three controls in the upper row (mode combo, count edit, unit label) are
			// vertically centered by padding each up to the tallest one's minimum height.
			int maxHeight = Math.Max(this.layoutControlItem2.MinSize.Height, this.layoutControlItem3.MinSize.Height);
			maxHeight = Math.Max(maxHeight, this.layoutControlItem4.MinSize.Height);

			int diffHeight;
			// The missing height is split with the extra pixel going below. Example: max 24 and
			// item height 21 gives diff 3, so top 1 and bottom 2; the tallest item gets 0 and 0.
			diffHeight = maxHeight - this.layoutControlItem2.MinSize.Height;
			this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem2.Spacing.Left,
				this.layoutControlItem2.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));

			diffHeight = maxHeight - this.layoutControlItem3.MinSize.Height;
			this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem3.Spacing.Left,
				this.layoutControlItem3.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));

			diffHeight = maxHeight - this.layoutControlItem4.MinSize.Height;
			this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem4.Spacing.Left,
				this.layoutControlItem4.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));

			// Same centering for the lower row: start button, derived value label and its unit
			// label.
			maxHeight = Math.Max(this.layoutControlItem5.MinSize.Height, this.layoutControlItem6.MinSize.Height);
			maxHeight = Math.Max(maxHeight, this.layoutControlItem7.MinSize.Height);

			diffHeight = maxHeight - this.layoutControlItem5.MinSize.Height;
			this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem5.Spacing.Left,
				this.layoutControlItem5.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));

			diffHeight = maxHeight - this.layoutControlItem6.MinSize.Height;
			this.layoutControlItem6.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem6.Spacing.Left,
				this.layoutControlItem6.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));

			diffHeight = maxHeight - this.layoutControlItem7.MinSize.Height;
			this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(this.layoutControlItem7.Spacing.Left,
				this.layoutControlItem7.Spacing.Right, Math.Max(diffHeight / 2, 0), Math.Max((diffHeight + 1) / 2, 0));
		}

		/// <summary>
		/// Works out the narrowest width that fits every row of the layout and fixes the control's
		/// width to it. The rows are the plot panel, the decimal digits item, the upper and lower
		/// button rows (each including the empty spacer) and the result row. Example: rows of 320,
		/// 300, 310, 305 and 290 pixels give 320, and the control becomes 324 wide.
		/// </summary>
		private void SetControlMinMaxSizes()
		{
			int neededWidth = this.layoutControlItem12.MinSize.Width;
			neededWidth = Math.Max(neededWidth, this.layoutControlItem1.MinSize.Width);
			neededWidth = Math.Max(neededWidth, this.layoutControlItem2.MinSize.Width + this.emptySpaceItem1.MinSize.Width
				+ this.layoutControlItem3.MinSize.Width + this.layoutControlItem4.MinSize.Width);
			neededWidth = Math.Max(neededWidth, this.layoutControlItem5.MinSize.Width + this.emptySpaceItem1.MinSize.Width
				+ this.layoutControlItem6.MinSize.Width + this.layoutControlItem7.MinSize.Width);
			neededWidth = Math.Max(neededWidth, this.layoutControlItem8.MinSize.Width + this.layoutControlItem9.MinSize.Width
				+ this.layoutControlItem10.MinSize.Width + this.layoutControlItem11.MinSize.Width);

			// The 4 pixels are added on top of the widest row; equal minimum and maximum widths
			// leave only the height free to change.
			this.MinimumSize = new Size(neededWidth + 4, this.MinimumSize.Height);
			this.MaximumSize = new Size(this.MinimumSize.Width, this.MaximumSize.Height);
		}

		/// <summary>
		/// Performs adsaption to skin.
		/// </summary>
		/// <param name="currentSkin">The current skin.</param>
		public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
		{
			// Kept so the progress dialog shown during acquisition can be adapted to the same
			// skin.
			actualSkin = currentSkin;
			// The system control color is mapped through the skin so the control background
			// matches the skinned dialog.
			Color color = currentSkin.TranslateColor(SystemColors.Control);
			this.BackColor = color;

			// Only direct children are visited, and the interface is found by its name through
			// reflection; deeper controls are reached only if a child forwards the call itself.
			foreach (Control control in Controls)
			{
				if (control.GetType().GetInterface("ISkinAdaption") != null)
				{
					((ISkinAdaption)control).AdaptToSkin(currentSkin);
				}
			}
			// The plot is a child of the panel, not of this control, so the loop above does not
			// reach it; it gets the color here and a full redraw.
			this.scalingMeasurement.BackColor = color;
			this.scalingMeasurement.DrawAll();
		}

		#region IToolTipController Members

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void InitToolTipController(IPEToolTipController controller)
		{
			// Settings are copied into this control's own controller rather than keeping the
			// caller's instance; the tooltip location is then forced to top-right regardless of
			// the caller's setting.
			this.toolTipController.AutoPopDelay = controller.AutoPopDelay;
			this.toolTipController.IconSize = controller.IconSize;
			this.toolTipController.ImageIndex = controller.ImageIndex;
			this.toolTipController.ImageList = controller.ImageList;
			this.toolTipController.ReshowDelay = controller.ReshowDelay;
			this.toolTipController.Rounded = controller.Rounded;
			this.toolTipController.RoundRadius = controller.RoundRadius;
			this.toolTipController.ShowBeak = controller.ShowBeak;
			this.toolTipController.ShowShadow = controller.ShowShadow;
			this.toolTipController.ToolTipDelay = controller.ToolTipDelay;
			this.toolTipController.ToolTipType = controller.ToolTipType;
            this.toolTipController.ToolTipLocation = DevExpress.Utils.ToolTipLocation.TopRight;
            // Children receive this control's controller, so they all use the copied settings with
            // the top-right location.
            foreach (Control control in Controls)
			{
				if (control.GetType().GetInterface("IToolTipController") != null)
				{
					((IToolTipController)control).InitToolTipController(this.toolTipController);
				}
			}
		}
		#endregion IToolTipController Members

		#region Event methods

		/// <summary>
		/// Event method called when selected index of measuremt mode is changed.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event data.</param>
		private void measurementMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changes the edit's mask, unit labels and tooltips so the single edit can hold either
			// a count or a duration, then recomputes the derived value.
			switch (this.measurementMode.SelectedIndex)
			{
				case 0: // Snapshot mode
					layoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
					break;

				// Count mode: the edit accepts whole numbers with group separators, and the
				// derived label shows the duration in seconds.
				case 1: // Sample Length Mode

					layoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
					this.countOfSamplesOrSeconds.Mask.MaskType = MaskType.Numeric;
					this.countOfSamplesOrSeconds.Mask.EditMask = "###,##0";
					this.countOfSamplesOrSeconds.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_COUNT;
                    this.ipeLabelSamplesOrSecondsUnit.Text = Dialogs.Properties.Resources.MEASUREMENT_SAMPLE_COUNT_UNIT;
                    this.ipeLabelSamplesOrSecondsUnit.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_COUNT;
					this.sampleTimeOrCount.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_DURATION;
                    this.sampleTimeOrCountUnit.Text = "s";
                    this.sampleTimeOrCountUnit.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_DURATION;
					break;

				case 2: // Seconds Mode

					layoutControlGroup2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
					this.countOfSamplesOrSeconds.Mask.MaskType = MaskType.None;
					this.countOfSamplesOrSeconds.Mask.EditMask = string.Empty;
					this.countOfSamplesOrSeconds.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_DURATION;
					this.ipeLabelSamplesOrSecondsUnit.Text = "s";
					this.ipeLabelSamplesOrSecondsUnit.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_DURATION;
					this.sampleTimeOrCount.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_COUNT;
                    this.sampleTimeOrCountUnit.Text = Dialogs.Properties.Resources.MEASUREMENT_SAMPLE_COUNT_UNIT;
                    this.sampleTimeOrCountUnit.ToolTip = Dialogs.Properties.Resources.SAMPLE_TOOL_TIP_COUNT;
					break;
			}
			// Recomputes the derived label using the value already in the edit, which is now read
			// in the new mode's meaning. In snapshot mode it does nothing.
			UpdateSamplesAndTime();
		}

		/// <summary>
		/// Called when start acquisition button has been clicked.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event data.</param>
		private void startAcquisition_Click(object sender, EventArgs e)
		{
			// The display unit is chosen from the larger magnitude of the range limits, e.g.
			// limits -0.5 and 2 pick it from 2. The same factor then scales both the plotted
			// points and the shown average.
			double valuesForFormatting = Math.Max(Math.Abs(rangeMax), Math.Abs(rangeMin));
			ValueWithUnit valuesUnit = new ValueWithUnit(valuesForFormatting, unit);
			double displayUnitFactor = valuesUnit.DisplayUnitFactor;
			string displayUnitString = valuesUnit.DisplayUnitString;
			// For voltage the display unit is not allowed to shrink below the base unit: a factor
			// under 1.0 is replaced by the base unit string and factor 1.0.
			if (valuesUnit.UnitType == PhysicalDimensionTypes.Voltage && displayUnitFactor < 1.0)
			{
				displayUnitString = valuesUnit.UnitString;
				displayUnitFactor = 1.0;
			}
			this.onlineDataDiagram.Unit = displayUnitString;

			IProgress progressDialog = null;
			bool containsNanValues = false;
			try
			{
				// The button stays disabled for the whole acquisition and is re-enabled in the
				// finally block, even if acquisition throws.
				startAcquisition.Enabled = false;

				// create progress-dialog for sample measurement
				progressDialog = IPEThreadedProgressDialog.AcquireInstance();
				// The dialog instance may be null, in which case the acquisition runs without
				// progress display. The skin assemblies come from SetSkinAssemblies and may still
				// be null.
				if (progressDialog != null)
				{
					progressDialog.Caption = Dialogs.Properties.Resources.SAMPLE_MEASUREMENT_RUNNING;
					progressDialog.Delay = 1000;
					progressDialog.StatusTextLinesCount = 0;
					progressDialog.StatusText = "";
                    if (actualSkin != null)
                        progressDialog.AdaptToSkin(actualSkin);
                    progressDialog.Start(ParentForm, skinAssemblies);
				}

				// Snapshot mode keeps a count of 1. The other modes read the edit directly at
				// click time, so a value that failed validation is still used here.
				int countOfSamples = 1;
				switch (measurementMode.SelectedIndex)
				{
					case 0:
						break;

					case 1:
						countOfSamples = GetCountOfSamples();
						break;

					case 2:
						// The duration is converted with the current sample rate and truncated,
						// e.g. 0.5 s at 1000 Hz asks for 500 samples.
						countOfSamples = MeasureTime2Samples(GetSampleTime());
						break;
				}

				// Raw values in base units are returned. A null result is kept as null and ends up
				// as a failed measurement below.
				double[] measureDataTmp = this.dataSource.AcquireValues(countOfSamples, this.deviceMode, this.rangeMin, this.rangeMax);
				if (measureDataTmp != null)
				{
				    // An empty array, or one holding only NaN values, is turned into null so the
				    // later checks treat it the same as no data. The NaN flag remembers whether
				    // filtering is needed afterwards.
				    if (measureDataTmp.Length < 1)
                    {
                        measureDataTmp = null;
                    }
                    else
				    {
				        bool valuesAvailable = false;
				        for (int i=0; i<measureDataTmp.Length; i++)
				        {
				            if (double.IsNaN(measureDataTmp[i]))
                                containsNanValues = true;
				            else
                                valuesAvailable = true;
                        }

				        if (!valuesAvailable)
                            measureDataTmp = null;
				    }
				}

				// The unfiltered array, NaN values included, goes to the cache first; NaN removal
				// happens after the finally block.
				this.measureData.Data = measureDataTmp;
				this.onlineDataBindingSource.Clear();
				// Only count and seconds modes plot the samples. Snapshot leaves the just-cleared
				// binding source empty, so the diagram shows no points.
				switch (measurementMode.SelectedIndex)
				{
					case 0: // Snapshot mode
						break;

					case 1:
					case 2:
						if (measureDataTmp != null)
						{
						    for (int i = 0; i < measureDataTmp.Length; i++)
                            {
                                // Each point is the sample index and the value divided by the
                                // display factor, so the plot matches the unit set on the diagram
                                // above.
                                var item = new LinearizationData(i, measureDataTmp[i]/displayUnitFactor);
                                this.onlineDataBindingSource.Add(item);
                            }
                        }
						break;
				}
				// The diagram is refreshed even when nothing was added, so it drops the previous
				// points.
				onlineDataDiagram.DiagramDataChanged();
			}
			finally
			{
				// Releasing the dialog in finally ensures it closes on success and on exceptions;
				// if an exception escapes, the code after the finally block, including the result
				// labels and the event, is skipped.
				if (progressDialog != null)
					progressDialog.ReleaseInstance();
				this.startAcquisition.Enabled = true;
			}

		    // NaN samples are dropped only if at least 2 usable values remain and they make up at
		    // least half of the array. Example: 10 samples with 4 NaN leave 6 and 12 >= 10, so 6
		    // are kept; with 6 NaN, 4 remain and 8 < 10, so the measurement fails.
		    bool dataAvailable = (this.measureData.Data != null);
		    if (dataAvailable && containsNanValues)
		    {
		        int usableCount = 0;
		        for (int i = 0; i < this.measureData.Data.Length; i++)
                {
                    if (!double.IsNaN(this.measureData.Data[i]))
                        usableCount++;
                }

		        if (usableCount < MinCountOfSamples || (2*usableCount < this.measureData.Data.Length))
                    dataAvailable = false;
		        else
		        {
                    // The NaN-free copy keeps the original order and replaces the cached array;
                    // the plot keeps showing the original points.
                    double[] usedData = new double[usableCount];
		            int index = 0;
		            for (int i = 0; i < this.measureData.Data.Length; i++)
		            {
		                if (!double.IsNaN(this.measureData.Data[i]))
		                {
		                    usedData[index] = this.measureData.Data[i];
		                    index++;
		                }
		            }
                    this.measureData.Data = usedData;
		        }
		    }

            // Failure shows the error text in place of the value, a hint tooltip on both labels,
            // and clears the physical value; the event below is still raised.
            if (!dataAvailable)
			{
				scalingAcquiredValue.Text = Dialogs.Properties.Resources.ERROR_SAMPLE_MEASUREMENT_FAILED;
				scalingMeasureUnitLabel.Text = String.Empty;
				scalingAcquiredValue.ToolTip = Dialogs.Properties.Resources.ERROR_SAMPLE_MEASUREMENT_FAILED_HINT;
				scalingMeasureUnitLabel.ToolTip = Dialogs.Properties.Resources.ERROR_SAMPLE_MEASUREMENT_FAILED_HINT;
				scalingAcquiredPhysValue.Text = String.Empty;
				scalingMeasurePhysUnitLabel.Text = String.Empty;
			}
			else
			{
				// Success shows the display unit beside the average; the physical value label uses
				// PhysicalUnit instead.
				scalingMeasureUnitLabel.Text = displayUnitString;
				scalingAcquiredValue.ToolTip = Dialogs.Properties.Resources.SAMPLE_MEASUREMENT_VALUE_HINT;
				scalingMeasureUnitLabel.ToolTip = Dialogs.Properties.Resources.SAMPLE_MEASUREMENT_VALUE_HINT;

				// The digit value must not be negative as it is allready made sure in "spinDecimalDigits_ValueChanged" Event method.
				this.average = Math.Round(this.measureData.Average / displayUnitFactor,
					this.digits, MidpointRounding.AwayFromZero);
				// The format keeps digits + 6 characters of the template. Example: digits 3 gives
				// "#,##0.000", so 1234.5678 shows as 1,234.568; digits 0 uses "#,##0" with no
				// decimal point. The template has room for up to 10 decimals.
				string formatting = this.digits > 0 ? "#,##0.0000000000".Remove((this.digits + 6)) : "#,##0";

				// Text is shown in display units. The stored average is then multiplied back so
				// Value and the physical scaling work in base units, rounding included.
				scalingAcquiredValue.Text = this.average.ToString(formatting);
				this.average *= displayUnitFactor;
				// transfer value to physical value as well
				SetMeasuredPhysicalValue(formatting);
			}

			// Fire event that measured value has been changed
			if (MeasuredValueChanged != null)
				MeasuredValueChanged(this, new System.EventArgs());
		}

		/// <summary>
		/// Converts the stored base-unit average into the physical value according to SelectedMode
		/// and writes it, in the given number format, with PhysicalUnit. A mode not listed in the
		/// switch leaves both labels as they were.
		/// </summary>
		private void SetMeasuredPhysicalValue(string format)
		{
		    double dValue;
			switch (this.SelectedMode)
			{
				case ScalingMode.NotScaled:
				case ScalingMode.StraightScaled:
				case ScalingMode.QuadraticScaled:
				case ScalingMode.CubicScaled:
				case ScalingMode.QuarticScaled:
				case ScalingMode.RootScaled:
				case ScalingMode.SquareRootScaled:
					// All these modes use the same linear formula here. Example: average 2.5,
					// factor 4 and offset -1 give 9.
					dValue = this.average * this.ScalingFactor + this.ScalingOffset;
					this.scalingAcquiredPhysValue.Text = dValue.ToString(format);
					this.scalingMeasurePhysUnitLabel.Text = this.PhysicalUnit;
					break;

                case ScalingMode.Linearized:
					// Without a sampling point list the physical value and unit are blanked
					// instead of being computed.
					if (this.LinearizationValues != null)
					{
						dValue = this.LinearizationValues.InterpolatedValue(this.average);
						this.scalingAcquiredPhysValue.Text = dValue.ToString(format);
						this.scalingMeasurePhysUnitLabel.Text = this.PhysicalUnit;
					}
					else
					{
						this.scalingAcquiredPhysValue.Text = string.Empty;
						this.scalingMeasurePhysUnitLabel.Text = string.Empty;
					}
					break;

                // Formula mode shows no physical value at all.
                case ScalingMode.Formula:
					this.scalingAcquiredPhysValue.Text = string.Empty;
					this.scalingMeasurePhysUnitLabel.Text = string.Empty;
					break;
			}
		}
		#endregion Event methods

		/// <summary>
		/// Determines count of samples to measure for the given time.
		/// </summary>
		/// <param name="time">Time to measure in seconds.</param>
		/// <returns>Count of Samples.</returns>
		private int MeasureTime2Samples(double time)
		{
			// Duration times sample rate, truncated toward zero. Example: 0.0155 s at 1000 Hz is
			// 15.5, which gives 15 samples.
			return Convert.ToInt32(Math.Truncate(time * this.dataSource.SampleRate));
		}

		/// <summary>
		/// Determines measurement time for given number of samples.
		/// </summary>
		/// <param name="samples"> Count of smaples.</param>
		/// <returns>Measurement time in seconds.</returns>
		private double Samples2MeasureTime(int samples)
		{
			// A rate of zero or below yields 0 s, which MeasureTimeValid then rejects, so every
			// count is invalid while the rate is not positive.
			if (this.dataSource.SampleRate <= 0.0)
				return 0.0;
			else
				return samples / this.dataSource.SampleRate;
		}

		/// <summary>
		/// Determines wether given number of samples is valid or not.
		/// </summary>
		/// <param name="count">Number of samples.</param>
		/// <returns>True if valid.</returns>
		private static bool MeasureCountValid(int count)
		{
			// Inclusive range check: 2 and 32000 pass, 1 and 32001 fail.
			return !(count < MinCountOfSamples || count > MaxCountOfSamples);
		}

		/// <summary>
		/// Determines wether given "time" is valid to determine number of samples or not.
		/// </summary>
		/// <param name="time">Measurement time in seconds.</param>
		/// <returns>True if valid.</returns>
		private static bool MeasureTimeValid(double time)
		{
			// NaN and infinities are rejected explicitly; the range check that follows accepts
			// 0.01 through 3600 seconds inclusive.
			if (double.IsNaN(time) || double.IsInfinity(time))
				return false;
			return (time >= MinMeasurementTime) && (time <= MaxMeasurementTime);
		}

		/// <summary>
		/// Determines wether valid number of samples are entered or not.
		/// </summary>
		/// <param name="samples">Number of samples.</param>
		/// <returns>True if valid.</returns>
		private bool IsSampleCountValid(int samples)
		{
			// A count is valid only if both the count itself and the duration it implies are in
			// range. Example: at 1000 Hz, 5 samples take 0.005 s, which is below 0.01, so 5 is
			// rejected.
			double time = Samples2MeasureTime(samples);
			bool success = MeasureTimeValid(time) && MeasureCountValid(samples);

			if (!success)
			{
				// The range in the error text is derived from the same limits: at 1000 Hz the
				// minimum is max(10, 2) = 10 and the maximum is min(3600000, 32000) = 32000.
				int minCountOfSamples = Convert.ToInt32(Math.Max(MeasureTime2Samples(MinMeasurementTime), 2));
				int maxCountOfSamples = Convert.ToInt32(Math.Min(Math.Truncate(MaxMeasurementTime * this.dataSource.SampleRate), MaxCountOfSamples));
				this.countOfSamplesOrSeconds.ErrorText = string.Format(
					Dialogs.Properties.Resources.ERROR_INVALID_TEST_MEASUREMENT_COUNT,
					minCountOfSamples, maxCountOfSamples);
				return false;
			}
			else
			{
				// Clearing the error text is what removes the error indicator once a valid count
				// has been entered.
				this.countOfSamplesOrSeconds.ErrorText = string.Empty;	// Reset ErrorText
				return true;
			}
		}

		/// <summary>
		/// Gets number of samples entered in control "countOfSamples".
		/// </summary>
		/// <returns>Number of counted samples.</returns>
		private int GetCountOfSamples()
		{
			// An empty edit gives 0, which the count checks reject. Otherwise the text is parsed
			// as a double in the current culture and truncated, e.g. "12.9" gives 12.
			return this.countOfSamplesOrSeconds.Text.Length > 0 ? (int)Math.Truncate(Convert.ToDouble(this.countOfSamplesOrSeconds.Text)) : 0;
		}

		/// <summary>
		/// Gets time to measure in seconds entered in control "countOfSamples".
		/// </summary>
		/// <returns>Number of counted samples.</returns>
		private double GetSampleTime()
		{
			return this.countOfSamplesOrSeconds.Text.Length > 0 ? Convert.ToDouble(this.countOfSamplesOrSeconds.Text) : 0.0;
		}

		/// <summary>
		/// Updates countOfSamples and sampleTimeOrCount based on the current measurement mode
		/// and the actual edit value.
		/// </summary>
		private void UpdateSamplesAndTime()
		{
			// Fills the derived label only when the entered value passes its check; each check
			// also sets or clears the edit's error text as a side effect.
			switch (measurementMode.SelectedIndex)
			{
				case 0:		// Snapshot mode
					break;

				case 1:     // Sample Length Mode
					int countOfSamples = GetCountOfSamples();
					// The duration is shown with the default number format, e.g. 500 samples at
					// 1000 Hz show as 0.5.
					sampleTimeOrCount.Text = IsSampleCountValid(countOfSamples) ? Samples2MeasureTime(countOfSamples).ToString() : String.Empty;
					break;

				case 2:     // Time Mode
					double time = GetSampleTime();
					// The sample count is the truncated product, e.g. 2.5 s at 100 Hz shows 250.
					sampleTimeOrCount.Text = IsMeasureTimeValid(time) ? MeasureTime2Samples(time).ToString() : String.Empty;
					break;
			}
		}

		private void countOfSamples_EditValueChanged(object sender, EventArgs e)
		{
			// The edit is validated first; if validation fails, the derived label keeps its
			// previous text.
			if (!this.countOfSamplesOrSeconds.DoValidate())
				return;
			UpdateSamplesAndTime();
		}

		/// <summary>
		/// Called when text changes in control "countOfSamples". Tests if value and time are valid.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event data.</param>
		private void countOfSamples_Validating(object sender, CancelEventArgs e)
		{
			// Cancelling the event keeps the invalid value marked in the edit. Snapshot mode never
			// cancels, since the edit is hidden there.
			switch (measurementMode.SelectedIndex)
			{
				case 0:		// Snapshot mode
					break;

				case 1:		// Sample Length Mode
					int countOfSamples = GetCountOfSamples();
					e.Cancel = !IsSampleCountValid(countOfSamples);
					break;

				case 2:		// Time Mode
					// Only the seconds branch catches parse failures, turning them into a format
					// error text; the range check inside sets its own error text otherwise.
					try
					{
						double time = GetSampleTime();
						e.Cancel = !IsMeasureTimeValid(time);
					}
					catch (Exception)
					{
						countOfSamplesOrSeconds.ErrorText = Dialogs.Properties.Resources.ERROR_INVALID_TEST_MEASUREMENT_TIME_FORMAT;
						e.Cancel = true;
					}
					break;
			}
		}

		/// <summary>
		/// Determines wether valid time in seconds is entered or not.
		/// </summary>
		/// <param name="time">Measurement time.</param>
		/// <returns>True if valid.</returns>
		private bool IsMeasureTimeValid(double time)
		{
			// A duration must be in range and also yield a valid sample count. Example: at 1000
			// Hz, 40 s gives 40000 samples, over 32000, so it fails.
			bool success = MeasureTimeValid(time);
			if (success)
			{
				// In addition time must be valid to determine count of samples
				int samples = MeasureTime2Samples(time);
				success = MeasureCountValid(samples);
			}

			if (!success)
			{
				// Refresh range info
				double minTime = Math.Max(Samples2MeasureTime(2), MinMeasurementTime);
				double maxTime = Math.Min(Samples2MeasureTime(MaxCountOfSamples), MaxMeasurementTime);
				string format = Dialogs.Properties.Resources.ERROR_INVALID_TEST_MEASUREMENT_TIME;
				string error = string.Format(format, minTime, maxTime);
				this.countOfSamplesOrSeconds.ErrorText = error;
				return false;
			}
			else
			{
				this.countOfSamplesOrSeconds.ErrorText = string.Empty;	// Reset ErrorText
				return true;
			}
		}

		/// <summary>
		/// Called when user changes the number of decimal digits.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event args.</param>
		private void scalingDecimalDigits_ValueChanged(object sender, EventArgs e)
		{
			// The spin edit holds integers with a designer maximum of 7, so digits stays within
			// what the 10-decimal format template can cut. A change only affects the next
			// acquisition or Value assignment; the current text is not reformatted.
			digits = (int)scalingDecimalDigits.Value;
		}

		#region Properties

		/// <summary>
		/// Clears the displayed measured values.
		/// </summary>
		private void ClearMeasuredValue()
		{
			// Empties the value and unit texts, both physical labels and the tooltips of the two
			// main labels, so stale results and hints disappear together.
			this.scalingAcquiredValue.Text = string.Empty;
			this.scalingAcquiredValue.ToolTip = string.Empty;
			this.scalingMeasureUnitLabel.Text = string.Empty;
			this.scalingMeasureUnitLabel.ToolTip = string.Empty;
			this.scalingAcquiredPhysValue.Text = string.Empty;
			this.scalingMeasurePhysUnitLabel.Text = string.Empty;
		}

		/// <summary>
		/// Sets the unit of the measured values. A changed unit clears the measurement.
		/// </summary>
		[Browsable(false)]
		public string Unit
		{
			set
			{
				// Only an actual change discards the cached samples, clears the plot and labels
				// and raises MeasuredValueChanged; setting the same unit again does nothing but
				// reassign it.
				if (unit != value)
				{
					ClearMeasuredValue();
					this.measureData.Data = null;
					this.onlineDataBindingSource.Clear();
					this.onlineDataDiagram.DiagramDataChanged();
					if (MeasuredValueChanged != null)
						MeasuredValueChanged(this, new System.EventArgs());
				}
				// The field and the diagram always receive the new unit, even when it is
				// unchanged.
				unit = onlineDataDiagram.Unit = value;
			}
		}

		/// <summary>
		/// Sets the data source for the measurement.
		/// </summary>
		[Browsable(false)]
		public IScalableChannel Source
		{
			set
			{
				// The value must not be null, since CanAcquireData is read right away. When the
				// source can acquire, the derived label is refreshed against its sample rate.
				dataSource = value;
				if (dataSource.CanAcquireData)
					UpdateSamplesAndTime();
			}
		}

		/// <summary>
		/// Gets or sets the scaling factor.
		/// </summary>
		[Browsable(false)]
		public double ScalingFactor { get; set; }

		/// <summary>
		/// Gets or sets the scaling offset.
		/// </summary>
		[Browsable(false)]
		public double ScalingOffset { get; set; }

		/// <summary>
		/// Gets or sets the linearization values.
		/// </summary>
		[Browsable(false)]
		public SamplingPointList LinearizationValues { get; set; }

		/// <summary>
		/// Gets or sets the selected scaling mode.
		/// </summary>
		[Browsable(false)]
		public ScalingMode SelectedMode { get; set; }

		/// <summary>
		/// Gets or sets the physical unit.
		/// </summary>
		[Browsable(false)]
		public string PhysicalUnit { get; set; }

		/// <summary>
		/// Sets the lower limit of the measurement range.
		/// </summary>
		[Browsable(false)]
		public double RangeMin
		{
			// Takes effect on the next acquisition only; the current display is not changed.
			set { rangeMin = value; }
		}

		/// <summary>
		/// Sets the upper limit of the measurement range.
		/// </summary>
		[Browsable(false)]
		public double RangeMax
		{
			set { rangeMax = value; }
		}

		/// <summary>
		/// Sets the device mode used for the acquisition.
		/// </summary>
		[Browsable(false)]
		public string DeviceMode
		{
			set { deviceMode = value; }
		}

		/// <summary>
		/// Gets or sets the measured average value.
		/// </summary>
		[Browsable(false)]
		public double Value
		{
			// Holds the base-unit average after an acquisition, or whatever was last assigned.
			get { return this.average; }
			set
			{
				this.average = value;
				// NaN clears all result labels. Any other value is formatted as given, without the
				// display-unit division used after acquisition, and the physical value is
				// recomputed; MeasuredValueChanged is not raised here.
				if (!double.IsNaN(this.average))
				{
					// Same template cut as after acquisition: digits 2 gives "#,##0.00".
					string formatting = this.digits > 0 ? "#,##0.0000000000".Remove((this.digits + 6)) : "#,##0";
					scalingAcquiredValue.Text = this.average.ToString(formatting);
					SetMeasuredPhysicalValue(formatting);
				}
				else
				{
					ClearMeasuredValue();
				}
			}
		}

		/// <summary>
		/// Gets or sets the number of decimal digits.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[DefaultValue(3)]
		[Category("Appearance")]
		[Description("Gets or sets the initial accuracy of the sample measurtement.")]
		public int DecimalDigits
		{
			get { return digits; }
			set
			{
				// Setting the spin value raises its ValueChanged, which writes the same number
				// back into digits.
				digits = value;
				scalingDecimalDigits.Value = value;
			}
		}

		#endregion Properties

		#region INOTIMPLEMENTED

		#region Property INOTIMPLEMENTED

		/// <summary>
		/// Pass-through members like this one only forward to the base class; the attributes hide
		/// them from the designer property grid and IntelliSense without changing behavior.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new IContainer Container
		{
			get { return base.Container; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ISite Site
		{
			get { return base.Site; }
			set { base.Site = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleDefaultActionDescription
		{
			get { return base.AccessibleDefaultActionDescription; }
			set { base.AccessibleDefaultActionDescription = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleDescription
		{
			get { return base.AccessibleDescription; }
			set { base.AccessibleDescription = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string AccessibleName
		{
			get { return base.AccessibleName; }
			set { base.AccessibleName = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AccessibleRole AccessibleRole
		{
			get { return base.AccessibleRole; }
			set { base.AccessibleRole = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AllowDrop
		{
			get { return base.AllowDrop; }
			set { base.AllowDrop = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Point AutoScrollOffset
		{
			get { return base.AutoScrollOffset; }
			set { base.AutoScrollOffset = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ImageLayout BackgroundImageLayout
		{
			get { return base.BackgroundImageLayout; }
			set { base.BackgroundImageLayout = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override BindingContext BindingContext
		{
			get { return base.BindingContext; }
			set { base.BindingContext = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanFocus
		{
			get { return base.CanFocus; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CanSelect
		{
			get { return base.CanSelect; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Capture
		{
			get { return base.Capture; }
			set { base.Capture = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Rectangle ClientRectangle
		{
			get { return base.ClientRectangle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Size ClientSize
		{
			get { return base.ClientSize; }
			set { base.ClientSize = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string CompanyName
		{
			get { return base.CompanyName; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool ContainsFocus
		{
			get { return base.ContainsFocus; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ContextMenu ContextMenu
		{
			get { return base.ContextMenu; }
			set { base.ContextMenu = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set { base.ContextMenuStrip = value; }
		}

		/// <summary>
		/// This hidden accessor still returns the real child collection, which AdaptToSkin and
		/// InitToolTipController walk.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Control.ControlCollection Controls
		{
			get { return base.Controls; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Created
		{
			get { return base.Created; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Cursor Cursor
		{
			get { return base.Cursor; }
			set { base.Cursor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new ControlBindingsCollection DataBindings
		{
			get { return base.DataBindings; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Rectangle DisplayRectangle
		{
			get { return base.DisplayRectangle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool Disposing
		{
			get { return base.Disposing; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new IntPtr Handle
		{
			get { return base.Handle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool HasChildren
		{
			get { return base.HasChildren; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsAccessible
		{
			get { return base.IsAccessible; }
			set { base.IsAccessible = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsDisposed
		{
			get { return base.IsDisposed; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsHandleCreated
		{
			get { return base.IsHandleCreated; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool IsMirrored
		{
			get { return base.IsMirrored; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
		{
			get { return base.LayoutEngine; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.Padding Padding
		{
			get { return base.Padding; }
			set { base.Padding = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Size PreferredSize
		{
			get { return base.PreferredSize; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string ProductName
		{
			get { return base.ProductName; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new string ProductVersion
		{
			get { return base.ProductVersion; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool RecreatingHandle
		{
			get { return base.RecreatingHandle; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Region Region
		{
			get { return base.Region; }
			set { base.Region = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override RightToLeft RightToLeft
		{
			get { return base.RightToLeft; }
			set { base.RightToLeft = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new object Tag
		{
			get { return base.Tag; }
			set { base.Tag = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new Control TopLevelControl
		{
			get { return base.TopLevelControl; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new bool UseWaitCursor
		{
			get { return base.UseWaitCursor; }
			set { base.UseWaitCursor = value; }
		}

		/// <summary>
		/// Unlike its neighbors, Visible carries no hiding attributes, so it stays visible to the
		/// designer and IntelliSense while forwarding to the base property.
		/// </summary>
		public new bool Visible
		{
			get { return base.Visible; }
			set { base.Visible = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new AutoSizeMode AutoSizeMode
		{
			get { return base.AutoSizeMode; }
			set { base.AutoSizeMode = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override AutoValidate AutoValidate
		{
			get { return base.AutoValidate; }
			set { base.AutoValidate = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { base.BorderStyle = value; }
		}

		/// <summary>
		/// OnLoad and the width calculation read the font from this appearance, so changing it
		/// changes every measured width.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public new DevExpress.Utils.AppearanceObject Appearance
		{
			get { return base.Appearance; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
		{
			get { return base.LookAndFeel; }
		}

		#endregion Property INOTIMPLEMENTED

		#region Event INOTIMPLEMENTED

		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler BackColorChanged
		{
			// Adding or removing a handler through this type throws. Because the declaration hides
			// the inherited event, code holding the control through a base-type reference reaches
			// the inherited event instead. The same holds for every event declared below it.
			add
			{
				throw new Exception("The SampleMeasurement does not support the BackColorChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the BackColorChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler BackgroundImageChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the BackgroundImageChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the BackgroundImageChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler BackgroundImageLayoutChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the BackgroundImageLayoutChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the BackgroundImageLayoutChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler BindingContextChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the BindingContextChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the BindingContextChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler CausesValidationChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the CausesValidationChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the CausesValidationChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event UICuesEventHandler ChangeUICues
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ChangeUICues Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ChangeUICues Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Click
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Click Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Click Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ClientSizeChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ClientSizeChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ClientSizeChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ContextMenuChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ContextMenuChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ContextMenuChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ContextMenuStripChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ContextMenuStripChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ContextMenuStripChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event ControlEventHandler ControlAdded
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ControlAdded Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ControlAdded Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event ControlEventHandler ControlRemoved
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ControlRemoved Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ControlRemoved Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler CursorChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the CursorChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the CursorChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler DockChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DockChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DockChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler DoubleClick
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DoubleClick Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DoubleClick Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event DragEventHandler DragDrop
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DragDrop Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DragDrop Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event DragEventHandler DragEnter
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DragEnter Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DragEnter Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler DragLeave
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DragLeave Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DragLeave Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event DragEventHandler DragOver
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the DragOver Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the DragOver Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler EnabledChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the EnabledChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the EnabledChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Enter
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Enter Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Enter Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler FontChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the FontChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the FontChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ForeColorChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ForeColorChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ForeColorChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event GiveFeedbackEventHandler GiveFeedback
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the GiveFeedback Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the GiveFeedback Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler GotFocus
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the GotFocus Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the GotFocus Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler HandleCreated
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the HandleCreated Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the HandleCreated Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler HandleDestroyed
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the HandleDestroyed Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the HandleDestroyed Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event HelpEventHandler HelpRequested
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the HelpRequested Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the HelpRequested Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ImeModeChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ImeModeChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ImeModeChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event InvalidateEventHandler Invalidated
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Invalidated Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Invalidated Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event KeyEventHandler KeyDown
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the KeyDown Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the KeyDown Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event KeyPressEventHandler KeyPress
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the KeyPress Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the KeyPress Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event KeyEventHandler KeyUp
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the KeyUp Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the KeyUp Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event LayoutEventHandler Layout
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Layout Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Layout Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Leave
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Leave Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Leave Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler LocationChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the LocationChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the LocationChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler LostFocus
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the LostFocus Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the LostFocus Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler MarginChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MarginChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MarginChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler MouseCaptureChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseCaptureChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseCaptureChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseClick
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseClick Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseClick Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseDoubleClick
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseDoubleClick Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseDoubleClick Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseDown
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseDown Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseDown Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler MouseEnter
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseEnter Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseEnter Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler MouseHover
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseHover Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseHover Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler MouseLeave
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseLeave Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseLeave Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseMove
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseMove Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseMove Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseUp
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseUp Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseUp Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event MouseEventHandler MouseWheel
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the MouseWheel Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the MouseWheel Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Move
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Move Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Move Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler PaddingChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the PaddingChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the PaddingChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event PaintEventHandler Paint
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Paint Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Paint Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler ParentChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the ParentChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the ParentChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event PreviewKeyDownEventHandler PreviewKeyDown
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the PreviewKeyDown Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the PreviewKeyDown Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the QueryAccessibilityHelp Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the QueryAccessibilityHelp Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event QueryContinueDragEventHandler QueryContinueDrag
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the QueryContinueDrag Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the QueryContinueDrag Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler RegionChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the RegionChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the RegionChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Resize
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Resize Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Resize Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler RightToLeftChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the RightToLeftChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the RightToLeftChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler StyleChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the StyleChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the StyleChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler SystemColorsChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the SystemColorsChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the SystemColorsChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler TabIndexChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the TabIndexChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the TabIndexChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler TabStopChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the TabStopChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the TabStopChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler TextChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the TextChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the TextChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Validated
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Validated Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Validated Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event CancelEventHandler Validating
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Validating Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Validating Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler VisibleChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the VisibleChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the VisibleChanged Event.");
			}
		}
        /// <summary> 
        /// This Event is not implemented.
        /// </summary> 
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
		public event ScrollEventHandler Scroll
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the Scroll Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Scroll Event.");
			}
		}
        /// <summary> 
        /// This Event is not implemented.
        /// </summary> 
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public event EventHandler AutoSizeChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the AutoSizeChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the AutoSizeChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler AutoValidateChanged
		{
			add
			{
				throw new Exception("The SampleMeasurement does not support the AutoValidateChanged Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the AutoValidateChanged Event.");
			}
		}
		/// <summary> 
		/// This Event is not implemented.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[ExcludeFromCodeCoverage]
		public event EventHandler Load
		{
			// Subscribing to Load through this type throws; the OnLoad override still runs because
			// it is called as a protected method, not through a handler.
			add
			{
				throw new Exception("The SampleMeasurement does not support the Load Event.");
			}
			remove
			{
				throw new Exception("The SampleMeasurement does not support the Load Event.");
			}
		}

		/// <summary>
		/// Evnet fired, when value for measurement has changed.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		public event EventHandler MeasuredValueChanged;

		#endregion Event INOTIMPLEMENTED

		#region Method INOTIMPLEMENTED

        /// <summary>
        /// Called when tooltip of measurementMode dropdown is needed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void measurementMode_ItemToolTip(object sender, ref ComboBoxEditItemToolTipEventArgs e)
        {
            // A negative index falls back to the selected item, so a tooltip is still produced
            // when no list item is given; any index outside 0 to 2 gets an empty tooltip.
            int index = e.Index;
            if (index < 0)
                index = measurementMode.SelectedIndex;
            switch (index)
            {
                // Snapshot mode
                case 0: e.ToolTip = Properties.Resources.TOOLTIP_SNAPSHOT;
                    break;
                // Sample Length Mode
                case 1: e.ToolTip = Properties.Resources.TOOLTIP_N_SAMPLES;
                    break;
                // Seconds Mode
                case 2: e.ToolTip = Properties.Resources.TOOLTIP_N_SECONDS;
                    break;
                default: e.ToolTip = string.Empty;
                    break;
            }
        }

		/// <summary>
		/// Sets list of skin assemblies.
		/// </summary>
		/// <param name="skins">List of skin assemblies.</param>
		public void SetSkinAssemblies(List<System.Reflection.Assembly> skins)
		{
			// The list is stored as given and passed to the progress dialog at each acquisition;
			// it may stay null if never set.
			this.skinAssemblies = skins;
		}

		#endregion Method INOTIMPLEMENTED

		#endregion INOTIMPLEMENTED

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container, which holds the binding source created with it,
			// only when called from Dispose rather than from finalization, then lets the base
			// class release the rest.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleMeasurement));
			this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.scalingMeasurementPanel = new CALVETIX.Visual.Controls.IPEPanel();
			this.scalingAcquiredValue = new CALVETIX.Visual.Controls.IPELabel();
			this.scalingMeasureUnitLabel = new CALVETIX.Visual.Controls.IPELabel();
			this.scalingAcquiredPhysValue = new CALVETIX.Visual.Controls.IPELabel();
			this.scalingMeasurePhysUnitLabel = new CALVETIX.Visual.Controls.IPELabel();
			this.ipeLabelSamplesOrSecondsUnit = new CALVETIX.Visual.Controls.IPELabel();
			this.measurementMode = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.startAcquisition = new CALVETIX.Visual.Controls.IPEButton();
			this.sampleTimeOrCount = new CALVETIX.Visual.Controls.IPELabel();
			this.sampleTimeOrCountUnit = new CALVETIX.Visual.Controls.IPELabel();
			this.scalingDecimalDigits = new CALVETIX.Visual.Controls.IPESpinEdit();
			this.countOfSamplesOrSeconds = new CALVETIX.Visual.Controls.IPETextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.onlineDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.scalingMeasurementPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.measurementMode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scalingDecimalDigits.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.countOfSamplesOrSeconds.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.onlineDataBindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.Controls.Add(this.scalingMeasurementPanel);
			this.ipeLayout1.Controls.Add(this.scalingAcquiredValue);
			this.ipeLayout1.Controls.Add(this.scalingMeasureUnitLabel);
			this.ipeLayout1.Controls.Add(this.scalingAcquiredPhysValue);
			this.ipeLayout1.Controls.Add(this.scalingMeasurePhysUnitLabel);
			this.ipeLayout1.Controls.Add(this.ipeLabelSamplesOrSecondsUnit);
			this.ipeLayout1.Controls.Add(this.measurementMode);
			this.ipeLayout1.Controls.Add(this.startAcquisition);
			this.ipeLayout1.Controls.Add(this.sampleTimeOrCount);
			this.ipeLayout1.Controls.Add(this.sampleTimeOrCountUnit);
			this.ipeLayout1.Controls.Add(this.scalingDecimalDigits);
			this.ipeLayout1.Controls.Add(this.countOfSamplesOrSeconds);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1283, 301, 545, 509);
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// scalingMeasurementPanel
			// 
			this.scalingMeasurementPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			resources.ApplyResources(this.scalingMeasurementPanel, "scalingMeasurementPanel");
			this.scalingMeasurementPanel.Name = "scalingMeasurementPanel";
			// 
			// scalingAcquiredValue
			// 
			resources.ApplyResources(this.scalingAcquiredValue, "scalingAcquiredValue");
			this.scalingAcquiredValue.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("scalingAcquiredValue.Appearance.Font")));
			this.scalingAcquiredValue.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.scalingAcquiredValue.Appearance.Options.UseFont = true;
			this.scalingAcquiredValue.Appearance.Options.UseImageAlign = true;
			this.scalingAcquiredValue.Appearance.Options.UseTextOptions = true;
			this.scalingAcquiredValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.scalingAcquiredValue.Bold = true;
			this.scalingAcquiredValue.Name = "scalingAcquiredValue";
			this.scalingAcquiredValue.StyleController = this.ipeLayout1;
			// 
			// scalingMeasureUnitLabel
			// 
			resources.ApplyResources(this.scalingMeasureUnitLabel, "scalingMeasureUnitLabel");
			this.scalingMeasureUnitLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("scalingMeasureUnitLabel.Appearance.Font")));
			this.scalingMeasureUnitLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.scalingMeasureUnitLabel.Appearance.Options.UseFont = true;
			this.scalingMeasureUnitLabel.Appearance.Options.UseImageAlign = true;
			this.scalingMeasureUnitLabel.Appearance.Options.UseTextOptions = true;
			this.scalingMeasureUnitLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.scalingMeasureUnitLabel.Bold = true;
			this.scalingMeasureUnitLabel.Name = "scalingMeasureUnitLabel";
			this.scalingMeasureUnitLabel.StyleController = this.ipeLayout1;
			// 
			// scalingAcquiredPhysValue
			// 
			this.scalingAcquiredPhysValue.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.scalingAcquiredPhysValue.Appearance.Options.UseImageAlign = true;
			this.scalingAcquiredPhysValue.Appearance.Options.UseTextOptions = true;
			this.scalingAcquiredPhysValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.scalingAcquiredPhysValue.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			resources.ApplyResources(this.scalingAcquiredPhysValue, "scalingAcquiredPhysValue");
			this.scalingAcquiredPhysValue.Name = "scalingAcquiredPhysValue";
			this.scalingAcquiredPhysValue.StyleController = this.ipeLayout1;
			// 
			// scalingMeasurePhysUnitLabel
			// 
			this.scalingMeasurePhysUnitLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.scalingMeasurePhysUnitLabel.Appearance.Options.UseImageAlign = true;
			this.scalingMeasurePhysUnitLabel.Appearance.Options.UseTextOptions = true;
			this.scalingMeasurePhysUnitLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.scalingMeasurePhysUnitLabel.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			resources.ApplyResources(this.scalingMeasurePhysUnitLabel, "scalingMeasurePhysUnitLabel");
			this.scalingMeasurePhysUnitLabel.Name = "scalingMeasurePhysUnitLabel";
			this.scalingMeasurePhysUnitLabel.StyleController = this.ipeLayout1;
			// 
			// ipeLabelSamplesOrSecondsUnit
			// 
			this.ipeLabelSamplesOrSecondsUnit.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ipeLabelSamplesOrSecondsUnit.Appearance.Options.UseImageAlign = true;
			this.ipeLabelSamplesOrSecondsUnit.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			resources.ApplyResources(this.ipeLabelSamplesOrSecondsUnit, "ipeLabelSamplesOrSecondsUnit");
			this.ipeLabelSamplesOrSecondsUnit.Name = "ipeLabelSamplesOrSecondsUnit";
			this.ipeLabelSamplesOrSecondsUnit.StyleController = this.ipeLayout1;
			// 
			// measurementMode
			// 
			resources.ApplyResources(this.measurementMode, "measurementMode");
			this.measurementMode.Name = "measurementMode";
			this.measurementMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("measurementMode.Properties.Buttons"))))});
			this.measurementMode.Properties.Items.AddRange(new object[] {
				resources.GetString("measurementMode.Properties.Items"),
				resources.GetString("measurementMode.Properties.Items1"),
				resources.GetString("measurementMode.Properties.Items2")});
			this.measurementMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.measurementMode.StyleController = this.ipeLayout1;
			this.measurementMode.SelectedIndexChanged += new System.EventHandler(this.measurementMode_SelectedIndexChanged);
			this.measurementMode.ItemToolTip += new CALVETIX.Visual.Controls.IPEComboBoxEdit.ItemToolTipEventHandler(this.measurementMode_ItemToolTip);
			// 
			// startAcquisition
			// 
			resources.ApplyResources(this.startAcquisition, "startAcquisition");
			this.startAcquisition.Name = "startAcquisition";
			this.startAcquisition.StyleController = this.ipeLayout1;
			this.startAcquisition.Click += new System.EventHandler(this.startAcquisition_Click);
			// 
			// sampleTimeOrCount
			// 
			this.sampleTimeOrCount.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sampleTimeOrCount.Appearance.Options.UseImageAlign = true;
			this.sampleTimeOrCount.Appearance.Options.UseTextOptions = true;
			this.sampleTimeOrCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.sampleTimeOrCount.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			resources.ApplyResources(this.sampleTimeOrCount, "sampleTimeOrCount");
			this.sampleTimeOrCount.Name = "sampleTimeOrCount";
			this.sampleTimeOrCount.StyleController = this.ipeLayout1;
			// 
			// sampleTimeOrCountUnit
			// 
			this.sampleTimeOrCountUnit.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sampleTimeOrCountUnit.Appearance.Options.UseImageAlign = true;
			this.sampleTimeOrCountUnit.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
			resources.ApplyResources(this.sampleTimeOrCountUnit, "sampleTimeOrCountUnit");
			this.sampleTimeOrCountUnit.Name = "sampleTimeOrCountUnit";
			this.sampleTimeOrCountUnit.StyleController = this.ipeLayout1;
			// 
			// scalingDecimalDigits
			// 
			resources.ApplyResources(this.scalingDecimalDigits, "scalingDecimalDigits");
			this.scalingDecimalDigits.Name = "scalingDecimalDigits";
			this.scalingDecimalDigits.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			this.scalingDecimalDigits.Properties.IsFloatValue = false;
			this.scalingDecimalDigits.Properties.Mask.EditMask = resources.GetString("scalingDecimalDigits.Properties.Mask.EditMask");
			this.scalingDecimalDigits.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("scalingDecimalDigits.Properties.Mask.UseMaskAsDisplayFormat")));
			this.scalingDecimalDigits.Properties.MaxValue = new decimal(new int[] {
				7,
				0,
				0,
				0});
			this.scalingDecimalDigits.StyleController = this.ipeLayout1;
			this.scalingDecimalDigits.ValueChanged += new System.EventHandler(this.scalingDecimalDigits_ValueChanged);
			// 
			// countOfSamplesOrSeconds
			// 
			resources.ApplyResources(this.countOfSamplesOrSeconds, "countOfSamplesOrSeconds");
			this.countOfSamplesOrSeconds.Name = "countOfSamplesOrSeconds";
			this.countOfSamplesOrSeconds.Properties.Appearance.Options.UseTextOptions = true;
			this.countOfSamplesOrSeconds.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.countOfSamplesOrSeconds.Properties.Mask.EditMask = resources.GetString("countOfSamplesOrSeconds.Properties.Mask.EditMask");
			this.countOfSamplesOrSeconds.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("countOfSamplesOrSeconds.Properties.Mask.MaskType")));
			this.countOfSamplesOrSeconds.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("countOfSamplesOrSeconds.Properties.Mask.UseMaskAsDisplayFormat")));
			this.countOfSamplesOrSeconds.Properties.ValidateOnEnterKey = true;
			this.countOfSamplesOrSeconds.StyleController = this.ipeLayout1;
			this.countOfSamplesOrSeconds.Validating += new System.ComponentModel.CancelEventHandler(this.countOfSamples_Validating);
			this.countOfSamplesOrSeconds.EditValueChanged += new System.EventHandler(this.countOfSamples_EditValueChanged);
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem1,
				this.layoutControlItem12,
				this.layoutControlGroup4,
				this.layoutControlGroup3,
				this.layoutControlGroup2,
				this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(322, 279);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.scalingDecimalDigits;
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 161);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItem1.Size = new System.Drawing.Size(320, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(172, 13);
			// 
			// layoutControlItem12
			// 
			this.layoutControlItem12.Control = this.scalingMeasurementPanel;
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(320, 161);
			this.layoutControlItem12.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 6);
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			// 
			// layoutControlGroup4
			// 
			this.layoutControlGroup4.GroupBordersVisible = false;
			this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem2,
				this.layoutControlItem5});
			this.layoutControlGroup4.Location = new System.Drawing.Point(0, 185);
			this.layoutControlGroup4.Name = "layoutControlGroup4";
			this.layoutControlGroup4.Size = new System.Drawing.Size(144, 50);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.measurementMode;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Size = new System.Drawing.Size(144, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.startAcquisition;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new System.Drawing.Size(144, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// layoutControlGroup3
			// 
			this.layoutControlGroup3.GroupBordersVisible = false;
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem10,
				this.layoutControlItem11,
				this.layoutControlItem9,
				this.layoutControlItem8});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 235);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Size = new System.Drawing.Size(320, 24);
			// 
			// layoutControlItem10
			// 
			this.layoutControlItem10.Control = this.scalingAcquiredValue;
			resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
			this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Size = new System.Drawing.Size(12, 24);
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			// 
			// layoutControlItem11
			// 
			this.layoutControlItem11.Control = this.scalingMeasureUnitLabel;
			resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
			this.layoutControlItem11.Location = new System.Drawing.Point(12, 0);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(46, 24);
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			// 
			// layoutControlItem9
			// 
			this.layoutControlItem9.Control = this.scalingAcquiredPhysValue;
			resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
			this.layoutControlItem9.Location = new System.Drawing.Point(58, 0);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(32, 24);
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			// 
			// layoutControlItem8
			// 
			this.layoutControlItem8.Control = this.scalingMeasurePhysUnitLabel;
			resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
			this.layoutControlItem8.Location = new System.Drawing.Point(90, 0);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(230, 24);
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem3,
				this.layoutControlItem4,
				this.layoutControlItem6,
				this.layoutControlItem7});
			this.layoutControlGroup2.Location = new System.Drawing.Point(231, 185);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Size = new System.Drawing.Size(89, 50);
			this.layoutControlGroup2.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.countOfSamplesOrSeconds;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.ipeLabelSamplesOrSecondsUnit;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(54, 0);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new System.Drawing.Size(35, 24);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.sampleTimeOrCount;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(54, 26);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.sampleTimeOrCountUnit;
			resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
			this.layoutControlItem7.Location = new System.Drawing.Point(54, 24);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(35, 26);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(144, 185);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(87, 50);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// onlineDataBindingSource
			// 
			this.onlineDataBindingSource.DataSource = typeof(LinearizationData);
			// 
			// SampleMeasurement
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ipeLayout1);
			this.Name = "SampleMeasurement";
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.scalingMeasurementPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.measurementMode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scalingDecimalDigits.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.countOfSamplesOrSeconds.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.onlineDataBindingSource)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Component Designer generated code
	}
}
