/*
 * Shows per-item hint texts for list boxes, checked list boxes, combo and server IP edits, radio
 * groups, grids, tables, tree lists and vertical and property grids by asking the control under
 * the mouse for the text. The GetActiveObjectInfo handler passes each mouse update to the Update
 * method for that control type. That method finds the item under the mouse and stores its index or
 * hit info in a field for that control type. While a hint is already visible and the item changes,
 * it re-shows the hint with the new text through UpdateToolTip. The BeforeShow handler reads the
 * same stored state to fill the text of a newly shown hint and sets toolTipVisible, which the
 * auto-pop timer tick clears again. The stored state therefore has to be written before BeforeShow
 * reads it.
 */
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.ToolTip.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using CALVETIX.Visual.Types;
using System;
using System.ComponentModel;
using System.Runtime.Remoting;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// CALVETIX Implementation of a General ToolTip Controller
    /// </summary>
    public class IPEToolTipController : ToolTipController, ISkinAdaption
    {
        #region Inner Helper Mehtods

        /// <summary>
        /// Shared by all control types. It is set in BeforeShow only when a control supplied
        /// non-empty text, and cleared on the auto-pop tick. The Update methods refresh a hint in
        /// place only while it is true, so the first hint for an item always goes through the
        /// normal BeforeShow path.
        /// </summary>
        private bool toolTipVisible = false;

        /// <summary>
        /// Default constructor for the ToolTipController overriding all default properties
        /// to the IPE Settings.
        /// </summary>
        public IPEToolTipController()
            : base()
        {
            // Both constructors apply the same settings, so a change here must also be made in the
            // other one. Rounded false and RoundRadius 5 match the DefaultValue attributes on the
            // redeclared properties below, so the designer does not serialise them.
            Rounded = false;
            RoundRadius = 5;
            this.AutoPopDelay = Int32.MaxValue; // Display the ToolTip until the mouse leaves the control

            // Both handlers are needed together: GetActiveObjectInfo records which item is under
            // the mouse, and BeforeShow turns that record into the text of the hint.
            this.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.IPEToolTipController_GetActiveObjectInfo);
            this.BeforeShow += new ToolTipControllerBeforeShowEventHandler(this.IPEToolTipController_BeforeShow);
        }

        /// <summary>
        /// Default constructor for the ToolTipController overriding all default properties
        /// to the IPE Settings.
        /// </summary>
        /// <param name="container"></param>
        public IPEToolTipController(IContainer container)
            : base(container)
        {
            // Same settings and handler wiring as the parameterless constructor. The two
            // constructors must be kept identical.
            Rounded = false;
            RoundRadius = 5;
            this.AutoPopDelay = Int32.MaxValue; // Display the ToolTip until the mouse leaves the control

            this.GetActiveObjectInfo += new ToolTipControllerGetActiveObjectInfoEventHandler(this.IPEToolTipController_GetActiveObjectInfo);
            this.BeforeShow += new ToolTipControllerBeforeShowEventHandler(this.IPEToolTipController_BeforeShow);
        }

        /// <summary>
        /// Creates the implemented ToolTipControler View
        /// </summary>
        /// <returns>The Object of the created View</returns>
        protected override ToolTipViewInfoBase CreateViewInfo()
        {
            // A SuperTip keeps the base view info. Every other tip type is drawn by
            // IPEToolTipViewInfo.
            if (this.CurrentToolTipType == ToolTipType.SuperTip)
                return base.CreateViewInfo();
            else
                return new IPEToolTipViewInfo();
        }
        #endregion

        #region ISkinAdaption implementation

        /// <summary>
        /// Handles Custom Skin adaption. This Method ovverides the Appearance of 
        /// the ToolTipController because it does not support normal Skin Adaption.
        /// </summary>
        public void AdaptToSkin(Skin currentSkin)
        {
            // Only the background colour follows the skin. Text colour, font and the title
            // appearance keep their current values.
            this.Appearance.BackColor = IPEStyleGuide.GetInfoBackColor(currentSkin);
        }

        #endregion

        #region Unused Methods and Properties
        /// <summary>
        /// The members in this region hide the base members of the same name and pass straight
        /// through to them. The attributes hide them from the designer and from IntelliSense. A
        /// call through a reference typed as ToolTipController reaches the base member directly.
        /// The hiding attributes therefore only take effect when the static type is this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public System.ComponentModel.IContainer Container { get { return base.Container; } }

        /// <summary>
        /// Site is an override, so calls through a base reference also land here. Its behaviour is
        /// the base behaviour; only the attributes differ.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override System.ComponentModel.ISite Site { get { return base.Site; } set { base.Site = value; } }

        /// <summary>
        /// The ToolTipDelay getter reads this flag and its setter writes it. Setting Active to
        /// false directly makes ToolTipDelay report Off, whatever InitialDelay holds.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool Active { get { return base.Active; } set { base.Active = value; } }

        /// <summary>
        /// AdaptToSkin writes its BackColor through this getter. The object returned is the base
        /// appearance, so changes made to it apply to the controller.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DevExpress.Utils.AppearanceObject Appearance { get { return base.Appearance; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DevExpress.Utils.AppearanceObject AppearanceTitle { get { return base.AppearanceTitle; } }

        /// <summary>
        /// The DefaultValue matches the constructor setting, so the designer does not write
        /// Int32.MaxValue into generated code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(Int32.MaxValue)]
        public int AutoPopDelay { get { return base.AutoPopDelay; } set { base.AutoPopDelay = value; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public DevExpress.Utils.ToolTipIconSize IconSize { get { return base.IconSize; } set { base.IconSize = value; } }

        /// <summary>
        /// ToolTipDelay reads this value. Setting 0 or 1 directly makes it report Fast, and setting
        /// 200 makes it report Normal.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int InitialDelay { get { return base.InitialDelay; } set { base.InitialDelay = value; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public int ReshowDelay { get { return base.ReshowDelay; } set { base.ReshowDelay = value; } }

        /// <summary>
        /// Unlike its neighbours, this property carries no hiding attributes and stays visible in
        /// the designer. UpdateToolTip copies it into every re-shown hint.
        /// </summary>
        [DefaultValue(false)]
        public bool Rounded { get { return base.Rounded; } set { base.Rounded = value; } }

        /// <summary>
        /// UpdateToolTip copies this radius into every re-shown hint, together with Rounded and
        /// ShowBeak.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(5)]
        public int RoundRadius { get { return base.RoundRadius; } set { base.RoundRadius = value; } }

        /// <summary>
        /// UpdateToolTip copies this value into every re-shown hint, so a hint refreshed in place
        /// keeps the same beak setting.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool ShowBeak { get { return base.ShowBeak; } set { base.ShowBeak = value; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue(true)]
        public bool ShowShadow { get { return base.ShowShadow; } set { base.ShowShadow = value; } }

        /// <summary>
        /// UpdateToolTip falls back to this location when no hint is currently being shown, so
        /// there are no current show args to copy from.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ToolTipLocation ToolTipLocation { get { return base.ToolTipLocation; } set { base.ToolTipLocation = value; } }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ToolTipType ToolTipType { get { return base.ToolTipType; } set { base.ToolTipType = value; } }

        /// <summary>
        /// This property sets Active and InitialDelay together. The getter maps them back: inactive
        /// gives Off, an InitialDelay of 1 or less gives Fast, and anything else gives Normal.
        /// </summary>
        [DefaultValue(ToolTipDelay.Normal)]
        public ToolTipDelay ToolTipDelay
        {
            // Active is checked before the delay, so Off wins even when InitialDelay is 1.
            get
            {
                // If the timer is disabled the Active flag will be false as well and the Tooltips won't be shown
                if (!this.Active)
                    return ToolTipDelay.Off;
                // Otherwise just return the initial Delay of the Timer.
                else if (this.InitialDelay <= 1)
                    return ToolTipDelay.Fast;
                else
                    return ToolTipDelay.Normal;
            }
            set
            {
                // A value outside the three handled cases falls through to default and leaves both
                // Active and InitialDelay unchanged.
                switch (value)
                {
                    case ToolTipDelay.Fast:
                        {
                            this.Active = true;
                            // A 1 ms initial delay shows the hint at once. The getter treats any
                            // value of 1 or less as Fast.
                            this.InitialDelay = 1;
                            break;
                        }
                    case ToolTipDelay.Normal:
                        {
                            this.Active = true;
                            // 500 ms is read back as Normal because it is greater than 1.
                            this.InitialDelay = 500;
                            break;
                        }
                    case ToolTipDelay.Off:
                        {
                            this.Active = false;
                            // Off still stores 500, so setting Active back on later starts from
                            // the Normal delay and not the immediate one.
                            this.InitialDelay = 500;
                            break;
                        }
                    default: break;
                }
            }
        }

        /// <summary>
        /// Adding or removing a handler always throws. A subscription through a reference typed as
        /// ToolTipController reaches the base event instead, because this declaration hides the
        /// base event rather than overriding it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event ToolTipControllerCalcSizeEventHandler CalcSize { add { throw new Exception("The IPEToolTipController does not support the CalcSize Event."); } remove { throw new Exception("The IPEToolTipController does not support the CalcSize Event."); } }

        /// <summary>
        /// Same rule as CalcSize: any add or remove through this type throws a plain Exception.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public event ToolTipControllerCustomDrawEventHandler CustomDraw { add { throw new Exception("The IPEToolTipController does not support the CustomDraw Event."); } remove { throw new Exception("The IPEToolTipController does not support the CustomDraw Event."); } }

        /// <summary>
        /// Passes straight through to the base implementation; only the attribute is added.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override ObjRef CreateObjRef(Type requestedType)
        {
            return base.CreateObjRef(requestedType);
        }

        /// <summary>
        /// This method hides the base method, so the attribute only applies when it is called
        /// through this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object GetLifetimeService()
        {
            return base.GetLifetimeService();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override object InitializeLifetimeService()
        {
            return base.InitializeLifetimeService();
        }

        /// <summary>
        /// This Dispose hides the base Dispose and calls it. Disposal through a base reference or
        /// through IDisposable runs the same base code.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Returns the base text unchanged; only the attribute is added.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion

        /// <summary>
        /// Each of these fields holds the last item index seen under the mouse for one control
        /// type, with -1 for no item. The Update methods write them on every GetActiveObjectInfo
        /// pass, and BeforeShow passes them to the control to ask for text. They belong to the
        /// controller, not to the control, so several controls of the same type that share this
        /// controller also share one index.
        /// </summary>
        private int checkedListBoxIndex = -1;
        private int comboBoxEditIndex = -1;
        private int serverIpEditIndex = -1;
        private int listBoxIndex = -1;
        private int radioGroupIndex = -1;

        /// <summary>
        /// Replaces the visible hint with one carrying tipText. It clones the current show args, so
        /// everything not set here is kept from the hint that was showing. HTML handling is reset
        /// to the default. The shape values are taken from the controller itself, which overrides
        /// whatever the clone held.
        /// </summary>
        private void UpdateToolTip(string tipText)
        {
            // The current hint is hidden first, so that ShowHint draws the new text as a fresh
            // hint at the location chosen below.
            this.HideHint();
            ToolTipControllerShowEventArgs e = this.CloneCurrentShowArgs();
            e.AllowHtmlText = DefaultBoolean.Default;
            e.ToolTip = tipText;
            // Without a current hint there is no title or location to copy. The title is then left
            // empty and the controller's ToolTipLocation is used.
            if (CurrentShowArgs != null)
            {
                e.Title = CurrentShowArgs.Title;
                e.ToolTipLocation = CurrentShowArgs.ToolTipLocation;
            }
            else
            {
                e.Title = string.Empty;
                e.ToolTipLocation = this.ToolTipLocation;
            }
            e.Rounded = this.Rounded;
            e.ShowBeak = this.ShowBeak;
            e.RoundRadius = this.RoundRadius;
            ShowHint(e);
        }

        /// <summary>
        /// IndexFromPoint maps the mouse position to an item. Example: a hint shows for item 2 and
        /// the mouse moves onto item 3. The control is asked for the text of item 3 and, if the
        /// text is non-empty, the hint is re-shown. If the text is empty, the hint keeps the text
        /// of item 2, but the index still becomes 3, so further moves within item 3 do not ask
        /// again.
        /// </summary>
        private void UpdateCheckedListBoxToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            IPECheckedListBox listBox = (IPECheckedListBox)e.SelectedControl;
            int itemIndex = listBox.IndexFromPoint(e.ControlMousePosition);
            if (this.toolTipVisible && (this.checkedListBoxIndex != itemIndex))
            {
                // The control's general ToolTip is passed as the starting text. The control's
                // handler can replace it through the ref argument.
                CheckedListBoxItemToolTipEventArgs toolTipArgs = new CheckedListBoxItemToolTipEventArgs(itemIndex, listBox.ToolTip);
                listBox.OnItemToolTipRequested(this, ref toolTipArgs);
                if (toolTipArgs.ToolTip != string.Empty)
                {
                    this.checkedListBoxIndex = itemIndex;
                    this.UpdateToolTip(toolTipArgs.ToolTip);
                }
            }
            // The index is stored even when no hint is visible, so that BeforeShow asks for the
            // text of the item under the mouse.
            this.checkedListBoxIndex = itemIndex;
        }

        /// <summary>
        /// The index is only tracked while the popup is open; with the popup closed it is reset to
        /// -1. The index is read from e.Info.Object, so e.Info must hold a boxed int or be null.
        /// </summary>
        internal void UpdateComboBoxEditBoxToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            IPEComboBoxEdit comboBoxEdit = (IPEComboBoxEdit)e.SelectedControl;
            int itemIndex = -1;
            if (comboBoxEdit.IsPopupOpen)
            {
                if (e.Info != null)
                {
                    // The cast throws if Object holds anything other than a boxed int.
                    itemIndex = (int)e.Info.Object;
                }

                if (toolTipVisible && (comboBoxEditIndex != itemIndex))
                {
                    ComboBoxEditItemToolTipEventArgs toolTipArgs = new ComboBoxEditItemToolTipEventArgs(itemIndex, comboBoxEdit.ToolTip);
                    comboBoxEdit.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        comboBoxEditIndex = itemIndex;
                        this.UpdateToolTip(toolTipArgs.ToolTip);
                    }
                }
            }
            // Stored on every pass, so closing the popup resets the index to -1 for the next
            // BeforeShow.
            comboBoxEditIndex = itemIndex;
        }

        /// <summary>
        /// Unlike the combo edit, no popup check is made. The stored index is updated before the
        /// hint is redrawn. When the control returns empty text, the visible hint is hidden instead
        /// of keeping the old item's text.
        /// </summary>
        internal void UpdateServerIpEditBoxToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            IPEServerIpEdit serverIpEdit = (IPEServerIpEdit)e.SelectedControl;
            int itemIndex = -1;

            // A null Info leaves the index at -1. Otherwise Object must be a boxed int, or the
            // cast throws.
            if (e.Info != null)
                itemIndex = (int)e.Info.Object;

            if (this.toolTipVisible && (this.serverIpEditIndex != itemIndex))
            {
                ComboBoxEditItemToolTipEventArgs toolTipArgs = new ComboBoxEditItemToolTipEventArgs(itemIndex, serverIpEdit.ToolTip);
                serverIpEdit.OnItemToolTipRequested(this, ref toolTipArgs);
                this.serverIpEditIndex = itemIndex;
                if (toolTipArgs.ToolTip != string.Empty)
                    this.UpdateToolTip(toolTipArgs.ToolTip);
                else
                    this.HideHint();
            }
            this.serverIpEditIndex = itemIndex;
        }

        /// <summary>
        /// Same pattern as the checked list box: refresh only while visible and only when the item
        /// changed, and keep the old text if the new item supplies none.
        /// </summary>
        private void UpdateListBoxToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            IPEListBox listBox = (IPEListBox)e.SelectedControl;
            int itemIndex = listBox.IndexFromPoint(e.ControlMousePosition);
            if (this.toolTipVisible && (this.listBoxIndex != itemIndex))
            {
                ListBoxItemToolTipEventArgs toolTipArgs = new ListBoxItemToolTipEventArgs(itemIndex, listBox.ToolTip);
                listBox.OnItemToolTipRequested(this, ref toolTipArgs);
                if (toolTipArgs.ToolTip != string.Empty)
                {
                    this.listBoxIndex = itemIndex;
                    this.UpdateToolTip(toolTipArgs.ToolTip);
                }
            }
            this.listBoxIndex = itemIndex;
        }

        /// <summary>
        /// GetItemIndexByPoint gives -1 when the mouse is not over an item. Example: a hint is
        /// visible for item 1 and the mouse moves into blank space inside the group while ErrorText
        /// is set. The index becomes -1 and the error text is shown without asking the control.
        /// With no error text, the control is asked for item -1 like any other index.
        /// </summary>
        private void UpdateRadioGroupToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            IPERadioGroup radioGroup = (IPERadioGroup)e.SelectedControl;
            int itemIndex = radioGroup.ViewInfo.GetItemIndexByPoint(e.ControlMousePosition);
            if (this.toolTipVisible && (this.radioGroupIndex != itemIndex))
            {
                if (itemIndex == -1 && !(string.IsNullOrEmpty(radioGroup.ErrorText)))
                {
                    this.radioGroupIndex = itemIndex;
                    this.UpdateToolTip(radioGroup.ErrorText);
                }
                else
                {
                    RadioGroupItemToolTipEventArgs toolTipArgs = new RadioGroupItemToolTipEventArgs(itemIndex, radioGroup.ToolTip);
                    radioGroup.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        this.radioGroupIndex = itemIndex;
                        this.UpdateToolTip(toolTipArgs.ToolTip);
                    }
                }
            }
            this.radioGroupIndex = itemIndex;
        }

        // The most resent activated GridHitInfo
        private GridHitInfo gridHitInfo = null;

        /// <summary>
        /// Only runs when no other handler has supplied Info yet. It finds the view and hit under
        /// the mouse and, for hits on a column, asks the grid for text. It then keys the tool tip
        /// object on the column. The live refresh compares only RowHandle. For example, moving from
        /// row 3 to row 4 in the same column re-shows the hint, while a move within the same row
        /// does not trigger this refresh.
        /// </summary>
        private void UpdateGridToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null)
            {
                IPEGrid grid = (IPEGrid)e.SelectedControl;
                IPEGridView view = (IPEGridView)grid.GetViewAt(e.ControlMousePosition);
                if (view != null)
                {
                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.Column != null)
                    {
                        GridItemToolTipEventArgs toolTipArgs = new GridItemToolTipEventArgs(hitInfo, "");
                        grid.OnItemToolTipRequested(this, ref toolTipArgs);
                        if (toolTipArgs.ToolTip != string.Empty)
                        {
                            ToolTipControlInfo tipInfo = null;
                            // Info is assigned in finally, so a failing ToolTipControlInfo
                            // constructor leaves Info null. The null check then skips the refresh,
                            // and the exception still propagates after the finally block.
                            try
                            {
                                tipInfo = new ToolTipControlInfo(hitInfo.Column, toolTipArgs.ToolTip);
                            }
                            finally
                            {
                                // Set the ToolTip Information of the Controller
                                e.Info = tipInfo;
                                // All of these conditions are needed: a previous hit on a column
                                // must exist, the hint must already be visible, and the row must
                                // have changed.
                                if ((toolTipVisible) && (e.Info != null) && (this.gridHitInfo != null) && (this.gridHitInfo.Column != null) && (hitInfo.Column != null) && (this.gridHitInfo.RowHandle != hitInfo.RowHandle))
                                {
                                    this.gridHitInfo = hitInfo;
                                    this.UpdateToolTip(toolTipArgs.ToolTip);
                                }
                            }
                        }
                    }
                    // Store the gridHitInfo for later usage
                    this.gridHitInfo = hitInfo;
                }
            }
        }

        // The most resent activated PropertyGridHitInfo
        private VGridHitInfo propertyGridHitInfo = null;

        /// <summary>
        /// Same flow as the grid, but hits on a row are keyed on that row. The hint is refreshed
        /// when the band, cell, record or row index differs from the previous hit. Any one
        /// difference is enough.
        /// </summary>
        private void UpdatePropertyGridToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null)
            {
                IPEPropertyGrid propertyGrid = (IPEPropertyGrid)e.SelectedControl;
                VGridHitInfo hitInfo = propertyGrid.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.Row != null)
                {
                    PropertyGridItemToolTipEventArgs toolTipArgs = new PropertyGridItemToolTipEventArgs(hitInfo, "");
                    propertyGrid.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        ToolTipControlInfo tipInfo = null;
                        try
                        {
                            // Keying on the row lets the controller treat each row of the property
                            // grid as its own tool tip object.
                            tipInfo = new ToolTipControlInfo(hitInfo.Row, toolTipArgs.ToolTip);
                        }
                        finally
                        {
                            // Set the ToolTip Information of the Controller
                            e.Info = tipInfo;
                            if ((toolTipVisible) && (e.Info != null) && (this.propertyGridHitInfo != null) && (this.propertyGridHitInfo.Row != null) && (hitInfo.Row != null))
                            {
                                // Example: a previous hit on row 2, cell 0, and a new hit on row
                                // 2, cell 1. The cell index differs, so the hint is re-shown.
                                if ((this.propertyGridHitInfo.BandIndex != hitInfo.BandIndex) ||
                                    (this.propertyGridHitInfo.CellIndex != hitInfo.CellIndex) ||
                                    (this.propertyGridHitInfo.RecordIndex != hitInfo.RecordIndex) ||
                                    (this.propertyGridHitInfo.Row.Index != hitInfo.Row.Index))
                                {
                                    this.propertyGridHitInfo = hitInfo;
                                    this.UpdateToolTip(toolTipArgs.ToolTip);
                                }
                            }
                        }
                    }
                }
                // Store the gridHitInfo for later usage
                this.propertyGridHitInfo = hitInfo;
            }
        }

        // The most resent activated VGridHitInfo
        private VGridHitInfo vGridHitInfo = null;

        /// <summary>
        /// Same logic as the property grid, applied to IPEVGrid with VGridItemToolTipEventArgs.
        /// </summary>
        private void UpdateVGridToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null)
            {
                IPEVGrid vGrid = (IPEVGrid)e.SelectedControl;
                VGridHitInfo hitInfo = vGrid.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.Row != null)
                {
                    VGridItemToolTipEventArgs toolTipArgs = new VGridItemToolTipEventArgs(hitInfo, "");
                    vGrid.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        ToolTipControlInfo tipInfo = null;
                        try
                        {
                            tipInfo = new ToolTipControlInfo(hitInfo.Row, toolTipArgs.ToolTip);
                        }
                        finally
                        {
                            // Set the ToolTip Information of the Controller
                            e.Info = tipInfo;
                            if ((toolTipVisible) && (e.Info != null) && (this.vGridHitInfo != null) && (this.vGridHitInfo.Row != null) && (hitInfo.Row != null))
                            {
                                // A change in any one of the four indexes is enough to re-show the
                                // hint.
                                if ((this.vGridHitInfo.BandIndex != hitInfo.BandIndex) ||
                                    (this.vGridHitInfo.CellIndex != hitInfo.CellIndex) ||
                                    (this.vGridHitInfo.RecordIndex != hitInfo.RecordIndex) ||
                                    (this.vGridHitInfo.Row.Index != hitInfo.Row.Index))
                                {
                                    this.vGridHitInfo = hitInfo;
                                    this.UpdateToolTip(toolTipArgs.ToolTip);
                                }
                            }
                        }
                    }
                }
                // Store the gridHitInfo for later usage
                this.vGridHitInfo = hitInfo;
            }
        }

        // The most resent activated TreeListHitInfo
        private TreeListHitInfo treeListHitInfo = null;

        /// <summary>
        /// Hits on a column are keyed on that column. The live refresh compares the node
        /// references, so moving to another node under the same column re-shows the hint.
        /// </summary>
        private void UpdateTreeListToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null)
            {
                IPETreeList treeList = (IPETreeList)e.SelectedControl;
                TreeListHitInfo hitInfo = treeList.CalcHitInfo(e.ControlMousePosition);
                if (hitInfo.Column != null)
                {
                    TreeListItemToolTipEventArgs toolTipArgs = new TreeListItemToolTipEventArgs(hitInfo, "");
                    treeList.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        ToolTipControlInfo tipInfo = null;
                        try
                        {
                            tipInfo = new ToolTipControlInfo(hitInfo.Column, toolTipArgs.ToolTip);
                        }
                        finally
                        {
                            // Set the ToolTip Information of the Controller
                            e.Info = tipInfo;
                            // Nodes are compared by reference, so two hits on the same node never
                            // trigger a refresh.
                            if ((toolTipVisible) && (e.Info != null) && (this.treeListHitInfo != null) && (this.treeListHitInfo.Column != null) && (hitInfo.Column != null) && (this.treeListHitInfo.Node != hitInfo.Node))
                            {
                                this.treeListHitInfo = hitInfo;
                                this.UpdateToolTip(toolTipArgs.ToolTip);
                            }
                        }
                    }
                }
                // Store the gridHitInfo for later usage
                this.treeListHitInfo = hitInfo;
            }
        }

        /// <summary>
        /// Last hit on a table view. It is written on every pass and read by BeforeShow.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo tableHitInfo = null;
        /// <summary>
        /// Only the row indicator area produces a hint. The hit must be on a data row (RowHandle 0
        /// or higher), inside the row but not in a cell, and left of IndicatorMaxWidth. Example:
        /// with IndicatorMaxWidth 40, a hit at x 25 on row 2 asks the table for text, while a hit
        /// at x 60 is skipped. This path also skips null text, not only empty text.
        /// </summary>
        private void UpdateTableToolTip(ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info == null)
            {
                IPETable table = (IPETable)e.SelectedControl;
                IPETableView view = (IPETableView)table.GetViewAt(e.ControlMousePosition);
                if (view != null)
                {
                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.RowHandle >= 0 && hitInfo.InRow && !hitInfo.InRowCell)
                    {
                        if (view.IndicatorMaxWidth > hitInfo.HitPoint.X)
                        {
                            GridItemToolTipEventArgs toolTipArgs = new GridItemToolTipEventArgs(hitInfo, "");
                            table.OnItemToolTipRequested(this, ref toolTipArgs);
                            if (!string.IsNullOrEmpty(toolTipArgs.ToolTip))
                            {
                                ToolTipControlInfo tipInfo = null;
                                try
                                {
                                    // The tool tip object is the whole view, so the refresh check
                                    // below relies on RowHandle alone to notice a move to another
                                    // row.
                                    tipInfo = new ToolTipControlInfo(view, toolTipArgs.ToolTip);
                                }
                                finally
                                {
                                    e.Info = tipInfo;
                                    if ((this.toolTipVisible) && (e.Info != null) && (this.tableHitInfo != null) && (this.tableHitInfo.RowHandle != hitInfo.RowHandle))
                                    {
                                        this.tableHitInfo = hitInfo;
                                        this.UpdateToolTip(toolTipArgs.ToolTip);
                                    }
                                }
                            }
                        }
                    }
                    // Stored even when the hit is outside the indicator. BeforeShow then asks the
                    // table for that hit as well.
                    this.tableHitInfo = hitInfo;
                }
            }
        }
        #region Event Handlers

        /// <summary>
        /// GetActiveObjectInfo Event Handler, invoked directly before ToolTip Update Procedures
        /// </summary>
        /// <param name="sender">The object sending the Event</param>
        /// <param name="e">The event Parameter containing additional information</param>
        protected void IPEToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The type tests run in order and the first match wins. A control that satisfies more
            // than one of these types is handled only by the earliest branch. Controls of any
            // other type leave e untouched.
            if (e.SelectedControl != null)
            {
                // Handle hint update of underlying grid elements
                if (e.SelectedControl is IPECheckedListBox)
                {
                    this.UpdateCheckedListBoxToolTip(e);
                }
                else if (e.SelectedControl is IPEComboBoxEdit)
                {
                    // The Object set here is what UpdateComboBoxEditBoxToolTip then reads as the
                    // item index, so the combo edit sees -1 whenever Info exists.
                    if (e.Info != null)
                        e.Info.Object = -1;
                    this.UpdateComboBoxEditBoxToolTip(e);
                }
                else if (e.SelectedControl is IPEServerIpEdit)
                {
                    // Same reset as for the combo edit before the server IP edit reads the index
                    // from Info.
                    if (e.Info != null)
                        e.Info.Object = -1;
                    this.UpdateServerIpEditBoxToolTip(e);
                }
                else if (e.SelectedControl is IPEGrid)
                {
                    this.UpdateGridToolTip(e);
                }
                else if (e.SelectedControl is IPEListBox)
                {
                    this.UpdateListBoxToolTip(e);
                }
                else if (e.SelectedControl is IPEPropertyGrid)
                {
                    this.UpdatePropertyGridToolTip(e);
                }
                else if (e.SelectedControl is IPERadioGroup)
                {
                    this.UpdateRadioGroupToolTip(e);
                }
                else if (e.SelectedControl is IPETreeList)
                {
                    this.UpdateTreeListToolTip(e);
                }
                else if (e.SelectedControl is IPEVGrid)
                {
                    this.UpdateVGridToolTip(e);
                }
                else if (e.SelectedControl is IPETable)
                {
                    this.UpdateTableToolTip(e);
                }
            }
        }

        /// <summary>
        /// BeforeShow Event Handler, invoked directly before the UI gets updated
        /// with the new ToolTip Text
        /// </summary>
        /// <param name="sender">The object sending the Event</param>
        /// <param name="e">The event Parameter containing additional information</param>
        protected void IPEToolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            // For each control type, the stored index or hit info is sent to the control to ask
            // for text. Only non-empty text replaces e.ToolTip and marks the hint as visible. When
            // the text is empty, e.ToolTip keeps whatever the base controller supplied, and
            // toolTipVisible is left as it was.
            if (e.SelectedControl != null)
            {
                if (e.SelectedControl is IPECheckedListBox)
                {
                    IPECheckedListBox listBox = (IPECheckedListBox)e.SelectedControl;
                    CheckedListBoxItemToolTipEventArgs toolTipArgs = new CheckedListBoxItemToolTipEventArgs(checkedListBoxIndex, listBox.ToolTip);
                    listBox.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        this.toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEComboBoxEdit)
                {
                    IPEComboBoxEdit comoboBoxEdit = (IPEComboBoxEdit)e.SelectedControl;
                    ComboBoxEditItemToolTipEventArgs toolTipArgs = new ComboBoxEditItemToolTipEventArgs(comboBoxEditIndex, comoboBoxEdit.ToolTip);
                    comoboBoxEdit.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEServerIpEdit)
                {
                    IPEServerIpEdit serverIpEdit = (IPEServerIpEdit)e.SelectedControl;
                    ComboBoxEditItemToolTipEventArgs toolTipArgs = new ComboBoxEditItemToolTipEventArgs(serverIpEditIndex, serverIpEdit.ToolTip);
                    serverIpEdit.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEGrid)
                {
                    IPEGrid grid = (IPEGrid)e.SelectedControl;
                    // With no hit recorded yet, there is nothing to ask the grid about, so the
                    // base text is shown unchanged.
                    if (this.gridHitInfo == null)
                        return;
                    GridItemToolTipEventArgs toolTipArgs = new GridItemToolTipEventArgs(gridHitInfo, "");
                    grid.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEListBox)
                {
                    IPEListBox listBox = (IPEListBox)e.SelectedControl;
                    ListBoxItemToolTipEventArgs toolTipArgs = new ListBoxItemToolTipEventArgs(listBoxIndex, listBox.ToolTip);
                    listBox.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEPropertyGrid)
                {
                    IPEPropertyGrid propertyGrid = (IPEPropertyGrid)e.SelectedControl;
                    // Same guard as the grid: without a recorded hit the base text is kept.
                    if (this.propertyGridHitInfo == null)
                        return;
                    PropertyGridItemToolTipEventArgs toolTipArgs = new PropertyGridItemToolTipEventArgs(propertyGridHitInfo, "");
                    propertyGrid.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPERadioGroup)
                {
                    IPERadioGroup radioGroup = (IPERadioGroup)e.SelectedControl;

                    // Mirrors UpdateRadioGroupToolTip, so the first hint and any later refreshes
                    // choose between the error text and the item text in the same way.
                    if (radioGroupIndex == -1 && !(string.IsNullOrEmpty(radioGroup.ErrorText)))
                    {
                        // Assign ToolTip Text
                        e.ToolTip = radioGroup.ErrorText;
                        toolTipVisible = true;
                    }
                    else
                    {
                        RadioGroupItemToolTipEventArgs toolTipArgs = new RadioGroupItemToolTipEventArgs(radioGroupIndex, radioGroup.ToolTip);
                        radioGroup.OnItemToolTipRequested(this, ref toolTipArgs);
                        if (toolTipArgs.ToolTip != string.Empty)
                        {
                            // Assign ToolTip Text
                            e.ToolTip = toolTipArgs.ToolTip;
                            toolTipVisible = true;
                        }
                    }
                }
                else if (e.SelectedControl is IPETreeList)
                {
                    IPETreeList treeList = (IPETreeList)e.SelectedControl;
                    // Without a recorded tree list hit, the base text is kept.
                    if (treeListHitInfo == null)
                        return;
                    TreeListItemToolTipEventArgs toolTipArgs = new TreeListItemToolTipEventArgs(treeListHitInfo, "");
                    treeList.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPEVGrid)
                {
                    IPEVGrid vGrid = (IPEVGrid)e.SelectedControl;
                    // Without a recorded vertical grid hit, the base text is kept.
                    if (this.vGridHitInfo == null)
                        return;
                    VGridItemToolTipEventArgs toolTipArgs = new VGridItemToolTipEventArgs(vGridHitInfo, "");
                    vGrid.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
                else if (e.SelectedControl is IPETable)
                {
                    IPETable table = (IPETable)e.SelectedControl;
                    // Without a recorded table hit, the base text is kept.
                    if (this.tableHitInfo == null)
                        return;
                    GridItemToolTipEventArgs toolTipArgs = new GridItemToolTipEventArgs(tableHitInfo, "");
                    table.OnItemToolTipRequested(this, ref toolTipArgs);
                    if (toolTipArgs.ToolTip != string.Empty)
                    {
                        // Assign ToolTip Text
                        e.ToolTip = toolTipArgs.ToolTip;
                        toolTipVisible = true;
                    }
                }
            }
        }
        /// <summary>
        /// The base handling runs first. Clearing the flag afterwards stops live refreshes until
        /// BeforeShow shows a new hint.
        /// </summary>
        protected override void OnAutoPopTimerTick(object sender, EventArgs e)
        {
            base.OnAutoPopTimerTick(sender, e);
            this.toolTipVisible = false;
        }
        #endregion
    }
}
