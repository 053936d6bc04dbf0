/*
 * Builds a fixed-size dialog that edits a protocol's CAN and CAN FD transport settings: a
 * read-only version, the nominal and data-phase baudrates, master and slave CAN identifiers with
 * their FD flags, the DLC options and the data-phase bit timing values. Each public property keeps
 * a backing field and pushes its value into the matching editor when set. Typed input flows back
 * through Validating handlers, which reject bad text, and Validated handlers, which parse the text
 * into the fields. Combo boxes and the identifier editors write their fields directly on change.
 * Cross-field rules link the two baudrates, and the bit time cycles to the SJW. The form starts
 * transparent, fixes the sizes of its editors and of itself in OnShown, then becomes visible; the
 * OK handler keeps it open while the master and slave identifiers are equal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CALVETIX.Shared.Base;

using CALVETIX.Visual.Controls;

using CALVETIX.Import.Handler;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Dialog form whose public properties are read by the caller after it closes; getters return
    /// the backing fields or the check boxes' states, so they reflect the last validated or
    /// selected input.
    /// </summary>
    public class XcpOnCanFdTransLayerProps : IPEForm
    { 
        //------------------------------------------------------------------------------------
        // Variables:
        //------------------------------------------------------------------------------------

        private ushort version;
        /// <summary>
        /// Nominal baudrate in Hz; the Baudrate validator accepts 10000 to 1000000.
        /// </summary>
        private uint baudrate;
        /// <summary>
        /// Master CAN identifier without the CAN FD flag bit; the flag lives in the master FD check
        /// box and is merged back in by the CanIdMaster getter.
        /// </summary>
        private uint master;
        /// <summary>
        /// Slave CAN identifier without the CAN FD flag bit, mirrored by the slave FD check box in
        /// the same way as the master.
        /// </summary>
        private uint slave;
        /// <summary>
        /// Data-phase baudrate in Hz; it is kept at least as large as the nominal baudrate.
        /// </summary>
        private uint fdTransferBaudrate;
        /// <summary>
        /// Maximum DLC as a byte count; only the eight values in the MaxDlc lookup table are
        /// produced by the combo box.
        /// </summary>
        private byte fdMaxDlc;
        private byte fdSenderSamplePoint;
        /// <summary>
        /// Bit time cycles; validation requires this to be strictly greater than the stored SJW.
        /// </summary>
        private byte fdBtlCycles;
        private byte fdReceiverSamplePoint;
        private byte fdSjw;
        /// <summary>
        /// Sync edge stored 1-based, while the combo box index is 0-based.
        /// </summary>
        private byte fdSyncEdge;

        // Limitations
        private byte samplePointMin = 50;
        /// <summary>
        /// Inclusive bounds used by both sample point validators and passed as the two arguments of
        /// their error message.
        /// </summary>
        private byte samplePointMax = 90;
        /// <summary>
        /// Lower bound for bit time cycles; the error message receives btlMin - 1 and btlMax + 1,
        /// so 7 and 256 with these values.
        /// </summary>
        private byte btlMin = 8;
        private byte btlMax = 255;
        /// <summary>
        /// The SJW bounds span the whole byte range, so the range test itself rejects no parsed
        /// byte; the effective limit comes from the comparison with the bit time cycles.
        /// </summary>
        private byte sjwMin = 0;
        private byte sjwMax = 255;

        // Controls
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shows the version as major.minor text; it is read-only, so Version changes only through
        /// the property.
        /// </summary>
        private IPETextEdit ipeTextEditVersion;
        private IPECanIdEdit ipeBinDecHexOctEditCanMaster;
        private IPECanIdEdit ipeBinDecHexOctEditCanSlave;
        private IPECheckEdit ipeCheckEditDlcRequired;
        private IPEComboBoxEdit ipeComboBoxEditBaudrate;
        private IPEButton ipeButtonOk;
        private IPEButton ipeButtonAbort;
        private IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private IPEComboBoxEdit ipeComboBoxEditTransferBaudrate;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private IPEComboBoxEdit ipeComboBoxEditMaxDlc;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private IPECheckEdit ipeCheckEditCanFdMaxDlcRequired;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCanFdMaxDlc;
        private IPETextEdit ipeTextEditFdReceiverSamplePoint;
        private IPETextEdit ipeTextEditFdBtlCycles;
        private IPETextEdit ipeTextEditFdSenderSamplePoint;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private IPETextEdit ipeTextEditFdSjw;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private IPECheckEdit ipeCheckEditFdTransceiverDelayCompensation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private IPEComboBoxEdit ipeComboBoxEditFdSyncEdge;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFdSyncEdge;
        private IPECheckEdit ipeCheckEditSlaveUsesFd;
        private IPECheckEdit ipeCheckEditMasterUsesFd;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;

        //------------------------------------------------------------------------------------
        // Constructors:
        //------------------------------------------------------------------------------------

        //-------------------------------------------
        public XcpOnCanFdTransLayerProps()
            : base()      
        {
            // Controls must exist before the property setters below run, because each setter
            // writes into its editor.
            InitializeComponent();

            // default values
            Version = 256;
            // Defaults: 500000 Hz nominal, 2000000 Hz data phase, identifiers 0x6E0 and 0x7E0 with
            // the FD flag clear, 64-byte max DLC, sample points of 80 and 20 bit time cycles with
            // an SJW of 4.
            Baudrate = 500000;
            CanIdMaster = 0x6E0;
            CanIdSlave = 0x7E0;
            MaxDlcRequired = false;
            FdMaxDlc = 64;
            // FdTransferBaudrate is assigned after Baudrate, so the data-phase rate (2000000)
            // already exceeds the nominal rate (500000) before the user edits anything.
            FdTransferBaudrate = 2000000;
            FdReceiverSamplePoint = 80;
            FdBtlCycles = 20;
            FdSjw = 4;
            // Selects the first sync edge entry, because the setter shows index value - 1.
            FdSyncEdge = 1;
            FdMaxDlcRequired = true;
            FdSenderSamplePoint = 80;
            FdTransceiverDelayCompensation = true;

            // Keeps the window invisible until OnShown has finished resizing, so the size change
            // is not seen on screen.
            Opacity = 0;
        }

        //-------------------------------------------
        public XcpOnCanFdTransLayerProps(IImportedProtocolXcpOnCanFd proto)
            : this()
        {
            // Chaining to the default constructor first sets every value; the protocol object then
            // overrides only version, baudrate, both identifiers and the classic DLC flag, so all
            // CAN FD data-phase settings keep their defaults.
            Version = proto.Version;
            Baudrate = proto.Baudrate;
            // Passing the identifiers through the properties splits any CAN FD flag bit off into
            // the master and slave check boxes.
            CanIdMaster = proto.CanIDMaster;
            CanIdSlave = proto.CanIDSlave;
            MaxDlcRequired = proto.MaxDlcRequired;
        }

        //-------------------------------------------
        protected override void OnShown(EventArgs e)
        {
            // Runs after the form is first displayed, when the controls have handles and
            // PreferredSize values are meaningful.
            base.OnShown(e);

            // Focusing OK lets Enter accept the dialog at once, matching AcceptButton.
            ipeButtonOk.Focus();

            // Adjust size of buttons
            int maxWidth = Math.Max(ipeButtonOk.PreferredSize.Width,
                                    ipeButtonAbort.PreferredSize.Width);
            // Both buttons get the larger preferred width and height as their maximum so they
            // render at the same size.
            int maxHeight = Math.Max(ipeButtonOk.PreferredSize.Height,
                                     ipeButtonAbort.PreferredSize.Height);
            ipeButtonOk.MaximumSize = new System.Drawing.Size(maxWidth, maxHeight);
            ipeButtonAbort.MaximumSize = new System.Drawing.Size(maxWidth, maxHeight);

            // adjust width of EditFields            
            System.Drawing.Size proposedSize = new System.Drawing.Size(2048, 2048); // correct value doesn't matter here
            // Measures representative samples ("1.2", "1234.5 MHz", "1234567890") and adds each
            // editor's border and button overhead (control width minus inner text box width),
            // giving one common width wide enough for the widest case.
            System.Drawing.Size textSize = System.Windows.Forms.TextRenderer.MeasureText("1.2", Appearance.Font,
                                                                                         proposedSize,
                                                                                         System.Windows.Forms.TextFormatFlags.WordBreak);
            // For example, a 20-pixel text in a 60-pixel control whose inner box is 50 pixels wide
            // needs 20 + 60 - 50 = 30 pixels.
            int maxEditWidth = textSize.Width + ipeTextEditVersion.Width - ipeTextEditVersion.MaskBox.Width;
            textSize = System.Windows.Forms.TextRenderer.MeasureText("1234.5 MHz", Appearance.Font,
                                                                     proposedSize, System.Windows.Forms.TextFormatFlags.WordBreak);
            maxEditWidth = Math.Max(maxEditWidth, textSize.Width + ipeComboBoxEditBaudrate.Width - ipeComboBoxEditBaudrate.MaskBox.Width);
            textSize = System.Windows.Forms.TextRenderer.MeasureText("1234567890", Appearance.Font,
                                                                     proposedSize, System.Windows.Forms.TextFormatFlags.WordBreak);
            // The master identifier editor provides the overhead for both identifier editors,
            // because the slave uses the same control type.
            maxEditWidth = Math.Max(maxEditWidth, textSize.Width + ipeBinDecHexOctEditCanMaster.Width - ipeBinDecHexOctEditCanMaster.MaskBox.Width);

            // Setting MinimumSize equal to MaximumSize pins each editor at exactly the computed
            // width, so the layout control cannot stretch or shrink it.
            ipeTextEditVersion.MinimumSize = new System.Drawing.Size(maxEditWidth, ipeTextEditVersion.PreferredSize.Height);
            ipeTextEditVersion.MaximumSize = ipeTextEditVersion.MinimumSize;
            ipeComboBoxEditBaudrate.MinimumSize = new System.Drawing.Size(maxEditWidth, ipeComboBoxEditBaudrate.PreferredSize.Height);
            ipeComboBoxEditBaudrate.MaximumSize = ipeComboBoxEditBaudrate.MinimumSize;
            ipeBinDecHexOctEditCanMaster.MinimumSize = new System.Drawing.Size(maxEditWidth, ipeBinDecHexOctEditCanMaster.PreferredSize.Height);
            ipeBinDecHexOctEditCanMaster.MaximumSize = ipeBinDecHexOctEditCanMaster.MinimumSize;
            ipeBinDecHexOctEditCanSlave.MinimumSize = new System.Drawing.Size(maxEditWidth, ipeBinDecHexOctEditCanSlave.PreferredSize.Height);
            ipeBinDecHexOctEditCanSlave.MaximumSize = ipeBinDecHexOctEditCanSlave.MinimumSize;

            //// adjust size of CheckBoxes            
            ipeCheckEditDlcRequired.MinimumSize = ipeCheckEditDlcRequired.PreferredSize;
            ipeCheckEditDlcRequired.MaximumSize = ipeCheckEditDlcRequired.MinimumSize;
            // The transfer baudrate combo box shares the width of the other value editors so the
            // column lines up.
            ipeComboBoxEditTransferBaudrate.MinimumSize = new System.Drawing.Size(maxEditWidth, ipeComboBoxEditTransferBaudrate.PreferredSize.Height);
            ipeComboBoxEditTransferBaudrate.MaximumSize = ipeComboBoxEditTransferBaudrate.MinimumSize;

            // adjust window size
            int xOverhead = Width - ClientSize.Width + Padding.Horizontal;
            int yOverhead = Height - ClientSize.Height + Padding.Vertical;
            MinimumSize = new System.Drawing.Size(layoutControlGroup1.MinSize.Width + xOverhead,
                                                  layoutControlGroup1.MinSize.Height + yOverhead);
            // Equal minimum and maximum sizes, together with FixedDialog and no maximize box, make
            // the window non-resizable.
            MaximumSize = MinimumSize;

            // we do not need to draw before window is correctly positioned
            // the change of size is not visible - but looks better ;)
            Opacity = 1;
        }

        //------------------------------------------------------------------------------------
        // Properties:
        //------------------------------------------------------------------------------------

        //-------------------------------------------
        public ushort Version
        {
            // Version is a 16-bit value shown as high byte "." low byte: 256 shows "1.0" and 259
            // shows "1.3".
            get { return version; }
            set
            {
                version = value;                
                // Integer division and remainder by 256 split the value into its two bytes; the
                // text is display-only and is never parsed back.
                ipeTextEditVersion.Text = (version / 256) + "." + (version % 256);
            }
        }

        //-------------------------------------------
        public UInt32 Baudrate
        {
            // The setter formats the value as a frequency with a unit; the validators parse the
            // same format back, so the two must stay compatible.
            get { return baudrate; }
            set
            {
                baudrate = value;
                // The value is shown in Hz until the user types it in another unit.
                ValueWithUnit props = new ValueWithUnit(baudrate, Shared.Types.PhysicalDimensionTypes.Frequency); //value is shown in Hz until the user sets it to something else
                // Setting Text from code may not run the Validating or Validated handlers, so the
                // FdTransferBaudrate adjustment in Baudrate_Validated is not applied by this
                // setter.
                ipeComboBoxEditBaudrate.Text = props.ToString();
            }
        }

        //-------------------------------------------
        public UInt32 CanIdMaster
        {
            // Returns the stored identifier with the CAN FD flag bit ORed in when the master FD
            // check box is ticked.
            get
            {
                if (ipeCheckEditMasterUsesFd.Checked)
                    return master | RALVAZARepositoryItemCanIdEdit.CanFdFlag;

                return master;
            }
            set
            {
                // Strips the flag before storing and displaying, so the identifier editor never
                // shows it and IsValidCanId judges only the identifier.
                master = value & ~RALVAZARepositoryItemCanIdEdit.CanFdFlag;
                // The flag is tested by masking; any nonzero result ticks the check box.
                ipeCheckEditMasterUsesFd.Checked = ((value & RALVAZARepositoryItemCanIdEdit.CanFdFlag) > 0);
                ipeBinDecHexOctEditCanMaster.Value = master;
            }
        }

        //-------------------------------------------
        public UInt32 CanIdSlave
        {
            // Same merge of the FD flag as CanIdMaster, driven by the slave check box.
            get
            {
                if (ipeCheckEditSlaveUsesFd.Checked)
                    return slave | RALVAZARepositoryItemCanIdEdit.CanFdFlag;

                return slave;
            }
            set
            {
                // Removes the flag from the stored slave identifier and moves it into the slave
                // check box, as the master setter does.
                slave = value & ~RALVAZARepositoryItemCanIdEdit.CanFdFlag;
                ipeCheckEditSlaveUsesFd.Checked = ((value & RALVAZARepositoryItemCanIdEdit.CanFdFlag) > 0);
                ipeBinDecHexOctEditCanSlave.Value = slave;
            }
        }

        //-------------------------------------------
        public bool MaxDlcRequired
        {
            // Stored only in the check box state, so there is no backing field to keep in sync.
            get { return ipeCheckEditDlcRequired.Checked; }
            set { ipeCheckEditDlcRequired.Checked = value; }
        }

        //-------------------------------------------
        public UInt32 FdTransferBaudrate
        {
            // Kept at least equal to the nominal baudrate by the nominal baudrate's Validated
            // handler and by this control's own validator.
            get { return fdTransferBaudrate; }
            set
            {
                // Formatted as a frequency with unit, the same way as Baudrate, so the transfer
                // validator can parse it back.
                fdTransferBaudrate = value;
                ValueWithUnit props = new ValueWithUnit(fdTransferBaudrate, Shared.Types.PhysicalDimensionTypes.Frequency); //value is shown in Hz until the user sets it to something else
                ipeComboBoxEditTransferBaudrate.Text = props.ToString();
            }
        }

        //-------------------------------------------
        public byte FdMaxDlc
        {
            // Set from code as text; from the UI it changes only through the combo box's
            // SelectedIndexChanged lookup table.
            get { return fdMaxDlc; }
            set
            {
                fdMaxDlc = value;
                // The text must match one of the combo box items for the selection to show,
                // because the combo box does not allow free text.
                ipeComboBoxEditMaxDlc.Text = fdMaxDlc.ToString();
            }
        }

        //-------------------------------------------
        public bool FdMaxDlcRequired
        {
            // Stored only in the check box, like MaxDlcRequired.
            get { return ipeCheckEditCanFdMaxDlcRequired.Checked; }
            set { ipeCheckEditCanFdMaxDlcRequired.Checked = value; }
        }

        //-------------------------------------------
        public byte FdBtlCycles
        {
            // Holds the last validated value; the SJW validator compares against this field, not
            // the text currently being typed.
            get { return fdBtlCycles; }
            set
            {
                fdBtlCycles = value;
                ipeTextEditFdBtlCycles.Text = fdBtlCycles.ToString();
            }
        }

        //-------------------------------------------
        public byte FdReceiverSamplePoint
        {
            // Receiver sample point, constrained to 50 to 90 by its validator.
            get { return fdReceiverSamplePoint; }
            set
            {
                fdReceiverSamplePoint = value;
                ipeTextEditFdReceiverSamplePoint.Text = fdReceiverSamplePoint.ToString();
            }
        }

        //-------------------------------------------
        public byte FdSjw
        {
            // Holds the last validated SJW; the bit time cycles validator compares against this
            // value.
            get { return fdSjw; }
            set
            {
                fdSjw = value;
                ipeTextEditFdSjw.Text = fdSjw.ToString();
            }
        }

        //-------------------------------------------
        public byte FdSyncEdge
        {
            // Returns the 1-based stored value.
            get { return fdSyncEdge; }
            set
            {
                fdSyncEdge = value;
                // Converts to the 0-based combo index: 1 selects the first entry and 2 the second,
                // the only two items the combo box has.
                ipeComboBoxEditFdSyncEdge.SelectedIndex = fdSyncEdge - 1;
            }
        }

        //-------------------------------------------
        public byte FdSenderSamplePoint
        {
            // Sender sample point, also constrained to 50 to 90.
            get { return fdSenderSamplePoint; }
            set
            {
                fdSenderSamplePoint = value;
                ipeTextEditFdSenderSamplePoint.Text = fdSenderSamplePoint.ToString();
            }
        }

        //-------------------------------------------
        public bool FdTransceiverDelayCompensation
        {
            // Stored only in its check box.
            get { return ipeCheckEditFdTransceiverDelayCompensation.Checked; }
            set { ipeCheckEditFdTransceiverDelayCompensation.Checked = value; }
        }

        //------------------------------------------------------------------------------------
        // Methods:
        //------------------------------------------------------------------------------------

        //-------------------------------------------
        private void ipeComboBoxEditBaudrate_Validating(object sender, CancelEventArgs e)
        {
            // An empty field is rejected before parsing; setting e.Cancel keeps focus in the
            // control and suppresses the Validated handler.
            if (string.IsNullOrEmpty(ipeComboBoxEditBaudrate.Text))
            {
                ipeComboBoxEditBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_BAUDRATE;
                e.Cancel = true;
                return;
            }

            // A text that ValueWithUnit cannot parse falls into the catch block and produces the
            // same error as an out-of-range value.
            try
            {
                ValueWithUnit baudrate = new ValueWithUnit(ipeComboBoxEditBaudrate.Text, Shared.Types.PhysicalDimensionTypes.Frequency);

                // The accepted range is 10000 to 1000000 Hz inclusive; for example "500 kHz" gives
                // 500000 and passes.
                if (((uint)baudrate.Value < 10000u) || ((uint)baudrate.Value > 1000000u))
                {
                    ipeComboBoxEditBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_BAUDRATE;
                    e.Cancel = true;
                    return;
                }
            }
            catch
            {
                ipeComboBoxEditBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_BAUDRATE;
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeComboBoxEditBaudrate_Validated(object sender, EventArgs e)
        {
            // Runs only after Validating accepted the text, so parsing here is expected to
            // succeed.
            ValueWithUnit Baudrateunit = new ValueWithUnit(ipeComboBoxEditBaudrate.Text, Shared.Types.PhysicalDimensionTypes.Frequency);
            // Writes the field directly instead of the property, so the editor text keeps whatever
            // unit the user typed.
            baudrate = (uint)Baudrateunit.Value;

            // Baudrate may not be greater than transfer baudrate
            // so we check and fix transferBaudrat here
            if (FdTransferBaudrate < baudrate)
            {
                // Raising the data-phase rate through the property also rewrites its combo box;
                // for example, setting 1000000 Hz nominal while the transfer rate is 500000 Hz
                // lifts the transfer rate to 1000000 Hz.
                FdTransferBaudrate = baudrate;
            }
        }

        //-------------------------------------------
        private void ipeBinDecHexOctEditCanMaster_Validating(object sender, CancelEventArgs e)
        {
            // A null, zero or out-of-range identifier keeps focus in the editor and shows the CAN
            // ID error.
            if (!IsValidCanId(ipeBinDecHexOctEditCanMaster.Value))
            {
                ipeBinDecHexOctEditCanMaster.ErrorText = Properties.Resources.ERROR_INVALID_CAN_ID;
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeBinDecHexOctEditCanMaster_EditValueChanged(object sender, EventArgs e)
        {
            // Updates the field live while the value is valid and leaves the previous identifier
            // in place otherwise.
            if (IsValidCanId(ipeBinDecHexOctEditCanMaster.Value))
                master = ipeBinDecHexOctEditCanMaster.Value.Value;
        }

        //-------------------------------------------
        private void ipeBinDecHexOctEditCanSlave_Validating(object sender, CancelEventArgs e)
        {
            // Same identifier rule as the master editor.
            if (!IsValidCanId(ipeBinDecHexOctEditCanSlave.Value))
            {
                ipeBinDecHexOctEditCanSlave.ErrorText = Properties.Resources.ERROR_INVALID_CAN_ID;
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeBinDecHexOctEditCanSlave_EditValueChanged(object sender, EventArgs e)
        {
            // Mirrors the master handler: only valid identifiers reach the slave field.
            if (IsValidCanId(ipeBinDecHexOctEditCanSlave.Value))
                slave = ipeBinDecHexOctEditCanSlave.Value.Value;
        }

        //-------------------------------------------
        private void ipeComboBoxEditMaxDlc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Maps the combo index to a byte count: index 0 is 8 bytes, 5 is 32 and 7 is 64. The
            // order must match the eight combo box items.
            byte[] validMaxDlcs = new byte[] { 8, 12, 16, 20, 24, 32, 48, 64 };
            fdMaxDlc = validMaxDlcs[ipeComboBoxEditMaxDlc.SelectedIndex];
        }

        //-------------------------------------------
        private void ipeComboBoxEditTransferBaudrate_Validating(object sender, CancelEventArgs e)
        {
            // Same empty-text rejection as the nominal baudrate.
            if (string.IsNullOrEmpty(ipeComboBoxEditTransferBaudrate.Text))
            {
                ipeComboBoxEditTransferBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_TRANSFER_BAUDRATE;
                e.Cancel = true;
                return;
            }

            try
            {
                ValueWithUnit baudrate = new ValueWithUnit(ipeComboBoxEditTransferBaudrate.Text, Shared.Types.PhysicalDimensionTypes.Frequency);

                // The data-phase range is 10000 to 8000000 Hz, wider than the nominal range of up
                // to 1000000 Hz.
                uint minTransferBaud = 10000u;
                uint maxTransferBaud = 8000000u;
                if ((uint)baudrate.Value < minTransferBaud || (uint)baudrate.Value > maxTransferBaud)
                {
                    ipeComboBoxEditTransferBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_TRANSFER_BAUDRATE;
                    e.Cancel = true;
                    return;
                }

                // Compares against the stored nominal baudrate, whose Validated handler may
                // already have raised this rate; a transfer rate below it gets its own error text.
                if (this.Baudrate > (uint)baudrate.Value)
                {
                    ipeComboBoxEditTransferBaudrate.ErrorText = Properties.Resources.ERROR_CAN_FD_TRANSFER_BAUDRATE_BELOW_CAN_BAUDRATE;
                    e.Cancel = true;
                    return;
                }
            }
            catch
            {
                ipeComboBoxEditTransferBaudrate.ErrorText = Properties.Resources.ERROR_INVALID_CAN_TRANSFER_BAUDRATE;
                e.Cancel = true;
                return;
            }       
        }

        //-------------------------------------------
        private void ipeComboBoxEditTransferBaudrate_Validated(object sender, EventArgs e)
        {
            // Parses the accepted text into the field without rewriting the editor, so the user's
            // unit stays visible.
            ValueWithUnit transferBaudrate = new ValueWithUnit(ipeComboBoxEditTransferBaudrate.Text, Shared.Types.PhysicalDimensionTypes.Frequency);
            fdTransferBaudrate = (uint)transferBaudrate.Value;
        }
     
        //-------------------------------------------
        private void ipeTextEditFdSenderSamplePoint_Validating(object sender, CancelEventArgs e)
        {
            // check and validate textual representation of number
            if(string.IsNullOrEmpty(ipeTextEditFdSenderSamplePoint.Text))
            {
                // Each failure path formats the same message with the 50 and 90 bounds, so empty,
                // non-numeric and out-of-range input all read alike.
                ipeTextEditFdSenderSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }

            byte value;
            // byte.TryParse also fails for values above 255 or negative text, which then takes the
            // same error path.
            bool valConv = byte.TryParse(ipeTextEditFdSenderSamplePoint.Text, out value);           

            if (!valConv)
            {
                ipeTextEditFdSenderSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }

            // Inclusive range: 50 and 90 pass, while 49 and 91 are rejected.
            if (value < samplePointMin || value > samplePointMax)
            {
                ipeTextEditFdSenderSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeTextEditFdSenderSamplePoint_Validated(object sender, EventArgs e)
        {
            // Safe to parse directly because the Validated event follows only a Validating run
            // that was not cancelled.
            fdSenderSamplePoint = byte.Parse(ipeTextEditFdSenderSamplePoint.Text);
        }

        //-------------------------------------------
        private void ipeTextEditFdBtlCycles_Validating(object sender, CancelEventArgs e)
        {
            // check and validate textual representation of number
            if(string.IsNullOrEmpty(ipeTextEditFdBtlCycles.Text))
            {
                // The message receives btlMin - 1 and btlMax + 1 as its two arguments, 7 and 256
                // here.
                ipeTextEditFdBtlCycles.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_BTL_CYCLES, btlMin - 1, btlMax + 1);
                e.Cancel = true;
                return;
            }

            byte value;
            bool valConv = byte.TryParse(ipeTextEditFdBtlCycles.Text, out value);

            if (!valConv)
            {
                ipeTextEditFdBtlCycles.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_BTL_CYCLES, btlMin - 1, btlMax + 1);
                e.Cancel = true;
                return;
            }

            // Accepts 8 to 255 inclusive.
            if(value < btlMin || value > btlMax)
            {
                ipeTextEditFdBtlCycles.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_BTL_CYCLES, btlMin - 1, btlMax + 1);
                e.Cancel = true;
                return;
            }

            // Bit time cycles must exceed the stored SJW; with the default SJW of 4, a value of 4
            // is rejected and 5 passes.
            if(value <= this.FdSjw)
            {
                // This message receives the current SJW and 256, so it reports the lower limit set
                // by the SJW.
                ipeTextEditFdBtlCycles.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_BTL_CYCLES, this.FdSjw, btlMax + 1);
                e.Cancel = true;
                return;
            }

        }

        //-------------------------------------------
        private void ipeTextEditFdBtlCycles_Validated(object sender, EventArgs e)
        {
            // Stored only after passing both the range and the SJW checks.
            fdBtlCycles = byte.Parse(ipeTextEditFdBtlCycles.Text);
        }

        //-------------------------------------------
        private void ipeTextEditFdReceiverSamplePoint_Validating(object sender, CancelEventArgs e)
        {
            // check and validate textual representation of number
            if (string.IsNullOrEmpty(ipeTextEditFdReceiverSamplePoint.Text))
            {
                // Same rules and message as the sender sample point.
                ipeTextEditFdReceiverSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }

            byte value;
            bool valConv = byte.TryParse(ipeTextEditFdReceiverSamplePoint.Text, out value);

            if (!valConv)
            {
                ipeTextEditFdReceiverSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }

            // Inclusive 50 to 90, matching the sender check.
            if (value < samplePointMin || value > samplePointMax)
            {
                ipeTextEditFdReceiverSamplePoint.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SAMPLE_POINT, samplePointMin, samplePointMax);
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeTextEditFdReceiverSamplePoint_Validated(object sender, EventArgs e)
        {
            // Parsed after a successful validation, like the other numeric fields.
            fdReceiverSamplePoint = byte.Parse(ipeTextEditFdReceiverSamplePoint.Text);
        }

        //-------------------------------------------
        private void ipeTextEditFdSjw_Validating(object sender, CancelEventArgs e)
        {
            // check and validate textual representation of number
            if(string.IsNullOrEmpty(ipeTextEditFdSjw.Text))
            {
                // The message receives 0 and 256 as its bounds.
                ipeTextEditFdSjw.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SJW, sjwMin, sjwMax + 1);
                e.Cancel = true;
                return;
            }

            byte value;
            // Any byte parses, so only empty or non-numeric text, or values above 255, fail before
            // the cross-check.
            bool valConv = byte.TryParse(ipeTextEditFdSjw.Text, out value);

            if (!valConv)
            {
                ipeTextEditFdSjw.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SJW, sjwMin, sjwMax + 1);
                e.Cancel = true;
                return;
            }

            if (value < sjwMin || value > sjwMax)
            {
                ipeTextEditFdSjw.ErrorText = string.Format(Properties.Resources.ERROR_INVALID_CAN_FD_SJW, sjwMin, sjwMax + 1);
                e.Cancel = true;
            }

            // SJW must be strictly below the stored bit time cycles; with the default of 20, an
            // SJW of 19 passes and 20 is rejected.
            if (value >= this.FdBtlCycles)
            {
                ipeTextEditFdSjw.ErrorText = Properties.Resources.ERROR_CAN_FD_SJW_ABOVE_BTL_CYCLES;
                e.Cancel = true;
                return;
            }
        }

        //-------------------------------------------
        private void ipeTextEditFdSjw_Validated(object sender, EventArgs e)
        {
            // Stored after validation and later used by the bit time cycles check.
            fdSjw = byte.Parse(ipeTextEditFdSjw.Text);
        }

        //-------------------------------------------
        private void ipeComboBoxEditFdSyncEdge_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Converts the 0-based selection back to the 1-based stored value, the reverse of the
            // FdSyncEdge setter.
            fdSyncEdge = (byte)(ipeComboBoxEditFdSyncEdge.SelectedIndex + 1);
        }

        //-------------------------------------------
        private static bool IsValidCanId(UInt32? canId)
        {
            // An empty editor yields null, which is treated as invalid.
            if (!canId.HasValue)
                return false;

            // Zero is excluded; standard identifiers from 1 up to the editor's MaxStandardCanId
            // constant are accepted.
            if (canId > 0 && canId <= RALVAZARepositoryItemCanIdEdit.MaxStandardCanId)
                return true;

            // Values above 0x80000000 up to 0x9FFFFFFF are accepted, so 0x80000000 itself is
            // rejected, as is anything with bits above the 29-bit range.
            if (canId > 0x80000000 && canId <= 0x9FFFFFFF) // extended identifier flag with 29 bit id
                return true;

            // Every other value, including the range between the standard maximum and 0x80000000,
            // is invalid.
            return false;
        }

        //-------------------------------------------
        private void ipeButtonOk_Click(object sender, EventArgs e)
        {
            // Compares the full values including the FD flag, so the same identifier with
            // different FD settings is allowed.
            if (CanIdMaster == CanIdSlave)
            {
                // Reports the clash on the slave editor and moves focus there for correction.
                ipeBinDecHexOctEditCanSlave.ErrorText = Properties.Resources.ERROR_CONFLICTING_CAN_IDS;

                ipeBinDecHexOctEditCanSlave.Select();
                ipeBinDecHexOctEditCanSlave.Focus();
                // Resetting DialogResult to None keeps the form open even though the OK button's
                // own DialogResult is OK.
                DialogResult = DialogResult.None;
                return;
            }

            // With distinct identifiers the dialog closes with OK, and the caller reads the
            // properties.
            DialogResult = DialogResult.OK;
        }

        //-------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Releases designer-created components only on explicit disposal, then lets the base
            // form dispose the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //-------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XcpOnCanFdTransLayerProps));
            this.ipeTextEditVersion = new IPETextEdit();
            this.ipeLayout1 = new IPELayout();
            this.ipeCheckEditSlaveUsesFd = new IPECheckEdit();
            this.ipeCheckEditMasterUsesFd = new IPECheckEdit();
            this.ipeComboBoxEditFdSyncEdge = new IPEComboBoxEdit();
            this.ipeCheckEditFdTransceiverDelayCompensation = new IPECheckEdit();
            this.ipeTextEditFdSjw = new IPETextEdit();
            this.ipeTextEditFdReceiverSamplePoint = new IPETextEdit();
            this.ipeTextEditFdBtlCycles = new IPETextEdit();
            this.ipeTextEditFdSenderSamplePoint = new IPETextEdit();
            this.ipeCheckEditCanFdMaxDlcRequired = new IPECheckEdit();
            this.ipeComboBoxEditMaxDlc = new IPEComboBoxEdit();
            this.ipeComboBoxEditTransferBaudrate = new IPEComboBoxEdit();
            this.ipeButtonAbort = new IPEButton();
            this.ipeButtonOk = new IPEButton();
            this.ipeComboBoxEditBaudrate = new IPEComboBoxEdit();
            this.ipeCheckEditDlcRequired = new IPECheckEdit();
            this.ipeBinDecHexOctEditCanSlave = new IPECanIdEdit();
            this.ipeBinDecHexOctEditCanMaster = new IPECanIdEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCanFdMaxDlc = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemFdSyncEdge = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditFdSyncEdge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdSjw.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdReceiverSamplePoint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdBtlCycles.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdSenderSamplePoint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditMaxDlc.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditTransferBaudrate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditBaudrate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCanFdMaxDlc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFdSyncEdge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeTextEditVersion
            // 
            resources.ApplyResources(this.ipeTextEditVersion, "ipeTextEditVersion");
            this.ipeTextEditVersion.Name = "ipeTextEditVersion";
            this.ipeTextEditVersion.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditVersion.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeTextEditVersion.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditVersion.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditVersion.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditVersion.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditVersion.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditVersion.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditVersion.Properties.ReadOnly = true;
            this.ipeTextEditVersion.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditVersion.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeCheckEditSlaveUsesFd);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditMasterUsesFd);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditFdSyncEdge);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditFdTransceiverDelayCompensation);
            this.ipeLayout1.Controls.Add(this.ipeTextEditFdSjw);
            this.ipeLayout1.Controls.Add(this.ipeTextEditFdReceiverSamplePoint);
            this.ipeLayout1.Controls.Add(this.ipeTextEditFdBtlCycles);
            this.ipeLayout1.Controls.Add(this.ipeTextEditFdSenderSamplePoint);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditCanFdMaxDlcRequired);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditMaxDlc);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditTransferBaudrate);
            this.ipeLayout1.Controls.Add(this.ipeButtonAbort);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditBaudrate);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditDlcRequired);
            this.ipeLayout1.Controls.Add(this.ipeBinDecHexOctEditCanSlave);
            this.ipeLayout1.Controls.Add(this.ipeTextEditVersion);
            this.ipeLayout1.Controls.Add(this.ipeBinDecHexOctEditCanMaster);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1243, 208, 468, 456);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeCheckEditSlaveUsesFd
            // 
            resources.ApplyResources(this.ipeCheckEditSlaveUsesFd, "ipeCheckEditSlaveUsesFd");
            this.ipeCheckEditSlaveUsesFd.Name = "ipeCheckEditSlaveUsesFd";
            this.ipeCheckEditSlaveUsesFd.StyleController = this.ipeLayout1;
            // 
            // ipeCheckEditMasterUsesFd
            // 
            resources.ApplyResources(this.ipeCheckEditMasterUsesFd, "ipeCheckEditMasterUsesFd");
            this.ipeCheckEditMasterUsesFd.Name = "ipeCheckEditMasterUsesFd";
            this.ipeCheckEditMasterUsesFd.StyleController = this.ipeLayout1;
            // 
            // ipeComboBoxEditFdSyncEdge
            // 
            resources.ApplyResources(this.ipeComboBoxEditFdSyncEdge, "ipeComboBoxEditFdSyncEdge");
            this.ipeComboBoxEditFdSyncEdge.Name = "ipeComboBoxEditFdSyncEdge";
            this.ipeComboBoxEditFdSyncEdge.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeComboBoxEditFdSyncEdge.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditFdSyncEdge.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.ipeComboBoxEditFdSyncEdge.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditFdSyncEdge.Properties.AutoComplete = false;
            this.ipeComboBoxEditFdSyncEdge.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditFdSyncEdge.Properties.Buttons"))))});
            this.ipeComboBoxEditFdSyncEdge.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditFdSyncEdge.Properties.Items"),
            resources.GetString("ipeComboBoxEditFdSyncEdge.Properties.Items1")});
            this.ipeComboBoxEditFdSyncEdge.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditFdSyncEdge.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditFdSyncEdge.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditFdSyncEdge_SelectedIndexChanged);
            // 
            // ipeCheckEditFdTransceiverDelayCompensation
            // 
            resources.ApplyResources(this.ipeCheckEditFdTransceiverDelayCompensation, "ipeCheckEditFdTransceiverDelayCompensation");
            this.ipeCheckEditFdTransceiverDelayCompensation.Name = "ipeCheckEditFdTransceiverDelayCompensation";
            this.ipeCheckEditFdTransceiverDelayCompensation.StyleController = this.ipeLayout1;
            // 
            // ipeTextEditFdSjw
            // 
            resources.ApplyResources(this.ipeTextEditFdSjw, "ipeTextEditFdSjw");
            this.ipeTextEditFdSjw.Name = "ipeTextEditFdSjw";
            this.ipeTextEditFdSjw.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditFdSjw.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeTextEditFdSjw.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdSjw.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditFdSjw.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditFdSjw.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdSjw.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditFdSjw.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditFdSjw.Properties.Mask.EditMask = resources.GetString("ipeTextEditFdSjw.Properties.Mask.EditMask");
            this.ipeTextEditFdSjw.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditFdSjw.Properties.Mask.MaskType")));
            this.ipeTextEditFdSjw.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditFdSjw.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditFdSjw.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditFdSjw.StyleController = this.ipeLayout1;
            this.ipeTextEditFdSjw.Validated += new System.EventHandler(this.ipeTextEditFdSjw_Validated);
            this.ipeTextEditFdSjw.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditFdSjw_Validating);
            // 
            // ipeTextEditFdReceiverSamplePoint
            // 
            resources.ApplyResources(this.ipeTextEditFdReceiverSamplePoint, "ipeTextEditFdReceiverSamplePoint");
            this.ipeTextEditFdReceiverSamplePoint.Name = "ipeTextEditFdReceiverSamplePoint";
            this.ipeTextEditFdReceiverSamplePoint.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditFdReceiverSamplePoint.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeTextEditFdReceiverSamplePoint.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdReceiverSamplePoint.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditFdReceiverSamplePoint.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditFdReceiverSamplePoint.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdReceiverSamplePoint.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditFdReceiverSamplePoint.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditFdReceiverSamplePoint.Properties.Mask.EditMask = resources.GetString("ipeTextEditFdReceiverSamplePoint.Properties.Mask.EditMask");
            this.ipeTextEditFdReceiverSamplePoint.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditFdReceiverSamplePoint.Properties.Mask.MaskType")));
            this.ipeTextEditFdReceiverSamplePoint.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditFdReceiverSamplePoint.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditFdReceiverSamplePoint.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditFdReceiverSamplePoint.StyleController = this.ipeLayout1;
            this.ipeTextEditFdReceiverSamplePoint.Validated += new System.EventHandler(this.ipeTextEditFdReceiverSamplePoint_Validated);
            this.ipeTextEditFdReceiverSamplePoint.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditFdReceiverSamplePoint_Validating);
            // 
            // ipeTextEditFdBtlCycles
            // 
            resources.ApplyResources(this.ipeTextEditFdBtlCycles, "ipeTextEditFdBtlCycles");
            this.ipeTextEditFdBtlCycles.Name = "ipeTextEditFdBtlCycles";
            this.ipeTextEditFdBtlCycles.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditFdBtlCycles.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeTextEditFdBtlCycles.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdBtlCycles.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditFdBtlCycles.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditFdBtlCycles.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdBtlCycles.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditFdBtlCycles.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditFdBtlCycles.Properties.Mask.EditMask = resources.GetString("ipeTextEditFdBtlCycles.Properties.Mask.EditMask");
            this.ipeTextEditFdBtlCycles.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditFdBtlCycles.Properties.Mask.MaskType")));
            this.ipeTextEditFdBtlCycles.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditFdBtlCycles.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditFdBtlCycles.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditFdBtlCycles.StyleController = this.ipeLayout1;
            this.ipeTextEditFdBtlCycles.Validated += new System.EventHandler(this.ipeTextEditFdBtlCycles_Validated);
            this.ipeTextEditFdBtlCycles.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditFdBtlCycles_Validating);
            // 
            // ipeTextEditFdSenderSamplePoint
            // 
            resources.ApplyResources(this.ipeTextEditFdSenderSamplePoint, "ipeTextEditFdSenderSamplePoint");
            this.ipeTextEditFdSenderSamplePoint.Name = "ipeTextEditFdSenderSamplePoint";
            this.ipeTextEditFdSenderSamplePoint.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditFdSenderSamplePoint.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeTextEditFdSenderSamplePoint.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdSenderSamplePoint.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditFdSenderSamplePoint.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditFdSenderSamplePoint.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditFdSenderSamplePoint.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditFdSenderSamplePoint.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditFdSenderSamplePoint.Properties.Mask.EditMask = resources.GetString("ipeTextEditFdSenderSamplePoint.Properties.Mask.EditMask");
            this.ipeTextEditFdSenderSamplePoint.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeTextEditFdSenderSamplePoint.Properties.Mask.MaskType")));
            this.ipeTextEditFdSenderSamplePoint.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("ipeTextEditFdSenderSamplePoint.Properties.Mask.UseMaskAsDisplayFormat")));
            this.ipeTextEditFdSenderSamplePoint.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditFdSenderSamplePoint.StyleController = this.ipeLayout1;
            this.ipeTextEditFdSenderSamplePoint.Validated += new System.EventHandler(this.ipeTextEditFdSenderSamplePoint_Validated);
            this.ipeTextEditFdSenderSamplePoint.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditFdSenderSamplePoint_Validating);
            // 
            // ipeCheckEditCanFdMaxDlcRequired
            // 
            resources.ApplyResources(this.ipeCheckEditCanFdMaxDlcRequired, "ipeCheckEditCanFdMaxDlcRequired");
            this.ipeCheckEditCanFdMaxDlcRequired.Name = "ipeCheckEditCanFdMaxDlcRequired";
            this.ipeCheckEditCanFdMaxDlcRequired.StyleController = this.ipeLayout1;
            // 
            // ipeComboBoxEditMaxDlc
            // 
            resources.ApplyResources(this.ipeComboBoxEditMaxDlc, "ipeComboBoxEditMaxDlc");
            this.ipeComboBoxEditMaxDlc.Name = "ipeComboBoxEditMaxDlc";
            this.ipeComboBoxEditMaxDlc.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeComboBoxEditMaxDlc.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditMaxDlc.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.ipeComboBoxEditMaxDlc.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditMaxDlc.Properties.AutoComplete = false;
            this.ipeComboBoxEditMaxDlc.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditMaxDlc.Properties.Buttons"))))});
            this.ipeComboBoxEditMaxDlc.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items1"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items2"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items3"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items4"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items5"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items6"),
            resources.GetString("ipeComboBoxEditMaxDlc.Properties.Items7")});
            this.ipeComboBoxEditMaxDlc.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditMaxDlc.Properties.ValidateOnEnterKey = true;
            this.ipeComboBoxEditMaxDlc.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditMaxDlc.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditMaxDlc_SelectedIndexChanged);
            // 
            // ipeComboBoxEditTransferBaudrate
            // 
            resources.ApplyResources(this.ipeComboBoxEditTransferBaudrate, "ipeComboBoxEditTransferBaudrate");
            this.ipeComboBoxEditTransferBaudrate.Name = "ipeComboBoxEditTransferBaudrate";
            this.ipeComboBoxEditTransferBaudrate.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeComboBoxEditTransferBaudrate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditTransferBaudrate.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.ipeComboBoxEditTransferBaudrate.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditTransferBaudrate.Properties.AutoComplete = false;
            this.ipeComboBoxEditTransferBaudrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditTransferBaudrate.Properties.Buttons"))))});
            this.ipeComboBoxEditTransferBaudrate.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items1"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items2"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items3"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items4"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items5"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items6"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items7"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items8"),
            resources.GetString("ipeComboBoxEditTransferBaudrate.Properties.Items9")});
            this.ipeComboBoxEditTransferBaudrate.Properties.ValidateOnEnterKey = true;
            this.ipeComboBoxEditTransferBaudrate.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditTransferBaudrate.Validating += new System.ComponentModel.CancelEventHandler(this.ipeComboBoxEditTransferBaudrate_Validating);
            this.ipeComboBoxEditTransferBaudrate.Validated += new System.EventHandler(this.ipeComboBoxEditTransferBaudrate_Validated);
            // 
            // ipeButtonAbort
            // 
            resources.ApplyResources(this.ipeButtonAbort, "ipeButtonAbort");
            this.ipeButtonAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.ipeButtonAbort.Name = "ipeButtonAbort";
            this.ipeButtonAbort.StyleController = this.ipeLayout1;
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.StyleController = this.ipeLayout1;
            this.ipeButtonOk.Click += new System.EventHandler(this.ipeButtonOk_Click);
            // 
            // ipeComboBoxEditBaudrate
            // 
            resources.ApplyResources(this.ipeComboBoxEditBaudrate, "ipeComboBoxEditBaudrate");
            this.ipeComboBoxEditBaudrate.Name = "ipeComboBoxEditBaudrate";
            this.ipeComboBoxEditBaudrate.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeComboBoxEditBaudrate.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditBaudrate.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.ipeComboBoxEditBaudrate.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeComboBoxEditBaudrate.Properties.AutoComplete = false;
            this.ipeComboBoxEditBaudrate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditBaudrate.Properties.Buttons"))))});
            this.ipeComboBoxEditBaudrate.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items1"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items2"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items3"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items4"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items5"),
            resources.GetString("ipeComboBoxEditBaudrate.Properties.Items6")});
            this.ipeComboBoxEditBaudrate.Properties.ValidateOnEnterKey = true;
            this.ipeComboBoxEditBaudrate.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditBaudrate.Validating += new System.ComponentModel.CancelEventHandler(this.ipeComboBoxEditBaudrate_Validating);
            this.ipeComboBoxEditBaudrate.Validated += new System.EventHandler(this.ipeComboBoxEditBaudrate_Validated);
            // 
            // ipeCheckEditDlcRequired
            // 
            resources.ApplyResources(this.ipeCheckEditDlcRequired, "ipeCheckEditDlcRequired");
            this.ipeCheckEditDlcRequired.Name = "ipeCheckEditDlcRequired";
            this.ipeCheckEditDlcRequired.StyleController = this.ipeLayout1;
            // 
            // ipeBinDecHexOctEditCanSlave
            // 
            resources.ApplyResources(this.ipeBinDecHexOctEditCanSlave, "ipeBinDecHexOctEditCanSlave");
            this.ipeBinDecHexOctEditCanSlave.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeBinDecHexOctEditCanSlave.Name = "ipeBinDecHexOctEditCanSlave";
            this.ipeBinDecHexOctEditCanSlave.NumericBase = 16;
            this.ipeBinDecHexOctEditCanSlave.StyleController = this.ipeLayout1;
            this.ipeBinDecHexOctEditCanSlave.SupportsBinary = false;
            this.ipeBinDecHexOctEditCanSlave.SupportsOctal = false;
            this.ipeBinDecHexOctEditCanSlave.ValidateOnEnterKey = true;
            this.ipeBinDecHexOctEditCanSlave.Value = 2016u;
            this.ipeBinDecHexOctEditCanSlave.EditValueChanged += new System.EventHandler(this.ipeBinDecHexOctEditCanSlave_EditValueChanged);
            this.ipeBinDecHexOctEditCanSlave.Validating += new System.ComponentModel.CancelEventHandler(this.ipeBinDecHexOctEditCanSlave_Validating);
            // 
            // ipeBinDecHexOctEditCanMaster
            // 
            resources.ApplyResources(this.ipeBinDecHexOctEditCanMaster, "ipeBinDecHexOctEditCanMaster");
            this.ipeBinDecHexOctEditCanMaster.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipeBinDecHexOctEditCanMaster.Name = "ipeBinDecHexOctEditCanMaster";
            this.ipeBinDecHexOctEditCanMaster.NumericBase = 16;
            this.ipeBinDecHexOctEditCanMaster.StyleController = this.ipeLayout1;
            this.ipeBinDecHexOctEditCanMaster.SupportsBinary = false;
            this.ipeBinDecHexOctEditCanMaster.SupportsOctal = false;
            this.ipeBinDecHexOctEditCanMaster.ValidateOnEnterKey = true;
            this.ipeBinDecHexOctEditCanMaster.Value = 1760u;
            this.ipeBinDecHexOctEditCanMaster.EditValueChanged += new System.EventHandler(this.ipeBinDecHexOctEditCanMaster_EditValueChanged);
            this.ipeBinDecHexOctEditCanMaster.Validating += new System.ComponentModel.CancelEventHandler(this.ipeBinDecHexOctEditCanMaster_Validating);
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
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.layoutControlItem9,
            this.layoutControlItemCanFdMaxDlc,
            this.layoutControlItem8,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItemFdSyncEdge,
            this.layoutControlItem13,
            this.layoutControlItem16});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(298, 416);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem1.Control = this.ipeTextEditVersion;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem1.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this.ipeComboBoxEditBaudrate;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem2.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.ipeBinDecHexOctEditCanMaster;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem3.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.ipeBinDecHexOctEditCanSlave;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem4.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.Control = this.ipeCheckEditDlcRequired;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 144);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItem5.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeButtonOk;
            this.layoutControlItem6.Location = new System.Drawing.Point(90, 384);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(90, 32);
            this.layoutControlItem6.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ipeButtonAbort;
            this.layoutControlItem7.Location = new System.Drawing.Point(180, 384);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(118, 32);
            this.layoutControlItem7.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 384);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(90, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem9.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem9.Control = this.ipeComboBoxEditMaxDlc;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 192);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItem9.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItemCanFdMaxDlc
            // 
            this.layoutControlItemCanFdMaxDlc.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemCanFdMaxDlc.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemCanFdMaxDlc.Control = this.ipeCheckEditCanFdMaxDlcRequired;
            this.layoutControlItemCanFdMaxDlc.Location = new System.Drawing.Point(0, 216);
            this.layoutControlItemCanFdMaxDlc.Name = "layoutControlItemCanFdMaxDlc";
            this.layoutControlItemCanFdMaxDlc.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItemCanFdMaxDlc.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItemCanFdMaxDlc, "layoutControlItemCanFdMaxDlc");
            this.layoutControlItemCanFdMaxDlc.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem8.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem8.Control = this.ipeComboBoxEditTransferBaudrate;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 168);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItem8.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem10.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem10.Control = this.ipeTextEditFdSenderSamplePoint;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 240);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip8");
            this.layoutControlItem10.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.Control = this.ipeTextEditFdBtlCycles;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 264);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip9");
            this.layoutControlItem11.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem12.Control = this.ipeTextEditFdReceiverSamplePoint;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 288);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip10");
            this.layoutControlItem12.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem14.Control = this.ipeTextEditFdSjw;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 312);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip11");
            this.layoutControlItem14.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem15.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem15.Control = this.ipeCheckEditFdTransceiverDelayCompensation;
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 360);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip12");
            this.layoutControlItem15.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItemFdSyncEdge
            // 
            this.layoutControlItemFdSyncEdge.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemFdSyncEdge.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemFdSyncEdge.Control = this.ipeComboBoxEditFdSyncEdge;
            this.layoutControlItemFdSyncEdge.Location = new System.Drawing.Point(0, 336);
            this.layoutControlItemFdSyncEdge.Name = "layoutControlItemFdSyncEdge";
            this.layoutControlItemFdSyncEdge.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip13");
            this.layoutControlItemFdSyncEdge.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItemFdSyncEdge, "layoutControlItemFdSyncEdge");
            this.layoutControlItemFdSyncEdge.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem13.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem13.Control = this.ipeCheckEditMasterUsesFd;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip14");
            this.layoutControlItem13.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(211, 13);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem16.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem16.Control = this.ipeCheckEditSlaveUsesFd;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip15");
            this.layoutControlItem16.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.TextSize = new System.Drawing.Size(211, 13);
            // 
            // XcpOnCanFdTransLayerProps
            // 
            this.AcceptButton = this.ipeButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonAbort;
            this.Controls.Add(this.ipeLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XcpOnCanFdTransLayerProps";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditFdSyncEdge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdSjw.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdReceiverSamplePoint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdBtlCycles.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditFdSenderSamplePoint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditMaxDlc.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditTransferBaudrate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditBaudrate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCanFdMaxDlc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFdSyncEdge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
