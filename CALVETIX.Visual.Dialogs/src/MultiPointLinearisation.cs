/*
 * Builds an editor control for a piecewise curve that maps sensor values to physical values. It
 * combines a grid bound to a list of LinearizationData rows, a plot drawn by
 * ScalingLinearizationDiagram over the same binding source, and labels that show the sensor and
 * physical ranges. Grid edits, row deletion, taking a sampled sensor value, loading a CSV file,
 * and setting LinearizationValues or the physical unit each end in UpdateOutputMinMax. That method
 * recomputes the physical range, picks one warning text and raises SettingsChanged. Init supplies
 * the sample measurement and SetSensorRange the stored sensor limits that the button and range
 * checks read. Files are semicolon-separated text: a unit header line, then sensor;physical pairs
 * in invariant culture.
 */
namespace CALVETIX.Visual.Dialogs
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics.CodeAnalysis;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using DevExpress.Skins;
  using DevExpress.Utils;
  using DevExpress.Utils.Menu;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraGrid.Views.Base;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Types;
  using CALVETIX.Visual.Controls;
  using CALVETIX.Visual.Dialogs.Properties;
  using NPlot;
  using DXConstants = DevExpress.XtraGrid.Constants;


  /// <summary>
  /// Dialog to define a multi segment linearisation curve.
  /// </summary>
  public class MultiPointLinearisation
    : XtraUserControl, ISkinAdaption, IToolTipController
  {
    #region private members
    /// <summary>
    /// The parent IPEForm
    /// </summary>
    private IPEForm parent;
    /// <summary>
    /// The linearisation plot.
    /// </summary>
    private readonly PlotControlOnlineBase linearisationDiagram;

    /// <summary>
    /// The multi point linearisation diagram.
    /// </summary>
    private readonly ScalingLinearizationDiagram multiPointDiagram;

    /// <summary>
    /// The sample measurement of the sensor signal.
    /// </summary>
    private SampleMeasurement scalingSampleMeasurement;

    /// <summary>
    /// The minimum sensor value.
    /// </summary>
    private double sensorMin;

    /// <summary>
    /// The maximum sensor value.
    /// </summary>
    private double sensorMax;

    /// <summary>
    /// Indicates whether the data is available to read, otherwise the destination target can not read the value from this source.
    /// </summary>
    private bool dataAvailable;

    #endregion

    #region events
    /// <summary>
    /// Delegate for a changed measured value.
    /// </summary>
    internal delegate void MeasuredValueChangedDelegate();

    /// <summary>
    /// The measured value changed event handler
    /// </summary>
    internal MeasuredValueChangedDelegate MeasuredValueChanged;

    /// <summary>
    /// Implements the <see cref="SettingsChanged"/> event
    /// </summary>
    public event EventHandler SettingsChanged;

    /// <summary>
    /// Implements the <see cref="DataLoaded" /> event
    /// </summary>
    public event EventHandler DataLoaded;
    /// <summary>
    /// Implements the <see cref="DataSaved" /> event
    /// </summary>
    public event EventHandler DataSaved;
    #endregion

    /// <summary>
    /// Status codes returned through the fileError out parameter of LoadDataFromFile and
    /// SaveDataToFile; zero means success and every failure code is negative. The load click
    /// handler treats every code except FileErrorLoadFailed as a completed load, while the save
    /// click handler treats only FileErrorOK as a completed save.
    /// </summary>
    protected const int FileErrorOK = 0; /*!< Linearisation data loaded successfully   */
    protected const int FileErrorLoadFailed = -1; /*!< Loading linearisation data failed  */
    protected const int FileErrorNoUnit = -2; /*!< No unit found in loaded linearisation data  */
    protected const int FileErrorSensorUnitNotMatch = -3; /*!< Unit of patameter set and loaded file not matching */
    protected const int FileErrorAccessViolation = -4; /*!< Access to the specified file denied */
    /// <summary>
    /// Set only by SaveDataToFile, when the diagram holds fewer than two points; nothing is written
    /// to the file in that case.
    /// </summary>
    protected const int FileErrorNotEnoughValues = -5; /*!< Number of values contained in characteristics less than two  */
    /// <summary>
    /// Set by SaveDataToFile for an IOException that is not one of the access-type exceptions
    /// caught before it.
    /// </summary>
    protected const int FileErrorFileLocked = -6; /*!< Specified file to save is accessed by another process  */

    /// <summary>
    /// Chooses between two resource texts for the not-monotonic and not-valid-in-range warnings in
    /// UpdateOutputMinMax: true selects the text without the SIMPLE_MESSAGE suffix, false selects
    /// the simple variant.
    /// </summary>
    protected bool ErrorMessageHintForOutputChannel = true;
    /// <summary>
    /// Set through EnableSensorRangeAdaptation. When true, a loaded file resets the sensor range to
    /// its own data, a grid edit resets the diagram X range to its empty sentinels, and the range
    /// labels' Validating handlers skip the exceeded-range error.
    /// </summary>
    protected bool AdaptSensorRangeToData = false;

    /// <summary>
    /// Upper limit on the number of curve points checked by UpdateOutputMinMax. A value of 0 or 1
    /// disables the check; for a value of 10, an eleventh point makes the warning appear.
    /// </summary>
    protected uint LinearizationValuesCountMax = 0;
    /// <summary>
    /// Backing field of CharacteristicsName; it holds only the bare file name without folder or
    /// extension, and is offered as the suggested name in both file dialogs.
    /// </summary>
    protected string characteristicsName = string.Empty;


    #region Designer generated code



    /// <summary>
    /// Creates a new MultiPointLinearisation class instance.
    /// </summary>
    public MultiPointLinearisation()
    {
      // Required for designer support.
      this.InitializeComponent();

      // slightly modificate gui
      this.strictlyMonotonic.ForeColor = Color.Red;
      // The bold font is derived from this control's own Font, so the warning label keeps the
      // family and size of the surrounding control and only changes weight and color.
      this.strictlyMonotonic.Font = new Font(this.Font, FontStyle.Bold);

      // Both file buttons start visible and enabled; a host can hide them afterward through the
      // same virtual methods.
      this.DisplayLoadDataButton(true);
      this.DisplaySaveDataButton(true);

      // The plot control is created in code rather than in InitializeComponent. It is docked to
      // fill linearisationDiagramPanel, and no legend, title or information box is shown.
      this.linearisationDiagram = new PlotControlOnlineBase();
      this.linearisationDiagram.BackColor = SystemColors.Control;
      this.linearisationDiagram.GridColor = Color.LightGray;
      this.linearisationDiagram.HasLegend = false;
      this.linearisationDiagram.HasTitle = false;
      this.linearisationDiagram.InformationBoxVisible = false;
      this.linearisationDiagram.InformationTextForTooSmallDiagram = "";
      this.linearisationDiagram.IsDirty = false;
      this.linearisationDiagram.IsGridActive = true;
      this.linearisationDiagram.LegendPosition = LegendPosition.TopLeft;
      this.linearisationDiagram.Name = "linearisationDiagram";
      this.linearisationDiagram.PlotBackColor = Color.White;
      this.linearisationDiagram.PlotBackImage = null;
      this.linearisationDiagram.SuspendAutoscale = false;
      this.linearisationDiagram.TabStop = false;
      this.linearisationDiagram.Title = "";
      this.linearisationDiagram.TrackingAxis = TrackingAxis.BothAxes;
      this.linearisationDiagram.Dock = DockStyle.Fill;
      // The plot is added to the panel, not to this control directly, so it is not among the
      // direct children that AdaptToSkin iterates; AdaptToSkin therefore sets the plot background
      // separately.
      this.linearisationDiagramPanel.Controls.Add(this.linearisationDiagram);

      // The diagram wrapper receives the same BindingSource instance that the grid is bound to in
      // InitializeComponent. This class adds, clears and deletes points through the diagram, but
      // reads and edits individual rows through calibrationDataBindingSource, and both views work
      // on that one list.
      this.multiPointDiagram = new ScalingLinearizationDiagram(
                                  this.linearisationDiagram,
                                  this.LookAndFeel,
                                  this.calibrationDataBindingSource);

      // MeasuredValueChanged is an internal delegate field, not an event. It is preset here to the
      // handler that re-enables the sample button, so code in this assembly can invoke it when a
      // new measurement is available.
      this.MeasuredValueChanged =
        new MeasuredValueChangedDelegate(MeasuredValueChangedHandler);
    }
    protected override void OnLoad(EventArgs e)
    {
      // The base class runs its load handling first; the width setup below only changes sizes of
      // child labels and the alignment of the warning item.
      base.OnLoad(e);

      // Sample texts whose rendered widths size the sensor-range column: one stands for the widest
      // number expected in the label, the other for the longest unit text, as its own comment
      // says.
      const string TextSkalingMin = "-1.23456e-78";
      const string TextSkalingMax = "MMMMMMMM"; // max char count for unit displayed string

      // get font of diagram label min and max
      Size constSize = new Size(2048, 2048);

      // MeasureText with a large bounding size returns the single-line extent of each sample,
      // rendered in the font of this control's Appearance.
      Size textMin =
        TextRenderer.MeasureText(
            TextSkalingMin,
            this.Appearance.Font,
            constSize,
            TextFormatFlags.Default);

      Size textMax =
        TextRenderer.MeasureText(
            TextSkalingMax,
            this.Appearance.Font,
            constSize,
            TextFormatFlags.Default);

      // Fallback margin used when the default look and feel has no skin header painter: outside
      // touch mode it is halved to 10 pixels, in touch mode 10 * 2 = 20 pixels is used instead.
      const int skalingMarginReserve = 20;

      // Takes the horizontal content margin from the skin's header element, choosing the touch
      // margins when touch UI mode is on; without a skin header painter the constants above are
      // used.
      int margin = (WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as
                    DevExpress.Utils.Drawing.SkinHeaderObjectPainter != null)
                   ? (WindowsFormsSettings.TouchUIMode ==
                      DevExpress.LookAndFeel.TouchUIMode.True)
                     ? (
                         WindowsFormsSettings.DefaultLookAndFeel.Painter
                           .Header as
                         DevExpress.Utils.Drawing.SkinHeaderObjectPainter)
                       .Element.ActualInfo.TouchContentMargins.Width
                     : (
                         WindowsFormsSettings.DefaultLookAndFeel.Painter
                           .Header as
                         DevExpress.Utils.Drawing.SkinHeaderObjectPainter)
                       .Element.ActualInfo.ContentMargins.Width
                   : (WindowsFormsSettings.TouchUIMode ==
                      DevExpress.LookAndFeel.TouchUIMode.True)
                     ? 10 * 2
                     : skalingMarginReserve / 2;

      // Example: if the sample number renders 80 pixels wide, the unit text 60 pixels and the
      // margin is 10, the column width becomes 80 + 10 + 60 + 2 = 152 pixels.
      int width = textMin.Width + margin + textMax.Width +
                  2; // 2 pixels for border

      // Minimum and maximum width are set to the same value, which fixes the width of the
      // sensor-minimum label. A maximum height of 0 leaves the height unbounded, as in WinForms.
      this.outputLimitMin.MinimumSize = new Size(
          width,
          this.outputLimitMin.MinimumSize.Height);

      this.outputLimitMin.MaximumSize = new Size(width, 0);

      // The warning label gets the same fixed width and grows only vertically, so long error texts
      // wrap onto more lines instead of widening the right-hand column.
      this.strictlyMonotonic.MinimumSize = new Size(
          width,
          this.strictlyMonotonic.MinimumSize.Height);

      this.strictlyMonotonic.MaximumSize = new Size(width, 0);

      this.strictlyMonotonic.AutoSizeMode =
        DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;

      // layoutControlItem7 hosts the warning label; top-center alignment keeps wrapped text
      // anchored at the top of its item.
      this.layoutControlItem7.ControlAlignment = ContentAlignment.TopCenter;
    }

    private void MeasuredValueChangedHandler()
    {
      // Runs when MeasuredValueChanged is invoked. It re-enables the sample button only if Init
      // reported that data can be read, undoing DisableSampleMeasurement after a value has been
      // taken.
      this.multiPointSetValue.Enabled = this.dataAvailable;
    }


    /// <summary>
    /// Initialises the form.
    /// </summary>
    /// <param name="calc">The parent form.</param>
    /// <param name="measurementSource">The sample measurement source.</param>
    /// <param name="canReadData">Indicates whether data can be read.</param>
    public void Init(
      IPEForm calc,
      SampleMeasurement measurementSource,
      bool canReadData)
    {
      // canReadData is consulted every time MeasuredValueChanged runs, so it decides whether the
      // sample button can come back on.
      this.dataAvailable = canReadData;
      // The parent form becomes owner of the file dialogs and supplies their skin and name;
      // without it the dialogs are shown with no owner skin.
      this.parent = calc;
      // multiPointSetValue_Click copies this measurement's Value into the Sensor column; before
      // Init it is null.
      this.scalingSampleMeasurement = measurementSource;
    }

    /// <summary>
    /// Sets the sensor range and connected values (i.e. formatting of axis).
    /// </summary>
    /// <param name="min">Sensor minimum value to set.</param>
    /// <param name="max">Sensor maximum value to set.</param>
    /// <param name="unit">The seonsor unit as string.</param>
    public void SetSensorRange(double min, double max, string unit)
    {
      // Chained assignment: the stored limits read by validation and interpolation, and the
      // diagram's X range, are set in one step to the same numbers.
      this.sensorMin = this.multiPointDiagram.MinX = min;
      this.sensorMax = this.multiPointDiagram.MaxX = max;

      // Both range labels get value and unit. SensorRangeUnit, the header written by
      // SaveDataToFile and the unit check in LoadDataFromFile later read the sensor unit back from
      // outputLimitMin.
      this.outputLimitMin.SetValueWithUnit(new ValueWithUnit(min, unit));
      this.outputLimitMax.SetValueWithUnit(new ValueWithUnit(max, unit));
      this.multiPointDiagram.Unit = unit;
      // The diagram redraws before UpdateOutputMinMax copies MinX and MaxX back into the labels
      // and recomputes the physical range from the new limits.
      this.multiPointDiagram.DiagramDataChanged();
      this.UpdateOutputMinMax();
    }
    #endregion

    /// <summary>
    /// Adopts the rand user control and all it's controls to a
    /// skin changed event fired by the skin manager.
    /// </summary>
    /// <param name="currentSkin">The source skin</param>
    public virtual void AdaptToSkin(Skin currentSkin)
    {
      // The system control color is translated into the skin's palette and used for this control
      // and, after the children, for the plot background.
      Color backColor = currentSkin.TranslateColor(SystemColors.Control);
      this.BackColor = backColor;

      // Only direct children are visited; InitializeComponent adds just ipeLayout1 to this
      // control, and the plot inside its panel is handled explicitly afterward.
      foreach(Control control in this.Controls)
      {
        // The interface is looked up by its name string on the child's runtime type before the
        // cast.
        if(control.GetType().GetInterface("ISkinAdaption") != null)
          ( (ISkinAdaption)control ).AdaptToSkin(currentSkin);
      }
      this.linearisationDiagram.BackColor = backColor;
      // DrawAll repaints the plot so the new background takes effect at once.
      this.linearisationDiagram.DrawAll();
    }

    /// <summary>
    /// Initializes the tool tip controller
    /// </summary>
    /// <param name="controller">The tool tip controller.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void InitToolTipController(IPEToolTipController controller)
    {
      // Passes the controller to each direct child whose type implements an interface named
      // IToolTipController; deeper controls are not visited by this loop.
      foreach(Control control in this.Controls)
      {
        if(control.GetType().GetInterface("IToolTipController") != null)
          ((IToolTipController)control).InitToolTipController(controller);
      }
    }

    #region event handler

    /// <summary>
    /// Runs after any grid cell value is committed, whether in the Sensor or the Physical column.
    /// </summary>
    private void ipeGridView2_CellValueChanged(
      object sender,
      CellValueChangedEventArgs e)
    {
      // With range adaptation on, the X range is reset to the empty sentinels, MinX =
      // double.MaxValue and MaxX = double.MinValue, and the labels then receive those values.
      // Otherwise the diagram is told its data changed, so it redraws within the fixed sensor
      // range.
      if(this.AdaptSensorRangeToData)
      {
        this.multiPointDiagram.MinX = double.MaxValue;
        this.multiPointDiagram.MaxX = double.MinValue;
      }
      else
      {
        this.multiPointDiagram.DiagramDataChanged();
      }
      // Either way the labels, physical range and warning text are recomputed and SettingsChanged
      // is raised.
      this.UpdateOutputMinMax();
    }

    #region MultiPoint grid view handler function
    /// <summary>
    /// Checks text typed into any grid cell before the grid commits it; an invalid entry keeps the
    /// editor open with ErrorText shown.
    /// </summary>
    private void multiPointGridView_ValidatingEditor(
      object sender,
      DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
    {
      // val stays 0.0 when the editor value is null, so a null value passes the NaN and infinity
      // check, and e.Valid keeps whatever the grid had set.
      double val = 0.0;

      // Parsing uses the current culture, so a user whose decimal separator is a comma enters 1,5
      // for one and a half. This differs from the invariant culture used when reading and writing
      // CSV files.
      if(e.Value != null)
        e.Valid = double.TryParse(
                      e.Value.ToString(),
                      NumberStyles.Float,
                      CultureInfo.CurrentCulture,
                      out val);

      // TryParse with NumberStyles.Float can succeed on the culture's NaN and infinity symbols;
      // such values are rejected here as well.
      if(double.IsNaN(val) || double.IsInfinity(val))
        e.Valid = false;

      // ErrorText is cleared for valid input so an earlier message does not linger on the editor.
      e.ErrorText = e.Valid
                    ? string.Empty
                    : Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
    }

    /// <summary>
    /// Copies the current sample measurement into the Sensor column of the single selected row, or
    /// appends a new point when the new-item row is selected. It then focuses that point's Physical
    /// cell and opens its editor.
    /// </summary>
    private void multiPointSetValue_Click(object sender, EventArgs e)
    {
      // Any exception, for example from a measurement that is still null before Init, ends the
      // handler without a message.
      try
      {
        // With zero or several rows selected nothing happens; the value is applied only when
        // exactly one row is selected.
        int selectedRows = this.multiPointGridView.GetSelectedRows().Length;

        // set value only allowd on one row
        if(selectedRows == 1)
        {
          // get selected row
          int selectedRow = this.multiPointGridView.GetSelectedRows()[0];

          // Holds the list index of the point that received the value; it is used afterward to
          // find that point's row handle again.
          int targetDataSourceRowIndex;

          // if row handle invalid, its a new row, add entry to list
          if(selectedRow == DXConstants.NewItemRowHandle)
          {
            // A new point starts with physical value 0.0; the Physical editor opened below lets
            // the user replace it right away.
            this.multiPointDiagram.AddData(
                this.scalingSampleMeasurement.Value,
                0.0);

            // count changed, values added

            // set row index was old count before addeding entry.
            targetDataSourceRowIndex = this.multiPointDiagram.Count - 1;
          }
          else
          {
            // visible row index possible not equal to datasource index(sort or filtered columns)
            targetDataSourceRowIndex =
              this.multiPointGridView.GetDataSourceRowIndex(selectedRow);

            // BeginDataUpdate and EndDataUpdate bracket the direct write to the bound object so
            // the grid refreshes once. Only Sensor is overwritten; the row keeps its old Physical
            // value.
            this.multiPointGridView.BeginDataUpdate();
            ((LinearizationData)this.
              calibrationDataBindingSource[targetDataSourceRowIndex]).Sensor =
              this.scalingSampleMeasurement.Value;
            this.multiPointGridView.EndDataUpdate();
            // The direct write to the bound object does not go through the diagram, so the diagram
            // is told explicitly that its data changed.
            this.multiPointDiagram.DiagramDataChanged();
          }

          // if value set, try cosmetic operations.
          selectedRow = this.multiPointGridView.GetRowHandle(
                            targetDataSourceRowIndex);

          // The row is selected again by list index, because the row handle of that point can
          // differ from the handle selected before the edit.
          this.multiPointGridView.ClearSelection();
          this.multiPointGridView.SelectRow(selectedRow);
          this.multiPointGridView.FocusedRowHandle = selectedRow;

          // Scrolls only when the row is not already fully visible.
          if(this.multiPointGridView.IsRowVisible(selectedRow) !=
             DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible)
            this.multiPointGridView.MakeRowVisible(selectedRow, true);

          // set focus and begin edit
          this.multiPointGridView.FocusedColumn = this.gridColumn1;
          // gridColumn1 is bound to the Physical field in InitializeComponent, so the editor opens
          // on the physical value belonging to the new sensor value.
          this.multiPointGridView.SelectCell(selectedRow, this.gridColumn1);
          this.multiPointGridView.ShowEditorByMouse();

          // Ranges and warning are recomputed first, then the sample button is disabled until
          // MeasuredValueChanged enables it again.
          this.UpdateOutputMinMax();
          this.DisableSampleMeasurement();
        }
      }
      catch
      {
        return;
      }
    }

    /// <summary>
    /// Handles both the grid's DeleteSelection event and the context-menu item added in
    /// multiPointGridView_PopupMenuShowing.
    /// </summary>
    private void multiPointGridView_DeleteSelection(
      object sender,
      EventArgs e)
    {
      int selectedRows = this.multiPointGridView.GetSelectedRows().Length;
      if(selectedRows > 0)
      {
        // The selection is processed from its last entry back to its first, and GetSelectedRows is
        // called again on every pass.
        for(int i = selectedRows - 1;
            i >= 0;
            i--) // delete rows from ending to beginning
        {
          // get selected row
          int selectedRow = this.multiPointGridView.GetSelectedRows()[i];

          // verify valid rows
          if(
            selectedRow == DXConstants.InvalidRowHandle ||
            selectedRow == DXConstants.NewItemRowHandle ||
            selectedRow == DXConstants.AutoFilterRowHandle ||
            selectedRow < 0)
            continue;

          // Row handles are mapped to list indexes first, because the visible row order and the
          // list order can differ.
          int targetDataSourceRowIndex =
            this.multiPointGridView.GetDataSourceRowIndex(selectedRow);
          // The point is removed through the diagram, which shares its binding source with the
          // grid, so the row disappears from the grid as well.
          this.multiPointDiagram.DeleteEntry(targetDataSourceRowIndex);
        }
        // Ranges are recomputed once after all deletions, and only if anything was selected.
        this.UpdateOutputMinMax();
      }
    }

    /// <summary>
    /// Adds a delete entry only for a right-click on the row indicator of a real data row. Clicks
    /// on cells, on the new-item row, on the filter row or outside rows get no extra entry.
    /// </summary>
    private void multiPointGridView_PopupMenuShowing(
      object sender,
      DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
    {
      // context menu for row headers
      if(e.HitInfo.InRow &&
         e.HitInfo.InRowCell == false &&
         e.HitInfo.RowHandle != DXConstants.InvalidRowHandle &&
         e.HitInfo.RowHandle != DXConstants.NewItemRowHandle &&
         e.HitInfo.RowHandle != DXConstants.AutoFilterRowHandle &&
         e.HitInfo.RowHandle >= 0)
      {
        // A new menu item is built on each showing and wired to the same handler used for the
        // grid's DeleteSelection event, so both routes delete the current selection.
        DXMenuItem deleteItem = new DXMenuItem();
        deleteItem.Caption = Resources.CONTEXT_MENU_ENTRY_DELETE_ROW;
        deleteItem.Image = Resources.Delete16;
        deleteItem.Click += multiPointGridView_DeleteSelection;
        e.Menu.Items.Add(deleteItem);
      }
    }
    #endregion

    private void multiPointLoadData_Click(object sender, EventArgs e)
    {
      // Exceptions from the dialog, the file or event subscribers end the handler without a
      // message.
      try
      {
        // The last loaded or saved name is offered as the suggested file name.
        string fileName = this.SelectFileToLoad(this.CharacteristicsName);
        if(!string.IsNullOrWhiteSpace(fileName))
        {
          int fileError;
          string message = this.LoadDataFromFile(fileName, out fileError);

          // Only FileErrorLoadFailed counts as not loaded. A file without a unit line, or with a
          // different sensor unit, still updates the name and raises DataLoaded.
          if(fileError != FileErrorLoadFailed)
          {
            // The setter keeps only the file name without folder and extension; for example, a
            // path ending in pump.csv is stored as pump.
            this.CharacteristicsName = fileName;

            if(this.DataLoaded != null)
              this.DataLoaded(this, new EventArgs());
          }

          // A message is shown as a warning whenever LoadDataFromFile returned text, including
          // after a successful load with a unit mismatch.
          if(!string.IsNullOrWhiteSpace(message))
          {
            string caption =
              Resources.MULTIPOINT_SCALING_CAPTION_LOAD_CHARACTERISTIC;
            IPEMessageBox.Show(
                message,
                caption,
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
          }
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Asks for a target path, writes the table there, and reports errors with an error icon.
    /// </summary>
    private void multipPointSaveData_Click(object sender, EventArgs e)
    {
      try
      {
        string fileName = this.SelectFileToToSave(this.CharacteristicsName);
        if(!string.IsNullOrWhiteSpace(fileName))
        {
          int fileError;
          string message = this.SaveDataToFile(fileName, out fileError);

          // Unlike loading, only full success renames and raises DataSaved; every other code
          // leaves CharacteristicsName and subscribers untouched.
          if(fileError == FileErrorOK)
          {
            this.CharacteristicsName = fileName;

            if(this.DataSaved != null)
              this.DataSaved(this, new EventArgs());
          }

          if(!string.IsNullOrWhiteSpace(message))
          {
            string caption =
              Resources.MULTIPOINT_SCALING_CAPTION_SAVE_CHARACTERISTIC;
            IPEMessageBox.Show(
                message,
                caption,
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
          }
        }
      }
      catch
      {
      }
    }

    #endregion

    #region ILinearisationDlg Members
    /// <summary>
    /// Reads the sensor-minimum label as a number in that label's own unit, by wrapping its value
    /// in a ValueWithUnit and asking for it back in the same unit.
    /// </summary>
    protected double SensorRangeMinValue
    {
      get
      {
        ValueWithUnit i_vwuValue = new ValueWithUnit(
            1.0,
            this.outputLimitMin.Unit);

        i_vwuValue.Value = this.outputLimitMin.Value;

        return i_vwuValue.ValueAs(this.outputLimitMin.Unit);
      }
      // Private setter used by UpdateOutputMinMax; it writes a new number into the label and
      // leaves the label's unit as it is.
      private set
      {
        ValueWithUnit i_vwuValue = new ValueWithUnit(
            value,
            this.outputLimitMin.Unit);

        this.outputLimitMin.Value = i_vwuValue.Value;
      }
    }

    /// <summary>
    /// Counterpart of SensorRangeMinValue for the sensor-maximum label, read by
    /// IsSensorRangeMaxExceeded and written by UpdateOutputMinMax.
    /// </summary>
    protected double SensorRangeMaxValue
    {
      get
      {
        ValueWithUnit i_vwuValue = new ValueWithUnit(
            1.0,
            this.outputLimitMax.Unit);

        i_vwuValue.Value = this.outputLimitMax.Value;

        return i_vwuValue.ValueAs(this.outputLimitMax.Unit);
      }
      private set
      {
        ValueWithUnit i_vwuValue = new ValueWithUnit(
            value,
            this.outputLimitMax.Unit);

        this.outputLimitMax.Value = i_vwuValue.Value;
      }
    }

    /// <summary>
    /// The sensor unit is read from the minimum label only; SetSensorRange gives both labels the
    /// same unit.
    /// </summary>
    protected string SensorRangeUnit
    {
      get { return this.outputLimitMin.Unit; }
    }
    #endregion

    #region private funcs
    /// <summary>
    /// Central refresh after any change of data, unit or range. It copies the diagram's X range
    /// into the sensor labels, derives the physical range, chooses at most one warning text and
    /// raises SettingsChanged.
    /// </summary>
    private void UpdateOutputMinMax()
    {
      // sensor min max
      this.SensorRangeMinValue = this.multiPointDiagram.MinX;
      // These come from the diagram's X range and can differ from the stored sensorMin and
      // sensorMax, which are used for interpolation below.
      this.SensorRangeMaxValue = this.multiPointDiagram.MaxX;

      // physical min max
      if(this.multiPointDiagram.MinY != double.MaxValue &&
         this.multiPointDiagram.MaxY != double.MinValue)
      {
        // The physical range starts as the curve evaluated by InterpolatedValue at the stored
        // sensor limits. For a straight line through (0, 0) and (10, 100) with sensor range 0..10,
        // that gives 0..100.
        double physicalRangeMin_ = this.multiPointDiagram.InterpolatedValue(
            this.sensorMin);
        double physicalRangeMax_ = this.multiPointDiagram.InterpolatedValue(
            this.sensorMax);

        // A curve that is not strictly monotonic can peak or dip between the limits, so every
        // point strictly inside the sensor range can widen the range. For points (0, 0), (5, 120)
        // and (10, 100) over 0..10, the result is 0..120 instead of 0..100.
        if(!this.multiPointDiagram.StrictlyMonotonic)
        {
          // Length / 2 is the row count because the array has two columns; each access to
          // LinearizationValues builds a new array from the binding source.
          for(int i = 0; i < this.LinearizationValues.Length / 2; i++)
          {
            if(this.LinearizationValues[i, 0] > this.sensorMin &&
               this.LinearizationValues[i, 0] < this.sensorMax)
            {
              if(this.LinearizationValues[i, 1] < physicalRangeMin_)
                physicalRangeMin_ = this.LinearizationValues[i, 1];

              if(this.LinearizationValues[i, 1] > physicalRangeMax_)
                physicalRangeMax_ = this.LinearizationValues[i, 1];
            }
          }
        }


        // The physical labels keep their current unit; only the number is replaced.
        ValueWithUnit vwuFinalValue = new ValueWithUnit(
            physicalRangeMin_,
            this.physicalRangeMin.Unit);

        this.physicalRangeMin.Value = vwuFinalValue.Value;


        vwuFinalValue = new ValueWithUnit(
            physicalRangeMax_,
            this.physicalRangeMax.Unit);

        this.physicalRangeMax.Value = vwuFinalValue.Value;
      }
      else
      {
        // Reached when MinY is double.MaxValue or MaxY is double.MinValue, the same empty
        // sentinels that ipeGridView2_CellValueChanged uses for the X range. Both labels then show
        // NaN.
        this.physicalRangeMin.Value = double.NaN;
        this.physicalRangeMax.Value = double.NaN;
      }

      // decision on error indicator
      uint linearizationValuesCountMax = 0;
      // A configured limit of 0 or 1 disables the count check. Otherwise the element limit is
      // twice the point limit, because each row adds two array elements; a limit of 10 points
      // gives 20 elements.
      if(this.LinearizationValuesCountMax >= 2)
      {
        linearizationValuesCountMax = 2 * this.LinearizationValuesCountMax;
      }

      // Warnings are checked in priority order and only the first match is shown: fewer than two
      // points (Length below 4), a duplicate sensor value, a curve that is not strictly monotonic,
      // a zero physical span, too many points.
      if(this.LinearizationValues.Length < 4)
      {
        // show info message out of visible diagram area
        this.strictlyMonotonic.Text =
          Resources.ERROR_MULTIPOINT_LINEARIZATION_NOT_ENOUGH_VALUES;
        // Showing layoutControlItem7's content makes the warning label visible; the final else
        // hides it again once no rule applies.
        this.layoutControlItem7.ContentVisible = true;
      }
      else if(this.multiPointDiagram.DuplicateSensorValue)
      {
        this.strictlyMonotonic.Text =
          Resources.ERROR_MULTIPOINT_LINEARIZATION_DUPLICATE_SENSOR_VALUE;
        this.layoutControlItem7.ContentVisible = true;
      }
      else if(!this.multiPointDiagram.StrictlyMonotonic)
      {
        // The flag chooses between the two resource texts for this case.
        if(this.ErrorMessageHintForOutputChannel == true)
          this.strictlyMonotonic.Text =
            Resources.ERROR_MULTIPOINT_LINEARIZATION_NOT_MONOTONIC;
        else
          this.strictlyMonotonic.Text =
            Resources.
              ERROR_MULTIPOINT_LINEARIZATION_NOT_MONOTONIC_SIMPLE_MESSAGE;

        this.layoutControlItem7.ContentVisible = true;
      }
      else if(this.physicalRangeMin.Value == this.physicalRangeMax.Value)
      {
        // Equal physical limits, for example a flat curve over the sensor range, leave no output
        // span. NaN never compares equal, so the no-data case with NaN labels does not reach this
        // branch.
        this.layoutControlItem7.ContentVisible = true;
        if(this.ErrorMessageHintForOutputChannel == true)
          this.strictlyMonotonic.Text =
             Resources.
            ERROR_MULTIPOINT_LINEARIZATION_NOT_VALID_IN_SENSOR_RANGE;
        else
          this.strictlyMonotonic.Text =
             Resources.
            ERROR_MULTIPOINT_LINEARIZATION_NOT_VALID_IN_SENSOR_RANGE_SIMPLE_MESSAGE;
      }
      else if(this.LinearizationValuesCountMax > 1 &&
              this.LinearizationValues.Length > linearizationValuesCountMax)
      {
        // The message is formatted with the configured point limit, not with the doubled element
        // limit.
        string message = string.Format(
            Resources.
              ERROR_MULTIPOINT_LINEARIZATION_MAXIMUM_NUMBER_OF_SAMPLEPOINTS_EXCCEEDED,
            this.LinearizationValuesCountMax);

        this.strictlyMonotonic.Text = message;
        this.layoutControlItem7.ContentVisible = true;
      }
      else
      {
        this.layoutControlItem7.ContentVisible = false;
      }

      // Raised at the end of every refresh, whether or not any value actually changed.
      if(this.SettingsChanged != null)
        this.SettingsChanged(this, new EventArgs());
    }

    /// <summary>
    /// Relative comparison: the difference divided by |limit| must not exceed 1e-7. With limit 10,
    /// the value 10.0000005 gives 5e-8 and matches, while 10.00001 gives 1e-6 and fails. With limit
    /// 0 the divisor 1e-15 makes it an absolute check of about 1e-22.
    /// </summary>
    private static bool ValuesNearlyMatch(double val, double limit)
    {
      double deviation = Math.Abs(val - limit) /
                         ((limit != 0.0) ? Math.Abs(limit) : 1e-15); // #52103 
      return (deviation <= 0.0000001);
    }

    /// <summary>
    /// True unless the minimum label nearly equals the stored sensorMin and does not lie above
    /// sensorMax, so any edit that moves the label away from the value set by SetSensorRange counts
    /// as exceeded.
    /// </summary>
    private bool IsSensorRangeMinExceeded
    {
      get
      {
        double limMin = this.SensorRangeMinValue;
        if(ValuesNearlyMatch(limMin, this.sensorMin) == true &&
           limMin <= this.sensorMax)
          return false;

        return true;
      }
    }

    /// <summary>
    /// Mirror of IsSensorRangeMinExceeded: the maximum label must nearly equal sensorMax and must
    /// not lie below sensorMin.
    /// </summary>
    private bool IsSensorRangeMaxExceeded
    {
      get
      {
        double limMax = this.SensorRangeMaxValue;
        if(ValuesNearlyMatch(limMax, this.sensorMax) == true &&
           limMax >= this.sensorMin)
          return false;

        return true;
      }
    }

    /// <summary>
    /// Validating handler of the sensor-minimum label, wired in InitializeComponent; setting Cancel
    /// keeps the focus on the label until the error is resolved.
    /// </summary>
    private void outputLimitMin_Validating(
      object sender,
      System.ComponentModel.CancelEventArgs e)
    {
      if(this.IsSensorRangeMinExceeded == true)
      {
        // With range adaptation the label may legitimately differ from the stored range, so no
        // error is raised and validation passes.
        if(this.AdaptSensorRangeToData)
          return;

        this.outputLimitMin.ErrorText =
          Resources.WARNING_TEXT_VALUE_IN_LIST_EXCEEDS_SENSOR_RANGE;

        e.Cancel = true;
      }
      else if(this.calibrationDataBindingSource.Count > 1)
      {
        // Finds the smallest sensor value in the table. If it does not nearly equal sensorMin, the
        // curve does not start at the range minimum and validation fails. With range 0..10, points
        // at 1 and 10 fail, while points at 0 and 10 pass. Tables with fewer than two rows skip
        // this check.
        double minValue = ((LinearizationData)this.calibrationDataBindingSource
                           [0]).Sensor;
        for(int i = 1; i < this.calibrationDataBindingSource.Count; i++)
        {
          double val = ((LinearizationData)this.calibrationDataBindingSource[
                          i]).Sensor;
          if(minValue > val)
            minValue = val;
        }

        if(ValuesNearlyMatch(minValue, this.sensorMin) != true)
        {
          this.outputLimitMin.ErrorText =
            Resources.
              WARNING_TEXT_LINEARIZATION_CURVE_DOES_NOT_COVER_SENSOR_RANGE;
          e.Cancel = true;
        }
      }
    }

    /// <summary>
    /// Mirror of outputLimitMin_Validating for the upper end: the largest sensor value in the table
    /// must nearly equal sensorMax.
    /// </summary>
    private void outputLimitMax_Validating(
      object sender,
      System.ComponentModel.CancelEventArgs e)
    {
      if(this.IsSensorRangeMaxExceeded == true)
      {
        if(this.AdaptSensorRangeToData)
          return;

        this.outputLimitMax.ErrorText =
          Resources.WARNING_TEXT_VALUE_IN_LIST_EXCEEDS_SENSOR_RANGE;

        e.Cancel = true;
      }
      else if(this.calibrationDataBindingSource.Count > 1)
      {
        double maxValue = ((LinearizationData)this.calibrationDataBindingSource
                           [0]).Sensor;
        for(int i = 1; i < this.calibrationDataBindingSource.Count; i++)
        {
          double val = ((LinearizationData)this.calibrationDataBindingSource[
                          i]).Sensor;
          if(maxValue < val)
            maxValue = val;
        }

        if(ValuesNearlyMatch(maxValue, this.sensorMax) != true)
        {
          this.outputLimitMax.ErrorText =
            Resources.
              WARNING_TEXT_LINEARIZATION_CURVE_DOES_NOT_COVER_SENSOR_RANGE;
          e.Cancel = true;
        }
      }
    }
    #endregion

    #region ILinearisationDlg Members

    /// <summary>
    /// Applies the same rules as the first, second and fourth warnings in UpdateOutputMinMax;
    /// monotonicity and the point limit are not checked here. It reads the physical labels, so it
    /// reflects the last UpdateOutputMinMax run.
    /// </summary>
    internal bool IsTableValid
    {
      get
      {
        if(this.LinearizationValues.Length < 4)
          return false;
        if(this.multiPointDiagram.DuplicateSensorValue)
          return false;
        if(this.physicalRangeMin.Value == this.physicalRangeMax.Value)
          return false;

        return true;
      }
    }

    /// <summary>
    /// Exposes the table as an N×2 array in list order, column 0 for sensor and column 1 for
    /// physical values, and is hidden from the property grid.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public double[,] LinearizationValues
    {
      get
      {
        // A new array is built on every read, so writes into the returned array do not change the
        // table.
        double[,] arrayReturn = new double[this.calibrationDataBindingSource.Count, 2];

        for(int i = 0; i < (arrayReturn.Length / 2); i++)
        {
          arrayReturn[i, 0] = ((LinearizationData)this.calibrationDataBindingSource[i]).Sensor;
          arrayReturn[i, 1] = ((LinearizationData)this.calibrationDataBindingSource[i]).Physical;
        }
        return arrayReturn;
      }


      set
      {
        // The setter replaces the whole table; null leaves it empty, which ClearData uses to empty
        // the table and trigger a refresh.
        this.calibrationDataBindingSource.Clear();

        if (value != null)
        {
          // Rows are counted as value.Length / 2; for example { {0, 0}, {10, 100} } has Length 4
          // and yields two points.
          for (int i = 0; i < (value.Length / 2); i++)
          {
            LinearizationData calibrationData = new LinearizationData(
              value[i, 0],
              value[i, 1]);

            this.calibrationDataBindingSource.Add(calibrationData);
          }
        }

        // The diagram is notified once after all rows are added, then labels and warnings are
        // refreshed and SettingsChanged is raised.
        this.multiPointDiagram.DiagramDataChanged();
        this.UpdateOutputMinMax();
      }
    }
    #endregion

    #region Designer proxy members

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new IContainer Container
    {
      // Hides the inherited member from the designer and editor member lists and simply returns
      // the base value. The same pattern of attributes plus base pass-through repeats for the
      // properties that follow.
      get { return base.Container; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override ISite Site
    {
      // Declared with override rather than new, so calls made through a base-class reference also
      // run this accessor, which only passes through.
      get { return base.Site; }
      set { base.Site = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public string AccessibleDefaultActionDescription
    {
      get { return base.AccessibleDefaultActionDescription; }
      set { base.AccessibleDefaultActionDescription = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public string AccessibleDescription
    {
      get { return base.AccessibleDescription; }
      set { base.AccessibleDescription = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public string AccessibleName
    {
      get { return base.AccessibleName; }
      set { base.AccessibleName = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public AccessibleRole AccessibleRole
    {
      get { return base.AccessibleRole; }
      set { base.AccessibleRole = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override bool AllowDrop
    {
      get { return base.AllowDrop; }
      set { base.AllowDrop = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Point AutoScrollOffset
    {
      get { return base.AutoScrollOffset; }
      set { base.AutoScrollOffset = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Color BackColor
    {
      // AdaptToSkin writes the skin-translated color through this property, which passes straight
      // to the base control.
      get { return base.BackColor; }
      set { base.BackColor = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Image BackgroundImage
    {
      get { return base.BackgroundImage; }
      set { base.BackgroundImage = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override ImageLayout BackgroundImageLayout
    {
      get { return base.BackgroundImageLayout; }
      set { base.BackgroundImageLayout = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override BindingContext BindingContext
    {
      get { return base.BindingContext; }
      set { base.BindingContext = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool CanFocus
    {
      // Get-only proxies such as this one keep the base behavior; hiding with new only changes
      // which member a reference typed as this class sees at compile time.
      get { return base.CanFocus; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool CanSelect
    {
      get { return base.CanSelect; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool Capture
    {
      get { return base.Capture; }
      set { base.Capture = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool CausesValidation
    {
      get { return base.CausesValidation; }
      set { base.CausesValidation = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Rectangle ClientRectangle
    {
      get { return base.ClientRectangle; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Size ClientSize
    {
      get { return base.ClientSize; }
      set { base.ClientSize = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new string CompanyName
    {
      get { return base.CompanyName; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool ContainsFocus
    {
      get { return base.ContainsFocus; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override ContextMenu ContextMenu
    {
      get { return base.ContextMenu; }
      set { base.ContextMenu = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override ContextMenuStrip ContextMenuStrip
    {
      get { return base.ContextMenuStrip; }
      set { base.ContextMenuStrip = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Control.ControlCollection Controls
    {
      // AdaptToSkin and InitToolTipController iterate this collection; it holds only the direct
      // children, which InitializeComponent limits to ipeLayout1.
      get { return base.Controls; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool Created
    {
      get { return base.Created; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Cursor Cursor
    {
      get { return base.Cursor; }
      set { base.Cursor = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new ControlBindingsCollection DataBindings
    {
      get { return base.DataBindings; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Rectangle DisplayRectangle
    {
      get { return base.DisplayRectangle; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool Disposing
    {
      get { return base.Disposing; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Font Font
    {
      // The constructor derives the warning label's bold font from this value.
      get { return base.Font; }
      set { base.Font = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override Color ForeColor
    {
      get { return base.ForeColor; }
      set { base.ForeColor = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public IntPtr Handle
    {
      // As in the base Control, reading the handle creates the window handle if it does not exist
      // yet.
      get { return base.Handle; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool HasChildren
    {
      get { return base.HasChildren; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new ImeMode ImeMode
    {
      get { return base.ImeMode; }
      set { base.ImeMode = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool IsAccessible
    {
      get { return base.IsAccessible; }
      set { base.IsAccessible = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool IsDisposed
    {
      get { return base.IsDisposed; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool IsHandleCreated
    {
      get { return base.IsHandleCreated; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool IsMirrored
    {
      get { return base.IsMirrored; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
    {
      get { return base.LayoutEngine; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new string Name
    {
      // InitializeComponent assigns the control's name through this accessor, which passes through
      // to the base.
      get { return base.Name; }
      set { base.Name = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Padding Padding
    {
      get { return base.Padding; }
      set { base.Padding = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Size PreferredSize
    {
      get { return base.PreferredSize; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new string ProductName
    {
      get { return base.ProductName; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new string ProductVersion
    {
      get { return base.ProductVersion; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool RecreatingHandle
    {
      get { return base.RecreatingHandle; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Region Region
    {
      get { return base.Region; }
      set { base.Region = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override RightToLeft RightToLeft
    {
      get { return base.RightToLeft; }
      set { base.RightToLeft = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new object Tag
    {
      get { return base.Tag; }
      set { base.Tag = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new Control TopLevelControl
    {
      get { return base.TopLevelControl; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new bool UseWaitCursor
    {
      get { return base.UseWaitCursor; }
      set { base.UseWaitCursor = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    public new bool Visible
    {
      // Unlike the neighboring proxies, Visible carries no hiding attributes, so it stays listed
      // in the designer and in editor member lists.
      get { return base.Visible; }
      set { base.Visible = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override bool AutoSize
    {
      get { return base.AutoSize; }
      set { base.AutoSize = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new AutoSizeMode AutoSizeMode
    {
      get { return base.AutoSizeMode; }
      set { base.AutoSizeMode = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override AutoValidate AutoValidate
    {
      // Controls when the Validating handlers of child controls, such as
      // outputLimitMin_Validating, run on focus changes; the value passes through to the base.
      get { return base.AutoValidate; }
      set { base.AutoValidate = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new BorderStyle BorderStyle
    {
      get { return base.BorderStyle; }
      set { base.BorderStyle = value; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new AppearanceObject Appearance
    {
      // OnLoad measures its sample texts with the font of this Appearance.
      get { return base.Appearance; }
    }

    /// <summary>
    ///  Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel
      LookAndFeel
    {
      // The constructor passes this look-and-feel object to ScalingLinearizationDiagram.
      get { return base.LookAndFeel; }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler BackColorChanged
    {
      // Hide the event.
      add
      {
        // Every hidden event in this region throws on both subscribe and unsubscribe, so attaching
        // a handler through a reference typed as this class fails at run time. A reference typed
        // as a base class still reaches the base event, because new only hides it.
        throw new Exception(
          "The MultiPointLinearisation does not support the BackColorChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BackColorChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler BackgroundImageChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BackgroundImageChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BackgroundImageChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler BackgroundImageLayoutChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BackgroundImageLayoutChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BackgroundImageLayoutChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler BindingContextChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BindingContextChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the BindingContextChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler CausesValidationChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the CausesValidationChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the CausesValidationChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event UICuesEventHandler ChangeUICues
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ChangeUICues Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ChangeUICues Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Click
    {
      // Hide the event.
      add
      {
        // Only this control's own Click is blocked; the Click events of the buttons inside it,
        // wired in InitializeComponent, are separate events and keep working.
        throw new Exception(
          "The MultiPointLinearisation does not support the Click Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Click Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ClientSizeChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ClientSizeChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ClientSizeChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ContextMenuChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ContextMenuChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ContextMenuChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ContextMenuStripChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ContextMenuStripChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ContextMenuStripChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event ControlEventHandler ControlAdded
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ControlAdded Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ControlAdded Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event ControlEventHandler ControlRemoved
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ControlRemoved Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ControlRemoved Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler CursorChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the CursorChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the CursorChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler DockChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DockChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DockChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler DoubleClick
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DoubleClick Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DoubleClick Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event DragEventHandler DragDrop
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragDrop Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragDrop Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event DragEventHandler DragEnter
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragEnter Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragEnter Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler DragLeave
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragLeave Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragLeave Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event DragEventHandler DragOver
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragOver Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the DragOver Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler EnabledChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the EnabledChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the EnabledChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Enter
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Enter Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Enter Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler FontChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the FontChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the FontChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ForeColorChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ForeColorChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ForeColorChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event GiveFeedbackEventHandler GiveFeedback
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the GiveFeedback Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the GiveFeedback Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler GotFocus
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the GotFocus Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the GotFocus Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler HandleCreated
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HandleCreated Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HandleCreated Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler HandleDestroyed
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HandleDestroyed Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HandleDestroyed Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event HelpEventHandler HelpRequested
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HelpRequested Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the HelpRequested Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ImeModeChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ImeModeChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ImeModeChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event InvalidateEventHandler Invalidated
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Invalidated Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Invalidated Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event KeyEventHandler KeyDown
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyDown Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyDown Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event KeyPressEventHandler KeyPress
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyPress Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyPress Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event KeyEventHandler KeyUp
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyUp Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the KeyUp Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event LayoutEventHandler Layout
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Layout Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Layout Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Leave
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Leave Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Leave Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler LocationChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the LocationChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the LocationChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler LostFocus
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the LostFocus Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the LostFocus Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler MarginChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MarginChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MarginChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler MouseCaptureChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseCaptureChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseCaptureChanged Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseClick
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseClick Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseClick Event.");
      }
    }

    /// <summary>
    /// Proxy member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseDoubleClick
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseDoubleClick Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseDoubleClick Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseDown
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseDown Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseDown Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler MouseEnter
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseEnter Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseEnter Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler MouseHover
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseHover Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseHover Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler MouseLeave
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseLeave Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseLeave Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseMove
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseMove Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseMove Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseUp
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseUp Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseUp Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event MouseEventHandler MouseWheel
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseWheel Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the MouseWheel Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Move
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Move Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Move Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler PaddingChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the PaddingChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the PaddingChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event PaintEventHandler Paint
    {
      // Hide the event.
      add
      {
        // Subscribing to Paint throws as well; a derived class can still override OnPaint, which
        // does not go through this event.
        throw new Exception(
          "The MultiPointLinearisation does not support the Paint Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Paint Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler ParentChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ParentChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the ParentChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event PreviewKeyDownEventHandler PreviewKeyDown
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the PreviewKeyDown Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the PreviewKeyDown Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the QueryAccessibilityHelp Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the QueryAccessibilityHelp Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event QueryContinueDragEventHandler QueryContinueDrag
    {
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the QueryContinueDrag Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the QueryContinueDrag Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler RegionChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the RegionChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the RegionChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Resize
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Resize Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Resize Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler RightToLeftChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the RightToLeftChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the RightToLeftChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler StyleChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the StyleChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the StyleChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler SystemColorsChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the SystemColorsChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the SystemColorsChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler TabIndexChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TabIndexChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TabIndexChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler TabStopChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TabStopChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TabStopChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler TextChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TextChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the TextChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Validated
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Validated Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Validated Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event CancelEventHandler Validating
    {
      // Hide the event.
      add
      {
        // Blocking this event does not affect the Validating handlers of outputLimitMin and
        // outputLimitMax, because those events belong to the child labels.
        throw new Exception(
          "The MultiPointLinearisation does not support the Validating Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Validating Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler VisibleChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the VisibleChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the VisibleChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event ScrollEventHandler Scroll
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Scroll Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Scroll Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler AutoSizeChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the AutoSizeChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the AutoSizeChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler AutoValidateChanged
    {
      // Hide the event.
      add
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the AutoValidateChanged Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the AutoValidateChanged Event.");
      }
    }

    /// <summary>
    /// Proxy Member
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    [ExcludeFromCodeCoverage]
    public new event EventHandler Load
    {
      // Hide the event.
      add
      {
        // The OnLoad override above does not go through this event, so the width setup still runs
        // when the control loads.
        throw new Exception(
          "The MultiPointLinearisation does not support the Load Event.");
      }
      remove
      {
        throw new Exception(
          "The MultiPointLinearisation does not support the Load Event.");
      }
    }

    #endregion

    #region checkCall Generated Code
    public void DisableSampleMeasurement()
    {
      // Disables the sample button; MeasuredValueChangedHandler can enable it again when a new
      // measurement is signalled.
      this.multiPointSetValue.Enabled = false;
    }

    /// <summary>
    /// Converts every stored physical value from the current unit of physicalRangeMin into unit and
    /// leaves the labels' units unchanged. Call it before assigning PhysicalUnit, since it reads
    /// the old unit from that label.
    /// </summary>
    public void ChangePhysicalUnit(string unit)
    {
      // An empty table needs no conversion and is left untouched, so no refresh or SettingsChanged
      // happens in that case.
      if (this.calibrationDataBindingSource == null ||
          this.calibrationDataBindingSource.Count < 1)
        return;

      int count = this.calibrationDataBindingSource.Count;
      // One grid refresh covers the whole conversion loop instead of one per row.
      this.multiPointGridView.BeginDataUpdate();
      string unitToConvert = this.physicalRangeMin.Unit;
      for (int i = 0; i < count; i++)
      {
        LinearizationData data =
          (LinearizationData)this.calibrationDataBindingSource[i];
        // Each Physical value is re-expressed through ValueWithUnit in the target unit; Sensor
        // values are not touched.
        data.Physical = new ValueWithUnit(data.Physical, unitToConvert).
          ValueAs(unit);
      }
      this.multiPointGridView.EndDataUpdate();
      this.multiPointDiagram.DiagramDataChanged();
      this.UpdateOutputMinMax();
    }

    /// <summary>
    /// Returns the number shown by the physical-minimum label in that label's unit; the first
    /// ValueWithUnit only supplies the unit type for the second.
    /// </summary>
    internal double PhysicalMinValue
    {
      get
      {
        ValueWithUnit result = new ValueWithUnit(1.0, this.physicalRangeMin.Unit);

        result = new ValueWithUnit(
            this.physicalRangeMin.Value,
            result.UnitType);

        return result.ValueAs(this.physicalRangeMin.Unit);
      }
    }

    /// <summary>
    /// Counterpart of PhysicalMinValue for the physical-maximum label.
    /// </summary>
    internal double PhysicalMaxValue
    {
      get
      {
        ValueWithUnit result = new ValueWithUnit(1.0, this.physicalRangeMax.Unit);

        result = new ValueWithUnit(
            this.physicalRangeMax.Value,
            result.UnitType);

        return result.ValueAs(this.physicalRangeMax.Unit);
      }
    }

    public string CharacteristicsName
    {
      get { return this.characteristicsName; }
      set
      {
        try
        {
          // Only the bare name is kept: a path ending in pump.csv stores pump, and the file
          // dialogs add the .csv extension again.
          this.characteristicsName = Path.GetFileNameWithoutExtension(value);
        }
        catch(ArgumentException)
        {
          // A path containing characters that Path rejects with ArgumentException is replaced by a
          // fixed placeholder name.
          this.characteristicsName = "invalid name";
        }
      }
    }

    [Browsable(false)]
    public string PhysicalUnit
    {
      get { return this.physicalRangeMin.Unit; }
      set
      {
        // One unit is assigned to both physical labels and the diagram in a single chained
        // assignment, then everything is refreshed; stored values are not converted here, which is
        // what ChangePhysicalUnit does.
        this.physicalRangeMin.Unit =
          this.physicalRangeMax.Unit = this.multiPointDiagram.PhysUnit = value;
        this.UpdateOutputMinMax();
      }
    }

    /// <summary>
    /// Shows or hides the layout item of the sample button and enables the button to match, so
    /// hiding also disables it.
    /// </summary>
    public virtual void DisplaySampleMeasurementButton(bool visibility)
    {
      if (visibility)
      {
        this.layoutControlItem10.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
      }
      else
      {
        this.layoutControlItem10.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }

      this.multiPointSetValue.Enabled = visibility;
    }

    /// <summary>
    /// layoutControlItemSaveData is the layout item that InitializeComponent gives to the load
    /// button, so this method toggles the load button.
    /// </summary>
    public virtual void DisplayLoadDataButton(bool visibility)
    {
      if (visibility)
      {
        this.layoutControlItemSaveData.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
      }
      else
      {
        this.layoutControlItemSaveData.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }

      this.multiPointLoadData.Enabled = visibility;
    }

    /// <summary>
    /// layoutControlItemLoadData is the layout item that InitializeComponent gives to the save
    /// button, so this method toggles the save button.
    /// </summary>
    public virtual void DisplaySaveDataButton(bool visibility)
    {
      if (visibility)
      {
        this.layoutControlItemLoadData.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
      }
      else
      {
        this.layoutControlItemLoadData.Visibility =
          DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }

      this.multipPointSaveData.Enabled = visibility;
    }

    public virtual void EnableSensorRangeAdaptation(bool enable)
    {
      // Only stores the flag; it takes effect at the next load, grid edit or range validation.
      this.AdaptSensorRangeToData = enable;
    }

    public virtual void ClearData()
    {
      // The diagram is cleared first, then assigning null to LinearizationValues empties the
      // binding source, notifies the diagram and runs the refresh.
      this.multiPointDiagram.Clear();
      this.LinearizationValues = null;
    }

    /// <summary>
    /// Shows the open dialog for a single CSV file and returns the chosen full path, or an empty
    /// string when it is cancelled or nothing is chosen.
    /// </summary>
    public virtual string SelectFileToLoad(string initialName)
    {
      IPEForm parentForm = this.parent;
      Skin owner = null;
      string parentName = string.Empty;

      // Without a parent from Init, the dialog gets no owner skin and an empty parent name.
      if (this.parent != null)
      {
        owner = CommonSkins.GetSkin(this.parent.LookAndFeel);
        parentName = this.parent.Name;
      }

      string initialdirectory = string.Empty;

      string suggestedFilename = string.Empty;

      bool moreThanOneFile = false;
      bool checkValidLongFlieName = true;
      // Filter in the usual caption|pattern form, with *.csv as its only pattern.
      string filter =
        string.Format(
            "{0} |*.csv",
            Resources.MULTIPOINT_LINEARIZATION_CSV_FILE_FILTER_CAPTION);
      int filterIndex = 0;
      string[] pathFilenames;
      string pathFilenameReturn = string.Empty;

      if (!string.IsNullOrWhiteSpace(initialName))
      {
        suggestedFilename = initialName;
        // The extension check is case-sensitive; a name such as pump becomes pump.csv.
        if (!suggestedFilename.EndsWith(
              ".csv",
              false,
              null)) // when csv not specified system openfilesdialog leads to
                     // ..\...\*.. (*.csv)
        {
          suggestedFilename += ".csv";
        }
      }

      bool ok = RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(
          parentForm,
          parentName,
          owner,
          // name of initial drive or folder
          initialdirectory, // complete path with filename
          suggestedFilename,
          moreThanOneFile, // can more than one file be selected (multi select?)
          checkValidLongFlieName, // when checking: file name must be <=255
                                  // chars
          filter,
          ref filterIndex,
          out pathFilenames,
          pathFilenameReturn);

      string filename = string.Empty;
      if (ok)
      {
        // Only the first returned path is used, and an empty array yields an empty string.
        if (pathFilenames.Length != 0)
          filename = pathFilenames[0];
      }

      return filename;
    }

    /// <summary>
    /// Shows the save dialog and returns the chosen full path, or an empty string when it is
    /// cancelled.
    /// </summary>
    public virtual string SelectFileToToSave(string initialName)
    {
      IPEForm parentForm = this.parent;
      Skin owner = null;
      string parentName = string.Empty;

      if (this.parent != null)
      {
        owner = CommonSkins.GetSkin(this.parent.LookAndFeel);
        parentName = this.parent.Name;
      }

      string initialdirectory = string.Empty;

      string suggestedFilename = string.Empty;

      bool checkValidLongFlieName = true;
      string filter =
        string.Format(
            "{0} |*.csv",
            Resources.MULTIPOINT_LINEARIZATION_CSV_FILE_FILTER_CAPTION);
      int filterIndex = 0;
      string pathFilenames = string.Empty;
      string pathFilenameReturn = string.Empty;

      if (!string.IsNullOrWhiteSpace(initialName))
      {
        suggestedFilename = initialName;
        if (!suggestedFilename.EndsWith(
              ".csv",
              false,
              null)) // when csv not specified system openfilesdialog leads to
                     // ..\...\*.. (*.csv)
        {
          suggestedFilename += ".csv";
        }
      }

      bool ok = RALVAZADefaultFileSaveDialog.ShowFileSaveDialog(
          parentForm,
          parentName,
          owner,
          // name of initial drive or folder
          initialdirectory, // complete path with filename
          suggestedFilename,
          checkValidLongFlieName, // when checking: file name must be <=255
                                  // chars
          filter,
          ref filterIndex,
          out pathFilenameReturn,
          pathFilenames);

      // A cancelled dialog always yields an empty string, whatever the out parameter holds.
      if (!ok)
        pathFilenameReturn = string.Empty;

      return pathFilenameReturn;
    }

    public virtual string LoadDataFromFile(string fileName)
    {
      int fileError;
      // Convenience overload that discards the error code and returns only the message.
      return this.LoadDataFromFile(fileName, out fileError);
    }

    /// <summary>
    /// Load multi point linearization data from an extern file.
    /// </summary>
    /// <param name="fileName">The filename.</param>
    /// <param name="fileError">Error number.</param>
    /// <returns>
    /// The message to display, empty if no message is needed.
    /// </returns>
    public virtual string LoadDataFromFile(string fileName, out int fileError)
    {
      string msgInformation = string.Empty;
      fileError = FileErrorOK;

      char[] separator = { ';' };

      // A missing file returns only the not-found message; the table is not cleared in that case.
      if (!File.Exists(fileName))
      {
        return string.Format(
            Resources.ERROR_MULTIPOINT_LINEARIZATION_LOAD_FILE_FILE_NOT_FOUND,
            fileName);
      }

      // Sensor unit, current X range and physical unit are remembered, so the file header can be
      // compared with them and the old state can be restored if reading fails.
      string sensorUnit = this.SensorRangeUnit;
      double backupSensorMin = this.multiPointDiagram.MinX;
      double backupSensorMax = this.multiPointDiagram.MaxX;

      string physicalUnit = this.physicalRangeMin.Unit;

      string fileSensorUnit = sensorUnit;
      // lastRangeMin starts at double.MinValue and is raised to the largest sensor value, while
      // lastRangeMax starts at double.MaxValue and is lowered to the smallest. Each ends up
      // holding the opposite extreme from its name, and the SetSensorRange call at the end passes
      // them swapped.
      double lastRangeMin = double.MinValue;
      double lastRangeMax = double.MaxValue;

      // Snapshot of the current points, taken before clearing, for the restore path below.
      LinearizationData[] lastLinearizationData =
        new LinearizationData[this.multiPointDiagram.Count];

      for (int i = 0; i < this.multiPointDiagram.Count; i++)
      {
        lastLinearizationData[i] = this.multiPointDiagram[i];
      }

      bool errorOccurred = false;

      using(StreamReader sr = new StreamReader(fileName))
      {
        try
        {
          string physicalUnitTemp = physicalUnit;

          // The table is cleared before reading; unless the restore path runs, it ends up holding
          // only the points read from the file.
          this.multiPointDiagram.Clear();

          string line;
          string[] stringSeparator;

          // get the physical and sensor unit of the file 
          while((line = sr.ReadLine()) != null)
          {
            // Header search: lines are skipped until one has exactly two fields and a first field
            // that is not a number. That line supplies the sensor unit and the physical unit, for
            // example V;bar.
            stringSeparator = line.Split(separator);

            // only search for two entries
            if(stringSeparator.Length == 2)
            {
              bool convertError = false;

              try
              {
                Convert.ToDouble(stringSeparator[0], CultureInfo.InvariantCulture);
              }
              catch(FormatException)
              {
                convertError = true;
              }
              catch(OverflowException)
              {
                // A number too large for double still counts as numeric, so such a line is skipped
                // rather than taken as the header.
                convertError = false;
              }

              // first string value found
              if(convertError)
              {
                fileSensorUnit = stringSeparator[0];

                // get physical unit
                physicalUnitTemp = stringSeparator[1];
                break;
              }
            }
          }

          // error no line with text values found
          if(line == null)
          {
            // No header before end of file: the message and FileErrorNoUnit are set, the cleared
            // table stays empty and both units stay as they were.
            msgInformation = string.Format(
                Resources.
                  ERROR_MULTIPOINT_LINEARIZATION_NO_UNIT_IN_LOADED_FILE_FILE,
                fileName);

            fileError = FileErrorNoUnit;
          }
          else
          {
            // sensor units of the file and the diagram not match
            if(fileSensorUnit != sensorUnit)
            {
              // A different sensor unit is reported, but loading continues and the points are
              // kept; fileError stays FileErrorSensorUnitNotMatch unless a parse error follows.
              msgInformation =
                string.Format(
                    Resources.
                      ERROR_MULTIPOINT_LINEARIZATION_LOAD_FILE_SENSOR_UNIT_NOT_MATCH,
                    fileName);
              fileError = FileErrorSensorUnitNotMatch;
            }

            while((line = sr.ReadLine()) != null)
            {
              // Data lines use ';' and invariant culture, the same format SaveDataToFile writes.
              // Lines with a different number of fields are skipped silently.
              stringSeparator = line.Split(separator);

              if(stringSeparator.Length == 2)
              {
                double sensor = 0.0;
                double physical = 0.0;

                try
                {
                  sensor = Convert.ToDouble(stringSeparator[0], CultureInfo.InvariantCulture);
                  physical = Convert.ToDouble(
                                 stringSeparator[1],
                                 CultureInfo.InvariantCulture);

                  // Range tracking runs only with adaptation on; otherwise the extremes keep their
                  // start values and are not used.
                  if(this.AdaptSensorRangeToData)
                  {
                    if(lastRangeMin < sensor)
                      lastRangeMin = sensor;

                    if(lastRangeMax > sensor)
                      lastRangeMax = sensor;
                  }

                  this.multiPointDiagram.AddData(
                      sensor,
                      physical);
                }
                catch(FormatException)
                {
                  errorOccurred = true;
                }
                catch(OverflowException)
                {
                  errorOccurred = true;
                }
              }

              // The first malformed data line stops reading; points added before it are replaced
              // by the snapshot below.
              if(errorOccurred == true)
              {
                break;
              }
            }

            // The header's physical unit is applied through PhysicalUnit, which also updates the
            // labels and the diagram and runs a refresh; the values are taken as already being in
            // that unit.
            this.PhysicalUnit = physicalUnitTemp;
          }
        }
        catch
        {
          // Any other exception while reading, such as an I/O error, also leads to the restore
          // path.
          errorOccurred = true;
        }
        finally
        {
          // The reader is closed here as well as disposed by the using block.
          sr.Close();
        }
      }

      if(errorOccurred == true)
      {
        msgInformation =
          string.Format(
              Resources.ERROR_MULTIPOINT_LINEARIZATION_LOADING_DATA_FAILED);
        // FileErrorLoadFailed replaces any earlier code such as a unit mismatch, and the click
        // handler then neither renames nor raises DataLoaded.
        fileError = FileErrorLoadFailed;

        try
        {
          // Restore: the diagram is refilled from the snapshot and the old physical unit is set
          // again; exceptions during the restore are ignored.
          this.multiPointDiagram.Clear();

          for(int i = 0; i < lastLinearizationData.Length; i++)
          {
            this.multiPointDiagram.AddData(
                lastLinearizationData[i].Sensor,
                lastLinearizationData[i].Physical);
          }

          this.PhysicalUnit = physicalUnit;
          // Resetting fileSensorUnit keeps the range step below from applying the file's unit
          // after a failed load.
          fileSensorUnit = sensorUnit;
        }
        catch(Exception)
        {
        }
      }

      if (this.AdaptSensorRangeToData)
      {
        // Falls back to the range from before the load when fewer than two points remain, when all
        // sensor values were equal, or when no point was read. The fallback puts the old maximum
        // into lastRangeMin and the old minimum into lastRangeMax to match their swapped roles.
        if (this.multiPointDiagram.Count < 2 ||
            lastRangeMin == lastRangeMax ||
            lastRangeMin == double.MinValue ||
            lastRangeMax == double.MaxValue)
        {
          lastRangeMin = backupSensorMax;
          lastRangeMax = backupSensorMin;
        }

        // Example: sensor values 2, 8 and 5 leave lastRangeMin = 8 and lastRangeMax = 2, so the
        // call is SetSensorRange(2, 8, unit). SetSensorRange itself notifies the diagram and runs
        // the refresh done by the else branch.
        this.SetSensorRange(lastRangeMax, lastRangeMin, fileSensorUnit);                
      }
      else
      {
        // Without adaptation the sensor range stays as it was; only the diagram and the labels are
        // refreshed.
        this.multiPointDiagram.DiagramDataChanged();
        this.UpdateOutputMinMax();
      }

      return msgInformation;
    }

    public virtual string SaveDataToFile(string fileName)
    {
      int fileError;
      return this.SaveDataToFile(fileName, out fileError);
    }

    /// <summary>
    /// Save multi point linearization data to an extern file.
    /// </summary>
    /// <param name="fileName">The filename.</param>
    /// <param name="fileError">Error number.</param>
    /// <returns>
    /// The message to display, empty if no message is needed.
    /// </returns>
    public virtual string SaveDataToFile(string fileName, out int fileError)
    {
      string msgInformation = string.Empty;
      fileError = FileErrorOK;

      // Invariant culture keeps '.' as the decimal separator, so a file written under any user
      // culture reads back through the invariant parsing in LoadDataFromFile.
      IFormatProvider formatProvider = CultureInfo.InvariantCulture;
      // The ';' separator matches the character LoadDataFromFile splits on; the same pattern is
      // used for the header and for every data line.
      string printFormat = "{0};{1}";

      // At least two points are required; with fewer, the message is returned and the file is
      // neither created nor touched.
      if(this.multiPointDiagram.Count < 2)
      {
        fileError = FileErrorNotEnoughValues;

        return string.Format(
            Resources.ERROR_MULTIPOINT_LINEARIZATION_NOT_ENOUGH_VALUES);
      }


      StreamWriter sw = null;
      try
      {
        // An existing file is overwritten rather than appended to, and the text is written as
        // UTF-8.
        sw = new StreamWriter(fileName, false, Encoding.UTF8);

        string sensorUnit = this.outputLimitMin.Unit;
        string physicalMin = this.physicalRangeMin.Unit;
        string line = string.Empty;

        // The first line is the header sensorUnit;physicalUnit that LoadDataFromFile searches for,
        // for example V;bar; it is formatted without a culture because both parts are plain
        // strings.
        line = string.Format(printFormat, sensorUnit, physicalMin);
        sw.WriteLine(line);

        // Rows follow in list order with one sensor;physical pair per line, so sensor 0.5 and
        // physical 12 are written as 0.5;12.
        for(int i = 0; i < this.multiPointDiagram.Count; i++)
        {
          LinearizationData linData = this.multiPointDiagram[i];
          line = string.Format(
              formatProvider,
              printFormat,
              linData.Sensor,
              linData.Physical);

          sw.WriteLine(line);
        }
      }
      catch(Exception e) when (e is UnauthorizedAccessException || e is DirectoryNotFoundException
          || e is PathTooLongException || e is ArgumentException)
      {
        // Access-type failures, including a missing folder or an overlong path, report an access
        // violation together with the system message. This filtered clause runs before the
        // IOException clause, which would otherwise catch the two IOException subclasses.
        msgInformation = string.Format(
            Resources.ERROR_FILE_ACCESS_VIOLATION,
            fileName,
            e.Message);

        fileError = FileErrorAccessViolation;
      }
      catch(IOException)
      {
        // Any other IOException, such as a sharing violation with another process, is reported as
        // a locked file.
        msgInformation = string.Format(
            Resources.ERROR_FILE_LOCKED,
            fileName);

        fileError = FileErrorFileLocked;
      }

      catch(System.Security.SecurityException)
      {
      }

      finally
      {
        // Flush and Close each run in their own try block, so a failing flush does not prevent
        // closing; errors raised there produce no message.
        if (sw != null)
        {
          try
          {
            sw.Flush();
          }
          catch (Exception)
          {
          }
          try
          {
            sw.Close();
          }
          catch (Exception)
          {
          }
        }
      }

      return msgInformation;
    }

    #endregion

    #region Component Designer generated code

    private IPEPanel linearisationDiagramPanel;
    private IPEGrid multiPointGrid;
    private IPEGridView multiPointGridView;
    /// <summary>
    /// Bound to the Physical field; multiPointSetValue_Click opens this column's editor after
    /// taking a sample.
    /// </summary>
    private IPEGridColumn gridColumn1;
    /// <summary>
    /// Bound to the Sensor field, which multiPointSetValue_Click fills from the sample measurement.
    /// </summary>
    private IPEGridColumn gridColumn2;
    /// <summary>
    /// The single list of LinearizationData rows shared by the grid and the diagram; it is created
    /// in the components container, so Dispose releases it.
    /// </summary>
    private BindingSource calibrationDataBindingSource;
    private IPEButton multiPointLoadData;
    private IPEButton multipPointSaveData;
    private IPEValueUnitLabel outputLimitMin;
    private IPEValueUnitLabel outputLimitMax;
    /// <summary>
    /// Shows every warning chosen by UpdateOutputMinMax, not only the monotonicity warning its name
    /// refers to.
    /// </summary>
    private IPELabel strictlyMonotonic;
    private IPEValueUnitLabel physicalRangeMax;
    private IPEValueUnitLabel physicalRangeMin;
    private IPEValueUnitLabel ipeValueUnitLabel1;
    private IPEButton multiPointSetValue;
    private IPELayout ipeLayout1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    /// <summary>
    /// Hosts the warning label; UpdateOutputMinMax toggles its ContentVisible.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
    /// <summary>
    /// Hosts the load button, as InitializeComponent sets; DisplayLoadDataButton toggles it.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSaveData;
    /// <summary>
    /// Hosts the save button, as InitializeComponent sets; DisplaySaveDataButton toggles it.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLoadData;
    /// <summary>
    /// Hosts the sample button; DisplaySampleMeasurementButton toggles it.
    /// </summary>
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container, which owns calibrationDataBindingSource because it was
      // created with that container. Base disposal then releases the child controls.
      if(disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ComponentResourceManager resources =
        new ComponentResourceManager(typeof(MultiPointLinearisation));
      this.outputLimitMax = new IPEValueUnitLabel();
      this.outputLimitMin = new IPEValueUnitLabel();
      this.linearisationDiagramPanel = new IPEPanel();
      this.multiPointGrid = new IPEGrid();
      this.calibrationDataBindingSource = new BindingSource(this.components);
      this.multiPointGridView = new IPEGridView();
      this.gridColumn1 = new IPEGridColumn();
      this.gridColumn2 = new IPEGridColumn();
      this.multiPointLoadData = new IPEButton();
      this.ipeLayout1 = new IPELayout();
      this.physicalRangeMax = new IPEValueUnitLabel();
      this.multiPointSetValue = new IPEButton();
      this.multipPointSaveData = new IPEButton();
      this.strictlyMonotonic = new IPELabel();
      this.physicalRangeMin = new IPEValueUnitLabel();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemSaveData = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemLoadData = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.ipeValueUnitLabel1 = new IPEValueUnitLabel();
      ((ISupportInitialize)(this.linearisationDiagramPanel)).BeginInit();
      ((ISupportInitialize)(this.multiPointGrid)).BeginInit();
      ((ISupportInitialize)(this.calibrationDataBindingSource)).BeginInit();
      ((ISupportInitialize)(this.multiPointGridView)).BeginInit();
      ((ISupportInitialize)(this.ipeLayout1)).BeginInit();
      this.ipeLayout1.SuspendLayout();
      ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItemSaveData)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItemLoadData)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem10)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // outputLimitMax
      // 
      this.outputLimitMax.AllowDisplayVariants = false;
      resources.ApplyResources(this.outputLimitMax, "outputLimitMax");
      this.outputLimitMax.ErrorText = "";
      this.outputLimitMax.Name = "outputLimitMax";
      this.outputLimitMax.Unit = "V";
      this.outputLimitMax.UnitDisplayWidth = 58;
      this.outputLimitMax.Value = 10D;
      this.outputLimitMax.Validating += new CancelEventHandler(this.outputLimitMax_Validating);
      // 
      // outputLimitMin
      // 
      this.outputLimitMin.AllowDisplayVariants = false;
      resources.ApplyResources(this.outputLimitMin, "outputLimitMin");
      this.outputLimitMin.ErrorText = "";
      this.outputLimitMin.Name = "outputLimitMin";
      this.outputLimitMin.Unit = "V";
      this.outputLimitMin.UnitDisplayWidth = 58;
      this.outputLimitMin.Value = -10D;
      this.outputLimitMin.Validating += new CancelEventHandler(this.outputLimitMin_Validating);
      // 
      // linearisationDiagramPanel
      // 
      this.linearisationDiagramPanel.BorderStyle =
        DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      resources.ApplyResources(this.linearisationDiagramPanel, "linearisationDiagramPanel");
      this.linearisationDiagramPanel.Name = "linearisationDiagramPanel";
      // 
      // multiPointGrid
      // 
      resources.ApplyResources(this.multiPointGrid, "multiPointGrid");
      this.multiPointGrid.DataSource = this.calibrationDataBindingSource;
      this.multiPointGrid.MainView = this.multiPointGridView;
      this.multiPointGrid.Name = "multiPointGrid";
      this.multiPointGrid.ViewCollection.AddRange(
        new DevExpress.XtraGrid.Views.Base.BaseView[] { this.multiPointGridView });
      // 
      // calibrationDataBindingSource
      // 
      this.calibrationDataBindingSource.DataSource = typeof(LinearizationData);
      // 
      // multiPointGridView
      // 
      this.multiPointGridView.Columns.AddRange(
        new DevExpress.XtraGrid.Columns.GridColumn[] {
          this.gridColumn1,
          this.gridColumn2 });
      this.multiPointGridView.CustomizationFormBounds = new Rectangle(0, 0, 0, 0);
      this.multiPointGridView.GridControl = this.multiPointGrid;
      this.multiPointGridView.Name = "multiPointGridView";
      this.multiPointGridView.OptionsBehavior.FocusLeaveOnTab = true;
      this.multiPointGridView.OptionsCustomization.AllowColumnMoving = false;
      this.multiPointGridView.OptionsCustomization.AllowFilter = false;
      this.multiPointGridView.OptionsFilter.AllowColumnMRUFilterList = false;
      this.multiPointGridView.OptionsFilter.AllowFilterEditor = false;
      this.multiPointGridView.OptionsFilter.AllowMRUFilterList = false;
      this.multiPointGridView.OptionsSelection.UseIndicatorForSelection = true;
      this.multiPointGridView.OptionsView.ColumnAutoWidth = true;
      this.multiPointGridView.OptionsView.NewItemRowPosition =
        DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.multiPointGridView.OptionsView.ShowIndicator = true;
      this.multiPointGridView.OptionsView.UserCanHideRowNumbers = false;
      this.multiPointGridView.DeleteSelection +=
        new EventHandler(this.multiPointGridView_DeleteSelection);
      this.multiPointGridView.PopupMenuShowing +=
        new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(
          this.multiPointGridView_PopupMenuShowing);
      this.multiPointGridView.CellValueChanged +=
        new CellValueChangedEventHandler(this.ipeGridView2_CellValueChanged);
      this.multiPointGridView.ValidatingEditor +=
        new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(
          this.multiPointGridView_ValidatingEditor);
      // 
      // gridColumn1
      // 
      resources.ApplyResources(this.gridColumn1, "gridColumn1");
      this.gridColumn1.FieldName = "Physical";
      this.gridColumn1.Name = "gridColumn1";
      // 
      // gridColumn2
      // 
      resources.ApplyResources(this.gridColumn2, "gridColumn2");
      this.gridColumn2.FieldName = "Sensor";
      this.gridColumn2.Name = "gridColumn2";
      // 
      // multiPointLoadData
      // 
      resources.ApplyResources(this.multiPointLoadData, "multiPointLoadData");
      this.multiPointLoadData.Name = "multiPointLoadData";
      this.multiPointLoadData.StyleController = this.ipeLayout1;
      this.multiPointLoadData.Click += new EventHandler(this.multiPointLoadData_Click);
      // 
      // ipeLayout1
      // 
      this.ipeLayout1.Controls.Add(this.physicalRangeMax);
      this.ipeLayout1.Controls.Add(this.multiPointSetValue);
      this.ipeLayout1.Controls.Add(this.outputLimitMax);
      this.ipeLayout1.Controls.Add(this.multipPointSaveData);
      this.ipeLayout1.Controls.Add(this.strictlyMonotonic);
      this.ipeLayout1.Controls.Add(this.multiPointLoadData);
      this.ipeLayout1.Controls.Add(this.physicalRangeMin);
      this.ipeLayout1.Controls.Add(this.outputLimitMin);
      this.ipeLayout1.Controls.Add(this.linearisationDiagramPanel);
      this.ipeLayout1.Controls.Add(this.multiPointGrid);
      resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
      this.ipeLayout1.Name = "ipeLayout1";
      this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize =
        new Rectangle(-1073, 155, 469, 522);
      this.ipeLayout1.Root = this.layoutControlGroup1;
      // 
      // physicalRangeMax
      // 
      this.physicalRangeMax.AllowDisplayVariants = false;
      resources.ApplyResources(this.physicalRangeMax, "physicalRangeMax");
      this.physicalRangeMax.ErrorText = "";
      this.physicalRangeMax.Name = "physicalRangeMax";
      this.physicalRangeMax.Unit = "V";
      this.physicalRangeMax.UnitDisplayWidth = 58;
      this.physicalRangeMax.Value = 10D;
      // 
      // multiPointSetValue
      // 
      resources.ApplyResources(this.multiPointSetValue, "multiPointSetValue");
      this.multiPointSetValue.Name = "multiPointSetValue";
      this.multiPointSetValue.StyleController = this.ipeLayout1;
      this.multiPointSetValue.Click += new EventHandler(this.multiPointSetValue_Click);
      // 
      // multipPointSaveData
      // 
      resources.ApplyResources(this.multipPointSaveData, "multipPointSaveData");
      this.multipPointSaveData.Name = "multipPointSaveData";
      this.multipPointSaveData.StyleController = this.ipeLayout1;
      this.multipPointSaveData.Click += new EventHandler(this.multipPointSaveData_Click);
      // 
      // strictlyMonotonic
      // 
      this.strictlyMonotonic.Appearance.Font =
        ((Font)(resources.GetObject("strictlyMonotonic.Appearance.Font")));
      this.strictlyMonotonic.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
      this.strictlyMonotonic.Appearance.Options.UseFont = true;
      this.strictlyMonotonic.Appearance.Options.UseImageAlign = true;
      this.strictlyMonotonic.Appearance.Options.UseTextOptions = true;
      this.strictlyMonotonic.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
      this.strictlyMonotonic.Appearance.TextOptions.Trimming = Trimming.None;
      this.strictlyMonotonic.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
      resources.ApplyResources(this.strictlyMonotonic, "strictlyMonotonic");
      this.strictlyMonotonic.Bold = true;
      this.strictlyMonotonic.Name = "strictlyMonotonic";
      this.strictlyMonotonic.StyleController = this.ipeLayout1;
      // 
      // physicalRangeMin
      // 
      this.physicalRangeMin.AllowDisplayVariants = false;
      resources.ApplyResources(this.physicalRangeMin, "physicalRangeMin");
      this.physicalRangeMin.ErrorText = "";
      this.physicalRangeMin.Name = "physicalRangeMin";
      this.physicalRangeMin.Unit = "V";
      this.physicalRangeMin.UnitDisplayWidth = 58;
      this.physicalRangeMin.Value = -10D;
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(
        new DevExpress.XtraLayout.BaseLayoutItem[] {
          this.layoutControlItem1,
          this.layoutControlItem2,
          this.layoutControlGroup2,
          this.layoutControlGroup3,
          this.layoutControlItem7,
          this.layoutControlItemSaveData,
          this.layoutControlItemLoadData,
          this.layoutControlItem10,
          this.emptySpaceItem1 });
      this.layoutControlGroup1.Location = new Point(0, 0);
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new Size(524, 411);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.linearisationDiagramPanel;
      this.layoutControlItem1.Location = new Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new Size(393, 204);
      this.layoutControlItem1.TextSize = new Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.multiPointGrid;
      this.layoutControlItem2.Location = new Point(0, 204);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new Size(393, 207);
      this.layoutControlItem2.TextSize = new Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlGroup2
      // 
      this.layoutControlGroup2.Items.AddRange(
        new DevExpress.XtraLayout.BaseLayoutItem[] {
          this.layoutControlItem3,
          this.layoutControlItem4 });
      this.layoutControlGroup2.Location = new Point(393, 0);
      this.layoutControlGroup2.Name = "layoutControlGroup2";
      this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.layoutControlGroup2.Size = new Size(131, 76);
      resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
      this.layoutControlItem3.Control = this.outputLimitMin;
      this.layoutControlItem3.Location = new Point(0, 0);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
      this.layoutControlItem3.Size = new Size(121, 24);
      resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
      this.layoutControlItem3.TextSize = new Size(24, 13);
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
      this.layoutControlItem4.Control = this.outputLimitMax;
      this.layoutControlItem4.Location = new Point(0, 24);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
      this.layoutControlItem4.Size = new Size(121, 24);
      resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
      this.layoutControlItem4.TextSize = new Size(24, 13);
      // 
      // layoutControlGroup3
      // 
      this.layoutControlGroup3.Items.AddRange(
        new DevExpress.XtraLayout.BaseLayoutItem[] {
          this.layoutControlItem5,
          this.layoutControlItem6 });
      this.layoutControlGroup3.Location = new Point(393, 76);
      this.layoutControlGroup3.Name = "layoutControlGroup3";
      this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.layoutControlGroup3.Size = new Size(131, 76);
      resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
      this.layoutControlItem5.Control = this.physicalRangeMin;
      this.layoutControlItem5.Location = new Point(0, 0);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
      this.layoutControlItem5.Size = new Size(121, 24);
      resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
      this.layoutControlItem5.TextSize = new Size(24, 13);
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = HorzAlignment.Far;
      this.layoutControlItem6.Control = this.physicalRangeMax;
      this.layoutControlItem6.Location = new Point(0, 24);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
      this.layoutControlItem6.Size = new Size(121, 24);
      resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
      this.layoutControlItem6.TextSize = new Size(24, 13);
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.strictlyMonotonic;
      this.layoutControlItem7.Location = new Point(393, 152);
      this.layoutControlItem7.Name = "layoutControlItem7";
      this.layoutControlItem7.Size = new Size(131, 24);
      this.layoutControlItem7.TextSize = new Size(0, 0);
      this.layoutControlItem7.TextVisible = false;
      // 
      // layoutControlItemSaveData
      // 
      this.layoutControlItemSaveData.Control = this.multiPointLoadData;
      this.layoutControlItemSaveData.Location = new Point(393, 333);
      this.layoutControlItemSaveData.Name = "layoutControlItemSaveData";
      this.layoutControlItemSaveData.Size = new Size(131, 26);
      this.layoutControlItemSaveData.TextSize = new Size(0, 0);
      this.layoutControlItemSaveData.TextVisible = false;
      // 
      // layoutControlItemLoadData
      // 
      this.layoutControlItemLoadData.Control = this.multipPointSaveData;
      this.layoutControlItemLoadData.Location = new Point(393, 359);
      this.layoutControlItemLoadData.Name = "layoutControlItemLoadData";
      this.layoutControlItemLoadData.Size = new Size(131, 26);
      this.layoutControlItemLoadData.TextSize = new Size(0, 0);
      this.layoutControlItemLoadData.TextVisible = false;
      // 
      // layoutControlItem10
      // 
      this.layoutControlItem10.Control = this.multiPointSetValue;
      this.layoutControlItem10.Location = new Point(393, 385);
      this.layoutControlItem10.Name = "layoutControlItem10";
      this.layoutControlItem10.Size = new Size(131, 26);
      this.layoutControlItem10.TextSize = new Size(0, 0);
      this.layoutControlItem10.TextVisible = false;
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new Point(393, 176);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new Size(131, 157);
      this.emptySpaceItem1.TextSize = new Size(0, 0);
      // 
      // ipeValueUnitLabel1
      // 
      resources.ApplyResources(this.ipeValueUnitLabel1, "ipeValueUnitLabel1");
      this.ipeValueUnitLabel1.ErrorText = "";
      this.ipeValueUnitLabel1.Name = "ipeValueUnitLabel1";
      this.ipeValueUnitLabel1.Unit = "V";
      this.ipeValueUnitLabel1.UnitDisplayWidth = 58;
      this.ipeValueUnitLabel1.Value = 10D;
      // 
      // MultiPointLinearisation
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.ipeLayout1);
      this.Name = "MultiPointLinearisation";
      ((ISupportInitialize)(this.linearisationDiagramPanel)).EndInit();
      ((ISupportInitialize)(this.multiPointGrid)).EndInit();
      ((ISupportInitialize)(this.calibrationDataBindingSource)).EndInit();
      ((ISupportInitialize)(this.multiPointGridView)).EndInit();
      ((ISupportInitialize)(this.ipeLayout1)).EndInit();
      this.ipeLayout1.ResumeLayout(false);
      ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((ISupportInitialize)(this.layoutControlItemSaveData)).EndInit();
      ((ISupportInitialize)(this.layoutControlItemLoadData)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem10)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
  }
}
