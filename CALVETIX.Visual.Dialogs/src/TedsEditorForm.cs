/*
 * Hosts a TEDS property editor in a dialog that loads TEDS byte images from a sensor, from a
 * template or from a .bin file, and writes the edited bytes back to the sensor or to a file.
 * Sensor access is left to subscribers of the ReadTedsData and WriteTedsData events; the form only
 * passes byte arrays through TedsDataEventArgs. Every path that obtains bytes ends in
 * InterpretTedsData, which reinitialises the editor, sets the caption and enables or disables both
 * write buttons. OnLoad fixes the button sizes. OnShown sizes the form, reads the editor
 * permission settings and restores the saved window size, which OnFormClosing persists again.
 */
namespace CALVETIX.Visual.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.Utils.Serializing;
    using DevExpress.XtraGrid;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout.Utils;
    using CALVETIX.Shared;
    using CALVETIX.Visual.Controls;
    using CALVETIX.Visual.Dialogs.Properties;

    public partial class TedsEditorForm : IPEForm
    {
        /// <summary>
        /// Layout file name; it is appended directly to the "UserSettings" application data
        /// directory when saving and restoring the window size.
        /// </summary>
        private const string TedsEditDialogLayoutFileName = "TedsEditorDialogLayout.xml";
        /// <summary>
        /// Settings file searched first in the application data path and then in the "Template"
        /// directory; it controls which TEDS fields may be edited.
        /// </summary>
        private const string IPETedsEditorsSettingsFileName = "TedsEditorSettings.xml";
        /// <summary>
        /// Filter string shared by the open dialog and both save dialog variants, so only .bin TEDS
        /// images are offered.
        /// </summary>
        private const string TedsFileFilter = "TEDS data file (*.bin)|*.bin";
        private const string TedsFileExtension = ".bin";

        /// <summary>
        /// Directory handed to ApplicationSettings as the workspace location in ReadEditorSettings.
        /// </summary>
        private readonly string settingsPath;
        /// <summary>
        /// Template directory passed to every tedsEdit.Init call and to the sensor type selection
        /// form.
        /// </summary>
        private readonly string templatePath;
        /// <summary>
        /// Options object passed unchanged to both the serialize and deserialize calls, so saving
        /// and restoring use the same settings.
        /// </summary>
        private readonly OptionsLayoutGrid gridLayoutOptions = new OptionsLayoutGrid();
        /// <summary>
        /// Skin remembered from AdaptToSkin and passed to the custom file open dialog; it stays
        /// null until AdaptToSkin is called.
        /// </summary>
        private Skin currentGridSkin;
        /// <summary>
        /// Receives the deserialized FormWidth value; RestoreDialogLayout applies it to Width only
        /// after deserialization has finished.
        /// </summary>
        private int formWidth;
        private int formHeight;
        /// <summary>
        /// Empty until a file has been picked in ipeButtonReadFile_Click; afterwards the open
        /// dialog starts in that file's folder.
        /// </summary>
        private string lastReadDirectory = string.Empty;

        #region Constructor and Loading

        /// <summary>
        /// Both write buttons start disabled because no TEDS data is loaded yet, and the editor is
        /// initialised with null data against the template path.
        /// </summary>
        public TedsEditorForm(string settinPath, string templPath)
        {
            this.InitializeComponent();
            this.ipeButtonWriteTeds.Enabled = false;
            this.ipeButtonWriteFile.Enabled = false;

            this.settingsPath = settinPath;
            this.templatePath = templPath;
            this.tedsEdit.Init(null, this.templatePath);
        }

        /// <summary>
        /// Makes the buttons the same size and pins each layout cell, so a later resize of the form
        /// cannot stretch or squeeze them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Keeps the form invisible while OnShown resizes it and restores the saved size;
            // OnShown sets opacity back to 1 when it has finished.
            this.Opacity = 0;

            // Make Buttons the same Sizes
            int maxWidth = Math.Max(this.ipeButtonReadTedsData.Size.Width, this.ipeButtonWriteTeds.Size.Width);
            // The four action buttons share one width, the widest of them. For example, widths of
            // 80, 75, 70 and 85 give all four a width of 85.
            maxWidth = Math.Max(maxWidth, this.ipeButtonClose.Size.Width);
            maxWidth = Math.Max(maxWidth, this.ipeButtonNew.Size.Width);
            
            // Setting MaximumSize equal to MinimumSize fixes each button at exactly that size.
            this.ipeButtonReadTedsData.MinimumSize = new Size(maxWidth, this.ipeButtonReadTedsData.Size.Height);
            this.ipeButtonReadTedsData.MaximumSize = this.ipeButtonReadTedsData.MinimumSize;
            this.ipeButtonWriteTeds.MinimumSize = this.ipeButtonReadTedsData.MinimumSize;
            this.ipeButtonWriteTeds.MaximumSize = this.ipeButtonWriteTeds.MinimumSize;
            this.ipeButtonClose.MinimumSize = this.ipeButtonReadTedsData.MinimumSize;
            this.ipeButtonClose.MaximumSize = this.ipeButtonClose.MinimumSize;
            this.ipeButtonNew.MinimumSize = this.ipeButtonReadTedsData.MinimumSize;
            this.ipeButtonNew.MaximumSize = this.ipeButtonNew.MinimumSize;

            // Read File and Write File form a separate pair that is matched to its own widest
            // member, independent of the other four buttons.
            maxWidth = Math.Max(this.ipeButtonReadFile.Size.Width, this.ipeButtonWriteFile.Size.Width);
            this.ipeButtonReadFile.MinimumSize = new Size(maxWidth, this.ipeButtonReadFile.Size.Height);
            this.ipeButtonReadFile.MaximumSize = this.ipeButtonReadFile.MinimumSize;
            this.ipeButtonWriteFile.MinimumSize = this.ipeButtonReadFile.MinimumSize;
            this.ipeButtonWriteFile.MaximumSize = this.ipeButtonWriteFile.MinimumSize;

            // Control the parent sizes, so that the Buttons do not change their size
            this.layoutControlItemNew.MaxSize = this.layoutControlItemNew.Size;
            this.layoutControlItemClose.MaxSize = this.layoutControlItemClose.Size;
            this.layoutControlItemWriteTeds.MaxSize = this.layoutControlItemWriteTeds.Size;
            this.layoutControlItemReadTeds.MaxSize = this.layoutControlItemReadTeds.Size;
            this.layoutControlItemWriteFile.MaxSize = this.layoutControlItemWriteFile.Size;
            this.layoutControlItemReadFile.MaxSize = this.layoutControlItemReadFile.Size;
        }

        /// <summary>
        /// Fits the client area to the layout control's preferred size and makes that the smallest
        /// allowed form size. The settings and the saved layout are applied before the form becomes
        /// visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            var width = this.layoutControl1.PreferredSize.Width + this.layoutControl1.Margin.Size.Width;
            var height = this.layoutControl1.PreferredSize.Height + this.layoutControl1.Margin.Size.Height;
            this.ClientSize = new Size(width, height);
            this.MinimumSize = this.Size;

            // Settings are read here rather than in the constructor, so ApplicationSettings is
            // only initialised when the dialog is actually shown.
            this.ReadEditorSettings();
            this.RestoreDialogLayout();

            this.Opacity = 1;
        }

        /// <summary>
        /// The layout is saved only when the user closes the form or the close reason is None;
        /// other close reasons leave the saved size unchanged.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
                this.SaveDialogLayout();
        }

        /// <summary>
        /// Serializes this form's properties marked with XtraSerializableProperty, which are
        /// FormWidth and FormHeight, so the current window size is written to the layout file.
        /// </summary>
        private void SaveDialogLayout()
        {
            var serializer = new XmlXtraSerializer();
            var objToSerialize = new XtraObjectInfo("TedsEditDialog", this);
            var objects = new XtraObjectInfo[] { objToSerialize };
            var appFolder = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
            var fileName = appFolder + TedsEditDialogLayoutFileName;

            serializer.SerializeObjects(objects, fileName, "IPEmotion", this.gridLayoutOptions);
        }

        /// <summary>
        /// The FormWidth and FormHeight setters only buffer the values, so the size is applied
        /// after deserialization has completed. A missing file or any deserialization error leaves
        /// the computed size in place.
        /// </summary>
        private void RestoreDialogLayout()
        {
            var appFolder = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
            var fileName = appFolder + TedsEditDialogLayoutFileName;
            if (File.Exists(fileName))
            {
                try
                {
                    var serializer = new XmlXtraSerializer();
                    var objToSerialize = new XtraObjectInfo("TedsEditDialog", this);
                    var objects = new XtraObjectInfo[] { objToSerialize };
                    serializer.DeserializeObjects(objects, fileName, "IPEmotion", this.gridLayoutOptions);

                    // Applies the buffered values to the form.
                    this.Width = this.formWidth;
                    this.Height = this.formHeight;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Remembers the skin so that ipeButtonReadFile_Click can pass it to the custom file open
        /// dialog.
        /// </summary>
        public override void AdaptToSkin(Skin currentSkin)
        {
            this.currentGridSkin = currentSkin;
            base.AdaptToSkin(currentSkin);
        }

        /// <summary>
        /// The getter reports the live width for saving, while the setter only stores the value in
        /// formWidth for RestoreDialogLayout to apply.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [XtraSerializableProperty]
        public int FormWidth { get { return this.Width; } set { this.formWidth = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        [XtraSerializableProperty]
        public int FormHeight { get { return this.Height; } set { this.formHeight = value; } }

        /// <summary>
        /// Sets up the workspace and dialog style, then derives the editor permissions from the
        /// TEDS editor settings file. Whenever no file is found or loading fails, every permission
        /// is switched off and the New button is hidden.
        /// </summary>
        private void ReadEditorSettings()
        {
            try
            {
                // Workspace setup is best effort: any exception, including one from a null
                // settingsPath reaching EndsWith, is swallowed and ApplicationSettings.Init still
                // runs.
                string ipePath = this.settingsPath;
                if (!ipePath.EndsWith("" + System.IO.Path.DirectorySeparatorChar))
                    ipePath += System.IO.Path.DirectorySeparatorChar;
                ApplicationSettings.SetWorkspaceFile(ipePath, "Workspace.bin", false);
            }
            catch
            {
            }

            ApplicationSettings.Init();

            // Unless the common settings say otherwise, standard Windows dialogs are used. This
            // flag also decides which save dialog AskForExportFile shows.
            bool useStandardDialogs = Convert.ToBoolean(ApplicationSettings.GetEntry("CommonSettings", "useStandardDialogs", bool.TrueString));
            RALVAZADefaultFileOpenDialog.UseStandardDialog = useStandardDialogs;

            string settingsFile = ApplicationSettings.ApplicationDataPath + IPETedsEditorsSettingsFileName;

            // A settings file in the user's application data path takes precedence over the copy
            // in the template directory.
            if (!File.Exists(settingsFile))
            {
                settingsFile = ApplicationSettings.GetApplicationDataDirectory("Template") + IPETedsEditorsSettingsFileName;
                if (!File.Exists(settingsFile))
                {
                    this.tedsEdit.CalibrationDateEditable = false;
                    this.tedsEdit.StandardCalibrationDuration = 0;
                    this.tedsEdit.AutoSetCalibrationDateNow = false;
                    this.tedsEdit.PhysicalRangeEditable = false;

                    this.tedsEdit.AllEditable = false;

                    this.layoutControlItemNew.Visibility = LayoutVisibility.Never;

                    return;
                }
            }

            try
            {
                CommonSettings setts = new CommonSettings();
                setts.Load(settingsFile);

                bool epDateEdit = setts.GetBoolEntry("TedsEditor", "CalibrationDateEditable", false);
                int stdCalDur = setts.GetIntEntry("TedsEditor", "StandardCalibrationDuration", 0);
                bool setDateNow = setts.GetBoolEntry("TedsEditor", "AutoSetCalibrationDateNow", false);

                bool pdyEdit = setts.GetBoolEntry("TedsEditor", "PhysicalRangeEditable", false);

                bool useEP = setts.GetBoolEntry("TedsEditor", "AllEditable", false);

                // AllEditable overrides the two narrower flags. For example, with
                // CalibrationDateEditable false and AllEditable true, the calibration date becomes
                // editable.
                this.tedsEdit.CalibrationDateEditable = epDateEdit || useEP;
                this.tedsEdit.StandardCalibrationDuration = stdCalDur;
                this.tedsEdit.AutoSetCalibrationDateNow = setDateNow;
                this.tedsEdit.PhysicalRangeEditable = pdyEdit || useEP;

                this.tedsEdit.AllEditable = useEP;

                // Creating a new TEDS image from a template is offered only when everything is
                // editable.
                this.layoutControlItemNew.Visibility = useEP ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
            catch (Exception)
            {
                // A corrupt or unreadable settings file falls back to the same restrictive
                // defaults as a missing one.
                this.tedsEdit.CalibrationDateEditable = false;
                this.tedsEdit.StandardCalibrationDuration = 0;
                this.tedsEdit.AutoSetCalibrationDateNow = false;
                this.tedsEdit.PhysicalRangeEditable = false;

                this.tedsEdit.AllEditable = false;

                this.layoutControlItemNew.Visibility = LayoutVisibility.Never;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Subscribers are expected to read the sensor and place the bytes in TedsData of the
        /// passed arguments.
        /// </summary>
        public delegate void ReadTedsDataEventHandler(object sender, TedsDataEventArgs e);

        /// <summary>
        /// Subscribers receive the edited bytes in TedsData and may replace them; the form then
        /// reloads whatever the arguments hold afterwards.
        /// </summary>
        public delegate void WriteTedsDataEventHandler(object sender, TedsDataEventArgs e);

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public event ReadTedsDataEventHandler ReadTedsData;

        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
        public event WriteTedsDataEventHandler WriteTedsData;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Lets the user pick a sensor template file and loads its bytes as if it were read TEDS
        /// data. Cancelling the dialog or an empty selection changes nothing.
        /// </summary>
        private void ipeButtonNew_Click(object sender, EventArgs e)
        {
            var tedsTemplates = new TedsSensorTypeSelectForm(this.templatePath);
            tedsTemplates.AdaptToSkin(CommonSkins.GetSkin(this.LookAndFeel));
            var result = tedsTemplates.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                string fileName = tedsTemplates.SelectedTemplateFile;
                if (string.IsNullOrEmpty(fileName))
                    return;
                try
                {
                    var tedsData = File.ReadAllBytes(fileName);
                    this.InterpretTedsData(tedsData);
                }
                catch (Exception ex)
                {
                    IPEMessageBox.Show(
                        this,
                        ex.Message,
                        Resources.ERROR_READ_TEDS_DATA_FILE_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Asks the ReadTedsData subscribers for sensor bytes under a wait cursor. If there are no
        /// subscribers, the editor is reset to an empty image.
        /// </summary>
        protected void ipeButtonReadTedsData_Click(object sender, EventArgs e)
        {
            if (this.ReadTedsData != null)
            {
                TedsDataEventArgs args = new TedsDataEventArgs();
                Cursor curs = Cursor;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.ReadTedsData(this, args);
                }
                catch (Exception ex)
                {
                    // The cursor is restored before the message box opens, so the error is not
                    // shown under a wait cursor; the return skips interpretation of the incomplete
                    // data.
                    this.Cursor = curs;

                    IPEMessageBox.Show(
                        this,
                        ex.Message,
                        Resources.ERROR_TEDS_DATA_READ_ERROR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    this.Cursor = curs;
                }

                // This runs only when the read handler did not throw; args.TedsData (possibly still
                // null) reaches InterpretTedsData, which then disables the write buttons.
                this.InterpretTedsData(args.TedsData);
            }
            else
            {
                this.ipeButtonWriteTeds.Enabled = false;
                this.ipeButtonWriteFile.Enabled = false;
                // An empty array, unlike null, leaves the write buttons disabled by the same
                // length rule and shows an empty editor.
                this.tedsEdit.Init(new byte[0], this.templatePath);
                this.Text = Resources.TEDS_EDITOR_FORM_CAPTION;
            }
        }

        /// <summary>
        /// Only acts when a WriteTedsData subscriber exists and the user confirms; the edited bytes
        /// are then sent to the subscribers.
        /// </summary>
        protected void ipeButtonWriteTeds_Click(object sender, EventArgs e)
        {
            if (this.WriteTedsData != null)
            {
                if (IPEMessageBox.Show(
                    this,
                    Resources.ASK_WRITE_TEDS_DATA,
                    Resources.ASK_WRITE_TEDS_DATA_CAPTION,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1,
                    new Guid("6C71E41E-5143-4359-9A15-3A3F0C27A5DF")) == DialogResult.No)
                {
                    return;
                }


                Cursor curs = Cursor;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    TedsDataEventArgs args = new TedsDataEventArgs { TedsData = this.tedsEdit.GetModifiedTedsData() };

                    this.WriteTedsData(this, args);
                    // Reloads the editor from the bytes in the arguments after writing, so it
                    // reflects what the handler left there.
                    this.InterpretTedsData(args.TedsData);
                }
                catch (Exception ex)
                {
                    // On failure the editor keeps its unsaved edits; the exception text is
                    // inserted into the formatted error message.
                    this.Cursor = curs;

                    IPEMessageBox.Show(
                        this,
                        string.Format(Resources.ERROR_TEDS_SENSOR_DATA_WRITING_FAILED, ex.Message),
                        Resources.ERROR_TEDS_DATA_WRITE_ERROR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1,
                        new Guid("7D4BFB08-64A0-4116-8128-EBAEC1C2C209"));
                }
                finally
                {
                    this.Cursor = curs;
                }
            }
        }

        /// <summary>
        /// Opens a single .bin file and loads its bytes into the editor, starting from the last
        /// used folder or else the user's custom TEDS template folder.
        /// </summary>
        private void ipeButtonReadFile_Click(object sender, EventArgs e)
        {
            string dir;
            if (string.IsNullOrEmpty(this.lastReadDirectory))
                dir = ApplicationSettings.GetUserDataSubDirectory("Custom", "TedsTemplates");
            else
                dir = this.lastReadDirectory;

            int filterIndex = 1;
            string[] files;
            if (RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(
                this,
                this.Text,
                this.currentGridSkin,
                dir,
                string.Empty,
                false,
                true,
                TedsEditorForm.TedsFileFilter,
                ref filterIndex,
                out files,
                string.Empty) == false)
            {
                return;
            }

            // A confirmed dialog that returns no file names is treated like a cancel.
            if (files == null || files.Length < 1)
                return;

            string fileName = files[0];
            // The folder is remembered before the file is read, so the next dialog opens there
            // even if reading this file fails.
            this.lastReadDirectory = new FileInfo(fileName).Directory.FullName;

            try
            {
                var tedsData = File.ReadAllBytes(fileName);
                this.InterpretTedsData(tedsData);
            }
            catch (Exception ex)
            {
                IPEMessageBox.Show(
                    this,
                    ex.Message,
                    Resources.ERROR_READ_TEDS_DATA_FILE_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the edited bytes to a chosen file and then reloads them, so the editor and
        /// caption show exactly what was saved.
        /// </summary>
        private void ipeButtonWriteToFile_Click(object sender, EventArgs e)
        {
            string fileExt;
            string writeFileName = this.AskForExportFile(out fileExt);

            if (string.IsNullOrEmpty(writeFileName))
                return;

            try
            {
                var tedsData = this.tedsEdit.GetModifiedTedsData();
                File.WriteAllBytes(writeFileName, tedsData);
                this.InterpretTedsData(tedsData);
            }
            catch (Exception ex)
            {
                IPEMessageBox.Show(
                    this,
                    ex.Message,
                    Resources.ERROR_WRITE_TEDS_DATA_FILE_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the user cancels. The extension is
        /// always .bin, whichever dialog is used.
        /// </summary>
        private string AskForExportFile(out string fileExtension)
        {
            string fileName = string.Empty;
            fileExtension = TedsFileExtension;

            var initDir = ApplicationSettings.GetUserDataSubDirectory("Custom", "TedsTemplates");

            // UseStandardDialog was set from the common settings in ReadEditorSettings; when it is
            // false, the custom dialog is shown and skinned to match this form.
            if (RALVAZADefaultFileOpenDialog.UseStandardDialog)
            {
                var fsDialog = new SaveFileDialog();
                fsDialog.InitialDirectory = initDir;
                fsDialog.Filter = TedsFileFilter;
                fsDialog.FilterIndex = 0;
                fsDialog.CheckFileExists = false;
                fsDialog.RestoreDirectory = true;

                if (fileName != string.Empty)
                    fsDialog.FileName = fileName;
                fsDialog.Title = string.Empty;

                if (fsDialog.ShowDialog(this) != DialogResult.OK)
                    return string.Empty;

                fileExtension = TedsFileExtension;
                return fsDialog.FileNames[0];
            }
            else
            {
                var fsDialog = new RALVAZAFileSaveDialog();
                fsDialog.ApplicationName = string.Empty;
                fsDialog.InitialDirectory = initDir;
                fsDialog.Filter = TedsFileFilter;
                fsDialog.FilterIndex = 0;
                fsDialog.CheckFileExists = false;
                fsDialog.ShowHiddenAndSystemFiles = false;

                if (fileName != string.Empty)
                    fsDialog.InitialFileName = fileName;
                fsDialog.AdaptToSkin(CommonSkins.GetSkin(this.LookAndFeel));

                if (fsDialog.ShowDialog(this) != DialogResult.OK)
                    return string.Empty;


                fileExtension = TedsFileExtension;
                return fsDialog.FileNames[0];
            }
        }

        #endregion

        /// <summary>
        /// Central loader used by every read and write path. The write buttons are enabled only for
        /// more than 8 bytes: 8 bytes leave them disabled, 9 enable them, and null disables them.
        /// </summary>
        private void InterpretTedsData(byte[] data)
        {
            this.ipeButtonWriteTeds.Enabled = data != null && data.Length > 8;
            this.ipeButtonWriteFile.Enabled = this.ipeButtonWriteTeds.Enabled;

            try
            {
                this.tedsEdit.Init(data, this.templatePath);

                // An empty TemplateName means the editor could not match the bytes to a template,
                // so the data is reported as invalid. The write buttons still follow the length
                // rule above.
                if (string.IsNullOrEmpty(this.tedsEdit.TemplateName))
                {
                    this.Text = Resources.TEDS_EDITOR_FORM_CAPTION;
                    IPEMessageBox.Show(
                        this,
                        Resources.ERROR_TEDS_DATA_READ_ERROR_FILE_INVALID,
                        Resources.ERROR_TEDS_DATA_READ_ERROR_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                else
                    this.Text = Resources.TEDS_EDITOR_FORM_CAPTION + ": " + this.tedsEdit.TemplateName;
            }
            catch (Exception ex)
            {
                // If the editor throws while loading, the form falls back to an empty editor with
                // the write buttons disabled and the plain caption.
                this.ipeButtonWriteTeds.Enabled = false;
                this.ipeButtonWriteFile.Enabled = false;
                IPEMessageBox.Show(
                    this,
                    ex.Message,
                    Resources.ERROR_TEDS_DATA_READ_ERROR_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.tedsEdit.Init(null, this.templatePath);
                this.Text = Resources.TEDS_EDITOR_FORM_CAPTION;
            }
        }
    }
}
