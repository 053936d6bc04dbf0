/*
 * Fills the import dialog's signal property grid (ipeVGridSignalProps) for the selected imported
 * signal. SetupSignalPropertyGrid tests the signal's concrete type and hands off to a per-protocol
 * setup method. It rebuilds the protocol section only when the signal's protocol differs from
 * displayedProtocol; with no signal selected, it clears and hides the shared category rows
 * instead. The Add helpers append child rows to a given CategoryRow through SetupPropertyRow or
 * SetupBoolPropertyRow and leave a value empty when the matching Mixed flag is set.
 * SetupVTabProperties picks a verbal table and passes it to AddVTabRangeProperties, which lists at
 * most 500 entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using CALVETIX.Import.Dialog.Properties;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// The dialog for the import of signal descriptions. 
    /// </summary>
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Create all entries in the signal information property grid for imported signals
        /// </summary>
        private static void AddImportedSignalProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            // Name and display identifier are appended as rows, and each value is shown as an
            // empty string when its Mixed flag is set.
            signalRow.ChildRows.AddRange(new BaseRow[] {
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_NAME, Resources.PROPERTY_GRID_SIGNAL_PROP_NAME, signal.NameMixed ? string.Empty : signal.Name),
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_DISPLAY_IDENTIFIER, Resources.PROPERTY_GRID_SIGNAL_PROP_DISPLAY_IDENTIFIER, signal.DisplayIdentifierMixed ? string.Empty : signal.DisplayIdentifier)
            });
        }

        /// <summary>
        /// This is an instance method because it reads the supportsMultidimensionalArrays field,
        /// unlike the static helpers around it.
        /// </summary>
        private void AddArraySignalProperties(CategoryRow signalRow, ImportedArraySignalBase signal)
        {
            string indexString;
            // A size row with text appears only when the size is not mixed and ArrayIndex is above
            // 1. A scalar or a mixed size still gets the row, but with an empty value.
            if (!signal.ArraySizeMixed && signal.ArrayIndex > 1)
            {
                // The array signal is used through its multidimensional interface, so the X, Y and
                // Z sizes can be read.
                IMultidimensionalArraySignal multidimSignal = signal;
                // Dimensions are listed only when the feature is on and Y is above 1. For example,
                // X=4, Y=3, Z=1 gives "[4][3]", and Z=2 gives "[4][3][2]".
                if (supportsMultidimensionalArrays && multidimSignal != null && multidimSignal.ArrayDimensionSizeY > 1)
                {
                    // array index is printed in xml indexing schema
                    indexString = "[" + multidimSignal.ArrayDimensionSizeX + "][" + multidimSignal.ArrayDimensionSizeY + "]";
                    // A third index is added only when Z is above 1, so two-dimensional arrays
                    // show two brackets.
                    if (multidimSignal.ArrayDimensionSizeZ > 1)
                    {
                        indexString += "[" + multidimSignal.ArrayDimensionSizeZ + "]";
                    }
                }
                else
                {
                    // Without the multidimensional form, the plain ArrayIndex value is shown, for
                    // example "8" for an eight-element array.
                    indexString = signal.ArrayIndex.ToString();
                }
            }
            else
            {
                // Mixed sizes and ArrayIndex values of 1 or less both end up here.
                indexString = string.Empty;
            }
            signalRow.ChildRows.AddRange(new BaseRow[] {
                                            SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_ARRAY_SIZE, Resources.PROPERTY_GRID_PROTO_PROP_ARRAY_SIZE, indexString)
                                        });
        }

        /// <summary>
        /// Adds a read-only row whose value depends on the signal's data direction.
        /// </summary>
        private static void AddDataDirectionSignalProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            //Avoid adding the receive / read only property to ccp or xcp signals since for them the flag was meaningless.
            //The behavior was to always set the flag as false and display empty since its meaningless. Now hide them
            if (signal is ICcpSignal || signal is IXcpSignal || signal is IKwpOnCanSignal)
            {
                // CCP, XCP and KWP-on-CAN signals get no read-only row at all.
                return;
            }
            else if (signal.DataDirectionMixed || signal.DataDirection == DataDirection.INPUT)
            {
                // The row is added only for input signals or a mixed direction, so other signals
                // get no row. The nullable value is null when mixed and true for input.
                signalRow.ChildRows.AddRange(new BaseRow[] {
                                            SetupBoolPropertyRow(IMPORT_PROPERTY_SIGNAL_READ_ONLY, Resources.PROPERTY_GRID_SIGNAL_PROP_READ_ONLY, signal.DataDirectionMixed ? (bool?)null : true)
                                        });
            }
        }

        /// <summary>
        /// Lists a compu-tab scaling's count, its optional default text and one row per key. Rows
        /// are appended, so the caller must clear tabRow first if it still holds rows from another
        /// signal.
        /// </summary>
        private static void AddCompuTabProperties(CategoryRow tabRow, ImportedSignalBase signal)
        {
            ICompuTabScaling compuTab = signal.OptScaling as ICompuTabScaling;
            // The category is hidden when the compu-tab is mixed or the scaling is not an
            // ICompuTabScaling. compuTab is therefore non-null inside the block.
            tabRow.Visible = !signal.CompuTabMixed && compuTab != null;
            if (tabRow.Visible)
            {
                // write the properties
                int entryCount = compuTab.Count;
                // The first child row always shows the entry count.
                tabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_VALUE_COUNT, Resources.PROPERTY_GRID_VTAB_PROP_VALUE_COUNT, entryCount.ToString()));
                // The default-value rows are written only for non-empty default text. The type row
                // always shows the same resource string.
                if (!string.IsNullOrEmpty(compuTab.DefaultText))
                {
                    tabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_DEFAULT_VALUE_TYPE, Resources.PROPERTY_GRID_VTAB_PROP_DEFAULT_VALUE_TYPE, Resources.PROPERTY_GRID_VTAB_PROP_DEFAULT_VALUE_TYPE_STRING));
                    tabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_DEFAULT_VALUE, Resources.PROPERTY_GRID_VTAB_PROP_DEFAULT_VALUE, compuTab.DefaultText));
                }
                // write the computab entries
                BaseRow[] vTabEntries = new BaseRow[entryCount];
                // The array is sized from Count and filled one slot per key, so Keys must yield
                // exactly Count keys for every slot to be set.
                int i = 0;
                foreach (double key in compuTab.Keys)
                {
                    // Each entry row uses the numeric key's text as its caption and the text
                    // mapped to that key as its value.
                    vTabEntries[i] = SetupPropertyRow(IMPORT_PROPERTY_COMPUTAB_ENTRY, key.ToString(), compuTab[key]);
                    // Entry rows use default horizontal alignment.
                    vTabEntries[i].Appearance.TextOptions.HAlignment = HorzAlignment.Default;
                    i++;
                }
                tabRow.ChildRows.AddRange(vTabEntries);
            }
        }

        /// <summary>
        /// Add VTab range details to the property grid
        /// </summary>
        private static void AddVTabRangeProperties(CategoryRow vTabRow, ImportedSignalBase signal, IVTabScaling valTable)
        {
            // A null or empty table hides the category and adds nothing.
            if (valTable == null || valTable.GetEntryCount() < 1)
            {
                vTabRow.Visible = false;
                return;
            }
            // A mixed value-table range also hides the category, even when a table exists.
            vTabRow.Visible = !signal.CompuVTabRangeMixed;
            if (!vTabRow.Visible)
            {
                return;
            }

            // The count row shows the full entry count, even when fewer entries are listed below.
            int entryCount = valTable.GetEntryCount();

            // write the properties
            vTabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_VALUE_COUNT, Resources.PROPERTY_GRID_VTAB_PROP_VALUE_COUNT, entryCount.ToString()));
            // An identifier row is only possible when the table also implements
            // IVTabScalingImporter with a non-empty Identifier.
            IVTabScalingImporter valTableImporter = valTable as IVTabScalingImporter;
            if (valTableImporter != null && !string.IsNullOrEmpty(valTableImporter.Identifier))
            {
                vTabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_IDENTIFIER, Resources.PROPERTY_GRID_VTAB_PROP_IDENTIFIER, valTableImporter.Identifier));
            }
            // The default text row is skipped for null or empty text.
            if (!string.IsNullOrEmpty(valTable.DefaultText))
            {
                vTabRow.ChildRows.Add(SetupPropertyRow(IMPORT_PROPERTY_VTAB_DEFAULT_VALUE, Resources.PROPERTY_GRID_VTAB_PROP_DEFAULT_VALUE, valTable.DefaultText));
            }

            // write the vtab entries
            const int MAX_COUNT_VTAB_ROWS = 500;
            // At most 500 entry rows are built. For example, 1200 entries give a 500-slot array.
            int entryCountToWrite = Math.Min(valTable.GetEntryCount(), MAX_COUNT_VTAB_ROWS);
            BaseRow[] vTabEntries = new BaseRow[entryCountToWrite];
            int index = 0;
            // Only the two verbal-table modes fill the array. Either way, the slot index advances
            // once per entry.
            switch (valTable.TransformationMode)
            {
                case TransformationMode.VerbalTable:
                    // In plain verbal-table mode, each entry's caption is just its SensorMin
                    // value.
                    for (int i = 0; i < entryCountToWrite; i++)
                    {
                        IVTabRangeEntry entry = valTable.GetEntry(i);
                        vTabEntries[index] = SetupPropertyRow(IMPORT_PROPERTY_VTAB_ENTRY, entry.SensorMin.ToString(), entry.DisplayText);
                        vTabEntries[index].Appearance.TextOptions.HAlignment = HorzAlignment.Default;
                        index++;
                    }
                    break;
                case TransformationMode.VerbalTableRange:
                    for (int i = 0; i < entryCountToWrite; i++)
                    {
                        IVTabRangeEntry entry = valTable.GetEntry(i);
                        // For integer ranges, SensorMax is truncated before it is shown. If the
                        // result equals SensorMin, the entry is shown as a single value.
                        if (valTableImporter != null && valTableImporter.IsIntegerRange)
                        {
                            double sensorMaxClamped = Math.Truncate(entry.SensorMax);
                            // For example, min 3 and max 3.9 truncate to 3, so the caption is "3".
                            // Min 3 and max 5 use the integer range format with 3 and 5.
                            if (entry.SensorMin != sensorMaxClamped)
                            {
                                vTabEntries[index] = SetupPropertyRow(IMPORT_PROPERTY_VTAB_ENTRY,
                                    string.Format(Resources.PROPERTY_GRID_VTAB_RANGE_FORMAT_INTEGER, entry.SensorMin,
                                        sensorMaxClamped), entry.DisplayText);
                            }
                            else
                            {
                                vTabEntries[index] = SetupPropertyRow(IMPORT_PROPERTY_VTAB_ENTRY, entry.SensorMin.ToString(), entry.DisplayText);
                            }
                        }
                        else
                        {
                            // Non-integer ranges show the untruncated SensorMin and SensorMax
                            // through the float range format.
                            vTabEntries[index] = SetupPropertyRow(IMPORT_PROPERTY_VTAB_ENTRY,
                                string.Format(Resources.PROPERTY_GRID_VTAB_RANGE_FORMAT_FLOAT, entry.SensorMin, entry.SensorMax),
                                entry.DisplayText);
                        }
                        vTabEntries[index].Appearance.TextOptions.HAlignment = HorzAlignment.Default;
                        index++;
                    }
                    break;
            }
            // When entries were cut off, the last slot is replaced by a "..." row. For 1200
            // entries, that leaves 499 real entries plus the marker.
            if (entryCountToWrite < valTable.GetEntryCount())
            {
                vTabEntries[entryCountToWrite - 1] = SetupPropertyRow(IMPORT_PROPERTY_VTAB_ENTRY, "...", string.Empty);
            }
            vTabRow.ChildRows.AddRange(vTabEntries);
        }

        /// <summary>
        /// Set up the signal property grid for the currently selected protocol and signal
        /// </summary>
        private void SetupSignalPropertyGrid(IImportDialogSignal selectedSignal)
        {
            // With no selection, the grid is reset so that rows from the previous signal do not
            // remain.
            if (selectedSignal == null)
            {
                // The XCP signal category is cleared only while one of these four protocols is
                // displayed.
                if (displayedProtocol is ImportedProtocolFreeRunning || displayedProtocol is ImportedProtocolLin || displayedProtocol is ImportedProtocolJ1939 || displayedProtocol is ImportedProtocolFlexRay)
                {
                    ((CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_SIGNAL]).ChildRows.Clear();
                    // The float-format row is cleared and hidden only for free-running and FlexRay
                    // protocols.
                    if (displayedProtocol is ImportedProtocolFreeRunning || displayedProtocol is ImportedProtocolFlexRay)
                    {
                        CategoryRow floatRow = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_SIGNAL_FLOAT_FORMAT];
                        floatRow.ChildRows.Clear();
                        floatRow.Visible = false;
                    }
                }
                // The event rows and every table and range category are cleared and hidden
                // whatever protocol is displayed, so they start empty for the next signal.
                this.ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_SIGNAL_EVENT].ChildRows.Clear();
                CategoryRow vTabRow = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_VTAB_NUMERIC_TO_TEXT];
                vTabRow.ChildRows.Clear();
                vTabRow.Visible = false;
                CategoryRow vTabRangesNumericToText = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_VTAB_NUMERIC_TO_TEXT_RANGE];
                vTabRangesNumericToText.ChildRows.Clear();
                vTabRangesNumericToText.Visible = false;
                CategoryRow vTabRange = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_VTAB_TEXT_TO_NUMERIC_RANGE];
                vTabRange.ChildRows.Clear();
                vTabRange.Visible = false;
                CategoryRow computab = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_COMPUTABS];
                computab.ChildRows.Clear();
                computab.Visible = false;
                CategoryRow blockMessageRanges = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_BLOCK_TEXT_MESSAGE_RANGE];
                blockMessageRanges.ChildRows.Clear();
                blockMessageRanges.Visible = false;
                CategoryRow blockValueRanges = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_BLOCK_RANGE];
                blockValueRanges.ChildRows.Clear();
                blockValueRanges.Visible = false;
                return;
            }

            // The CCP category row is fetched once. Each branch then sets its visibility: shown
            // for SOME/IP and PDU signals, hidden for the rest.
            CategoryRow ccpRow = (CategoryRow)ipeVGridSignalProps.Rows[(int)SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_CCP_SIGNAL];
            // Types are tested in a fixed order, and the first match handles the signal and
            // returns. A signal that matches none of them leaves the grid unchanged.
            ImportedCcpSignal ccpSig = selectedSignal as ImportedCcpSignal;
            if (ccpSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolCcp ourCurrentProtocol = ccpSig.Protocol as ImportedProtocolCcp;
                // The protocol section is rebuilt only when the signal's protocol is not the
                // displayed one, so moving between signals of the same protocol keeps those rows.
                if (displayedProtocol != ourCurrentProtocol)
                {
                    SetupCcpProtocolProperties(ourCurrentProtocol);
                }
                // The signal-level rows are rebuilt on every selection.
                SetupSignalCcpProperties(ccpSig);
                return;
            }

            ImportedXcpSignal xcpSig = selectedSignal as ImportedXcpSignal;
            if (xcpSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolXcp ourCurrentProtocol = xcpSig.Protocol as ImportedProtocolXcp;
                if (displayedProtocol != ourCurrentProtocol)
                {
                    SetupXcpProtocolProperties(ourCurrentProtocol);
                }
                SetupSignalXcpProperties(xcpSig);
                return;
            }

            ImportedKwpSignal kwpSig = selectedSignal as ImportedKwpSignal;
            if (kwpSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolKwpOnCan ourCurrentProtocol = kwpSig.Protocol as ImportedProtocolKwpOnCan;
                if (displayedProtocol != ourCurrentProtocol)
                {
                    SetupKwpProtocolProperties(ourCurrentProtocol);
                }
                SetupSignalKwpOnCanProperties(kwpSig);
                return;
            }

            ImportedJ1939Signal j1939Sig = selectedSignal as ImportedJ1939Signal;
            if (j1939Sig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolJ1939 ourCurrentProtocol = j1939Sig.Protocol as ImportedProtocolJ1939;
                // J1939, FlexRay, SOME/IP and PDU also require the cast protocol to be non-null
                // before it is set up.
                if (ourCurrentProtocol != null && displayedProtocol != ourCurrentProtocol)
                {
                    SetupJ1939ProtocolProperties(ourCurrentProtocol);
                }
                SetupSignalJ1939Properties(j1939Sig);
                return;
            }

            ImportedCanDbSignal canDbSig = selectedSignal as ImportedCanDbSignal;
            if (canDbSig != null)
            {
                ccpRow.Visible = false;
                // A CAN database signal may belong to a free-running protocol or to a LIN
                // protocol. Whichever cast succeeds is set up, and both use the same signal setup.
                ImportedProtocolFreeRunning ourFreeRunningProtocol = canDbSig.Protocol as ImportedProtocolFreeRunning;
                ImportedProtocolLin ourLinProtocol = canDbSig.Protocol as ImportedProtocolLin;
                if (ourFreeRunningProtocol != null && displayedProtocol != ourFreeRunningProtocol)
                {
                    SetupFreeRunningProtocolProperties(ourFreeRunningProtocol);
                }
                if (ourLinProtocol != null && displayedProtocol != ourLinProtocol)
                {
                    SetupLinProtocolProperties(ourLinProtocol);
                }
                // Free-running signal properties are used for both protocol kinds.
                SetupSignalFreeRunningProperties(canDbSig);
                return;
            }

            ImportedGmLanSignal gmLanSig = selectedSignal as ImportedGmLanSignal;
            if (gmLanSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolGmLan ourCurrentProtocol = gmLanSig.Protocol as ImportedProtocolGmLan;
                if (displayedProtocol != ourCurrentProtocol)
                {
                    SetupGmLanProtocolProperties(ourCurrentProtocol);
                }
                SetupSignalGmLanProperties(gmLanSig);
                return;
            }

            ImportedUdsSignal udsSig = selectedSignal as ImportedUdsSignal;
            if (udsSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolUdsOnCan ourCanProtocol = udsSig.Protocol as ImportedProtocolUdsOnCan;
                ImportedProtocolUdsEth ourEthProtocol = udsSig.Protocol as ImportedProtocolUdsEth;
                // A UDS signal can belong to a CAN or an Ethernet protocol, and each is set up
                // when it differs from the displayed one.
                if (ourCanProtocol != null && displayedProtocol != ourCanProtocol)
                {
                    // Because this is an else-if, at most one UDS protocol setup runs. The CAN
                    // cast is checked first.
                    SetupUdsProtocolProperties(ourCanProtocol);
                }
                else if (ourEthProtocol != null && displayedProtocol != ourEthProtocol)
                {
                    SetupUdsProtocolProperties(ourEthProtocol);
                }
                SetupSignalUdsProperties(udsSig);
                return;
            }

            ImportedFlexRaySignal flexRaySig = selectedSignal as ImportedFlexRaySignal;
            if (flexRaySig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolFlexRay ourRProtocol = flexRaySig.Protocol as ImportedProtocolFlexRay;
                if (ourRProtocol != null && displayedProtocol != ourRProtocol)
                {
                    SetupFlexRayProtocolProperties(ourRProtocol);
                }
                SetupSignalFlexRayProperties(flexRaySig);
                return;
            }

            ImportedSomeIpSignal someIpSig = selectedSignal as ImportedSomeIpSignal;
            if (someIpSig != null)
            {
                ccpRow.Visible = true;
                ImportedProtocolSomeIp ourCurrentProtocol = someIpSig.Protocol as ImportedProtocolSomeIp;
                if (ourCurrentProtocol != null)
                {
                    // A SOME/IP protocol is rebuilt when it differs from the displayed one or when
                    // ProtocolMixed is set, even if it is the same protocol.
                    if (displayedProtocol != ourCurrentProtocol || ourCurrentProtocol.ProtocolMixed)
                    {
                        SetupSomeIpProtocolProperties(ourCurrentProtocol);
                    }
                }
                // The transport layer is found two levels up, through the message's parent. If the
                // signal's parent is not a SOME/IP message, the layer passed on is null.
                ImportedSomeIpMessage ourMessage = someIpSig.Parent as ImportedSomeIpMessage;
                ImportedSomeIpTransportLayer ourLayer = ourMessage == null ? null : ourMessage.Parent as ImportedSomeIpTransportLayer;
                // Unlike the protocol section, the transport layer rows are refreshed on every
                // selection.
                SetupSomeIpTransportLayerProperties(ourLayer);
                SetupSignalSomeIpProperties(someIpSig);
                return;
            }

            ImportedPduSignal pduSig = selectedSignal as ImportedPduSignal;
            if (pduSig != null)
            {
                ccpRow.Visible = true;
                ImportedProtocolPdu ourCurrentProtocol = pduSig.Protocol as ImportedProtocolPdu;
                if (ourCurrentProtocol != null)
                {
                    // PDU protocols follow the same rule as SOME/IP: they are rebuilt when
                    // different or when ProtocolMixed is set.
                    if (displayedProtocol != ourCurrentProtocol || ourCurrentProtocol.ProtocolMixed)
                    {
                        SetupPduProtocolProperties(ourCurrentProtocol);
                    }
                }
                // The PDU transport layer comes from the message's parent, and is null when the
                // signal's parent is not a PDU message.
                ImportedPduMessage ourMessage = pduSig.Parent as ImportedPduMessage;
                ImportedPduIpTransportLayer ourLayer = ourMessage == null ? null : ourMessage.Parent as ImportedPduIpTransportLayer;
                SetupPduIpTransportLayerProperties(ourLayer);
                SetupSignalPduProperties(pduSig);
                return;
            }

            ImportedDltSignal dltSig = selectedSignal as ImportedDltSignal;
            if (dltSig != null)
            {
                ccpRow.Visible = false;
                ImportedProtocolDltEthernet ourCurrentProtocol = dltSig.Protocol as ImportedProtocolDltEthernet;
                if (displayedProtocol != ourCurrentProtocol)
                {
                    // DLT protocols are set up, like most others here, only when they differ from
                    // displayedProtocol.
                    SetupDltProtocolProperties(ourCurrentProtocol);
                }
                SetupSignalDltProperties(dltSig);
                return;
            }
        }

        /// <summary>
        /// Set up the vtab controls (property grid and table) according to the specified signal.
        /// </summary>
        private void SetupVTabProperties(ImportedSignalBase selectedSignal)
        {
            // The numeric-to-text category is cleared and hidden first. AddVTabRangeProperties
            // then decides whether to show it again.
            CategoryRow valTableRow = (CategoryRow) ipeVGridSignalProps.Rows[(int) SignalImportDefinitionIndex.XCPSIGNALIMPORT_PROPS_XCP_VTAB_NUMERIC_TO_TEXT];
            valTableRow.ChildRows.Clear();
            valTableRow.Visible = false;
            IVTabScaling selectedVTab = null;
            // In identifier mode, the table is looked up by VTabIdentifier in the handler's shared
            // VerbalTables. An empty or unknown identifier leaves selectedVTab null, which keeps
            // the row hidden.
            if (handler.SetOnlyVTabIdentifier)
            {
                if (!string.IsNullOrEmpty(selectedSignal.VTabIdentifier) && handler.VerbalTables.ContainsKey(selectedSignal.VTabIdentifier))
                {
                    selectedVTab = handler.VerbalTables[selectedSignal.VTabIdentifier];
                    var factorOffsetScaling = selectedSignal.OptScaling as IFactorOffsetScaling;
                    if (factorOffsetScaling != null)
                    {
                        // Factor and offset are written into the table instance held in
                        // handler.VerbalTables, so that instance keeps these values after the
                        // selection changes.
                        selectedVTab.Factor = factorOffsetScaling.Factor;
                        selectedVTab.Offset = factorOffsetScaling.Offset;
                    }
                }
            }
            else
            {
                // Otherwise the signal's own scaling is used, and it becomes null when that
                // scaling is not an IVTabScaling.
                selectedVTab = selectedSignal.OptScaling as IVTabScaling;
            }
            // The signal is passed along so that its CompuVTabRangeMixed flag can hide the
            // category.
            AddVTabRangeProperties(valTableRow, selectedSignal, selectedVTab);
        }
    }
}
