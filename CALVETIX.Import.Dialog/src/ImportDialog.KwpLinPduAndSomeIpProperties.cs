/*
 * Fills the import dialog's vertical property grid, ipeVGridSignalProps, with rows that describe
 * KWP-on-CAN, LIN, PDU and SOME/IP protocols, the ECU, the transport layer, the message and the
 * signal. Each Setup method takes a category row by fixed index (1 ECU, 2 protocol, 3 transport
 * layer, 4 message or DAQ lists, 5 data fields, 6 signal, 8 compu table). It clears that row's
 * children and refills them through SetupPropertyRow and the shared Add helpers. Wherever a
 * ...Mixed flag is set, the row shows an empty string instead of the value. The protocol setups
 * end by storing the shown protocol in displayedProtocol.
 */
namespace CALVETIX.Import.Dialog
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Windows.Forms;

  using DevExpress.XtraEditors;
  using DevExpress.XtraVerticalGrid.Rows;

  using CALVETIX.Acquisition.Model;
  using CALVETIX.Import.AutosarImporter;
  using CALVETIX.Import.ASAP2Importer;
  using CALVETIX.Import.Dialog.Properties;
  using CALVETIX.Import.Handler;
  using CALVETIX.Import.Interfaces;
  using CALVETIX.Shared;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Types;
  using CALVETIX.Visual.Controls;

  public partial class ImportDialog : IPEForm
  {

    #region Methods
    /// <summary>
    /// Appends two rows to the given protocol row for any IDiagnosticUnitContainer: the tester Rx
    /// CAN ID, edited with the CAN-ID editor, and the ECU address, edited with the hex editor. It
    /// is static because it only reads the container and the row.
    /// </summary>
    private static void AddDiagnosticUnitContainerProtocolProperties(CategoryRow protoRow, IDiagnosticUnitContainer proto) {
      protoRow.ChildRows.AddRange(new BaseRow [] { 
                                  SetupPropertyRow(IMPORT_PROPERTY_KWP_TESTER_RX_CAN_ID, 
                                  Resources.PROPERTY_GRID_PROTO_PROP_TESTER_RX_CAN_ID, 
                                  proto.TesterRxCanID, 
                                  ProtocolSpecificGridColumn.EditorTypes.CanIdEdit),
                                  SetupPropertyRow(IMPORT_PROPERTY_KWP_ECU_ADDRESS, 
                                  Resources.PROPERTY_GRID_PROTO_PROP_ECU_ADDRESS, 
                                  proto.EcuAddr, 
                                  ProtocolSpecificGridColumn.EditorTypes.HexEdit)});
    }

    private void SetupKwpProtocolProperties(ImportedProtocolKwpOnCan kwpProto) {
      // KWP passes true here, while the LIN setup passes false to the same ECU setup.
      this.SetupEcuProperties(true);

      // Row index 2 is the protocol category; its caption comes from the protocol format resource
      // filled with the generic protocol caption and the protocol type's text.
      var protoRow = (CategoryRow) this.ipeVGridSignalProps.Rows[2];
      protoRow.Properties.Caption = 
        string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, 
                      Resources.PROPERTY_GRID_CAPTION_PROTOCOL, 
                      new EProtocolToString(kwpProto.ProtocolType));
      // Clearing first keeps rows of a protocol shown earlier from piling up. Rows are then
      // appended in this order: general, CAN-based, tester address and Tx ID, then Rx ID and ECU
      // address.
      protoRow.ChildRows.Clear();

      AddGeneralProtocolProperties(protoRow, kwpProto);
      AddCanBasedProtocolProperties(protoRow, kwpProto);

      //
      // This rows does not fit to "general protocol parameters" so we 
      // handle them here!!!
      //
      protoRow.ChildRows.AddRange(new BaseRow [] {
        SetupPropertyRow(IMPORT_PROPERTY_KWP_TESTER_ADDRESS, 
                         Resources.PROPERTY_GRID_PROTO_PROP_TESTER_ADDRESS, 
                         kwpProto.TesterAddr, 
                         ProtocolSpecificGridColumn.EditorTypes.HexEdit),
        SetupPropertyRow(IMPORT_PROPERTY_KWP_TESTER_TX_CAN_ID, 
                         Resources.PROPERTY_GRID_PROTO_PROP_TESTER_TX_CAN_ID, 
                         kwpProto.TesterTxCanID, 
                         ProtocolSpecificGridColumn.EditorTypes.CanIdEdit)});

      // Called after the tester rows so the grid lists tester address, tester Tx ID, tester Rx ID
      // and ECU address in that order.
      AddDiagnosticUnitContainerProtocolProperties(protoRow, kwpProto);

      //
      // Now set up constant rows
      //
      var daqListsRow = (CategoryRow)this.ipeVGridSignalProps.Rows[4];
      // For KWP, row 4 is captioned as DAQ lists, emptied and hidden. The LIN, PDU and SOME/IP
      // setups reuse the same row as a visible message row, so the caption must be reset here.
      daqListsRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_DAQ_LISTS;
      daqListsRow.ChildRows.Clear();
      daqListsRow.Visible = false;

      var datafieldsRow = (CategoryRow)this.ipeVGridSignalProps.Rows[5];
      // The data fields row at index 5 is hidden for every protocol set up in this file.
      datafieldsRow.Visible = false;

      // Records which protocol the grid now shows.
      this.displayedProtocol = kwpProto;
    }

    /// <summary>
    /// Rebuilds signal row 6 for a KWP signal: imported, general, A2L and array properties first,
    /// then the address and address extension rows.
    /// </summary>
    private void SetupSignalKwpOnCanProperties(ImportedKwpSignal kwpSignal) {
      var signalRow = (CategoryRow)this.ipeVGridSignalProps.Rows[6];
      signalRow.ChildRows.Clear();

      AddImportedSignalProperties(signalRow, kwpSignal);

      AddSignalProperties(signalRow, kwpSignal);
      AddA2LSignalProperties(signalRow, kwpSignal);
      this.AddArraySignalProperties(signalRow, kwpSignal);

      // Both slots are filled in every branch below, so AddRange never receives a null entry.
      var signalProps=new BaseRow[2];

      // A mixed address gets a plain empty row with no hex editor; otherwise the numeric address
      // is shown with the hex editor.
      if (kwpSignal.AddressMixed) {
        signalProps[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_KWP_ADDRESS,
                                          Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS,
                                          string.Empty);
      }
      else {
        signalProps[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_KWP_ADDRESS,
                                          Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS,
                                          kwpSignal.Address,
                                          ProtocolSpecificGridColumn.EditorTypes.HexEdit);
      }

      // Tests the same AddressMixed flag as the address row, so the address and its extension are
      // both blank or both shown.
      if (kwpSignal.AddressMixed) {
        signalProps[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_KWP_ADDRESS_EXTENSION,
                                          Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION,
                                          string.Empty);
      }
      else {
        signalProps[1] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_KWP_ADDRESS_EXTENSION,
                                          Resources.PROPERTY_GRID_SIGNAL_PROP_ADDRESS_EXTENSION,
                                          kwpSignal.AddressExt,
                                          ProtocolSpecificGridColumn.EditorTypes.HexEdit);
      }

      signalRow.ChildRows.AddRange(signalProps);

      // The compu table row at index 8 is cleared and hidden for every signal.
      var compuRow = (CategoryRow)ipeVGridSignalProps.Rows[8];
      compuRow.ChildRows.Clear();
      compuRow.Visible = false;

      // The as-cast yields null when OptScaling is null or is not a tab scaling, and then no table
      // rows are added. Only a tab scaling with at least one entry gets its rows.
      var tabScaling=kwpSignal.OptScaling as ICompuTabScaling;

      if (tabScaling != null && tabScaling.Count > 0) {
        AddCompuTabProperties(compuRow, kwpSignal);
      }

      // The value table setup runs for every KWP signal, whether or not table scaling was added.
      SetupVTabProperties(kwpSignal);
    }

    private void SetupLinProtocolProperties(ImportedProtocolLin linProto) {
      // False here, as opposed to the true used for KWP.
      this.SetupEcuProperties(false);

      var protoRow = (CategoryRow)this.ipeVGridSignalProps.Rows[2];
      protoRow.Properties.Caption = 
        string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, 
                      Resources.PROPERTY_GRID_CAPTION_PROTOCOL, 
                      new EProtocolToString(linProto.ProtocolType));
      protoRow.ChildRows.Clear();

      AddGeneralProtocolProperties(protoRow, linProto);

      // This row does not fit to "general protocol parameters" so we have to handle it here.
      protoRow.ChildRows.AddRange(new BaseRow [] {
        SetupPropertyRow(IMPORT_PROPERTY_LIN_VERSION, 
                         Resources.PROPERTY_GRID_PROTO_PROP_LIN_VERSION, 
                         linProto.Version.ToString(CultureInfo.InvariantCulture))});

      AddCanBasedProtocolProperties(protoRow, linProto);


      // Setup LIN message information parameter:
      var messageRow = (CategoryRow)this.ipeVGridSignalProps.Rows[4];
      // For LIN, row 4 becomes the visible, emptied message category instead of the DAQ lists row
      // used by KWP.
      messageRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MESSAGE;
      messageRow.ChildRows.Clear();
      messageRow.Visible = true;


      //Setup LIN signal information parameter:
      var datafieldsRow = (CategoryRow)this.ipeVGridSignalProps.Rows[5];
      // Data fields stay hidden, as for the other protocols.
      datafieldsRow.Visible = false;

      this.displayedProtocol = linProto;
    }

    /// <summary>
    /// Shows ECU row 1 with a single ECU name row, empty when EcuKeyMixed is set.
    /// </summary>
    private void SetupPduEcuProperties(ImportedEcu ecu)
    {
      var ecuRow = (CategoryRow)ipeVGridSignalProps.Rows[1];
      ecuRow.Visible = true;
      ecuRow.ChildRows.Clear();

      ecuRow.ChildRows.AddRange(new BaseRow []
      {
        SetupPropertyRow(IMPORT_PROPERTY_ECU_NAME,
                         Resources.PROPERTY_GRID_PROJECT_PROP_ECU_NAME,
                         ecu.EcuKeyMixed ? string.Empty : ecu.EcuKey)
      });
    }
    private void SetupPduProtocolProperties(ImportedProtocolPdu pduProto) {
      // Project and ECU rows are rebuilt between BeginDataUpdate and EndDataUpdate so the grid
      // refreshes once for the batch.
      ipeVGridSignalProps.BeginDataUpdate();
      try
      {
        this.SetupProjectProperties(true);

        // The protocol's Parent, cast to ImportedEcu, supplies the ECU name row.
        var ecu = pduProto.Parent as ImportedEcu;

        SetupPduEcuProperties(ecu);
      }
      finally
      {
        // In finally so the grid leaves update mode even if the setup throws. The scroller update
        // then accounts for the changed row count.
        ipeVGridSignalProps.EndDataUpdate();
        ipeVGridSignalProps.ViewInfo.Scroller.Update();
      }

      var protoRow = (CategoryRow)ipeVGridSignalProps.Rows[2];
      protoRow.Properties.Caption = 
        string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, 
                      Resources.PROPERTY_GRID_CAPTION_PROTOCOL, 
                      new EProtocolToString(pduProto.ProtocolType));
      protoRow.ChildRows.Clear();

      // PDU uses the Ethernet-based rows where KWP and LIN use the CAN-based ones.
      AddGeneralProtocolProperties(protoRow, pduProto);
      AddEthernetBasedProtocolProperties(protoRow, pduProto);

      // Setup Pdu message information parameter:
      var messageRow = (CategoryRow)ipeVGridSignalProps.Rows[4];
      // Row 4 is prepared as an empty, visible message category; AddPduMessageProperties fills it
      // when a PDU signal is set up.
      messageRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MESSAGE;
      messageRow.ChildRows.Clear();
      messageRow.Visible = true;

      // Setup Pdu signal information parameter:
      var datafieldsRow = (CategoryRow)ipeVGridSignalProps.Rows[5];
      datafieldsRow.Visible = false;

      // Records the PDU protocol as the one on display.
      this.displayedProtocol = pduProto;
    }

    /// <summary>
    /// Rebuilds transport layer row 3 for a PDU-over-IP layer.
    /// </summary>
    private void SetupPduIpTransportLayerProperties(ImportedPduIpTransportLayer layer) {
      var tlRow = (CategoryRow)ipeVGridSignalProps.Rows[3];
      tlRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER;
      tlRow.ChildRows.Clear();
      AddPduTransportLayerProperties(tlRow, layer);
    }

    /// <summary>
    /// Appends type, address, mask or prefix, and port rows, then container PDU rows when container
    /// IDs exist. A null layer adds nothing.
    /// </summary>
    private void AddPduTransportLayerProperties(CategoryRow protoRow, ImportedPduIpTransportLayer layer)
    {
      var transportLayerRow = new BaseRow[4];

      if (layer == null)
      {
        return;
      }

      transportLayerRow[0] = SetupPropertyRow(IMPORT_PROPERTY_TRANSPORT_LAYER_TYPE,
                                              Resources.PROPERTY_GRID_ETHERNET_TRANSPORT_LAYER_TYPE,
                                              layer.TransportLayerTypeMixed ? string.Empty : layer.TransportLayerType.ToString());
      // When the address type itself is mixed, both address rows are blank and use the IPv4
      // property keys.
      if (layer.AddressTypeMixed)
      {
        transportLayerRow[1] = SetupPropertyRow(IMPORT_PROPERTY_IP_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, string.Empty);
        transportLayerRow[2] = SetupPropertyRow(IMPORT_PROPERTY_SUB_NET_MASK, Resources.PROPERTY_GRID_ETHERNET_NETWORK_MASK, string.Empty);
      }
      else if (layer.AddressType == EthernetAddressType.IP4)
      {
        var Ip4AddressString = string.Format("{0}.{1}.{2}.{3}", (layer.Ip4Address & 0xff000000) >> 24, (layer.Ip4Address & 0x00ff0000) >> 16, (layer.Ip4Address & 0x0000ff00) >> 8, layer.Ip4Address & 0x000000ff);
        transportLayerRow[1] = SetupPropertyRow(IMPORT_PROPERTY_IP_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, layer.Ip4AddressMixed ? string.Empty : Ip4AddressString);
        Ip4AddressString = string.Format("{0}.{1}.{2}.{3}", (layer.Ip4SubNetMask & 0xff000000) >> 24, (layer.Ip4SubNetMask & 0x00ff0000) >> 16, (layer.Ip4SubNetMask & 0x0000ff00) >> 8, layer.Ip4SubNetMask & 0x000000ff);
        transportLayerRow[2] = SetupPropertyRow(IMPORT_PROPERTY_SUB_NET_MASK, Resources.PROPERTY_GRID_ETHERNET_NETWORK_MASK, layer.Ip4SubNetMaskMixed ? string.Empty : Ip4AddressString);
      }
      else
      {
        // Joins the 16 address bytes in pairs, high byte first, into eight groups of four
        // uppercase hex digits without zero compression. Example: bytes 0x20, 0x01 give "2001",
        // and 0x00, 0x01 give "0001". The array must hold at least 16 bytes.
        var Ip6AddressString = $"{(layer.Ip6Address[0] << 8) + layer.Ip6Address[1]:X4}:{(layer.Ip6Address[2] << 8) + layer.Ip6Address[3]:X4}:{(layer.Ip6Address[4] << 8) + layer.Ip6Address[5]:X4}:{(layer.Ip6Address[6] << 8) + layer.Ip6Address[7]:X4}:{(layer.Ip6Address[8] << 8) + layer.Ip6Address[9]:X4}:{(layer.Ip6Address[10] << 8) + layer.Ip6Address[11]:X4}:{(layer.Ip6Address[12] << 8) + layer.Ip6Address[13]:X4}:{(layer.Ip6Address[14] << 8) + layer.Ip6Address[15]:X4}";
        transportLayerRow[1] = SetupPropertyRow(IMPORT_PROPERTY_IP6_NUMBER, Resources.PROPERTY_GRID_IP_ADDRESS, layer.Ip6AddressMixed ? string.Empty : Ip6AddressString);
        // For IPv6 the second row holds the prefix length as a raw value rather than a subnet
        // mask, and no mixed flag is checked for it.
        transportLayerRow[2] = SetupPropertyRow(IMPORT_PROPERTY_IP6_PREFIX_LENGTH, Resources.PROPERTY_GRID_ETHERNET_IP6_PREFIX_LENGTH, layer.Ip6PrefixLength);
      }

      // The port row always goes last of the four, whatever the address type.
      transportLayerRow[3] = SetupPropertyRow(IMPORT_PROPERTY_PORT_NUMBER,
                                              Resources.PROPERTY_GRID_PORT_NUMBER,
                                              layer.PortNumberMixed ? string.Empty : layer.PortNumber.ToString());
      protoRow.ChildRows.AddRange(transportLayerRow);

      // Container PDU rows are appended after the port, and only for a non-null, non-empty ID
      // array.
      if (layer.ContainerPduIds != null && layer.ContainerPduIds.Length != 0)
      {
        transportLayerRow = new BaseRow[2];
        transportLayerRow[0] = SetupPropertyRow(IMPORT_PROPERTY_CONTAINER_PDU_IDS,
                                                Resources.PROPERTY_GRID_CONTAINER_PDU_IDS,
                                                layer.ContainerPduIds == null || layer.ContainerPduIdsMixed ? string.Empty : UInt32ArrayToString(layer.ContainerPduIds));
        transportLayerRow[1] = SetupPropertyRow(IMPORT_PROPERTY_CONTAINER_PDU_HEADER_TYPE,
                                                Resources.PROPERTY_GRID_CONTAINER_PDU_HEADER_TYPE,
                                                layer.ContainerPduHeaderTypeMixed ? string.Empty : layer.ContainerPduHeaderType.ToString());
        protoRow.ChildRows.AddRange(transportLayerRow);
      }
    }

    /// <summary>
    /// Joins the numbers with ", " in array order. Example: {1, 2, 3} gives "1, 2, 3". An empty
    /// array gives an empty string.
    /// </summary>
    protected static string UInt32ArrayToString(uint[] array)
    {
      var returnvalue = string.Empty;

      for (int i = 0; i < array.Length; i++)
      {
        // A uint's text is never empty, so the separator goes before every element except the
        // first.
        if (!string.IsNullOrEmpty(returnvalue))
        {
          returnvalue += ", ";
        }

        returnvalue += array[i].ToString();
      }

      return returnvalue;
    }

    /// <summary>
    /// Builds eight message rows from the signal's parent, cast to ImportedPduMessage, and replaces
    /// the children of the given message row with them.
    /// </summary>
    private void AddPduMessageProperties(CategoryRow messageRow, ImportedSignalBase signal) {
      var pduMessage = signal.Parent as ImportedPduMessage;

      BaseRow[] messageParams = new BaseRow[8];

      messageParams[0] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_NAME,
                                          Resources.PROPERTY_GRID_MESSAGE_NAME,
                                          pduMessage.NameMixed ? string.Empty : pduMessage.Name);
      // A known message ID is shown with the hex editor; a mixed one gets a plain empty row.
      if (pduMessage.MessageIdMixed)
      {
        messageParams[1] = SetupPropertyRow(IMPORT_PROPERTY_PDU_MESSAGE_ID,
                                            Resources.PROPERTY_GRID_PDU_MESSAGE_ID,
                                            string.Empty);
      }
      else
      {
        messageParams[1] = SetupPropertyRow(IMPORT_PROPERTY_PDU_MESSAGE_ID,
                                            Resources.PROPERTY_GRID_PDU_MESSAGE_ID,
                                            pduMessage.MessageId,
                                            ProtocolSpecificGridColumn.EditorTypes.HexEdit);
      }

      messageParams[2] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_LENGTH,
                                          Resources.PROPERTY_GRID_MESSAGE_LENGTH,
                                          pduMessage.LengthMixed ? string.Empty : pduMessage.Length.ToString());

      // The sample rate is read from the signal, not the message, and shown as a ValueWithUnit of
      // the Frequency dimension.
      messageParams[3] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_SAMPLERATE,
                                          Resources.PROPERTY_GRID_MESSAGE_SAMPLERATE,
                                          signal.SamplingRateMixed ? string.Empty : new ValueWithUnit(signal.SamplingRate,
                                                                                 PhysicalDimensionTypes.Frequency,
                                                                                 0).ToString());

      // A null value stands for a mixed cyclic flag and is passed to SetupBoolPropertyRow.
      bool? cyclic = !pduMessage.CyclicMixed ? pduMessage.Cyclic : null;
      messageParams[4] = SetupBoolPropertyRow(IMPORT_PROPERTY_MESSAGE_CYCLIC,
                                              Resources.PROPERTY_GRID_MESSAGE_CYCLIC,
                                              cyclic);

      messageParams[5] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_COMMENT,
                                          Resources.PROPERTY_GRID_MESSAGE_COMMENT,
                                          pduMessage.CommentMixed ? string.Empty : pduMessage.Comment);

      messageParams[6] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_SENDER,
                                          Resources.PROPERTY_GRID_MESSAGE_SENDER,
                                          pduMessage.SenderMixed ? string.Empty : pduMessage.Sender);

      messageParams[7] = SetupPropertyRow(IMPORT_PROPERTY_MESSAGE_RECEIVERS,
                                          Resources.PROPERTY_GRID_MESSAGE_RECEIVERS,
                                          pduMessage.ReceiverNamesMixed ? string.Empty : pduMessage.ReceiverNames);

      // Clearing here makes repeated calls replace the message rows instead of adding to them.
      messageRow.ChildRows.Clear();
      messageRow.ChildRows.AddRange(messageParams);
    }

    /// <summary>
    /// Rebuilds signal row 6 for a PDU signal in this order: imported, base, start bit, scaling and
    /// data direction rows. It then fills message row 4, appends multiplexer rows if needed, and
    /// resets the compu and value tables.
    /// </summary>
    private void SetupSignalPduProperties(ImportedPduSignal pduSignal) {
      // Setup the signal information parameter: 
      var signalRow = (CategoryRow)this.ipeVGridSignalProps.Rows[6];
      signalRow.ChildRows.Clear();

      AddImportedSignalProperties(signalRow, pduSignal);
      AddSignalBaseProperties(signalRow, pduSignal);

      BaseRow[] pduParams = new BaseRow[1];

      pduParams[0] = SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_START_BIT, 
                                      Resources.PROPERTY_GRID_SIGNAL_PROP_START_BIT, 
                                      pduSignal.StartBitMixed ? string.Empty : pduSignal.StartBit.ToString() 
                                     );

      signalRow.ChildRows.AddRange(pduParams);
      
      AddSignalScalingProperties(signalRow, pduSignal);
      AddDataDirectionSignalProperties(signalRow, pduSignal);

      // Setup the messageRow information parameter:
      var messageRow = (CategoryRow)this.ipeVGridSignalProps.Rows[4];
      // The message rows come from the signal's parent message, so they change with the selected
      // signal.
      AddPduMessageProperties(messageRow, pduSignal);
      //
      // Setup multiplexer parameters.
      //
      if (pduSignal.MultiplexerType != MultiplexerType.NormalSignal)
      {
        AddMultiplexerProperties(pduSignal, signalRow);
      }

      //
      // Hide the tab interpolating signal table rows by default
      //
      var compuRow = (CategoryRow)ipeVGridSignalProps.Rows[8];
      compuRow.ChildRows.Clear();
      compuRow.Visible = false;

      //
      // If the signal has scaling data with more then enty we have to show
      // the tab interpolating signal table rows!
      //
      var tabScaling=pduSignal.OptScaling as ICompuTabScaling;

      // Same rule as for KWP signals: table rows are added only for a tab scaling with at least
      // one entry.
      if (tabScaling != null && tabScaling.Count > 0)
      {
        AddCompuTabProperties(compuRow, pduSignal);
      }

      this.SetupVTabProperties(pduSignal);
    }

    /// <summary>
    /// Same single ECU name row as the PDU ECU setup, on row 1.
    /// </summary>
    private void SetupSomeIpEcuProperties(ImportedEcu ecu)
    {
      var ecuRow = (CategoryRow)ipeVGridSignalProps.Rows[1];
      ecuRow.Visible = true;
      ecuRow.ChildRows.Clear();

      ecuRow.ChildRows.AddRange(new BaseRow []
      {
        SetupPropertyRow(IMPORT_PROPERTY_ECU_NAME,
          Resources.PROPERTY_GRID_PROJECT_PROP_ECU_NAME,
          ecu.EcuKeyMixed ? string.Empty : ecu.EcuKey)
      });
    }

    private void SetupSomeIpProtocolProperties(ImportedProtocolSomeIp someIpProto)
    {
      // Batched in a data update, with the same finally cleanup as the PDU setup.
      ipeVGridSignalProps.BeginDataUpdate();
      try
      {
        SetupProjectProperties(true);

        var ecu = someIpProto.Parent as ImportedEcu;
        SetupSomeIpEcuProperties(ecu);
      }
      finally
      {
        ipeVGridSignalProps.EndDataUpdate();
        ipeVGridSignalProps.ViewInfo.Scroller.Update();
      }

      var protoRow = (CategoryRow)ipeVGridSignalProps.Rows[2];
      protoRow.Properties.Caption = string.Format(Resources.PROPERTY_GRID_CAPTION_FORMAT_PROTOCOL, Resources.PROPERTY_GRID_CAPTION_PROTOCOL, new EProtocolToString(someIpProto.ProtocolType));
      protoRow.ChildRows.Clear();

      // Like PDU, SOME/IP gets general plus Ethernet-based rows and no CAN-based rows.
      AddGeneralProtocolProperties(protoRow, someIpProto);

      AddEthernetBasedProtocolProperties(protoRow, someIpProto);

      // Setup SomeIp message information parameter:
      var messageRow = (CategoryRow)ipeVGridSignalProps.Rows[4];
      messageRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_MESSAGE;
      messageRow.ChildRows.Clear();
      messageRow.Visible = true;

      // This is the same index 5 data fields row that the other setups hide.
      var signalRow = (CategoryRow)ipeVGridSignalProps.Rows[5];
      signalRow.Visible = false;

      // Records the SOME/IP protocol as the one on display.
      displayedProtocol = someIpProto;
    }

    /// <summary>
    /// Rebuilds transport layer row 3 for a SOME/IP layer, using the same caption as the PDU
    /// transport layer.
    /// </summary>
    private void SetupSomeIpTransportLayerProperties(ImportedSomeIpTransportLayer layer)
    {
      var tlRow = (CategoryRow)ipeVGridSignalProps.Rows[3];
      tlRow.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_TRANSPORT_LAYER;
      tlRow.ChildRows.Clear();
      AddSomeIpTransportLayerProperties(tlRow, layer);
    }
    #endregion Methods
  }
}
