/*
 * Column collection that creates RALVAZATableColumn instances and offers bulk clear and add
 * operations. While bulkOperation is set, the UpdateIndexes and RaiseCollectionChanged overrides
 * do nothing. After adding columns, AddRangeBulk rebuilds the field-name cache and the indexes
 * once and raises a single Refresh notification.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
	public class RALVAZATableColumnCollection : GridColumnCollection
	{
		protected bool bulkOperation;

		public RALVAZATableColumnCollection(ColumnView view)
			: base(view)
		{
		}
		
		protected override GridColumn CreateColumn()
		{
			return new RALVAZATableColumn();
		}

		public void ClearBulk()
		{
			// Clears the inner list directly rather than removing columns one by one, so the steps
			// after it must rebuild the cache and indexes and announce a Refresh.
			this.InnerList.Clear();
			this.ResetColumnsByFieldsNameCache();
			this.UpdateIndexes();
			this.RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}

		public void AddRangeBulk(GridColumn[] columns)
		{
			try
			{
				this.bulkOperation = true;
				this.AddRange(columns);
			}
			finally
			{
				// If AddRange throws, the flag is still cleared, but the cache reset, the index
				// update and the Refresh event below are skipped.
				this.bulkOperation = false;
			}
			this.ResetColumnsByFieldsNameCache();
			this.UpdateIndexes();
			this.RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
		}

		protected override void UpdateIndexes()
		{
			if (!bulkOperation)
			{
				base.UpdateIndexes();
			}
		}

		protected override void RaiseCollectionChanged(CollectionChangeEventArgs e)
		{
			if (!bulkOperation)
			{
				base.RaiseCollectionChanged(e);
			}
		}
	}
}
