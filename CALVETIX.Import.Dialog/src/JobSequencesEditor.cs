/*
 * Lets the user list, add, rename, comment and delete diagnostic job sequences in a grid. Init
 * takes the caller's list and keeps it as originalSequences; every add or delete changes that list
 * in place, and UpdateJobSequenceList then rebuilds the proxy list bound to the grid, so proxy
 * indexes match list indexes. Name and Comment edits in the grid pass through the proxies straight
 * to the shared sequence objects. Focus changes in the grid are forwarded through this control's
 * own FocusedRowChanged event, and a delete raises that event by hand when the grid stays silent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    public partial class JobSequencesEditor : XtraUserControl, ISkinAdaption
    {
        /// <summary>
        /// Gives the grid Name and Comment properties to bind to. The setters write straight to the
        /// wrapped sequence, so a cell edit changes the caller's object.
        /// </summary>
        public class DiagnosticJobSequenceProxy
        {
            private readonly IDiagnosticJobSequence sequence;
            public DiagnosticJobSequenceProxy(IDiagnosticJobSequence seq)
            {
                sequence = seq;
            }
            public string Name
            {
                get { return sequence.Name; }
                set { sequence.Name = value; }
            }
            public string Comment
            {
                get { return sequence.Comment; }
                set { sequence.Comment = value; }
            }
            public IDiagnosticJobSequence Sequence
            {
                get { return sequence; }
            }
        }

        /// <summary>
        /// The caller's list, changed in place. Row indexes of the data source are used directly as
        /// indexes into this list.
        /// </summary>
        private List<IDiagnosticJobSequence> originalSequences;
        private IAcquisitionFactory factory { get; set; }
        private readonly List<DiagnosticJobSequenceProxy> jobSequences = new List<DiagnosticJobSequenceProxy>();
        /// <summary>
        /// Set by the grid's focus handler, and cleared just before a delete rebuilds the rows, so
        /// the delete can tell whether the grid already raised the focus event.
        /// </summary>
        private bool focuseRowChangedCalled = false;
        public JobSequencesEditor()
        {
            InitializeComponent();
            ipeGridJobSequences.DataSource = jobSequences;
        }

        public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
            // Only direct child controls are reached; each one that implements the interface
            // passes the skin further down itself.
            foreach (Control c in Controls)
            {
                if (c.GetType().GetInterface("ISkinAdaption") != null)
                {
                    (c as ISkinAdaption).AdaptToSkin(currentSkin);
                }
            }
        }

        /// <summary>
        /// Must run before any other member, because the other methods rely on originalSequences.
        /// An empty list gets one active default sequence added, so the caller's list is never
        /// empty after this call.
        /// </summary>
        public void Init(List<IDiagnosticJobSequence> sequences, IAcquisitionFactory fac)
        {
            originalSequences = sequences;
            factory = fac;
            if (sequences.Count < 1)
            {
                ImportedDiagnosticJobSequence seq = new ImportedDiagnosticJobSequence();
                seq.Active = true;
                seq.Name = Properties.Resources.NEW_JOB_SEQUENCE_NAME;
                seq.JobSequenceKey = Properties.Resources.NEW_JOB_SEQUENCE_NAME;
                originalSequences.Add(seq);
            }
            UpdateJobSequenceList();
        }

        private void UpdateJobSequenceList()
        {
            // Wrapping the rebuild in Begin and EndDataUpdate stops the grid from reading a
            // half-filled list; the finally block resumes updates even if the rebuild throws.
            ipeGridViewJobSequences.BeginDataUpdate();
            try
            {
                jobSequences.Clear();
                foreach (IDiagnosticJobSequence sequence in originalSequences)
                {
                    jobSequences.Add(new DiagnosticJobSequenceProxy(sequence));
                }
            }
            finally
            {
                ipeGridViewJobSequences.EndDataUpdate();
            }
        }

        public IDiagnosticJobSequence SelectedJobSequence
        {
            get
            {
                int handle = ipeGridViewJobSequences.FocusedRowHandle;
                // A negative handle means no data row is focused, for example the auto filter row.
                if (handle < 0)
                {
                    return null;
                }
                // Sorting and filtering change row order, so the handle must be mapped back to a
                // position in the list.
                int index = ipeGridViewJobSequences.GetDataSourceRowIndex(handle);
                return jobSequences[index].Sequence;
            }
        }

        public event EventHandler<DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs> FocusedRowChanged;

        private void ipeButtonAddJobSequence_Click(object sender, EventArgs e)
        {
            ImportedDiagnosticJobSequence sequence = new ImportedDiagnosticJobSequence();
            sequence.Active = true;
            string newName = Properties.Resources.NEW_JOB_SEQUENCE_NAME;
            string newKey = Properties.Resources.NEW_JOB_SEQUENCE_NAME;
            // Appends _1, _2 and so on until the name is free. Example: if the default name and
            // default_1 already exist, the loop settles on default_2. Matching uses Equals, so it
            // is case-sensitive.
            int counter = 1;
            while (jobSequences.Find(o => o.Name.Equals(newName)) != null)
            {
                newName = Properties.Resources.NEW_JOB_SEQUENCE_NAME + "_" + counter.ToString();
                counter++;
            }
            // The key is made unique on its own, with the counter starting again at 1, so the key
            // can end up with a different suffix than the name.
            counter = 1;
            while (jobSequences.Find(o => o.Sequence.JobSequenceKey.Equals(newKey)) != null)
            {
                newKey = Properties.Resources.NEW_JOB_SEQUENCE_NAME + "_" + counter.ToString();
                counter++;
            }
            sequence.Name = newName;
            sequence.JobSequenceKey = newKey;
            originalSequences.Add(sequence);

            UpdateJobSequenceList();
            // The new sequence is last in the data source. A negative handle means the active
            // filter hides it, so focus is cleared.
            int rowHandle = ipeGridViewJobSequences.GetRowHandle(jobSequences.Count - 1);
            if (rowHandle < 0)
            {
                ipeGridViewJobSequences.FocusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
            }
            else
            {
                ipeGridViewJobSequences.FocusedRowHandle = rowHandle;
            }
        }

        private void ipeGridViewJobSequences_DeleteSelection(object sender, EventArgs e)
        {
            if (ipeGridViewJobSequences.FocusedRowHandle < 0)
            {
                return;
            }
            int pos = ipeGridViewJobSequences.GetDataSourceRowIndex(ipeGridViewJobSequences.FocusedRowHandle);
            if (pos < 0)
            {
                return;
            }
            // The list and the proxies share indexes, so removing at the data source index deletes
            // the focused sequence.
            originalSequences.RemoveAt(pos);
            focuseRowChangedCalled = false;
            UpdateJobSequenceList();
            // If rebuilding the rows did not change the focused handle, the grid raises no focus
            // event. Listeners are then told by hand, so they do not keep showing the deleted
            // sequence.
            if (!focuseRowChangedCalled && FocusedRowChanged != null)
            {
                FocusedRowChanged(this, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(DevExpress.XtraGrid.GridControl.InvalidRowHandle, ipeGridViewJobSequences.FocusedRowHandle));
            }
        }

        private void ipeGridViewJobSequences_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (FocusedRowChanged != null)
            {
                // The flag is set only when there are subscribers, which is the only case where
                // the delete handler would raise the event by hand.
                focuseRowChangedCalled = true;
                FocusedRowChanged(this, e);
            }
        }

        private void ipeGridViewJobSequences_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (ipeGridViewJobSequences.FocusedRowHandle < 0)
            {
                return;
            }
            // Only names are checked; comments may be empty or repeated.
            if (ipeGridViewJobSequences.FocusedColumn != ipeGridColumnSequenceName)
            {
                return;
            }
            string newValue = e.Value as string;
            if (string.IsNullOrEmpty(newValue))
            {
                e.Valid = false;
                e.ErrorText = Properties.Resources.ERROR_EMPTY_JOB_SEQUENCE_NAME;
            }
            DiagnosticJobSequenceProxy duplicate = jobSequences.Find(o => o.Name.Equals(newValue));
            if (duplicate == null)
            {
                return;
            }
            int index = ipeGridViewJobSequences.GetDataSourceRowIndex(ipeGridViewJobSequences.FocusedRowHandle);
            // The match is the row being edited, so keeping its own unchanged name is not counted
            // as a duplicate.
            if (duplicate == jobSequences[index])
            {
                return;
            }
            e.Valid = false;
            e.ErrorText = Properties.Resources.ERROR_DUPLICATE_JOB_SEQUENCE_NAME;
        }

        private void ipeGridViewJobSequences_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Skips the auto filter row and empty space, which have no data row.
            if (!e.HitInfo.InRow || e.HitInfo.RowHandle < 0)
            {
                return;
            }
            // The menu item reuses the delete handler, which removes the focused row rather than
            // the row that was clicked.
            DevExpress.Utils.Menu.DXMenuItem item = new DevExpress.Utils.Menu.DXMenuItem(Properties.Resources.DELETE_GRID_ENTRY, ipeGridViewJobSequences_DeleteSelection, Properties.Resources.Delete16);
            e.Menu.Items.Add(item);
        }


        #region Restore dialog layout support *********************************

        internal IPEGridView GridView
        {
            get { return ipeGridViewJobSequences; }
        }

        /// <summary>
        /// Setzt Einstellungen des GridView für das Wiederherstellen des Dialog-Layouts zurück.
        /// </summary>
        internal void PrepareForRestoreDialogLayout()
        {
            ipeGridViewJobSequences.OptionsView.ShowGroupPanel = false;
            ipeGridViewJobSequences.OptionsView.ShowRowNumbersInIndicatorColumn = false;
            ipeGridColumnComment.Visible = false;
        }

        /// <summary>
        /// Löscht alle nutzerdefinierten Filter aus dem GridView.
        /// </summary>
        internal void PrepareForRestoreSaveLayout()
        {
            // Clears the current filter and the list of recently used filters.
            ipeGridViewJobSequences.ActiveFilter.Clear();
            ipeGridViewJobSequences.MRUFilters.Clear();
        }

        #endregion ************************************************************
    }
}
