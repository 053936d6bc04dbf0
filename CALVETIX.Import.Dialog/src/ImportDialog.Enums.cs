/*
 * Declares two private enums nested in the partial ImportDialog form: one for a bit operation mode
 * in the UI and one that names groups of signal properties.
 */
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using System.Xml.Serialization;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Members after DEFAULT take consecutive values, so LEFT is 1 and RIGHT is 2. A
        /// zero-initialized field of this type holds DEFAULT.
        /// </summary>
        private enum BitOperationModeUi
        {
            DEFAULT = 0,
            LEFT,
            RIGHT
        }
        /// <summary>
        /// Values run consecutively from A2LFILE at 0, so CALIBRATION_Y_AXIS is 12. Inserting a
        /// member shifts the value of every member after it.
        /// </summary>
        private enum SignalPropertyGroup
        {
            A2LFILE = 0,
            ECU,
            PROTOCOL,
            TRANSPORT_LAYER,
            DAQ_LISTS_OR_MESSAGE,
            PDU,
            SIGNAL,
            VTAB,
            COMPUTAB,
            MULTICYCLE,
            CALIBRATION_RECORD_LAYOUT,
            CALIBRATION_X_AXIS,
            CALIBRATION_Y_AXIS,
        }
    }
}
