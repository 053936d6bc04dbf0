using System.ComponentModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Custom GridColumnCollection
    /// for IPE user controls.
    /// </summary>
    public class IPEGridColumnCollection
        : GridColumnCollection
    {
        /// <summary>
        /// See base documentation.
        /// </summary>
        public IPEGridColumnCollection(ColumnView view)
            : base(view)
        {
        }

        #region Protected Members

        /// <summary>
        /// Overriden. Not using the base class.
        /// </summary>
        /// <returns></returns>
        protected override GridColumn CreateColumn()
        {
            // Every column created through this collection is an IPEGridColumn, which the bulk
            // loading and CSV filter options rely on.
            return new IPEGridColumn();
        }

        /// <summary>
        /// Remove column lockout
        /// </summary>
        protected bool bulkOperation = false;

        /// <summary>
        /// Clears all columns in the collection bulk-wise.
        /// </summary>
        public void ClearBulk()
        {
            // Clears the inner list directly, so per-column removal handling of the base
            // collection is skipped; only one index update and one Refresh event follow.
            InnerList.Clear();
            ResetColumnsByFieldsNameCache();
            this.UpdateIndexes();
            this.RaiseCollectionChanged(new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, null));
        }

        /// <summary>
        /// Adds a range of columns to the collection bulk-wise.
        /// </summary>
        /// <param name="columns"></param>
        public void AddRangeBulk(GridColumn[] columns)
        {
            try
            {
                // The flag suppresses index updates and change events for every column added; the
                // finally block resets it even if AddRange throws.
                bulkOperation = true;
                AddRange(columns);
            }
            finally
            {
                bulkOperation = false;
            }
            
            // Update all internal caches
            ResetColumnsByFieldsNameCache();
            this.UpdateIndexes();
            this.RaiseCollectionChanged(new System.ComponentModel.CollectionChangeEventArgs(System.ComponentModel.CollectionChangeAction.Refresh, null));
        }

        /// <summary>
        /// Disabled to avoid too many updates
        /// while in bulk mode.
        /// </summary>
        protected override void UpdateIndexes()
        {
            // Skipped only while bulkOperation is set; AddRangeBulk calls it again afterwards.
            if (bulkOperation == false)
                base.UpdateIndexes();
        }

        /// <summary>
        /// Disabled to avoid too many updates and
        /// deadlocks while in bulk mode.
        /// </summary>
        protected override void RaiseCollectionChanged(CollectionChangeEventArgs e)
        {
            // While in bulk mode no change event is raised at all, so listeners rely on the final
            // Refresh.
            if (bulkOperation == false)
            {
                try
                {
                    // HideException from listeners is swallowed so a change notification cannot
                    // abort the collection update.
                    base.RaiseCollectionChanged(e);
                }
                catch (HideException)
                {
                    // XtraBug
                }
            }
        }

        #endregion
    }
}
