/*
 * Handles the import dialog's signal grid edits, its OK-button validation, the select-all toggle
 * and the per-cell coloring of DAQ list and sample rate cells. The grid's data source list of
 * IImportDialogSignal items is shared state, together with daqLists, dummyProto and the handler's
 * option flags. Pressing OK runs three checks in a fixed order: duplicate signal names, DAQ list
 * assignment, then UDS sampling limits. Any failing check leaves DialogResult at None, which keeps
 * the modal form open. Edits to the selection, split array or DAQ list cells recount selected
 * signals, and in DAQ-list mode they also refresh fill levels and bus load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using CALVETIX.Import.Dialog.Properties;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        private void ipeGridViewSignals_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Negative row handles belong to non-data rows such as the auto-filter or new-item
            // row, which have no signal behind them.
            if (e.RowHandle < 0)
            {
                return;
            }

            // The cast assumes the selected column holds a bool. Ticking a row, but not unticking
            // it, activates axis inputs for every currently selected grid row, not only the edited
            // one.
            if (e.Column == ipeGridColumnSelected && (bool) e.Value)
            {
                SelectReferencedSignals();
            }

            // && binds tighter than ||, so a DaqListName edit recounts only when ConfigViaDaqLists
            // is set, while edits to the selected and split array columns always recount.
            if (e.Column == ipeGridColumnSelected || e.Column == ipeGridColumnSplitArray ||
                e.Column == ipeGridColumnDaqListName && ConfigViaDaqLists)
            {
                SetSelectedSignalCount();
            }
            else if (e.Column == ipeGridColumnSampleRate
                     || e.Column.Name.Equals("ipeGridColumnSignalCyclic")
                     || e.Column.Name.Equals("ipeGridColumnOnRequestOnly"))
            {
                // The protocol comes from the first entry of Project.SignalList, so this assumes
                // the list is non-empty and that all signals share one protocol.
                var protocolType = Project.SignalList[0].ProtocolType;
                // The switch has no default, so for protocols other than CCP and XCP a rate or
                // cyclic edit does nothing more here.
                switch (protocolType)
                {
                    case ProtocolTypes.CCP:
                    case ProtocolTypes.XCPonCAN:
                    case ProtocolTypes.XCPonUDP:
                    case ProtocolTypes.XCPonTCP:
                        // The empty Begin/EndDataUpdate pair makes the grid reload its rows so the
                        // changed values are redrawn. The selection handler is then called by hand
                        // to rerun its logic for the current selection.
                        ipeGridViewSignals.BeginDataUpdate();
                        ipeGridViewSignals.EndDataUpdate();
                        ipeGridView1_SelectionChanged(sender, new DevExpress.Data.SelectionChangedEventArgs());
                        break;
                }
            }
        }

        /// <summary>
        /// For each selected grid row backed by an XCP signal, marks the input quantities of its
        /// characteristic axes as active. A BLOCK activates only its X-axis input, and a MAP
        /// activates both its X and Y inputs. The try/finally makes sure the grid's update lock is
        /// released even when an exception is thrown.
        /// </summary>
        private void SelectReferencedSignals()
        {
            var selectedRows = ipeGridViewSignals.GetSelectedRows();
            ipeGridViewSignals.BeginDataUpdate();
            try
            {
                for (var index = 0; index < selectedRows.Length; index++)
                {
                    // Selected rows are view handles. GetDataSourceRowIndex maps each one to an
                    // index in the data source list and returns a negative value for rows without
                    // data, which are skipped.
                    var row = ipeGridViewSignals.GetDataSourceRowIndex(selectedRows[index]);
                    if (row < 0)
                        continue;
                    // Items that are not IXcpSignal are passed over. The direct cast throws if an
                    // item is not an IImportDialogSignal.
                    if ((IImportDialogSignal) ((IList) ipeGridSignals.DataSource)[row] is IXcpSignal sig)
                        switch (sig.DataType)
                        {
                            case DataType.BLOCK:
                                // The null-conditional chain skips signals that have no
                                // description, no X axis or no input quantity.
                                if (sig.CharacteristicDescription?.AxisDescriptionX?.InputQuantity == null)
                                    continue;
                                sig.CharacteristicDescription.AxisDescriptionX.InputQuantity.Active = true;
                                continue;
                            case DataType.MAP:
                                // Each axis of a MAP is checked on its own, so a map that has only
                                // a Y input still gets that input activated.
                                if (sig.CharacteristicDescription?.AxisDescriptionX?.InputQuantity != null)
                                    sig.CharacteristicDescription.AxisDescriptionX.InputQuantity.Active = true;
                                if (sig.CharacteristicDescription?.AxisDescriptionY?.InputQuantity != null)
                                    sig.CharacteristicDescription.AxisDescriptionY.InputQuantity.Active = true;
                                continue;
                            default:
                                continue;
                        }
                }
            }
            finally
            {
                ipeGridViewSignals.EndDataUpdate();
            }
        }

        /// <summary>
        /// Updates the selected-count text. In DAQ-list mode it then recomputes fill levels before
        /// bus load.
        /// </summary>
        private void SetSelectedSignalCount()
        {
            SetSelectedCountText(CountSelectedSignals());
            if (ConfigViaDaqLists)
            {
                UpdateDaqListFillLevels(false);
                UpdateBusLoad(false);
            }
        }

        /// <summary>
        /// Setting DialogResult to None keeps the modal form open when a check fails; a
        /// DialogResult of OK closes it.
        /// </summary>
        private void ipeButtonOK_Click(object sender, EventArgs e)
        {
            if (handler.CheckForDuplicateSignalNames)
            {
                // This list is replaced by the out argument on the next line.
                var nonDuplicateSignals = new List<IImportDialogSignal>();
                var duplicateSignals = CollectDuplicatSignals(out nonDuplicateSignals);
                if (duplicateSignals.Count > 0)
                {
                    // Only these two strategies are offered to the duplicate names dialog.
                    var resolutionStrategies = new List<DuplicateSignalNamesDialog.ResolutionStrategy>
                    {
                        DuplicateSignalNamesDialog.ResolutionStrategy.NoSignalNameChange,
                        DuplicateSignalNamesDialog.ResolutionStrategy.ManuallyRenameSignals
                    };
                    using (var dlg = new DuplicateSignalNamesDialog(Project.Connector, duplicateSignals,
                        nonDuplicateSignals, resolutionStrategies))
                    {
                        dlg.Icon = Icon;
                        dlg.AdaptToSkin(CommonSkins.GetSkin(LookAndFeel));
                        // Any result other than OK from the duplicate dialog aborts the OK click.
                        // OK moves on to the DAQ list check.
                        if (dlg.ShowDialog(this) != DialogResult.OK)
                        {
                            DialogResult = DialogResult.None;
                            return;
                        }
                    }
                }
            }

            // DaqList assigned to invalid and check, that DaqLists not assigned
            if (ipeGridColumnDaqListName.Visible && handler.SelectedProtocol != ProtocolTypes.SomeIp &&
                !CheckDaqListAssignmentValid())
            {
                DialogResult = DialogResult.None;
                return;
            }

            // This check sets DialogResult to None itself before it returns false, so returning
            // here is enough.
            if (!CheckIfAllSignalsCanBeUsedByUdsAcquisition())
            {
                return;
            }

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns the active import signals that are not already in the project. An import signal
        /// counts as present when its SignalKey equals a key of handler.OldSignalDictionary and one
        /// project signal under that key sits under an ECU with the same A2L file. For J1939, CAN
        /// and FlexRay, that project signal's message or frame name must also equal the import
        /// signal's Message. Any other protocol matches on key and A2L file alone.
        /// </summary>
        private List<IImportDialogSignal> SignalsToCreate()
        {
            var signalsToCreate = new List<IImportDialogSignal>();
            var oldSignals = handler.OldSignalDictionary;
            foreach (var importSignal in Project.SignalList)
            {
                if (importSignal.Active)
                {
                    var bAddSignal = true;
                    // The keys are scanned linearly with Equals. The break after the inner loop
                    // ends the scan at the first matching key.
                    foreach (var key in oldSignals.Keys)
                    {
                        if (importSignal.SignalKey.Equals(key))
                        {
                            // If the import signal's protocol has no ECU parent, the break leaves
                            // the key loop with bAddSignal still true, so the signal is created.
                            if (!(importSignal.Protocol.Parent is IEcu ecu))
                            {
                                break;
                            }
                            foreach (var projectSignal in oldSignals[key])
                            {
                                if (!(projectSignal.GetAncestorWithType(typeof(IProtocol)) is IProtocol protocol))
                                {
                                    continue;
                                }
                                // Project signals whose ECU is missing or uses a different A2L
                                // file are ignored.
                                if (!(protocol.GetAncestorWithType(typeof(IEcu)) is IEcu ecuFromHub) || !ecu.A2LFile.Equals(ecuFromHub.A2LFile))
                                {
                                    continue;
                                }
                                switch (protocol)
                                {
                                    // A break inside the switch only leaves the switch, so the
                                    // loop goes on to the next project signal. Once bAddSignal is
                                    // false it stays false.
                                    case IJ1939Protocol p:
                                        if (!(projectSignal.Parent is IJ1939Message msg)
                                            || !msg.Name.Equals(importSignal.Message))
                                        {
                                            break;
                                        }
                                        //Signal on project = signal in import
                                        bAddSignal = false;
                                        break;
                                    case ICanMsgBasedProtocol _:
                                        ICanMessage can;
                                        // A CAN signal may sit under a PDU inside a message or
                                        // directly under the message. Both layouts are resolved to
                                        // the ICanMessage.
                                        if (projectSignal.Parent is IPdu pdu)
                                        {
                                            can = pdu.Parent as ICanMessage;
                                        }
                                        else
                                        {
                                            can = projectSignal.Parent as ICanMessage;
                                        }
                                        if (can == null || !can.Name.Equals(importSignal.Message))
                                        {
                                            break;
                                        }
                                        //Signal on project = signal in import
                                        bAddSignal = false;
                                        break;
                                    case IFlexRayProtocol _:
                                        if (!(projectSignal.Parent is IFlexRayFrame frame)
                                            || !frame.Name.Equals(importSignal.Message))
                                        {
                                            break;
                                        }
                                        //Signal on project == signal in import
                                        bAddSignal = false;
                                        break;
                                    default:
                                        bAddSignal = false;
                                        break;
                                }
                            }
                            // Only the first matching key is examined. Further matches are not
                            // needed.
                            break;
                        }
                    }
                    if (bAddSignal)
                    {
                        signalsToCreate.Add(importSignal);
                    }
                }
            }
            return signalsToCreate;
        }

        /// <summary>
        /// Splits the result of SignalsToCreate into duplicates, which are returned, and the rest,
        /// which goes to the out list. A name is a duplicate if it is in the list returned by the
        /// connector's CheckForExistingSignalNames, or if it occurs more than once among the
        /// signals to create. Example: for signals A, B, B where the connector returns A, all three
        /// are duplicates and nonDuplicateSignals is empty.
        /// </summary>
        private IList<IImportDialogSignal> CollectDuplicatSignals(out List<IImportDialogSignal> nonDuplicateSignals)
        {
            nonDuplicateSignals = new List<IImportDialogSignal>();
            var signalsToCreate = SignalsToCreate();
            // With nothing to create, both lists come back empty.
            if (signalsToCreate.Count < 1)
            {
                return new List<IImportDialogSignal>();
            }
            IList<string> signalNamesToImport = new List<string>();
            IList<string> duplicateNamesToImport = new List<string>();

            foreach (var signalToCreate in signalsToCreate)
            {
                // The first occurrence of each name goes into signalNamesToImport. Later
                // occurrences record the name once in duplicateNamesToImport, so both lists hold
                // distinct names.
                if (!signalNamesToImport.Contains(signalToCreate.Name))
                {
                    signalNamesToImport.Add(signalToCreate.Name);
                }
                else
                {
                    if (!duplicateNamesToImport.Contains(signalToCreate.Name))
                    {
                        duplicateNamesToImport.Add(signalToCreate.Name);
                    }
                }
            }

            // Names repeated within the import are added to the returned list in place, which
            // needs the connector to return a writable list.
            IList<string> duplicateSignalNames = Project.Connector.CheckForExistingSignalNames(signalNamesToImport);
            foreach (var duplicateName in duplicateNamesToImport)
            {
                if (!duplicateSignalNames.Contains(duplicateName))
                { 
                    duplicateSignalNames.Add(duplicateName);
                }
            }

            var duplicateSignals = new List<IImportDialogSignal>();
            // Every occurrence of a duplicate name is counted as a duplicate, including its first
            // occurrence.
            foreach (var importSignal in signalsToCreate)
            {
                if (duplicateSignalNames.Contains(importSignal.Name))
                {
                    duplicateSignals.Add(importSignal);
                }
                else
                {
                    nonDuplicateSignals.Add(importSignal);
                }
            }
            return duplicateSignals;
        }

        /// <summary>
        /// Runs two independent groups of checks. With ProhibitDaqListOverfill set, it checks XCP
        /// memory and CPU percentages, then the validity of each DAQ list, then bus load. With
        /// AddNotAssignedDaqList set, it checks that active signals are not in the polling list and
        /// inactive ones are. Each failure shows its message and returns false.
        /// </summary>
        private bool CheckDaqListAssignmentValid()
        {
            if (handler.ProhibitDaqListOverfill)
            {
                // dummyProto can be XCP, CCP or neither, so at most one of these casts is
                // non-null.
                var xcpProto = dummyProto as ImportedProtocolXcp;
                var ccpProto = dummyProto as ImportedProtocolCcp;
                if (xcpProto != null)
                {
                    // The limits apply only when at least one of them is configured above zero.
                    // Usage is compared against 100 as a percentage, so a memory usage of 104
                    // fails.
                    if (xcpProto.DaqMemoryConsumptionDaqMemoryLimit > 0 || xcpProto.CpuLoadMaxTotal > 0)
                    {
                        var usageInfo = XcpProtocolEcuDaqListLimits.XcpDaqListMemoryUsage(xcpProto);
                        if (usageInfo.MemoryUsage > 100 || usageInfo.CpuLoad > 100)
                        {
                            IPEMessageBox.Show(Resources.MESSAGE_DAQ_LISTS_EXCEED_MEMORY_OR_CPU_LOAD_LIMIT);
                            return false;
                        }
                    }
                }
                // An invalid DAQ list blocks OK whatever the protocol.
                foreach (var daqList in daqLists)
                {
                    if (!daqList.IsValid)
                    {
                        IPEMessageBox.Show(Resources.MESSAGE_DAQ_LIST_OVERFILL_NOT_ALLOWED);
                        return false;
                    }
                }
                if (xcpProto != null)
                {
                    // Only XCP protocols that implement IXcpProtocolCan get a bus load check,
                    // against their own MaxBusLoad. Other XCP transports skip it.
                    if (xcpProto is IXcpProtocolCan xcpCanProto && BusLoadInfo.BusLoad(xcpProto)> xcpCanProto.MaxBusLoad)
                    {
                        IPEMessageBox.Show(Resources.MESSAGE_DAQ_LIST_BUS_LOAD_EXCEEDED);
                        return false;
                    }
                }
                else
                {
                    // For CCP a bus load above the fixed value 90 is rejected.
                    if (ccpProto != null && BusLoadInfo.BusLoad(ccpProto) > 90)
                    {
                        IPEMessageBox.Show(Resources.MESSAGE_DAQ_LIST_BUS_LOAD_EXCEEDED);
                        return false;
                    }
                }
            }
            if (!handler.AddNotAssignedDaqList)
            {
                return true;
            }
            // Every data source row is checked, not only the visible ones. An active signal must
            // be in a non-polling DAQ list, and an inactive signal must stay in the polling list.
            // For example, an active signal left in the polling list fails with the not-assigned
            // message. PDU signals are exempt.
            foreach (var sig in (IList)ipeGridSignals.DataSource)
            {
                // This assumes every item is an IImportDialogSignal with a non-null DaqList.
                var signal = sig as IImportDialogSignal;
                if (signal.SignalType == ImportedSignalType.Pdu)
                {
                    continue;
                }
                var daqList = signal.DaqList;
                if (signal.Active)
                {
                    if (daqList.DaqType == DaqType.Polling)
                    {
                        IPEMessageBox.Show(Resources.MESSAGE_NOT_ASSIGNED_DAQ_LIST_IN_USE);
                        return false;
                    }
                    continue;
                }
                if (daqList.DaqType != DaqType.Polling)
                {
                    IPEMessageBox.Show(Resources.MESSAGE_UNSELECTED_SIGNAL_ASSIGNED_TO_DAQ_LIST);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies only when the first row's protocol is ImportedProtocolUdsOnCan; any other
        /// protocol passes. Active signals read by ReadDataByPredefinedLocalIdentifier are grouped
        /// by sampling rate. Three checks run in order: the number of distinct rates against
        /// MaxDynamicallyDefinableLocalIds, the total against ids times MaxSignalCountInLocalId,
        /// and the slots needed per rate against the id count. Each failure sets DialogResult to
        /// None.
        /// </summary>
        private bool CheckIfAllSignalsCanBeUsedByUdsAcquisition()
        {
            var signals = (IList)ipeGridSignals.DataSource;
            // An empty grid passes, which also keeps the [0] index below from running on an empty
            // list.
            if (signals.Count < 1)
            {
                return true;
            }
            var firstSig = (IList)ipeGridSignals.DataSource;
            var signal = (IImportDialogSignal)firstSig[0];
            // The first row's protocol decides for all rows.
            if (!(signal.Protocol is ImportedProtocolUdsOnCan proto))
            {
                return true;
            }
            // Rates are keyed by exact double value, so only rates that are exactly equal share a
            // group.
            var sampleRatesToCount = new Dictionary<double, int>();
            var selectedSignals = 0;
            for (var i = 0; i < signals.Count; i++)
            {
                signal = (IImportDialogSignal) signals[i];
                // Only active signals read by ReadDataByPredefinedLocalIdentifier use dynamic local
                // identifiers; other read services do not count toward these limits.
                if (signal is ImportedUdsSignal udsSignal
                    && udsSignal.ReadService == ServiceJobType.ReadDataByPredefinedLocalIdentifier
                    && signal.Active)
                {
                    if (!sampleRatesToCount.ContainsKey(signal.SamplingRate))
                    {
                        sampleRatesToCount.Add(signal.SamplingRate, 1);
                    }
                    else
                    {
                        sampleRatesToCount[signal.SamplingRate] += 1;
                    }
                    selectedSignals += 1;
                }
            }
            // Example: with 3 ids, signals spread over 4 distinct rates fail here.
            if (sampleRatesToCount.Count > proto.MaxDynamicallyDefinableLocalIds)
            {
                IPEMessageBox.Show(
                    string.Format(Resources.MESSAGE_TOO_MANY_DIFFERENT_SAMPLE_RATES_ASSIGNED_TO_UDS_SIGNALS,
                        proto.MaxDynamicallyDefinableLocalIds));
                DialogResult = DialogResult.None;
                return false;
            }
            // Example: with 3 ids holding 5 signals each, 16 selected signals exceed the 15
            // allowed.
            if (selectedSignals > (proto.MaxDynamicallyDefinableLocalIds * proto.MaxSignalCountInLocalId))
            {
                IPEMessageBox.Show(string.Format(Resources.MESSAGE_TOO_MANY_SIGNALS_SELECTED_FOR_UDS_PROTOCOL,
                    (proto.MaxDynamicallyDefinableLocalIds * proto.MaxSignalCountInLocalId)));
                DialogResult = DialogResult.None;
                return false;
            }
            var odtSlotsNeeded = 0;
            string odtSlotListText = string.Empty;
            // Each rate needs the ceiling of count divided by the per-id limit in slots, computed
            // by subtracting until the count is not positive. Example: with a limit of 5 per id,
            // rates holding 7 and 3 signals need 2 + 1 = 3 slots. That fails with 2 ids even
            // though 10 ≤ 2 × 5. The per-rate text joined by "; " is shown in the failure message.
            foreach (var rate in sampleRatesToCount.Keys)
            {
                long signalCount = sampleRatesToCount[rate];
                if (string.IsNullOrEmpty(odtSlotListText))
                {
                    odtSlotListText += string.Format(Resources.ODT_SLOT_SAMPLE_RATE_AND_SIGNAL_COUNT, rate, signalCount);
                }
                else
                {
                    odtSlotListText += "; " + string.Format(Resources.ODT_SLOT_SAMPLE_RATE_AND_SIGNAL_COUNT, rate, signalCount);
                }
                while (signalCount > 0)
                {
                    odtSlotsNeeded++;
                     signalCount -= proto.MaxSignalCountInLocalId;
                }
            }
            if (odtSlotsNeeded > proto.MaxDynamicallyDefinableLocalIds)
            {
                IPEMessageBox.Show(string.Format(Resources.MESSAGE_TOO_MANY_SIGNALS_ASSIGNED_TO_UDS_SAMPLE_RATE, odtSlotListText));
                DialogResult = DialogResult.None;
                return false;
            }
            return true;
        }

        /// <summary>
        /// ipeButtonSelectAllState true means the click selects and false means it deselects. The
        /// finally block flips the state and swaps the button text and tooltip even after the early
        /// return from the deselect branch, so the button alternates on every click.
        /// </summary>
        private void ipeButtonSelectAll_Click(object sender, EventArgs e)
        {
            ipeGridViewSignals.BeginDataUpdate();
            try
            {
                if (!ipeButtonSelectAllState)
                {
                    // Deselecting clears every row in the data source, including rows hidden by a
                    // filter.
                    foreach (IImportDialogSignal signal in (IList) ipeGridSignals.DataSource)
                    {
                        if (signal.Selected)
                        {
                            signal.Selected = false;
                        }
                    }
                    SetSelectedSignalCount();
                    return;
                }

                // Selecting respects two capacities: the connector's channel limit, and the
                // device's limit across all its connectors. Both include signals already there
                // that the dialog does not show.
                var maxCountOnConnector = Project.Connector.MaxChannelCountOnConnector;
                var maxCountOnDevice = Project.Connector.MaxChannelCountOnDevice;
                var selectedCount = CountSelectedSignals();
                // The protocol of the first row picks the connector's supported data types and the
                // maximum signal bit width used to filter signals.
                var protocol = ((IImportDialogSignal) ((IList) ipeGridSignals.DataSource)[0]).Protocol.ProtocolType;
                ICollection<DataType> suppDataTypes = (Project.Connector).GetSupportedDataTypes(protocol);
                var maxBit = ImportHandlerNoUi.GetMaxSignalBitCount(suppDataTypes);

                // Only visible rows are walked, in display order, so filtered-out signals stay
                // unselected. Negative handles, which have no data, are skipped.
                for (var index = 0; index < ipeGridViewSignals.RowCount; index++)
                {
                    var visibleRowHandle = ipeGridViewSignals.GetVisibleRowHandle(index);
                    if (visibleRowHandle >= 0)
                    {
                        var handleSignalPos = ipeGridViewSignals.GetDataSourceRowIndex(visibleRowHandle);
                        var signal = ((IList)ipeGridSignals.DataSource)[handleSignalPos] as IImportDialogSignal;
                        ImportHandlerNoUi.SignalRejectReason rejectReason;
                        // Signals whose data type the connector does not support are left
                        // unchanged.
                        if (!ImportHandlerNoUi.IsSignalDataTypeSupported(signal, maxBit, suppDataTypes, out rejectReason))
                        {
                            continue;
                        }
                        // A signal takes one channel unless it is a split array. A split array
                        // takes one channel for each CsvArrayIndexList key below ArrayIndex, or
                        // ArrayIndex channels if that list is null or empty. Example: ArrayIndex 4
                        // with keys {0, 2, 5} takes 2 channels.
                        var signalsInChannel = 1;
                        var splitArray = signal.SplitArray;
                        if (splitArray == true)
                        {
                            if (signal.CsvArrayIndexList != null && signal.CsvArrayIndexList.Count > 0)
                            {
                                signalsInChannel = 0;
                                foreach (var i in signal.CsvArrayIndexList.Keys)
                                {
                                    if (i < ((ImportedArraySignal) signal).ArrayIndex)
                                    {
                                        signalsInChannel++;
                                    }
                                }
                            }
                            else
                            {
                                signalsInChannel = ((ImportedArraySignal) signal).ArrayIndex;
                            }
                        }
                        // Example: 10 hidden signals on the connector, 20 selected, an array
                        // taking 3 channels and a maximum of 32 gives 33, so it is skipped. The
                        // loop goes on, so later smaller signals may still fit.
                        if (this.signalCountOnConnectorNotVisibleInDialog + selectedCount + signalsInChannel > maxCountOnConnector)
                        {
                            continue;
                        }
                        if ((this.signalCountOnDeviceNotVisibleInDialog + this.signalCountOnConnectorNotVisibleInDialog +
                             selectedCount + signalsInChannel) > maxCountOnDevice)
                        {
                            continue;
                        }
                        // Signals that were already selected are counted in CountSelectedSignals,
                        // so only newly selected ones add to selectedCount.
                        if (!signal.Selected)
                        {
                            signal.Selected = true;
                            selectedCount += signalsInChannel;
                        }
                    }
                }
                SetSelectedSignalCount();
            }
            finally
            {
                ipeGridViewSignals.EndDataUpdate();
                ipeButtonSelectAllState = !ipeButtonSelectAllState;
                ipeButtonSelectAll.Text = ipeButtonSelectAllState
                    ? Resources.SELECTALL_BUTTON_TEXT_SELECT
                    : Resources.SELECTALL_BUTTON_TEXT_DESELECT;
                ipeButtonSelectAll.ToolTip = ipeButtonSelectAllState
                    ? Resources.SELECTALL_BUTTON_TOOLTIP_SELECT
                    : Resources.SELECTALL_BUTTON_TOOLTIP_DESELECT;
            }
        }

        /// <summary>
        /// Colors DAQ list cells whose list is invalid or whose protocol exceeds its limits, and
        /// sample rate cells of non-cyclic CAN DB signals. It uses the DAQ list validity, XCP
        /// memory, CPU and XCP-on-CAN bus load limits also used by CheckDaqListAssignmentValid.
        /// Only the fore color changes; the grid still draws the cell.
        /// </summary>
        private void ipeGridViewSignals_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.Column == ipeGridColumnDaqListName)
            {
                //The line "e.Column == gridColumnDaq" also true if e.RowHandle < 0 
                if (e.RowHandle >= 0 && e.RowHandle != GridControl.AutoFilterRowHandle &&
                    e.RowHandle != GridControl.NewItemRowHandle && e.RowHandle != GridControl.InvalidRowHandle)
                {
                    // Outside DAQ-list mode the DAQ list column keeps its default color.
                    if (!ConfigViaDaqLists)
                    {
                        return;
                    }
                    var rowHandleToDataSource = ipeGridViewSignals.GetDataSourceRowIndex(e.RowHandle);
                    if (rowHandleToDataSource < 0)
                    {
                        return;
                    }
                    // The flag starts true and becomes false only when a check fails. Polling
                    // lists are never matched, so signals in them keep the default color.
                    var assignedDList = true;
                    var signal = ((IList)ipeGridSignals.DataSource)[rowHandleToDataSource] as IImportDialogSignal;
                    if (signal.SignalType == ImportedSignalType.Pdu)
                    {
                        return;
                    }
                    var ccpSignal = signal as ICcpSignal;
                    var xcpSignal = signal as IXcpSignal;
                    if (ccpSignal != null)
                    {
                        if (signal.Protocol is ImportedProtocolCcp)
                        {
                            foreach (var d in daqLists)
                            {
                                // A grid DAQ list matches the signal's list by type, event number
                                // and name.
                                if (d.DaqType == signal.DaqList.DaqType && d.EventNumber == signal.DaqList.EventNumber && d.Name == signal.DaqList.Name
                                    && d.DaqType != DaqType.Polling)
                                {
                                    assignedDList = d.IsValid;
                                    break;
                                }
                            }
                        }
                    }
                    else if (xcpSignal != null)
                    {
                        var proto = signal.Protocol as ImportedProtocolXcp;
                        if (proto != null)
                        {
                            // Each daqLists item is cast to ImportedXcpDaqList, whose event is
                            // read from EventNo.
                            foreach (ImportedXcpDaqList d in daqLists)
                            {
                                if (d.DaqType == signal.DaqList.DaqType && d.EventNo == signal.DaqList.EventNumber
                                    && d.Name == signal.DaqList.Name && d.DaqType != DaqType.Polling)
                                {
                                    assignedDList = d.IsValid;
                                    break;
                                }
                            }
                        }
                        // Whether limits exist is read from the signal's protocol, while usage and
                        // bus load are computed on dummyProto.
                        var xcpProto = dummyProto as ImportedProtocolXcp;
                        if (assignedDList)
                        {
                            if (proto.DaqMemoryConsumptionDaqMemoryLimit > 0 || proto.CpuLoadMaxTotal > 0)
                            {
                                var usageInfo = XcpProtocolEcuDaqListLimits.XcpDaqListMemoryUsage(xcpProto);
                                assignedDList = usageInfo.MemoryUsage <= 100 && usageInfo.CpuLoad <= 100;
                            }
                        }
                        var xcpCanProto = proto as IXcpProtocolCan;
                        if (assignedDList && xcpCanProto != null)
                        {
                            assignedDList = BusLoadInfo.BusLoad(xcpProto) <= xcpCanProto.MaxBusLoad;
                        }
                    }

                    if (!assignedDList)
                    {
                        e.Appearance.ForeColor = InvalidDaqListTextColor;
                    }
                    // Leaving Handled false lets the grid draw the cell itself with the changed
                    // appearance.
                    e.Handled = false;
                    return;
                }
            }
            else if (e.Column == ipeGridColumnSampleRate && e.RowHandle >= 0 && e.RowHandle != GridControl.AutoFilterRowHandle &&
                e.RowHandle != GridControl.NewItemRowHandle && e.RowHandle != GridControl.InvalidRowHandle)
            {
                var rowHandleToDataSource = ipeGridViewSignals.GetDataSourceRowIndex(e.RowHandle);
                if (rowHandleToDataSource < 0)
                {
                    return;
                }
                var signal = ((IList)ipeGridSignals.DataSource)[rowHandleToDataSource] as IImportDialogSignal;
                // For non-cyclic CAN DB signals the sample rate is drawn in the read-only color.
                if (signal is ICanDBSignal && !signal.Cyclic)
                {
                    e.Appearance.ForeColor = readOnlyTextColor;
                }
            }
        }

        /// <summary>
        /// Help text follows the focused property row only while the property grid itself has
        /// focus.
        /// </summary>
        private void ipeVGridSignalProps_FocusedRowChanged(object sender, DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventArgs e)
        {
            if (ipeVGridSignalProps.Focused)
            {
                //wenn sich das Attribut wechselt einmal den Hilfetext updaten
                UpdatePropertyHelpText(e.Row);
            }
        }
    }
}
