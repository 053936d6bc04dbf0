/*
 * Fills the signal property grid whenever the selection in the signal grid changes. A single
 * selected signal is shown as is, except that SomeIp and PDU signals are first wrapped in their
 * merged type. For several selected signals, GetCombinedSignalProperties builds a merged signal
 * for the protocol of the first row and passes every other row to it. It returns null if any row
 * is null, if the rows' protocols differ, or if the protocol has no merged type. The handler then
 * gives the result, possibly null, to SetupSignalPropertyGrid inside one batched update of the
 * vertical grid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraVerticalGrid.Rows;

using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;


namespace CALVETIX.Import.Dialog
{
  public partial class ImportDialog : IPEForm
  {
    #region Calculate Signal Props

    /// <summary>
    /// Needs at least one entry in selectedRows. The entries are view row handles, so each one is
    /// turned into a data source index before it is used to index the bound list.
    /// </summary>
    private IImportDialogSignal GetCombinedSignalProperties( int[] selectedRows )
    {
      int row = ipeGridViewSignals.GetDataSourceRowIndex( selectedRows[0] );
      // This direct cast throws if the item is not an IImportDialogSignal, while the later rows
      // use "as" and give up with null instead.
      IImportDialogSignal signalFirst = (IImportDialogSignal)( (IList)ipeGridSignals.DataSource )[row];
      if ( signalFirst == null ) { return null; }

      ProtocolTypes protType = signalFirst.ProtocolType;

      ImportedSignalBase combinedSignal;
      // Each case casts the first signal to the concrete type that matches its ProtocolType, so a
      // mismatch throws InvalidCastException. UDS and UDSonEthernet share one merged type, as do
      // DltTcp and DltUdp.
      switch ( protType )
      {
        case ProtocolTypes.CCP:
          combinedSignal = new ImportedMergedCcpSignal( (ImportedCcpSignal)signalFirst );
          break;
        case ProtocolTypes.KWPonCAN:
          combinedSignal = new ImportedMergedKwpOnCanSignal( (ImportedKwpOnCanSignal)signalFirst );
          break;
        // XCPonCAN uses the merged XCP signal type.
        case ProtocolTypes.XCPonCAN:
          combinedSignal = new ImportedMergedXcpSignal( (ImportedXcpSignal)signalFirst );
          break;
        case ProtocolTypes.FreeRunning:
          combinedSignal = new ImportedMergedCanDbSignal( (ImportedCanDbSignal)signalFirst );
          break;
        case ProtocolTypes.J1939:
          combinedSignal = new ImportedMergedJ1939Signal( (ImportedJ1939Signal)signalFirst );
          break;
        case ProtocolTypes.FlexRay:
          combinedSignal = new ImportedMergedFlexRaySignal( (ImportedFlexRaySignal)signalFirst );
          break;
        case ProtocolTypes.GMLan:
          combinedSignal = new ImportedMergedGmLanSignal( (ImportedGmLanSignal)signalFirst );
          break;
        case ProtocolTypes.SomeIp:
          combinedSignal = new ImportedMergedSomeIpSignal( (ImportedSomeIpSignal)signalFirst );
          break;
        case ProtocolTypes.Pdu:
          combinedSignal = new ImportedMergedPduSignal( (ImportedPduSignal)signalFirst );
          break;
        case ProtocolTypes.UDS:
        case ProtocolTypes.UDSonEthernet:
          combinedSignal = new ImportedMergedUdsSignal( (ImportedUdsSignal)signalFirst );
          break;
        case ProtocolTypes.DltTcp:
        case ProtocolTypes.DltUdp:
          combinedSignal = new ImportedMergedDltSignal( (ImportedDltSignal)signalFirst );
          break;
        default:
          return null;
      }

      // Starts at 1 because row 0 already seeded the merged signal. For example, with three CCP
      // rows followed by one J1939 row, the fourth pass returns null.
      for ( int i = 1; i < selectedRows.Length; i++ )
      {
        row = ipeGridViewSignals.GetDataSourceRowIndex( selectedRows[i] );
        IImportDialogSignal signalOther = ( (IList)ipeGridSignals.DataSource )[row] as IImportDialogSignal;
        if ( signalOther == null || signalOther.ProtocolType != protType )
        {
          return null;
        }

        // Every further signal goes through the same merged object, so its final state depends on
        // all selected rows.
        combinedSignal.CompareSignalProperties( (object)signalOther as ImportedSignalBase );
      }

      return (object)combinedSignal as IImportDialogSignal;
    }

    private void ipeGridView1_SelectionChanged( object sender, SelectionChangedEventArgs e )
    {
      // Zero selected rows leaves importDialogSignal null, and that null is still passed to
      // SetupSignalPropertyGrid.
      int[] selectedRows = ipeGridViewSignals.GetSelectedRows();

      IImportDialogSignal importDialogSignal = null;
      if ( selectedRows.Length == 1 )
      {
        // A negative handle does not refer to a data row, so it is never used as an index.
        if ( selectedRows[0] >= 0 )
        {
          int row = ipeGridViewSignals.GetDataSourceRowIndex( selectedRows[0] );
          importDialogSignal = (IImportDialogSignal)( (IList)ipeGridSignals.DataSource )[row];

          ProtocolTypes protType = importDialogSignal.ProtocolType;
          // SomeIp and PDU signals are wrapped even when only one is selected, so the grid gets
          // the merged type for these two protocols.
          if ( protType == ProtocolTypes.SomeIp )
          {
            importDialogSignal = new ImportedMergedSomeIpSignal( (ImportedSomeIpSignal)importDialogSignal );
          }
          else if ( protType == ProtocolTypes.Pdu )
          {
            importDialogSignal = new ImportedMergedPduSignal( (ImportedPduSignal)importDialogSignal );
          }
        }
      }
      else if ( selectedRows.Length > 1 )
      {
        // A single negative handle anywhere in a multi-selection blocks the merged view, and null
        // is passed on instead.
        bool isValidSelection = true;
        foreach ( int selectedRow in selectedRows )
        {
          if ( selectedRow < 0 )
          {
            isValidSelection = false;
            break;
          }
        }

        if ( isValidSelection )
        {
          importDialogSignal = this.GetCombinedSignalProperties( selectedRows );
        }
      }

      ipeVGridSignalProps.BeginDataUpdate();
      // The finally block makes sure EndDataUpdate pairs with BeginDataUpdate even if setup
      // throws; without it the grid would stay in update mode. The scroller is refreshed only
      // after the update ends.
      try
      {
        SetupSignalPropertyGrid( importDialogSignal );
      }
      finally
      {
        ipeVGridSignalProps.EndDataUpdate();
        ipeVGridSignalProps.ViewInfo.Scroller.Update();
      }

      // Resets the editor button display mode after every selection change.
      ipeVGridSignalProps.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.Default;
    }
    #endregion
  }
}
