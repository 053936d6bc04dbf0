/*
 * Fills the import dialog's vertical property grid with rows describing a selected UDS signal or
 * an XCP protocol. SetupSignalUdsProperties rebuilds the category rows at indices 6 and 8 of
 * ipeVGridSignalProps. SetupXcpProtocolProperties rebuilds the category at index 2 in a fixed
 * order: general rows, then seed-and-key rows, then XCP rows, then rows for each transport-layer
 * interface the protocol implements, then bus-load rows. Each row comes from SetupPropertyRow,
 * given a name constant, a resource caption and a value; where a ...Mixed flag is set, the value
 * is an empty string. UpdateXcpOnCanProtocolProperties later finds the bus-load row by name in
 * that same index-2 category and refreshes it.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        #region Update Device/Signal shown Properties

        /// <summary>
        /// Rebuilds the signal rows for a UDS signal: the communication-parameter rows, the
        /// CompuTab rows and the VTab names. Each call clears the two categories it fills, so
        /// calling it again for another signal replaces the rows rather than adding to them.
        /// </summary>
        private void SetupSignalUdsProperties(ImportedUdsSignal udsSignal)
        {
            #region CategoryRow (Item) [Signal: Communication Parameters]

            // The grid's category layout is fixed, and index 6 holds the communication parameters.
            // If another row type sits at that index, the cast throws an InvalidCastException.
            var commParams = (CategoryRow)ipeVGridSignalProps.Rows[6];            
            commParams.ChildRows.Clear();

            // These helpers append their rows in call order: imported, then general, then array
            // rows. That call order is the display order in the grid.
            AddImportedSignalProperties(commParams, udsSignal);
            AddSignalProperties(commParams, udsSignal);

            AddArraySignalProperties(commParams, udsSignal);

            // Text rows are added only when all selected values share one data type, and that type
            // is TEXT or UNDEFINED.
            if (!udsSignal.DataTypeMixed)
            {
                if (udsSignal.DataType == DataType.TEXT || udsSignal.DataType == DataType.UNDEFINED)
                    AddTextSignalProperties(commParams, udsSignal);
            }

            // There are always exactly three UDS rows, in this order: address, address extension,
            // read service.
            var rows = new BaseRow[3];

            // A mixed address is shown as an empty string with the default editor. A single
            // address gets the hex editor.
            if (udsSignal.AddressMixed)
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UDS_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, string.Empty);
            else
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UDS_ADDRESS, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS, udsSignal.Address, ProtocolSpecificGridColumn.EditorTypes.HexEdit);

            if (udsSignal.AddressExtMixed)
                rows[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UDS_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, string.Empty);
            else
                rows[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UDS_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION, udsSignal.AddressExt, ProtocolSpecificGridColumn.EditorTypes.HexEdit);

            // readService stays empty when the read service is mixed. It also stays empty when the
            // value matches none of the three cases, so the row is still added.
            var readService = string.Empty;

            if (!udsSignal.ReadServiceMixed)
            {
                switch (udsSignal.ReadService)
                {
                    case Shared.Types.ServiceJobType.ReadDataByDynamicallyDefinedLocalIdentifier:
                        readService = Resources.PROPERTY_GRID_SIGNAL_PROP_READ_SERVICE_ENUM_BY_DYNAMIC_ID;
                        break;
                    case Shared.Types.ServiceJobType.ReadMemoryByAddress:
                        readService = Resources.PROPERTY_GRID_SIGNAL_PROP_READ_SERVICE_ENUM_BY_ADDRESS;
                        break;
                    case Shared.Types.ServiceJobType.ReadDataByPredefinedLocalIdentifier:
                        readService = Resources.PROPERTY_GRID_SIGNAL_PROP_READ_SERVICE_ENUM_BY_PREDEFINED_ID;                        
                        break;
                }
            }
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UDS_READ_SERVICE, Resources.PROPERTY_GRID_SIGNAL_PROP_READ_SERVICE, readService);
            commParams.ChildRows.AddRange(rows);
            #endregion

            #region CategoryRow (Item) [Signal: CompuTab Properties]

            // Index 8 holds the CompuTab category. It is cleared and hidden first, so it stays
            // hidden unless AddCompuTabProperties makes it visible.
            var compuTab = (CategoryRow)ipeVGridSignalProps.Rows[8];            
            compuTab.ChildRows.Clear();
            compuTab.Visible = false;

            // The as-cast yields null when OptScaling is null or is not a CompuTab scaling. In
            // that case, and when the table has no entries, no CompuTab rows are added.
            var compuTabScaling = udsSignal.OptScaling as ICompuTabScaling;
            // skip empty CompuTabs
            if ((compuTabScaling != null) && (compuTabScaling.Count > 0))
            {
                AddCompuTabProperties(compuTab, udsSignal);
            }
            #endregion

            // VTab names
            SetupVTabProperties(udsSignal);
        }

        #region TextSignal

        /// <summary>
        /// Adds the properties for string signals to the given signal row.
        /// </summary>
        /// <param name="signalRow">the signal properties to extend</param>
        /// <param name="signal">the signal containing the properties</param>
        private static void AddTextSignalProperties(CategoryRow signalRow, ImportedUdsSignal signal)
        {        
            // The five string rows are built in a fixed order and appended in one call after the
            // rows AddSignalProperties added earlier.
            var rows = new BaseRow[5];            
            
            // Each of the five rows follows the same pattern: its ...Mixed flag selects an empty
            // string, and otherwise the value's display name or number is shown.
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_STRING_ENCODING, Resources.PROPERTY_GRID_PROTO_PROP_STRING_ENCODING, signal.StringEncodingMixed ? string.Empty : signal.StringEncoding.GetEncodingName());

            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_STRING_LENGTH_INFO, Resources.PROPERTY_GRID_PROTO_PROP_STRING_LENGTH_INFO, signal.StringLengthInfoMixed ? string.Empty : signal.StringLengthInfo.GetStringLengthInfoName());

            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_STRING_TERMINATION, Resources.PROPERTY_GRID_PROTO_PROP_STRING_TERMINATION, signal.StringTerminationMixed ? string.Empty : signal.StringTermination.GetStringTerminationName());

            // The minimum and maximum lengths are shown through ToString, so a length of 0 appears
            // as "0" and not as empty.
            rows[3] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_STRING_MIN_LENGTH, Resources.PROPERTY_GRID_PROTO_PROP_STRING_MIN_LENGTH, signal.StringMinLengthMixed ? string.Empty : signal.StringMinLength.ToString());

            rows[4] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_STRING_MAX_LENGTH, Resources.PROPERTY_GRID_PROTO_PROP_STRING_MAX_LENGTH, signal.StringMaxLengthMixed ? string.Empty : signal.StringMaxLength.ToString());
            
            signalRow.ChildRows.AddRange(rows);
        }
        #endregion

        #region XCP
        /// <summary>
        /// Adds the properties of an XCP Protocol to the given protocol row.
        /// </summary>
        /// <param name="protoRow"></param>
        /// <param name="proto"></param>
        private static void AddXcpProtocolProperties(CategoryRow protoRow, IImportedProtocolXcp proto)
        {
            // display XCP Daq parameter
            var rows = new BaseRow[15];            

            // Appends the XCP DAQ parameters to protoRow in display order. The first 15 rows are
            // added as one block, an optional level-1 command list row follows, and then a block
            // of 10 more rows.
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ADDRESS_GRANULARITY, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_GRANULARITY, proto.AddressGranularity);
            string addressExtension;
            // Extension types 0, 1 and 2 map to localized texts. Any other value is shown as its
            // number, so a type of 5 appears as "5".
            switch (proto.AddrExtensionType)
            {
                case 0:
                    addressExtension = Resources.XCP_ADDRESS_EXTENSION_FREE;
                    break;
                case 1:
                    addressExtension = Resources.XCP_ADDRESS_EXTENSION_ODT;
                    break;
                case 2:
                    addressExtension = Resources.XCP_ADDRESS_EXTENSION_DAQ;
                    break;
                default:
                    addressExtension = proto.AddrExtensionType.ToString();
                    break;
            }
            // The text editor is passed explicitly, because the value is now a string rather than
            // the raw number.
            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ADDRESS_EXTENSION_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESS_EXTENSION_TYPE, addressExtension, ProtocolSpecificGridColumn.EditorTypes.TextEdit);
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_BYTE_ORDER, Resources.PROPERTY_GRID_PROTO_PROP_BYTE_ORDER, proto.ByteOrder.GetByteOrderName());
            rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_CONFIG_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_DAQ_CONFIG_TYPE, proto.DaqConfigType);
            rows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_GRANULARITY_ODT_ENTRY_SIZE_IN_DAQ, Resources.PROPERTY_GRID_PROTO_PROP_GRANULARITY_ODT_ENTRY_SIZE_IN_DAQ, proto.GranularityOdtEntrySizeDaq);
            rows[5] = SetupPropertyRow(IMPORT_PROPERTY_XCP_IDENTIFICATION_FIELD_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_IDENTIFICATION_FIELD_TYPE, proto.IdentificationFieldType);
            rows[6] = SetupPropertyRow(IMPORT_PROPERTY_XCP_INIT_SLAVE, Resources.PROPERTY_GRID_PROTO_PROP_INIT_SLAVE, proto.InitSlave);
            rows[7] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MAX_CTO, Resources.PROPERTY_GRID_PROTO_PROP_MAX_CTO, proto.MaxCto);
            rows[8] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MAX_DAQ, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DAQ, proto.MaxDaq);
            rows[9] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MAX_DTO, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DTO, proto.MaxDto);
            rows[10] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MAX_EVENT_CHANNEL, Resources.PROPERTY_GRID_PROTO_PROP_MAX_EVENT_CHANNEL, proto.MaxEventChannel);
            rows[11] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MAX_ODT_ENTRY_SIZE_IN_DAQ, Resources.PROPERTY_GRID_PROTO_PROP_MAX_ODT_ENTRY_SIZE_IN_DAQ, proto.MaxOdtEntrySizeDaq);
            rows[12] = SetupPropertyRow(IMPORT_PROPERTY_XCP_MIN_DAQ, Resources.PROPERTY_GRID_PROTO_PROP_MIN_DAQ, proto.MinDaq);
            rows[13] = SetupPropertyRow(IMPORT_PROPERTY_XCP_OPTIMIZATION_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_OPTIMIZATION_TYPE, proto.OptimizationType);
            rows[14] = SetupPropertyRow(IMPORT_PROPERTY_XCP_OPTIONAL_COMMAND_LIST, Resources.PROPERTY_GRID_PROTO_PROP_OPTIONAL_COMMAND_LIST, proto.OptionalCommandList);
            protoRow.ChildRows.AddRange(rows);

            // OptionalCommandListLevel if available
            if (!string.IsNullOrEmpty(proto.OptionalCommandListLevel1.ToString()))
            {
                // The level-1 row is added only when its string form is non-empty. It lands
                // between the optional command list row and the overload indication row.
                rows = new BaseRow[1];
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_OPTIONAL_COMMAND_LIST_LEVEL_1, Resources.PROPERTY_GRID_PROTO_PROP_OPTIONAL_COMMAND_LIST_LEVEL_1, proto.OptionalCommandListLevel1);
                protoRow.ChildRows.AddRange(rows);
            }

            // A new array is used here, because the earlier arrays were already handed to
            // ChildRows.AddRange.
            rows = new BaseRow[10];
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_OVERLOAD_INDICATION_TYPE, Resources.PROPERTY_GRID_PROTO_PROP_OVERLOAD_INDICATION_TYPE, proto.OverloadIndicationType);
            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_PID_OFF_SUPPORTED, Resources.PROPERTY_GRID_PROTO_PROP_PID_OFF_SUPPORTED, proto.PidOffSupported);
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_PRESCALER_SUPPORTED, Resources.PROPERTY_GRID_PROTO_PROP_PRESCALER_SUPPORTED, proto.PrescalerSupported);
            rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_RESUME_ON_SUPPORTED, Resources.PROPERTY_GRID_PROTO_PROP_RESUME_ON_SUPPORTED, proto.ResumeOnSupported);
            rows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_STORE_DAQ_SUPPORTED, Resources.PROPERTY_GRID_PROTO_PROP_STORE_DAQ_SUPPORTED, proto.StoreDaqSupported);
            // The slave init data is a byte array, so it is converted to a hex string before it is
            // shown.
            rows[5] = SetupPropertyRow(IMPORT_PROPERTY_XCP_SLAVE_INIT_DATA, Resources.PROPERTY_GRID_PROTO_PROP_SLAVE_INIT_DATA, ByteArrayToHexString(proto.SlaveInitData));
            rows[6] = SetupPropertyRow(IMPORT_PROPERTY_XCP_SLAVE_INIT_DATA_ADDRESS, Resources.PROPERTY_GRID_PROTO_PROP_SLAVE_INIT_DATA_ADDRESS, proto.SlaveInitDataAddress, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
            rows[7] = SetupPropertyRow(IMPORT_PROPERTY_XCP_SLAVE_INIT_DATA_ADDRESS_EXTENSION, Resources.PROPERTY_GRID_PROTO_PROP_SLAVE_INIT_DATA_ADDRESS_EXTENSION, proto.SlaveInitDataAdrExtension, ProtocolSpecificGridColumn.EditorTypes.HexEdit);            
            // Timeouts are configured and saved in ms
            rows[8] = SetupPropertyRow(IMPORT_PROPERTY_XCP_COMMAND_TIMEOUT, Resources.PROPERTY_GRID_PROTO_PROP_COMMAND_TIMEOUT, new ValueWithUnit((proto.CmdTimeout / 1000.0), Shared.Types.PhysicalDimensionTypes.Time, 0));
            rows[9] = SetupPropertyRow(IMPORT_PROPERTY_XCP_WAIT_TIME_AFTER_ERROR, Resources.PROPERTY_GRID_PROTO_PROP_WAIT_TIME_AFTER_ERROR, new ValueWithUnit((proto.WaitTimeAfterError / 1000.0), Shared.Types.PhysicalDimensionTypes.Time, 0));
            protoRow.ChildRows.AddRange(rows);
        }

        /// <summary>
        /// Setup the XCP protocol properties. Handles xcp-specific properties.
        /// Some properties are available depending on the real xcp protocol,
        /// e.g. xcp-on-CAN "import" has not all properties of xcp-on-Ethernet.
        /// </summary>
        /// <param name="xcpProto">the xcp protocol</param>
        private void SetupXcpProtocolProperties(ImportedProtocolXcp xcpProto)
        {
            #region Update Protocol in UI
            // The ECU rows are set up before the protocol category is rebuilt below.
            SetupEcuProperties(true);
            // Index 2 holds the protocol category. UpdateXcpOnCanProtocolProperties relies on this
            // same index.
            var protoRow = (CategoryRow)ipeVGridSignalProps.Rows[2];
            // The caption is formatted from the protocol caption resource and the protocol type's
            // text. The child rows are then cleared, so a repeated call replaces the rows.
            protoRow.Properties.Caption = string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(xcpProto.ProtocolType, 0));
            protoRow.ChildRows.Clear();

            // General parameters for all protocols
            AddGeneralProtocolProperties(protoRow, xcpProto);

            // seed&key only available if defined
            AddSeedAndKeyedProtocolProperties(protoRow, xcpProto);
            
            // XCP specific protocol parameter
            AddXcpProtocolProperties(protoRow, xcpProto);
            
            // transport layer specific ones, 
            var canProto = xcpProto.TransportLayer as IXcpProtocolCan;
            // Each as-cast is checked on its own. A transport layer that implements several of
            // these interfaces gets the rows of every matching branch, in the order below.
            var canFdProto = xcpProto.TransportLayer as IXcpProtocolCanFd;
            var udpProto = xcpProto.TransportLayer as IXcpProtocolUdp;
            var tcpProto = xcpProto.TransportLayer as IXcpProtocolTcp;
            var ixxatProto = xcpProto.TransportLayer as IXcpProtocolIxxatFlexRay;
            var flexRayProto = xcpProto.TransportLayer as IXcpProtocolFlexRay;
            if (canProto != null)
            {
                // The whole protocol is passed here, not canProto, because
                // AddXcpOnCanProtocolProperties reads TransportLayer itself.
                AddXcpOnCanProtocolProperties(protoRow, xcpProto);                
            }
            if (canFdProto != null)                
            {
                AddXcpOnCanFdProtocolProperties(protoRow, canFdProto);
            }
            if (udpProto != null)
            {
                AddXcpOnEthernetProtocolProperties(protoRow, udpProto);
            }
            // A TCP layer that also implements the Ixxat FlexRay interface is left to the Ixxat
            // branch, so Ethernet rows are not added for it.
            if (tcpProto != null && ixxatProto == null)
            {
                AddXcpOnEthernetProtocolProperties(protoRow, tcpProto);
            }
            if (ixxatProto != null)
            {
                AddXcpOnIxxatFlexRayProtocolProperties(protoRow, ixxatProto);
            }
            if (flexRayProto != null)
            {
                AddXcpOnFlexRayProtocolProperties(protoRow, flexRayProto);
            }            

            // Add metadata for configure measurement page
            AddXcpBusLoadProperties(protoRow, xcpProto);
            // MaxDto and MaxOdtEntries
            IXcpDaqCan daqTrans = canProto != null ? handler.Factory.CreateXcpDaqCan() : null; // no other types used currently
            // The editability of "MaxOdt" and "MaxOdtEntries" is read from the created DAQ list
            // object, when it implements ISynchronizableImporterObject.
            var factoryObj = handler.Factory.CreateXcpDaqList(daqTrans) as ISynchronizableImporterObject;
            if (factoryObj != null)
            {
                // These flags live on DaqListFillLevelInfo, not on this dialog instance, so the
                // last protocol set up decides them.
                DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable = factoryObj.IsPropertyEditable("MaxOdt");
                DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable = factoryObj.IsPropertyEditable("MaxOdtEntries");
            }
            else
            {
                // nothing is to do, because the factory instance is necessary for this.
                DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable = false;
                // When no DAQ list object can be queried, both properties are treated as not
                // editable.
                DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable = false;
            }

            // XCP/DAQ List independent properties
            SetupXcpDaqListProperties(xcpProto);

            // displayedProtocol is assigned only after all rows and DAQ list properties are built.
            displayedProtocol = xcpProto;
            #endregion
        }

        /// <summary>
        /// Adds the XCP-on-CAN rows. TransportLayer is cast to IXcpProtocolCan, and
        /// SetupXcpProtocolProperties calls this only when that cast succeeds. A single one-element
        /// array is reused: each AddRange adds the current element before rows[0] is replaced.
        /// </summary>
        private void AddXcpOnCanProtocolProperties(CategoryRow protoRow, IXcpProtocol xcpProto)
        {
            var canProto = xcpProto.TransportLayer as IXcpProtocolCan;
            AddCanBasedProtocolProperties(protoRow, canProto);

            var rows = new BaseRow[1];
            // The mask 0x9FFFFFFF clears bits 29 and 30 of the master ID before display. For
            // example, 0x40000123 is shown as 0x123.
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_CAN_ID_MASTER, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_MASTER, canProto.CanIDMaster & 0x9FFFFFFFu, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
            protoRow.ChildRows.AddRange(rows);

            // The FD check uses the raw, unmasked master ID. The FD row is added only when the
            // flag bit is set.
            if ((canProto.CanIDMaster & RALVAZARepositoryItemCanIdEdit.CanFdFlag) != 0)
            {
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_CAN_ID_MASTER_USES_FD, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_MASTER_USES_FD, true);
                protoRow.ChildRows.AddRange(rows);
            }

            // remove Xcp-specific masks
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_CAN_ID_SLAVE, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_SLAVE, canProto.CanIDSlave & 0xBFFFFFFFu, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
            // The slave mask 0xBFFFFFFF clears only bit 30, so 0x40000456 is shown as 0x456, while
            // bit 29 is kept.
            protoRow.ChildRows.AddRange(rows);

            if ((canProto.CanIDSlave & RALVAZARepositoryItemCanIdEdit.CanFdFlag) != 0)
            {
                rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_CAN_ID_SLAVE_USES_FD, Resources.PROPERTY_GRID_PROTO_PROP_CAN_ID_SLAVE_USES_FD, true);
                protoRow.ChildRows.AddRange(rows);
            }

            // The maximum DLC row is always added last, after the optional FD rows.
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_MAX_DLC_REQUIRED, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DLC_REQUIRED, canProto.MaxDlcRequired);
            protoRow.ChildRows.AddRange(rows);
        }

        /// <summary>
        /// Updates the XCP on CAN specific parameters. This function is used to handle
        /// the CAN-specific split between measure time and acquisition time. 
        /// If no measurement uses DAQ lists, the function does nothing.
        /// </summary>
        /// <param name="xcpProto">The XCP properties to update. </param>
        private void UpdateXcpOnCanProtocolProperties(IXcpProtocolCan xcpProto)
        {
            // if no DAQ lists are used, return
            if (!ConfigViaDaqLists) return;

            // calculate if the set maximum channel loads allows the import (at measurement start)
            var busLoad = BusLoadInfo.BusLoad(dummyProto as ImportedProtocolXcp);            
            // The protocol counts as invalid only when the bus load is finite and above
            // MaxBusLoad. A NaN or infinite load is never flagged, for example 85.0 against a
            // limit of 80.0 is invalid.
            var invalidProto = (!double.IsNaN(busLoad) && !double.IsInfinity(busLoad) && busLoad > xcpProto.MaxBusLoad);

            // The same index-2 category that SetupXcpProtocolProperties fills. The row is found by
            // name, and the loop stops at the first match.
            BaseRow xcpParams = ((CategoryRow)ipeVGridSignalProps.Rows[2]); // see SetupXcpProtocolProperties for indices
            foreach (BaseRow row in xcpParams.ChildRows)
            {
                // A finite load is formatted to two decimals, so 42.456 shows as "42.46%". A NaN
                // or infinite load shows the not-calculable text.
                if (row.Name.Equals(IMPORT_PROPERTY_XCP_BUS_LOAD))
                {
                    // update label of xcp bus load
                    row.Properties.Value = (double.IsNaN(busLoad) || double.IsInfinity(busLoad)) ? Resources.BUS_LOAD_NOT_CALCULABLE : string.Format("{0:F2}%", busLoad);
                    // Set error state of bus load when limit is exceeded
                    row.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                    // The error color is always assigned. UseBackColor decides whether it is
                    // actually applied, so a valid load shows the row's normal background.
                    row.Appearance.Options.UseBackColor = invalidProto;
                    break;
                }
            }   
        }

        /// <summary>
        /// Adds the XCP on CAN FD specific properties for the given protoRow. [AB0154]
        /// </summary>
        /// <param name="protoRow">The row adding the properties.</param>
        /// <param name="proto">Contains the XCP on CAN FD protocol.</param>
        private static void AddXcpOnCanFdProtocolProperties(CategoryRow protoRow, IXcpProtocolCanFd proto)
        {
            // Eight CAN FD rows are added as one block, in a fixed order.
            var rows = new BaseRow[8];
            // The transfer baud rate is wrapped in a ValueWithUnit with the baud-rate dimension.
            rows[0] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_TRANSFER_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_CAN_TRANSFER_BAUDRATE, new ValueWithUnit(proto.FdTransferBaudrate, Shared.Types.PhysicalDimensionTypes.BaudeRate, 0));

            rows[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_MAX_DLC, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_MAX_DLC, proto.FdMaxDlc);
            rows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_MAX_DLC_REQUIRED, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_MAX_DLC_REQUIRED, proto.FdMaxDlcRequired);
            // The sample point, BTL cycles and SJW each show the unspecified text when their value
            // is zero or below. Otherwise they show the value.
            if (proto.FdReceiverSamplePoint > 0)
                rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_RECEIVER_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, new ValueWithUnit(proto.FdReceiverSamplePoint, Shared.Types.PhysicalDimensionTypes.Percent, 0));
            else
                rows[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_RECEIVER_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, Resources.VALUE_UNSPECIFIED);

            if (proto.FdBtlCycles > 0)
                rows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_BTL_CYCLES, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_BTL_CYCLES, proto.FdBtlCycles);
            else
                rows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_BTL_CYCLES, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_BTL_CYCLES, Resources.VALUE_UNSPECIFIED);

            if (proto.FdSjw > 0)
                rows[5] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_SJW, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_SJW, proto.FdSjw);
            else
                rows[5] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_SJW, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_SJW, Resources.VALUE_UNSPECIFIED);

            // The sync edge and transceiver delay compensation rows are always shown with their
            // raw values, with no unspecified fallback.
            rows[6] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_SYNC_EDGE, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_SYNC_EDGE, proto.FdSyncEdge);
            rows[7] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_TRANSCEIVER_DELAY_COMPENASTION, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_TRANSCEIVER_DELAY_COMPENASTION, proto.FdTransceiverDelayCompensation);
            
            protoRow.ChildRows.AddRange(rows);
        }
        #endregion
        #endregion
    }
}
