/*
 * Defines the base node of a tree whose root is a DataPool, and tracks and reports edits to each
 * node. A Name change becomes a Change object that goes through RegisterChangeForNotification.
 * That method updates the node's modified flags, queues the change in a merging collection, raises
 * InternalChanged at once and then flushes the queue through Changed unless the owning DataPool
 * has configuration changes suspended. Pool-wide operations such as suspension and FireNodeChange
 * are found by walking Parent links up to the nearest DataPool and do nothing on a detached node.
 */
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    public abstract class DataNode : INamedObject
    {
        /// <summary>
        /// Node identifier; a value at or below the IDServer's InvalidId counts as unassigned until
        /// InitId replaces it.
        /// </summary>
        protected int id;

        /// <summary>
        /// Explicitly assigned image; while null, Symbol and DefaultSymbol fall back to a built-in
        /// resource.
        /// </summary>
        private Image symbol;
        /// <summary>
        /// Gets the reference (first part) of the reference string.
        /// </summary>
        /// <remarks>
        /// Example for getting the reference part 1 for the DataSignal "A000~AL1~Sig1": The returned string will be "A000".
        /// The string "A000" is returned, because the reference string 
        /// is constructed out of: part1~part2...part3 and is seperted by '~' as the delimiter.
        /// </remarks>
        public string ReferencePart1
        {
            get
            {
                return SharedModelOperations.GetReferencePart(this.Reference, 1);
            }
        }

        /// <summary>
        /// Gets the reference (second part) of the reference string.
        /// </summary>
        /// <remarks>
        /// Example for getting the reference part 2 for the DataSignal "A000~AL1~Sig1": The returned string will be "AL1".
        /// The string "AL1" is returned, because the reference string 
        /// is constructed out of part1~part2...part3 and is seperted by '~' as the delimiter.
        /// </remarks>
        public string ReferencePart2
        {
            get
            {
                return SharedModelOperations.GetReferencePart(this.Reference, 2);
            }
        }

        /// <summary>
        /// Gets the reference (third part) of the reference string.
        /// </summary>
        /// <remarks>
        /// Example for getting the reference part 3 for the DataSignal "A000~AL1~Sig1": The returned string will be "Sig1".
        /// The string "Sig1" is returned, because the reference string 
        /// is constructed out of part1~part2...part3 and is seperted by '~' as the delimiter.
        /// </remarks>
        public string ReferencePart3
        {
            get
            {
                return SharedModelOperations.GetReferencePart(this.Reference, 3);
            }
        }

        #region INamedObject Members

        /// <summary>
        /// Starts empty so that the first non-empty assignment counts as a change.
        /// </summary>
        private string name = string.Empty;
        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Assigning the current value registers nothing and fires nothing, so repeated
                // assignments do not produce duplicate notifications.
                if (this.name != value)
                {
                    // The previous name is captured before overwriting so the change details can
                    // report it as OldValue.
                    string oldValue = this.name;
                    this.name = value;
                    // The change is registered first, which may already raise Changed, and only
                    // then is the pool-wide node change fired.
                    this.RegisterChangeForNotification(Change.CreateForModification(new PropertyModificationDetails("Name", oldValue)));
                    this.FireNodeChange();
                }
            }
        }
        #endregion

        #region IEditNode Members

        /// <summary>
        /// The base node belongs to no group and refuses paste, delete, clear and property editing;
        /// the edit methods do nothing. Only CanDelete, EditDelete and CanEditProperties are
        /// virtual and can be overridden.
        /// </summary>
        public GroupType GetGroup()
        {
            return GroupType.Undefined;
        }

        public bool CanPaste(GroupType group)
        {
            return false;
        }

        public void EditPaste(DataNode sourceNode, int insertIndex)
        {
        }

        public virtual bool CanDelete()
        {
            return false;
        }

        public bool CanClear()
        {
            return false;
        }

        public virtual void EditDelete()
        {
        }

        public void EditClear()
        {
        }

        public virtual bool CanEditProperties()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Null for a root or detached node; GetParent walks these links upward.
        /// </summary>
        internal DataNode Parent { get; set; }

        /// <summary>
        /// Gets the parent DataPool instance.
        /// </summary>
        /// <value>The parent DataPool instance or else <c>null</c>
        /// if the node is not attached to a DataPool.</value>
        public DataPool DataPool
        {
            // Because GetParent starts with this node itself, a DataPool returns itself here.
            get { return this.GetParent<DataPool>(); }
        }
        
        /// <summary>
        /// Checks this node first and then each ancestor, returning the nearest one of type T, or
        /// null when the chain ends without a match.
        /// </summary>
        public T GetParent<T>() where T : DataNode
        {
            DataNode node = this;
            while (node != null)
            {
                if (node is T)
                    return (T)node;
                node = node.Parent;
            }

            return null;
        }

        /// <summary>
        /// On a detached node this does nothing, and IsConfigurationChangeSuspended then reports
        /// false.
        /// </summary>
        public virtual void SuspendConfigurationChange()
        {
            if (this.DataPool != null)
                this.DataPool.SuspendConfigurationChange();
        }

        public virtual void ResumeConfigurationChange()
        {
            if (this.DataPool != null)
                this.DataPool.ResumeConfigurationChange();
        }

        public virtual bool IsConfigurationChangeSuspended()
        {
            return (this.DataPool != null) && (this.DataPool.IsConfigurationChangeSuspended());
        }

        public virtual void FireNodeChange()
        {
            if (this.DataPool != null)
                this.DataPool.FireNodeChange();
        }

        private string reference = string.Empty;
        public virtual string Reference
        {
            get
            {
                return this.reference;
            }
            set
            {
                // The comparison happens before null is turned into empty, so assigning null
                // always ends with an empty reference. Unlike Name, this setter registers no
                // change and fires no node change.
                if (value == this.reference)
                    return;
                this.reference = value ?? string.Empty;
            }
        }

        public string ReferenceName
        {
            get
            {
                return SharedModelOperations.GetReferenceName(this.Reference);
            }
        }

        /// <summary>
        /// Nodes start expanded; the setter only stores the value and raises no notification.
        /// </summary>
        private bool expanded = true;

        public bool Expanded
        {
            get
            {
                return this.expanded;
            }
            set
            {
                if ((value != this.Expanded)) 
                {

                    this.expanded = value;
                }
            }
        }

        /// <summary>
        /// Derived node types can override this to supply their own fallback image instead of the
        /// Signal16 resource.
        /// </summary>
        protected virtual Image DefaultSymbol
        {
            get
            {
                return this.symbol ?? CachedBitmapResources.Signal16;
            }
        }

        /// <summary>
        /// Assigning null clears the explicit image, so the getter falls back to DefaultSymbol
        /// again.
        /// </summary>
        public virtual Image Symbol
        {
            get
            {
                return this.symbol ?? this.DefaultSymbol;
            }
            set
            {
                this.symbol = value;
            }
        }

        public int Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// An unassigned id takes the server's next id. An existing id is kept, and the server is
        /// advanced past it so later ids do not collide; for example, id 42 with CurrentId 40 sets
        /// the start id to 43, while CurrentId 50 leaves the server alone.
        /// </summary>
        public virtual void InitId(IDServer idServer)
        {
            if (this.id <= idServer.InvalidId)
            {
                this.id = idServer.GetNextId();
            }
            else
            {
                if (idServer.CurrentId <= this.id)
                {
                    idServer.SetStartId(this.id + 1);
                }
            }
        }

        #region Change-Notification

        /// <summary>
        /// Receives the queued changes in batches. A batch can hold several changes when they
        /// accumulated while configuration changes were suspended.
        /// </summary>
        public event EventHandler<ChangedEventArgs> Changed;

        protected virtual void OnChanged(ChangedEventArgs e)
        {
            // The delegate is copied to a local so a handler that unsubscribes between the null
            // check and the call cannot cause a null invocation.
            var changed = this.Changed;
            if (changed != null)
            {
                changed(this, e);
            }
        }

        /// <summary>
        /// Raised once per change as soon as it is registered, even while notifications are
        /// suspended.
        /// </summary>
        internal event EventHandler<ChangedEventArgs> InternalChanged;

        protected virtual void FireInternalChanged(Change change)
        {
            var changed = this.InternalChanged;
            if (changed != null)
            {
                changed(this, new ChangedEventArgs(change));
            }
        }

        private readonly ChangeCollection pendingChanges = new ChangeCollection();

        /// <summary>
        /// When tracking is disabled, the change is dropped entirely: flags stay as they were and
        /// neither event fires. Otherwise the flags are updated before queuing so that handlers
        /// already see IsModified.
        /// </summary>
        protected void RegisterChangeForNotification(Change change)
        {
            if (change == null)
                throw new ArgumentNullException();

            if (!this.IsChangeTrackingEnabled)
                return;

            this.UpdateModifiedEntitiesTypes(change);

            this.pendingChanges.Add(change);
            this.FireInternalChanged(change);
            this.NotifyPendingChanges();
        }

        /// <summary>
        /// While the pool has configuration changes suspended, changes stay queued; a later call
        /// after resuming delivers them together, and the queue is emptied after the event has been
        /// raised.
        /// </summary>
        private void NotifyPendingChanges()
        {
            if (this.IsConfigurationChangeSuspended() || this.pendingChanges.Count == 0)
                return;

            this.OnChanged(new ChangedEventArgs(this.pendingChanges.ToArray()));
            this.pendingChanges.Clear();
        }

        /// <summary>
        /// In the base class this flushes only this node's own queue; it is virtual so derived
        /// nodes can extend it.
        /// </summary>
        internal virtual void NotifyPendingChangesRecursively()
        {
            this.NotifyPendingChanges();
        }

        public enum ChangeCategory
        {
            Addition,
            Removal,
            Reset,
            Modification,
        }

        public abstract class ChangeDetails
        {
            protected ChangeDetails()
            {
            }

            /// <summary>
            /// One shared instance serves every addition, removal and reset, since those categories
            /// carry no details.
            /// </summary>
            internal static readonly ChangeDetails Empty = new EmptyChangeDetails();

            private class EmptyChangeDetails : ChangeDetails
            {
            }
        }

        /// <summary>
        /// The constructor is private, so every Change comes from the factory methods below, and
        /// any Modification change always carries ModificationDetails.
        /// </summary>
        public sealed class Change
        {
            private readonly ChangeCategory category;

            public ChangeCategory Category
            {
                get { return this.category; }
            }

            private readonly ChangeDetails details;

            public ChangeDetails Details
            {
                get { return this.details; }
            }

            private Change(ChangeCategory category, ChangeDetails details)
            {
                this.category = category;
                this.details = details;
            }

            internal static Change CreateForAddition()
            {
                return new Change(ChangeCategory.Addition, ChangeDetails.Empty);
            }

            internal static Change CreateForRemoval()
            {
                return new Change(ChangeCategory.Removal, ChangeDetails.Empty);
            }

            internal static Change CreateForReset()
            {
                return new Change(ChangeCategory.Reset, ChangeDetails.Empty);
            }

            /// <summary>
            /// A null argument throws ArgumentException, so a Modification change can never have
            /// null details.
            /// </summary>
            internal static Change CreateForModification(ModificationDetails modificationDetails)
            {
                if (modificationDetails == null)
                    throw new ArgumentException();

                return new Change(ChangeCategory.Modification, modificationDetails);
            }
        }

        [Flags]
        public enum ModifiedEntityType
        {
            None = 0,
            Property = (1 << 0),
            Data = (1 << 1),
        }

        public abstract class ModificationDetails : ChangeDetails
        {
            private readonly ModifiedEntityType entityType;

            public ModifiedEntityType EntityType
            {
                get { return this.entityType; }
            }

            internal ModificationDetails(ModifiedEntityType entityType)
            {
                if (!IsValidSingleEntityType(entityType))
                    throw new ArgumentException();

                this.entityType = entityType;
            }

            /// <summary>
            /// Accepts exactly one set bit: Property (1) gives 1 &amp; 0 = 0 and is accepted,
            /// Property|Data (3) gives 3 &amp; 2 = 2 and is rejected, and None (0) is rejected
            /// explicitly.
            /// </summary>
            private static bool IsValidSingleEntityType(ModifiedEntityType entityType)
            {
                int value = (int)entityType;
                return value != 0 && (value & (value - 1)) == 0;
            }
        }

        public class PropertyModificationDetails : ModificationDetails
        {
            private readonly string name;

            public string Name
            {
                get { return this.name; }
            }

            private readonly object oldValue;

            public object OldValue
            {
                get { return this.oldValue; }
            }

            /// <summary>
            /// The property name must not be null, empty or whitespace; the old value may be null.
            /// </summary>
            internal PropertyModificationDetails(string name, object oldValue)
                : base(ModifiedEntityType.Property)
            {
                if (string.IsNullOrWhiteSpace(name))
                    throw new ArgumentException();

                this.name = name;
                this.oldValue = oldValue;
            }
        }

        public enum DataModificationCategory
        {
            Editing,
            Insertion,
            Deletion,
        }

        public class DataModificationDetails : ModificationDetails
        {
            private readonly DataModificationCategory category;

            public DataModificationCategory Category
            {
                get { return this.category; }
            }

            private readonly int startIndex;

            public int StartIndex
            {
                get { return this.startIndex; }
            }

            private readonly int endIndex;

            public int EndIndex
            {
                get { return this.endIndex; }
            }

            /// <summary>
            /// Equal start and end indexes are allowed; a start beyond the end throws.
            /// </summary>
            internal DataModificationDetails(DataModificationCategory category, int startIndex, int endIndex)
                : base(ModifiedEntityType.Data)
            {
                if (startIndex > endIndex)
                    throw new ArgumentException();

                this.category = category;
                this.startIndex = startIndex;
                this.endIndex = endIndex;
            }

            /// <summary>
            /// A range of -1 to -1 marks a data change without a specific index range.
            /// </summary>
            internal DataModificationDetails(DataModificationCategory category)
                : this(category, -1, -1)
            {
            }
        }

        public class ChangedEventArgs : EventArgs
        {
            private readonly Change[] changes;

            public IEnumerable<Change> Changes
            {
                get { return this.changes; }
            }

            /// <summary>
            /// The array passed in is stored as it is, without copying.
            /// </summary>
            internal ChangedEventArgs(params Change[] changes)
            {
                this.changes = changes;
            }
        }

        /// <summary>
        /// Queues pending changes, merging data modifications so that each DataModificationCategory
        /// keeps at most one change, while every other change is kept in arrival order.
        /// </summary>
        private class ChangeCollection : IEnumerable<Change>
        {
            public int Count
            {
                get
                {
                    // Empty slots in the data modification array are not counted.
                    return this.miscellaneousChanges.Count +
                           this.dataModificationChanges.Count(change => change != null);
                }
            }

            private readonly IList<Change> miscellaneousChanges = new List<Change>();

            /// <summary>
            /// One slot per DataModificationCategory (three), indexed by the enum's integer value,
            /// which relies on Editing, Insertion and Deletion being 0, 1 and 2.
            /// </summary>
            private readonly Change[] dataModificationChanges = new Change[Enum.GetNames(typeof(DataModificationCategory)).Length];

            public void Add(Change change)
            {
                if ((change.Category == ChangeCategory.Modification) &&
                    (((ModificationDetails)change.Details).EntityType == ModifiedEntityType.Data))
                {
                    var details = (DataModificationDetails)change.Details;
                    if (this.dataModificationChanges[(int)details.Category] != null)
                    {
                        var existingDetails = (DataModificationDetails)this.dataModificationChanges[(int)details.Category].Details;
                        // The merged change spans both ranges; for example, Editing 5–10 already
                        // queued plus Editing 8–20 becomes Editing 5–20. A -1 to -1 entry merged
                        // with 3–4 gives -1 to 4.
                        Change newChange = Change.CreateForModification(
                            new DataModificationDetails(details.Category, Math.Min(details.StartIndex, existingDetails.StartIndex),
                                Math.Max(details.EndIndex, existingDetails.EndIndex)));
                        this.dataModificationChanges[(int)details.Category] = newChange;
                    }
                    else
                    {
                        this.dataModificationChanges[(int)details.Category] = change;
                    }
                }
                else
                {
                    this.miscellaneousChanges.Add(change);
                }
            }

            public void Clear()
            {
                this.miscellaneousChanges.Clear();
                Array.Clear(this.dataModificationChanges, 0, this.dataModificationChanges.Length);
            }

            #region IEnumerable<Change> Members

            /// <summary>
            /// Yields miscellaneous changes in arrival order first, then the merged data changes in
            /// the order Editing, Insertion, Deletion.
            /// </summary>
            public IEnumerator<Change> GetEnumerator()
            {
                return this.miscellaneousChanges.Concat(this.dataModificationChanges)
                    .Where(change => change != null).GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return this.GetEnumerator();
            }
            #endregion
        }
        #endregion

        #region Modification-Tracking

        /// <summary>
        /// Flags accumulate until a Reset change or MarkAsUnmodified clears them; only this class
        /// can set them.
        /// </summary>
        protected internal virtual ModifiedEntityType ModifiedEntitiesTypes
        {
            get;
            private set;
        }

        public bool IsModified
        {
            get
            {
                return this.ModifiedEntitiesTypes != ModifiedEntityType.None;
            }
        }

        public bool IsPropertyModified
        {
            get
            {
                return this.ModifiedEntitiesTypes.HasFlag(ModifiedEntityType.Property);
            }
        }

        public bool IsDataModified
        {
            get
            {
                return this.ModifiedEntitiesTypes.HasFlag(ModifiedEntityType.Data);
            }
        }

        /// <summary>
        /// Reset clears all flags, and a Modification adds its single entity flag. Additions and
        /// removals leave the flags unchanged, and any other category throws.
        /// </summary>
        private void UpdateModifiedEntitiesTypes(Change change)
        {
            switch (change.Category)
            {
                case ChangeCategory.Reset:
                    this.ModifiedEntitiesTypes = ModifiedEntityType.None;
                    break;
                case ChangeCategory.Modification:
                    var details = (ModificationDetails)change.Details;
                    this.ModifiedEntitiesTypes |= details.EntityType;
                    break;
                case ChangeCategory.Addition:
                case ChangeCategory.Removal:
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// As a plain auto-property it starts false, so a node ignores every change until tracking
        /// is turned on.
        /// </summary>
        internal virtual bool IsChangeTrackingEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Clears only the flags; no change is registered and already queued changes stay pending.
        /// </summary>
        public virtual void MarkAsUnmodified()
        {
            this.ModifiedEntitiesTypes = ModifiedEntityType.None;
        }

        #endregion
    }
}
