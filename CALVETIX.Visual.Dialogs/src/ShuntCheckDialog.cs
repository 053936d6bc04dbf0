/*
 * Hosts a shunt check control in a dialog and adds the controls around it. It runs the check in
 * one of two modes chosen in the combo box. It exports the result grid through an optional
 * handler. It keeps the window placement and the grid layout as XML files between sessions. Load
 * first fixes button, combo and minimum dialog sizes, then restores both files from the directory
 * that the IShuntCheck names. FormClosing writes the same two files back. Close, Enter and Escape
 * all go through the same Close button.
 */
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace CALVETIX.Visual.Dialogs
{   
    public partial class ShuntCheckDialog : IPEForm
    {
        /// <summary>
        /// The section name and keys used in ShuntCheckDialog.xml. Load reads and FormClosing
        /// writes with these same strings, so renaming one makes earlier saved files restore
        /// nothing for that value.
        /// </summary>
        private const string SettingsTagForm = "Form";
        private const string SettingsTagLocationX = "locationX";
        private const string SettingsTagLocationY = "locationY";
        private const string SettingsTagSizeX = "sizeX";
        private const string SettingsTagSizeY = "sizeY";

        /// <summary>
        /// Supplies PathToLayoutFile. When it is null, Load still fixes sizes but restores nothing,
        /// and FormClosing saves nothing.
        /// </summary>
        private IShuntCheck shuntCheckFunc;
        #region *** ctor ***

        /// <summary>
        /// Chains to the two-argument constructor, which builds the controls and passes the
        /// channels on. Only this overload sets an export handler.
        /// </summary>
        public ShuntCheckDialog(System.Collections.Generic.List<CALVETIX.Shared.SensorDatabase.IShuntCheckChannel> chnList, IShuntCheck shuntCheck, ExportGridEventHandler handler) : this(chnList, shuntCheck)
        {
            this.shuntCheckFunc = shuntCheck;
            ExportGridHandler = handler;
        }


        /// <summary>
        /// When no handler is set, Load hides the Save button and SaveShuntCheck does nothing.
        /// </summary>
        private event ExportGridEventHandler ExportGridHandler = null;

        public ShuntCheckDialog(System.Collections.Generic.List<CALVETIX.Shared.SensorDatabase.IShuntCheckChannel> chnList, IShuntCheck shuntCheck)
        {
            InitializeComponent();
            this.shuntCheckFunc = shuntCheck;
            // Must run after InitializeComponent, because shuntCheckControl is only created there.
            shuntCheckControl.SetControlData(chnList, shuntCheck);
        }

        #endregion

        #region *** methods ***

        /// <summary>
        /// Gives the three buttons one shared height: the largest of their preferred and minimum
        /// heights and the combo box's preferred height. Each width is the larger of the button's
        /// own preferred and minimum width. Minimum and maximum are set equal, so the layout cannot
        /// stretch the buttons. Example: preferred heights 23, 23, 25 with a combo at 20 give 25
        /// for all three.
        /// </summary>
        private void FixButtonSizes()
        {
            int minBtnSize = Math.Max(ipeButtonStart.PreferredSize.Height, ipeButtonStart.MinimumSize.Height);
            minBtnSize = (ipeButtonSave.MinimumSize.Height > minBtnSize) ? ipeButtonSave.MinimumSize.Height : minBtnSize;
            minBtnSize = (ipeButtonClose.MinimumSize.Height > minBtnSize) ? ipeButtonClose.MinimumSize.Height : minBtnSize;
            minBtnSize = (ipeButtonSave.PreferredSize.Height > minBtnSize) ? ipeButtonSave.PreferredSize.Height : minBtnSize;
            minBtnSize = (ipeButtonClose.PreferredSize.Height > minBtnSize) ? ipeButtonClose.PreferredSize.Height : minBtnSize;
            minBtnSize = (ipeComboBoxEditShuntcheckMode.PreferredSize.Height > minBtnSize) ? ipeComboBoxEditShuntcheckMode.PreferredSize.Height : minBtnSize;

            int minBtnWidth = Math.Max(ipeButtonStart.PreferredSize.Width, ipeButtonStart.MinimumSize.Width);
            ipeButtonStart.MinimumSize = new Size(minBtnWidth, minBtnSize);
            ipeButtonStart.MaximumSize = new Size(minBtnWidth, minBtnSize);

            minBtnWidth = Math.Max(ipeButtonSave.PreferredSize.Width, ipeButtonSave.MinimumSize.Width);
            ipeButtonSave.MinimumSize = new Size(minBtnWidth, minBtnSize);
            ipeButtonSave.MaximumSize = new Size(minBtnWidth, minBtnSize);

            minBtnWidth = Math.Max(ipeButtonClose.PreferredSize.Width, ipeButtonClose.MinimumSize.Width);
            ipeButtonClose.MinimumSize = new Size(minBtnWidth, minBtnSize);
            ipeButtonClose.MaximumSize = new Size(minBtnWidth, minBtnSize);
        }

        /// <summary>
        /// Width is the widest item text measured in the form font, plus 20, plus 32 in touch mode
        /// or 4 otherwise. It never falls below the combo's existing minimum width. Example: a
        /// longest text of 110 px without touch mode gives 134.
        /// </summary>
        private void FixComboBoxSizes(int buttonHeight)
        {
            Size sizeTmp = new Size(2048, 2048);
            int minBoxWidth = 0;
            foreach (var item in ipeComboBoxEditShuntcheckMode.Items) // iterate over every text
            {
                System.Drawing.Size tmpSize = TextRenderer.MeasureText(item.ToString(), this.Appearance.Font, sizeTmp, TextFormatFlags.Default);
                minBoxWidth = tmpSize.Width > minBoxWidth ? tmpSize.Width : minBoxWidth;
            }
            
            minBoxWidth += 20 + (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 32 : 4);
            minBoxWidth = (ipeComboBoxEditShuntcheckMode.MinimumSize.Width > minBoxWidth) ? ipeComboBoxEditShuntcheckMode.MinimumSize.Width : minBoxWidth;

            // A combo box shorter than the buttons keeps its own height. Its layout item gets half
            // the difference as extra spacing above and below, with the odd pixel on top. Example:
            // button 25, combo 20 gives distance 5, top +3, bottom +2.
            if (ipeComboBoxEditShuntcheckMode.PreferredSize.Height < buttonHeight)
            {
                int distance = buttonHeight - ipeComboBoxEditShuntcheckMode.PreferredSize.Height;
                ipeComboBoxEditShuntcheckMode.MinimumSize = new Size(minBoxWidth, ipeComboBoxEditShuntcheckMode.PreferredSize.Height);
                // move the lable
                layoutControlItemComboBox.Spacing = new DevExpress.XtraLayout.Utils.Padding(layoutControlItemComboBox.Spacing.Left, 
                                                                                            layoutControlItemComboBox.Spacing.Right, 
                                                                                            layoutControlItemComboBox.Spacing.Top + distance / 2 + distance % 2, 
                                                                                            layoutControlItemComboBox.Spacing.Bottom + distance / 2);
            }                                                                               
            else
            {
                ipeComboBoxEditShuntcheckMode.MinimumSize = new Size(minBoxWidth, buttonHeight);
            }
            // A maximum width of 0 leaves the width unbounded while the height is locked to the
            // minimum.
            ipeComboBoxEditShuntcheckMode.MaximumSize = new Size(0, ipeComboBoxEditShuntcheckMode.MinimumSize.Height);
        }

        /// <summary>
        /// Buttons must be fixed first, because the combo box takes the Start button's new minimum
        /// height. Minimum height is the control's minimum plus the bottom row plus the window
        /// frame (Size minus ClientSize). Minimum width adds the four bottom-row items, the layout
        /// padding and margin, and the frame. Neither value drops below the form's current minimum.
        /// </summary>
        private void FixDialogMinimumSize()
        {
            FixButtonSizes();
            FixComboBoxSizes(ipeButtonStart.MinimumSize.Height);

            int minHeight = shuntCheckControl.MinimumSize.Height + layoutControlItemComboBox.MinSize.Height + (this.Size.Height - this.ClientSize.Height);
            minHeight = Math.Max(minHeight, this.MinimumSize.Height);
            int minWidth = layoutControlItemComboBox.MinSize.Width + layoutControlItemButtonStart.MinSize.Width + layoutControlItemButtonExport.MinSize.Width + layoutControlItemButtonClose.MinSize.Width
                                + ipeLayout1.Padding.Horizontal + ipeLayout1.Margin.Horizontal + (this.Size.Width - this.ClientSize.Width);
            minWidth = Math.Max(minWidth, this.MinimumSize.Width);
            this.MinimumSize = new Size(minWidth, minHeight);
        }

        #endregion

        #region *** eventMethods ***

        private void ipeButtonStart_Click(object sender, EventArgs e)
        {
            // Selected index 1 passes true; index 0 or no selection (-1) passes false.
            shuntCheckControl.StartShuntCheck((ipeComboBoxEditShuntcheckMode.SelectedIndex == 1));
        }

        private void ipeButtonSave_Click(object sender, EventArgs e)
        {
            SaveShuntCheck();
        }

        private void SaveShuntCheck()
        {
            if (null != ExportGridHandler)
            {
                // The handler receives the control's result grid and does the export itself.
                ExportGridEventArgs args = new ExportGridEventArgs(shuntCheckControl.ShuntCheckGrid);
                ExportGridHandler(this, args);
            }
        }

        private void ShuntCheckDialog_Load(object sender, EventArgs e)
        {
            // Runs before the early return, so sizes are fixed even without persistence.
            FixDialogMinimumSize();

            if (null == shuntCheckFunc)
                return;

            ipeButtonSave.Visible = (null != this.ExportGridHandler);
            string pathToFile = this.shuntCheckFunc.PathToLayoutFile;

            // LAYOUT
            if (Directory.Exists(pathToFile))
            {
                // check path has backlash as last character
                if (!pathToFile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    pathToFile += Path.DirectorySeparatorChar;
                }
                string settingsPath = Path.Combine(pathToFile, "ShuntCheckDialog.xml");

                if (File.Exists(settingsPath))
                {
                    // Any failure while loading or reading entries is ignored, and the dialog
                    // keeps its designer placement.
                    try
                    {
                        CommonSettings settings = new CommonSettings();
                        settings.Load(settingsPath);
                        // Current location and client size serve as defaults, so missing entries
                        // leave those values unchanged. The stored size is the client area, not
                        // the outer window.
                        Point location = new Point(Location.X, Location.Y);
                        location.X = settings.GetIntEntry(SettingsTagForm, SettingsTagLocationX, location.X);
                        location.Y = settings.GetIntEntry(SettingsTagForm, SettingsTagLocationY, location.Y);
                        Size size = new Size(this.ClientSize.Width, this.ClientSize.Height);
                        size.Width = settings.GetIntEntry(SettingsTagForm, SettingsTagSizeX, size.Width);
                        size.Height = settings.GetIntEntry(SettingsTagForm, SettingsTagSizeY, size.Height);

                        SetLocationAndSizeIfInVisibleRange(location, size);
                    }
                    catch { }
                }

                // GRID
                settingsPath = Path.Combine(pathToFile, "ShuntCheckDialogGrid.xml");
                if (File.Exists(settingsPath))
                {
                    try
                    {
                        // Only the first view of the grid is restored. A bad file is ignored and
                        // the default columns remain.
                        this.shuntCheckControl.ShuntCheckGrid.Views[0].RestoreLayoutFromXml(settingsPath);
                    }
                    catch
                    { }
                }
            }
        }

        private void ipeButtonClose_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosing, which is where the layout files are written.
            this.Close();
        }

        private void ShuntCheckDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (null == shuntCheckFunc)
                return;

            // Writes both files on every close and overwrites any earlier ones. Nothing is written
            // when the directory does not exist.
            string pathToFile = this.shuntCheckFunc.PathToLayoutFile;

            // LAYOUT
            if (Directory.Exists(pathToFile))
            {
                // check path has backlash as last character
                if (!pathToFile.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    pathToFile += Path.DirectorySeparatorChar;
                }
                string settingsPath = Path.Combine(pathToFile, "ShuntCheckDialog.xml");

                // Window settings and grid layout are saved in separate try blocks, so a failure
                // in one still lets the other be written.
                try
                {
                    CommonSettings settings = new CommonSettings();
                    settings.MakeEntry(SettingsTagForm, SettingsTagLocationX, this.Location.X.ToString());
                    settings.MakeEntry(SettingsTagForm, SettingsTagLocationY, this.Location.Y.ToString());
                    settings.MakeEntry(SettingsTagForm, SettingsTagSizeX, this.ClientSize.Width.ToString());
                    settings.MakeEntry(SettingsTagForm, SettingsTagSizeY, this.ClientSize.Height.ToString());
                    settings.Save(settingsPath, 1);
                }
                catch { }

                // GRID
                try
                {
                    settingsPath = Path.Combine(pathToFile, "ShuntCheckDialogGrid.xml");
                    // Saves only the first view, matching what Load restores.
                    this.shuntCheckControl.ShuntCheckGrid.Views[0].SaveLayoutToXml(settingsPath);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

    }
}
