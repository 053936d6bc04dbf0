/*
 * Shows a logger's wake-up settings as a tabbed dialog: a grid bound to the device's bus
 * configurations, plus RTC and SMS pages. The constructor builds the controls, binds the grid,
 * captures the visibility flags and makes the form fully transparent. During base.OnLoad the Load
 * handler applies any skin stored by SetSkin, so SetSkin must be called before the dialog loads.
 * OnLoad then fixes button and editor widths. OnShown fits the client area to the layout's
 * preferred size, locks that as the minimum size, applies the visibility flags and only then makes
 * the form visible.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraLayout.Utils;

using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Types;

#endregion // Using Directives

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Wake-up configuration dialog.
    /// </summary>
    public class FormLoggerWakeupConfigDialog : IPEForm
    {
        #region Private Fields

        /// <summary>
        /// These flags are captured in the constructor and applied only in OnShown, after the
        /// dialog has been sized.
        /// </summary>
        private readonly bool wakeOnRtcVisible;
        /// <summary>
        /// Turned into LayoutVisibility.Always or Never for the SMS tab group in OnShown.
        /// </summary>
        private readonly bool wakeOnSmsVisible;
        /// <summary>
        /// Becomes the Visible value of the grid column bound to the WakeUpOnBus field.
        /// </summary>
        private readonly bool wakeOnBusVisible;
        /// <summary>
        /// Becomes the Visible value of the grid column bound to the NoMessageLost field.
        /// </summary>
        private readonly bool nmlVisible;

        /// <summary>
        /// Read once by the Load handler. It starts empty, so a dialog that never gets a SetSkin
        /// call keeps the default look-and-feel.
        /// </summary>
        private string userSkinName = string.Empty;

        #endregion // Private Fields

        #region Constructor & Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormLoggerWakeupConfigDialog " /> class.
        /// </summary>
        public FormLoggerWakeupConfigDialog(ILoggerWakeupConfiguration wakeupConfiguration)
        {
            // This must run first. The grid and every other control are created here, and the next
            // lines use them.
            InitializeComponent();

            // Fill grid with supported buses.
            ipeGridStartStop.DataSource = wakeupConfiguration.BusConfigurations;

            // Evaluate device-specific values.
            wakeOnBusVisible   = wakeupConfiguration.SupportsWakeOnBus;
            // The column flags come straight from the device configuration. OnShown uses them to
            // show or hide the wake-on-bus and no-message-lost grid columns.
            nmlVisible         = wakeupConfiguration.SupportsNml;
            // The RTC and SMS pages stay hidden whatever the device reports. These flags are
            // readonly, so only the constructor can change them.
            wakeOnRtcVisible   = false;
            // With both false, OnShown leaves only the first of the three tab pages, the bus grid,
            // visible.
            wakeOnSmsVisible   = false;

            // Hide form until resizing is complete.
            Opacity = 0;
        }

        #endregion // Constructor & Destructor

        #region Form Events

        /// <summary>
        /// Raises the <see cref="Form.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the
        /// event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Call the base first. It raises Load, so FormLoggerWakeupConfigDialog_Load applies
            // the user skin before any widths below are measured. A skin can change control sizes.
            base.OnLoad(e);

            // Adjust buttons to the same width each.
            int buttonWidth = Math.Max(ipeButtonOk.Size.Width, ipeButtonCancel.Size.Width);
            // Setting MinimumSize and MaximumSize to the same value pins the width. Both buttons
            // take the wider of the two, so a longer localized caption widens both. For example,
            // OK at 75 and Cancel at 90 gives both 90.
            ipeButtonOk.MinimumSize     = new Size(buttonWidth, ipeButtonOk.Size.Height);
            // Because the maximum is the same Size object, the height is also pinned at the
            // button's current height, not just the width.
            ipeButtonOk.MaximumSize     = ipeButtonOk.MinimumSize;
            // The Cancel button gets the same shared width and keeps its own height.
            ipeButtonCancel.MinimumSize = new Size(buttonWidth, ipeButtonCancel.Size.Height);
            ipeButtonCancel.MaximumSize = ipeButtonCancel.MinimumSize;

            // Trim grid width to what is actually needed and 
            // set a reasonable minimum size for the grid height.
            int minWidth  = ipeGridViewStartStop.CalculateMinimumGridViewWidth(50);
            // The grid gets a floor size so the layout cannot squeeze it below a usable number of
            // rows and columns.
            int minHeight = ipeGridViewStartStop.CalculateMinGridViewHeight(10);
            // The grid sits in its own layout item on the bus tab, so this floor raises the
            // layout's preferred size that OnShown reads to size the dialog.
            ipeGridStartStop.MinimumSize = new Size(minWidth, minHeight);

            // Find largest element of the line that has parallel user controls.
            Size noConstraint      = new Size(2048, 2048);
            // The form font is used for text measurement, so the widths scale with the font and
            // with AutoScaleMode.Font.
            Font formFont          = Font;
            // The combo box reports its minimum through its width helper. The date and time
            // editors report their best size for the current content and the skin applied during
            // Load.
            int comboBoxMinWidth   = ipeComboBoxEditRtcMode.CalculateMinimumComboBoxWidth(8);
            int dateMinWidth       = ipeDateEditWakeOnRtcDate.CalcBestSize().Width;
            int timeMinWidth       = ipeTimeEditWakeOnRtcTime.CalcBestSize().Width;
            // A run of wide glyphs gives a rough width for free-text entry that does not depend on
            // the current content.
            int textboxMinWidth    = TextRenderer.MeasureText("_MMMMMMMM", 
                                       formFont, noConstraint, TextFormatFlags.WordBreak).Width;
            // Each measured width is folded into one maximum. For example, combo 120, date 140,
            // time 90 and text 100 give 140.
            int maxMinimumWidth = Math.Max(comboBoxMinWidth, dateMinWidth);
            maxMinimumWidth     = Math.Max(maxMinimumWidth,  timeMinWidth);
            maxMinimumWidth     = Math.Max(maxMinimumWidth,  textboxMinWidth);

            // Find largest element of the line that has parallel captions.
            int checkboxMinWidth  = TextRenderer.MeasureText("_MMMMMMMM", 
                                      formFont, noConstraint, TextFormatFlags.WordBreak).Width;
            int buttonMinWidth    = ipeComboBoxPowerSupply.CalculateMinimumComboBoxWidth(8);
            // Caption-line widths go into the same maximum. Every editor on both pages then shares
            // one width, so the editor columns line up.
            maxMinimumWidth       = Math.Max(maxMinimumWidth, checkboxMinWidth);
            // checkboxMinWidth measures the same string with the same font, bounds and flags as
            // textboxMinWidth, so here only the power-supply combo value can raise the maximum.
            maxMinimumWidth       = Math.Max(maxMinimumWidth, buttonMinWidth);

            // Adjust element widths on wake-up RTC page.
            ipeComboBoxEditRtcMode.MinimumSize  = new Size(maxMinimumWidth, ipeComboBoxEditRtcMode.MinimumSize.Height);
            // The date and time editors get both a minimum and a maximum, so their width is fixed
            // at the shared value. The mode combo and the duration box get only a floor and can
            // still grow with the layout.
            ipeDateEditWakeOnRtcDate.MinimumSize = new Size(maxMinimumWidth, ipeDateEditWakeOnRtcDate.MinimumSize.Height);
            // A MaximumSize height of 0 leaves the height unconstrained and fixes only the width.
            ipeDateEditWakeOnRtcDate.MaximumSize = new Size(maxMinimumWidth, 0);
            ipeTimeEditWakeOnRtcTime.MinimumSize = new Size(maxMinimumWidth, ipeTimeEditWakeOnRtcTime.MinimumSize.Height);
            ipeTimeEditWakeOnRtcTime.MaximumSize = new Size(maxMinimumWidth, 0);
            // Each new MinimumSize keeps the editor's existing minimum height, so only widths
            // change.
            ipeTextEditWakeOnRtcDuration.MinimumSize = new Size(maxMinimumWidth, ipeTextEditWakeOnRtcDuration.MinimumSize.Height);

            // Adjust widths on wake-up SMS page.
            ipeTextEditWakeOnSmsPassword.MinimumSize = new Size(maxMinimumWidth, ipeTextEditWakeOnSmsPassword.MinimumSize.Height);
            // The SMS page uses the same width as the RTC page, so switching tabs does not shift
            // the column edge.
            ipeTextEditWakeOnSmsPassword.MaximumSize = new Size(maxMinimumWidth, 0);
            // The power-supply combo, whose own measurement fed the maximum, is fixed to that
            // shared width in both its minimum and its maximum.
            ipeComboBoxPowerSupply.MinimumSize = new Size(maxMinimumWidth, ipeComboBoxPowerSupply.MinimumSize.Height);
            ipeComboBoxPowerSupply.MaximumSize = new Size(maxMinimumWidth, 0);
        }

        /// <summary>
        /// Raises the <see cref="Form.Shown"/> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the
        /// event data.</param>
        protected override void OnShown(EventArgs e)
        {
            // By now OnLoad has set all minimum sizes, so the layout's preferred size reflects
            // them.
            base.OnShown(e);

            // Adjust layout
            int preferredWidth  = ipeLayout1.PreferredSize.Width + ipeLayout1.Margin.Size.Width;
            // Margin.Size sums both sides of each axis. For example, a preferred size of 478 by
            // 206 with a 3-pixel margin on every side (Size 6 by 6) gives a client area of 484 by
            // 212.
            int preferredHeight = ipeLayout1.PreferredSize.Height + ipeLayout1.Margin.Size.Height;
            // Opacity is still 0 at this point, so the user does not see the resize.
            ClientSize          = new Size(preferredWidth, preferredHeight);
            // This is taken from the outer Size after ClientSize is set, so borders and caption
            // are included. The user cannot shrink the dialog below its fitted size.
            MinimumSize         = new Size(this.Size.Width, this.Size.Height);

            // Show or hide groups for RTC and SMS config, column for wake up on CAN, 
            // and column for NML property.
            layoutControlGroupWakeOnRTC.Visibility = wakeOnRtcVisible ? LayoutVisibility.Always : LayoutVisibility.Never;
            // These visibility changes come after MinimumSize was fixed, so hiding a tab page or a
            // column does not shrink the dialog or lower its minimum.
            layoutControlGroupWakeOnSMS.Visibility = wakeOnSmsVisible ? LayoutVisibility.Always : LayoutVisibility.Never;
            ipeGridColumnWakeOnCan.Visible         = wakeOnBusVisible;
            ipeGridColumnNoMessageLost.Visible     = nmlVisible; 

            // Show the resized dialog.
            Opacity = 1;
        }

        #endregion // Form Events

        #region Public Properties & Methods

        /// <summary>
        /// Use this skin.
        /// </summary>
        /// <param name="skinName">Skin to use.</param>
        public void SetSkin(string skinName)
        {
            // The name is only stored here. It is applied in the Load handler, so this must be
            // called before the dialog loads. A later call has no effect on the shown dialog.
            userSkinName = skinName;
        }

        #endregion // Public Properties & Methods

        #region UI Event Handlers

        /// <summary>
        /// Runs during base.OnLoad, before the width adjustments in OnLoad.
        /// </summary>
        private void FormLoggerWakeupConfigDialog_Load(object sender, EventArgs e)
        {
            // Load the skin desired by the user.
            ipeDefaultLookAndFeel.AddSkinAssembly(typeof(DevExpress.UserSkins.CALVETIXBright).Assembly);
            // Form skins are enabled even when no user skin is set, so the default look-and-feel
            // still applies to the frame.
            SkinManager.EnableFormSkins();
            // A null or empty name keeps the default skin and skips adapting the form to a skin.
            if (! string.IsNullOrEmpty(userSkinName))
            {
                // The skin assembly registered above makes its skins available by name, so a name
                // from that assembly can be set here.
                ipeDefaultLookAndFeel.LookAndFeel.SkinName = userSkinName;
                // The form adapts to the skin that is actually in effect after the assignment.
                this.AdaptToSkin(CommonSkins.GetSkin(ipeDefaultLookAndFeel.LookAndFeel));
            }

            // Replace characters of this text edit with asteriks.
            ipeTextEditWakeOnSmsPassword.Properties.PasswordChar = '*';
        }

        private void ipeCheckEditWakeOnRtcActive_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ipeComboBoxEditRtcMode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void ipeTextEditWakeOnRtcDuration_Validating(object sender, CancelEventArgs e)
        {
        }

        private void ipeCheckEditWakeOnSms_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ipeCheckEditPowerSupply_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void ipeTextEditWakeOnSmsMailSubject_Validating(object sender, CancelEventArgs e)
        {
        }

        private void ipeTextEditWakeOnSmsPassword_Validating(object sender, CancelEventArgs e)
        {
        }

        #endregion // UI Event Handlers

        #region Windows Form Designer generated code

        /// <summary>
        /// Its DataSource is set in the constructor, and its MainView is ipeGridViewStartStop.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGrid ipeGridStartStop;
        /// <summary>
        /// Defines the three columns. Columns cannot be moved, and several rows can be selected at
        /// once.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewStartStop;
        /// <summary>
        /// Bound to BusName and left visible in every case.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnSource;
        /// <summary>
        /// Bound to WakeUpOnBus. OnShown sets its visibility from wakeOnBusVisible.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnWakeOnCan;
        /// <summary>
        /// Bound to NoMessageLost. OnShown sets its visibility from nmlVisible.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnNoMessageLost;
        /// <summary>
        /// Has DialogResult OK and is the form's AcceptButton, so pressing Enter ends a modal
        /// session with OK.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEButton ipeButtonOk;
        /// <summary>
        /// Has DialogResult Cancel and is the form's CancelButton, so pressing Escape ends a modal
        /// session with Cancel.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
        /// <summary>
        /// Created with the components container, so Dispose releases it. The Load handler
        /// registers a skin assembly on it and sets its skin name.
        /// </summary>
        private CALVETIX.Visual.Controls.RALVAZADefaultLookAndFeel ipeDefaultLookAndFeel;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditWakeOnRtcDuration;
        private CALVETIX.Visual.Controls.IPETimeEdit ipeTimeEditWakeOnRtcTime;
        private CALVETIX.Visual.Controls.IPEDateEdit ipeDateEditWakeOnRtcDate;
        private CALVETIX.Visual.Controls.IPECheckEdit ipeCheckEditWakeOnRtcActive;
        private CALVETIX.Visual.Controls.IPECheckEdit ipeCheckEditWakeOnSms;
        private CALVETIX.Visual.Controls.IPECheckEdit ipeCheckEditMeasure;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditRtcMode;
        /// <summary>
        /// InitializeComponent leaves its characters readable. Masking starts only when the Load
        /// handler sets the password character.
        /// </summary>
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditWakeOnSmsPassword;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditWakeOnSmsMailSubject;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxPowerSupply;
        private CALVETIX.Visual.Controls.IPECheckEdit ipeCheckEditPowerSupply;
        /// <summary>
        /// Hosts every editor and button and acts as their StyleController. Its Root is
        /// layoutControlGroup1, and its preferred size sets the dialog size in OnShown.
        /// </summary>
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Holds three pages in this order: bus grid, RTC, SMS. The bus page is selected at start.
        /// </summary>
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroupStartStop;
        /// <summary>
        /// OnShown shows or hides this page from wakeOnRtcVisible.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupWakeOnRTC;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnRtcActive;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRtcMode;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnRtcDate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnRtcTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnRtcDuration;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMeasure;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupWakeOnCAN;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGridStartStop;
        /// <summary>
        /// OnShown shows or hides this page from wakeOnSmsVisible.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupWakeOnSMS;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMailSubject;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnSmsPassword;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWakeOnSms;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPowerSupply;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPowerSupplyValue;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds only components registered with it, such as the look-and-feel
            // component.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base Form dispose also releases child controls, including ipeLayout1 and the
            // editors it hosts.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create all form controls and set up their event handlers.
        /// </summary>
         private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CALVETIX.Visual.Dialogs.FormLoggerWakeupConfigDialog));
            this.ipeGridStartStop = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewStartStop = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnSource = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnWakeOnCan = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnNoMessageLost = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeButtonOk = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeComboBoxPowerSupply = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeCheckEditPowerSupply = new CALVETIX.Visual.Controls.IPECheckEdit();
            this.ipeCheckEditMeasure = new CALVETIX.Visual.Controls.IPECheckEdit();
            this.ipeDateEditWakeOnRtcDate = new CALVETIX.Visual.Controls.IPEDateEdit();
            this.ipeTextEditWakeOnRtcDuration = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditWakeOnSmsPassword = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeComboBoxEditRtcMode = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeTextEditWakeOnSmsMailSubject = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTimeEditWakeOnRtcTime = new CALVETIX.Visual.Controls.IPETimeEdit();
            this.ipeCheckEditWakeOnSms = new CALVETIX.Visual.Controls.IPECheckEdit();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeCheckEditWakeOnRtcActive = new CALVETIX.Visual.Controls.IPECheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.tabbedControlGroupStartStop = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutControlGroupWakeOnCAN = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemGridStartStop = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupWakeOnRTC = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemWakeOnRtcActive = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemRtcMode = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWakeOnRtcDate = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWakeOnRtcTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWakeOnRtcDuration = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemMeasure = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroupWakeOnSMS = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemMailSubject = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWakeOnSmsPassword = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemWakeOnSms = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemPowerSupply = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPowerSupplyValue = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeDefaultLookAndFeel = new CALVETIX.Visual.Controls.RALVAZADefaultLookAndFeel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxPowerSupply.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeDateEditWakeOnRtcDate.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeDateEditWakeOnRtcDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnRtcDuration.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnSmsPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditRtcMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnSmsMailSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTimeEditWakeOnRtcTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnCAN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridStartStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnRTC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRtcMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMeasure)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnSMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMailSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnSmsPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnSms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPowerSupply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPowerSupplyValue)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeGridStartStop
            // 
            resources.ApplyResources(this.ipeGridStartStop, "ipeGridStartStop");
            this.ipeGridStartStop.MainView = this.ipeGridViewStartStop;
            this.ipeGridStartStop.Name = "ipeGridStartStop";
            this.ipeGridStartStop.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewStartStop});
            // 
            // ipeGridViewStartStop
            // 
            this.ipeGridViewStartStop.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnSource,
            this.ipeGridColumnWakeOnCan,
            this.ipeGridColumnNoMessageLost});
            this.ipeGridViewStartStop.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewStartStop.GridControl = this.ipeGridStartStop;
            this.ipeGridViewStartStop.Name = "ipeGridViewStartStop";
            this.ipeGridViewStartStop.OptionsCustomization.AllowColumnMoving = false;
            this.ipeGridViewStartStop.OptionsSelection.MultiSelect = true;
            // 
            // ipeGridColumnSource
            // 
            resources.ApplyResources(this.ipeGridColumnSource, "ipeGridColumnSource");
            this.ipeGridColumnSource.FieldName = "BusName";
            this.ipeGridColumnSource.Name = "ipeGridColumnSource";
            // 
            // ipeGridColumnWakeOnCan
            // 
            resources.ApplyResources(this.ipeGridColumnWakeOnCan, "ipeGridColumnWakeOnCan");
            this.ipeGridColumnWakeOnCan.FieldName = "WakeUpOnBus";
            this.ipeGridColumnWakeOnCan.Name = "ipeGridColumnWakeOnCan";
            // 
            // ipeGridColumnNoMessageLost
            // 
            resources.ApplyResources(this.ipeGridColumnNoMessageLost, "ipeGridColumnNoMessageLost");
            this.ipeGridColumnNoMessageLost.FieldName = "NoMessageLost";
            this.ipeGridColumnNoMessageLost.Name = "ipeGridColumnNoMessageLost";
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
            this.ipeLayout1.Controls.Add(this.ipeComboBoxPowerSupply);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditPowerSupply);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditMeasure);
            this.ipeLayout1.Controls.Add(this.ipeDateEditWakeOnRtcDate);
            this.ipeLayout1.Controls.Add(this.ipeTextEditWakeOnRtcDuration);
            this.ipeLayout1.Controls.Add(this.ipeTextEditWakeOnSmsPassword);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditRtcMode);
            this.ipeLayout1.Controls.Add(this.ipeGridStartStop);
            this.ipeLayout1.Controls.Add(this.ipeTextEditWakeOnSmsMailSubject);
            this.ipeLayout1.Controls.Add(this.ipeTimeEditWakeOnRtcTime);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditWakeOnSms);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditWakeOnRtcActive);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1221, 202, 818, 586);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeComboBoxPowerSupply
            // 
            resources.ApplyResources(this.ipeComboBoxPowerSupply, "ipeComboBoxPowerSupply");
            this.ipeComboBoxPowerSupply.Name = "ipeComboBoxPowerSupply";
            this.ipeComboBoxPowerSupply.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxPowerSupply.Properties.Buttons"))))});
            this.ipeComboBoxPowerSupply.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxPowerSupply.Properties.Items"),
            resources.GetString("ipeComboBoxPowerSupply.Properties.Items1")});
            this.ipeComboBoxPowerSupply.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxPowerSupply.StyleController = this.ipeLayout1;
            // 
            // ipeCheckEditPowerSupply
            // 
            resources.ApplyResources(this.ipeCheckEditPowerSupply, "ipeCheckEditPowerSupply");
            this.ipeCheckEditPowerSupply.Name = "ipeCheckEditPowerSupply";
            this.ipeCheckEditPowerSupply.StyleController = this.ipeLayout1;
            this.ipeCheckEditPowerSupply.CheckedChanged += new System.EventHandler(this.ipeCheckEditPowerSupply_CheckedChanged);
            // 
            // ipeCheckEditMeasure
            // 
            resources.ApplyResources(this.ipeCheckEditMeasure, "ipeCheckEditMeasure");
            this.ipeCheckEditMeasure.Name = "ipeCheckEditMeasure";
            this.ipeCheckEditMeasure.StyleController = this.ipeLayout1;
            // 
            // ipeDateEditWakeOnRtcDate
            // 
            resources.ApplyResources(this.ipeDateEditWakeOnRtcDate, "ipeDateEditWakeOnRtcDate");
            this.ipeDateEditWakeOnRtcDate.Name = "ipeDateEditWakeOnRtcDate";
            this.ipeDateEditWakeOnRtcDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeDateEditWakeOnRtcDate.Properties.Buttons"))))});
            this.ipeDateEditWakeOnRtcDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ipeDateEditWakeOnRtcDate.Properties.ValidateOnEnterKey = true;
            this.ipeDateEditWakeOnRtcDate.StyleController = this.ipeLayout1;
            // 
            // ipeTextEditWakeOnRtcDuration
            // 
            resources.ApplyResources(this.ipeTextEditWakeOnRtcDuration, "ipeTextEditWakeOnRtcDuration");
            this.ipeTextEditWakeOnRtcDuration.Name = "ipeTextEditWakeOnRtcDuration";
            this.ipeTextEditWakeOnRtcDuration.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditWakeOnRtcDuration.StyleController = this.ipeLayout1;
            this.ipeTextEditWakeOnRtcDuration.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditWakeOnRtcDuration_Validating);
            // 
            // ipeTextEditWakeOnSmsPassword
            // 
            resources.ApplyResources(this.ipeTextEditWakeOnSmsPassword, "ipeTextEditWakeOnSmsPassword");
            this.ipeTextEditWakeOnSmsPassword.Name = "ipeTextEditWakeOnSmsPassword";
            this.ipeTextEditWakeOnSmsPassword.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditWakeOnSmsPassword.StyleController = this.ipeLayout1;
            this.ipeTextEditWakeOnSmsPassword.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditWakeOnSmsPassword_Validating);
            // 
            // ipeComboBoxEditRtcMode
            // 
            resources.ApplyResources(this.ipeComboBoxEditRtcMode, "ipeComboBoxEditRtcMode");
            this.ipeComboBoxEditRtcMode.Name = "ipeComboBoxEditRtcMode";
            this.ipeComboBoxEditRtcMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditRtcMode.Properties.Buttons"))))});
            this.ipeComboBoxEditRtcMode.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditRtcMode.Properties.Items"),
            resources.GetString("ipeComboBoxEditRtcMode.Properties.Items1"),
            resources.GetString("ipeComboBoxEditRtcMode.Properties.Items2")});
            this.ipeComboBoxEditRtcMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditRtcMode.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditRtcMode.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditRtcMode_SelectedIndexChanged);
            // 
            // ipeTextEditWakeOnSmsMailSubject
            // 
            resources.ApplyResources(this.ipeTextEditWakeOnSmsMailSubject, "ipeTextEditWakeOnSmsMailSubject");
            this.ipeTextEditWakeOnSmsMailSubject.Name = "ipeTextEditWakeOnSmsMailSubject";
            this.ipeTextEditWakeOnSmsMailSubject.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditWakeOnSmsMailSubject.StyleController = this.ipeLayout1;
            this.ipeTextEditWakeOnSmsMailSubject.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditWakeOnSmsMailSubject_Validating);
            // 
            // ipeTimeEditWakeOnRtcTime
            // 
            resources.ApplyResources(this.ipeTimeEditWakeOnRtcTime, "ipeTimeEditWakeOnRtcTime");
            this.ipeTimeEditWakeOnRtcTime.Name = "ipeTimeEditWakeOnRtcTime";
            this.ipeTimeEditWakeOnRtcTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.ipeTimeEditWakeOnRtcTime.Properties.ValidateOnEnterKey = true;
            this.ipeTimeEditWakeOnRtcTime.StyleController = this.ipeLayout1;
            // 
            // ipeCheckEditWakeOnSms
            // 
            resources.ApplyResources(this.ipeCheckEditWakeOnSms, "ipeCheckEditWakeOnSms");
            this.ipeCheckEditWakeOnSms.Name = "ipeCheckEditWakeOnSms";
            this.ipeCheckEditWakeOnSms.StyleController = this.ipeLayout1;
            this.ipeCheckEditWakeOnSms.CheckedChanged += new System.EventHandler(this.ipeCheckEditWakeOnSms_CheckedChanged);
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeCheckEditWakeOnRtcActive
            // 
            resources.ApplyResources(this.ipeCheckEditWakeOnRtcActive, "ipeCheckEditWakeOnRtcActive");
            this.ipeCheckEditWakeOnRtcActive.Name = "ipeCheckEditWakeOnRtcActive";
            this.ipeCheckEditWakeOnRtcActive.StyleController = this.ipeLayout1;
            this.ipeCheckEditWakeOnRtcActive.CheckedChanged += new System.EventHandler(this.ipeCheckEditWakeOnRtcActive_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemOK,
            this.layoutControlItemCancel,
            this.emptySpaceItem1,
            this.tabbedControlGroupStartStop});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(478, 206);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.Control = this.ipeButtonOk;
            this.layoutControlItemOK.Location = new System.Drawing.Point(306, 176);
            this.layoutControlItemOK.Name = "layoutControlItemOK";
            this.layoutControlItemOK.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 6, 6, 2);
            this.layoutControlItemOK.Size = new System.Drawing.Size(86, 30);
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(392, 176);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 2, 6, 2);
            this.layoutControlItemCancel.Size = new System.Drawing.Size(86, 30);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 176);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(306, 30);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // tabbedControlGroupStartStop
            // 
            this.tabbedControlGroupStartStop.Location = new System.Drawing.Point(0, 0);
            this.tabbedControlGroupStartStop.Name = "tabbedControlGroupStartStop";
            this.tabbedControlGroupStartStop.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabbedControlGroupStartStop.SelectedTabPage = this.layoutControlGroupWakeOnCAN;
            this.tabbedControlGroupStartStop.SelectedTabPageIndex = 0;
            this.tabbedControlGroupStartStop.Size = new System.Drawing.Size(478, 176);
            this.tabbedControlGroupStartStop.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.tabbedControlGroupStartStop.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupWakeOnCAN,
            this.layoutControlGroupWakeOnRTC,
            this.layoutControlGroupWakeOnSMS});
            // 
            // layoutControlGroupWakeOnCAN
            // 
            this.layoutControlGroupWakeOnCAN.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGridStartStop});
            this.layoutControlGroupWakeOnCAN.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupWakeOnCAN.Name = "layoutControlGroupWakeOnCAN";
            this.layoutControlGroupWakeOnCAN.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupWakeOnCAN.Size = new System.Drawing.Size(468, 144);
            this.layoutControlGroupWakeOnCAN.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroupWakeOnCAN, "layoutControlGroupWakeOnCAN");
            // 
            // layoutControlItemGridStartStop
            // 
            this.layoutControlItemGridStartStop.Control = this.ipeGridStartStop;
            this.layoutControlItemGridStartStop.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemGridStartStop.Name = "layoutControlItemGridStartStop";
            this.layoutControlItemGridStartStop.Size = new System.Drawing.Size(468, 144);
            this.layoutControlItemGridStartStop.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGridStartStop.TextVisible = false;
            // 
            // layoutControlGroupWakeOnRTC
            // 
            this.layoutControlGroupWakeOnRTC.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemWakeOnRtcActive,
            this.layoutControlItemRtcMode,
            this.layoutControlItemWakeOnRtcDate,
            this.layoutControlItemWakeOnRtcTime,
            this.layoutControlItemWakeOnRtcDuration,
            this.layoutControlItemMeasure,
            this.emptySpaceItem2,
            this.emptySpaceItem4});
            this.layoutControlGroupWakeOnRTC.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupWakeOnRTC.Name = "layoutControlGroupWakeOnRTC";
            this.layoutControlGroupWakeOnRTC.Size = new System.Drawing.Size(468, 144);
            resources.ApplyResources(this.layoutControlGroupWakeOnRTC, "layoutControlGroupWakeOnRTC");
            // 
            // layoutControlItemWakeOnRtcActive
            // 
            this.layoutControlItemWakeOnRtcActive.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemWakeOnRtcActive.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemWakeOnRtcActive.Control = this.ipeCheckEditWakeOnRtcActive;
            this.layoutControlItemWakeOnRtcActive.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemWakeOnRtcActive.Name = "layoutControlItemWakeOnRtcActive";
            this.layoutControlItemWakeOnRtcActive.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemWakeOnRtcActive.Size = new System.Drawing.Size(323, 24);
            resources.ApplyResources(this.layoutControlItemWakeOnRtcActive, "layoutControlItemWakeOnRtcActive");
            this.layoutControlItemWakeOnRtcActive.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemRtcMode
            // 
            this.layoutControlItemRtcMode.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemRtcMode.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemRtcMode.Control = this.ipeComboBoxEditRtcMode;
            this.layoutControlItemRtcMode.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemRtcMode.Name = "layoutControlItemRtcMode";
            this.layoutControlItemRtcMode.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItemRtcMode.Size = new System.Drawing.Size(323, 24);
            resources.ApplyResources(this.layoutControlItemRtcMode, "layoutControlItemRtcMode");
            this.layoutControlItemRtcMode.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemWakeOnRtcDate
            // 
            this.layoutControlItemWakeOnRtcDate.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemWakeOnRtcDate.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemWakeOnRtcDate.Control = this.ipeDateEditWakeOnRtcDate;
            this.layoutControlItemWakeOnRtcDate.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemWakeOnRtcDate.Name = "layoutControlItemWakeOnRtcDate";
            this.layoutControlItemWakeOnRtcDate.Size = new System.Drawing.Size(197, 24);
            resources.ApplyResources(this.layoutControlItemWakeOnRtcDate, "layoutControlItemWakeOnRtcDate");
            this.layoutControlItemWakeOnRtcDate.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemWakeOnRtcTime
            // 
            this.layoutControlItemWakeOnRtcTime.Control = this.ipeTimeEditWakeOnRtcTime;
            this.layoutControlItemWakeOnRtcTime.Location = new System.Drawing.Point(197, 48);
            this.layoutControlItemWakeOnRtcTime.Name = "layoutControlItemWakeOnRtcTime";
            this.layoutControlItemWakeOnRtcTime.Size = new System.Drawing.Size(126, 72);
            this.layoutControlItemWakeOnRtcTime.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemWakeOnRtcTime.TextVisible = false;
            // 
            // layoutControlItemWakeOnRtcDuration
            // 
            this.layoutControlItemWakeOnRtcDuration.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemWakeOnRtcDuration.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemWakeOnRtcDuration.Control = this.ipeTextEditWakeOnRtcDuration;
            this.layoutControlItemWakeOnRtcDuration.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItemWakeOnRtcDuration.Name = "layoutControlItemWakeOnRtcDuration";
            this.layoutControlItemWakeOnRtcDuration.Size = new System.Drawing.Size(197, 24);
            resources.ApplyResources(this.layoutControlItemWakeOnRtcDuration, "layoutControlItemWakeOnRtcDuration");
            this.layoutControlItemWakeOnRtcDuration.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemMeasure
            // 
            this.layoutControlItemMeasure.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemMeasure.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemMeasure.Control = this.ipeCheckEditMeasure;
            this.layoutControlItemMeasure.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItemMeasure.Name = "layoutControlItemMeasure";
            this.layoutControlItemMeasure.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItemMeasure.Size = new System.Drawing.Size(197, 24);
            resources.ApplyResources(this.layoutControlItemMeasure, "layoutControlItemMeasure");
            this.layoutControlItemMeasure.TextSize = new System.Drawing.Size(68, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 120);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(468, 24);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(323, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(145, 120);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroupWakeOnSMS
            // 
            this.layoutControlGroupWakeOnSMS.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemMailSubject,
            this.layoutControlItemWakeOnSmsPassword,
            this.emptySpaceItem3,
            this.layoutControlItemWakeOnSms,
            this.emptySpaceItem5,
            this.layoutControlItemPowerSupply,
            this.layoutControlItemPowerSupplyValue});
            this.layoutControlGroupWakeOnSMS.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupWakeOnSMS.Name = "layoutControlGroupWakeOnSMS";
            this.layoutControlGroupWakeOnSMS.Size = new System.Drawing.Size(468, 144);
            resources.ApplyResources(this.layoutControlGroupWakeOnSMS, "layoutControlGroupWakeOnSMS");
            // 
            // layoutControlItemMailSubject
            // 
            this.layoutControlItemMailSubject.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemMailSubject.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemMailSubject.Control = this.ipeTextEditWakeOnSmsMailSubject;
            this.layoutControlItemMailSubject.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemMailSubject.Name = "layoutControlItemMailSubject";
            this.layoutControlItemMailSubject.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItemMailSubject.Size = new System.Drawing.Size(468, 24);
            resources.ApplyResources(this.layoutControlItemMailSubject, "layoutControlItemMailSubject");
            this.layoutControlItemMailSubject.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemWakeOnSmsPassword
            // 
            this.layoutControlItemWakeOnSmsPassword.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemWakeOnSmsPassword.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemWakeOnSmsPassword.Control = this.ipeTextEditWakeOnSmsPassword;
            this.layoutControlItemWakeOnSmsPassword.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemWakeOnSmsPassword.Name = "layoutControlItemWakeOnSmsPassword";
            this.layoutControlItemWakeOnSmsPassword.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItemWakeOnSmsPassword.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItemWakeOnSmsPassword, "layoutControlItemWakeOnSmsPassword");
            this.layoutControlItemWakeOnSmsPassword.TextSize = new System.Drawing.Size(68, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 120);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(468, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemWakeOnSms
            // 
            this.layoutControlItemWakeOnSms.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemWakeOnSms.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemWakeOnSms.Control = this.ipeCheckEditWakeOnSms;
            this.layoutControlItemWakeOnSms.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemWakeOnSms.Name = "layoutControlItemWakeOnSms";
            this.layoutControlItemWakeOnSms.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItemWakeOnSms.Size = new System.Drawing.Size(468, 24);
            resources.ApplyResources(this.layoutControlItemWakeOnSms, "layoutControlItemWakeOnSms");
            this.layoutControlItemWakeOnSms.TextSize = new System.Drawing.Size(68, 13);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(198, 48);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(270, 72);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemPowerSupply
            // 
            this.layoutControlItemPowerSupply.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemPowerSupply.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemPowerSupply.Control = this.ipeCheckEditPowerSupply;
            this.layoutControlItemPowerSupply.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItemPowerSupply.Name = "layoutControlItemPowerSupply";
            this.layoutControlItemPowerSupply.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItemPowerSupply.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItemPowerSupply, "layoutControlItemPowerSupply");
            this.layoutControlItemPowerSupply.TextSize = new System.Drawing.Size(68, 13);
            // 
            // layoutControlItemPowerSupplyValue
            // 
            this.layoutControlItemPowerSupplyValue.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemPowerSupplyValue.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemPowerSupplyValue.Control = this.ipeComboBoxPowerSupply;
            this.layoutControlItemPowerSupplyValue.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItemPowerSupplyValue.Name = "layoutControlItemPowerSupplyValue";
            this.layoutControlItemPowerSupplyValue.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItemPowerSupplyValue.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItemPowerSupplyValue, "layoutControlItemPowerSupplyValue");
            this.layoutControlItemPowerSupplyValue.TextSize = new System.Drawing.Size(68, 13);
            // 
            // FormLoggerWakeupConfigDialog
            // 
            this.AcceptButton = this.ipeButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "FormLoggerWakeupConfigDialog";
            this.Load += new System.EventHandler(this.FormLoggerWakeupConfigDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxPowerSupply.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeDateEditWakeOnRtcDate.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeDateEditWakeOnRtcDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnRtcDuration.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnSmsPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditRtcMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditWakeOnSmsMailSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTimeEditWakeOnRtcTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroupStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnCAN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridStartStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnRTC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRtcMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnRtcDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMeasure)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupWakeOnSMS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMailSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnSmsPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWakeOnSms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPowerSupply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPowerSupplyValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion // Windows Form Designer generated code
    }
}
