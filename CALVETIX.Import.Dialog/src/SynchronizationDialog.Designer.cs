namespace CALVETIX.Import.Dialog
{
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.Utils;
    using DevExpress.Utils.Serializing;
    using CALVETIX.Visual.Controls;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.Data;
    using CALVETIX.Import.Handler;

    public class SynchronizationDialog : IPEForm
    {

        #region Private Model
        #region Contants
        private const string SynchronizationDialogLayoutFileName = "SynchronizationDialogLayout.xml";
        #endregion Contants
        #region Fields
        private readonly OptionsLayoutGrid gridLayoutOptions = new OptionsLayoutGrid();
        private string oldFileName = string.Empty;
        private string newFileName = string.Empty;
        #endregion Fields
        #region Initialization / Termination
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="differingProperties"> The properties to synchronize.</param>
        /// <param name="csvExportPath">The csv export dictory.</param>
        /// <param name="stdDlg">The dialog type (standard or neutral).</param>
        public SynchronizationDialog(System.Collections.Generic.List<SynchronizingProperty> differingProperties, string csvExportPath, bool stdDlg)
        {
            this.properties = differingProperties;
            this.gridLayoutOptions.StoreAppearance = true;
            this.gridLayoutOptions.StoreDataSettings = true;
            this.gridLayoutOptions.StoreVisualOptions = true;
            this.gridLayoutOptions.Columns.StoreAppearance = true;
            this.gridLayoutOptions.Columns.StoreLayout = true;
            this.gridLayoutOptions.Columns.AddNewColumns = true;
            this.gridLayoutOptions.Columns.RemoveOldColumns = true;
            this.InitializeComponent();

            this.ipeGridViewSyncObjects.GroupFormat = "{1}";
            this.ipeGridSyncObjects.DataSource = this.properties;
            this.ipeGridViewSyncObjects.ExpandAllGroups();
            this.ExportPath = csvExportPath;

            this.useStdDialog = stdDlg;
            this.RestoreDialogLayout();

            // Hide Layout initialization
            this.Opacity = 0;

        }

        protected override void OnShown(System.EventArgs e)
        {
            // Hide Layout initialization
            this.Opacity = 0;

            // Show Form
            base.OnShown(e);

            // Set focus, so form will be validated
            this.ipeButtonOK.Focus();

            // Set fixed maximum size of buttons dependend on their max. preferred size
            int maxWidth = System.Math.Max(this.ipeButtonOK.PreferredSize.Width, this.ipeButtonCancel.PreferredSize.Width);
            int maxHeight = System.Math.Max(this.ipeButtonOK.PreferredSize.Height, this.ipeButtonCancel.PreferredSize.Height);
            this.ipeButtonOK.MaximumSize = new System.Drawing.Size(maxWidth, maxHeight);
            this.ipeButtonCancel.MaximumSize = new System.Drawing.Size(maxWidth, maxHeight);

            // Set fixed maximum size of buttons dependend on the preferred size
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(this.layoutControlItem4.Size.Width, this.layoutControlItem4.Size.Height);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(this.layoutControlItem5.Size.Width, this.layoutControlItem5.Size.Height);
            this.ipeButtonSave.MaximumSize = new System.Drawing.Size(this.ipeButtonSave.PreferredSize.Width, this.ipeButtonSave.PreferredSize.Height);

            // Calculate header / filter / indicator height
            DevExpress.Utils.Drawing.SkinHeaderObjectPainter headerPainter = WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as DevExpress.Utils.Drawing.SkinHeaderObjectPainter;
            DevExpress.Utils.Drawing.SkinIndicatorObjectPainter indicatorPainter = WindowsFormsSettings.DefaultLookAndFeel.Painter.Indicator as DevExpress.Utils.Drawing.SkinIndicatorObjectPainter;
            float scaleFactor = WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? WindowsFormsSettings.TouchScaleFactor : 1f;
            int verticalSpacing = WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 8 : 4;
            System.Drawing.Size maxSize = new System.Drawing.Size(2048, 2048);
            System.Drawing.Size _textSize = System.Windows.Forms.TextRenderer.MeasureText("MMM", this.Appearance.Font, maxSize, System.Windows.Forms.TextFormatFlags.WordBreak);
            int headerHeight;
            int otherHeight;
            if (headerPainter != null && indicatorPainter != null)
            {
                headerHeight = _textSize.Height + (WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? headerPainter.Element.ActualInfo.TouchContentMargins.Height : headerPainter.Element.ActualInfo.ContentMargins.Height);
                otherHeight = (int)System.Math.Ceiling(_textSize.Height * scaleFactor) + (WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? indicatorPainter.Element.ActualInfo.TouchContentMargins.Height : indicatorPainter.Element.ActualInfo.ContentMargins.Height);
            }
            else
            {
                headerHeight = _textSize.Height + (WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 12 : 6);
                otherHeight = (int)System.Math.Ceiling((_textSize.Height * scaleFactor) + 6);
            }

            // Calculate minimum grid height for header, filter row and 2 more rows
            int totalHeight = (headerHeight) + (3 * otherHeight) + 20 + verticalSpacing;

            // Set grid minimum height, so that at least the header, the filter row and 2 rows are displayed
            this.ipeGridSyncObjects.MinimumSize = new System.Drawing.Size(this.ipeGridSyncObjects.MinimumSize.Width, System.Math.Max(this.ipeGridSyncObjects.MinimumSize.Height, totalHeight));
            this.ipeHelpEdit1.MaximumSize = new Size(0, _textSize.Height * 6);

            // Set minimum form width and height, so that nothing is hidden.
            maxWidth = this.layoutControlGroup1.MinSize.Width + (this.Size.Width - this.ClientSize.Width) + this.Padding.Horizontal;
            maxHeight = this.layoutControlGroup1.MinSize.Height + (this.Size.Height - this.ClientSize.Height) + this.Padding.Vertical;
            this.MinimumSize = new System.Drawing.Size(maxWidth > this.MinimumSize.Width ? maxWidth : this.MinimumSize.Width,
                                                       maxHeight > this.MinimumSize.Height ? maxHeight : this.MinimumSize.Height);

            // Show layout
            this.Opacity = 1.0f;
        }
        #endregion Initialization / Termination
        #endregion Private Model

        #region Public Interface
        #region Properties
        public bool ContainsDifferences { get { return this.properties.Count > 0; } }

        public string OldFileName
        {
            get
            {
                return this.oldFileName;
            }

            set
            {
                this.oldFileName = value;
                this.ipeHelpEdit1.Text = HelpTextStart + System.String.Format(HelpTextFormat, Properties.Resources.HELP_OLD_FILENAME, this.oldFileName, Properties.Resources.HELP_NEW_FILENAME, this.newFileName);
            }
        }

        public string NewFileName
        {
            get
            {
                return this.newFileName;
            }

            set
            {
                this.newFileName = value;
                this.ipeHelpEdit1.Text = HelpTextStart + System.String.Format(HelpTextFormat, Properties.Resources.HELP_OLD_FILENAME, this.oldFileName, Properties.Resources.HELP_NEW_FILENAME, this.newFileName);
            }
        }
        /// <summary>
        /// The export path
        /// </summary>
        public string ExportPath { get; private set; }
        #endregion Properties
        #region Methods
        private void SynchronizationDialog_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {

            // Reset all modified values, if user has canceled dialog
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing ||
                e.CloseReason == System.Windows.Forms.CloseReason.None)
            {
                if (this.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    foreach (SynchronizingProperty property in this.properties)
                    {
                        if (!property.Apply)
                        {
                            property.Object.ResetProperty(property);
                        }
                    }
                }
            }
        }

        private void ipeGridViewSyncObjects_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Set old and new value in bold, depending on whether it would be synchronized or not
            if (e.Column == this.ipeGridColumnOldValue || e.Column == this.ipeGridColumnNewValue)
            {
                int dataRowIndex = this.ipeGridViewSyncObjects.GetDataSourceRowIndex(e.RowHandle);
                if (dataRowIndex >= 0)
                {
                    bool applyChanges = (bool)this.ipeGridViewSyncObjects.GetRowCellValue(e.RowHandle, this.ipeGridColumnApply);
                    applyChanges = e.Column == this.ipeGridColumnNewValue ? applyChanges : !applyChanges;
                    e.Appearance.Font = new Font(e.Appearance.Font, applyChanges ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }

        private void ipeGridViewSyncObjects_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            // Disable check box and set fix value for properties, which are read-only
            if (e.Column == this.ipeGridColumnApply)
            {
                int dataRowIndex = this.ipeGridViewSyncObjects.GetDataSourceRowIndex(e.RowHandle);
                if (dataRowIndex < 0)
                {
                    return; // nothing special is to do
                }

                bool readOnly = ((System.Collections.Generic.List<SynchronizingProperty>)this.ipeGridSyncObjects.DataSource)[dataRowIndex].ReadOnly;
                if (readOnly)
                {
                    e.RepositoryItem = new RepositoryItemCheckEdit() { ReadOnly = true, Enabled = false };
                }
            }
        }

        private void ipeGridSyncObjects_ItemToolTip(object sender, ref GridItemToolTipEventArgs e)
        {
            if (!e.HitInfo.InRow)
            {
                return;
            }

            if (e.HitInfo.RowHandle == int.MinValue ||
                e.HitInfo.RowHandle == System.Int32.MinValue + 1 ||
                e.HitInfo.RowHandle == System.Int32.MinValue + 2 ||
                e.HitInfo.RowHandle < 0)
            {
                return;
            }

            if (e.HitInfo.Column != this.ipeGridColumnApply)
            {
                return;
            }

            int dataRowIndex = this.ipeGridViewSyncObjects.GetDataSourceRowIndex(e.HitInfo.RowHandle);
            SynchronizingProperty property = ((System.Collections.Generic.List<SynchronizingProperty>)this.ipeGridSyncObjects.DataSource)[dataRowIndex];

            if (property.ReadOnly)
            {
                e.ToolTip = string.Format(Properties.Resources.INFORMATION_DAQ_LIST_NOT_FOUND_DURING_SYNC_KEEP, property.Object.Name);
            }
        }

        private void ipeGridViewSyncObjects_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.ipeGridViewSyncObjects.FocusedColumn != this.ipeGridColumnApply)
            {
                return;
            }

            int dataRowIndex = this.ipeGridViewSyncObjects.GetDataSourceRowIndex(this.ipeGridViewSyncObjects.FocusedRowHandle);
            if (dataRowIndex < 0)
            {
                return; // nothing special is to do
            }

            bool readOnly = ((System.Collections.Generic.List<SynchronizingProperty>)this.ipeGridSyncObjects.DataSource)[dataRowIndex].ReadOnly;
            if (readOnly)
            {
                e.Cancel = true;
            }
        }

        private void ipeButtonSave_Click(object sender, System.EventArgs e)
        {
            string fileExtension;
            string fileName = AskForExportFile(out fileExtension);
            if (!System.String.IsNullOrEmpty(fileName))
            {
                var fileInfo = new System.IO.FileInfo(fileName);
                string path = fileInfo.DirectoryName;
                path = path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? fileInfo.DirectoryName : fileInfo.DirectoryName + System.IO.Path.DirectorySeparatorChar;
                this.ExportPath = path;

                if (fileExtension.Equals(CsvFileExtension))
                {
                    this.ExportCsv(fileName);
                }
                else
                {
                    DevExpress.XtraPrinting.HtmlExportOptions htmlExport = new DevExpress.XtraPrinting.HtmlExportOptions("UTF-8") { EmbedImagesInHTML = true,  };
                    this.ipeGridViewSyncObjects.Export(DevExpress.XtraPrinting.ExportTarget.Html, fileName, htmlExport);
                }
            }
        }

        private void ExportCsv(string fileName)
        {
            int applyColumVisibleIndex = this.ipeGridColumnApply.VisibleIndex;
            var collapsedRows = new System.Collections.Generic.List<int>();
            for (int groupRow = -1; this.ipeGridViewSyncObjects.GetChildRowCount(groupRow) > 0; groupRow--)
            {
                // If "Expand Group" is false, group row is collapsed
                if (!this.ipeGridViewSyncObjects.GetRowExpanded(groupRow))
                {
                    collapsedRows.Add(groupRow);
                }
            }

            try
            {
                // Export adjustings
                this.ipeGridColumnApply.VisibleIndex = -1;
                this.ipeGridColumnObjectId.GroupIndex = -1;
                this.ipeGridColumnObjectId.VisibleIndex = 0;
                this.ipeGridViewSyncObjects.Export(DevExpress.XtraPrinting.ExportTarget.Csv, fileName, new DevExpress.XtraPrinting.CsvExportOptions(";", System.Text.Encoding.UTF8, DevExpress.XtraPrinting.TextExportMode.Value));
            }
            finally
            {
                this.ipeGridColumnObjectId.VisibleIndex = -1;
                this.ipeGridColumnObjectId.GroupIndex = 0;
                this.ipeGridColumnApply.VisibleIndex = applyColumVisibleIndex;
                this.ipeGridViewSyncObjects.ExpandAllGroups();
                foreach (int groupRow in collapsedRows)
                {
                    this.ipeGridViewSyncObjects.CollapseGroupRow(groupRow);
                }
            }
        }

        private string AskForExportFile(out string fileExtension)
        {
            string csvFilter = Properties.Resources.DIFFERENCES_CSV_FILE_FILTER_NAME + CsvFileFilter;
            csvFilter = csvFilter + "|" + Properties.Resources.DIFFERENCES_HTML_FILE_FILTER_NAME + HtmlFileFilter;
            string containerName = string.Empty;
            fileExtension = CsvFileExtension;
            if (this.useStdDialog)
            {
                System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog()
                {
                    InitialDirectory = this.ExportPath,
                    Filter = csvFilter,
                    FilterIndex = 0,
                    CheckFileExists = false,
                    RestoreDirectory = true
                };
                using (saveDialog)
                {
                    if (containerName != string.Empty)
                    {
                        saveDialog.FileName = containerName;
                    }

                    saveDialog.Title = string.Empty;
                    if (saveDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    {
                        return string.Empty;
                    }

                    fileExtension = saveDialog.FilterIndex > 1 ? HtmlFileExtension : CsvFileExtension;
                    return saveDialog.FileNames[0];
                }
            }
            else
            {
                RALVAZAFileSaveDialog ipeSaveDialog = new RALVAZAFileSaveDialog()
                {
                    ApplicationName = string.Empty,
                    InitialDirectory = this.ExportPath,
                    Filter = csvFilter,
                    FilterIndex = 0,
                    CheckFileExists = false,
                    ShowHiddenAndSystemFiles = false
                };

                using (ipeSaveDialog)
                {
                    if (containerName != string.Empty)
                    {
                        ipeSaveDialog.InitialFileName = containerName;
                    }

                    ipeSaveDialog.AdaptToSkin(DevExpress.Skins.CommonSkins.GetSkin(this.LookAndFeel));
                    if (ipeSaveDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
                    {
                        return string.Empty;
                    }

                    fileExtension = ipeSaveDialog.FilterIndex > 1 ? HtmlFileExtension : CsvFileExtension;
                    return ipeSaveDialog.FileNames[0];
                }
            }
        }

        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [XtraSerializableProperty]
        public int FormWidth
        {
            get
            {
                return this.Width;
            }

            set
            {
                this.formWidth = value;
            }
        }


        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.ComponentModel.Browsable(false)]
        [XtraSerializableProperty]
        public int FormHeight
        {
            get
            {
                return this.Height;
            }

            set
            {
                this.formHeight = value;
            }
        }

        private void SynchronizationDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.SaveDialogLayout();
        }

        private void SaveDialogLayout()
        {
            // Clear Filter
            this.ipeGridViewSyncObjects.ActiveFilter.Clear();
            this.ipeGridViewSyncObjects.MRUFilters.Clear();
            this.ipeGridViewSyncObjects.FindFilterText = string.Empty;

            var serializer = new XmlXtraSerializer();
            XtraObjectInfo gridViewInfo = new XtraObjectInfo(LayoutFileGridViewName, this.ipeGridViewSyncObjects);
            XtraObjectInfo dialogInfo = new XtraObjectInfo(LayoutFileDialogName, this);
            XtraObjectInfo[] objects = new XtraObjectInfo[] { gridViewInfo, dialogInfo };
            string layoutFile = CALVETIX.Shared.ApplicationSettings.GetApplicationDataDirectory("UserSettings") + SynchronizationDialogLayoutFileName;
            serializer.SerializeObjects(objects, layoutFile, LayoutFileApplicationName, this.gridLayoutOptions);
        }

        private void RestoreDialogLayout()
        {
            string layoutFile = CALVETIX.Shared.ApplicationSettings.GetApplicationDataDirectory("UserSettings") + SynchronizationDialogLayoutFileName;
            if (System.IO.File.Exists(layoutFile))
            {
                try
                {
                    var serializer = new XmlXtraSerializer();
                    XtraObjectInfo gridViewInfo = new XtraObjectInfo(LayoutFileGridViewName, this.ipeGridViewSyncObjects);
                    XtraObjectInfo dialogInfo = new XtraObjectInfo(LayoutFileDialogName, this);
                    XtraObjectInfo[] objects = new XtraObjectInfo[] { gridViewInfo, dialogInfo };
                    this.ipeGridViewSyncObjects.OptionsView.ShowGroupPanel = false;
                    this.ipeGridViewSyncObjects.OptionsView.ShowRowNumbersInIndicatorColumn = false;
                    serializer.DeserializeObjects(objects, layoutFile, LayoutFileApplicationName, this.gridLayoutOptions);
                    this.Width = this.formWidth;
                    this.Height = this.formHeight;
                }
                catch (System.Exception)
                {
                }
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizationDialog));
            this.ipeGridSyncObjects = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewSyncObjects = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnObjectId = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnObjectType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnObjectName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnProperty = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnOldValue = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnNewValue = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnApply = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeButtonSave = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeHelpEdit1 = new CALVETIX.Visual.Controls.IPEHelpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSyncObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSyncObjects)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeGridSyncObjects
            // 
            resources.ApplyResources(this.ipeGridSyncObjects, "ipeGridSyncObjects");
            this.ipeGridSyncObjects.MainView = this.ipeGridViewSyncObjects;
            this.ipeGridSyncObjects.Name = "ipeGridSyncObjects";
            this.ipeGridSyncObjects.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewSyncObjects});
            this.ipeGridSyncObjects.ItemToolTip += new CALVETIX.Visual.Controls.IPEGrid.ItemToolTipEventHandler(this.ipeGridSyncObjects_ItemToolTip);
            // 
            // ipeGridViewSyncObjects
            // 
            this.ipeGridViewSyncObjects.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnObjectId,
            this.ipeGridColumnObjectType,
            this.ipeGridColumnObjectName,
            this.ipeGridColumnProperty,
            this.ipeGridColumnOldValue,
            this.ipeGridColumnNewValue,
            this.ipeGridColumnApply});
            this.ipeGridViewSyncObjects.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewSyncObjects.GridControl = this.ipeGridSyncObjects;
            this.ipeGridViewSyncObjects.GroupCount = 1;
            this.ipeGridViewSyncObjects.Name = LayoutFileGridViewName;
            this.ipeGridViewSyncObjects.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewSyncObjects.OptionsFilter.SupportCSVFileFilter = true;
            this.ipeGridViewSyncObjects.OptionsSelection.MultiSelect = true;
            this.ipeGridViewSyncObjects.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewSyncObjects.OptionsView.ColumnAutoWidth = true;
            this.ipeGridViewSyncObjects.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewSyncObjects.OptionsView.ShowIndicator = true;
            this.ipeGridViewSyncObjects.OptionsView.UserCanHideFilterRow = true;
            this.ipeGridViewSyncObjects.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridViewSyncObjects.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ipeGridColumnObjectId, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.ipeGridViewSyncObjects.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.ipeGridViewSyncObjects_CustomDrawCell);
            this.ipeGridViewSyncObjects.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ipeGridViewSyncObjects_CustomRowCellEdit);
            this.ipeGridViewSyncObjects.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ipeGridViewSyncObjects_ShowingEditor);
            // 
            // ipeGridColumnObjectId
            // 
            resources.ApplyResources(this.ipeGridColumnObjectId, "ipeGridColumnObjectId");
            this.ipeGridColumnObjectId.FieldName = "ObjectId";
            this.ipeGridColumnObjectId.Name = "ipeGridColumnObjectId";
            this.ipeGridColumnObjectId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridColumnObjectId.OptionsColumn.AllowMove = false;
            this.ipeGridColumnObjectId.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnObjectId.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnObjectId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ipeGridColumnObjectType
            // 
            resources.ApplyResources(this.ipeGridColumnObjectType, "ipeGridColumnObjectType");
            this.ipeGridColumnObjectType.FieldName = "ObjectType";
            this.ipeGridColumnObjectType.Name = "ipeGridColumnObjectType";
            this.ipeGridColumnObjectType.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnObjectName
            // 
            resources.ApplyResources(this.ipeGridColumnObjectName, "ipeGridColumnObjectName");
            this.ipeGridColumnObjectName.FieldName = "Name";
            this.ipeGridColumnObjectName.Name = "ipeGridColumnObjectName";
            this.ipeGridColumnObjectName.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnObjectName.SupportCSVFileFilter = true;
            // 
            // ipeGridColumnProperty
            // 
            resources.ApplyResources(this.ipeGridColumnProperty, "ipeGridColumnProperty");
            this.ipeGridColumnProperty.FieldName = "PropertyName";
            this.ipeGridColumnProperty.Name = "ipeGridColumnProperty";
            this.ipeGridColumnProperty.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnProperty.OptionsColumn.AllowMove = false;
            this.ipeGridColumnProperty.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnProperty.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnOldValue
            // 
            resources.ApplyResources(this.ipeGridColumnOldValue, "ipeGridColumnOldValue");
            this.ipeGridColumnOldValue.FieldName = "OldValueString";
            this.ipeGridColumnOldValue.Name = "ipeGridColumnOldValue";
            this.ipeGridColumnOldValue.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnOldValue.OptionsColumn.AllowMove = false;
            this.ipeGridColumnOldValue.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnOldValue.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnOldValue.OptionsFilter.AllowAutoFilter = false;
            this.ipeGridColumnOldValue.OptionsFilter.AllowFilter = false;
            // 
            // ipeGridColumnNewValue
            // 
            resources.ApplyResources(this.ipeGridColumnNewValue, "ipeGridColumnNewValue");
            this.ipeGridColumnNewValue.FieldName = "NewValueString";
            this.ipeGridColumnNewValue.Name = "ipeGridColumnNewValue";
            this.ipeGridColumnNewValue.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnNewValue.OptionsColumn.AllowMove = false;
            this.ipeGridColumnNewValue.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnNewValue.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnNewValue.OptionsFilter.AllowAutoFilter = false;
            this.ipeGridColumnNewValue.OptionsFilter.AllowFilter = false;
            // 
            // ipeGridColumnApply
            // 
            resources.ApplyResources(this.ipeGridColumnApply, "ipeGridColumnApply");
            this.ipeGridColumnApply.FieldName = "Apply";
            this.ipeGridColumnApply.Name = "ipeGridColumnApply";
            this.ipeGridColumnApply.OptionsColumn.AllowShowHide = false;
            // 
            // ipeButtonOK
            // 
            this.ipeButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeButtonSave);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeHelpEdit1);
            this.ipeLayout1.Controls.Add(this.ipeGridSyncObjects);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1050, 190, 454, 503);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonSave
            // 
            resources.ApplyResources(this.ipeButtonSave, "ipeButtonSave");
            this.ipeButtonSave.Name = "ipeButtonSave";
            this.ipeButtonSave.StyleController = this.ipeLayout1;
            this.ipeButtonSave.Click += new System.EventHandler(this.ipeButtonSave_Click);
            // 
            // ipeButtonCancel
            // 
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeHelpEdit1
            // 
            this.ipeHelpEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(this.ipeHelpEdit1, "ipeHelpEdit1");
            this.ipeHelpEdit1.Name = "ipeHelpEdit1";
            this.ipeHelpEdit1.ShowCaption = false;
            this.ipeHelpEdit1.VerticalScrollbarVisibility = true;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(528, 356);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeGridSyncObjects;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(528, 268);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeHelpEdit1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 268);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(528, 56);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeButtonSave;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 324);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(82, 32);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ipeButtonOK;
            this.layoutControlItem4.Location = new System.Drawing.Point(358, 324);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ipeButtonCancel;
            this.layoutControlItem5.Location = new System.Drawing.Point(443, 324);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(82, 324);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(276, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SynchronizationDialog
            // 
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.Name = LayoutFileDialogName;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SynchronizationDialog_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SynchronizationDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSyncObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSyncObjects)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        #endregion Methods
        #endregion Public Interface
        #region Private Model
        #region Contants
        /// <summary>
        /// Csv file extension
        /// </summary>
        private const string CsvFileExtension = ".csv";

        /// <summary>
        /// Csv file filter
        /// </summary>
        private const string CsvFileFilter = " (*.csv)|*.csv";

        /// <summary>
        /// Html file extension
        /// </summary>
        private const string HtmlFileExtension = ".html";

        /// <summary>
        /// Html file filter
        /// </summary>
        private const string HtmlFileFilter = " (*.html)|*.html";
        /// <summary>
        /// The layout file Application Name
        /// </summary>
        private const string LayoutFileApplicationName = "IPEmotion";
        /// <summary>
        /// The layout file Grid View Name
        /// </summary>
        private const string LayoutFileGridViewName = "ipeGridViewSyncObjects";

        /// <summary>
        /// The layout file Dialog Name
        /// </summary>
        private const string LayoutFileDialogName = "SynchronizationDialog";

        /// <summary>
        /// The start of the help text (html header)
        /// </summary>
        private const string HelpTextStart = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><style type=\"text/css\">body {font:normal 8.25pt Tahoma;text-align:left;text-indent:0pt;padding:0pt 0pt 0pt 0pt;margin:4pt 4pt 4pt 2pt;}p {line-height:1.2em;margin-top:0em;margin-bottom:0em} span {font-weight:bold}</style></head>";

        /// <summary>
        /// The format of the help text body
        /// </summary>
        private const string HelpTextFormat = "<body><p><span>{0}</span> {1}<br /><span>{2}</span> {3}</p></body></html>";
        #endregion Contants
        #region Fields
        private readonly System.Collections.Generic.List<SynchronizingProperty> properties;
        private readonly bool useStdDialog;
        private int formWidth;
        private int formHeight;
        private System.ComponentModel.IContainer components;
        private IPEGridView ipeGridViewSyncObjects;
        private IPEGrid ipeGridSyncObjects;
        private IPEGridColumn ipeGridColumnObjectName;
        private IPEGridColumn ipeGridColumnProperty;
        private IPEGridColumn ipeGridColumnOldValue;
        private IPEGridColumn ipeGridColumnNewValue;
        private IPEGridColumn ipeGridColumnApply;
        private IPEGridColumn ipeGridColumnObjectType;
        private IPEGridColumn ipeGridColumnObjectId;
        private IPEButton ipeButtonOK;
        private IPEButton ipeButtonCancel;
        private IPEButton ipeButtonSave;
        private IPEHelpEdit ipeHelpEdit1;
        private IPELayout ipeLayout1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem1;
        #endregion
        #endregion Private Model
    }
}
