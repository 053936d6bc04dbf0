/*
 * Fills the import dialog's vertical property grid with rows that describe the selected CCP,
 * DLT-over-Ethernet or FlexRay protocol, a selected CCP or DLT signal, and the DLT message that
 * holds such a signal. Each setup method looks up a fixed category row by its index constant,
 * clears that category's children and appends new rows built by SetupPropertyRow and shared Add...
 * helpers. The caller must therefore pick the method that matches the selected item's type. Where
 * a value's Mixed flag is set, an empty or zero value is shown instead. The protocol methods store
 * the shown protocol in displayedProtocol as their last step, and UpdateCcpProtocolProperties
 * later refreshes only the XCP bus load row.
 */
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Setup the display of the specified ccp protocol.
        /// </summary>
        /// <param name="ccpProto">
        /// The imported <c>CCP</c> protocol.
        /// </param>
        private void SetupCcpProtocolProperties(ImportedProtocolCcp ccpProto)
        {
            // Setup signal properties.
            SetupEcuProperties(true);

            // The protocol category is a fixed top-level row reached by index, so the cast assumes
            // Rows at INDEX_CATEGORY_PROTOCOL is a CategoryRow.
            CategoryRow protocolSpecificCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PROTOCOL];
            // The caption comes from a resource format string filled with the generic protocol
            // caption and the protocol type's text from EProtocolToString.
            protocolSpecificCategory.Properties.Caption = string.Format(
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL,
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_PROTOCOL,
                                                              new EProtocolToString(
                                                                  ccpProto.ProtocolType,
                                                                  0));

            // Old child rows are removed first so that rows from a previously shown protocol do
            // not stay. The rows that follow keep this order: general rows, then seed-and-key
            // rows, then CAN rows, then the eight CCP rows.
            protocolSpecificCategory.ChildRows.Clear();
            // general protocol properties
            AddGeneralProtocolProperties(protocolSpecificCategory, ccpProto);
            // seed and key protocol properties
            AddSeedAndKeyedProtocolProperties(protocolSpecificCategory, ccpProto);
            // can based protocol properties
            AddCanBasedProtocolProperties(protocolSpecificCategory, ccpProto);

            // protocol specific properties
            BaseRow[] rows = new BaseRow[8];
            // A non-positive SJW is treated as not set and shown as the unspecified text instead
            // of a number. For example, 0 shows that text and 2 shows 2.
            if (ccpProto.Sjw <= 0)
            {
                // sjw
                rows[0] = SetupPropertyRow(
                    IMPORT_PROPERTY_SJW,
                    Properties.Resources.PROPERTY_GRID_PROTO_PROP_SJW,
                    Properties.Resources.VALUE_UNSPECIFIED);
            }
            else
            {
                // sjw
                rows[0] = SetupPropertyRow(
                    IMPORT_PROPERTY_SJW,
                    Properties.Resources.PROPERTY_GRID_PROTO_PROP_SJW,
                    ccpProto.Sjw);
            }

            // byte order
            rows[1] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_BYTE_ORDER,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_BYTE_ORDER,
                ccpProto.ByteOrder.GetByteOrderName());
            // bytes only
            rows[2] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_BYTES_ONLY,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_BYTES_ONLY,
                ccpProto.BytesOnly);
            // cro
            rows[3] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_CRO,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_CRO,
                ccpProto.CRO,
                ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
            // dto
            rows[4] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_DTO,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_DTO,
                ccpProto.DTO,
                ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
            // optional command list
            rows[5] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_OPTIONAL_COMMAND_LIST,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_OPTIONAL_COMMAND_LIST,
                ccpProto.OptionalCommandList);
            // station id
            rows[6] = SetupPropertyRow(
                IMPORT_PROPERTY_CCP_STATION_ID,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STATION_ID,
                ccpProto.StationID,
                ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            // address extension type
            string addrExtTypeString;
            // Address extension type 0 shows the DAQ resource text and 1 shows the ODT resource
            // text. Any other value, such as 5, is shown as its plain number.
            switch (ccpProto.AddrExtensionType)
            {
                case 0:
                    addrExtTypeString = Properties.Resources.CCP_ADDRESS_EXTENSION_DAQ;

                    break;
                case 1:
                    addrExtTypeString = Properties.Resources.CCP_ADDRESS_EXTENSION_ODT;

                    break;
                default:
                    addrExtTypeString = ccpProto.AddrExtensionType.ToString();

                    break;
            }

            // This row is passed the text editor type because its value is the string chosen
            // above, not a number.
            rows[7] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_CCP_ADDRESS_EXTENSION_TYPE,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_EXTENSION_TYPE,
                addrExtTypeString,
                ProtocolSpecificGridColumn.EditorTypes.TextEdit);

            // The eight CCP rows are appended after the general, seed-and-key and CAN rows added
            // above.
            protocolSpecificCategory.ChildRows.AddRange(rows);

            // The bus load is computed from dummyProto, not from the ccpProto argument. The "as"
            // cast yields null when dummyProto is not an ImportedProtocolCcp.
            var calibrationProto = dummyProto as ImportedProtocolCcp;

            // A second array holds the bus load limit row and the bus load row, which are appended
            // after the CCP rows.
            rows = new BaseRow[2];
            // xcp bus load maximum
            const double BUS_LOAD_MAX = 90;
            // The limit row shows the fixed 90 with two decimals and a percent sign, for example
            // "90.00%" in a culture that uses a period as decimal separator.
            rows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_XCP_BUS_LOAD_MAX,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_XCP_BUS_LOAD_MAX,
                string.Format("{0:F2}%", BUS_LOAD_MAX));
            // xcp bus load
            var busLoad = BusLoadInfo.BusLoad(calibrationProto);
            // A NaN or infinite bus load is shown as the not-calculable text. Any other value is
            // formatted like the limit, so 45.678 shows as "45.68%".
            rows[1] = SetupPropertyRow(
                IMPORT_PROPERTY_XCP_BUS_LOAD,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_XCP_BUS_LOAD,
                double.IsNaN(busLoad) || double.IsInfinity(busLoad)
                    ? Properties.Resources.BUS_LOAD_NOT_CALCULABLE
                    : string.Format("{0:F2}%", busLoad));

            // The row is marked invalid only for a finite value strictly above 90. So 90.00 is not
            // marked, 92.5 is marked, and NaN or infinity is never marked.
            var busLoadInvalid = !double.IsNaN(busLoad)
                                 && !double.IsInfinity(busLoad)
                                 && busLoad > BUS_LOAD_MAX;
            // The highlight colour is always assigned, but UseBackColor decides whether it is
            // drawn. This lets the update method toggle the highlight without assigning the colour
            // again.
            rows[1].Appearance.BackColor = InvalidDaqListCellBackgroundColor;
            rows[1].Appearance.Options.UseBackColor = busLoadInvalid;

            // Both bus load rows exist in every case but are visible only while ConfigViaDaqLists
            // is set. UpdateCcpProtocolProperties relies on this and skips its work otherwise.
            rows[0].Visible = ConfigViaDaqLists;
            rows[1].Visible = ConfigViaDaqLists;

            protocolSpecificCategory.ChildRows.AddRange(rows);

            // The DAQ list rows are set up after the protocol category is complete.
            SetupCcpDaqListProperties(ccpProto);

            // displayedProtocol is assigned last, after all rows for this protocol exist.
            displayedProtocol = ccpProto;
        }

        /// <summary>
        /// Refreshes only the XCP bus load row that SetupCcpProtocolProperties created, recomputing
        /// the value from dummyProto in the same way.
        /// </summary>
        private void UpdateCcpProtocolProperties(ICcpProtocol ccpProto)
        {
            // The bus load rows are hidden when ConfigViaDaqLists is off, so no refresh is needed.
            if (!ConfigViaDaqLists)
            {
                return;
            }

            var calibrationProto = dummyProto as ImportedProtocolCcp;

            // The same NaN, infinity and greater-than-90 rules as in SetupCcpProtocolProperties
            // apply. The literal 90 here must stay equal to that method's BUS_LOAD_MAX for the
            // display and the highlight to agree.
            var busLoad = BusLoadInfo.BusLoad(calibrationProto);
            var busLoadInvalid = !double.IsNaN(busLoad)
                                 && !double.IsInfinity(busLoad)
                                 && busLoad > 90;

            // Only the protocol category's direct children are searched. If no row with the bus
            // load name is present, the loop ends and nothing changes.
            var category = (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PROTOCOL];
            foreach (BaseRow row in category.ChildRows)
            {
                if (!row.Name.Equals(IMPORT_PROPERTY_XCP_BUS_LOAD))
                {
                    continue;
                }

                // The displayed value is replaced in place, using the same not-calculable text or
                // two-decimal percent format as at creation.
                row.Properties.Value = double.IsNaN(busLoad) || double.IsInfinity(busLoad)
                                           ? Properties.Resources.BUS_LOAD_NOT_CALCULABLE
                                           : string.Format("{0:F2}%", busLoad);
                row.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                row.Appearance.Options.UseBackColor = busLoadInvalid;

                // Only the first matching row is updated.
                return;
            }
        }

        /// <summary>
        /// Rebuilds the signal category for a CCP signal. The scaling category is emptied and
        /// hidden, then refilled only when the signal has a non-empty compu-tab scaling.
        /// </summary>
        private void SetupSignalCcpProperties(ImportedCcpSignal ccpSignal)
        {
            CategoryRow signalCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_SIGNAL];
            // Measurement signals get the signal caption. Every other signal type gets the
            // characteristic caption.
            if (ccpSignal.SignalType == Shared.Types.ImportedSignalType.Measurement)
            {
                signalCategory.Properties.Caption =
                    Properties.Resources.PROPERTY_GRID_CAPTION_SIGNAL;
            }
            else
            {
                signalCategory.Properties.Caption =
                    Properties.Resources.PROPERTY_GRID_CAPTION_CHARACTERISTIC;
            }

            // The shared signal rows are added in this order: imported, signal, A2L and array. The
            // two CCP address rows then go at the end.
            signalCategory.ChildRows.Clear();
            // general signal's properties
            AddImportedSignalProperties(signalCategory, ccpSignal);
            // signal properties
            AddSignalProperties(signalCategory, ccpSignal);
            // a2l signal
            AddA2LSignalProperties(signalCategory, ccpSignal);
            // array properties
            AddArraySignalProperties(signalCategory, ccpSignal);

            // ccp address
            BaseRow[] ccpRows = new BaseRow[2];
            // When the addresses differ (Mixed), an empty string is shown with no hex editor type.
            // Otherwise the address is shown with the hex editor.
            if (ccpSignal.AddressMixed)
            {
                ccpRows[0] = SetupPropertyRow(
                    IMPORT_PROPERTY_SIGNAL_CCP_ADDRESS,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS,
                    string.Empty);
            }
            else
            {
                ccpRows[0] = SetupPropertyRow(
                    IMPORT_PROPERTY_SIGNAL_CCP_ADDRESS,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS,
                    ccpSignal.Address,
                    ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            }

            // The address extension follows the same rule: empty when Mixed, otherwise a
            // hex-edited value.
            if (ccpSignal.AddressExtMixed)
            {
                ccpRows[1] = SetupPropertyRow(
                    IMPORT_PROPERTY_SIGNAL_CCP_ADDRESS_EXTENSION,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION,
                    string.Empty);
            }
            else
            {
                ccpRows[1] = SetupPropertyRow(
                    IMPORT_PROPERTY_SIGNAL_CCP_ADDRESS_EXTENSION,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION,
                    ccpSignal.AddressExt,
                    ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            }

            signalCategory.ChildRows.AddRange(ccpRows);

            // scaling
            CategoryRow scalingCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_SIGNAL_SCALING];
            // The scaling category is cleared and hidden first, so a compu table from a previously
            // shown signal does not remain. A compu-tab scaling with zero entries leaves the
            // category empty and hidden.
            scalingCategory.ChildRows.Clear();
            scalingCategory.Visible = false;

            // if the signal has compui-tab scaling, create rows again
            if (ccpSignal.OptScaling is ICompuTabScaling compuTab && compuTab.Count > 0)
            {
                AddCompuTabProperties(scalingCategory, ccpSignal);
            }

            // Value table rows are set up last, after the scaling category has been settled.
            SetupVTabProperties(ccpSignal);
        }

        /// <summary>
        /// Replaces the ECU category's rows with two rows, name and version, and makes the category
        /// visible.
        /// </summary>
        private void SetupDltEcuProperties(ImportedEcu ecu)
        {
            CategoryRow ecuCategory = (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_ECU];
            ecuCategory.Visible = true;
            ecuCategory.ChildRows.Clear();

            BaseRow[] ecuRows = new BaseRow[2];
            // A Mixed ECU key is shown as an empty name. The version is shown as it is in every
            // case.
            ecuRows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_ECU_NAME,
                Properties.Resources.PROPERTY_GRID_PROJECT_PROP_ECU_NAME,
                ecu.EcuKeyMixed ? string.Empty : ecu.EcuKey);
            ecuRows[1] = SetupPropertyRow(
                IMPORT_PROPERTY_ECU_VERSION,
                Properties.Resources.PROPERTY_GRID_PROJECT_PROP_ECU_VERSION,
                ecu.Version);

            ecuCategory.ChildRows.AddRange(ecuRows);
        }

        /// <summary>
        /// Shows a DLT-over-Ethernet protocol. Project and ECU rows are rebuilt inside one grid
        /// data update, then the protocol, message and PDU categories are prepared.
        /// </summary>
        private void SetupDltProtocolProperties(ImportedProtocolDltEthernet dltEthernetProto)
        {
            // BeginDataUpdate and EndDataUpdate batch the project and ECU row changes into one
            // refresh. The finally block makes sure the grid resumes updating and its scroller is
            // refreshed even if the setup throws.
            ipeVGridSignalProps.BeginDataUpdate();
            try
            {
                SetupProjectProperties(true);

                // The ECU is taken from the protocol's Parent. The "as" cast yields null if that
                // parent is not an ImportedEcu.
                var ecu = dltEthernetProto.Parent as ImportedEcu;
                SetupDltEcuProperties(ecu);
            }
            finally
            {
                ipeVGridSignalProps.EndDataUpdate();
                ipeVGridSignalProps.ViewInfo.Scroller.Update();
            }

            CategoryRow protocolSpecificCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PROTOCOL];
            protocolSpecificCategory.Properties.Caption = string.Format(
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL,
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_PROTOCOL,
                                                              new EProtocolToString(
                                                                  dltEthernetProto.ProtocolType,
                                                                  0));

            // Only the general protocol rows are added for DLT. No protocol-specific rows follow.
            protocolSpecificCategory.ChildRows.Clear();
            // general protocol properties
            AddGeneralProtocolProperties(protocolSpecificCategory, dltEthernetProto);

            // The message category is captioned as a message and left empty but visible.
            // AddDltMessageProperties fills it when a DLT signal is selected.
            CategoryRow messageCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_MESSAGE];
            messageCategory.Properties.Caption = Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE;
            messageCategory.ChildRows.Clear();
            messageCategory.Visible = true;

            // The PDU category is likewise emptied and shown. SetupSignalDltProperties later adds
            // the PDU ID row.
            CategoryRow pduCategory = (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PDU];
            pduCategory.ChildRows.Clear();
            pduCategory.Visible = true;

            // The protocol is recorded only after every category has been prepared.
            displayedProtocol = dltEthernetProto;
        }

        /// <summary>
        /// Replaces the message category's rows with nine rows describing the DLT message that owns
        /// the signal.
        /// </summary>
        private void AddDltMessageProperties(
            CategoryRow messageRow,
            ImportedSignalBase signal)
        {
            // The message is looked up first as the signal's direct parent and then as its
            // grandparent, so it is found in either nesting depth.
            var dltMessage = signal.Parent as ImportedDltMessage
                             ?? signal.Parent.Parent as ImportedDltMessage;

            // If neither ancestor is a DLT message, the method returns before clearing, so the
            // category keeps its existing rows.
            if (dltMessage == null)
            {
                return; // should never happen
            }

            // Each of the nine values is shown empty when its Mixed flag is set. The message ID is
            // the exception: it shows 0 in the hex editor instead.
            BaseRow[] rows = new BaseRow[9];

            // name
            rows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_MESSAGE_NAME,
                Properties.Resources.PROPERTY_GRID_MESSAGE_NAME,
                dltMessage.NameMixed
                    ? string.Empty
                    : dltMessage.Name);
            // message id
            rows[1] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_ID,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_ID,
                dltMessage.MessageIdMixed
                    ? 0U
                    : dltMessage.MessageId,
                ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            // length byte
            rows[2] = SetupPropertyRow(
                IMPORT_PROPERTY_MESSAGE_LENGTH,
                Properties.Resources.PROPERTY_GRID_MESSAGE_LENGTH,
                dltMessage.LengthMixed
                    ? string.Empty
                    : dltMessage.Length.ToString());
            // message type
            rows[3] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_TYPE,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_TYPE,
                dltMessage.MessageTypeMixed
                    ? string.Empty
                    : dltMessage.MessageTypeString);
            // message type info
            rows[4] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_INFO,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_INFO,
                dltMessage.MessageTypeInfoMixed
                    ? string.Empty
                    : dltMessage.MessageInfoString);
            // application id
            rows[5] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_APPLICATION_ID,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_APPLICATION_ID,
                dltMessage.ApplicationIdMixed
                    ? string.Empty
                    : dltMessage.ApplicationIdString);
            // context id
            rows[6] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_CONTEXT_ID,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_CONTEXT_ID,
                dltMessage.ContextIdMixed
                    ? string.Empty
                    : dltMessage.ContextIdString);
            // source file
            rows[7] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_SOURCE_FILE_NAME,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_SOURCE_FILE_NAME,
                dltMessage.SourceFileNameMixed
                    ? string.Empty
                    : dltMessage.SourceFileName);
            // line number
            rows[8] = SetupPropertyRow(
                IMPORT_PROPERTY_DLT_MESSAGE_SOURCE_LINE_NUMBER,
                Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_SOURCE_LINE_NUMBER,
                dltMessage.LineNumberMixed
                    ? string.Empty
                    : dltMessage.LineNumber.ToString());

            // Old rows are cleared only here, after all nine new rows have been built.
            messageRow.ChildRows.Clear();
            messageRow.ChildRows.AddRange(rows);
        }

        /// <summary>
        /// Rebuilds the signal, message, PDU and scaling categories for a DLT signal. Text-type
        /// rows are appended last.
        /// </summary>
        private void SetupSignalDltProperties(ImportedDltSignal dltSignal)
        {
            CategoryRow signalCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_SIGNAL];
            // The signal category is cleared once here. Later steps, including the multiplexer and
            // text rows, only append to it.
            signalCategory.ChildRows.Clear();
            // general signal's properties
            AddImportedSignalProperties(signalCategory, dltSignal);
            AddSignalBaseProperties(signalCategory, dltSignal);

            // After the imported and base rows, the start bit row goes next, followed by scaling
            // and data direction rows.
            BaseRow[] signalRows = new BaseRow[1];

            // start bit
            signalRows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_START_BIT,
                Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_START_BIT,
                dltSignal.StartBitMixed ? string.Empty : dltSignal.StartBit.ToString());

            // The start bit is shown as a string, or empty when Mixed.
            signalCategory.ChildRows.AddRange(signalRows);

            AddSignalScalingProperties(signalCategory, dltSignal);
            // data direction
            AddDataDirectionSignalProperties(signalCategory, dltSignal);

            CategoryRow messageCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_MESSAGE];
            // This fills the message category that SetupDltProtocolProperties left empty.
            AddDltMessageProperties(messageCategory, dltSignal);

            CategoryRow pduCategory = (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PDU];
            // The PDU category is cleared and made visible again with a single PDU ID row, which
            // is empty when Mixed.
            pduCategory.ChildRows.Clear();
            BaseRow[] pduRows = new BaseRow[1];

            pduRows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_PDU_ID,
                Properties.Resources.PROPERTY_GRID_PDU_ID,
                dltSignal.PduIdMixed
                    ? string.Empty
                    : dltSignal.PduId);

            pduCategory.ChildRows.AddRange(pduRows);
            pduCategory.Visible = true;

            // multiplexer
            if (dltSignal.MultiplexerType != MultiplexerType.NormalSignal)
            {
                // Multiplexer rows are appended to the signal category only for signals that are
                // not normal signals.
                AddMultiplexerProperties(dltSignal, signalCategory);
            }

            CategoryRow scalingCategory
                = (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_SIGNAL_SCALING];
            // As for CCP signals, the scaling category is cleared and hidden, and is refilled only
            // for a compu-tab scaling with at least one entry.
            scalingCategory.ChildRows.Clear();
            scalingCategory.Visible = false;

            // if the signal has compui-tab scaling, create rows again
            if (dltSignal.OptScaling is ICompuTabScaling compuTab && compuTab.Count > 0)
            {
                AddCompuTabProperties(scalingCategory, dltSignal);
            }

            SetupVTabProperties(dltSignal);

            // Only TEXT signals get the variable-size string rows. Every other data type stops
            // after the value table setup.
            if (dltSignal.DataType != Shared.Types.DataType.TEXT)
            {
                return;
            }

            SetupVariableSizedTextSignalProperties(signalCategory, dltSignal);
        }

        /// <summary>
        /// Appends six string-layout rows to the given signal category without clearing it. The
        /// caller has already cleared and filled the category.
        /// </summary>
        private void SetupVariableSizedTextSignalProperties(
            CategoryRow signalRow,
            ImportedDltSignal dltSignal)
        {
            // Each row shows its value as text, or an empty string when that value is Mixed. Enum
            // values are shown through their Get...Name helpers.
            BaseRow[] textSignalRows = new BaseRow[6];

            // ... string prefix ...
            textSignalRows[0] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_PREFIX_BITS,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_PREFIX_BITS,
                dltSignal.PrefixedLengthBitsMixed
                    ? string.Empty
                    : dltSignal.PrefixedLengthBits.ToString());

            // Each of the six rows has its horizontal alignment reset to Default, in the same way
            // for every row.
            textSignalRows[0].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            textSignalRows[1] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_ENCODING,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_ENCODING,
                dltSignal.StringEncodingMixed
                    ? string.Empty
                    : dltSignal.StringEncoding.GetEncodingName());

            textSignalRows[1].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            textSignalRows[2] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_LENGTH_INFO,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_LENGTH_INFO,
                dltSignal.StringLengthInfoMixed
                    ? string.Empty
                    : dltSignal.StringLengthInfo.GetStringLengthInfoName());

            textSignalRows[2].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            textSignalRows[3] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_TERMINATION,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_TERMINATION,
                dltSignal.StringTerminationMixed
                    ? string.Empty
                    : dltSignal.StringTermination.GetStringTerminationName());

            textSignalRows[3].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            textSignalRows[4] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_MIN_LENGTH,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_MIN_LENGTH,
                dltSignal.StringMinLengthMixed
                    ? string.Empty
                    : dltSignal.StringMinLength.ToString());

            textSignalRows[4].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            textSignalRows[5] = SetupPropertyRow(
                IMPORT_PROPERTY_SIGNAL_STRING_MAX_LENGTH,
                Properties.Resources.PROPERTY_GRID_PROTO_PROP_STRING_MAX_LENGTH,
                dltSignal.StringMaxLengthMixed
                    ? string.Empty
                    : dltSignal.StringMaxLength.ToString());

            textSignalRows[5].Appearance.TextOptions.HAlignment =
                DevExpress.Utils.HorzAlignment.Default;

            signalRow.ChildRows.AddRange(textSignalRows);
        }

        /// <summary>
        /// Shows a FlexRay protocol with general and FlexRay-specific rows. The message category is
        /// captioned as a frame and the PDU category is hidden.
        /// </summary>
        private void SetupFlexRayProtocolProperties(ImportedProtocolFlexRay flexRayProto)
        {
            // Setup signal properties.
            SetupEcuProperties(false);

            CategoryRow protocolSpecificCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PROTOCOL];
            protocolSpecificCategory.Properties.Caption = string.Format(
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL,
                                                              Properties.Resources
                                                                        .PROPERTY_GRID_CAPTION_PROTOCOL,
                                                              new EProtocolToString(
                                                                  flexRayProto.ProtocolType,
                                                                  0));

            protocolSpecificCategory.ChildRows.Clear();
            // general protocol properties
            AddGeneralProtocolProperties(protocolSpecificCategory, flexRayProto);
            // flexray protocol properties
            AddFlexRayProtocolProperties(protocolSpecificCategory, flexRayProto);

            CategoryRow messageCategory =
                (CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_MESSAGE];
            // The message category is reused for FlexRay frames, so only its caption changes. It
            // starts empty and visible.
            messageCategory.Properties.Caption = Properties.Resources.PROPERTY_GRID_CAPTION_FRAME;
            messageCategory.ChildRows.Clear();
            messageCategory.Visible = true;

            ((CategoryRow)ipeVGridSignalProps.Rows[INDEX_CATEGORY_PDU]).Visible = false;

            // FlexRay has no DAQ list or bus load rows. Setup ends by recording the shown
            // protocol.
            displayedProtocol = flexRayProto;
        }
    }
}
