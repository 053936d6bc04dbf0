/*
 * Two separate pieces live here. SignalSpec turns one signal-list entry into display data: one
 * readable name per signal, with array indices worked out from a flat element index, plus the
 * entry's size figures and split flags. IPECanIdEdit is a DevExpress ButtonEdit for CAN
 * identifiers. It relies on its RALVAZARepositoryItemCanIdEdit Properties object for parsing,
 * limits, formatting and option storage, and re-raises that object's events with itself as sender.
 * It checks the value during Validating and keeps a snapshot of the old value. The Value setter
 * records that snapshot and a modified Validated pass clears it. The event-argument classes carry
 * the flags those events report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Built once per list entry. Every property except Assigned is fixed by the constructor;
    /// Assigned starts false and callers may change it.
    /// </summary>
    public class SignalSpec
    {
        /// <summary>
        /// Walks entry.Signals once, collecting names in signal order. SignalSize keeps the largest
        /// optimized entry size among them. With no signals, SignalNames is empty and SignalSize
        /// stays 0.
        /// </summary>
        public SignalSpec(IDtoSignalListEntry entry)
        {
            var names = new List<string>();
            var maxSize = 0;
            foreach (var signal in entry.Signals)
            {
                names.Add(GetFullSignalName(signal));
                // The optimized size comes from each signal's bit count and bit mask, not from the
                // bytes the entry uses. This is why SignalSize and OdtEntrySize can differ.
                maxSize = Math.Max(maxSize, DaqListFillLevelInfo.GetOptimizedEntrySize(signal.BitCount, signal.BitMask));
            }

            SignalSize = maxSize;
            // Taken as-is from the entry's BytesUsed. It is independent of the per-signal sizes
            // computed above.
            OdtEntrySize = entry.BytesUsed;
            SignalNames = names;
            IsSplit = entry.IsSplit;
            IsSplitLastPart = entry.IsSplitLastPart;
            Assigned = false;
        }

        public int SignalSize { get; private set;  }
        public int OdtEntrySize { get; private set;  }
        public IList<string> SignalNames { get; private set; }
     
        public bool IsSplit { get; private set; }
        public bool IsSplitLastPart { get; private set; }

        public bool Assigned { get; set; }

        /// <summary>
        /// Plain signals, and array signals whose ArrayIndex is negative, just return Name. An
        /// array element gets an index suffix, e.g. Name "T" with ArrayIndex 3 gives "T[3]".
        /// </summary>
        public static string GetFullSignalName(ISignal o1)
        {
            var arraySignal = o1 as IArraySignal;
            if (arraySignal != null && arraySignal.ArrayIndex >= 0)
            {
                // Array element, maybe multidimensional
                var importedArraySignal = arraySignal as IImportedSignal;
                // Imported signals are named by their SignalKey rather than Name, so the suffix is
                // appended to the key.
                var signalName = importedArraySignal != null ? importedArraySignal.SignalKey : arraySignal.Name;
                // The multidimensional cast is made from the imported-signal reference. A
                // non-imported array signal therefore always falls through to the single "[index]"
                // form below.
                var multidimensionalArraySignal = importedArraySignal as IMultidimensionalArraySignal;
                if (multidimensionalArraySignal != null)
                {
                    return String.Format("{0}{1}", signalName, GetMultidimensionalArrayIndexPart(multidimensionalArraySignal, arraySignal.ArrayIndex));
                }
                
                return String.Format("{0}[{1}]", signalName, arraySignal.ArrayIndex);

            }
            
            // normal signal
            return o1.Name;
        }

        /// <summary>
        /// Picks the dimension count from the sizes. If Z and Y are both under 2 it is
        /// one-dimensional. If only Z is under 2 it is two-dimensional. Otherwise it is
        /// three-dimensional, and z is the slowest-changing index. Output order is always x, then
        /// y, then z.
        /// </summary>
        private static string GetMultidimensionalArrayIndexPart(IMultidimensionalArraySignal signal, int idx)
        {
            int xDim, yDim;
            if (signal.ArrayDimensionSizeZ < 2)
            {
                if (signal.ArrayDimensionSizeY < 2)
                {
                    // A Y size below 2 means there is no second dimension, so the flat index is
                    // shown unchanged.
                    return String.Concat("[", idx, "]");
                }
                
                GetXandYIndex(signal, idx, out xDim, out yDim);
                return String.Concat("[", xDim, "][", yDim, "]");

            }

            // Each z layer holds X*Y elements. With X=3, Y=4 and idx=29, the layer size is 12, so
            // zIndex is 2 and idx within the layer is 5. In the default layout 5 gives x 2, y 1,
            // so the result is "[2][1][2]".
            var zIndex = idx/(signal.ArrayDimensionSizeX * signal.ArrayDimensionSizeY);
            var idxX2Y = idx % (signal.ArrayDimensionSizeX*signal.ArrayDimensionSizeY);

            GetXandYIndex(signal, idxX2Y, out xDim, out yDim);
            return String.Concat("[", xDim, "][", yDim, "][", zIndex, "]");
        }

        private static void GetXandYIndex(IMultidimensionalArraySignal signal, int idx, out int xDim, out int yDim)
        {
            // With ColumnDir, y changes fastest: with Y=4 and idx=5, yDim=1 and xDim=1. Otherwise
            // x changes fastest: with X=3 and idx=5, xDim=2 and yDim=1.
            if (signal.ArrayLayoutMode == IndexMode.ColumnDir)
            {
                yDim = idx % signal.ArrayDimensionSizeY;
                xDim = idx / signal.ArrayDimensionSizeY;
            }
            else
            {
                yDim = idx / signal.ArrayDimensionSizeX;
                xDim = idx % signal.ArrayDimensionSizeX;
            }
        }
    }

    /// <summary>
    /// The editor itself stores only the tooltip delay and the old-value snapshot. Every other
    /// option reads and writes the Properties repository item, so the designer and runtime share
    /// one source of settings.
    /// </summary>
    public class IPECanIdEdit : ButtonEdit, ISkinAdaption, IToolTipController, IToolTipConfig
    {
        static IPECanIdEdit()
        {
            // Registers the repository item once per type, before any instance is created, so the
            // designer and the editor factory can resolve its registered name, CanIdEditName.
            RALVAZARepositoryItemCanIdEdit.RegisterCanIdEdit();
        }

        /// <summary>
        /// Subscribes to the repository item's four user-change events. The private handlers below
        /// re-raise them on this control.
        /// </summary>
        public IPECanIdEdit()
        {
            Properties.DisplayBaseChanged += Properties_DisplayBaseChanged;
            Properties.ExtendedChanging += Properties_ExtendedChanging;
            Properties.ExtendedChanged += Properties_ExtendedChanged;
            Properties.CanFdChanged += Properties_CanFdChanged;
        }

        #region I.  ISkinAdaption implementation
        /// <summary>
        /// Read-only text takes the skin's translation of the system gray text colour. The
        /// repository item then applies the rest of the skin.
        /// </summary>
        public void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(System.Drawing.SystemColors.GrayText);
            Properties.AdaptToSkin(currentSkin);
        }
        #endregion I.  ISkinAdaption implementation

        #region II. IToolTipController implementation
        /// <summary>
        /// Stored even while no controller is attached. The setter pushes a new value to a
        /// controller only if one is already set.
        /// </summary>
        private ToolTipDelay toolTipPopupSpeed = ToolTipDelay.Long;

        /// <summary>
        /// Only assigns the controller. The stored delay reaches it only when ToolTipDelay is set
        /// afterwards.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            ToolTipController = controller;
        }

        [Browsable(false)]
        [DefaultValue(ToolTipDelay.Long)]
        public ToolTipDelay ToolTipDelay
        {
            get { return toolTipPopupSpeed; }
            set
            {
                toolTipPopupSpeed = value;

                if (ToolTipController != null)
                {
                    ((IPEToolTipController) ToolTipController).ToolTipDelay = value;
                }
            }
        }

        #endregion II. IToolTipController implementation

        #region III. Member variables

        /// <summary>
        /// Snapshot of the value from the first SetOldValue call since the last reset. Only
        /// meaningful while oldValueSet is true.
        /// </summary>
        private uint? oldValue;
        /// <summary>
        /// When true, OldEditValue reports oldValue instead of the base old value. OnValidated
        /// clears it after a modified edit, so the next Value assignment captures a new snapshot.
        /// </summary>
        private bool oldValueSet;

        #endregion III. Member variables

        #region IV. Validation etc.

        /// <summary>
        /// Runs the base validation first and only checks further if it did not cancel and a value
        /// is present. Text is parsed by the repository item. A numeric value is checked against
        /// the standard or extended limit depending on its extended flag bit. Any failure cancels
        /// and shows the item's error text.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            base.OnValidating(e);

            if (e.Cancel || EditValue == null)
            {
                return;
            }

            // clear error text first
            this.ErrorText = string.Empty;

            string editValue;
            uint value;

            // Typed text arrives as a string, while programmatic values arrive as numbers. The two
            // paths differ because text carries no flag bits.
            if ((editValue = EditValue as string) != null)
            {
                // A button caption that reads "ext" sets the extended display flag before parsing,
                // so the repository item parses and validates the text as an extended identifier.
                // This path only sets the flag and never clears it.
                if (Properties.Buttons[1].Caption == "ext")
                {
                    Properties.DisplayExtendedCanId = true;
                }

                // Likewise a caption of "FD" sets the CAN-FD flag before the identifier is parsed
                // and checked.
                if (Properties.Buttons[2].Caption == "FD")
                {
                    Properties.IsCanFd = true;
                }

                var canId = Properties.ConvertObject2CanId(editValue);
                if (!Properties.IsCanIdValid(canId))
                {
                    e.Cancel = true;
                    this.ErrorText = Properties.GetErrorText();
                }
            }
            else
            {
                // Numeric path. The extended marker is a flag bit inside the value, so it is read
                // before any bits are cleared.
                value = (uint) EditValue;
                var extended = (value & RALVAZARepositoryItemCanIdEdit.ExtendedCanIdFlag) != 0;
                // Clears bit 30 in every case, and bit 31 as well for extended values, so only the
                // identifier bits are compared against the maximum.
                value &= 0xBFFFFFFF;
                if (extended)
                {
                    value &= 0x7FFFFFFF;
                    if (value > RALVAZARepositoryItemCanIdEdit.MaxExtendedCanId)
                    {
                        e.Cancel = true;
                        this.ErrorText = Properties.GetErrorText();
                    }
                }
                else
                {
                    if (value > RALVAZARepositoryItemCanIdEdit.MaxStandardCanId)
                    {
                        e.Cancel = true;
                        this.ErrorText = Properties.GetErrorText();
                    }
                }
            }
        }

        /// <summary>
        /// The base Validated and an EditValueChanged notification are raised only when the user
        /// actually modified the value. Unmodified focus changes raise neither and keep the current
        /// old-value snapshot.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            if (IsModified)
            {
                base.OnValidated(e);
                OnEditValueChanged();
                oldValueSet = false;
            }
        }
        #endregion IV. Validation etc.

        #region V. Repository item definition

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string EditorTypeName
        {
            // Returns the name registered by the static constructor, so DevExpress can create the
            // matching repository item for this editor.
            get { return RALVAZARepositoryItemCanIdEdit.CanIdEditName; }
        }

        /// <summary>
        /// Gets or sets the current editor's value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
                base.EditValue = value;
            }
        }


        /// <summary>
        /// Gets the old edit value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override object OldEditValue
        {
            // Returns the base old value untouched when it is already text and no snapshot exists.
            // Otherwise it formats the snapshot, if present, or the base value through
            // ValueToString, so callers always receive a string-formatted value.
            get 
            { 
                if (!oldValueSet && (base.OldEditValue is String))
                {
                    return base.OldEditValue;
                }
                return Properties.ValueToString(oldValueSet ? oldValue : base.OldEditValue);
            }
        }

        /// <summary>
        /// Gets an object that manages editor specific functionality.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RALVAZARepositoryItemCanIdEdit Properties
        {
            // Hides the base Properties with the CAN-specific type. All editor options below
            // depend on this cast.
            get { return base.Properties as RALVAZARepositoryItemCanIdEdit; }
        }

        #endregion V. Repository item definition

        #region VI. Behavior

        #region VI.1. Alignment and textbox replacement

        

        /// <summary>
        /// Gets or sets how texts are aligned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(HorzAlignment.Default)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Appearance")]
        [Description("Gets or sets the horizontal alignment of text.")]
        public virtual HorzAlignment HAlignment
        {
            // Reports Default whenever text options are not in use, even if a different alignment
            // is stored.
            get 
            {
                if (Properties.Appearance.Options.UseTextOptions)
                {
                    return Properties.Appearance.TextOptions.HAlignment;
                }
                else
                {
                    return HorzAlignment.Default;
                }
            }
            set 
            {
                // Text options are turned on only for a non-default alignment. Setting Default
                // therefore hands alignment back to the appearance defaults.
                Properties.Appearance.TextOptions.HAlignment = value;
                Properties.Appearance.Options.UseTextOptions = (value != HorzAlignment.Default);
            }
        }

        /// <summary>
        /// Gets or sets a value specifying whether the editor's value can be changed by end users.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets a value specifying whether the editor's value can be changed by end users.")]
        public virtual bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set { Properties.ReadOnly = value; }
        }
 
        /// <summary>
        /// Gets or sets a value specifying whether to invoke the RepositoryItem.Validating event when pressing the ENTER key.
        /// </summary>
        /// <remarks>
        /// If set to true, the RepositoryItem.Validating event is invoked as the text editor's content is checked for changes 
        /// and this event is cancelable; otherwise, the RepositoryItem.Validating event is invoked on exit.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether to invoke the RepositoryItem.Validating event when pressing the ENTER key.")]
        public virtual bool ValidateOnEnterKey
        {
            get { return Properties.ValidateOnEnterKey; }
            set { Properties.ValidateOnEnterKey = value; }
        }
    
        #endregion VI.1. Alignment and textbox replacement

        #region Properties specific for IPECanIdEdit

        /// <summary>
        /// Gets or sets numeric base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(10)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets numeric base.")]
        public int NumericBase
        {
            get { return Properties.NumericBase; }
            set { Properties.NumericBase = value; }
        }

        /// <summary>
        /// Gets or sets whether to control supports binary numbers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether to control supports binary numbers.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SupportsBinary
        {
            get { return Properties.SupportsBinary; }
            set { Properties.SupportsBinary = value; }
        }

        /// <summary>
        /// Gets or sets whether to control supports hexadecimal numbers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether to control supports hexadecimal numbers.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SupportsHex
        {
            get { return Properties.SupportsHex; }
            set { Properties.SupportsHex = value; }
        }

        /// <summary>
        /// Gets or sets whether to control supports octal numbers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether to control supports octal numbers.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SupportsOctal
        {
            get { return Properties.SupportsOctal; }
            set { Properties.SupportsOctal = value; }
        }

        /// <summary>
        /// Gets or sets whether to control supports CAN-FD identifiers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        [Description("Gets or sets whether to control supports CAN-FD identifiers.")]
        [RefreshProperties(RefreshProperties.All)]
        public bool SupportsCanFd
        {
            get { return Properties.SupportsCanFd; }
            set { Properties.SupportsCanFd = value; }
        }

        /// <summary>
        /// Gets or sets the text associated with the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DefaultValue("")]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
      
        /// <summary>
        /// Gets or sets numeric value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(null)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets numeric value.")]
        public uint? Value
        {
            // Converted from EditValue on every read, so the result follows the current text or
            // number and may be null.
            get
            {
                return Properties.ConvertObject2CanId(EditValue);
            }
            set
            {
                // BeginUpdate and EndUpdate are paired in try/finally so the update lock is
                // released even if the assignment throws.
                try
                {
                    BeginUpdate();
                    var old = Value;
                    // EditValue is assigned only when the converted value differs, which avoids a
                    // change notification for an equal value.
                    if (old != value)
                    {
                        EditValue = value;
                    }
                    // Called even when nothing changed. Only the first call after a reset records
                    // a snapshot; later calls are ignored until OnValidated clears it.
                    SetOldValue(value);
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Occurs when the numeric base used to display the number has been changed by the user.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Events")]
        [Description("Occurs when the numeric base used to display the number has been changed by the user.")]
        public event DisplayBaseChangedEventHandler DisplayBaseChanged;

        /// <summary>
        /// Re-raises the repository item's event with this editor as sender, so subscribers see the
        /// control rather than its Properties object. The same pattern is used for the three
        /// handlers below.
        /// </summary>
        private void Properties_DisplayBaseChanged(object source, DisplayBaseChangedEventArgs e)
        {
            if (DisplayBaseChanged != null)
            {
                DisplayBaseChanged(this, e);
            }
        }

        /// <summary>
        /// Occurs when the CAN id extended flag is going to be changed by the user.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Events")]
        [Description("Occurs when the CAN id extended flag is going to be changed by the user.")]
        public event ExtendedChangingEventHandler ExtendedChanging;

        /// <summary>
        /// The same arguments object is passed on, so a handler's Cancel or ErrorText is seen by
        /// the repository item that raised the event.
        /// </summary>
        private void Properties_ExtendedChanging(object source, ExtendedChangingEventArgs e)
        {
            if (ExtendedChanging != null)
            {
                ExtendedChanging(this, e);
            }
        }

        /// <summary>
        /// Occurs when the CAN id extended flag has been changed by the user.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Events")]
        [Description("Occurs when the CAN id extended flag has been changed by the user.")]
        public event ExtendedChangedEventHandler ExtendedChanged;

        private void Properties_ExtendedChanged(object source, ExtendedChangedEventArgs e)
        {
            if (ExtendedChanged != null)
            {
                ExtendedChanged(this, e);
            }
        }


        /// <summary>
        /// Occurs when the CAN-FD flag has been changed by the user.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [Category("Events")]
        [Description("Occurs when the CAN-FD flag has been changed by the user.")]
        public event CanFdChangedEventHandler CanFdChanged;

        private void Properties_CanFdChanged(object source, CanFdChangedEventArgs e)
        {
            if (CanFdChanged != null)
            {
                CanFdChanged(this, e);
            }
        }

        #endregion Properties specific for IPECanIdEdit

        #endregion VI. Behavior

        #region VII.  Internal methods

        /// <summary>
        /// First write wins. Repeated Value assignments before a modified Validated pass keep the
        /// earliest value as the old value.
        /// </summary>
        internal void SetOldValue(uint? value)
        {
            if (!oldValueSet)
            {
                oldValue = value;
                oldValueSet = true;
            }
        }

        #endregion VII. Internal methods
    }

    #region I. Event parameters

    /// <summary>
    /// Lets ExtendedChanging handlers refuse a change of the extended flag. They set Cancel and may
    /// supply ErrorText; both start false and empty.
    /// </summary>
    public class ExtendedChangingEventArgs : System.ComponentModel.CancelEventArgs
        {
            /// <summary>
            /// The flag value the change would set.
            /// </summary>
            public bool Extended { get; private set; }
            public string ErrorText { get; set; }

            public ExtendedChangingEventArgs(bool extended) : base()
            {
                Cancel = false;
                ErrorText = string.Empty;
                Extended = extended;
            }
        }

        public class ExtendedChangedEventArgs : System.EventArgs
        {
            public bool Extended { get; private set; }
            public ExtendedChangedEventArgs(bool extended)            {
                Extended = extended;
            }
        }

    /// <summary>
    /// Carries the new CAN-FD flag value after the user changed it.
    /// </summary>
    public class CanFdChangedEventArgs : System.EventArgs
    {
        public bool CanFd { get; private set; }
        public CanFdChangedEventArgs(bool canFd)
        {
            CanFd = canFd;
        }
    }

    #endregion Event parameters

}
