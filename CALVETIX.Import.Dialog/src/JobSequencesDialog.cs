/*
 * Lets the user build diagnostic job sequences by adding services from a grouped list of available
 * services, while showing a help text for the focused service. Init stores the factory, wraps each
 * imported service in a DiagnosticJobProxy, binds the grid to that list and restores the saved
 * layout. Three editors are chained by focus events: the sequences editor feeds the sequence
 * editor, which feeds the parameters editor. A service can be added with the add button, by
 * double-click, or by dragging its proxy. When the form closes, the grid and splitter layout is
 * written to an XML file in the user settings directory, and the next Init reads it back.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

#endregion

namespace CALVETIX.Import.Dialog
{
    #region JobSequencesDialog

    /// <summary>
    /// Dialog for import of diagnostic job sequences 
    /// </summary>
    public class JobSequencesDialog : IPEForm
    {
        #region declarations

        /// <summary>
        /// True when the factory returned no diagnostic response parameter. It is passed to every
        /// editor and proxy that takes an appearance flag.
        /// </summary>
        private bool oldEditorUserAppearance;

        /// <summary>
        /// Stored by Init and passed on to the sequences editor, which is its only use here.
        /// </summary>
        private IAcquisitionFactory factoryInterface;

        /// <summary>
        /// The available-services grid is bound to this list, and data source row indices index
        /// into it.
        /// </summary>
        private readonly List<DiagnosticJobProxy> availableServices = new List<DiagnosticJobProxy>();

        /// <summary>
        /// The same option set is passed to both SerializeObjects and DeserializeObjects, so saving
        /// and restoring cover the same settings.
        /// </summary>
        private readonly OptionsLayoutGrid gridLayoutOptions = new OptionsLayoutGrid();

        /// <summary>
        /// Appended to the user settings directory path when saving and when restoring.
        /// </summary>
        private const string DialogLayoutFileName = "PDXImportDialogLayout.xml";

        /// <summary>
        /// Backing fields for FormWidth and FormHeight. They hold deserialized values until
        /// RestoreDialogLayout assigns them to the form.
        /// </summary>
        private int formWidth;
        private int formHeight;

        /// <summary>
        /// Each collapsed flag and splitter position pair below works the same way for one of the
        /// three split containers.
        /// </summary>
        private bool panel1Collapsed;
        private int spliter1Position;

        private bool panel2Collapsed;
        private int spliter2Position;

        private bool panel3Collapsed;
        private int spliter3Position;

        /// <summary>
        /// Defines the body font and margins, plus the bold "service" and "sid" classes used by the
        /// spans in SetHelpText.
        /// </summary>
        private const string cssText = @"<style type=""text/css"">" +
                                       "body {" +
                                       "font:normal 8.25pt Tahoma; " +
                                       "text-align:left;" +
                                       "text-indent:0pt;" +
                                       "padding:0pt 0pt 0pt 0pt;" +
                                       "margin:4pt 4pt 4pt 2pt;" +
                                       "}" +
                                       "p {" +
                                       "line-height:1.2em;" +
                                       "margin-top:0em;" +
                                       "margin-bottom:0em" +
                                       "}" +
                                       ".service {" +
                                       "font-weight:bold" +
                                       "}" +
                                       ".sid {" +
                                       "font-weight:bold" +
                                       "}" +
                                       "</style>";

        /// <summary>
        /// The header leaves a paragraph open, and SetHelpText appends its own paragraphs after it.
        /// </summary>
        private const string htmlTextHeader =
            "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">"
            + "\r\n"
            + "<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><title>PDX import</title>"
            + cssText
            + "</head><body><p>";

        /// <summary>
        /// Closes the body and html elements opened by htmlTextHeader.
        /// </summary>
        private const string htmlTextTrailer =
            "<p></body></html>";

        /// <summary>
        /// Set on MouseDown to the pressed data row, or null when the press was outside one.
        /// </summary>
        private GridHitInfo hitInfo;
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public JobSequencesDialog()
        {
            // Creates the controls and subscribes the event handlers that the rest of the class
            // depends on.
            this.InitializeComponent();

            // gridview layout options
            this.gridLayoutOptions.StoreAppearance = false;
            // Column layouts and the data and visual settings are stored, but appearance is not.
            // On restore, grid columns missing from the file are kept and file columns missing
            // from the grid are dropped.
            this.gridLayoutOptions.StoreDataSettings = true;
            this.gridLayoutOptions.StoreVisualOptions = true;
            this.gridLayoutOptions.Columns.StoreAppearance = false;
            this.gridLayoutOptions.Columns.StoreLayout = true;
            this.gridLayoutOptions.Columns.AddNewColumns = true;
            this.gridLayoutOptions.Columns.RemoveOldColumns = true;
            
            // The form stays invisible until OnShown has fixed the button sizes and the minimum
            // size, so the user never sees it resize. OnShown sets the opacity back to 1.
            Opacity = 0;
        }

        #endregion

        #region dialog world

        /// <summary>
        /// OnShown 
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // The base call raises the Shown event before any sizing is done here.
            base.OnShown(e);

            this.ipeButtonOk.Focus();

            // Both buttons get the larger of the two preferred widths and heights. Setting the
            // maximum equal to the minimum fixes that size.
            int newWidth = Math.Max(this.ipeButtonOk.PreferredSize.Width, this.ipeButtonCancel.PreferredSize.Width);
            // For example, preferred sizes of 75x23 for OK and 90x21 for Cancel give both buttons
            // 90x23.
            int newHeight = Math.Max(this.ipeButtonOk.PreferredSize.Height, this.ipeButtonCancel.PreferredSize.Height);

            this.ipeButtonOk.MinimumSize = new System.Drawing.Size(newWidth, newHeight);
            this.ipeButtonOk.MaximumSize = this.ipeButtonOk.MinimumSize;

            this.ipeButtonCancel.MinimumSize = new System.Drawing.Size(newWidth, newHeight);
            this.ipeButtonCancel.MaximumSize = this.ipeButtonCancel.MinimumSize;

            // Fixing the button items and the spacer at their minimum size gives all extra width
            // to the other layout items.
            this.layoutControlItem4.MaxSize = this.layoutControlItem4.MinSize;
            this.layoutControlItem5.MaxSize = this.layoutControlItem5.MinSize;
            this.emptySpaceItem1.MaxSize = this.emptySpaceItem1.MinSize;

            // The required outer size is the layout minimum plus the window frame plus the
            // padding. For example, a minimum width of 600, a frame of 16 and no padding gives
            // 616.
            int needWidth = this.layoutControlGroup1.MinSize.Width + (this.Size.Width - this.ClientSize.Width) + this.Padding.Horizontal;
            int needHeight = this.layoutControlGroup1.MinSize.Height + (this.Size.Height - this.ClientSize.Height) + this.Padding.Vertical;

            // The minimum size is only ever raised, never lowered.
            if (this.MinimumSize.Width < needWidth || this.MinimumSize.Height < needHeight)
            {
                this.MinimumSize = new System.Drawing.Size(Math.Max(needWidth, this.MinimumSize.Width),
                                                           Math.Max(needHeight, this.MinimumSize.Height));
            }
            this.Opacity = 1.0;

            // This check comes after the opacity is restored, so the form becomes visible even
            // when there is no sequence editor.
            if (this.jobSequenceEditor is null)
            {
                return;
            }

            // The parameter grid is filled for whatever service the sequence editor has selected
            // when the form is shown.
            IDiagnosticJob selectedJob = this.jobSequenceEditor.SelectedService;
            this.jobParametersEditor.SetJob(selectedJob);

        }

        /// <summary>
        /// Init dialog
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="protocol"></param>
        /// <param name="sequences"></param>
        /// <param name="services"></param>
        /// <param name="factory"></param>
        public void Init(string fileName, ProtocolTypes protocol,
                         List<IDiagnosticJobSequence> sequences, List<IDiagnosticJob> services,
                         IAcquisitionFactory factory)
        {
            // A null factory also falls into the catch below, because the call on it throws.
            this.factoryInterface = factory;

            try
            {
                // When the factory returns null, the editors and proxies are told to use the older
                // appearance. When the call throws, the newer appearance is used.
                this.oldEditorUserAppearance = factory.CreateDiagnosticResponseParameter() is null;
            }
            catch (Exception)
            {
                this.oldEditorUserAppearance = false;
            }

            // The label trims long paths with an ellipsis in the middle of the path.
            this.ipeLabelSourceFilePath.Text = fileName;

            this.jobSequencesEditor.Init(sequences, this.factoryInterface);

            // Only the protocol and the appearance flag are set here. The sequence itself arrives
            // later through jobSequencesEditor_FocusedRowChanged.
            this.jobSequenceEditor.Init(protocol, this.oldEditorUserAppearance);

            // The parameters editor stays empty until a service is selected in the sequence
            // editor.
            this.jobParametersEditor.SetJob(null);

            // add all available services to available service list
            List<string> functionalClasses = new List<string>();

            // The foreach casts each element to ImportedDiagnosticJob, so an element of any other
            // IDiagnosticJob type throws InvalidCastException.
            foreach (ImportedDiagnosticJob protoService in services)
            {
                // Each proxy carries the protocol and the appearance flag, so every row is shown
                // the same way.
                DiagnosticJobProxy proxyService = new DiagnosticJobProxy(protoService, protocol, this.oldEditorUserAppearance);

                this.availableServices.Add(proxyService);
                // Each functional class is counted once, no matter how many services share it.
                if (functionalClasses.Contains(protoService.FunctionalClass) == false)
                {
                    functionalClasses.Add(protoService.FunctionalClass);
                }
            }

            // The grid is bound only after the list is complete, so its first display already
            // holds every service.
            this.ipeGridAvailableServices.DataSource = this.availableServices;

            // set grouping expand option
            this.ipeGridViewAvailableServices.OptionsBehavior.AutoExpandAllGroups = (functionalClasses.Count <= 1);

            // The layout is restored after binding, so saved sorting, grouping and column settings
            // are applied to the loaded rows.
            RestoreDialogLayout();
        }

        /// <summary>
        /// jobSequencesEditor_FocusedRowChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobSequencesEditor_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Events from any sender other than a JobSequencesEditor are ignored.
            JobSequencesEditor editor = sender as JobSequencesEditor;
            if (editor is null)
            {
                return;
            }

            // The selected sequence can be null, and it is passed on to the sequence editor as it
            // is.
            IDiagnosticJobSequence selectedSequnce = editor.SelectedJobSequence;

            this.jobSequenceEditor.SetSequence(selectedSequnce, this.oldEditorUserAppearance);

            // Switching sequences changes the result of CanAddService, so the add button is
            // re-evaluated here.
            this.ipeButtonAddService.Enabled = this.CanAddService;
        }

        /// <summary>
        /// jobSequenceEditor_FocusedRowChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jobSequenceEditor_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Events from any sender other than a JobSequenceEditor are ignored.
            JobSequenceEditor editor = sender as JobSequenceEditor;
            if (editor is null)
            {
                return;
            }

            IDiagnosticJob selectedService = editor.SelectedService;

            // Each focus change in the sequence editor refills the parameter grid for the newly
            // selected service.
            this.jobParametersEditor.SetJob(selectedService);
        }

        /// <summary>
        /// add button was clicked
        /// </summary>
        private void ipeButtonAddService_Click(object sender, EventArgs e)
        {
            // check if focus is valid
            if (this.ipeGridViewAvailableServices.FocusedRowHandle < 0)
            {
                // A negative handle means a group row, the auto-filter row, or no focus at all.
                return;
            }

            // requested source view
            int srcRowIndex = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(this.ipeGridViewAvailableServices.FocusedRowHandle);

            // if row index < 0: no available service assigned to current row
            if (srcRowIndex < 0)
            {
                return;
            }

            // add corresponding service to sequence
            ImportedDiagnosticJob job = new ImportedDiagnosticJob(this.availableServices[srcRowIndex].Service, true);
            // A new ImportedDiagnosticJob is built from the proxy's service, with true as its
            // second argument. That new object, not the proxy or the shared service, is added to
            // the sequence.
            this.jobSequenceEditor.AddJob(job);
        }

        /// <summary>
        /// Adds the focused service on double-click, using the same checks as CanAddService.
        /// </summary>
        private void ipeGridViewAvailableServices_DoubleClick(object sender, EventArgs e)
        {
            // no job sequence selected?
            if (this.CanAddService is false)
            {
                return;
            }

            // requested source view
            int srcRowIndex = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(this.ipeGridViewAvailableServices.FocusedRowHandle);

            // A group row has no data source index, so double-clicking a group header adds
            // nothing.
            if (srcRowIndex >= 0)
            {
                // The add logic is reused from the button handler, which rechecks the focused row
                // itself.
                this.ipeButtonAddService_Click(this, new EventArgs());
            }
        }

        /// <summary>
        /// ipeGridViewAvailableServices_FocusedRowChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ipeGridViewAvailableServices_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The help text is updated before the early return, so it follows focus even when no
            // sequence is selected.
            SetHelpText(e.FocusedRowHandle);

            // no job sequence selected?
            if (!this.CanAddService)
            {
                this.ipeButtonAddService.Enabled = false;
                return;
            }
            // requested source view
            int srcRowIndex = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(this.ipeGridViewAvailableServices.FocusedRowHandle);

            // For example, a focused data row that maps to list index 3 enables the button, and a
            // row with no source index disables it.
            this.ipeButtonAddService.Enabled = srcRowIndex >= 0;
        }

        /// <summary>
        /// can add a service to a job sequenec
        /// </summary>
        private bool CanAddService
        {
            // Used by the focus handlers to set the add button state, and by the double-click
            // handler as a gate.
            get
            {
                // Adding requires both a focused data row (group rows have negative handles) and a
                // selected sequence.
                return this.ipeGridViewAvailableServices.FocusedRowHandle >= 0 && (this.jobSequencesEditor.SelectedJobSequence is not null);
            }
        }

        #endregion

        #region dialog layout

        /// <summary>
        /// Each layout property reads the live control value, so saving captures the current state.
        /// The setter only stores into a backing field, which RestoreDialogLayout applies after
        /// every object has been deserialized.
        /// </summary>
        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int FormWidth
        {
            get { return this.Width; }
            set { this.formWidth = value; }
        }

        /// <summary>
        /// The serializer writes each property marked XtraSerializableProperty under its own name,
        /// inside the "ImportDialog" entry. Renaming one of these properties loses its saved value.
        /// </summary>
        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int FormHeight
        {
            get { return this.Height; }
            set { this.formHeight = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Panel1Collapsed
        {
            // Saving reads the live collapsed state of the left-hand split container, which holds
            // the sequences editor.
            get { return this.ipeSplitContainer1.Collapsed; }
            set { this.panel1Collapsed = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Spliter1Position
        {
            get { return this.ipeSplitContainer1.SplitterPosition; }
            set { this.spliter1Position = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Panel2Collapsed
        {
            // Second container: sequence editor above the parameters editor.
            get { return this.ipeSplitContainer2.Collapsed; }
            set { this.panel2Collapsed = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Spliter2Position
        {
            get { return this.ipeSplitContainer2.SplitterPosition; }
            set { this.spliter2Position = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool Panel3Collapsed
        {
            // Third container: sequence and parameters area on one side, available services on the
            // other.
            get { return this.ipeSplitContainer3.Collapsed; }
            set { this.panel3Collapsed = value; }
        }

        [XtraSerializableProperty]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public int Spliter3Position
        {
            get { return this.ipeSplitContainer3.SplitterPosition; }
            set { this.spliter3Position = value; }
        }

        /// <summary>
        /// Runs on every close, whether the dialog was accepted or cancelled.
        /// </summary>
        private void JobSequencesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A minimized window would report its minimized Width and Height, so the layout is not
            // saved in that state.
            if (WindowState == FormWindowState.Minimized)
            {
                return;
            }

            // Saving clears the available-services filter and the find text as a side effect.
            SaveDialogLayout();
        }

        /// <summary>
        /// These names are the keys in the layout file. Renaming one means a previously saved
        /// layout for that object is no longer found.
        /// </summary>
        private XtraObjectInfo[] ObjectsToSerialize
        {
            get
            {
                // The available-services grid is stored under its control name, and the three
                // editors below are stored through their grid views.
                XtraObjectInfo objectInfo1 = new XtraObjectInfo("ipeGridViewAvailableServices", this.ipeGridViewAvailableServices);
                XtraObjectInfo objectInfo2 = new XtraObjectInfo("jobSequencesEditorGridView", this.jobSequencesEditor.GridView);
                XtraObjectInfo objectInfo3 = new XtraObjectInfo("jobSequenceEditor", this.jobSequenceEditor.GridView);
                XtraObjectInfo objectInfo4 = new XtraObjectInfo("jobParametersEditor", this.jobParametersEditor.GridView);
                // The form itself is stored, so the size and splitter properties are saved through
                // their getters and restored through their setters.
                XtraObjectInfo objectInfo5 = new XtraObjectInfo("ImportDialog", this);
                return new XtraObjectInfo[] { objectInfo1, objectInfo2, objectInfo3, objectInfo4, objectInfo5 };
            }
        }

        /// <summary>
        /// These defaults are set before deserializing, so any setting missing from the file ends
        /// up in this state rather than the designer state.
        /// </summary>
        private void PrepareForRestoreDialogLayout()
        {
            // These three defaults only matter when the layout file exists, because
            // RestoreDialogLayout calls this method only in that case.
            this.ipeGridViewAvailableServices.OptionsView.ShowGroupPanel = false;
            this.ipeGridViewAvailableServices.OptionsView.ShowRowNumbersInIndicatorColumn = false;
            this.ipeGridColumnAvailableServicesComment.Visible = false;
        }

        /// <summary>
        /// Called only by SaveDialogLayout. It strips the transient filter state from the
        /// available-services grid.
        /// </summary>
        private void PrepareForRestoreSaveLayout()
        {
            // The active filter, the recently used filters and the find-panel text are each
            // cleared separately.
            this.ipeGridViewAvailableServices.ActiveFilter.Clear();
            this.ipeGridViewAvailableServices.MRUFilters.Clear();
            this.ipeGridViewAvailableServices.FindFilterText = String.Empty;
        }

        private void SaveDialogLayout()
        {
            // The active filter, the MRU filters and the find text are cleared first so that they
            // are never written into the saved layout.
            PrepareForRestoreSaveLayout();

            // Each editor clears its own grid's transient state, in the same order as on restore.
            this.jobSequencesEditor.PrepareForRestoreSaveLayout();

            this.jobSequenceEditor.PrepareForRestoreSaveLayout();

            this.jobParametersEditor.PrepareForRestoreSaveLayout();

            // The same directory lookup is used by RestoreDialogLayout, so both methods resolve to
            // the same file.
            string directoryPath = ApplicationSettings.GetApplicationDataDirectory("UserSettings");

            // The directory and the file name are joined with no separator, so the returned
            // directory path must already end with one.
            string fileName = directoryPath + JobSequencesDialog.DialogLayoutFileName;

            DevExpress.Utils.Serializing.XmlXtraSerializer serializer = new DevExpress.Utils.Serializing.XmlXtraSerializer();

            XtraObjectInfo[] objectsToSerialize = ObjectsToSerialize;

            // The same restriction string must be passed to SerializeObjects and
            // DeserializeObjects, or the saved layout will not be read back.
            string restrictionString = "IPEmotion";
            // gridLayoutOptions decides which grid settings are written to the file.
            serializer.SerializeObjects(objectsToSerialize, fileName, restrictionString, this.gridLayoutOptions);
        }

        private void RestoreDialogLayout()
        {
            string directoryPath = ApplicationSettings.GetApplicationDataDirectory("UserSettings");

            string fileName = directoryPath + JobSequencesDialog.DialogLayoutFileName;
            // With no saved file, the designer layout stays in place and the defaults in
            // PrepareForRestoreDialogLayout are not applied.
            if (File.Exists(fileName))
            {
                try
                {
                    // The defaults are set inside the try, so an exception from any editor's
                    // preparation also ends the restore silently.
                    PrepareForRestoreDialogLayout();

                    this.jobSequencesEditor.PrepareForRestoreDialogLayout();

                    this.jobSequenceEditor.PrepareForRestoreDialogLayout();

                    this.jobParametersEditor.PrepareForRestoreDialogLayout();

                    DevExpress.Utils.Serializing.XmlXtraSerializer serializer = new DevExpress.Utils.Serializing.XmlXtraSerializer();

                    XtraObjectInfo[] objectsToSerialize = ObjectsToSerialize;

                    // DeserializeObjects calls the property setters above, which only fill the
                    // backing fields.
                    string restrictionString = "IPEmotion"; serializer.DeserializeObjects(objectsToSerialize, fileName, restrictionString, this.gridLayoutOptions);

                    // The deserialized values reach the form and the splitters only here, after
                    // DeserializeObjects returns. Each splitter's collapsed state is set before
                    // its position.
                    this.Width = this.formWidth;
                    // The form size is applied before the splitters, so their positions are set
                    // within the final form size.
                    this.Height = this.formHeight;

                    this.ipeSplitContainer1.Collapsed = this.panel1Collapsed;
                    this.ipeSplitContainer1.SplitterPosition = this.spliter1Position;

                    this.ipeSplitContainer2.Collapsed = this.panel2Collapsed;
                    this.ipeSplitContainer2.SplitterPosition = this.spliter2Position;

                    this.ipeSplitContainer3.Collapsed = this.panel3Collapsed;
                    this.ipeSplitContainer3.SplitterPosition = this.spliter3Position;
                }
                catch (Exception)
                {
                    // ignore exception
                }
                finally
                {
                    // The group panel is hidden after every restore attempt, even if the file
                    // turned it on or deserializing failed.
                    this.ipeGridViewAvailableServices.OptionsView.ShowGroupPanel = false;
                }
            }
        }

        /// <summary>
        /// Shows only the group value in group rows, without the row count.
        /// </summary>
        private void ipeGridViewAvailableServices_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            // Returning the group value alone drops the row count that the grid appends to group
            // text.
            if (e.Info is not DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info)
            {
                // Any other row info keeps the grid's default group text.
                return;
            }

            // remove (xx) from text
            info.GroupText = info.GroupValueText;
        }
        /// <summary>
        /// Replaces the name cell's display text with the job ident, the tester bytes and the name,
        /// while the underlying cell value stays unchanged.
        /// </summary>
        private void ipeGridViewAvailableServices_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // avoid too many display texts
            if (e.RowHandle < 0 || e.RowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle
                || e.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle 
                || e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
            {
                // Special rows such as group, filter and new-item rows keep their default text.
                return;
            }

            // just process name column
            if (e.Column != this.ipeGridColumnAvailableServicesName)
            {
                // Only the name column is rewritten. The other columns show their bound values.
                return;
            }

            // requested source view
            int index = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(e.RowHandle);
            if (index < 0)
            {
                return;
            }

            // The data source index maps directly into availableServices because the grid is bound
            // to that list.
            DiagnosticJobProxy proxy = this.availableServices[index];

            string testerParameters = "";

            // A service with no parameters gets an empty tester byte string.
            if (proxy.Service.ParameterList.Count > 0)
            {
                // Bytes are collected only from the leading run of parameters. The first parameter
                // that is not an ODX parameter, has DATA_ID semantics or has a null value ends the
                // loop.
                foreach (IDiagnosticJobParameter param in proxy.Service.ParameterList)
                {
                    if (param is not IOdxDiagnosticParam odxParam)
                    {
                        // A parameter without ODX information ends the byte collection at that
                        // point.
                        break;
                    }

                    if (odxParam.Semantic == OdxParamSemantic.DATA_ID)
                    {
                        break;
                    }

                    if (param.Value is null)
                    {
                        break;
                    }

                    // Every byte of the value is written, however long the value is.
                    foreach (byte b in param.Value)
                    {
                        // Each byte is written as two hex digits followed by U+2008. For example,
                        // values {01} and {02,03} give "01 02 03 ", each byte followed by U+2008.
                        testerParameters += string.Format("{0:X2}" + "\u2008", b);
                    }
                }
            }
            // The cell shows the job ident, then the tester bytes, then the name. For example,
            // ident 0x22 with bytes 01 and name X gives "22", U+2001, "01", U+2008, " -", U+2008,
            // space, "X".
            e.DisplayText = $"{proxy.JobIdent:X2}" + "\u2001" + $"{testerParameters}" + " -" + "\u2008 " + $"{e.CellValue}";
        }

        /// <summary>
        /// Rebuilds the HTML in the help panel for the focused available service.
        /// </summary>
        private void SetHelpText(int selectedRow)
        {
            // A negative row, such as a group row or no focus, goes straight to the general help
            // text.
            if (selectedRow >= 0)
            {
                // The selectedRow parameter only decides whether to look for a service. The index
                // itself comes from the currently focused row.
                int index = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(this.ipeGridViewAvailableServices.FocusedRowHandle);
                if (index >= 0)
                {
                    DiagnosticJobProxy proxy = this.availableServices[index];
                    // For example, a JobIdent of 0x22 gives "SID: 22" followed by two non-breaking
                    // spaces and the SID name.
                    this.ipeHelpEdit.Text = htmlTextHeader +
                        "<p><span class=\"service\">" + proxy.Name + "</span></p>" +
                        $"<p><span class=\"sid\">SID: {proxy.JobIdent:X2}&nbsp;&nbsp;{proxy.SidName}</span></p>" +
                        "<p>" + proxy.Comment + "</p>" +
                        htmlTextTrailer;
                    // Returning here keeps the general text below from replacing the service text.
                    return;
                }
            }

            // The general help text is shown when the focused row is a group row or maps to no
            // list entry.
            this.ipeHelpEdit.Text = htmlTextHeader + Resources.HELP_TEXT_PDX_IMPORT_GENERAL + htmlTextTrailer;
        }

        #endregion

        #region grid with dragging capability

        /// <summary>
        /// Records where the press happened, so that MouseMove can measure the drag distance from
        /// that point.
        /// </summary>
        private void ipeGridAvailableServices_MouseDown(object sender, MouseEventArgs e)
        {
            // A press outside a data row clears hitInfo, so the following MouseMove never starts a
            // drag.
            this.hitInfo = this.ipeGridViewAvailableServices.CalcHitInfo(new Point(e.X, e.Y));
            if (this.hitInfo.RowHandle < 0)
            {
                this.hitInfo = null;
            }
        }

        /// <summary>
        /// Starts a drag only with the left button held, after a press on a data row, and while a
        /// sequence is selected.
        /// </summary>
        private void ipeGridAvailableServices_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.hitInfo is null)
            {
                return;
            }

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            // valid row in grid
            if (this.hitInfo.RowHandle < 0)
            {
                return;
            }

            // available-service dragging only possible if a job-sequence is selected
            if (this.jobSequencesEditor.SelectedJobSequence is null)
            {
                return;
            }

            // requested source view
            Rectangle dragRect = new Rectangle(new Point(this.hitInfo.HitPoint.X - SystemInformation.DragSize.Width / 2,
                                               this.hitInfo.HitPoint.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);
            // For example, with a drag size of 4x4 and a press at (100,50), the rectangle spans x
            // 98 to 101. Moving to x 102 leaves it and starts the drag.
            if (dragRect.Contains(new Point(e.X, e.Y)) is false)
            {
                int srcRowIndex = this.ipeGridViewAvailableServices.GetDataSourceRowIndex(this.hitInfo.RowHandle);

                DiagnosticJobProxy selectedService = this.availableServices[srcRowIndex];
                // The proxy itself is the drag payload, so the drop target receives a
                // DiagnosticJobProxy.
                this.ipeGridAvailableServices.DoDragDrop(selectedService, DragDropEffects.Copy | DragDropEffects.Move);
            }

        }

        /// <summary>
        /// Over the available-services grid, a dragged proxy shows the Move effect.
        /// </summary>
        private void ipeGridAvailableServices_DragOver(object sender, DragEventArgs e)
        {
            // Only DiagnosticJobProxy data is accepted. Anything else shows the no-drop effect.
            if ((DiagnosticJobProxy)e.Data.GetData(typeof(DiagnosticJobProxy)) is null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.Move;
        }

        #endregion

        #region private

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components that are not child controls, and
            // they are disposed together with the form.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the nested layout. Split container 1 holds the sequences editor and split
        /// container 3. Container 3 holds split container 2, with the sequence editor above the
        /// parameters editor, and the available-services layout. All event handlers are also
        /// subscribed here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(JobSequencesDialog));
            this.ipeSplitContainer1 = new IPESplitContainer();
            this.jobSequencesEditor = new JobSequencesEditor();
            this.ipeSplitContainer3 = new IPESplitContainer();
            this.ipeSplitContainer2 = new IPESplitContainer();
            this.jobSequenceEditor = new JobSequenceEditor();
            this.jobParametersEditor = new JobParametersEditor();
            this.ipeLayout2 = new Visual.Controls.IPELayout();
            this.ipeGridAvailableServices = new IPEGrid();
            this.ipeGridViewAvailableServices = new IPEGridView();
            this.ipeGridColumnAvailableServicesName = new IPEGridColumn();
            this.ipeGridColumnAvailableServicesComment = new IPEGridColumn();
            this.repositoryItemMemoEditAvailableServiceComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.ipeGridColumnFunctionalClasses = new IPEGridColumn();
            this.ipeButtonAddService = new Visual.Controls.IPEButton();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeButtonOk = new Visual.Controls.IPEButton();
            this.ipeLayout1 = new Visual.Controls.IPELayout();
            this.ipeLabelSourceFilePath = new Visual.Controls.IPELabel();
            this.ipeButtonCancel = new Visual.Controls.IPEButton();
            this.ipeHelpEdit = new IPEHelpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer1)).BeginInit();
            this.ipeSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer3)).BeginInit();
            this.ipeSplitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer2)).BeginInit();
            this.ipeSplitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout2)).BeginInit();
            this.ipeLayout2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridAvailableServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewAvailableServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditAvailableServiceComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeSplitContainer1
            // 
            resources.ApplyResources(this.ipeSplitContainer1, "ipeSplitContainer1");
            this.ipeSplitContainer1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.ipeSplitContainer1.Name = "ipeSplitContainer1";
            // 
            // ipeSplitContainer1.Panel1
            // 
            this.ipeSplitContainer1.Panel1.Controls.Add(this.jobSequencesEditor);
            this.ipeSplitContainer1.Panel1.MinSize = 150;
            resources.ApplyResources(this.ipeSplitContainer1.Panel1, "ipeSplitContainer1.Panel1");
            // 
            // ipeSplitContainer1.Panel2
            // 
            this.ipeSplitContainer1.Panel2.Controls.Add(this.ipeSplitContainer3);
            this.ipeSplitContainer1.Panel2.MinSize = 350;
            resources.ApplyResources(this.ipeSplitContainer1.Panel2, "ipeSplitContainer1.Panel2");
            this.ipeSplitContainer1.SplitterPosition = 157;
            // 
            // jobSequencesEditor
            // 
            resources.ApplyResources(this.jobSequencesEditor, "jobSequencesEditor");
            this.jobSequencesEditor.Name = "jobSequencesEditor";
            this.jobSequencesEditor.FocusedRowChanged += jobSequencesEditor_FocusedRowChanged;
            // 
            // ipeSplitContainer3
            // 
            resources.ApplyResources(this.ipeSplitContainer3, "ipeSplitContainer3");
            this.ipeSplitContainer3.Name = "ipeSplitContainer3";
            // 
            // ipeSplitContainer3.Panel1
            // 
            this.ipeSplitContainer3.Panel1.Controls.Add(this.ipeSplitContainer2);
            resources.ApplyResources(this.ipeSplitContainer3.Panel1, "ipeSplitContainer3.Panel1");
            // 
            // ipeSplitContainer3.Panel2
            // 
            this.ipeSplitContainer3.Panel2.Controls.Add(this.ipeLayout2);
            this.ipeSplitContainer3.Panel2.MinSize = 150;
            resources.ApplyResources(this.ipeSplitContainer3.Panel2, "ipeSplitContainer3.Panel2");
            this.ipeSplitContainer3.SplitterPosition = 496;
            // 
            // ipeSplitContainer2
            // 
            resources.ApplyResources(this.ipeSplitContainer2, "ipeSplitContainer2");
            this.ipeSplitContainer2.Horizontal = false;
            this.ipeSplitContainer2.Name = "ipeSplitContainer2";
            // 
            // ipeSplitContainer2.Panel1
            // 
            this.ipeSplitContainer2.Panel1.Controls.Add(this.jobSequenceEditor);
            this.ipeSplitContainer2.Panel1.MinSize = 200;
            resources.ApplyResources(this.ipeSplitContainer2.Panel1, "ipeSplitContainer2.Panel1");
            // 
            // ipeSplitContainer2.Panel2
            // 
            this.ipeSplitContainer2.Panel2.Controls.Add(this.jobParametersEditor);
            this.ipeSplitContainer2.Panel2.MinSize = 150;
            resources.ApplyResources(this.ipeSplitContainer2.Panel2, "ipeSplitContainer2.Panel2");
            this.ipeSplitContainer2.SplitterPosition = 209;
            // 
            // jobSequenceEditor
            // 
            resources.ApplyResources(this.jobSequenceEditor, "jobSequenceEditor");
            this.jobSequenceEditor.Name = "jobSequenceEditor";
            this.jobSequenceEditor.FocusedRowChanged += jobSequenceEditor_FocusedRowChanged;
            // 
            // jobParametersEditor
            // 
            resources.ApplyResources(this.jobParametersEditor, "jobParametersEditor");
            this.jobParametersEditor.Name = "jobParametersEditor";
            // 
            // ipeLayout2
            // 
            this.ipeLayout2.Controls.Add(this.ipeGridAvailableServices);
            this.ipeLayout2.Controls.Add(this.ipeButtonAddService);
            resources.ApplyResources(this.ipeLayout2, "ipeLayout2");
            this.ipeLayout2.Name = "ipeLayout2";
            this.ipeLayout2.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-781, 182, 250, 350);
            this.ipeLayout2.Root = this.layoutControlGroup2;
            // 
            // ipeGridAvailableServices
            // 
            this.ipeGridAvailableServices.AllowDrop = true;
            resources.ApplyResources(this.ipeGridAvailableServices, "ipeGridAvailableServices");
            this.ipeGridAvailableServices.Cursor = System.Windows.Forms.Cursors.Default;
            this.ipeGridAvailableServices.MainView = this.ipeGridViewAvailableServices;
            this.ipeGridAvailableServices.Name = "ipeGridAvailableServices";
            this.ipeGridAvailableServices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEditAvailableServiceComment});
            this.ipeGridAvailableServices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewAvailableServices});
            this.ipeGridAvailableServices.DragOver += ipeGridAvailableServices_DragOver;
            this.ipeGridAvailableServices.MouseDown += ipeGridAvailableServices_MouseDown;
            this.ipeGridAvailableServices.MouseMove += ipeGridAvailableServices_MouseMove;
            // 
            // ipeGridViewAvailableServices
            // 
            this.ipeGridViewAvailableServices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnAvailableServicesName,
            this.ipeGridColumnAvailableServicesComment,
            this.ipeGridColumnFunctionalClasses});
            this.ipeGridViewAvailableServices.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewAvailableServices.GridControl = this.ipeGridAvailableServices;
            this.ipeGridViewAvailableServices.GroupCount = 1;
            this.ipeGridViewAvailableServices.Name = "ipeGridViewAvailableServices";
            this.ipeGridViewAvailableServices.OptionsBehavior.FocusLeaveOnTab = true;
            this.ipeGridViewAvailableServices.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewAvailableServices.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewAvailableServices.OptionsView.RowAutoHeight = true;
            this.ipeGridViewAvailableServices.OptionsView.RowAutoHeightMax = 60;
            this.ipeGridViewAvailableServices.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewAvailableServices.OptionsView.ShowIndicator = true;
            this.ipeGridViewAvailableServices.OptionsView.ShowViewCaption = true;
            this.ipeGridViewAvailableServices.OptionsView.UserCanHideFilterRow = true;
            this.ipeGridViewAvailableServices.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ipeGridColumnFunctionalClasses, DevExpress.Data.ColumnSortOrder.Ascending)});
            resources.ApplyResources(this.ipeGridViewAvailableServices, "ipeGridViewAvailableServices");
            this.ipeGridViewAvailableServices.DoubleClick += ipeGridViewAvailableServices_DoubleClick;
            this.ipeGridViewAvailableServices.CustomDrawCell += ipeGridViewAvailableServices_CustomDrawCell;
            this.ipeGridViewAvailableServices.CustomDrawGroupRow += ipeGridViewAvailableServices_CustomDrawGroupRow;
            this.ipeGridViewAvailableServices.FocusedRowChanged += ipeGridViewAvailableServices_FocusedRowChanged;
            // 
            // ipeGridColumnAvailableServicesName
            // 
            resources.ApplyResources(this.ipeGridColumnAvailableServicesName, "ipeGridColumnAvailableServicesName");
            this.ipeGridColumnAvailableServicesName.FieldName = "Name";
            this.ipeGridColumnAvailableServicesName.Name = "ipeGridColumnAvailableServicesName";
            this.ipeGridColumnAvailableServicesName.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnAvailableServicesName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnAvailableServicesName.OptionsColumn.AllowMove = false;
            this.ipeGridColumnAvailableServicesName.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnAvailableServicesName.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnAvailableServicesName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ipeGridColumnAvailableServicesComment
            // 
            resources.ApplyResources(this.ipeGridColumnAvailableServicesComment, "ipeGridColumnAvailableServicesComment");
            this.ipeGridColumnAvailableServicesComment.ColumnEdit = this.repositoryItemMemoEditAvailableServiceComment;
            this.ipeGridColumnAvailableServicesComment.FieldName = "Comment";
            this.ipeGridColumnAvailableServicesComment.Name = "ipeGridColumnAvailableServicesComment";
            this.ipeGridColumnAvailableServicesComment.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnAvailableServicesComment.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemMemoEditAvailableServiceComment
            // 
            this.repositoryItemMemoEditAvailableServiceComment.Name = "repositoryItemMemoEditAvailableServiceComment";
            // 
            // ipeGridColumnFunctionalClasses
            // 
            resources.ApplyResources(this.ipeGridColumnFunctionalClasses, "ipeGridColumnFunctionalClasses");
            this.ipeGridColumnFunctionalClasses.FieldName = "FunctionalClass";
            this.ipeGridColumnFunctionalClasses.Name = "ipeGridColumnFunctionalClasses";
            // 
            // ipeButtonAddService
            // 
            resources.ApplyResources(this.ipeButtonAddService, "ipeButtonAddService");
            this.ipeButtonAddService.Name = "ipeButtonAddService";
            this.ipeButtonAddService.StyleController = this.ipeLayout2;
            this.ipeButtonAddService.Click += ipeButtonAddService_Click;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(259, 407);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeGridAvailableServices;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(259, 375);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ipeButtonAddService;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 375);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(259, 32);
            this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeLabelSourceFilePath);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
            this.ipeLayout1.Controls.Add(this.ipeHelpEdit);
            this.ipeLayout1.Controls.Add(this.ipeSplitContainer1);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(662, 265, 461, 654);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeLabelSourceFilePath
            // 
            resources.ApplyResources(this.ipeLabelSourceFilePath, "ipeLabelSourceFilePath");
            this.ipeLabelSourceFilePath.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelSourceFilePath.Appearance.Options.UseImageAlign = true;
            this.ipeLabelSourceFilePath.Appearance.Options.UseTextOptions = true;
            this.ipeLabelSourceFilePath.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            this.ipeLabelSourceFilePath.Name = "ipeLabelSourceFilePath";
            this.ipeLabelSourceFilePath.StyleController = this.ipeLayout1;
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeHelpEdit
            // 
            this.ipeHelpEdit.AllowHtmlText = true;
            this.ipeHelpEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(this.ipeHelpEdit, "ipeHelpEdit");
            this.ipeHelpEdit.Name = "ipeHelpEdit";
            this.ipeHelpEdit.ShowCaption = false;
            this.ipeHelpEdit.VerticalScrollbarVisibility = true;
            // 
            // layoutControlGroup1
            //
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem1,
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(928, 516);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.ipeSplitContainer1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.layoutControlItem1.Size = new System.Drawing.Size(928, 413);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeHelpEdit;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 413);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
            this.layoutControlItem2.Size = new System.Drawing.Size(928, 71);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeLabelSourceFilePath;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 484);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(6, 32);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(6, 484);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(50, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ipeButtonOk;
            this.layoutControlItem4.Location = new System.Drawing.Point(56, 484);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(444, 32);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 6, 0);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ipeButtonCancel;
            this.layoutControlItem5.Location = new System.Drawing.Point(500, 484);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(428, 32);
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // JobSequencesDialog
            //
            this.AcceptButton = this.ipeButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "JobSequencesDialog";
            this.FormClosing += JobSequencesDialog_FormClosing;
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer1)).EndInit();
            this.ipeSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer3)).EndInit();
            this.ipeSplitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer2)).EndInit();
            this.ipeSplitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout2)).EndInit();
            this.ipeLayout2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridAvailableServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewAvailableServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditAvailableServiceComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            this.ResumeLayout(false);

        }
        
        private System.ComponentModel.IContainer components;
        private IPEButton ipeButtonOk;
        private IPEButton ipeButtonCancel;
        private IPELabel ipeLabelSourceFilePath;
        /// <summary>
        /// The three editors that the focus events chain together: sequences, then a single
        /// sequence, then its parameters.
        /// </summary>
        private JobSequencesEditor jobSequencesEditor;
        private JobSequenceEditor jobSequenceEditor;
        private JobParametersEditor jobParametersEditor;
        /// <summary>
        /// The three split containers whose collapsed state and splitter position are saved through
        /// the layout properties.
        /// </summary>
        private IPESplitContainer ipeSplitContainer1;
        private IPESplitContainer ipeSplitContainer2;
        private IPESplitContainer ipeSplitContainer3;
        private IPEGrid ipeGridAvailableServices;
        private IPEGridView ipeGridViewAvailableServices;
        private IPEGridColumn ipeGridColumnAvailableServicesName;
        private IPEGridColumn ipeGridColumnAvailableServicesComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditAvailableServiceComment;
        /// <summary>
        /// With GroupCount set to 1 and this column first in the sort order, the available services
        /// are grouped by functional class.
        /// </summary>
        private IPEGridColumn ipeGridColumnFunctionalClasses;
        private IPEButton ipeButtonAddService;
        private IPELayout ipeLayout1;
        private IPEHelpEdit ipeHelpEdit;
        /// <summary>
        /// OnShown reads its MinSize to compute the form's minimum size.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private IPELayout ipeLayout2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        /// <summary>
        /// Together with the button items below, this spacer is fixed at its minimum size in
        /// OnShown.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        
        #endregion
    }

    #endregion
}
