using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;
using GetEnumerator = System.Func<System.Collections.Generic.IEnumerator<CALVETIX.IPEmotion.DataPool.DataObject>>;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Read-only data group that shows calculated results. Its children come from a supplied
    /// enumerator function, not from stored channels.
    /// </summary>
    public class DataGroupOperationResults : DataGroupBase
    {
        /// <summary>
        /// Name of the result group.
        /// </summary>
        public override string Name
        {
            get { return Properties.Resources.OPERATION_GROUP; }
        }

        protected override System.Drawing.Image DefaultSymbol
        {
            get { return Properties.CachedBitmapResources.OperationsDataGroup; }
        }

        /// <summary>
        /// Gets the total channel count of <c>DataGroupComponentView</c>.
        /// </summary>
        /// <seealso cref="DataGroup" />
        /// <seealso cref="DataNode" />
        /// <seealso cref="DataObject" />
        public override int ChannelCount
        {
            get
            {
                // Counts by enumerating all results, so the cost grows with the number of results
                // on each access.
                if (getEnumerator == null)
                    return 0;
                
                var count = 0;
                // I control the enumeration
                foreach (var dobj in this)
                    count++;

                return count;
            }
        }

        private GetEnumerator getEnumerator;

        /// <summary>
        /// Ctor.
        /// </summary>
        public DataGroupOperationResults(DataNode parent)
        {
            Parent = parent;
            // Starts with an empty enumerator, so enumeration works before any results are set.
            getEnumerator = DummyGetIterator;
        }

        /// <summary>
        /// Notifies all DataObjects that are aggregated by the DataGroup
        /// and itselfs about pending changes to the DataGroup.
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            // The base is notified first, then every result currently provided by the enumerator.
            base.NotifyPendingChangesRecursively();

            foreach (var dataObject in this)
            {
                dataObject.NotifyPendingChangesRecursively();
            }
        }

        /// <summary>
        /// Gets the channel enumerator.
        /// </summary>
        /// <returns>The channel enumerator.</returns>
        /// <seealso cref="DataGroup" />
        /// <seealso cref="DataObject" />
        public override IEnumerator<DataObject> GetEnumerator()
        {
            return getEnumerator();
        }

        public override DataObject GetChannel(string channelName)
        {
            DataObject target;
            return TryGetChannel(channelName, out target) ? target : null;
        }

        /// <summary>
        /// Sets the IsChangeTrackingEnabled flag of the dataObject.
        /// 
        /// Note :
        ///     This function is implemented for compatibility reasons.
        ///     
        /// It is possible to set a flag of the attached operation
        /// of an operation result. 
        /// </summary>
        /// <param name="dataObject">Data object to set the flag.</param>
        /// <param name="value">The flag value.</param>
        public void SetIsChangeTracking(DataObject dataObject, bool value)
        {
            dataObject.IsChangeTrackingEnabled = value;
        }

        /// <summary>
        /// Returns the first child whose name matches exactly, using ordinal, case-sensitive
        /// comparison.
        /// </summary>
        public override bool TryGetChannel(string channelName, out DataObject channel)
        {
            channel = null;

            foreach (var child in this)
            {
                if (child.Name != channelName)
                    continue;

                channel = child;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ids 0 and -1 count as "no id". An id-and-name match wins at once. A name match returns
        /// at once when no reference is given or the reference matches. Otherwise the last
        /// name-only match is returned, or null.
        /// </summary>
        public override DataObject TryGetChannelByIdAndName(int searchId, string searchName, string searchReference = null)
        {
            DataObject nameMatch = null;
            var checkId = searchId != 0 && searchId != -1;

            foreach (var child in this)
            {
                if (checkId && searchId == child.Id &&  string.Compare(child.Name, searchName) == 0)
                    return child;

                if (string.Compare(child.Name, searchName) == 0)
                {
                    if (string.IsNullOrEmpty(searchReference) || string.Compare(child.Reference, searchReference) == 0)
                        return child;
                    nameMatch = child;
                }
            }

            return nameMatch;
        }

        /// <summary>
        /// Always false, because results cannot be deleted from this read-only group.
        /// </summary>
        public override bool DeleteChannel(string channelName)
        {
            return false;
        }

        /// <summary>
        /// Always false, because results cannot be deleted from this read-only group.
        /// </summary>
        public override bool DeleteChannel(DataObject dataObject)
        {
            return false;
        }

        /// <summary>
        /// Null restores the empty enumerator. A node change is fired so that views enumerate
        /// again.
        /// </summary>
        public void SetEnumeratorOfOperationResults(GetEnumerator newGetEnumerator)
        {
            getEnumerator = newGetEnumerator ?? DummyGetIterator;
            FireNodeChange();
        }

        private static IEnumerator<DataObject> DummyGetIterator()
        {
            yield break;
        }

        /// <summary>
        /// Returns whether DataGroup is read-only or etiquetted
        /// Meta data read only.
        /// </summary>
        /// <seealso cref="DataGroup" />
        /// <seealso cref="DataNode" />
        /// <seealso cref="DataObject" />
        public override bool IsReadOnly
        {
            get { return true; }
        }
    }
}
