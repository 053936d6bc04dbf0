using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Xml;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.LookAndFeel;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.Skins;
using DevExpress.Utils;
using CALVETIX.Visual.Controls;
using DevExpress.Utils.Menu;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// The dialog to parameterize the acceptance filter.
  /// </summary>
  public partial class RALVAZAAcceptanceFilterDialog : IPEForm
  {
    /// <summary>
    /// The file name of persistence file (optional).
    /// </summary>
    private readonly string settingsFileName;

    /// <summary>
    /// The last file that was loaded via XML.
    /// </summary>
    private string lastLoadedFileName = String.Empty;

    /// <summary>
    /// The helper class for all importers that support filter setup.
    /// </summary>
    private readonly CanIdImporterHelper importerHelper;

    /// <summary>
    /// The calculator.
    /// </summary>
    private readonly CanIdFilterCalculator calculator = new CanIdFilterCalculator();

    /// <summary>
    /// The CALVETIX look and feel.
    /// </summary>
    private RALVAZADefaultLookAndFeel defaultLookAndFeel;

    /// <summary>
    /// Initializes a new instance of the <see cref="RALVAZAAcceptanceFilterDialog"/> class.
    /// </summary>
    /// <param name="parent">The owning form.</param>
    /// <param name="lookAndFeel">The CALVETIX look and feel.</param>
    /// <param name="settingsFile">File name where settings are persisted to (optional).</param>
    /// <param name="conn">An arbitrary bus connector.</param>
    public RALVAZAAcceptanceFilterDialog(
      Form parent, 
      RALVAZADefaultLookAndFeel lookAndFeel,
      string settingsFile,
      IBusConnectorImporter conn)
    {
      // Used by connectorEdit_Validating. Valid indexes are 1 to MaxConnectorIndex + 1, for
      // example 1..256 when the value is 255.
      this.MaxConnectorIndex = 255;
      this.settingsFileName = settingsFile;
      // The settings are loaded before the grids are bound, so the first display already shows
      // them.
      this.calculator.ReadFromXmlFile(this.settingsFileName);
      this.importerHelper = new CanIdImporterHelper(conn);
      this.InitDialog(parent, lookAndFeel, conn);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RALVAZAAcceptanceFilterDialog"/> class.
    /// </summary>
    /// <param name="parent">The owning form.</param>
    /// <param name="lookAndFeel">The CALVETIX look and feel.</param>
    /// <param name="rootNode">XML node that contains filter settings (optional).</param>
    /// <param name="conn">An arbitrary bus connector.</param>
    public RALVAZAAcceptanceFilterDialog(
      Form parent, 
      RALVAZADefaultLookAndFeel lookAndFeel,
      XmlNode rootNode,
      IBusConnectorImporter conn)
    {
      this.MaxConnectorIndex = 255;
      this.calculator.ReadFromXmlNode(rootNode);
      this.importerHelper = new CanIdImporterHelper(conn);
      this.InitDialog(parent, lookAndFeel, conn);
    }

    /// <summary>
    /// Initializes the instance.
    /// </summary>
    /// <param name="parent">The owning form.</param>
    /// <param name="lookAndFeel">The CALVETIX look and feel.</param>
    /// <param name="conn">An arbitrary bus connector.</param>
    private void InitDialog(Form parent, RALVAZADefaultLookAndFeel lookAndFeel, IBusConnectorImporter conn)
    {
      this.InitializeComponent();
      this.defaultLookAndFeel = lookAndFeel;
      this.ShowConnectorColumn = true;
      this.ShowFilterList = true;
      ICanConnectorCanIdFilter canConn = conn as ICanConnectorCanIdFilter;
      if (canConn == null)
      {
        // Without a filter-capable connector, the default is two filters: one standard and one
        // extended.
        this.calculator.FilterCount = 2;
        this.calculator.MaxStandardFilter = 1;
        this.calculator.MaxExtendedFilter = 1;
      }
      else
      {
        this.calculator.FilterCount = canConn.FilterCount;
        this.calculator.MaxStandardFilter = canConn.MaxStandardFilter;
        this.calculator.MaxExtendedFilter = canConn.MaxExtendedFilter;
      }

      this.DisplayBase = 16;
      this.ralvazaGridCanIdRanges.DataSource = this.calculator.CanIdRanges;
      this.ralvazaGridFilter.DataSource = this.Filters;
      this.Owner = parent;
      // The form stays invisible until OnShown has sized it, so the user never sees it being
      // resized.
      this.Opacity = 0.0;
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Form.Load event.
    /// </summary>
    /// <param name="e">An System.EventArgs that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // OK and Cancel get the same fixed width, the wider of their current widths.
      int dimension = Math.Max(this.ralvazaButtonOK.Size.Width, this.ralvazaButtonCancel.Size.Width);
      this.ralvazaButtonOK.MinimumSize = new Size(dimension, this.ralvazaButtonOK.Size.Height);
      this.ralvazaButtonOK.MaximumSize = this.ralvazaButtonOK.MinimumSize;
      this.ralvazaButtonCancel.MinimumSize = new Size(dimension, this.ralvazaButtonCancel.Size.Height);
      this.ralvazaButtonCancel.MaximumSize = this.ralvazaButtonCancel.MinimumSize;

      this.ralvazaButtonSelectByDbc.MinimumSize = new Size(this.ralvazaButtonSelectByDbc.PreferredSize.Width, this.ralvazaButtonSelectByDbc.Size.Height);
      this.ralvazaButtonSelectByDbc.MaximumSize = this.ralvazaButtonSelectByDbc.MinimumSize;

      // Load XML and Save XML share the wider of their preferred widths.
      dimension = Math.Max(this.ralvazaButtonLoadXml.PreferredSize.Width, this.ralvazaButtonSaveXml.PreferredSize.Width);
      this.ralvazaButtonLoadXml.MinimumSize = new Size(dimension, this.ralvazaButtonLoadXml.Size.Height);
      this.ralvazaButtonLoadXml.MaximumSize = this.ralvazaButtonLoadXml.MinimumSize;
      this.ralvazaButtonSaveXml.MinimumSize = new Size(dimension, this.ralvazaButtonLoadXml.Size.Height);
      this.ralvazaButtonSaveXml.MaximumSize = this.ralvazaButtonSaveXml.MinimumSize;

      this.SetupCanIdGrid();
      this.SetupFilterGrid();
    }

    /// <summary>
    /// Raises the System.Windows.Forms.Form.Shown event.
    /// </summary>
    /// <param name="e">An System.EventArgs that contains the event data.</param>
    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);

      // The client area is sized to the layout's preferred size plus its margins. That size then
      // becomes the minimum size of the whole window.
      int width = this.ralvazaLayout1.PreferredSize.Width + this.ralvazaLayout1.Margin.Size.Width;
      int height = this.ralvazaLayout1.PreferredSize.Height + this.ralvazaLayout1.Margin.Size.Height;
      Size minSize = new Size(width, height);
      this.ClientSize = minSize;
      this.MinimumSize = new Size(this.Size.Width, this.Size.Height);

      // The first efficiency calculation happens here. After that it is recalculated after every
      // change to the ranges.
      this.UpdateEfficiency();
      this.Opacity = 1.0;
    }
    #region Setup grids

    /// <summary>
    /// Determines the minimum extents of grid that displays CAN ID ranges.
    /// </summary>
    private void SetupCanIdGrid()
    {
      Size infinity = new Size(2048, 2048);
      System.Drawing.Font font = this.Font;

      // Get the minimum width of connector edit
      int texWidth = Math.Max(
        TextRenderer.MeasureText("256", font, infinity, TextFormatFlags.WordBreak).Width,
        TextRenderer.MeasureText(Properties.Resources.ALL_CONNECTORS_ENTRY_TEXT, font, infinity, TextFormatFlags.WordBreak).Width);
      // Touch UI mode adds extra space for the larger editor buttons.
      int scdWidth = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 32 : 4;
      // The connector column is at least 56 pixels wide, or as wide as the text "256" or the
      // all-connectors text if that is wider, plus the button space.
      this.ralvazaGridColumnFilterConnector.MinWidth = Math.Max(texWidth, 56) + scdWidth;
      this.ralvazaGridColumnFilterConnector.MaxWidth = this.ralvazaGridColumnFilterConnector.MinWidth;
      int litWidth = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 8 : 4;
      // The connector index column adds a further 13 pixels and the text padding on top of the
      // widest text.
      texWidth += litWidth + scdWidth + 13;
      this.ralvazaGridColumnConnectorIndex.MinWidth = texWidth;

      // Range columns are measured with a sample string of about 16 characters, so a 29-bit ID
      // with its prefix and type marker fits.
      int caWidth = TextRenderer.MeasureText("MMMMMM123456789M", font, infinity, TextFormatFlags.WordBreak).Width + litWidth + scdWidth;
      int miWidth = TextRenderer.MeasureText("12345678901234567890123456789012", font, infinity, TextFormatFlags.WordBreak).Width;
      int efWidth = TextRenderer.MeasureText("MMMMMMMMMMMMMMMMMMMM", font, infinity, TextFormatFlags.WordBreak).Width;

      // Minimum width of Accept column
      int accWidth = TextRenderer.MeasureText(this.ralvazaGridColumnAccept.Caption + "MM", font, infinity, TextFormatFlags.WordBreak).Width;

      this.ralvazaGridColumnRangeLow.MinWidth = caWidth;
      this.ralvazaGridColumnRangeHigh.MinWidth = caWidth;
      this.ralvazaGridColumnMessageName.MinWidth = miWidth;
      this.ralvazaGridColumnFileName.MinWidth = efWidth;
      this.ralvazaGridColumnAccept.MinWidth = accWidth;

      // Mininum size to depict the whole column
      this.ralvazaGridColumnRangeLow.MaxWidth = caWidth;      
      this.ralvazaGridColumnRangeHigh.MaxWidth = caWidth;      
      this.ralvazaGridColumnAccept.MaxWidth = accWidth;

      // 21 pixels is the fallback indicator width when the view info cannot be read. An exception
      // during measurement is ignored and this fallback is kept.
      int indicatorWidth = 21;
      try
      {
        this.ralvazaGridCanIdRanges.ForceInitialize();
        GridViewInfo gridViewInfo = this.ralvazaGridViewCanIdRanges.GetViewInfo() as GridViewInfo;
        if (gridViewInfo != null)
        {
          if (this.ralvazaGridViewCanIdRanges.OptionsView.ShowIndicator)
          {
            // A negative IndicatorWidth means automatic sizing, so the width calculated by the
            // view is used instead.
            if (this.ralvazaGridViewCanIdRanges.IndicatorWidth < 0)
              indicatorWidth = gridViewInfo.ViewRects.IndicatorWidth;
            else
              indicatorWidth = this.ralvazaGridViewCanIdRanges.IndicatorWidth;
          }
          else
            indicatorWidth = 0;
        }
      }
      catch (Exception)
      {
      }

      int margin = 23 + this.ralvazaGridCanIdRanges.Padding.Size.Width;
      // The minimum grid width is the sum of all fixed column minimums, the indicator, and 23
      // pixels plus the padding.
      int minWidth = (2 * caWidth) + miWidth + efWidth + accWidth + indicatorWidth + margin;
      if (this.ShowConnectorColumn)
        minWidth += texWidth;

      // The grid shows at least three rows, unless the designer set a larger minimum height.
      int minHeight = Math.Max(this.ralvazaGridViewCanIdRanges.CalculateMinGridViewHeight(3), this.ralvazaGridCanIdRanges.MinimumSize.Height);
      this.ralvazaGridCanIdRanges.MinimumSize = new Size(minWidth, minHeight);
      // A maximum of 0 x 0 means no maximum, so the grid can grow with the window.
      this.ralvazaGridCanIdRanges.MaximumSize = new Size(0, 0);
    }

    /// <summary>
    /// Determines the minimum extents of grid that displays filter efficiency.
    /// </summary>
    private void SetupFilterGrid()
    {
      Size infinity = new Size(2048, 2048);
      System.Drawing.Font font = this.Font;

      // Calculate the optimal column width for filter type
      int litWidth = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 32 : 4;
      int ftWidth = Math.Max(TextRenderer.MeasureText(this.ralvazaGridColumnFilterType.Caption, font, infinity, TextFormatFlags.WordBreak).Width,
        TextRenderer.MeasureText(Properties.Resources.CAN_MESSAGE_TYPE_STANDARD, font, infinity, TextFormatFlags.WordBreak).Width);
      ftWidth = Math.Max(ftWidth, TextRenderer.MeasureText(Properties.Resources.CAN_MESSAGE_TYPE_EXTENDED, font, infinity, TextFormatFlags.WordBreak).Width) + litWidth;

      // Each column is measured with 1.0 formatted in its own display format (P3, P2), the widest
      // percentage the column shows.
      int efWidth = TextRenderer.MeasureText(String.Format("{0:" + this.ralvazaGridColumnEfficiency.DisplayFormat.FormatString + "}", 1.0), font, infinity, TextFormatFlags.WordBreak).Width + litWidth;
      int crWidth = TextRenderer.MeasureText(String.Format("{0:" + this.ralvazaGridColumnFilterRatio.DisplayFormat.FormatString + "}", 1.0), font, infinity, TextFormatFlags.WordBreak).Width + litWidth;

      // Mininum size to depict the whole column
      this.ralvazaGridColumnFilterType.MinWidth = ftWidth;
      this.ralvazaGridColumnEfficiency.MinWidth = efWidth;
      this.ralvazaGridColumnFilterRatio.MinWidth = crWidth;
      this.ralvazaGridColumnFilterType.MaxWidth = ftWidth;

      int indicatorWidth = 21;
      try
      {
        this.ralvazaGridFilter.ForceInitialize();
        GridViewInfo gridViewInfo = this.ralvazaGridViewFilter.GetViewInfo() as GridViewInfo;
        if (gridViewInfo != null)
        {
          if (this.ralvazaGridViewFilter.OptionsView.ShowIndicator)
          {
            if (this.ralvazaGridViewFilter.IndicatorWidth < 0)
              indicatorWidth = gridViewInfo.ViewRects.IndicatorWidth;
            else
              indicatorWidth = this.ralvazaGridViewFilter.IndicatorWidth;
          }
          else
            indicatorWidth = 0;
        }
      }
      catch (Exception)
      {
      }

      int margin = 23 + this.ralvazaGridFilter.Padding.Size.Width;
      int minWidth = ftWidth + efWidth + crWidth + indicatorWidth + margin;

      // The filter grid is tall enough for every hardware filter, and for at least two rows.
      int rowCount = Math.Max(this.calculator.FilterCount, 2);
      int minHeight = Math.Max(this.ralvazaGridViewFilter.CalculateMinGridViewHeight(rowCount), this.ralvazaGridFilter.MinimumSize.Height);
      this.ralvazaGridFilter.MinimumSize = new Size(minWidth, minHeight);
      // The width is unlimited but the height is fixed, so only the range grid takes extra
      // vertical space.
      this.ralvazaGridFilter.MaximumSize = new Size(0, minHeight);
    }
    #endregion

    #region Validation
    /// <summary>
    /// Raises the System.Windows.Forms.Form.Closing event.
    /// </summary>
    /// <param name="e">A System.ComponentModel.CancelEventArgs that contains the event data.</param>
    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);

      // If another handler has already cancelled the close, no checks are done and nothing is
      // saved.
      if (e.Cancel)
        return;

      // Only closing with OK validates and persists. Cancel closes without checks.
      if (this.DialogResult != DialogResult.OK)
        return;

      // The filters are recalculated so the checks below see the current ranges.
      this.calculator.Update();

      // A filter set that accepts every ID is rejected outright and the dialog stays open.
      if (this.calculator.FilterAcceptsAll)
      {
        IPEMessageBox.Show(
          this,
          Properties.Resources.ACCEPTANCE_FILTER_INVALID_FILTER,
          this.Owner.Text,
          MessageBoxButtons.OK,
          MessageBoxIcon.Error,
          MessageBoxDefaultButton.Button1);

        e.Cancel = true;
        return;
      }

      if (!this.calculator.FilterWithoutLeaks)
      {
        // This fixed ID lets the user turn off the leak warning permanently. Keep the GUID
        // constant so that choice keeps working.
        Guid messageId = new Guid("9F833422-FDDD-419F-B5E4-F749FE2511B2");
        if (!IPEMessageBox.IsMessageIdDisabled(messageId))
        {
          DialogResult result = IPEMessageBox.Show(
            this,
            Properties.Resources.ACCEPTANCE_FILTER_LEAKING_FILTER,
            this.Owner.Text,
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button1,
            messageId);
          
          // Anything other than OK keeps the dialog open so the ranges can be edited further.
          if(result != DialogResult.OK)
          {
            e.Cancel = true;
            return;
          }
        }
      }

      // The settings are saved only after every check has passed, and only for dialogs created
      // with a settings file name.
      if (!String.IsNullOrEmpty(this.settingsFileName))
        this.calculator.SaveToXmlFile(this.settingsFileName);
    }
    #endregion

    #region Public properties
    /// <summary>
    /// Gets the entered CAN ID ranges.
    /// </summary>
    public IEnumerable<ICanIdFilterEntry> CanIdRanges
    {
      get
      {
        return this.calculator.CanIdRanges;
      }
    }

    /// <summary>
    /// Gets the calculated acceptance filters.
    /// </summary>
    public IList<ICanIdFilter> Filters
    {
      get
      {
        return this.calculator.Filters;
      }
    }

    /// <summary>
    /// Gets the calculated acceptance filter lists.
    /// </summary>
    public Dictionary<int, IList<ICanIdFilter>> ConnectorFilterLists
    {
      get
      {
        return this.calculator.ConnectorFilterLists;
      }
    }

    /// <summary>
    /// Gets or sets the maximum connector index.
    /// </summary>
    public ushort MaxConnectorIndex { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the filter list is displayed or not.
    /// </summary>
    public bool ShowFilterList
    {
      set
      {
        this.layoutControlItemFilterList.Visibility = value ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      }

      get
      {
        return this.layoutControlItemFilterList.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the connector index is displayed or not.
    /// </summary>
    public bool ShowConnectorColumn
    {
      set
      {
        this.ralvazaGridColumnConnectorIndex.VisibleIndex = value ? 0 : -1;
        this.ralvazaGridColumnFilterConnector.VisibleIndex = value ? 0 : -1;
      }

      get
      {
        return this.ralvazaGridColumnConnectorIndex.VisibleIndex >= 0;
      }
    }

    /// <summary>
    /// Gets the root XmlNode that can be used to persist filter settings.
    /// </summary>
    public XmlNode FilterRootElement
    {
      get
      {
        return this.calculator.SaveToXmlNode();
      }
    }
    #endregion

    #region Private properties
    /// <summary>
    /// Gets or sets the edit base in the CAN ID range grid.
    /// </summary>
    private int DisplayBase { get; set; }
    #endregion

    #region CAN ID range grid events
    /// <summary>
    /// Event handler for setting cell editors.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
    {
      // Handles below zero and special rows (auto filter, new item, invalid) keep the column's
      // default editor.
      if (e.RowHandle < 0 ||
        e.RowHandle == GridControl.AutoFilterRowHandle ||
        e.RowHandle == GridControl.InvalidRowHandle ||
        e.RowHandle == GridControl.NewItemRowHandle)
      {
        return;
      }

      if (e.Column == this.ralvazaGridColumnRangeLow || e.Column == this.ralvazaGridColumnRangeHigh)
      {
        // CAN-ID edit box
        RALVAZARepositoryItemCanIdEdit canIdEdit = new RALVAZARepositoryItemCanIdEdit();
        canIdEdit.NumericBase = this.DisplayBase;
        canIdEdit.SupportsCanFd = true;
        // Each cell gets its own editor, and its events all report back to this dialog.
        canIdEdit.DisplayBaseChanged += this.canIdEdit_DisplayBaseChanged;
        canIdEdit.ExtendedChanging += this.canIdEdit_ExtendedChanging;
        canIdEdit.ExtendedChanged += this.canIdEdit_ExtendedChanged;
        canIdEdit.CanFdChanged += this.canIdEdit_CanFdChanged;
        e.RepositoryItem = canIdEdit;
        return;
      }

      if (e.Column == this.ralvazaGridColumnAccept)
      {
        // Checkbox edit box
        int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(e.RowHandle);
        RepositoryItemCheckEdit checkEdit = new RepositoryItemCheckEdit();
        // Rows that come from a description file (with a MessageName) have a fixed Accept flag.
        // Only manually entered rows can toggle it.
        checkEdit.ReadOnly = !String.IsNullOrEmpty(this.calculator.CanIdRanges[datasourceRowIndex].MessageName);
        checkEdit.Enabled = !checkEdit.ReadOnly;
        e.RepositoryItem = checkEdit;
        return;
      }

      if (e.Column == this.ralvazaGridColumnFileName)
      {
        // Read only edit box plus file import button
        int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(e.RowHandle);
        RepositoryItemButtonEdit buttonEdit = new RepositoryItemButtonEdit();
        buttonEdit.Buttons.Clear();
        ICanIdFilterEntry filterEntry = this.calculator.CanIdRanges[datasourceRowIndex];
        // The re-import button appears only on rows that were imported from a file.
        if (!String.IsNullOrEmpty(this.calculator.CanIdRanges[datasourceRowIndex].FileName))
        {
          EditorButton button = new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis);
          button.ToolTip = Properties.Resources.CAN_ID_FILTER_OPEN_FILE_TOOLTIP;
          button.Enabled = true;
          button.IsLeft = false;
          button.IsDefaultButton = true;
          button.Visible = true;
          // The row's entry is stored in the button's Tag, so the click handler knows which file
          // and connector to import again.
          button.Tag = filterEntry;
          button.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
          buttonEdit.Buttons.Add(button);
          buttonEdit.ButtonClick += this.buttonEdit_ButtonClick;
        }

        buttonEdit.ReadOnly = true;
        buttonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        e.RepositoryItem = buttonEdit;
        return;
      }

      if (e.Column == this.ralvazaGridColumnConnectorIndex)
      {
        RepositoryItemComboBox comboBox = new RepositoryItemComboBox();
        comboBox.Items.Add(Properties.Resources.ALL_CONNECTORS_ENTRY_TEXT);
        // The combo box offers all connectors plus 1..16. Any other value is checked in
        // connectorEdit_Validating.
        for (int i = 0; i < 16; ++i)
        {
          comboBox.Items.Add((i + 1).ToString());
        }

        comboBox.Validating += new CancelEventHandler(this.connectorEdit_Validating);
        e.RepositoryItem = comboBox;
      }
    }

    /// <summary>
    /// Event handler for validating connector index entries.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A System.ComponentModel.CancelEventArgs that contains the event data.</param>
    private void connectorEdit_Validating(object sender, CancelEventArgs e)
    {
      // Check silently without DevExpress framework behavior
      var editor = sender as ComboBoxEdit;
      if (editor == null)
        return;

      var validatingEventArgs = e as BaseEditValidatingEventArgs;
      if (validatingEventArgs == null)
        return;

      var text = editor.EditValue as string;
      if (text == null)
        return;

      // The all-connectors text is always accepted.
      if (text.Equals(Properties.Resources.ALL_CONNECTORS_ENTRY_TEXT))
        return;

      int connectorNumber;
      if (!Int32.TryParse(text, out connectorNumber))
      {
        validatingEventArgs.Cancel = true;
        validatingEventArgs.ErrorText = String.Format(Properties.Resources.ERROR_INVALID_CONNECTOR_INDEX, MaxConnectorIndex + 1, Properties.Resources.ALL_CONNECTORS_ENTRY_TEXT);
        return;
      }

      // Connector numbers start at 1 in the user interface.
      if (connectorNumber < 1 || connectorNumber > MaxConnectorIndex + 1)
      {
        validatingEventArgs.Cancel = true;
        validatingEventArgs.ErrorText = String.Format(Properties.Resources.ERROR_INVALID_CONNECTOR_INDEX, MaxConnectorIndex + 1, Properties.Resources.ALL_CONNECTORS_ENTRY_TEXT);
      }
    }

    /// <summary>
    /// Event handler for changing the edit base.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">DisplayBaseChangedEventArgs that contains the event data.</param>
    private void canIdEdit_DisplayBaseChanged(object source, DisplayBaseChangedEventArgs e)
    {
      // All ID cells share one numeric base. The data update redraws every row in the new base.
      this.DisplayBase = e.NewBase;
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      this.ralvazaGridViewCanIdRanges.EndDataUpdate();
    }

    /// <summary>
    /// Event handler called if extended mode is changing in order to check whether the extended mode should be allowed or not.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">A ExtendedChangingEventArgs that contains the event data.</param>
    private void canIdEdit_ExtendedChanging(object source, ExtendedChangingEventArgs e)
    {
      // Only if currently extended mode should be left...
      if (e.Extended)
      {
        // Test whether all edited CAN-IDs do not use extended range
        int focusedRowHandle = this.ralvazaGridViewCanIdRanges.FocusedRowHandle;
        // There is no data row to check, so the change is allowed.
        if (focusedRowHandle < 0 ||
          focusedRowHandle == GridControl.InvalidRowHandle ||
          focusedRowHandle == GridControl.NewItemRowHandle + 1 ||
          focusedRowHandle == GridControl.NewItemRowHandle)
        {
          return;
        }

        int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(focusedRowHandle);
        if (datasourceRowIndex < 0)
          return;

        if (this.ralvazaGridViewCanIdRanges.FocusedColumn == this.ralvazaGridColumnRangeHigh)
        {
          // Leaving extended mode while editing the upper limit is refused when the stored lower
          // limit, masked to its 29 ID bits, is above 2047, because that limit could not be shown
          // as a standard ID.
          if ((this.calculator.CanIdRanges[datasourceRowIndex].StartCanId & 0x1FFFFFFFu) > RALVAZARepositoryItemCanIdEdit.MaxStandardCanId)
          {
            e.ErrorText = Properties.Resources.ERROR_CAN_ID_RANGE_CONVERSION_TO_STANDARD_LOWER;
            e.Cancel = true;
            return;
          }
        }
        else
        {
          // Editing the lower limit: the stored upper limit must fit into 11 bits (0..2047) before
          // the row can switch to standard.
          if ((this.calculator.CanIdRanges[datasourceRowIndex].EndCanId & 0x1FFFFFFFu) > RALVAZARepositoryItemCanIdEdit.MaxStandardCanId)
          {
            e.ErrorText = Properties.Resources.ERROR_CAN_ID_RANGE_CONVERSION_TO_STANDARD_UPPER;
            e.Cancel = true;
          }
        }
      }
    }

    /// <summary>
    /// Event handler called if extended mode is changed.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">A ExtendedChangedEventArgs that contains the event data.</param>
    private void canIdEdit_ExtendedChanged(object source, ExtendedChangedEventArgs e)
    {
      int focusedRowHandle = this.ralvazaGridViewCanIdRanges.FocusedRowHandle;
      if (focusedRowHandle < 0 ||
        focusedRowHandle == GridControl.InvalidRowHandle ||
        focusedRowHandle == GridControl.NewItemRowHandle + 1 ||
        focusedRowHandle == GridControl.NewItemRowHandle)
      {
        return;
      }

      int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(focusedRowHandle);
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        if (e.Extended)
        {
          // Bit 31 marks an extended ID. It is set on both limits so that the row's start and end
          // always agree on the ID type.
          this.calculator.CanIdRanges[datasourceRowIndex].StartCanId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId | RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag;
          this.calculator.CanIdRanges[datasourceRowIndex].EndCanId = this.calculator.CanIdRanges[datasourceRowIndex].EndCanId | RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag;
        }
        else
        {
          // Clears the extended flag in bit 31 and keeps the CAN FD flag in bit 30. The ID bits
          // were checked against 2047 in canIdEdit_ExtendedChanging before this change was
          // allowed.
          this.calculator.CanIdRanges[datasourceRowIndex].StartCanId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId & 0x5FFFFFFFu;
          this.calculator.CanIdRanges[datasourceRowIndex].EndCanId = this.calculator.CanIdRanges[datasourceRowIndex].EndCanId & 0x5FFFFFFFu;
        }
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        // EndDataUpdate closes the active editor. Showing it again keeps the user's pending text
        // instead of dropping it.
        this.ralvazaGridViewCanIdRanges.ShowEditor(); // Re-open edit box to avoid silent data rollback
        this.UpdateEfficiency();
      }
    }

    /// <summary>
    /// Event handler called if CAN-FD mode is changed.
    /// </summary>
    /// <param name="source">The source.</param>
    /// <param name="e">A CanFdChangedEventArgs that contains the event data.</param>
    private void canIdEdit_CanFdChanged(object source, CanFdChangedEventArgs e)
    {
      int focusedRowHandle = this.ralvazaGridViewCanIdRanges.FocusedRowHandle;
      if (focusedRowHandle < 0 ||
        focusedRowHandle == GridControl.InvalidRowHandle ||
        focusedRowHandle == GridControl.NewItemRowHandle + 1 ||
        focusedRowHandle == GridControl.NewItemRowHandle)
      {
        return;
      }

      int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(focusedRowHandle);
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        if (e.CanFd)
        {
          // Bit 30 marks a CAN FD ID. It is set on both limits of the row together.
          this.calculator.CanIdRanges[datasourceRowIndex].StartCanId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId | RALVAZARepositoryItemCanIdEdit.CanFdFlag;
          this.calculator.CanIdRanges[datasourceRowIndex].EndCanId = this.calculator.CanIdRanges[datasourceRowIndex].EndCanId | RALVAZARepositoryItemCanIdEdit.CanFdFlag;
        }
        else
        {
          // Clears the CAN FD flag in bit 30 and keeps the extended flag in bit 31.
          this.calculator.CanIdRanges[datasourceRowIndex].StartCanId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId & 0x9FFFFFFFu;
          this.calculator.CanIdRanges[datasourceRowIndex].EndCanId = this.calculator.CanIdRanges[datasourceRowIndex].EndCanId & 0x9FFFFFFFu;
        }
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        this.ralvazaGridViewCanIdRanges.ShowEditor(); // Re-open edit box to avoid silent data rollback
        this.UpdateEfficiency();
      }
    }

    /// <summary>
    /// Event handler for validating a cell editor.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
    {
      GridColumn focusedColumn = this.ralvazaGridViewCanIdRanges.FocusedColumn;
      if (focusedColumn != this.ralvazaGridColumnRangeLow && focusedColumn != this.ralvazaGridColumnRangeHigh)
        return;

      // Get the edited CAN-ID datasource row index
      int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(this.ralvazaGridViewCanIdRanges.FocusedRowHandle);
      if (datasourceRowIndex < 0)
        return;

      // Validate IPECanIdEdit precisely
      if (focusedColumn == this.ralvazaGridColumnRangeHigh)
      {
        // Errors that the CAN ID editor has already set take precedence over the checks that
        // follow.
        if (this.ralvazaGridViewCanIdRanges.ActiveEditor != null && !String.IsNullOrEmpty(this.ralvazaGridViewCanIdRanges.ActiveEditor.ErrorText))
        {
          e.ErrorText = this.ralvazaGridViewCanIdRanges.ActiveEditor.ErrorText;
          e.Valid = false;
        }
        else if (e.Value == null)
        {
          // The missing-value message is filled with the lower limit's ID bits and the largest
          // allowed ID: 2047 for standard, 0x1FFFFFFF for extended.
          uint lowerId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId;
          bool isExtended = (lowerId & RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag) != 0;
          e.ErrorText = String.Format(Properties.Resources.MESSAGE_MISSING_NUMERIC_VALUE, new object[] {
            lowerId & 0x1FFFFFFFu,
          lowerId & 0x1FFFFFFFu,
          isExtended ? RALVAZARepositoryItemCanIdEdit.MaxExtendedCanId : RALVAZARepositoryItemCanIdEdit.MaxStandardCanId,
          isExtended ? RALVAZARepositoryItemCanIdEdit.MaxExtendedCanId : RALVAZARepositoryItemCanIdEdit.MaxStandardCanId
      });
          e.Valid = false;
        }
        else if (this.calculator.CanIdRanges[datasourceRowIndex].StartCanId > (uint)e.Value)
        {
          e.ErrorText = Properties.Resources.ERROR_CAN_ID_RANGE_UPPER_LIMIT;
          e.Valid = false;
        }
      }

      if (e.Valid)
      {
        // Do not continue if all filters accept everything
        if (this.calculator.MaxExtendedFilter < 2)
          return;

        if (focusedColumn == this.ralvazaGridColumnRangeHigh)
        {
          // Check whether CAN-ID range is not too big
          if ((this.calculator.CanIdRanges[datasourceRowIndex].StartCanId & RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag) == 0)
            return;

          // For extended ranges, the span from start to end may not exceed 0xFFFFF (1,048,575)
          // IDs; for example start 0x100000 and end 0x200000 give 0x100000, which is rejected.
          // Both values still carry the extended flag in bit 31, so it cancels out in the
          // subtraction.
          if ((uint)e.Value - this.calculator.CanIdRanges[datasourceRowIndex].StartCanId > 0xFFFFFu)
          {
            e.ErrorText = Properties.Resources.ERROR_CAN_ID_RANGE_TOO_BIG;
            e.Valid = false;
          }
        }
        else
        {
          // Check whether CAN-ID range is not too big
          if ((this.calculator.CanIdRanges[datasourceRowIndex].EndCanId & RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag) == 0)
            return;

          // A lower limit above the upper limit is rejected later, in BeforeLeaveRow, and is not
          // checked for size here.
          if ((uint)e.Value > this.calculator.CanIdRanges[datasourceRowIndex].EndCanId)
            return;

          if (this.calculator.CanIdRanges[datasourceRowIndex].EndCanId - (uint)e.Value > 0xFFFFFu)
          {
            e.ErrorText = Properties.Resources.ERROR_CAN_ID_RANGE_TOO_BIG;
            e.Valid = false;
          }
        }
      }
    }

    /// <summary>
    /// Event handler if a grid cell was changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      // Modified row in datasource
      int dataSourceRow = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(e.RowHandle);
      if (dataSourceRow >= 0)
      { 
        // In case of a modified connector index we can tell all other items with the same filter files to
        // be in this connector, too
        string sourceFile = this.calculator.CanIdRanges[dataSourceRow].FileName;
        if (!string.IsNullOrEmpty(sourceFile))
        {
          int connectorIndex = this.calculator.CanIdRanges[dataSourceRow].ConnectorIndex;
          this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
          try
          {
            // Entries imported from one file share a single connector. A connector change on one
            // of them is copied to all entries whose FileName is equal.
            foreach (ICanIdFilterEntry entry in this.calculator.CanIdRanges)
            {
              if (sourceFile.Equals(entry.FileName))
                entry.ConnectorIndex = connectorIndex;
            }
          }
          finally
          {
            this.ralvazaGridViewCanIdRanges.EndDataUpdate();
          }
        }
      }

      this.UpdateEfficiency();
    }

    /// <summary>
    /// Event called if grid focus is about to leave the row.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraGrid.Views.Base.RowAllowEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_BeforeLeaveRow(object sender, RowAllowEventArgs e)
    {
      int datasourceRowIndex = this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(e.RowHandle);
      if (datasourceRowIndex < 0)
        return;

      uint startCanId = this.calculator.CanIdRanges[datasourceRowIndex].StartCanId;
      uint endCanId = this.calculator.CanIdRanges[datasourceRowIndex].EndCanId;
      object oldValue = null;
      bool oldModified = false;
      IPECanIdEdit activeEditor = this.ralvazaGridViewCanIdRanges.ActiveEditor as IPECanIdEdit;
      if (activeEditor != null)
      {
        if (!activeEditor.DoValidate())
        {
          e.Allow = false;
          return;
        }

        oldModified = activeEditor.IsModified;
        oldValue = activeEditor.EditValue;
        // Sending Enter commits the modified editor value to the data source, so the start/end
        // check below sees the new value.
        if (oldModified)
          activeEditor.SendKey(new KeyEventArgs(Keys.Enter));
      }

      // The comparison uses the raw values, flags included, so it is only meaningful while both
      // limits carry the same flag bits. The extended and CAN FD handlers keep them equal.
      if (this.calculator.CanIdRanges[datasourceRowIndex].StartCanId > this.calculator.CanIdRanges[datasourceRowIndex].EndCanId)
      {
        this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
        try
        {
          // Restores the values captured before the Enter key was sent above, so the data source
          // never keeps a range whose start is above its end.
          this.calculator.CanIdRanges[datasourceRowIndex].StartCanId = startCanId;
          this.calculator.CanIdRanges[datasourceRowIndex].EndCanId = endCanId;
        }
        finally
        {
          this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        }

        // Block the user from editing lower limit higher than upper limit
        string warning = this.ralvazaGridViewCanIdRanges.FocusedColumn == this.ralvazaGridColumnRangeLow ? Properties.Resources.ERROR_CAN_ID_RANGE_LOWER_LIMIT : Properties.Resources.ERROR_CAN_ID_RANGE_UPPER_LIMIT;
        this.ralvazaGridViewCanIdRanges.ShowEditor();
        activeEditor = this.ralvazaGridViewCanIdRanges.ActiveEditor as IPECanIdEdit;
        if (activeEditor != null)
        {
          activeEditor.ErrorText = warning;
          if (oldValue != null)
          {
            // Puts the user's rejected input back into the reopened editor, so it can be corrected
            // instead of retyped.
            activeEditor.IsModified = oldModified;
            activeEditor.EditValue = oldValue;
            // The editor shows the ID bits only. The flags are masked off and the value is written
            // in the editor's base, for example 0x8000012A becomes "12A" in base 16.
            uint value = ((uint)oldValue) & 0x1FFFFFFFu;
            activeEditor.Text = Convert.ToString(value, activeEditor.NumericBase).ToUpper();
          }
        }
      
        // Keeps the focus on this row until the range is valid.
        e.Allow = false;
      }
    }

    /// <summary>
    /// Event handler if filter file import button of CAN ID range is clicked.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraEditors.Controls.ButtonPressedEventArgs that contains the event data.</param>
    private void buttonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      ICanIdFilterEntry filterEntry = e.Button.Tag as ICanIdFilterEntry;
      if (filterEntry == null)
        return;

      this.ImportFromFile(filterEntry.FileName, filterEntry.ConnectorIndex);
    }

    /// <summary>
    /// Event handler for showing context menu on CAN ID range grid.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
    {
      // The delete entries are offered only when the click is on a real data row and at least one
      // row is selected.
      if (this.ralvazaGridViewCanIdRanges.SelectedRowsCount <= 0)
        return;

      if (!e.HitInfo.InRow ||
        e.HitInfo.RowHandle == GridControl.InvalidRowHandle ||
        e.HitInfo.RowHandle == GridControl.NewItemRowHandle ||
        e.HitInfo.RowHandle == GridControl.AutoFilterRowHandle ||
        e.HitInfo.RowHandle < 0)
      {
        return;
      }

      e.Menu.Items.Add(new DXMenuItem(Properties.Resources.DELETE_GRID_ENTRY, new EventHandler(this.ralvazaGridViewCanIdRanges_DeleteSelection), Properties.Resources.Delete16));
      e.Menu.Items.Add(new DXMenuItem(Properties.Resources.DELETE_GRID_ENTRIES, new EventHandler(this.ralvazaGridViewCanIdRanges_DeleteAll), Properties.Resources.Delete16));
    }

    /// <summary>
    /// Event handler for delete item of context menu.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The System.EventArgs instance containing the event data.</param>
    private void ralvazaGridViewCanIdRanges_DeleteSelection(object sender, EventArgs e)
    {
      // Delete selected rows
      int[] currentRows = this.ralvazaGridViewCanIdRanges.GetSelectedRows();
      if (currentRows.Length < 1)
        return;

      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        // Deleting rows changes order! So sort datasource rows
        List<int> deleteRows = new List<int>();
        for (int i = 0; i < currentRows.Length; i++)
        {
          deleteRows.Add(this.ralvazaGridViewCanIdRanges.GetDataSourceRowIndex(currentRows[i]));
        }

        // Rows are removed from the highest data source index down, so removing one row does not
        // shift the indices of the rows still waiting to be removed.
        deleteRows.Sort();
        for (int i = deleteRows.Count - 1; i >= 0; i--)
        {
          int dataSourceRow = deleteRows[i];
          this.calculator.CanIdRanges.RemoveAt(dataSourceRow);
        }
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        this.UpdateEfficiency();
      }
    }

    /// <summary>
    /// Event handler for delete all item of context menu.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The System.EventArgs instance containing the event data.</param>
    private void ralvazaGridViewCanIdRanges_DeleteAll(object sender, EventArgs e)
    {
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        this.calculator.Clear();
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        this.UpdateEfficiency();
      }
    }
    #endregion

    #region Bus filter grid events
    /// <summary>
    /// Event handler called if new item row is focused that should add a new entry.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">A DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs that contains the event data.</param>
    private void ralvazaGridViewCanIdRanges_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      if (e.FocusedRowHandle == GridControl.NewItemRowHandle)
      {
        // Add new entry to calculator and user interface
        this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
        try
        {
          // Adds a new default entry to the calculator at once, so the grid's new item row turns
          // into a real data source row.
          this.calculator.AddCanId(-1, 0, true);
        }
        finally
        {
          this.ralvazaGridViewCanIdRanges.EndDataUpdate();          
        }

        // The new entry is the last one in CanIdRanges, so its row handle is looked up from Count
        // - 1 and the row is focused and opened for editing.
        int rowHandle = this.ralvazaGridViewCanIdRanges.GetRowHandle(this.calculator.CanIdRanges.Count - 1);
        this.ralvazaGridViewCanIdRanges.ClearSelection();
        this.ralvazaGridViewCanIdRanges.SelectRow(rowHandle);
        this.ralvazaGridViewCanIdRanges.FocusedRowHandle = rowHandle;
        this.ralvazaGridViewCanIdRanges.ShowEditor();
      }
    }
    #endregion

    #region Buttons events    
    /// <summary>
    /// Event handler called if button "Select by DBC" is pressed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs instance containing the event data.</param>
    private void ralvazaButtonSelectByDbc_Click(object sender, EventArgs e)
    {
      Skin skin = DevExpress.Skins.CommonSkins.GetSkin(this.LookAndFeel);
      string ownerCaption = this.Owner.Text;
      string[] leaf;
      int index = 1;
      string bigFilter = string.Empty;
      // Description file types are offered only when the importer supports classic CAN.
      if ((this.importerHelper.SupportedProtocols & Shared.Types.ProtocolTypes.FreeRunning) != 0)
      {
        bigFilter = Properties.Resources.ACCEPTANCE_FILTER_DESCRIPTION_FILES_ALL_SUPPORTED_NO_LDF + "|*.dbc;*.xml;*.arxml";
        bigFilter += "|" + Properties.Resources.ACCEPTANCE_FILTER_DESCRIPTION_FILES_CANDB + "|*.dbc";
        bigFilter += "|" + Properties.Resources.ACCEPTANCE_FILTER_DESCRIPTION_FILES_CANDB_XML + "|*.xml";
        bigFilter += "|" + Properties.Resources.ACCEPTANCE_FILTER_DESCRIPTION_FILES_AUTOSAR + "|*.arxml";
        bigFilter += "|" + Properties.Resources.ACCEPTANCE_FILTER_DESCRIPTION_FILES_FIBEX + "|*.xml";
      }
      
      if (!RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(this.Owner, ownerCaption, skin, string.Empty, string.Empty, false, true, bigFilter, ref index, out leaf, null))
        return;

      // -1 means the entries were imported without a fixed connector.
      this.ImportFromFile(leaf[0], -1);
    }

    /// <summary>
    /// Event handler called if Load XML button is pressed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs instance containing the event data.</param>
    private void ralvazaButtonLoadXml_Click(object sender, EventArgs e)
    {
      // Name of last file...
      string initialFile = string.Empty;
      string initialPath = string.Empty;
      // The file dialog starts at the last file loaded or saved, as long as that file still
      // exists.
      if (!String.IsNullOrEmpty(this.lastLoadedFileName) && File.Exists(this.lastLoadedFileName))
      {
        initialPath = Path.GetDirectoryName(this.lastLoadedFileName);
        initialFile = Path.GetFileName(this.lastLoadedFileName);
        if (String.IsNullOrEmpty(initialFile))
          initialFile = string.Empty;
      }

      // The initial dir
      string filter = Properties.Resources.CAN_ID_FILTER_SETTINGS_FILE_FILTER_TEXT + "|*.xml";
      int index = 1;
      string[] leaf;
      Skin skin = DevExpress.Skins.CommonSkins.GetSkin(this.LookAndFeel);
      if (!RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(this, "CALVETIX", skin, initialPath, initialFile, false, true, filter, ref index, out leaf, string.Empty))
        return;

      if (leaf == null || leaf.Length < 1)
        return;

      initialFile = leaf[0];
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        // The loaded file replaces the calculator's settings. The grid update is suspended while
        // it loads.
        this.calculator.ReadFromXmlFile(initialFile);
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
        this.UpdateEfficiency();
      }

      // This is remembered only after a successful load.
      this.lastLoadedFileName = initialFile;
    }

    /// <summary>
    /// Event handler called if Save XML button is pressed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The EventArgs instance containing the event data.</param>
    private void ralvazaButtonSaveXml_Click(object sender, EventArgs e)
    {
      // Name of last file...
      string initialFile = string.Empty;
      string initialPath = string.Empty;
      if (!String.IsNullOrEmpty(this.lastLoadedFileName) && File.Exists(this.lastLoadedFileName))
      {
        initialPath = Path.GetDirectoryName(this.lastLoadedFileName);
        initialFile = Path.GetFileName(this.lastLoadedFileName);
        if (String.IsNullOrEmpty(initialFile))
          initialFile = string.Empty;
      }

      string filter = Properties.Resources.CAN_ID_FILTER_SETTINGS_FILE_FILTER_TEXT + "|*.xml";
      string[] leaves;
      // Depending on this setting, either the standard Windows dialog or the product's own save
      // dialog is used.
      if (RALVAZADefaultFileOpenDialog.UseStandardDialog)
      {
        SaveFileDialog dlg = new SaveFileDialog();
        dlg.InitialDirectory = initialPath;
        dlg.Filter = filter;
        dlg.FilterIndex = 1;
        dlg.CheckFileExists = false; // we want to overwrite
        dlg.FileName = initialFile;
        dlg.Title = string.Empty;
        if (dlg.ShowDialog(this.Owner) != System.Windows.Forms.DialogResult.OK)
          return;

        leaves = dlg.FileNames;
      }
      else
      {
        RALVAZAFileSaveDialog dlg = new RALVAZAFileSaveDialog();
        dlg.ApplicationName = "CALVETIX";
        dlg.InitialDirectory = initialPath;
        dlg.Filter = filter;
        dlg.FilterIndex = 1;
        dlg.CheckFileExists = false;
        dlg.InitialFileName = initialFile;
        if (dlg.ShowDialog(this.Owner) != System.Windows.Forms.DialogResult.OK)
          return;

        leaves = dlg.FileNames;
      }

      if (leaves == null || leaves.Length < 1)
        return;

      initialFile = leaves[0];
      this.calculator.SaveToXmlFile(initialFile);
      // The saved file becomes the starting point for the next load or save dialog.
      this.lastLoadedFileName = initialFile;
    }

    /// <summary>
    /// Imports CAN-IDs from CAN DBC, AUTOSAR ARXML or FIBEX XML.
    /// </summary>
    /// <param name="file">The file that holds the DBC, XML or ARXML content.</param>
    /// <param name="connectorIndex">Index of connector.</param>
    private void ImportFromFile(string file, int connectorIndex)
    {
      // Make list of entries for this connector and file - old entries are removed via iterator!
      List<CanIdFilterEntry> entriesToBeReplaced = new List<CanIdFilterEntry>();
      foreach (CanIdFilterEntry entry in this.calculator.CanIdRanges)
      {
        // Only entries that match both this connector and this file are handed to the importer.
        // Entries of the same file on other connectors are left as they are.
        if (entry.ConnectorIndex != connectorIndex)
          continue;

        // Assumes every entry has a non-null FileName.
        if (!entry.FileName.Equals(file))
          continue;

        entriesToBeReplaced.Add(entry);
      }

      this.importerHelper.SetupModel(entriesToBeReplaced);
      string fileTypeText;
      this.importerHelper.ImportViaDialog(this.Owner, this.defaultLookAndFeel, file, out fileTypeText);
      // A non-empty fileTypeText makes the import stop here and leaves the ranges unchanged.
      if (!String.IsNullOrEmpty(fileTypeText))
        return;

      // Our new list replaces previous entries - only new or modified items appear here
      this.ralvazaGridViewCanIdRanges.BeginDataUpdate();
      try
      {
        foreach (CanIdFilterEntry addEntry in this.importerHelper.CanIdsFromDbc)
        {
          // Imported entries take the connector they were imported for. -1 is the value used when
          // importing through the button.
          addEntry.ConnectorIndex = connectorIndex;
        }

        // Replaces this file's earlier entries for this connector with the entries just imported.
        this.calculator.ReplaceCanIdMessages(this.importerHelper.CanIdsFromDbc, file, connectorIndex);
      }
      finally
      {
        this.ralvazaGridViewCanIdRanges.EndDataUpdate();
      }

      this.UpdateEfficiency();
    }
    #endregion

    /// <summary>
    /// Recalculates the hardware filters from the current ranges and refreshes the filter grid. It
    /// is called after every change to the ranges.
    /// </summary>
    private void UpdateEfficiency()
    {
      // The filter grid is bound to the calculator's Filters list, so its updates are suspended
      // while that list is rebuilt.
      this.ralvazaGridViewFilter.BeginDataUpdate();
      try
      {
        this.calculator.Update();
      }
      finally
      {
        this.ralvazaGridViewFilter.EndDataUpdate();
      }
    }
  }
}
