/*
 * Fills the import dialog's vertical property grid with rows describing a selected GMLAN or J1939
 * protocol, message or signal. Each method takes a category row at a fixed offset from
 * PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS, clears its children and adds new rows built by
 * SetupPropertyRow: offset 0 holds protocol data, +2 the transmission classes or the message, +3
 * the assembly list, +4 the signal and +6 the compu table. Whenever a value's matching Mixed flag
 * is set, its row shows an empty string instead of the value. The protocol methods record the
 * shown protocol in displayedProtocol, while the signal methods share helpers such as
 * AddImportedSignalProperties, AddCompuTabProperties and SetupVTabProperties with the other
 * protocol handlers.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Acquisition.Model.Properties;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.AutosarImporter;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Import dialog based on <see cref="Visual.Controls.IPEForm"/>
    /// </summary>
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Builds the protocol view for a GMLAN protocol. SetupEcuProperties runs first with true,
        /// where the J1939 path passes false. Only then is the protocol category filled with
        /// general rows, CAN-based rows and the GMLAN-specific list. The transmission-class
        /// category is rebuilt last.
        /// </summary>
        private void SetupGmLanProtocolProperties( ImportedProtocolGmLan gmLanProto )
        {
            // general gmlan stuff
            SetupEcuProperties( true );

            // afterwards fill the gmlan stuff with the content of the selected gmlan-protocol object
            var selectedNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS ];
            // The caption comes from the shared protocol caption format, filled with the generic
            // protocol label and the protocol type's text from EProtocolToString.
            selectedNodeRow.Properties.Caption = string.Format( Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString( gmLanProto.ProtocolType, 0 ) );
            // Clearing comes before any rows are added, so rows left over from the previously
            // selected protocol or signal do not pile up in this category.
            selectedNodeRow.ChildRows.Clear();
            AddGeneralProtocolProperties( selectedNodeRow, gmLanProto );
            AddCanBasedProtocolProperties( selectedNodeRow, gmLanProto );

            // The array order is the display order. Only the extended response timeout is
            // converted, from milliseconds to seconds for a Time ValueWithUnit (5000 ms becomes
            // 5.0). The other millisecond values, such as ResponseTimeoutMs and RequestDelayMs,
            // are passed through unchanged.
            selectedNodeRow.ChildRows.AddRange( new BaseRow[]
            {
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_ADDRESSING_MODE, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_ADDRESSING_MODE, gmLanProto.AddressingMode ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_EXT_RESPONSE_TIMEOUT_MS, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, new ValueWithUnit( gmLanProto.ExtResponseTimeoutMs / 1000.0, PhysicalDimensionTypes.Time ) ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_MEMORY_ADDRESS_SIZE_IN_BYTES, Resources.PROPERTY_GRID_PROTO_PROP_MEMORY_ADDRESS_SIZE_IN_BYTES, gmLanProto.MemoryAddressSizeInBytes ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_MODE, Resources.PROPERTY_GRID_PROTO_PROP_MODE, gmLanProto.Mode ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_NO_MISSING_RESPONSE_FOR_RE_INIT, Resources.PROPERTY_GRID_PROTO_PROP_NO_MISSING_RESPONSE_FOR_RE_INIT, gmLanProto.NoMissingResponseForReInit ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_PHYSICAL_REQUEST_CAN_ID, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_PHYSICAL_REQUEST_CAN_ID, gmLanProto.PhysicalRequestCanId ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_REQUEST_DELAY_MS, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_REQUEST_DELAY_MS, gmLanProto.RequestDelayMs ),
                SetupPropertyRow( IMPORT_PROPERTY_RESPONSE_TIMEOUT_MS, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, gmLanProto.ResponseTimeoutMs ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_USDT_RESPONSE_CAN_ID, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_USDT_RESPONSE_CAN_ID, gmLanProto.UsdtResponseCanId ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_UUDT_RESPONSE_CAN_ID, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_UUDT_RESPONSE_CAN_ID, gmLanProto.UudtResponseCanId ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_FREE_PID_RANGE_MIN, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_FREE_PID_RANGE_MIN, gmLanProto.FreePidRangeMin ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_FREE_PID_RANGE_MAX, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_FREE_PID_RANGE_MAX, gmLanProto.FreePidRangeMax ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_FREE_DPID_RANGE_MIN, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_FREE_DPID_RANGE_MIN, gmLanProto.FreeDpidRangeMin ),
                SetupPropertyRow( IMPORT_PROPERTY_GMLAN_FREE_DPID_RANGE_MAX, Resources.PROPERTY_GRID_PROTO_PROP_GMLAN_FREE_DPID_RANGE_MAX, gmLanProto.FreeDpidRangeMax ),
            });

            // Fills the category two rows below the protocol row, which the J1939 path uses for
            // the message instead.
            SetupGmLanTransmissionClassesProperties( gmLanProto );

            // Set only after all rows are built, so displayedProtocol names the protocol whose
            // rows are actually in the grid.
            displayedProtocol = gmLanProto;
        }

        /// <summary>
        /// Rebuilds the category at offset +2 as a list of sub-categories, one per non-polling
        /// transmission class of the protocol. Each sub-category shows that class's category and
        /// request rate.
        /// </summary>
        void SetupGmLanTransmissionClassesProperties( ImportedProtocolGmLan gmLanProto )
        {
            CategoryRow categoryRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 2 ];
            categoryRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_TRANSMISSION_CLASSES;
            categoryRow.ChildRows.Clear();

            // Grid updates are suspended while the rows are added. The finally block always
            // resumes them, even if building a row throws.
            ipeVGridSignalProps.BeginDataUpdate();
            try
            {
                foreach (ITransmissionClass transmissionClass in gmLanProto.TransmissionClassList )
                {
                    // Classes of category Polling get no rows. Every other class gets
                    // its own sub-category.
                    if (transmissionClass.TransmissionCategory != TransmissionCategory.Polling)
                    {
                        // Each non-polling class gets exactly two rows, category and request rate,
                        // which are grouped under their own sub-category.
                        BaseRow[] rows = new BaseRow[2];
                        rows[0] = SetupPropertyRow( IMPORT_PROPERTY_TRANSMISSION_CLASS_CATEGORY, Resources.PROPERTY_GRID_DAQ_LIST_PROP_TRANSMISSION_CLASS_CATEGORY, transmissionClass.TransmissionCategory );
                        // The request rate is turned into a frequency by 1000.0 divided by the
                        // rate, so a rate of 100 is shown as 10.0. Because this is floating-point
                        // division, a rate of 0 gives infinity and does not throw.
                        rows[1]= SetupPropertyRow( IMPORT_PROPERTY_TRANSMISSION_CLASS_REQUEST_RATE, Resources.PROPERTY_GRID_DAQ_LIST_PROP_TRANSMISSION_CLASS_REQUEST_RATE, new ValueWithUnit( 1000.0 / transmissionClass.RequestRate, PhysicalDimensionTypes.Frequency ) );
                        BaseRow[] childRows = new BaseRow[ 1 ];
                        // The sub-category is a RalvazaCategoryRow captioned with the class name.
                        // The class's two rows are nested inside it, not added directly under the
                        // transmission-classes category.
                        childRows[0]= new RalvazaCategoryRow();
                        childRows[0].Properties.Caption = transmissionClass.Name;
                        childRows[0].ChildRows.AddRange( rows );
                        categoryRow.ChildRows.AddRange( childRows );
                    }
                }
            }
            finally
            {
                ipeVGridSignalProps.EndDataUpdate();
            }
        }

        /// <summary>
        /// Builds the signal category at offset +4 for a GMLAN signal. Shared signal,
        /// imported-signal and array rows come first, followed by six GMLAN addressing rows. The
        /// compu table and VTab sections are then refreshed.
        /// </summary>
        void SetupSignalGmLanProperties( ImportedGmLanSignal gmLanSignal )
        {
            CategoryRow selectedNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 4 ];
            selectedNodeRow.ChildRows.Clear();
            AddImportedSignalProperties( selectedNodeRow, gmLanSignal );
            AddSignalProperties( selectedNodeRow, gmLanSignal );
            AddArraySignalProperties( selectedNodeRow, gmLanSignal );

            // Fixed slots in display order: address, address extension, job mode, DPID, DPID start
            // byte and PID. Each slot gets either an empty text row, when its Mixed flag is set,
            // or the value in a hex editor.
            var rows = new BaseRow[ 6 ];
            if (gmLanSignal.AddressMixed)
            {
                // Because the mixed case passes a plain string without an editor type, it does not
                // get the hex editor used in the else branch.
                rows[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, string.Empty );
            }
            else
            {
                rows[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, gmLanSignal.Address, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            if (gmLanSignal.AddressExtMixed)
            {
                rows[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, string.Empty );
            }
            else
            {
                rows[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, gmLanSignal.AddressExt, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            if (gmLanSignal.JobModeMixed)
            {
                rows[ 2 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_JOB_MODE, Resources.PROPERTY_GRID_SIGNAL_PROP_GMLAN_JOB_MODE, string.Empty );
            }
            else
            {
                rows[ 2 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_JOB_MODE, Resources.PROPERTY_GRID_SIGNAL_PROP_GMLAN_JOB_MODE, gmLanSignal.JobMode, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            if (gmLanSignal.DPIDMixed)
            {
                rows[ 3 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_DPID, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID, string.Empty );
            }
            else
            {
                rows[ 3 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_DPID, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID, gmLanSignal.DPID, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            if (gmLanSignal.DPIDStartByteMixed)
            {
                rows[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_DPID_START_BYTE, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID_START_BYTE, string.Empty );
            }
            else
            {
                rows[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_DPID_START_BYTE, Resources.PROPERTY_GRID_SIGNAL_PROP_DPID_START_BYTE, gmLanSignal.DPIDStartByte, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            if (gmLanSignal.PIDMixed)
            {
                rows[ 5 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_PID, Resources.PROPERTY_GRID_SIGNAL_PROP_PID, string.Empty );
            }
            else
            {
                rows[ 5 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_GMLAN_PID, Resources.PROPERTY_GRID_SIGNAL_PROP_PID, gmLanSignal.PID, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
            }

            // The six addressing rows are appended after the rows the three helpers added, so they
            // always appear at the end of the signal category.
            selectedNodeRow.ChildRows.AddRange( rows );

            // The compu table category at offset +6 is first emptied and hidden. This way a signal
            // without a table does not show the previous signal's entries.
            var selectedSubNodeCompuTabRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 4 + 2 ];
            selectedSubNodeCompuTabRow.ChildRows.Clear();
            selectedSubNodeCompuTabRow.Visible = false;

            // Only a scaling that implements ICompuTabScaling and has at least one entry is passed
            // on to AddCompuTabProperties. An empty table, or another scaling type, leaves the
            // category hidden and empty.
            if (gmLanSignal.OptScaling is ICompuTabScaling optScaling
                && optScaling.Count > 0)
            {
                AddCompuTabProperties( selectedSubNodeCompuTabRow, gmLanSignal );
            }

            // VTab rows are refreshed for every GMLAN signal, whatever its scaling.
            SetupVTabProperties( gmLanSignal );
        }

        /// <summary>
        /// Builds the protocol view for a J1939 protocol. SetupEcuProperties runs with false, then
        /// the protocol category gets the general and CAN-based rows but no J1939-specific rows.
        /// </summary>
        void SetupJ1939ProtocolProperties( ImportedProtocolJ1939 j1939Proto )
        {
            // general j1939 stuff
            SetupEcuProperties( false );

            // afterwards fill the j1939 stuff with the content of the selected j1939-protocol object
            CategoryRow selectedNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS ];
            selectedNodeRow.Properties.Caption = string.Format( Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString( j1939Proto.ProtocolType, 0 ) );
            selectedNodeRow.ChildRows.Clear();
            AddGeneralProtocolProperties( selectedNodeRow, j1939Proto );
            AddCanBasedProtocolProperties( selectedNodeRow, j1939Proto );

            // afterwards fill the j1939 stuff with the content of the selected j1939-protocol object's message
            CategoryRow selectedSubNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 2 ];
            // Offset +2 is renamed to the message caption, emptied and shown. In the GMLAN path
            // this same row is filled with transmission classes by
            // SetupGmLanTransmissionClassesProperties.
            selectedSubNodeRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MESSAGE;
            selectedSubNodeRow.ChildRows.Clear();
            selectedSubNodeRow.Visible = true;

            // The assembly list category at offset +3 is hidden for J1939 protocols. The GMLAN
            // path leaves it as it is.
            CategoryRow assemblyListNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 3 ];
            assemblyListNodeRow.Visible = false;

            displayedProtocol = j1939Proto;
        }

        /// <summary>
        /// Fills the message category from the signal's parent message. The parent must be an
        /// ImportedJ1939Message: otherwise messageObj is null and the first member access throws.
        /// Seven general message rows always come first. The J1939 header rows, the data page and
        /// possibly an on-request-only row are added only when the CAN ID is not mixed.
        /// </summary>
        private void AddJ1939MessageProperties( CategoryRow messageRow, ImportedSignalBase signal )
        {
            ImportedJ1939Message messageObj = signal.Parent as ImportedJ1939Message;

            // The seven slots are name, CAN ID, length, sample rate, cyclic, comment and sender.
            // All but the CAN ID and cyclic rows are passed as strings, with an empty string when
            // their Mixed flag is set.
            BaseRow[] cells = new BaseRow[ 7 ];
            cells[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_NAME, Resources.PROPERTY_GRID_MESSAGE_NAME, (messageObj.NameMixed ) ? string.Empty : messageObj.Name );
            if (messageObj.CanIdMixed)
            {
                cells[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_CAN_ID, Resources.PROPERTY_GRID_MESSAGE_CAN_ID, string.Empty );
            }
            else
            {
                cells[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_CAN_ID,
                                               Resources.PROPERTY_GRID_MESSAGE_CAN_ID,
                                               messageObj.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit );
            }
            cells[ 2 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_LENGTH, Resources.PROPERTY_GRID_MESSAGE_LENGTH, (messageObj.LengthMixed) ? string.Empty : messageObj.Length.ToString() );
            // The sample rate is read from the signal, not the message, and turned into a
            // Frequency value text. It has its own SamplingRateMixed flag.
            cells[ 3 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_SAMPLERATE, Resources.PROPERTY_GRID_MESSAGE_SAMPLERATE, (signal.SamplingRateMixed) ? string.Empty : new ValueWithUnit( signal.SamplingRate, PhysicalDimensionTypes.Frequency ).ToString() );
            // The cyclic value is a nullable bool, so the mixed state reaches SetupBoolPropertyRow
            // as null instead of as true or false.
            var cyclicValue = ( messageObj.CyclicMixed ) ? (bool?) null : messageObj.Cyclic;
            cells[ 4 ] = SetupBoolPropertyRow( IMPORT_PROPERTY_MESSAGE_CYCLIC, Resources.PROPERTY_GRID_MESSAGE_CYCLIC, cyclicValue );
            cells[ 5 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_COMMENT, Resources.PROPERTY_GRID_MESSAGE_COMMENT, ( messageObj.CommentMixed ) ? string.Empty : messageObj.Comment );
            cells[ 6 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_SENDER, Resources.PROPERTY_GRID_MESSAGE_SENDER, ( messageObj.SenderMixed ) ? string.Empty : messageObj.Sender );

            // Clearing here replaces anything left in the message category, including what
            // SetupJ1939ProtocolProperties or a previous signal left there.
            messageRow.ChildRows.Clear();
            messageRow.ChildRows.AddRange( cells );

            // With a mixed CAN ID, the message category keeps only the seven general rows.
            // Priority, source address, PGN, PDU format, group extension or destination, data page
            // and on-request-only rows are all skipped.
            if (!messageObj.CanIdMixed)
            {
                cells = new BaseRow[ 5 ];
                cells[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_PRIORITY, Resources.PROPERTY_GRID_J1939_MESSAGE_PRIORITY, messageObj.Priority.ToString() );
                // J1939 reserves 254 as the null address and 255 as the global address. Here 254
                // shows as blank, 255 shows the broadcast text and any other value, such as 0x21,
                // shows in a hex editor.
                switch (messageObj.SourceAddress)
                {
                case 254:
                    cells[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_SOURCE_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_SOURCE_ADDRESS, string.Empty );
                    break;
                case 255:
                    cells[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_SOURCE_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_SOURCE_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSGAGE_BROADCAST_ADDRESS );
                    break;
                default:
                    cells[ 1 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_SOURCE_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_SOURCE_ADDRESS, messageObj.SourceAddress, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
                    break;
                }

                cells[ 2 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_PGN, Resources.PROPERTY_GRID_J1939_MESSAGE_PGN, messageObj.ParameterGroupNumber, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
                cells[ 3 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_PDU_FORMAT, Resources.PROPERTY_GRID_J1939_MESSAGE_PDU_FORMAT, messageObj.PduFormat, ProtocolSpecificGridColumn.EditorTypes.HexEdit );

                // The fifth slot shows either the group extension, when the message has no
                // destination address, or the destination address. It uses the same 254/255/other
                // mapping as the source address.
                if (!messageObj.HasDestinationAddress)
                {
                    cells[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_GROUP_EXTENSION, Resources.PROPERTY_GRID_J1939_MESSAGE_GROUP_EXTENSION, messageObj.GroupExtension, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
                }
                else
                {
                    int destAddr = ( messageObj.HasDestinationAddress ) ? messageObj.DestinationAddress : 255;
                    switch (destAddr)
                    {
                    case 254:
                        cells[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_DESTINATION_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_DESTINATION_ADDRESS, string.Empty );
                        break;
                    case 255:
                        cells[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_DESTINATION_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_DESTINATION_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSGAGE_BROADCAST_ADDRESS );
                        break;
                    default:
                        cells[ 4 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_DESTINATION_ADDRESS, Resources.PROPERTY_GRID_J1939_MESSAGE_DESTINATION_ADDRESS, destAddr, ProtocolSpecificGridColumn.EditorTypes.HexEdit );
                        break;
                    }
                }
                // The five J1939 header rows are appended after the seven general rows, followed
                // by the data page row.
                messageRow.ChildRows.AddRange( cells );

                cells = new BaseRow[ 1 ];
                cells[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_J1939_MESSAGE_DATA_PAGE, Resources.PROPERTY_GRID_J1939_MESSAGE_DATA_PAGE, messageObj.DataPage );
                messageRow.ChildRows.AddRange( cells );

                // The on-request-only row appears only when the bus connector can send messages
                // for the signal's protocol type. The signal is cast to ImportedJ1939Signal here,
                // so any other signal type throws at this point.
                if (handler.BusConnector.SupportsSendingMessages( ( (ImportedJ1939Signal) signal ).Protocol.ProtocolType ))
                {
                    cells = new BaseRow[ 1 ];
                    cells[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_MESSAGE_ON_REQUEST_ONLY, Resources.PROPERTY_GRID_MESSAGE_ON_REQUEST_ONLY, (messageObj.OnRequestOnlyMixed) ? (bool?) null : messageObj.OnRequestOnly );
                    messageRow.ChildRows.AddRange( cells );
                }
            }
        }

        /// <summary>
        /// Builds the signal view for a J1939 signal. It fills the signal category at offset +4 and
        /// the message category at offset +2, then appends the signal CAN ID and any multiplexer
        /// rows. The compu table and VTab sections are refreshed last.
        /// </summary>
        private void SetupSignalJ1939Properties( ImportedJ1939Signal j1939Signal )
        {
            CategoryRow selectedNodeRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 4 ];
            selectedNodeRow.ChildRows.Clear();
            AddImportedSignalProperties( selectedNodeRow, j1939Signal );
            AddSignalProperties( selectedNodeRow, j1939Signal );
            // The SPN row is added only for SPNs strictly between 0 and 524287 (2^19 − 1). SPN 190
            // gets a row, while 0 and 524287 do not.
            if (j1939Signal.SPN > 0 && j1939Signal.SPN < 524287)
            {
                AddSpnStatusSignalProperties( selectedNodeRow, j1939Signal );
            }

            // settings for message category
            CategoryRow messageRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 2 ];
            // Rebuilds the message category from the signal's parent message, using the offset +2
            // row that SetupJ1939ProtocolProperties captioned as the message category.
            AddJ1939MessageProperties( messageRow, j1939Signal );

            //extend it with the signal id-rows
            var childRows = new BaseRow[ 1 ];
            // The signal's own CAN ID row is appended after the shared and SPN rows. It is blank
            // when CanIdMixed is set and uses the CAN ID editor otherwise.
            if (j1939Signal.CanIdMixed)
            {
                childRows[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_CAN_ID, Resources.PROPERTY_GRID_SIGNAL_PROP_CAN_ID, string.Empty );
            }
            else
            {
                childRows[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_CAN_ID,
                                                   Resources.PROPERTY_GRID_SIGNAL_PROP_CAN_ID,
                                                   j1939Signal.CanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit );
            }
            selectedNodeRow.ChildRows.AddRange( childRows );

            // multiplexer configuration
            if (j1939Signal.MultiplexerType != MultiplexerType.NormalSignal)
            {
                // Multiplexer rows are added only for signals that are not of type NormalSignal,
                // and they come after the CAN ID row.
                AddMultiplexerProperties( j1939Signal, selectedNodeRow );
            }

            // The same reset-then-fill step as for GMLAN signals: the compu table category is
            // emptied and hidden, and refilled only for a non-empty ICompuTabScaling.
            var selectedSubNodeCompuTabRow = (CategoryRow)ipeVGridSignalProps.Rows[ PROPERTY_ROW_INDEX_SIGNAL_OR_STIMULUS + 4 + 2 ];
            selectedSubNodeCompuTabRow.ChildRows.Clear();
            selectedSubNodeCompuTabRow.Visible = false;

            if (j1939Signal.OptScaling is ICompuTabScaling optScaling
                && optScaling.Count > 0 )
            {
                AddCompuTabProperties( selectedSubNodeCompuTabRow, j1939Signal );
            }

            SetupVTabProperties( j1939Signal );
        }

        /// <summary>
        /// Appends a single SPN row at the end of the signal category. The SPN is shown as decimal
        /// text, or blank when SPNMixed is set.
        /// </summary>
        private void AddSpnStatusSignalProperties( CategoryRow signalRow, ImportedJ1939Signal signal )
        {
            var rows = new BaseRow[ 1 ];
            rows[ 0 ] = SetupPropertyRow( IMPORT_PROPERTY_SIGNAL_SPN, Resources.PROPERTY_GRID_SIGNAL_PROP_SPN, ( signal.SPNMixed ) ? string.Empty : signal.SPN.ToString() );
            signalRow.ChildRows.AddRange( rows );
        }
    }
}
