/*
 * Shows how full one or more time- or angular-synchronous DAQ lists are, and lists the signals
 * that did not fit into any DTO. Both constructors keep only lists of those two types, in their
 * original order. When the form is shown, the list box is filled with the list names and index 0
 * is selected. Each selection change runs SetupFillInfo, which sets the DTO and ODT limits on the
 * fill display, loads the DTO fill lists and stores the rejected signals. UpdateView then
 * rearranges the controls to match. The export button writes the sorted rejected signal names to a
 * CSV file.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace CALVETIX.Visual.Dialogs
{
    public class DaqListFillForm : IPEForm
    {
        #region constants

        private const string GROUP_NAME_COMMON_SETTINGS = "CommonSettings";
        private const string NODE_NAME_USE_STANDARD_DIALOGS = "useStandardDialogs";

        /// <summary>
        /// Appended to the localized filter name to give a dialog filter of the form "Name
        /// (*.csv)|*.csv".
        /// </summary>
        private const string CsvFileFilter = " (*.csv)|*.csv";
        /// <summary>
        /// AskForExportFile always reports this extension, and the click handler only exports when
        /// the reported extension equals it.
        /// </summary>
        private const string CsvFileExtension = ".csv";
        #endregion constants

        #region variables

        /// <summary>
        /// Set through the out parameter of DaqListFillLevelInfo.GetDtoList in SetupFillInfo, and
        /// stays null until the first list is selected. UpdateView, the rejected-names memo and
        /// ExportCsv all read this same list, so they always describe the currently selected DAQ
        /// list.
        /// </summary>
        private IList<ISignal> rejectedSignals;
        /// <summary>
        /// Starts at Int16.MaxValue (32767), so the first screen's working area always replaces it;
        /// OnLoad then keeps the smallest width and height over all screens.
        /// </summary>
        private int minScreenWidth = Int16.MaxValue;
        private int minScreenHeight = Int16.MaxValue;

        #endregion variables

        #region properties

        /// <summary>
        /// Used as the initial directory of the save dialog. After each successful file choice it
        /// is replaced by the chosen file's directory, ending in a directory separator.
        /// </summary>
        public string ExportPath { get; set; }

        /// <summary>
        /// When true, each rejected signal name is followed by a tab and its size in whole bytes,
        /// (BitCount + 7) / 8; for example 12 bits gives 19 / 8 = 2 bytes.
        /// </summary>
        public bool DisplaySignalSizes { get; set; }

        /// <summary>
        /// Contains only TimeSync or AngularSync lists, and its indices match the list box items,
        /// because the Shown handler adds the names in this order.
        /// </summary>
        private IList<IDaqList> DaqLists { get; set; }


        #endregion properties

        /// <summary>
        /// Creates a new instance of <see cref="DaqListFillForm"/>
        /// </summary>
        /// <param name="daqList">The DAQ list to visualize</param>
        /// <exception cref="Exception">
        /// A <see cref="System.Exception"/> is thrown when DAQ list is <c>null</c> or
        /// the DAQ list is neither cyclic nor angular synchronous.
        /// </exception>
        public DaqListFillForm(IDaqList daqList)
        {
            if (daqList == null)
            {
                throw new Exception("DaqListFillForm can not be used without a DAQ list.");
            }
            // Only these two types pass; any other type throws before any control is created.
            if ((daqList.DaqType != DaqType.TimeSync) && (daqList.DaqType != DaqType.AngularSync))
            {
                throw new Exception("DaqListFillForm: Only cyclic or a angular synchronous DAQ list are supported.");
            }

            InitializeComponent();
            this.DaqLists = new List<IDaqList> { daqList };
        }

        /// <summary>
        /// Creates a new instance of <see cref="DaqListFillForm"/>
        /// </summary>
        /// <param name="daqLists">The DAQ list to visualize</param>
        /// <exception cref="Exception">
        /// A <see cref="System.Exception"/> is thrown when list of DAQ lists is <c>null</c> or empty.
        /// </exception>
        public DaqListFillForm(IList<IDaqList> daqLists)
        {
            // A null or empty argument, or a null first element, throws before filtering starts.
            if ((daqLists == null) || (daqLists.Count < 1) || (daqLists[0] == null))
            {
                throw new Exception("DaqListFillForm can not be used without a DAQ list.");
            }

            // prepare a list of cyclic DAQ lists only
            IList<IDaqList> lstDaqLists = new List<IDaqList>();

            // The filter keeps order and drops other types without error; for example [TimeSync,
            // other, AngularSync] becomes two entries at list box indices 0 and 1.
            foreach (IDaqList aktDaqList in daqLists)
            {
                if ((aktDaqList.DaqType == DaqType.TimeSync) || (aktDaqList.DaqType == DaqType.AngularSync))
                {
                    lstDaqLists.Add(aktDaqList);
                }
            }

            if (lstDaqLists.Count < 1)
            {
                throw new Exception("DaqListFillForm can not be used without a cyclic or a angular synchronous DAQ list.");
            }

            InitializeComponent();
            this.DaqLists = lstDaqLists;
        }

        #region protected methods

        /// <summary>Raises the <see cref="Form.Load"/> event.</summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event before the sizing below runs.
            base.OnLoad(e);

            // try to find out the minimum screen size supported
            foreach (Screen aktScreen in Screen.AllScreens)
            {
                // WorkingArea excludes the taskbar and docked bars, so the smallest working area
                // is the space that fits on every monitor.
                if (aktScreen.WorkingArea.Width < minScreenWidth)
                {
                    minScreenWidth = aktScreen.WorkingArea.Width;
                }

                if (aktScreen.WorkingArea.Height < minScreenHeight)
                {
                    minScreenHeight = aktScreen.WorkingArea.Height;
                }
            }

            // calculate a client size that fits best into the clients screen
            // 1. calculate the size of the borders of the dialog
            int iHorizonalDialogBorderSize =
                (this.Size.Width - this.ClientSize.Width + this.Padding.Size.Width + this.Margin.Size.Width);
            // Size minus ClientSize is the window frame (border plus title bar); Padding and
            // Margin are added on top. For example, a 500x400 window with a 484x361 client area
            // and no padding or margin gives 16 horizontal and 39 vertical.
            int iVertikalDialogBorderSize =
                (this.Size.Height - this.ClientSize.Height + this.Padding.Size.Height + this.Margin.Size.Height);

            // 2. calculate the maximum client size we can display
            int iDisplayableClientWidth = minScreenWidth - iHorizonalDialogBorderSize - 20;
            // For example, a working area 1040 high with a 39 pixel frame leaves 1040 - 39 - 20 =
            // 981 pixels of client height.
            int iDisplayableClientHeight = minScreenHeight - iVertikalDialogBorderSize - 20; //20 windows taskbar size

            // ensure right size of buttons
            this.ipeButtonOK.MinimumSize = this.ipeButtonOK.Size;
            // With minimum size equal to maximum size, the layout below cannot stretch or shrink
            // the buttons when the client size changes.
            this.ipeButtonOK.MaximumSize = this.ipeButtonOK.Size;
            this.ipeButtonExportRejectedSignalNames.MinimumSize = this.ipeButtonExportRejectedSignalNames.Size;
            this.ipeButtonExportRejectedSignalNames.MaximumSize = this.ipeButtonExportRejectedSignalNames.Size;

            // 3. set dialogs client size
            int iCurrentClientWidth = Math.Min(ipeLayout1.PreferredSize.Width + Padding.Size.Width, iDisplayableClientWidth);
            // The client size is the layout's preferred size plus padding, capped at the
            // displayable size; a preferred height of 1200 on the 981 example above is cut to 981.
            int iCurrentClientHeight = Math.Min(ipeLayout1.PreferredSize.Height + Padding.Size.Height, iDisplayableClientHeight);
            ClientSize = new Size(iCurrentClientWidth, iCurrentClientHeight);

            // set the minimum size of the dialog to prevent windoze more than required squeezing
            this.MinimumSize = this.Size;
        }

        /// <summary>
        /// The list box is filled here, not in the constructor. Assigning SelectedIndex = 0 at the
        /// end raises SelectedIndexChanged, and that event is what runs the first SetupFillInfo and
        /// UpdateView.
        /// </summary>
        private void DaqListFillForm_Shown(object sender, EventArgs e)
        {
            // adapth to skin used - this font setting will be then overwritten by the fonts defined in the layout
            daqListFillDisplay.AdaptToSkin(CommonSkins.GetSkin(this.LookAndFeel));;

            // The list is cleared first so that SelectedIndex starts from no selection, which lets
            // the assignment below count as a change.
            this.ipeListBoxDaqLists.Items.Clear();
            foreach (IDaqList aktDaqList in DaqLists)
            {
                this.ipeListBoxDaqLists.Items.Add(aktDaqList.Name);
            }

            this.ipeListBoxDaqLists.SelectedIndex = 0;
        }

        private void ipeListBoxDaqLists_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SetupFillInfo must run before UpdateView, because UpdateView reads rejectedSignals,
            // which SetupFillInfo assigns.
            this.SetupFillInfo(DaqLists[this.ipeListBoxDaqLists.SelectedIndex]);
            this.UpdateView();
        }

        /// <summary>
        /// Sets the fill display's limits in one of two ways. CCP lists get fixed 8-byte DTOs. All
        /// other lists are treated as XCP, and their limits come from the parent protocol and the
        /// list itself. The method then loads the DTO fill lists into the display and writes the
        /// rejected signals into the memo. A null list throws.
        /// </summary>
        private void SetupFillInfo(IDaqList daqList)
        {
            if (daqList == null)
            {
                throw new Exception("DaqListFillForm can not be used without a DAQ list.");
            }

            ICcpDaqList ccpDaqList = daqList as ICcpDaqList;
            if (ccpDaqList != null)
            {
                // CCP DTOs here are 8 bytes with 7 data bytes each, and the first DTO holds 7 data
                // bytes as well.
                this.daqListFillDisplay.DtoSizeMax = 8;
                this.daqListFillDisplay.MaxDataBytesPerDto = 7;
                this.daqListFillDisplay.MaxDataBytesOfFirstDto = 7;
                switch (daqList.DaqType)
                {
                    case DaqType.TimeSync:
                    case DaqType.AngularSync:
                        // Seven entries per ODT times the list length; for example, a ListLength
                        // of 10 allows 70 entries.
                        this.daqListFillDisplay.MaxOdtEntries = 7 * ccpDaqList.ListLength;
                        break;

                    case (DaqType)254: //MEASUREMENT_STIMULATION:
                        this.daqListFillDisplay.MaxOdtEntries = (byte)(253);
                        break;
                }

                // One ODT per list slot, with byte granularity and no packed mode, so each sample
                // is one value.
                this.daqListFillDisplay.MaxOdt = ccpDaqList.ListLength;
                this.daqListFillDisplay.GranularityOdtEntrySizeDaq = 0x01;
                this.daqListFillDisplay.DaqPackedModeSupported = false;
                this.daqListFillDisplay.DaqPackedModeSampleCount = 1;
            }
            else
            {
                // Any list that is not CCP is cast to XCP here; a parent that is not IXcpProtocol
                // throws InvalidCastException.
                IXcpProtocol protocol = (IXcpProtocol)daqList.Parent;
                IXcpProtocolCanFd protocolCanFd = protocol.TransportLayer as IXcpProtocolCanFd;
                // On a CAN FD transport the maximum DTO size is the FD maximum DLC; otherwise it
                // is the protocol's MaxDto.
                this.daqListFillDisplay.DtoSizeMax = protocolCanFd != null ? protocolCanFd.FdMaxDlc : protocol.MaxDto;
                this.daqListFillDisplay.MaxDataBytesPerDto = DaqListFillLevelInfo.MaxDataBytesPerDto(protocol);
                this.daqListFillDisplay.MaxDataBytesOfFirstDto = DaqListFillLevelInfo.MaxDataBytesOfFirstDto(protocol);

                switch (daqList.DaqType)
                {
                    case DaqType.TimeSync:
                    case DaqType.AngularSync:
                        {
                            IXcpDaqList xcpDaqList = (IXcpDaqList)daqList;

                            this.daqListFillDisplay.DaqPackedModeSupported = xcpDaqList.DaqPackedModeSupported;
                            // The sample count is forced to 1 when packed mode is off, so later
                            // calculations can use it without checking the flag.
                            this.daqListFillDisplay.DaqPackedModeSampleCount =
                                this.daqListFillDisplay.DaqPackedModeSupported ?
                                xcpDaqList.DaqPackedModeSampleCount : (ushort)1;

                            // set maximum fill level to 255 for dynamic created or predefined DAQ lists by default
                            this.daqListFillDisplay.MaxOdtEntries =
                                ((xcpDaqList.IsDynamic && !DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable) ||
                                  (xcpDaqList.IsPredefined)) ?
                                255 : xcpDaqList.MaxOdtEntries;


                            // if max dto entries is not defined, we set it to dq pr stim maximum
                            if (this.daqListFillDisplay.MaxOdtEntries == 0)
                            {
                                // An undefined (0) limit becomes 255, multiplied by the sample
                                // count in packed mode; for example, 4 samples give 255 * 4 =
                                // 1020.
                                this.daqListFillDisplay.MaxOdtEntries = 0xff;
                                if (this.daqListFillDisplay.DaqPackedModeSupported)
                                {
                                    this.daqListFillDisplay.MaxOdtEntries *= this.daqListFillDisplay.DaqPackedModeSampleCount;
                                }
                            }
                        }
                        break;

                    case (DaqType)254: //MEASUREMENT_STIMULATION:
                        this.daqListFillDisplay.MaxOdtEntries = 253;
                        this.daqListFillDisplay.DaqPackedModeSupported = false;
                        this.daqListFillDisplay.DaqPackedModeSampleCount = 1;
                        break;
                }

                // For predefined lists, the ODT count is derived from the bytes the list actually
                // uses, starting from one ODT for the first DTO.
                if (((IXcpDaqList)daqList).IsPredefined)
                {
                    // calc how much memory is used
                    int usedBytes = DaqListFillLevelInfo.UsedBytes(daqList);

                    this.daqListFillDisplay.MaxOdt = 0x01;

                    //sub the first DTO size
                    int allBytesOfSubDTOs = usedBytes - this.daqListFillDisplay.MaxDataBytesOfFirstDto;

                    //if there are more bytes then the first DTO can handele.
                    if (allBytesOfSubDTOs > 0)
                    {
                        // Bytes beyond the first DTO are split into full DTOs, plus one more for
                        // any remainder. With a first DTO of 6 data bytes and 7 per DTO after it,
                        // 20 used bytes leave 14, giving 2 full DTOs and MaxOdt 3. 22 used bytes
                        // leave 16, giving 2 full DTOs plus 1, so MaxOdt is 4.
                        int sizeOf1SubDTO = this.daqListFillDisplay.MaxDataBytesPerDto;

                        int completeFilledNormDTOs = allBytesOfSubDTOs / sizeOf1SubDTO;
                        this.daqListFillDisplay.MaxOdt += (byte)completeFilledNormDTOs;

                        if ((allBytesOfSubDTOs % sizeOf1SubDTO) != 0)
                        {
                            this.daqListFillDisplay.MaxOdt += 1;
                        }
                    }
                    else
                    {
                        // When everything fits in the first DTO, the DTO is shrunk to its header
                        // plus the used bytes. For example, MaxDto 8, a first-DTO capacity of 6
                        // and 4 used bytes give 8 - 6 + 4 = 6.
                        this.daqListFillDisplay.DtoSizeMax = (protocolCanFd != null ? protocolCanFd.FdMaxDlc : protocol.MaxDto)
                                                                - this.daqListFillDisplay.MaxDataBytesOfFirstDto + usedBytes;

                        this.daqListFillDisplay.MaxDataBytesOfFirstDto = usedBytes;
                    }

                    // to display the signals in the preview table, calc the count of signals.
                    int countSamples = daqList.GetActiveSignalList().Count;

                    // claculate the DTO count
                    byte dtoCount = (byte)((countSamples / this.daqListFillDisplay.MaxOdtEntries) +
                                    (((countSamples % this.daqListFillDisplay.MaxOdtEntries) == 0) ? 0 : 1));

                    // set DTO Max, test if calculated dtoCount greater then Times sampled dtocount, (we have to display the memory limits)
                    if (dtoCount > this.daqListFillDisplay.MaxOdt)
                    {
                        // dtoCount is the signal count divided by the entries per ODT, rounded up;
                        // for example, 300 signals at 255 entries give 2. Raising MaxOdt to that
                        // value lets every active signal get a row in the preview.
                        this.daqListFillDisplay.MaxOdt = dtoCount;
                    }
                }
                else
                {
                    // A non-predefined list uses its own MaxOdt, except for a dynamic list whose
                    // ODT count is not editable, which gets 252.
                    this.daqListFillDisplay.MaxOdt = !((IXcpDaqList)daqList).IsDynamic || DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable ?
                            ((IXcpDaqList)daqList).MaxOdt : (byte)252;
                }

                // if MaxODTs is not defined, we set it to maximum
                if (this.daqListFillDisplay.MaxOdt == 0)
                {
                    // This runs for both predefined and non-predefined XCP lists, so MaxOdt is
                    // never 0 after this point.
                    this.daqListFillDisplay.MaxOdt = 252;
                }

                // The protocol granularity is clamped to at least 1.
                this.daqListFillDisplay.GranularityOdtEntrySizeDaq = Math.Max(protocol.GranularityOdtEntrySizeDaq, (byte)1);
            }

            // and get the filling level
            IList<IDtoSignalFillList> dtoSignalFillLists = DaqListFillLevelInfo.GetDtoList(daqList, out this.rejectedSignals);

            // The display is cleared first, so switching lists in the list box replaces the
            // previous list's signals instead of adding to them.
            this.daqListFillDisplay.ClearSignalList();

            // All DTO fill lists are flattened into the display in the order GetDtoList returns
            // them.
            foreach (IDtoSignalFillList aktDtoSignalFillList in dtoSignalFillLists)
            {
                foreach (var aktDtoSignalListEntry in aktDtoSignalFillList)
                {
                    this.daqListFillDisplay.AddDtoSignal(aktDtoSignalListEntry);
                }
            }

            // Two or more rejected signals are sorted and joined one per line. Exactly one is
            // written alone. With none, the memo is not touched here.
            if (rejectedSignals.Count > 1)
            {
                // convert rejected signal list into an ordered list for an human readable output
                List<ISignal> signalList = rejectedSignals.ToList();
                signalList.Sort(SignalNameComparison);

                StringBuilder rejectedSignalNames = new StringBuilder();

                // iterate through signal list and append signal names
                var signalListLength = signalList.Count - 1;
                // signalListLength is the index of the last element, so this loop covers every
                // signal but the last.
                for (int i = 0; i < signalListLength; i++)
                {
                    var fullSignal = GetFullSignalName(signalList[i]);
                    rejectedSignalNames.AppendLine(DisplaySignalSizes
                                                    ? fullSignal + "\t" + String.Format(Resources.REJECTED_SIGNAL_SIZE_FORMAT, ((signalList[i].BitCount + 7) / 8))
                                                    : fullSignal);
                }

                // append the last to avoid a new line at the end
                var fullLastSignal = GetFullSignalName(signalList[signalListLength]);
                rejectedSignalNames.Append(DisplaySignalSizes
                                            ? fullLastSignal + "\t" + String.Format(Resources.REJECTED_SIGNAL_SIZE_FORMAT, ((signalList[signalListLength].BitCount + 7) / 8))
                                            : fullLastSignal);

                // display in memo
                this.ipeMemoEditRejectedSignalNames.Text = rejectedSignalNames.ToString();
            }
            else if (rejectedSignals.Count > 0)
            {
                // A single rejected signal needs no sorting or line breaks.
                String fullSignal = GetFullSignalName(rejectedSignals[0]);
                this.ipeMemoEditRejectedSignalNames.Text = DisplaySignalSizes
                                                            ? fullSignal + "\t" + String.Format(Resources.REJECTED_SIGNAL_SIZE_FORMAT, ((rejectedSignals[0].BitCount + 7) / 8))
                                                            : fullSignal;
            }
        }


        /// <summary>
        /// Orders by Name using string.CompareTo, which compares by culture. Equal names are
        /// ordered by ArrayIndex, but only when both are IArraySignal with a non-negative index.
        /// For example, two elements of the same array with indices 2 and 10 are ordered 2 before
        /// 10 by number.
        /// </summary>
        private static int SignalNameComparison(ISignal o1, ISignal o2)
        {
            int cmpResult = o1.Name.CompareTo(o2.Name);
            return ((cmpResult == 0) && (o1 is IArraySignal) && (o2 is IArraySignal) &&
                    (((IArraySignal)o1).ArrayIndex >= 0) && (((IArraySignal)o2).ArrayIndex >= 0)) ?
                    ((IArraySignal)o1).ArrayIndex.CompareTo(((IArraySignal)o2).ArrayIndex) : cmpResult;
        }


        /// <summary>
        /// Delegates to SignalSpec, so the memo and the CSV file use the same name format.
        /// </summary>
        private static String GetFullSignalName(ISignal o1)
        {
            return SignalSpec.GetFullSignalName(o1);
        }



        /// <summary>
        /// Moves controls between containers so that the rejected-signal memo and the export button
        /// appear only when there are rejected signals. The list box appears only for two or more
        /// lists. The visibility of the export layout item serves as a record of the current
        /// arrangement, so a repeated call with the same state returns without moving anything.
        /// </summary>
        private void UpdateView()
        {
            Boolean bIsRejectedSignalsListAvailable = (rejectedSignals.Count > 0);

            this.daqListFillDisplay.UpdateDisplay(bIsRejectedSignalsListAvailable);

            if (DaqLists.Count < 2)
            {
                // With a single list this branch runs only once, because it hides the
                // multiple-list container it checks.
                if (ipeSplitContainerMultipleDaqLists.Visible)
                {
                    // hide contol
                    ipeSplitContainerMultipleDaqLists.Visible = false;

                    // move SingleFillLevel back to main panel
                    ipeSplitContainerSingleFillLevel.Panel2.Controls.Remove(ipeSplitContainerSingleFillLevel);
                    // Adding the container to ipePanelFillLevels also takes it out of whatever
                    // parent held it before, because a WinForms control has only one parent.
                    ipePanelFillLevels.Controls.Add(ipeSplitContainerSingleFillLevel);

                    // With no rejected signals, the fill display is placed directly in the panel,
                    // and both the memo area and the export button are hidden.
                    if (!bIsRejectedSignalsListAvailable)
                    {
                        layoutControlItemExportRejectedSignalNames.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                        // hide SingleFillLevel drom display
                        ipeSplitContainerSingleFillLevel.Visible = false;
                        ipeSplitContainerSingleFillLevel.Panel1.Controls.Remove(daqListFillDisplay);

                        // and display the fill level directly
                        ipePanelFillLevels.Controls.Add(daqListFillDisplay);
                    }
                }
            }
            else
            {
                if (!bIsRejectedSignalsListAvailable)
                {
                    // Export button already hidden means the display is already shown alone in
                    // Panel2.
                    if (layoutControlItemExportRejectedSignalNames.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
                    {
                        // nothing to do
                        return;
                    }

                    layoutControlItemExportRejectedSignalNames.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                    // hide SingleFillLevel drom display
                    ipeSplitContainerSingleFillLevel.Visible = false;
                    ipeSplitContainerSingleFillLevel.Panel1.Controls.Remove(daqListFillDisplay);

                    // and display the fill level directly
                    this.ipeSplitContainerMultipleDaqLists.Panel2.Controls.Add(daqListFillDisplay);
                }
                else
                {
                    // we have to enable the stuff
                    if (layoutControlItemExportRejectedSignalNames.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                    {
                        // nothing to do
                        return;
                    }

                    // The display moves back into the upper half of the single fill level
                    // container, so the rejected-names memo below it becomes visible.
                    layoutControlItemExportRejectedSignalNames.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

                    // show SingleFillLevel drom display
                    ipeSplitContainerSingleFillLevel.Visible = true;
                    ipeSplitContainerMultipleDaqLists.Panel2.Controls.Remove(daqListFillDisplay);

                    // and display the fill level SingleFillLevel
                    ipeSplitContainerSingleFillLevel.Panel1.Controls.Add(daqListFillDisplay);
                }
            }
        }

        /// <summary>
        /// An empty path means the dialog was cancelled, and nothing is changed.
        /// </summary>
        private void ipeButtonExportRejectedSignalNames_Click(object sender, EventArgs e)
        {
            String fileExtension;
            String filePath = AskForExportFile(out fileExtension);
            if (!String.IsNullOrEmpty(filePath))
            {
                FileInfo info = new FileInfo(filePath);
                // A trailing separator is added only if the directory name does not already end
                // with one, so the stored path always ends with exactly one.
                this.ExportPath = info.DirectoryName.EndsWith(Path.DirectorySeparatorChar.ToString()) ? info.DirectoryName : info.DirectoryName + Path.DirectorySeparatorChar;
                if (fileExtension.Equals(CsvFileExtension))
                {
                    this.ExportCsv(filePath);
                }
            }
        }

        /// <summary>
        /// Overwrites the file in UTF-8, which StreamWriter writes with a byte order mark. Each
        /// sorted full signal name goes on its own line, and the file is left empty when nothing
        /// was rejected. Access and I/O errors are shown in a message box and not rethrown, and the
        /// writer is closed in all cases.
        /// </summary>
        private void ExportCsv(string fileName)
        {
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(fileName, false, Encoding.UTF8);

                if (this.rejectedSignals.Count > 0)
                {
                    // sort the signal list
                    List<ISignal> signalList = this.rejectedSignals.ToList();
                    // The same order as the memo, so the file and the on-screen list match.
                    signalList.Sort(SignalNameComparison);

                    // export line by line to csv file
                    foreach (ISignal aktSignal in signalList)
                    {
                        String fullSignalName = GetFullSignalName(aktSignal);
                        sw.WriteLine(fullSignalName);
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                string strMsg = string.Format(Resources.ERROR_FILE_ACCESS_VIOLATION, fileName, ex.Message);
                IPEMessageBox.Show(strMsg, " ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException) // locked file is not an exception in .net 1.1 and the error dialog will be misleading!
            {
                // IOException also covers a file held open by another process, reported here with
                // the file-locked message.
                string strMsg = string.Format(Resources.ERROR_FILE_LOCKED, fileName);
                IPEMessageBox.Show(strMsg, " ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }

        /// <summary>
        /// Chooses between the standard SaveFileDialog and the RALVAZA save dialog using
        /// RALVAZADefaultFileOpenDialog.UseStandardDialog. Either way, it returns the chosen path,
        /// or an empty string on cancel.
        /// </summary>
        private String AskForExportFile(out string fileExtension)
        {
            String filter = Resources.REJECTED_SIGNALS_CSV_FILE_FILTER_NAME + CsvFileFilter;
            String csvName = String.Empty;

            // Assigned before any return, as C# requires for an out parameter; callers get the CSV
            // extension even on cancel.
            fileExtension = CsvFileExtension;

            if (RALVAZADefaultFileOpenDialog.UseStandardDialog)
            {
                SaveFileDialog theDialog = new SaveFileDialog();
                theDialog.InitialDirectory = this.ExportPath;
                theDialog.Filter = filter;
                theDialog.FilterIndex = 0;
                theDialog.CheckFileExists = false;
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes.
                theDialog.RestoreDirectory = true;
                if (csvName != String.Empty)
                {
                    theDialog.FileName = csvName;
                }
                theDialog.Title = String.Empty;

                if (theDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return String.Empty;
                }
                else
                {
                    fileExtension = CsvFileExtension;
                    // A save dialog allows only one file, so the first entry is the chosen path.
                    return theDialog.FileNames[0];
                }
            }
            else
            {
                RALVAZAFileSaveDialog theDialog = new RALVAZAFileSaveDialog
                {
                    ApplicationName = String.Empty,
                    InitialDirectory = this.ExportPath,
                    Filter = filter,
                    FilterIndex = 0,
                    CheckFileExists = false,
                    ShowHiddenAndSystemFiles = false
                };

                if (csvName != String.Empty)
                {
                    theDialog.InitialFileName = csvName;
                }

                // Skinned like this form, so the custom dialog matches the form's look and feel.
                theDialog.AdaptToSkin(CommonSkins.GetSkin(this.LookAndFeel));

                if (theDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return String.Empty;
                }
                else
                {
                    fileExtension = CsvFileExtension;
                    return theDialog.FileNames[0];
                }
            }
        }
        #endregion protected methods

        #region designer

        private DaqListFillDisplay daqListFillDisplay;
        private IPEButton ipeButtonExportRejectedSignalNames;
        private IPESplitContainer ipeSplitContainerSingleFillLevel;
        private IPELabel ipeLabelRejectedSignals;
        private IPEMemoEdit ipeMemoEditRejectedSignalNames;
        private IPESplitContainer ipeSplitContainerMultipleDaqLists;
        private IPEListBox ipeListBoxDaqLists;
        private IPEButton ipeButtonOK;
        private IPEPanel ipePanelFillLevels;
        private IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemExportRejectedSignalNames;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private IPELayout ipeLayout2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        /// <summary>
        /// Holds designer components that Dispose releases together with the form.
        /// </summary>
        private IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the nested layout that UpdateView rearranges. ipeLayout1 holds the fill level
        /// panel, the OK button and the export button. The panel holds the multiple-list split
        /// container, with the list box in Panel1 and the single fill level split container in
        /// Panel2. That container holds the fill display in Panel1 and ipeLayout2, with the
        /// rejected-signals label and memo, in Panel2. The Shown and SelectedIndexChanged handlers
        /// are also attached here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DaqListFillForm));
            this.ipeSplitContainerSingleFillLevel = new IPESplitContainer();
            this.daqListFillDisplay = new DaqListFillDisplay();
            this.ipeMemoEditRejectedSignalNames = new IPEMemoEdit();
            this.ipeLabelRejectedSignals = new IPELabel();
            this.ipeSplitContainerMultipleDaqLists = new IPESplitContainer();
            this.ipeListBoxDaqLists = new IPEListBox();
            this.ipeButtonExportRejectedSignalNames = new IPEButton();
            this.ipeLayout1 = new IPELayout();
            this.ipePanelFillLevels = new IPEPanel();
            this.ipeButtonOK = new IPEButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemExportRejectedSignalNames = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.ipeLayout2 = new IPELayout();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(this.ipeSplitContainerSingleFillLevel)).BeginInit();
            this.ipeSplitContainerSingleFillLevel.SuspendLayout();
            ((ISupportInitialize)(this.ipeMemoEditRejectedSignalNames.Properties)).BeginInit();
            ((ISupportInitialize)(this.ipeSplitContainerMultipleDaqLists)).BeginInit();
            this.ipeSplitContainerMultipleDaqLists.SuspendLayout();
            ((ISupportInitialize)(this.ipeListBoxDaqLists)).BeginInit();
            ((ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((ISupportInitialize)(this.ipePanelFillLevels)).BeginInit();
            this.ipePanelFillLevels.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItemExportRejectedSignalNames)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(this.ipeLayout2)).BeginInit();
            this.ipeLayout2.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            this.SuspendLayout();
            //
            // ipeSplitContainerSingleFillLevel
            //
            this.ipeSplitContainerSingleFillLevel.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            resources.ApplyResources(this.ipeSplitContainerSingleFillLevel, "ipeSplitContainerSingleFillLevel");
            this.ipeSplitContainerSingleFillLevel.Horizontal = false;
            this.ipeSplitContainerSingleFillLevel.Name = "ipeSplitContainerSingleFillLevel";
            this.ipeSplitContainerSingleFillLevel.Panel1.Controls.Add(this.daqListFillDisplay);
            resources.ApplyResources(this.ipeSplitContainerSingleFillLevel.Panel1, "ipeSplitContainerSingleFillLevel.Panel1");
            this.ipeSplitContainerSingleFillLevel.Panel2.Controls.Add(this.ipeLayout2);
            resources.ApplyResources(this.ipeSplitContainerSingleFillLevel.Panel2, "ipeSplitContainerSingleFillLevel.Panel2");
            this.ipeSplitContainerSingleFillLevel.SplitterPosition = 155;
            //
            // daqListFillDisplay
            //
            resources.ApplyResources(this.daqListFillDisplay, "daqListFillDisplay");
            this.daqListFillDisplay.DtoSizeMax = 0;
            this.daqListFillDisplay.MaxDataBytesOfFirstDto = 0;
            this.daqListFillDisplay.MaxDataBytesPerDto = 0;
            this.daqListFillDisplay.MaxOdt = 0;
            this.daqListFillDisplay.GranularityOdtEntrySizeDaq = 1;
            this.daqListFillDisplay.MaxOdtEntries = 0;
            this.daqListFillDisplay.Name = "daqListFillDisplay";
            //
            // ipeMemoEditRejectedSignalNames
            //
            resources.ApplyResources(this.ipeMemoEditRejectedSignalNames, "ipeMemoEditRejectedSignalNames");
            this.ipeMemoEditRejectedSignalNames.Name = "ipeMemoEditRejectedSignalNames";
            this.ipeMemoEditRejectedSignalNames.Properties.ReadOnly = true;
            this.ipeMemoEditRejectedSignalNames.StyleController = this.ipeLayout2;
            //
            // ipeLabelRejectedSignals
            //
            this.ipeLabelRejectedSignals.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.ipeLabelRejectedSignals, "ipeLabelRejectedSignals");
            this.ipeLabelRejectedSignals.Name = "ipeLabelRejectedSignals";
            this.ipeLabelRejectedSignals.StyleController = this.ipeLayout2;
            //
            // ipeSplitContainerMultipleDaqLists
            //
            this.ipeSplitContainerMultipleDaqLists.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            resources.ApplyResources(this.ipeSplitContainerMultipleDaqLists, "ipeSplitContainerMultipleDaqLists");
            this.ipeSplitContainerMultipleDaqLists.Name = "ipeSplitContainerMultipleDaqLists";
            this.ipeSplitContainerMultipleDaqLists.Panel1.Controls.Add(this.ipeListBoxDaqLists);
            resources.ApplyResources(this.ipeSplitContainerMultipleDaqLists.Panel1, "ipeSplitContainerMultipleDaqLists.Panel1");
            this.ipeSplitContainerMultipleDaqLists.Panel2.Controls.Add(this.ipeSplitContainerSingleFillLevel);
            resources.ApplyResources(this.ipeSplitContainerMultipleDaqLists.Panel2, "ipeSplitContainerMultipleDaqLists.Panel2");
            this.ipeSplitContainerMultipleDaqLists.SplitterPosition = 137;
            //
            // ipeListBoxDaqLists
            //
            this.ipeListBoxDaqLists.BorderStyle = BorderStyles.Default;
            resources.ApplyResources(this.ipeListBoxDaqLists, "ipeListBoxDaqLists");
            this.ipeListBoxDaqLists.Name = "ipeListBoxDaqLists";
            this.ipeListBoxDaqLists.SelectedIndexChanged += new EventHandler(this.ipeListBoxDaqLists_SelectedIndexChanged);
            //
            // ipeButtonExportRejectedSignalNames
            //
            resources.ApplyResources(this.ipeButtonExportRejectedSignalNames, "ipeButtonExportRejectedSignalNames");
            this.ipeButtonExportRejectedSignalNames.Name = "ipeButtonExportRejectedSignalNames";
            this.ipeButtonExportRejectedSignalNames.StyleController = this.ipeLayout1;
            this.ipeButtonExportRejectedSignalNames.Click += new EventHandler(this.ipeButtonExportRejectedSignalNames_Click);
            //
            // ipeLayout1
            //
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipePanelFillLevels);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeButtonExportRejectedSignalNames);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ((Color)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ((Font)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.Root = this.layoutControlGroup1;
            //
            // ipePanelFillLevels
            //
            resources.ApplyResources(this.ipePanelFillLevels, "ipePanelFillLevels");
            this.ipePanelFillLevels.Controls.Add(this.ipeSplitContainerMultipleDaqLists);
            this.ipePanelFillLevels.Name = "ipePanelFillLevels";
            //
            // ipeButtonOK
            //
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.DialogResult = DialogResult.OK;
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout1;
            //
            // layoutControlGroup1
            //
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemExportRejectedSignalNames,
            this.layoutControlItem3,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new Size(478, 306);
            this.layoutControlGroup1.TextVisible = false;
            //
            // layoutControlItem1
            //
            this.layoutControlItem1.Control = this.ipePanelFillLevels;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(458, 254);
            this.layoutControlItem1.TextSize = new Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            //
            // layoutControlItemExportRejectedSignalNames
            //
            this.layoutControlItemExportRejectedSignalNames.Control = this.ipeButtonExportRejectedSignalNames;
            this.layoutControlItemExportRejectedSignalNames.Location = new Point(0, 254);
            this.layoutControlItemExportRejectedSignalNames.Name = "layoutControlItemExportRejectedSignalNames";
            this.layoutControlItemExportRejectedSignalNames.Size = new Size(236, 32);
            this.layoutControlItemExportRejectedSignalNames.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItemExportRejectedSignalNames.TextSize = new Size(0, 0);
            this.layoutControlItemExportRejectedSignalNames.TextVisible = false;
            //
            // layoutControlItem3
            //
            this.layoutControlItem3.Control = this.ipeButtonOK;
            this.layoutControlItem3.Location = new Point(376, 254);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new Size(82, 32);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem3.TextSize = new Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            //
            // emptySpaceItem1
            //
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(236, 254);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(140, 32);
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            //
            // ipeLayout2
            //
            this.ipeLayout2.AllowCustomization = false;
            this.ipeLayout2.Controls.Add(this.ipeLabelRejectedSignals);
            this.ipeLayout2.Controls.Add(this.ipeMemoEditRejectedSignalNames);
            resources.ApplyResources(this.ipeLayout2, "ipeLayout2");
            this.ipeLayout2.Name = "ipeLayout2";
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.BackColor = ((Color)(resources.GetObject("ipeLayout2.OptionsPrint.AppearanceGroupCaption.BackColor")));
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.Font = ((Font)(resources.GetObject("ipeLayout2.OptionsPrint.AppearanceGroupCaption.Font")));
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeLayout2.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout2.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            this.ipeLayout2.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ipeLayout2.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout2.Root = this.layoutControlGroup2;
            //
            // layoutControlGroup2
            //
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem4});
            this.layoutControlGroup2.Location = new Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new Size(314, 97);
            this.layoutControlGroup2.TextVisible = false;
            //
            // layoutControlItem2
            //
            this.layoutControlItem2.Control = this.ipeLabelRejectedSignals;
            this.layoutControlItem2.Location = new Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new Size(314, 24);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            //
            // layoutControlItem4
            //
            this.layoutControlItem4.Control = this.ipeMemoEditRejectedSignalNames;
            this.layoutControlItem4.Location = new Point(0, 24);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new Size(314, 73);
            this.layoutControlItem4.TextSize = new Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            //
            // DaqListFillForm
            //
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DaqListFillForm";
            this.ShowInTaskbar = false;
            this.Shown += new EventHandler(this.DaqListFillForm_Shown);
            ((ISupportInitialize)(this.ipeSplitContainerSingleFillLevel)).EndInit();
            this.ipeSplitContainerSingleFillLevel.ResumeLayout(false);
            ((ISupportInitialize)(this.ipeMemoEditRejectedSignalNames.Properties)).EndInit();
            ((ISupportInitialize)(this.ipeSplitContainerMultipleDaqLists)).EndInit();
            this.ipeSplitContainerMultipleDaqLists.ResumeLayout(false);
            ((ISupportInitialize)(this.ipeListBoxDaqLists)).EndInit();
            ((ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((ISupportInitialize)(this.ipePanelFillLevels)).EndInit();
            this.ipePanelFillLevels.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItemExportRejectedSignalNames)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(this.ipeLayout2)).EndInit();
            this.ipeLayout2.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion designer

    }
}
