/*
 * Builds the import dialog's state and, from the import handler's selected protocol, decides which
 * extra signal-grid columns the Structure tab shows. A single scratch dictionary mapping protocols
 * to captions is cleared and refilled for each candidate column, and a ProtocolSpecificGridColumn
 * definition joins protoSpecificColumns or ixvivanSpecificColumns only when the selected protocol
 * is one of its keys. After InitializeComponent creates the controls, the definitions become grid
 * columns and the saved layout is restored. J1939 columns that the layout left hidden are then
 * placed, and every definition takes back its column's final position, group index and width.
 * Last, the CAN ID and hex columns are cached in lists and the form is made transparent.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Both colours are fully opaque (alpha 0xff). The constructor does not use either of them.
        /// </summary>
        private readonly Color InvalidDaqListTextColor = Color.FromArgb(0xff, 0x80, 0x00, 0x00);
        private readonly Color InvalidDaqListCellBackgroundColor = Color.FromArgb(0xff, 0xff, 0xe0, 0xe0);

        /// <summary>
        /// Of the settings the constructor assigns to these options, only StoreRowProperties is set
        /// to false; all the others are true.
        /// </summary>
        private readonly RalvazaVGridOptionsLayout gridLayoutOptions = new RalvazaVGridOptionsLayout();

        /// <summary>
        /// Starts as an empty string rather than null and is not assigned in the constructor.
        /// </summary>
        private string importedFileName = string.Empty;

        #region Select All Button Callback

        /// <summary>
        /// While this is true, the constructor gives the button the select text and tooltip; false
        /// would give it the deselect ones.
        /// </summary>
        private bool ipeButtonSelectAllState = true;

        #endregion

        #region Protocol-specific columns as a read-only vertical grid (for Structure tab)

        /// <summary>
        /// Holds one definition per extra column that applies to the selected protocol, in the
        /// order the constructor blocks run. That order matters later, because the layout loop
        /// visits the definitions in list order.
        /// </summary>
        private readonly List<ProtocolSpecificGridColumn> protoSpecificColumns =
            new List<ProtocolSpecificGridColumn>();

        #endregion

        #region IXVIVAN-specific columns as a read-only vertical grid (for Structure tab)

        /// <summary>
        /// Gets entries only when the handler splits FlexRay signal names and FlexRay is the
        /// selected protocol. These columns are made read-only and are never repositioned.
        /// </summary>
        private readonly List<ProtocolSpecificGridColumn> ixvivanSpecificColumns =
            new List<ProtocolSpecificGridColumn>();

        #endregion

        #region CAN ID and HEX columns edit constraints
        
        /// <summary>
        /// Both lists are filled once at the end of the constructor. CanIdEdit columns from both
        /// definition lists go into the first list, and HexEdit columns, taken only from the
        /// protocol-specific list, go into the second.
        /// </summary>
        private readonly List<IPEGridColumn> canIdEditColumns = new List<IPEGridColumn>();
        private readonly List<IPEGridColumn> hexEditColumns = new List<IPEGridColumn>();

        #endregion

        #region Model data

        /// <summary>
        /// The constructor leaves both model collections empty. The old signals are keyed by a
        /// string.
        /// </summary>
        private readonly List<ImportedDialogDaqList> daqLists = new List<ImportedDialogDaqList>();
        private readonly Dictionary<string, ImportedSignalBase> oldSignalList = new Dictionary<string, ImportedSignalBase>();

        #endregion

        #region Disable from code settings

        private Color readOnlyTextColor = Color.Black;

        #endregion
        
        /// <summary>
        /// Both display bases start at 16, so CAN ID and hex values are first shown in hexadecimal.
        /// </summary>
        private int canIdDisplayBase = 16;
        private int hexDisplayBase = 16;

        /// <summary>
        /// The constructor reads importHandler's Factory, SelectedProtocol,
        /// Importer.SourceFileName, BusConnector and several flags before any control exists. A
        /// null SourceFileName would make the FileInfo constructor throw.
        /// </summary>
        public ImportDialog(ImportHandler importHandler)
        {
            // handler must be stored first, because later steps read it: the J1939 file-name
            // check, SplitFlexRaySignalNames and the bitwise protocol tests in the layout loop.
            handler = importHandler;
            factory = handler.Factory;

            // Setup vertical grid layout options
            gridLayoutOptions.StoreAppearance = true;
            gridLayoutOptions.StoreDataSettings = true;
            gridLayoutOptions.StoreVisualOptions = true;
            gridLayoutOptions.Columns.StoreAppearance = true;
            gridLayoutOptions.Columns.StoreLayout = true;
            gridLayoutOptions.Columns.AddNewColumns = true;
            gridLayoutOptions.Columns.RemoveOldColumns = true;
            gridLayoutOptions.StoreRowProperties = false;

            // Protocol-specific views for Structure tab

            // MSG
            Dictionary<ProtocolTypes, string> protoSpecificProtocols = new Dictionary<ProtocolTypes, string>
            {
                { ProtocolTypes.FreeRunning, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                    { ProtocolTypes.LIN, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                { ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_CAPTION_FRAME },
                { ProtocolTypes.J1939, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                    { ProtocolTypes.J1939WithDiagnostic, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                { ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                { ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                    { ProtocolTypes.DltTcp, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE },
                { ProtocolTypes.DltUdp, Properties.Resources.PROPERTY_GRID_CAPTION_MESSAGE }
            };
            // ContainsKey needs SelectedProtocol to equal a key exactly, unlike the bitwise tests
            // in the layout loop. For example, FlexRay adds this column with the frame caption,
            // while UDS adds nothing here.
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_MESSAGE, 7, 150,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
            }

            // msg_id
            // (Use the same protoSpecificProtocols dictionary here)
            protoSpecificProtocols.Clear();
            // One dictionary instance is emptied and refilled for every column. An entry left over
            // from an earlier block would make the next ContainsKey test pass for a protocol the
            // column is not meant for.
            protoSpecificProtocols.Add(ProtocolTypes.FreeRunning, Properties.Resources.PROPERTY_GRID_MESSAGE_CAN_ID);
            protoSpecificProtocols.Add(ProtocolTypes.LIN, Properties.Resources.PROPERTY_GRID_MESSAGE_LIN_ID);
            protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_FRAME_ID);
            protoSpecificProtocols.Add(ProtocolTypes.J1939, Properties.Resources.PROPERTY_GRID_MESSAGE_CAN_ID);
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic, Properties.Resources.PROPERTY_GRID_MESSAGE_CAN_ID);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                // The CanIdEdit editor type is what later puts this column into canIdEditColumns.
                // It is the only protocol-specific definition built with that type.
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_CAN_ID, 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.CanIdEdit, false));
            }

            // SOMEIP/PDU message ids
            protoSpecificProtocols.Clear();
            // SOME/IP, PDU and DLT each get a column bound to the literal "MessageId". Their
            // protocol sets do not overlap, so at most one of the three is ever added.
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_SOMEIP_MESSAGE_ID);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                // HexEdit makes this column, like the other message-id columns and the UDS
                // address, part of hexEditColumns.
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, "MessageId", 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.HexEdit, false));
            }

            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_PDU_MESSAGE_ID);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, "MessageId", 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.HexEdit, false));
            }

           
            // Ethernet and SOMEIP IP address, port number receiver names
            protoSpecificProtocols.Clear();
            // The IP address, port number and receiver names dictionaries each hold exactly Pdu
            // and SomeIp, so selecting either protocol adds all three text columns together.
            protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_IP_ADDRESS);
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_IP_ADDRESS);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_IP_ADDRESS, -1, 100,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
            }

            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_PORT_NUMBER);
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_PORT_NUMBER);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_PORT_NUMBER, -1, 80,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
            }

            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_RECEIVER_NAMES);
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_RECEIVER_NAMES);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_RECEIVER_NAMES, -1, 120,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
            }

            // DLT message / PDU ids
            protoSpecificProtocols.Clear();
            // DltTcp and DltUdp share both DLT columns: the message id, edited as hex, and the PDU
            // id, edited as text.
            protoSpecificProtocols.Add(ProtocolTypes.DltTcp, Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_ID);
            protoSpecificProtocols.Add(ProtocolTypes.DltUdp, Properties.Resources.PROPERTY_GRID_DLT_MESSAGE_ID);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, "MessageId", 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.HexEdit, false));
            }

            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.DltTcp, Properties.Resources.PROPERTY_GRID_PDU_ID);
            protoSpecificProtocols.Add(ProtocolTypes.DltUdp, Properties.Resources.PROPERTY_GRID_PDU_ID);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_DLT_PDU_ID, 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
            }

            // UDSaddress
            protoSpecificProtocols.Clear();
            // UDS and UDSonEthernet get only the address column in this constructor, and because
            // it is a HexEdit column it also lands in hexEditColumns.
            protoSpecificProtocols.Add(ProtocolTypes.UDS, Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS);
                protoSpecificProtocols.Add(ProtocolTypes.UDSonEthernet, Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_UDS_ADDRESS, 8, 120,
                        ProtocolSpecificGridColumn.EditorTypes.HexEdit, false));
            }

            // Cyclic signal property
            protoSpecificProtocols.Clear();
            // The cyclic check box goes to every protocol that received the message or frame
            // column except DltTcp and DltUdp.
            protoSpecificProtocols.Add(ProtocolTypes.FreeRunning, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
                protoSpecificProtocols.Add(ProtocolTypes.LIN, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
                protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
                protoSpecificProtocols.Add(ProtocolTypes.J1939, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
                    protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
                protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_SIGNAL_CYCLIC);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                // This is the first definition built with a seventh constructor argument. The
                // on-request and status-available columns below also pass one.
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_SIGNAL_CYCLIC, -1, 40,
                        ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false, false));
            }

            // J1939 special stuff
            Boolean isJ1939Dbc =
                !new FileInfo(handler.Importer.SourceFileName).Name.Equals("J1939.dbc",
                    StringComparison.OrdinalIgnoreCase);

            // on_request
            protoSpecificProtocols.Clear();
            // isJ1939Dbc compares only FileInfo.Name, so the directory is ignored, and the ordinal
            // comparison ignores case. A file named j1939.DBC in any folder therefore makes
            // isJ1939Dbc false, and every other file name makes it true.
            protoSpecificProtocols.Add(ProtocolTypes.J1939,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_ON_REQUEST_ONLY);
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_ON_REQUEST_ONLY);
            // The last argument is !isJ1939Dbc, so it is true only when the source file is named
            // J1939.dbc. The definition and its tooltip are built before the ContainsKey test and
            // are simply dropped unless J1939 or J1939WithDiagnostic is selected.
            ProtocolSpecificGridColumn gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_ON_REQUEST, 3, 60,
                ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false, !isJ1939Dbc);
            gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_J1939_ON_REQUEST_ONLY_TOOLTIP;
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(gridColumn);
            }

            // J1939 status available
            protoSpecificProtocols.Clear();
            // Status available and the create status, FMI and OC columns below all use
            // J1939WithDiagnostic as their only key. The layout loop relies on the four of them
            // being present together.
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_STATUS_AVAILABLE);
            // Here the last argument is fixed to true, whereas the on-request column passes the
            // negated file-name check.
            gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_STATUS_AVAILABLE, 4, 60,
                ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false, true);
            gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_J1939_STATUS_AVAILABLE_TOOLTIP;
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(gridColumn);
            }

            // create status
            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_CREATE_STATUS);
            // Create status, FMI and OC are built with 5, 6 and 7 as their third arguments. These
            // match the positions the layout loop gives them when the layout restore returns a
            // negative index.
            gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_STATUS, 5, 50,
                ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false);
            gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_J1939_CREATE_STATUS_TOOLTIP;
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(gridColumn);
            }

            // create FMI
            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_CREATE_FMI);
            gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_FMI, 6, 40,
                ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false);
            gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_J1939_CREATE_FMI_TOOLTIP;
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(gridColumn);
            }

            // create OC
            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_SIGNAL_J1939_CREATE_OC);
            gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_OC, 7, 40,
                ProtocolSpecificGridColumn.EditorTypes.CheckEdit, false);
            gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_J1939_CREATE_OC_TOOLTIP;
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(gridColumn);
            }

            // PDU name
            protoSpecificProtocols.Clear();
            // Support is asked per protocol, so FreeRunning and FlexRay can each get the PDU name
            // column independently.
            if (importHandler.BusConnector.SupportsDynamicPdus(ProtocolTypes.FreeRunning))
            {
                protoSpecificProtocols.Add(ProtocolTypes.FreeRunning, Properties.Resources.GRID_COLUMN_PDU_NAME);
            }

            if (importHandler.BusConnector.SupportsDynamicPdus(ProtocolTypes.FlexRay))
            {
                protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.GRID_COLUMN_PDU_NAME);
            }

            // The PDU name column exists only if the bus connector reports dynamic PDU support for
            // FreeRunning or FlexRay. For any other selected protocol the dictionary lacks the key and
            // no column is added.
            if (protoSpecificProtocols.Count > 0)
            {
                gridColumn = new ProtocolSpecificGridColumn(protoSpecificProtocols,
                    PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_PDU_NAME, -1, 150,
                    ProtocolSpecificGridColumn.EditorTypes.TextEdit, false);
                gridColumn.ToolTip = Properties.Resources.GRID_COLUMN_PDU_NAME_TOOLTIP;
                // With Count above zero the definition is built, but it is still added only when
                // the selected protocol itself is a key. For example, if only FlexRay reports
                // support and FreeRunning is selected, the column is discarded.
                if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
                {
                    protoSpecificColumns.Add(gridColumn);
                }
            }

            // Misc protocol specifics

            // sender_name
            protoSpecificProtocols.Clear();
            // Six protocols get the sender column. LIN, DltTcp, DltUdp, UDS and UDSonEthernet get
            // none.
            protoSpecificProtocols.Add(ProtocolTypes.FreeRunning, Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);
            protoSpecificProtocols.Add(ProtocolTypes.J1939,
                Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);
            protoSpecificProtocols.Add(ProtocolTypes.J1939WithDiagnostic,
                Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);
            protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);
            protoSpecificProtocols.Add(ProtocolTypes.SomeIp, Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);
            protoSpecificProtocols.Add(ProtocolTypes.Pdu, Properties.Resources.PROPERTY_GRID_MESSAGE_SENDER_NAME);

            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_SENDER_NAME, -1, 120,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, false));
            }

            // FlexRay only stuff
            protoSpecificProtocols.Clear();
            // Only FlexRay gets the base cycle and cycle repetition text columns.
            protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_FRAME_BASE_CYCLE);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_FLEXRAY_BASE_CYCLE, -1, 80,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, false));
            }

            protoSpecificProtocols.Clear();
            protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_FRAME_CYCLE_REPETITION);
            if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
            {
                protoSpecificColumns.Add(
                    new ProtocolSpecificGridColumn(protoSpecificProtocols, PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_FLEXRAY_CYCLE_REPETITION, -1, 80,
                        ProtocolSpecificGridColumn.EditorTypes.TextEdit, false));
            }

            // IXVIVAN Flexray.dbc only columns
            if (handler.SplitFlexRaySignalNames)
            {
                // These three definitions go into the IXVIVAN list rather than
                // protoSpecificColumns, which is why they receive separate read-only treatment and
                // no repositioning later.
                protoSpecificProtocols.Clear();
                protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_SIGNAL_ECU_NAME);
                if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
                {
                    ixvivanSpecificColumns.Add(
                        new ProtocolSpecificGridColumn(protoSpecificProtocols, IXVIVAN_SPECIFIC_COLUMN_FIELD_NAME_ECU_NAME, 9, 100,
                            ProtocolSpecificGridColumn.EditorTypes.TextEdit, false));
                }

                protoSpecificProtocols.Clear();
                protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_SIGNAL_FRAME_NAME);
                if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
                {
                    ixvivanSpecificColumns.Add(
                        new ProtocolSpecificGridColumn(protoSpecificProtocols, IXVIVAN_SPECIFIC_COLUMN_FIELD_NAME_FRAME_NAME, 10, 150,
                            ProtocolSpecificGridColumn.EditorTypes.TextEdit, false));
                }

                protoSpecificProtocols.Clear();
                protoSpecificProtocols.Add(ProtocolTypes.FlexRay, Properties.Resources.PROPERTY_GRID_SIGNAL_FRAME_SLOT_ID);
                if (protoSpecificProtocols.ContainsKey(importHandler.SelectedProtocol))
                {
                    ixvivanSpecificColumns.Add(
                        new ProtocolSpecificGridColumn(protoSpecificProtocols, IXVIVAN_SPECIFIC_COLUMN_FIELD_NAME_SLOT_ID, 11, 50,
                            ProtocolSpecificGridColumn.EditorTypes.TextEdit, true));
                }
            }

            // Both flags are assigned before InitializeComponent. supportsMultidimensionalArrays
            // comes from the handler, while supportsIPv6 is set to false here.
            supportsMultidimensionalArrays = handler.SupportsMultidimensionalArrays;

            supportsIPv6 = false;

            // InitializeComponent creates the designer controls. Every following step reads
            // ipeGridViewSignals or another control, so moving any of them above this call would
            // meet null fields.
            InitializeComponent();

            ipeGridViewSignals.OptionsBehavior.AutoExpandAllGroups = true;

            // Because the field is passed by ref, the call may replace ipeVGridSignalProps itself
            // and not only configure the existing control.
            InitializePropertyVGrid(ref ipeVGridSignalProps);

            // Create protocol-specific columns
            foreach (ProtocolSpecificGridColumn col in protoSpecificColumns)
            {
                // Each definition is set up and then its Column is appended to the grid in list
                // order. All extra columns must exist in the grid before RestoreDialogLayout runs
                // below.
                col.SetupGridColumn();
                ipeGridViewSignals.Columns.Add(col.Column);
            }

            foreach (ProtocolSpecificGridColumn col in ixvivanSpecificColumns)
            {
                col.SetupGridColumn();
                // Make this column read only (don't even allow selection!)
                col.Column.OptionsColumn.AllowEdit = false;
                col.Column.OptionsColumn.AllowFocus = false;
                // Taking the column out of the customization form also keeps users from showing or
                // hiding it through the column chooser.
                col.Column.OptionsColumn.ShowInCustomizationForm = false;
                ipeGridViewSignals.Columns.Add(col.Column);
            }

            // Hide the use_display_identifiers column in the Structure tab's grid
            ipeGridColumnUseDisplayIdentifier.OptionsColumn.ShowInCustomizationForm = false;
            // A C# assignment expression yields the assigned value, so
            // useDisplayIdentifierColumnIndex receives -1 directly without the property being read
            // back.
            useDisplayIdentifierColumnIndex = ipeGridColumnUseDisplayIdentifier.VisibleIndex = -1;

            // Restore and synchronize columns view options for the Structure tab
            int highestColumnDisplayIndex = RestoreDialogLayout();
            // highestColumnDisplayIndex comes from RestoreDialogLayout and is not updated inside
            // the loop. If both the on-request and status-available columns are hidden, they
            // therefore receive the same value. A negative result falls back to 3 and 4, the third
            // constructor arguments of those two definitions.
            foreach (ProtocolSpecificGridColumn col in protoSpecificColumns)
            {
                // The test uses bitwise AND, so ProtocolTypes is treated as flags, and either
                // J1939WithDiagnostic or J1939 in the selected protocol qualifies. The on-request
                // column is given a position only when the restored layout left it hidden
                // (VisibleIndex below zero). Columns the saved layout already placed keep their
                // position.
                if (((handler.SelectedProtocol & (ProtocolTypes.J1939WithDiagnostic | ProtocolTypes.J1939)) != 0) &&
                    (col.Column.VisibleIndex < 0) &&
                    (col.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_ON_REQUEST)))
                {
                    // Example: with highestColumnDisplayIndex 9, a hidden on-request column gets
                    // 9; with -1, it gets 3.
                    col.Column.VisibleIndex = (highestColumnDisplayIndex < 0) ? 3 : highestColumnDisplayIndex;
                }

                if (((handler.SelectedProtocol & ProtocolTypes.J1939WithDiagnostic) != 0) &&
                    (col.Column.VisibleIndex < 0) &&
                    (col.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_STATUS_AVAILABLE)))
                {
                    // Example: with -1, status available gets 4, and create status, FMI and OC get
                    // 5, 6 and 7. With 12, the four columns get 12 through 15.
                    col.Column.VisibleIndex = (highestColumnDisplayIndex < 0) ? 4 : highestColumnDisplayIndex;
                    // Find returns null when no column matches, and reading .Column would then
                    // throw. This cannot happen here: this branch needs J1939WithDiagnostic, and the
                    // constructor adds the create-status, FMI and OC columns whenever J1939WithDiagnostic
                    // is the selected protocol.
                    protoSpecificColumns.Find(
                        o => o.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_STATUS)).Column
                        .VisibleIndex = col.Column.VisibleIndex + 1;
                    protoSpecificColumns.Find(
                        o => o.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_FMI)).Column
                        .VisibleIndex = col.Column.VisibleIndex + 2;
                    protoSpecificColumns.Find(
                            o => o.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_CREATE_OC)).Column
                        .VisibleIndex = col.Column.VisibleIndex + 3;
                }

                // The create status, FMI and OC definitions come after status available in the
                // list, so their own iterations copy the positions just set for them. Adding them
                // before status available in the constructor would record their earlier positions
                // instead.
                col.ColumnIndex = col.Column.VisibleIndex;
                col.GroupIndex = col.Column.GroupIndex;
                col.Width = col.Column.Width;
            }

            // The IXVIVAN columns are never repositioned. They only take over whatever position,
            // grouping and width the restored layout gave them.
            foreach (ProtocolSpecificGridColumn col in ixvivanSpecificColumns)
            {
                col.ColumnIndex = col.Column.VisibleIndex;
                col.GroupIndex = col.Column.GroupIndex;
                col.Width = col.Column.Width;
            }

            // Setup Select All / Deselect All button appearance and behaviour
            ipeButtonSelectAll.Text = ipeButtonSelectAllState
                ? Properties.Resources.SELECTALL_BUTTON_TEXT_SELECT
                : Properties.Resources.SELECTALL_BUTTON_TEXT_DESELECT;
            // ipeButtonSelectAllState is still true here, so the button starts with the select
            // text and tooltip.
            ipeButtonSelectAll.ToolTip = ipeButtonSelectAllState
                ? Properties.Resources.SELECTALL_BUTTON_TOOLTIP_SELECT
                : Properties.Resources.SELECTALL_BUTTON_TOOLTIP_DESELECT;

            // Keeps at least 100 for the first panel and 200 for the second when the splitter
            // moves.
            ipeSplitContainerFunctionalGroups.Panel1.MinSize = 100;
            ipeSplitContainerFunctionalGroups.Panel2.MinSize = 200;

            // Attach Structure tab's grid event handlers
            ipeGridViewSignals.CustomColumnDisplayText += ipeGridViewSignals_CustomColumnDisplayText;

            // Build list of CAN/LIN ID columns so we don't have to rebuild it every time we need to process them
            foreach (ProtocolSpecificGridColumn col in protoSpecificColumns.FindAll(o =>
                         o.EditorType == ProtocolSpecificGridColumn.EditorTypes.CanIdEdit))
            {
                // Because only the msg_id definition uses CanIdEdit, this loop adds at most one
                // column.
                canIdEditColumns.Add(col.Column);
            }

            // This picks up whichever of the SOME/IP, PDU or DLT message-id columns or the UDS
            // address column the selected protocol produced.
            foreach (ProtocolSpecificGridColumn col in protoSpecificColumns.FindAll(o =>
                         o.EditorType == ProtocolSpecificGridColumn.EditorTypes.HexEdit))
            {
                hexEditColumns.Add(col.Column);
            }

            // Only CanIdEdit columns are collected from the IXVIVAN set; no hex list is built
            // from it.
            foreach (ProtocolSpecificGridColumn col in ixvivanSpecificColumns.FindAll(o =>
                         o.EditorType == ProtocolSpecificGridColumn.EditorTypes.CanIdEdit))
            {
                canIdEditColumns.Add(col.Column);
            }

            // Start fully transparent
            this.Opacity = 0;

            // Hide "Save as CSV" button if the feature is disabled
            layoutControlItemSaveAsCsv.Visibility = handler.ShowSaveAsCsvButtonInImportDialog ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }
    }
}
