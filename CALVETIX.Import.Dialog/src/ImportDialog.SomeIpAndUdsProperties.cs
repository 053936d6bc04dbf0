/*
 * These methods fill the ipeVGridSignalProps vertical property grid with the details of the
 * imported element that is currently selected: a SOME/IP transport layer, a SOME/IP signal with
 * its message, or a UDS protocol with its CAN, CAN FD or Ethernet settings. Each method builds a
 * BaseRow array with SetupPropertyRow or SetupBoolPropertyRow and appends it to the ChildRows of a
 * CategoryRow. Where a value differs across the selection (a ...Mixed flag), an empty string is
 * shown instead. The grid categories are reached by fixed index (2 protocol, 4 message/PDU, 5, 6
 * signal, 8 computation table), so the grid's category order must stay as it is.
 * SetupUdsProtocolProperties writes the shared UDS rows and then passes the protocol on to the CAN
 * or Ethernet method according to its runtime type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Acquisition;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;

namespace CALVETIX.Import.Dialog
{
	/// <summary>
	/// ImportDialog implements an GUI for configuration of Imports from files that
	///  contain and originate communication definitions for protocols like CAN, FlexRay and LIN.
	/// Details on Arxml files can be found in the help in section 5, page 23 ff.
	/// Details on Fibex files can be found in the help in section 6, page 44 ff.
	/// Details on Pdx files can be found in the help in section 7, page 52 ff.
	/// Details of Asap2 files can be found in the help in section 8, page 77 ff.
	/// Details of Ldf files can be found in the help in section 9, page 89 ff.
	/// </summary>
	/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/ImportDialog/*'/>
	public partial class ImportDialog
	{
		/// <summary>
		/// Setup the property information for the imported, currently element selected SomeIpLayer data.
		/// </summary>
		/// <param name="protoRow">Reference to the top level grid Entry reserved for SomeIp details</param>
		/// <param name="layer">Current imported element instance</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/AddSomeIpTransportLayerProperties/*'/>
		private void AddSomeIpTransportLayerProperties(CategoryRow protoRow, ImportedSomeIpTransportLayer layer)
		{
			// There are four fixed slots: transport type, address, mask or prefix length, and
			// port. Every address branch below fills slots 1 and 2, so no slot is still null when
			// AddRange runs.
			BaseRow[] properties = new BaseRow[4];
			// With a null layer nothing is added. protoRow is not cleared here, so whatever the
			// caller already put in it stays.
			if (layer != null)
			{
				//Transport Layer Type
				properties[0] = SetupPropertyRow(IMPORT_PROPERTY_TRANSPORT_LAYER_TYPE, Resources.PROPERTY_GRID_SOME_IP_TRANSPORT_LAYER_TYPE, layer.TransportLayerTypeMixed ? string.Empty : layer.TransportLayerType.ToString());
				//Address
				if (layer.AddressTypeMixed)
				{
					// When the selection mixes address types, the address row and the mask row are
					// both shown blank under the IPv4 keys, because no single format applies.
					properties[1] = SetupPropertyRow(IMPORT_PROPERTY_IP_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, string.Empty);
					properties[2] = SetupPropertyRow(IMPORT_PROPERTY_SUB_NET_MASK, Resources.PROPERTY_GRID_ETHERNET_NETWORK_MASK, string.Empty);
				}
				else if (layer.AddressType == EthernetAddressType.IP4)
				{
					String formattedIp4 = String.Format("{0}.{1}.{2}.{3}",
						(layer.Ip4Address & 0xFF000000) >> 24,
						(layer.Ip4Address & 0xFF0000) >> 16,
						(layer.Ip4Address & 0xFF00) >> 8,
						(layer.Ip4Address & 0xFF));
					properties[1] = SetupPropertyRow(IMPORT_PROPERTY_IP_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, layer.Ip4AddressMixed ? string.Empty : formattedIp4);
					formattedIp4 = String.Format("{0}.{1}.{2}.{3}",
						(layer.Ip4SubNetMask & 0xFF000000) >> 24,
						(layer.Ip4SubNetMask & 0xFF0000) >> 16,
						(layer.Ip4SubNetMask & 0xFF00) >> 8,
						(layer.Ip4SubNetMask & 0xFF));
					properties[2] = SetupPropertyRow(IMPORT_PROPERTY_SUB_NET_MASK, Resources.PROPERTY_GRID_MESSAGE_SOMEIP_NETWORK_MASK, layer.Ip4SubNetMaskMixed ? string.Empty : formattedIp4);
				}
				else
				{
					// Any address type other than IP4 is treated as IPv6, so Ip6Address must hold
					// at least 16 bytes. Each pair of bytes is combined big-endian into one group
					// of four uppercase hex digits, with no zero compression. For example, bytes
					// 0x20,0x01 give "2001" and bytes 0x00,0x0A give "000A".
					string formattedIp6 = String.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}",
						((layer.Ip6Address[0] << 8) + layer.Ip6Address[1]).ToString("X4"),
						((layer.Ip6Address[2] << 8) + layer.Ip6Address[3]).ToString("X4"),
						((layer.Ip6Address[4] << 8) + layer.Ip6Address[5]).ToString("X4"),
						((layer.Ip6Address[6] << 8) + layer.Ip6Address[7]).ToString("X4"),
						((layer.Ip6Address[8] << 8) + layer.Ip6Address[9]).ToString("X4"),
						((layer.Ip6Address[10] << 8) + layer.Ip6Address[11]).ToString("X4"),
						((layer.Ip6Address[12] << 8) + layer.Ip6Address[13]).ToString("X4"),
						((layer.Ip6Address[14] << 8) + layer.Ip6Address[15]).ToString("X4"));
					properties[1] = SetupPropertyRow(IMPORT_PROPERTY_IP6_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, layer.Ip6AddressMixed ? string.Empty : formattedIp6);
					// The prefix length is passed to SetupPropertyRow as its raw value, not as
					// preformatted text.
					properties[2] = SetupPropertyRow(IMPORT_PROPERTY_IP6_PREFIX_LENGTH, Resources.PROPERTY_GRID_ETHERNET_IP6_PREFIX_LENGTH, layer.Ip6PrefixLength);
				}
				// The port is shown in decimal and is blank when it differs across the selection.
				properties[3] = SetupPropertyRow(IMPORT_PROPERTY_PORT_NUMBER, Resources.PROPERTY_GRID_PORT_NUMBER, layer.PortNumberMixed ? string.Empty : layer.PortNumber.ToString());
				// The rows are appended after anything already in protoRow. No Clear is done
				// first.
				protoRow.ChildRows.AddRange(properties);
			}
		}

		/// <summary>
		/// Setup the property information for the imported, currently element selected SomeIp message data.
		/// </summary>
		/// <param name="messageRow">Reference to the top level grid Entry reserved for Message details</param>
		/// <param name="signal">Current imported signal instance, contains transcitver, the message from which it originates and other information</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/AddSomeIpMessageProperties/*'/>
		private void AddSomeIpMessageProperties(CategoryRow messageRow, ImportedSignalBase signal)
		{
			// The signal's parent must be an ImportedSomeIpMessage. Otherwise the as-cast yields
			// null and the first access to message throws a NullReferenceException.
			ImportedSomeIpMessage message = signal.Parent as ImportedSomeIpMessage;
			// There are eight slots, one per message property, filled by fixed index in display
			// order. The sampling rate in slot 3 is taken from the signal, not from the message.
			BaseRow[] properties = new BaseRow[8];
			//Message name
			properties[0] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_NAME, Resources.PROPERTY_GRID_MESSAGE_NAME, message.NameMixed ? string.Empty : message.Name);
			//MID, offset and repetition
			if (message.MessageIdMixed)
				properties[1] = SetupPropertyRow(IMPORT_PROPERTY_SOME_IP_MESSAGE_ID, Resources.PROPERTY_GRID_MESSAGE_SOMEIP_ID, string.Empty);
			else
				properties[1] = SetupPropertyRow(IMPORT_PROPERTY_SOME_IP_MESSAGE_ID, Resources.PROPERTY_GRID_MESSAGE_SOMEIP_ID, message.MessageId, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			//Required length
			properties[2] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_LENGTH, Resources.PROPERTY_GRID_MESSAGE_LENGTH, message.LengthMixed ? string.Empty : message.Length.ToString());
			//Sampling Rate
			properties[3] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_SAMPLERATE, Resources.PROPERTY_GRID_MESSAGE_SAMPLERATE, signal.SamplingRateMixed ? string.Empty : new ValueWithUnit(signal.SamplingRate, PhysicalDimensionTypes.Frequency).ToString());
			//Periodic/Cyclic
			bool? IsCyclic = message.CyclicMixed ? default(bool?) : message.Cyclic;
			// The nullable value is null when the cyclic flag differs across the selection and
			// holds the common value otherwise, so the bool row can tell "mixed" apart from true
			// and false.
			properties[4] = SetupBoolPropertyRow(IMPORT_PROPERTY_MESSAGE_CYCLIC, Resources.PROPERTY_GRID_MESSAGE_CYCLIC, IsCyclic);
			//Description
			properties[5] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_COMMENT, Resources.PROPERTY_GRID_MESSAGE_COMMENT, message.CommentMixed ? string.Empty : message.Comment);
			//Sender
			properties[6] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_SENDER, Resources.PROPERTY_GRID_MESSAGE_SENDER, message.SenderMixed ? string.Empty : message.Sender);
			//Receivers
			properties[7] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_RECEIVERS, Resources.PROPERTY_GRID_MESSAGE_RECEIVERS, message.ReceiverNamesMixed ? string.Empty : message.ReceiverNames);
			// The row is cleared before refilling, so calling this again for a new selection
			// replaces the message rows instead of adding to them.
			messageRow.ChildRows.Clear();
			messageRow.ChildRows.AddRange(properties);
		}

		/// <summary>
		/// Setup the selected signal SomeIp information for display in the UI.
		/// </summary>
		/// <param name="someIpSignal">Current imported element instance</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/SetupSignalSomeIpProperties/*'/>
		void SetupSignalSomeIpProperties(ImportedSomeIpSignal someIpSignal)
		{
			// Row 6 is assumed to be the signal category. A different row type at that index makes
			// the cast throw an InvalidCastException.
			CategoryRow signalRoot = (CategoryRow)this.ipeVGridSignalProps.Rows[6];
			// The category is emptied first. The order of the following calls then sets the
			// display order: imported-signal rows, base rows, start bit, then scaling rows.
			signalRoot.ChildRows.Clear();
			AddImportedSignalProperties(signalRoot, someIpSignal);
			AddSignalBaseProperties(signalRoot, someIpSignal);

			BaseRow[] signalProps = new BaseRow[1];
			// The start bit is shown in decimal, or blank when it differs across the selection.
			signalProps[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_START_BIT, Resources.PROPERTY_GRID_SIGNAL_PROP_START_BIT, someIpSignal.StartBitMixed ? string.Empty : someIpSignal.StartBit.ToString());
			signalRoot.ChildRows.AddRange(signalProps);

			AddSignalScalingProperties(signalRoot, someIpSignal);

			// Message information
			CategoryRow messageRow = (CategoryRow)this.ipeVGridSignalProps.Rows[4];
			// Row 4 holds the message category. AddSomeIpMessageProperties clears it itself before
			// refilling.
			AddSomeIpMessageProperties(messageRow, someIpSignal);

			// The computation-table category at row 8 is cleared and hidden on every call, so rows
			// from an earlier signal do not remain.
			CategoryRow compuTabRow = (CategoryRow)this.ipeVGridSignalProps.Rows[8];
			compuTabRow.ChildRows.Clear();
			compuTabRow.Visible = false;
			ICompuTabScaling compuTabScalingConversion = someIpSignal.OptScaling as ICompuTabScaling;
			// It is filled only when the scaling implements ICompuTabScaling and has at least one
			// entry. A signal with no scaling, another scaling kind, or an empty table leaves the
			// category empty and hidden.
			if (compuTabScalingConversion != null && compuTabScalingConversion.Count > 0)
				AddCompuTabProperties(compuTabRow, someIpSignal);

			// The value-table rows are set up last, after all the signal categories have been
			// rebuilt.
			SetupVTabProperties(someIpSignal);
		}

		/// <summary>
		/// Setup the selected UDS protocol information for display in the UI.
		/// </summary>
		/// <param name="udsProto">Current imported element instance</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/SetupUdsProtocolProperties/*'/>
		private void SetupUdsProtocolProperties(ImportedProtocolUdsBase udsProto)
		{
			SetupEcuProperties(true);
			DevExpress.XtraVerticalGrid.Rows.CategoryRow protoRow = (DevExpress.XtraVerticalGrid.Rows.CategoryRow)this.ipeVGridSignalProps.Rows[2];
			// The caption is built from a format resource with the generic protocol caption and
			// the protocol type's display name.
			protoRow.Properties.Caption = String.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(udsProto.ProtocolType));
			// The category is cleared so that switching between protocols does not leave rows of
			// the previous protocol behind.
			protoRow.ChildRows.Clear();

			//General overall information
			AddGeneralProtocolProperties(protoRow, udsProto);

			// There are eleven slots filled in sequence through index++. Adding a row means
			// enlarging the array, or the extra write throws an IndexOutOfRangeException.
			BaseRow[] protoProperties = new BaseRow[11];
			int index = 0;
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_ADDRESSING_MODE, Resources.PROPERTY_GRID_PROTO_PROP_ADDRESSING_MODE, udsProto.AddressingMode);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_ECU_ADDRESS, Resources.PROPERTY_GRID_PROTO_PROP_ECU_ADDRESS, udsProto.EcuAddr, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			// The millisecond timeout is divided by 1000 before being wrapped as a time value. For
			// example, 150 ms is passed as 0.15. The extended timeout on the next line is
			// converted the same way.
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_RESPONSE_TIMEOUT_MS, Resources.PROPERTY_GRID_PROTO_PROP_RESPONSE_TIMOUT_MS, new ValueWithUnit(udsProto.ResponseTimeoutMs / 1000d, PhysicalDimensionTypes.Time));
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_EXT_RESPONSE_TIMEOUT_MS, Resources.PROPERTY_GRID_PROTO_PROP_EXTENDED_RESPONSE_TIMEOUT_MS, new ValueWithUnit(udsProto.ExtResponseTimeoutMs / 1000d, PhysicalDimensionTypes.Time));
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID, Resources.PROPERTY_GRID_PROTO_FIRST_DYNAMICALLY_DEFINABLE_LOCAL_ID, udsProto.FirstDynamicallyDefinableLocalId);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS, Resources.PROPERTY_GRID_PROTO_MAX_DYNAMICALLY_DEFINABLE_LOCAL_IDS, udsProto.MaxDynamicallyDefinableLocalIds);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_MAX_SIGNAL_COUNT_IN_LOCAL_ID, Resources.PROPERTY_GRID_PROTO_MAX_SIGNAL_COUNT_IN_LOCAL_ID, udsProto.MaxSignalCountInLocalId);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_NO_REQUEST_DELAY, Resources.PROPERTY_GRID_PROTO_NO_REQUEST_DELAY, udsProto.RequestDelay);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_READ_MEMORY_BY_ADDRESS_SUPPORTED, Resources.PROPERTY_GRID_PROTO_READ_MEMORY_BY_ADDRESS_SUPPORTED, udsProto.ReadMemoryByAddressSupported);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_USE_MEMORY_TYPE_IDENTIFIER, Resources.PROPERTY_GRID_PROTO_USE_MEMORY_TYPE_IDENTIFIER, udsProto.UseMemoryTypeIdentifier);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_MAX_DLC_REQUIRED, Resources.PROPERTY_GRID_PROTO_PROP_MAX_DLC_REQUIRED, udsProto.MaxDlcRequired);
			protoRow.ChildRows.AddRange(protoProperties);

			// The two type checks are independent. A UDS protocol that is neither on CAN nor on
			// Ethernet gets only the common rows above.
			ImportedProtocolUdsOnCan udsOnCanProtocol = udsProto as ImportedProtocolUdsOnCan;
			if (udsOnCanProtocol != null)
			{
				SetupUdsOnCanProtocolProperties(protoRow, udsOnCanProtocol);
			}
			ImportedProtocolUdsEth udsOnEthProtocol = udsProto as ImportedProtocolUdsEth;
			if (udsOnEthProtocol != null)
			{
				SetupUdsOnEthProtocolProperties(protoRow, udsOnEthProtocol);
			}

			// Prepare to make PDU information invisible
			CategoryRow pduRow = (CategoryRow)this.ipeVGridSignalProps.Rows[4];
			// The category is given the DAQ-list caption, cleared and hidden, because UDS has no
			// PDU details to show here.
			pduRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_DAQ_LISTS;
			pduRow.ChildRows.Clear();
			pduRow.Visible = false;

			// The category at row 5 is hidden for UDS as well.
			BaseRow fLimitRow = (CategoryRow)this.ipeVGridSignalProps.Rows[5];
			fLimitRow.Visible = false;

			// displayedProtocol holds the UDS-on-CAN instance. For a UDS-on-Ethernet or any other
			// UDS protocol the as-cast above makes it null.
			displayedProtocol = udsOnCanProtocol;
		}

		/// <summary>
		/// Setup the selected UDS on CAN protocol information for display in the UI.
		/// </summary>
		/// <param name="protoRow">Reference to the top level grid Entry reserved for General protocol properties</param>
		/// <param name="udsOnCanProto">Current imported element instance</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/SetupUdsOnCanProtocolProperties/*'/>
		private void SetupUdsOnCanProtocolProperties(CategoryRow protoRow, ImportedProtocolUds udsOnCanProto)
		{
			// The rows shared by CAN-based protocols are added first, and the UDS-on-CAN specific
			// rows follow them.
			AddCanBasedProtocolProperties(protoRow, udsOnCanProto);

			BaseRow[] protoProperties = new BaseRow[6];
			int index = 0;
			// The addresses and block sizes use the hex editor, while both tester CAN identifiers
			// use the CAN-ID editor.
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_TESTER_ADDRESS, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_ADDRESS, udsOnCanProto.TesterAddr, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_TESTER_TX_CAN_ID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_TX_CAN_ID, udsOnCanProto.TesterTxCanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_TESTER_RX_CAN_ID, Resources.PROPERTY_GRID_PROTO_PROP_TESTER_RX_CAN_ID, udsOnCanProto.TesterRxCanID, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_UDS_NO_MISSING_RESPONSE_FOR_RE_INIT, Resources.PROPERTY_GRID_PROTO_PROP_NO_MISSING_RESPONSE_FOR_RE_INIT, udsOnCanProto.NoMissingResponseForReInit);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_BLOCK_SIZE, Resources.PROPERTY_GRID_PROTO_PROP_BLOCK_SIZE, udsOnCanProto.BlockSize, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_BLOCK_SIZE_OVERRIDE, Resources.PROPERTY_GRID_PROTO_PROP_BLOCK_SIZE_OVERRIDE, udsOnCanProto.BlockSizeOverride, ProtocolSpecificGridColumn.EditorTypes.HexEdit);
			protoRow.ChildRows.AddRange(protoProperties);

			// The CAN FD subtype adds five more rows after the classic CAN rows. A plain
			// UDS-on-CAN protocol stops here.
			ImportedProtocolUdsOnCanFd udsOnCanFdProto = udsOnCanProto as ImportedProtocolUdsOnCanFd;
			if (udsOnCanFdProto != null)
			{
				protoProperties = new BaseRow[5];
				protoProperties[0] = SetupPropertyRow(IMPORT_PROPERTY_UDS_TRANSMIT_REQUEST_AS_CAN_FD, Resources.PROPERTY_GRID_PROTO_TRANSMIT_REQUEST_AS_CAN_FD, udsOnCanFdProto.UseFd);
				// The FD data rate is wrapped with the baud-rate unit for display.
				protoProperties[1] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_TRANSFER_BAUDRATE, Resources.PROPERTY_GRID_PROTO_PROP_CAN_TRANSFER_BAUDRATE, new ValueWithUnit(udsOnCanFdProto.Datarate, PhysicalDimensionTypes.BaudeRate));
				protoProperties[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_MAX_DLC, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_MAX_DLC, udsOnCanFdProto.FdMaxDlc);

				// A sample point of zero or less is shown as the unspecified text instead of "0
				// %".
				if (udsOnCanFdProto.FdReceiverSamplePoint > 0)
				{
					protoProperties[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_RECEIVER_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, new ValueWithUnit((double)udsOnCanFdProto.FdReceiverSamplePoint, PhysicalDimensionTypes.Percent));
				}
				else
				{
					protoProperties[3] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_RECEIVER_SAMPLE_POINT, Resources.PROPERTY_GRID_PROTO_PROP_BIT_SAMPLE_POINT_FAST, Resources.VALUE_UNSPECIFIED);
				}
				// The same rule applies to the synchronisation jump width: a value of zero or less
				// is shown as unspecified.
				if (udsOnCanFdProto.FdSjw > 0)
				{
					protoProperties[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_SJW, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_SJW, udsOnCanFdProto.FdSjw);
				}
				else
				{
					protoProperties[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_ON_CAN_FD_SJW, Resources.PROPERTY_GRID_PROTO_PROP_XCP_ON_CAN_FD_SJW, Resources.VALUE_UNSPECIFIED);
				}

				// The FD rows are appended after the CAN rows already in protoRow.
				protoRow.ChildRows.AddRange(protoProperties);
			}
		}

		/// <summary>
		/// Setup the selected UDS on Eth protocol information for display in the UI.
		/// </summary>
		/// <param name="protoRow">Reference to the top level grid Entry reserved for General protocol properties</param>
		/// <param name="udsOnEthProto">Current imported element instance</param>
		/// <include file='CALVETIX.Import.Dialog.Refs.xml' path='CALVETIX/ImportDialog/SetupUdsOnEthProtocolProperties/*'/>
		private void SetupUdsOnEthProtocolProperties(CategoryRow protoRow, ImportedProtocolUdsEth udsOnEthProto)
		{
			// There are eleven DoIP rows filled in sequence through index++. No CAN-based rows are
			// added for the Ethernet variant.
			BaseRow[] protoProperties = new BaseRow[11];
			int index = 0;
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_LOGICAL_FUNCTIONAL_ADDRESS, Resources.PROPERTY_GRID_PROTO_DOIP_LOGICAL_FUNCTIONAL_ADDRESS, udsOnEthProto.DoIPLogicalFunctionalAddress);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_LOGICAL_GATEWAY_ADDRESS, Resources.PROPERTY_GRID_PROTO_DOIP_LOGICAL_GATEWAY_ADDRESS, udsOnEthProto.DoIPLogicalGatewayAddress);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_LOGICAL_TESTER_ADDRESS, Resources.PROPERTY_GRID_PROTO_DOIP_LOGICAL_TESTER_ADDRESS, udsOnEthProto.DoIPLogicalTesterAddress);
			// The stored timeout is divided by one million before being wrapped as a time value.
			// For example, a stored 2000000 is passed as 2. The acknowledge timeout and the retry
			// period below use the same scale.
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_ROUTING_ACTIVATION_TIMEOUT, Resources.PROPERTY_GRID_PROTO_DOIP_ROUTING_ACTIVATION_TIMEOUT, new ValueWithUnit((double)udsOnEthProto.DoIPRoutingActivationTimeout / (1000 * 1000), PhysicalDimensionTypes.Time));
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_ROUTING_ACTIVATION_TYPE, Resources.PROPERTY_GRID_PROTO_DOIP_ROUTING_ACTIVATION_TYPE, udsOnEthProto.DoIPRoutingActivationType);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_LOGICAL_ECU_ADDRESS, Resources.PROPERTY_GRID_PROTO_DOIP_LOGICAL_ECU_ADDRESS, udsOnEthProto.DoIPLogicalEcuAddress);
			// The secondary ECU response address is shown under the ECU response address key.
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_LOGICAL_ECU_RESPONSE_ADDRESS, Resources.PROPERTY_GRID_PROTO_DOIP_LOGICAL_ECU_RESPONSE_ADDRESS, udsOnEthProto.DoIPSecondaryLogicalECUResponseAddress);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_NUMBER_OF_RETRIES, Resources.PROPERTY_GRID_PROTO_DOIP_NUMBER_OF_RETRIES, udsOnEthProto.DoIPNumberOfRetries);
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_DIAGNOSTIC_ACK_TIMEOUT, Resources.PROPERTY_GRID_PROTO_DOIP_DIAGNOSTIC_ACK_TIMEOUT, new ValueWithUnit((double)udsOnEthProto.DoIPDiagnosticAckTimeout / (1000 * 1000), PhysicalDimensionTypes.Time));
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_RETRY_PERIOD, Resources.PROPERTY_GRID_PROTO_DOIP_RETRY_PERIOD, new ValueWithUnit((double)udsOnEthProto.DoIPRetryPeriod / (1000 * 1000), PhysicalDimensionTypes.Time));
			protoProperties[index++] = SetupPropertyRow(IMPORT_PROPERTY_DOIP_ECU_LAYER_SHORT_NAME, Resources.PROPERTY_GRID_PROTO_DOIP_ECU_LAYER_SHORT_NAME, udsOnEthProto.ECULayerShortName);

			// The DoIP rows are appended after the common UDS rows that the caller already added
			// to protoRow.
			protoRow.ChildRows.AddRange(protoProperties);
		}
	}
}
