/*
 * When the import dialog is first shown, ImportDialog_Shown works out which protocols the listed
 * signals use and configures the grid to match. It hides the protocol column for a single
 * protocol, shows protocol-specific columns with combined captions, and chooses between the DAQ
 * list column and the sample rate column. It then fills shared counter fields:
 * CollectSignalsOnConnectorNotShownInDialog sums signals the dialog leaves out, the total counts
 * array elements, and CountSelectedSignals feeds SetSelectedCountText. The fields daqListConfig,
 * daqProtocolImported and daqListFillLevelAvailable are set before UpdateDaqListFillLevelButton
 * reads them.
 */
using DevExpress.XtraLayout.Utils;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// Import dialog.
  /// </summary>
  public partial class ImportDialog : IPEForm
  {
    #region event callbacks
    /// <summary>
    /// Init stuff
    /// </summary>
    private void ImportDialog_Shown(object sender, EventArgs e)
    {
      // Holds each distinct protocol once, in the order first met; protocols[0] is the base of
      // every column caption built below.
      List<ProtocolTypes> protocols = new List<ProtocolTypes>();
      if (handler.SelectedProtocol != ProtocolTypes.None)
      {
        protocols.Add(handler.SelectedProtocol);
        // With a preselected protocol, only that protocol is used, and the grid's signals are not
        // scanned.
        protocolsUsedByImportedSignals = handler.SelectedProtocol;
      }
      else
      {
        // Every DataSource element must implement IImportDialogSignal, or the foreach cast throws
        // InvalidCastException.
        foreach (IImportDialogSignal signal in (IList)ipeGridSignals.DataSource)
        {
          // Contains keeps duplicates out, and unsupported protocols are skipped entirely, so they
          // add nothing to captions or to the flag combination built with bitwise OR.
          if (!protocols.Contains(signal.ProtocolType)
            && ImportHandlerNoUi.IsProtocolSupported(signal.ProtocolType))
          {
            protocols.Add(signal.ProtocolType);
            protocolsUsedByImportedSignals |= signal.ProtocolType;
          }
        }
      }

      // With fewer than two protocols the column would show one value on every row, so it is
      // ungrouped, hidden and removed from the customization form so the user cannot bring it
      // back.
      if (protocols.Count < 2)
      {
        // hide protocol column
        ipeGridColumnProtocol.GroupIndex = -1;
        ipeGridColumnProtocol.VisibleIndex = -1;
        ipeGridColumnProtocol.OptionsColumn.ShowInCustomizationForm = false;
      }

      foreach (ProtocolSpecificGridColumn column in protoSpecificColumns)
      {
        // The J1939 on-request column is skipped only when J1939 is the sole protocol and the bus
        // connector cannot send J1939 messages; in every other case the column is shown.
        if (protocols.Count == 1
          && protocols[0] == ProtocolTypes.J1939
          && column.PropertyName.Equals(PROTOCOL_SPECIFIC_COLUMN_FIELD_NAME_J1939_ON_REQUEST)
          && !handler.BusConnector.SupportsSendingMessages(protocols[0]))
        {
          // add J1939 On Request Only column only if J1939 and sending is supported
          continue;
        }

        column.Column.VisibleIndex = column.ColumnIndex;
        column.Column.GroupIndex = column.GroupIndex;
        column.Column.OptionsColumn.ShowInCustomizationForm = true;
        // Captions join all protocols: for [XCPonCAN, CCP] the caption is GetCaption(XCPonCAN)
        // followed by " / CCP".
        column.Column.Caption = column.GetCaption(protocols[0]);
        for (int i = 1; i < protocols.Count; i++)
        {
          column.Column.Caption += " / " + protocols[i].ToString();
        }
      }

      // These columns get the same layout and captions as above but have no J1939 exception.
      foreach (ProtocolSpecificGridColumn column in ixvivanSpecificColumns)
      {
        column.Column.VisibleIndex = column.ColumnIndex;
        column.Column.GroupIndex = column.GroupIndex;
        column.Column.OptionsColumn.ShowInCustomizationForm = true;
        column.Column.Caption = column.GetCaption(protocols[0]);
        for (int i = 1; i < protocols.Count; i++)
        {
          column.Column.Caption += " / " + protocols[i].ToString();
        }
      }

      // Only the first entry of Project.SignalList decides whether the FlexRay field mapping
      // applies.
      if (Project.SignalList[0].ProtocolType == ProtocolTypes.FlexRay)
      {
        // for flexray, the SignalKeyName is only important for the user, not to identify the signal
        if (!handler.SplitFlexRaySignalNames)
        {
          ipeGridColumnSignalName.FieldName = COLUMN_FIELD_NAME_SIGNAL_KEY;
        }
        else
        {
          ipeGridColumnSignalName.FieldName = IXVIVAN_SPECIFIC_COLUMN_FIELD_NAME_SIGNAL_NAME;
        }
      }

      // Needs the finished protocols list, because protocol types missing from it are counted as
      // not shown.
      CollectSignalsOnConnectorNotShownInDialog(protocols);

      FileInfo fInfo = new FileInfo(Project.SourceFilename);
      // FileInfo.Name drops the directory, so a source path ending in "\data\sig.dbc" yields
      // "sig.dbc".
      importedFileName = fInfo.Name;
            
      totoalSignalCount = 0;
      foreach(object signal in (IList)ipeGridSignals.DataSource)
      {
        ImportedArraySignal arraySignal = signal as ImportedArraySignal;
        // An array signal adds its ArrayIndex when positive, anything else adds 1: an array with
        // ArrayIndex 4 plus two scalars gives a total of 6.
        totoalSignalCount += arraySignal != null && arraySignal.ArrayIndex > 0 ? arraySignal.ArrayIndex : 1;
      }

      // The as-cast yields null for non-free-running protocols; the scan stops at the first CAN FD
      // message.
      ImportedProtocolFreeRunning ImportedProtoFreeRunning = Project.SignalList[0].Protocol as ImportedProtocolFreeRunning;
      if (ImportedProtoFreeRunning  != null)
      {
        foreach (ImportedCanMessage iCanMessage in ImportedProtoFreeRunning.CanMessageList)
        {
          if (iCanMessage.IsFd)
          {
            containsCanFdMessages = true;
            break;
          }
        }
      }

        // The file name and totoalSignalCount must be set first because SetSelectedCountText
        // formats them.
        SetSelectedCountText(CountSelectedSignals());
      // Clears any selection so that only the focused first row (handle 0) ends up selected.
      ipeGridViewSignals.ClearSelection();
      ipeGridViewSignals.FocusedRowHandle = 0;
      ipeGridViewSignals.SelectRow(ipeGridViewSignals.FocusedRowHandle);
      ipeGridSignals.Focus();

      // Read before the DAQ list column may be hidden below, so it reflects the column's
      // visibility as the dialog was opened.
      daqListConfig = ipeGridColumnDaqListName.Visible;

      ccpXcpDaqListConfig = daqListConfig;

      daqProtocolImported = false;

      // The first DAQ-capable protocol in list order sets the caption and ends the loop: for
      // [GMLan, CCP] the caption becomes the transmission class text.
      foreach (ProtocolTypes p in protocols)
      {
        switch (p)
        {
          // these protocols may use the daq list name for transmissions in Project.SignalList[0].DaqListMode == DaqListModes.MixedMeasuringModes
          case ProtocolTypes.XCPonCAN:
          case ProtocolTypes.XCPonCANFD:
          case ProtocolTypes.XCPonTCPfx:
          case ProtocolTypes.XCPonTCP:
          case ProtocolTypes.XCPonFlexRay:
          case ProtocolTypes.XCPonUDP:
          case ProtocolTypes.CCP:

            daqProtocolImported = true;

            ipeGridColumnDaqListName.Caption = Resources.PROPERTY_GRID_CAPTION_DAQ_LIST;
            break;
          // these protocols use the daq list name for transmission classes
          case ProtocolTypes.GMLan:

            daqProtocolImported = true;

            ipeGridColumnDaqListName.Caption = Resources.PROPERTY_GRID_CAPTION_TRANSMISSION_CLASS;
            break;
        }

        if (daqProtocolImported)
        {
          break;
        }
      }

      // Remembers where the DAQ list or sample rate column sits so that the sample rate column can
      // take that slot.
      daqListSampeRateColumnIndex = daqListConfig ? ipeGridColumnDaqListName.VisibleIndex : ipeGridColumnSampleRate.VisibleIndex;

      if (daqListSampeRateColumnIndex < 0)
      {
        // Fallback: Daqlist/Transmission Class is always thw third visible column
        daqListSampeRateColumnIndex = 2;
      }

      if (!daqProtocolImported)
      {
        // Without a DAQ protocol the DAQ list column is hidden and removed from customization, and
        // the sample rate column moves into its index.
        ipeGridColumnDaqListName.Visible = false;
        ipeGridColumnSampleRate.VisibleIndex = daqListSampeRateColumnIndex;
        ipeGridColumnDaqListName.OptionsColumn.ShowInCustomizationForm = false;
      }

      // The sample rate column can be hidden by the user only when a DAQ protocol is imported.
      ipeGridColumnSampleRate.OptionsColumn.AllowShowHide = daqProtocolImported;

      if (daqListConfig && daqProtocolImported)
      {
        // sorting the grid by sample rate will result in an (partly) unsorted grid in column daq list name therefore we prefer to sort by daq list name (if not empty).
        // but we only sort on sample rate if we import a protocol with Daqlist/Transmission class. If there are only ecus in project we need to sort after sample rate not name  
        ipeGridColumnSampleRate.GroupIndex = -1;
      }
      else
      {
        // Otherwise grouping stays on sample rate and the DAQ list name grouping is dropped.
        ipeGridColumnDaqListName.GroupIndex = -1;
      }

      daqListFillLevelAvailable = false;
      if (daqProtocolImported)
      {
        if (daqLists.Count > 0)
        {
          // Only TimeSync, AngularSync and STIM lists enable fill levels; the loop stops at the
          // first match.
          foreach (ImportedDialogDaqList daqList in daqLists)
          {
            switch (daqList.DaqType)
            {
              // daqlist / tx class with direction send (0x00) or receive (0x01) is selectable for fill level calculation
              case DaqType.TimeSync:
              case DaqType.AngularSync:
              // also with direction "send *and* receive" (0xFE) the upload shows a fill level
              case DaqType.STIM:
                daqListFillLevelAvailable = true;
                break;
              default:
                break;
            }

            if (daqListFillLevelAvailable)
            {
              break;
            }
          }
        }

        // XCP on GMLAN only supports sending never receiving
        if (Project.SignalList[0] is IGmLanSignal)
        {
          // Applied after the list scan, so a GMLan first signal clears the flag even when a
          // matching DAQ type was found.
          daqListFillLevelAvailable = false;
        }

        if (daqListConfig && daqListFillLevelAvailable)
        {
          // Fill levels and bus load are refreshed only when the DAQ list column was visible and a
          // qualifying list exists.
          UpdateDaqListFillLevels(true);

          UpdateBusLoad(true);
        }
      }

      // Called on every path, so the button is also hidden when no DAQ protocol was found.
      UpdateDaqListFillLevelButton();
    }

    private void UpdateDaqListFillLevelButton()
    {
      // Both flags must be true; if either is false, the layout item is hidden.
      layoutControlItemDaqFillLevel.Visibility = daqListFillLevelAvailable
        && daqListConfig
        ? LayoutVisibility.Always
        : LayoutVisibility.Never;
    }

    /// <summary>
    /// Counts the selected signals.
    /// </summary>
    /// <returns>The selected Signals.</returns>
    private int CountSelectedSignals()
    {
      // Counts over Project.SignalList rather than the grid rows, expanding split arrays into
      // their elements.
      int selectedCount = 0;
      foreach (IImportDialogSignal signal in Project.SignalList)
      {
        ImportedArraySignal arraySignal = signal as ImportedArraySignal;
        int arrayIndexCount = arraySignal != null && arraySignal.ArrayIndex > 0 ? arraySignal.ArrayIndex : 1;
        if (signal.Selected)
        {
          if (signal.SplitArray == true)
          {
            // With an index list, only keys below ArrayIndex count: ArrayIndex 5 and keys {0, 2,
            // 7} add 2, while without a list the same signal adds 5.
            if (signal.CsvArrayIndexList != null && signal.CsvArrayIndexList.Count > 0 && arraySignal != null)
            {
              arrayIndexCount = 0;
              foreach (int key in signal.CsvArrayIndexList.Keys)
              {
                if (key < arraySignal.ArrayIndex)
                {
                  arrayIndexCount += 1;
                }
              }
            }

            selectedCount += arrayIndexCount;
          }
          else
          {
            // An array that is not split counts as one signal.
            selectedCount++;
          }
        }

        // since we cannot add status/fmi signals w/o the actual J1939 signal, these are only
        // available as selected
        if (signal is IJ1939Signal)
        {
          if (signal.CreateStatusSignal)
          {
            selectedCount++;
          }

          if (signal.CreateFMISignal)
          {
            selectedCount++;
          }

          if (signal.CreateOcSignal)
          {
            selectedCount++;
          }
        }
      }

      return selectedCount;
    }

    /// <summary>
    /// Collect signals on connector not shown in dialog.
    /// </summary>
    /// <param name="protocols">Used protocols.</param>
    private void CollectSignalsOnConnectorNotShownInDialog(ICollection<ProtocolTypes> protocols)
    {
      // Both counters are reset on each call, so repeated calls do not accumulate.
      IEcuList ecuList = Project.Connector.EcuList;
      signalCountOnConnectorNotVisibleInDialog = 0;
      signalCountOnDeviceNotVisibleInDialog = 0;
      if (ecuList != null)
      {
        foreach (IEcu ecu in ecuList)
        {
          // An ECU from another source path or A2L file is not in this dialog, so all of its
          // signals count as not shown.
          if (ecu.SourcePath != Project.SourcePath
            || ecu.A2LFile != Project.A2LFile)
          {
            signalCountOnConnectorNotVisibleInDialog += ecu.GetSignalList().Count;
            continue;
          }
          
          // Each protocol adds its signals at most once, in the first branch whose interface
          // matches and whose protocol type is absent from the list; a listed or unmatched
          // protocol adds nothing.
          foreach (IProtocol protocol in ecu.Protocols)
          {
            if ((protocol is ICcpProtocol) && (!protocols.Contains(ProtocolTypes.CCP)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IFreeRunningProtocol && (!protocols.Contains(ProtocolTypes.FreeRunning)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IGmLanProtocol && (!protocols.Contains(ProtocolTypes.GMLan)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IKwpOnCanProtocol && (!protocols.Contains(ProtocolTypes.KWPonCAN)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is ILinProtocol && (!protocols.Contains(ProtocolTypes.LIN)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IUdsProtocol && (!protocols.Contains(ProtocolTypes.UDS)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IUdsProtocolCanFd && (!protocols.Contains(ProtocolTypes.UDSonCANFD)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else
            if (protocol is IUdsProtocolEth && (!protocols.Contains(ProtocolTypes.UDSonEthernet)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolCan && (!protocols.Contains(ProtocolTypes.XCPonCAN)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolCanFd && (!protocols.Contains(ProtocolTypes.XCPonCANFD)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolIxxatFlexRay && (!protocols.Contains(ProtocolTypes.XCPonTCPfx)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolUdp && (!protocols.Contains(ProtocolTypes.XCPonUDP)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolTcp && !(protocol is IXcpProtocolIxxatFlexRay) && (!protocols.Contains(ProtocolTypes.XCPonTCP)))
            {
              // Excluding IXcpProtocolIxxatFlexRay keeps such a protocol from being counted as
              // plain TCP when it was passed over above because XCPonTCPfx is in the list.
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IXcpProtocolFlexRay && (!protocols.Contains(ProtocolTypes.XCPonTCPfx)))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if (protocol is IJ1939Protocol && !protocols.Contains(ProtocolTypes.J1939))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if ((protocol is ISomeIpProtocol) && !protocols.Contains(ProtocolTypes.SomeIp))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
            else if ((protocol is IPduProtocol) && !protocols.Contains(ProtocolTypes.Pdu))
            {
              signalCountOnConnectorNotVisibleInDialog += protocol.GetSignalList().Count;
            }
          }
        }
      }

      if (Project.Connector.Parent != null)
      {
        // Signals on sibling connectors under the same parent count toward the device total; the
        // current connector is skipped by reference.
        foreach (IConnector connector in Project.Connector.Parent.GetChildListWithType(typeof(IConnector), true))
        {
          if (connector != Project.Connector)
          {
            signalCountOnDeviceNotVisibleInDialog += connector.GetSignalList().Count;
          }
        }
      }
    }

    #endregion
    #region public properties

    /// <summary>
    /// Gets or sets the project.
    /// </summary>
    public ProjectAndEcuProperties Project { get; set; }

    private void SetSelectedCountText(int count)
    {
      // Fills the format with the file name, the selected count and totoalSignalCount, in that
      // order, while the tooltip shows the full source path.
      this.memoEdit1.Text = String.Format(Resources.FILENAME_AND_SIGNAL_COUNT, 
        this.importedFileName, count, this.totoalSignalCount);
      this.memoEdit1.ToolTip = this.Project.SourceFilename;
    }
    #endregion
  }
}
