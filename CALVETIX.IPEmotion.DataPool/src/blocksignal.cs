/*
 * Pairs an X vector (numeric, often a time axis) with a Y vector of block, text, picture or video
 * values, so that the two form one channel of x/y pairs. The constructors build both vectors from
 * implicit start and increment values, raw streams, value stores or ready vectors, and pick the Y
 * vector class from the Y data type. The X and Y setters subscribe to each vector's change events:
 * Y's public changes are re-reported by the signal, and an insertion or deletion reported by
 * either vector is mirrored on the other. Most properties and value accessors delegate to Y, while
 * tracking, identity and grid or group settings go to the signal and both vectors. Merge inserts
 * another signal's values at a position found from the X values, and the scripting members turn
 * the signal into a VBScript path inside its data group.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;

using CALVETIX;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Data hierarchie: DataGroup >>  BlockSignal >> ValueStore(s)
    /// </summary>
    public class BlockSignal : DataObject, IBlockSignal
	{
		#region construction

		/// <summary>
		/// X gets count positions from a start time and a fixed time increment; Y gets the same
		/// count, as a TextVector for text types, a PictureVector for PICTURE and a BlockVector for
		/// every other type.
		/// </summary>
		public BlockSignal(
            System.DateTime implicitStartTime, 
            System.TimeSpan implicitIncrementTime, 
            int count, 
            DataType dataFormatTypeY)
		{
            X = new NumericVector(count, implicitStartTime, implicitIncrementTime);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count);
            }
            else if(dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(count);
            }
            else
            {
                Y = new BlockVector(count, dataFormatTypeY);
            }
		}

		/// <summary>
		/// Same Y dispatch as the time-based constructor, with the X start and increment given as
		/// plain doubles.
		/// </summary>
		public BlockSignal(
            double implicitStart, 
            double implicitIncrement, 
            int count, 
            DataType dataFormatTypeY)
		{
            X = new NumericVector(count, implicitStart, implicitIncrement);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count);
            }
            else if (dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(count);
            }
            else
            {
                Y = new BlockVector(count, dataFormatTypeY);
            }
		}

		/// <summary>
		/// X gets its own data type instead of implicit start and increment values; both vectors
		/// get the same count.
		/// </summary>
		public BlockSignal(
            int count, 
            DataType dataFormatTypeX,
            DataType dataFormatTypeY)
		{
            X = new NumericVector(count, dataFormatTypeX);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count);
            }
            else if (dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(count);
            }
            else
            {
                Y = new BlockVector(count, dataFormatTypeY);
            }
		}

		/// <summary>
		/// Both vectors read from streams: elements of the given size start at the first offset and
		/// are spaced by the delta offset, and X also applies its mask and shift. Here only text
		/// types get a TextVector; every other Y type, PICTURE included, gets a BlockVector.
		/// </summary>
		public BlockSignal(
            int count, 
            DataType dataFormatTypeX, 
			Stream dataStreamX, 
			ushort elementSizeX, 
			long offsetFirstElementX, 
			long offsetDeltaNextElementX, 
			ulong maskX, 
			int shiftX,
            DataType dataFormatTypeY, 
			Stream dataStreamY, 
			ushort elementSizeY, 
			long offsetFirstElementY, 
			long offsetDeltaNextElementY)
		{
            X = new NumericVector(count, dataFormatTypeX, dataStreamX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count, dataStreamY,  elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            }
            else
            {
                Y = new BlockVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            }

		}

		/// <summary>
		/// X is implicit from a start time and increment, and Y is read from a stream with the same
		/// three-way split by type as the stream-free constructors.
		/// </summary>
		public BlockSignal(
            System.DateTime implicitStartTime, 
            System.TimeSpan implicitIncrementTime, 
            int count, 
            DataType dataFormatTypeY,
			Stream dataStreamY, 
			ushort elementSizeY, 
			long offsetFirstElementY, 
			long offsetDeltaNextElementY)
		{
            X = new NumericVector(count, implicitStartTime, implicitIncrementTime);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count, dataStreamY,  elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            }
            else if (dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(count, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            }
            else
            {
                Y = new BlockVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY,  offsetDeltaNextElementY);
            }
		}

		/// <summary>
		/// The element count is taken from the Y value store, so X gets exactly as many time
		/// positions as the store holds.
		/// </summary>
		public BlockSignal(
            System.DateTime implicitStartTime, 
            System.TimeSpan implicitIncrementTime, 
            DataType dataFormatTypeY,
			BlockValueStore valueStoreY)
		{
            X = new NumericVector(valueStoreY.Count, implicitStartTime, implicitIncrementTime);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(dataFormatTypeY, valueStoreY);
            }
            else if (dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(valueStoreY);
            }
            else
            {
                Y = new BlockVector(dataFormatTypeY, valueStoreY);
            }
		}

		/// <summary>
		/// Both vectors wrap existing value stores, so the two counts come from the stores and can
		/// differ; Count then reports the smaller one.
		/// </summary>
		public BlockSignal(
            DataType dataFormatTypeX, 
			INumericValueStore valueStoreX,
			DataType dataFormatTypeY,
			BlockValueStore valueStoreY)
		{
            X = new NumericVector(dataFormatTypeX, valueStoreX);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(dataFormatTypeY, valueStoreY);
            }
            else if (dataFormatTypeY == DataType.PICTURE)
            {
                Y = new PictureVector(valueStoreY);
            }
            else
            {
                Y = new BlockVector(dataFormatTypeY, valueStoreY);
            }
		}

        /// <summary>
        /// Double-based implicit X with a stream-backed Y; only text gets a TextVector, and every
        /// other type goes to a BlockVector.
        /// </summary>
        public BlockSignal(
            double implicitStart, 
            double implicitIncrement, 
            int count, 
            DataType dataFormatTypeY,
            Stream dataStreamY, 
            ushort elementSizeY, 
            long offsetFirstElementY, 
            long offsetDeltaNextElementY)
        {
            X = new NumericVector(count, implicitStart, implicitIncrement);
            if (dataFormatTypeY.IsText())
            {
                Y = new TextVector(count, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            }
            else 
            {
                Y = new BlockVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY,  offsetDeltaNextElementY);
            }
        }

        /// <summary>
        /// Name goes through this class's Name setter, so X is renamed to the Y name plus ".X". The
        /// property list is taken from Y, so the signal and Y use the same list object.
        /// </summary>
        public BlockSignal(NumericVector vectorX, BlockVector vectorY)
        {
            X = vectorX;
            Y = vectorY;
            Name = vectorY.Name;
            UserPropertyList = Y.UserPropertyList;
        }

        /// <summary>
        /// Video signal: X is a time axis with valueCount positions, and Y is a VideoVector over
        /// the given stream and handler with the same count.
        /// </summary>
        public BlockSignal(
            int valueCount,
            System.DateTime startTime,
            System.TimeSpan cycleTime,
            string videoFileName,
            DataType dataType,
            Stream videoStreamY,
            VideoHandler videoHandler)
        {
            X = new NumericVector(valueCount, startTime, cycleTime);
            Y = new VideoVector(valueCount, videoFileName, dataType, videoStreamY, videoHandler);
        }

        /// <summary>
        /// X is used as given, and the video vector is sized to X's Count.
        /// </summary>
        public BlockSignal(
            NumericVector xVector,
            string videoFileName,
            DataType dataType,
            Stream videoStreamY,
            VideoHandler videoHandler)
        {
            X = xVector;
            Y = new VideoVector(xVector.Count, videoFileName, dataType, videoStreamY, videoHandler);
        }

        /// <summary>
        /// The motion video store decides the count, and X gets one time position per stored value.
        /// </summary>
        public BlockSignal(
            System.DateTime startTime,
            System.TimeSpan cycleTime,
            MotionBlockValueStore valueStoreY)
        {
            Y = new MotionVideoVector(valueStoreY);
            X = new NumericVector(valueStoreY.Count, startTime, cycleTime);
        }
        #endregion construction

        #region children

        /// <summary>
        /// Backing fields; assign through X and Y so the event subscriptions and the Tag
        /// back-reference stay consistent.
        /// </summary>
        private BlockVector yVector;
        private NumericVector xVector;

        // X-Werte Vektor
        public NumericVector X
        {
            get {return xVector;}
            set
            {
                // Detach from the old vector first, so a replaced vector no longer reaches the
                // sync handler and no longer points back to this signal through Tag.
                if (this.xVector != null)
                {
                    xVector.InternalChanged -= new EventHandler<DataNode.ChangedEventArgs>(this.OnSynchronizeVectorDataChanges);
                    xVector.Tag = null;
                }
                this.xVector = value;
                if (this.xVector != null)
                {
                    // X raises only InternalChanged here; unlike Y, its Changed event is not
                    // forwarded by the signal.
                    xVector.InternalChanged += new EventHandler<DataNode.ChangedEventArgs>(this.OnSynchronizeVectorDataChanges);
                    xVector.Tag = this;
                }
            }
        }
        
        // Y-Werte Vektor
        public BlockVector Y
        {
            get {return yVector;}
            set
            {
                // Unsubscribes both handlers from the outgoing Y before the swap, mirroring the
                // subscriptions made below.
                if (this.yVector != null)
                {
                    yVector.Changed -= new EventHandler<DataNode.ChangedEventArgs>(this.OnYVectorChanged);
                    yVector.InternalChanged -= new EventHandler<DataNode.ChangedEventArgs>(this.OnSynchronizeVectorDataChanges);
                    yVector.Tag = null;
                }

                this.yVector = value;
                if (this.yVector != null)
                {
                    // Changed is forwarded to the signal's own notifications, and InternalChanged
                    // drives the X/Y sync.
                    yVector.Changed += new EventHandler<DataNode.ChangedEventArgs>(this.OnYVectorChanged);
                    yVector.InternalChanged += new EventHandler<DataNode.ChangedEventArgs>(this.OnSynchronizeVectorDataChanges);
                    yVector.Tag = this;
                }
            }
        }

        // Interne Änderungen im Y-Vektor auch bei BlockSignal melden
        private void OnYVectorChanged(object sender, DataNode.ChangedEventArgs changedEventArgs)
        {
            // Each change from Y is registered as a change of this signal, so listeners on the
            // signal also see value changes made in Y.
            foreach (DataNode.Change change in changedEventArgs.Changes)
            {
                this.RegisterChangeForNotification(change);
            }
        }

        /// <summary>
        /// Explicit interface members return the backing fields directly, with the concrete vector
        /// types widened to their interfaces.
        /// </summary>
        INumericVector IBlockSignal.X
        {
            get { return xVector; }
        }

        IBlockVector IBlockSignal.Y
        {
            get { return yVector; }
        }

        /// <summary>
        /// Mirrors insertions and deletions between X and Y: only DataModificationDetails are used,
        /// and every other kind of change is ignored here.
        /// </summary>
        private void OnSynchronizeVectorDataChanges(object node, DataNode.ChangedEventArgs changedEventArgs)
        {
            var modificationDetails =
                changedEventArgs.Changes
                .Select(x => x.Details)
                .OfType<DataNode.DataModificationDetails>();

            foreach (var details in modificationDetails)
            {
                // A change from the NumericVector (X) is applied to Y; a change from any other
                // sender is applied to X.
                DataNode sender = node as DataNode;
                DataNode receiver = ((sender as NumericVector) != null) ? Y : X;

                // A sender that is not a DataNode, or a receiver that is still null, leaves the
                // change unmirrored.
                if (sender != null && receiver != null)
                {
                    // The receiver's handler is removed while it is edited, so its own
                    // InternalChanged does not bounce the change back to the sender; the finally
                    // block restores it even if an insert or remove throws.
                    receiver.InternalChanged -= this.OnSynchronizeVectorDataChanges;
                    try
                    {
                        // Insertions are repeated at each index from start to end in rising order;
                        // for example StartIndex 3 and EndIndex 5 insert at 3, 4 and 5, which
                        // rebuilds the same contiguous block in the receiver.
                        if (details.Category == DataNode.DataModificationCategory.Insertion)
                        {
                            for (int i = details.StartIndex; i <= details.EndIndex; i++)
                            {
                                if (receiver as NumericVector != null)
                                {
                                    (receiver as NumericVector).InsertAt(i);
                                }

                                if (receiver as BlockVector != null)
                                {
                                    (receiver as BlockVector).InsertAt(i);
                                }
                            }
                        }
                        else if (details.Category == DataNode.DataModificationCategory.Deletion)
                        {
                            // Each index from EndIndex down to StartIndex is removed in turn, so the
                            // receiver must hold every index in that range when the loop runs.
                            for (int i = details.EndIndex; i >= details.StartIndex; i--)
                            {
                                // Going from high to low means earlier removals never shift the
                                // indices still to be removed; for StartIndex 2 and EndIndex 4 the
                                // order is 4, 3, 2.
                                if (receiver as BlockVector != null)
                                {
                                    (receiver as BlockVector).RemoveAt(i);
                                }

                                if (receiver as NumericVector != null)
                                {
                                    (receiver as NumericVector).InternalRemoveAt(i);
                                }
                            }
                        }
                    }
                    finally
                    {
                        receiver.InternalChanged += this.OnSynchronizeVectorDataChanges;
                    }
                }
            }
        }

        #endregion children

        #region change tracking and notification

        /// <summary>
        /// Unsubscribes the handlers added by the X and Y setters before the base dispose, which
        /// calls Clear on both vectors.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.yVector != null)
            {
                this.yVector.Changed -= this.OnYVectorChanged;
                this.yVector.InternalChanged -= this.OnSynchronizeVectorDataChanges;
            } 

            if (this.xVector != null)
            {
                this.xVector.InternalChanged -= this.OnSynchronizeVectorDataChanges;
            } 
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// IDs go to the signal first and then to X and Y, so all three get IDs from the same
        /// server.
        /// </summary>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);
            X.InitId(idServer);
            Y.InitId(idServer);
        }

        /// <summary>
        /// The grid visibility flag of the signal is copied to both vectors on every set, and the
        /// getter reads only the signal's own flag.
        /// </summary>
        public override bool VisibleInGrid
        {
            get
            {
                return base.VisibleInGrid;
            }
            set
            {
                base.VisibleInGrid = value;
                xVector.VisibleInGrid = value;
                yVector.VisibleInGrid = value;
            }
        }

        /// <summary>
        /// The vectors get the same group as the signal, so group lookups made from X or Y find the
        /// signal's group.
        /// </summary>
        public override DataGroupBase DataGroup
        {
            get
            {
                return base.DataGroup;
            }
            set
            {
                base.DataGroup = value;
                xVector.DataGroup = value;
                yVector.DataGroup = value;
            }
        }

        /// <summary>
        /// Pending notifications are flushed for the signal first and then for X and Y.
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();
            X.NotifyPendingChangesRecursively();
            Y.NotifyPendingChangesRecursively();
        }

        /// <summary>
        /// The signal counts as modified in every way that either vector is, by OR-ing the three
        /// flag sets.
        /// </summary>
        protected internal override ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                return base.ModifiedEntitiesTypes | X.ModifiedEntitiesTypes | Y.ModifiedEntitiesTypes;
            }
        }

        /// <summary>
        /// Tracking is switched on or off for the signal and both vectors together, so a change in
        /// one vector is never tracked while the others are not.
        /// </summary>
        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                base.IsChangeTrackingEnabled = value;
                X.IsChangeTrackingEnabled = value;
                Y.IsChangeTrackingEnabled = value;
            }
        }

        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();
            X.MarkAsUnmodified();
            Y.MarkAsUnmodified();
        }

        #endregion

        #region xml persistence

        // Synchronisation der Eigenschaften mit X und Y-Value

        public override string Name
        {
            // The signal's name is Y's name; base.Name is still set below so the base class checks
            // for empty names and records the change.
            get
            {
                return Y.Name;
            } 
            set
            {
                base.Name = value;
                Y.Name = value; 
                // For example, naming the signal "Speed" gives Y the name "Speed" and X the name
                // "Speed.X".
                X.Name = value + ".X";
            }
        }

        public override string Reference
        {
            get 
            {
                // Returns the first non-empty reference among the signal, X and Y in that order,
                // else an empty string.
                return (!string.IsNullOrEmpty(base.Reference)) 
                        ? base.Reference 
                        : (!string.IsNullOrEmpty(xVector.Reference)) 
                            ? xVector.Reference 
                            : (!string.IsNullOrEmpty(yVector.Reference)) 
                                ? Y.Reference 
                                : string.Empty;
            }
            set 
            {
                // Compared only with the signal's own reference; the vectors are not checked when
                // the value is equal.
                if (value == base.Reference)
                    return;
                
                string val = value;
                // Null is stored as an empty string, so the getter's empty checks treat it as
                // unset.
                if (string.IsNullOrEmpty(val)) val = string.Empty;

                base.Reference = val;
                xVector.Reference = val;
                yVector.Reference = val; 
            }
        }

        public override Image Symbol
        {
            set { Y.Symbol = value; }
            get { return Y.Symbol; }
        }

        #endregion xml persistence

        #region value collection methods

        /// <summary>
        /// requestor may avoid this call by comparing the data offset and length values in the data store of the
        /// file channel, because as he knows, new data so far have not been left-merged, i.e. data offset and length
        /// of y-vector and x-vector are equal
        /// </summary>
        /// <param name="signal"></param>
        public void Merge(BlockSignal signal, bool autoSplit = false)
        {
            bool skippedValues;
            // The insertion index is found from the two X vectors; a negative result means the
            // incoming values are not merged at all.
            int insertIndex = TimeRangeTool.GetInsertionIndex(X, signal.X, autoSplit, out skippedValues);
            if (insertIndex < 0)
                return;

            // Skipped values only count when autoSplit is requested.
            skippedValues = autoSplit && skippedValues;
            bool createTimeInformationOnDemand = true;

            // If X and the incoming X can form one continuous time vector, it replaces X through
            // the setter, which rewires the events; Y is then told not to build time information
            // on demand.
            NumericVector seamlessXVector = NumericVector.TryCreateContinuousTimeVector(X, signal.X, insertIndex, skippedValues);
            if (seamlessXVector != null)
            {
                X = seamlessXVector;
                createTimeInformationOnDemand = false;
            }
            else
            {
                // Otherwise the incoming X values are inserted at the index with zero time
                // correction; Y is inserted afterwards at the same index in both branches.
                X.InsertSegment(insertIndex, signal.X, 0, true);
            }

            Y.InsertSegment(insertIndex, signal.Y, createTimeInformationOnDemand);
        }

        /// <summary>
        /// Merge with a known index and time correction: X gets the corrected segment, and Y always
        /// builds time information on demand.
        /// </summary>
        internal void Merge(BlockSignal signal, int insertIndex, double internalTimeCorrection)
        {
            X.InsertSegment(insertIndex, signal.X, internalTimeCorrection, true);
            Y.InsertSegment(insertIndex, signal.Y, true);
        }

		/// <summary>
		/// get/set overload, provides fast access to values of x/y-pairs.
		/// just delegates to the y-axis value store
		/// </summary>
		public byte[] this[int index]
		{
			// Index access goes straight to Y without checking X, so it can reach Y positions at
			// or above Count.
			get {return Y[index];}
			set {Y[index] = value;}
		}

        public string ValueStoreFile
        {
            get
            {
                return Y.ValueStoreFile;
            }
        }
		/// <summary>
		/// get overload, provides fast access to values of x/y-pairs.
		/// </summary>
		public  byte[] this[double xValue]
		{
			get 
            {
                // An empty array is returned when the x value is not found or its index lies
                // beyond the smaller of the two counts.
                byte[] returnBytes = new byte[0];

                // The x value is turned into a position by X, and that position is then read from
                // Y through the int indexer.
                int index = X.IndexOf(xValue);
                
                if ((index >= 0) && (index < this.GetValueCount()))
                {
                    returnBytes = this[index];
                }
                
                return returnBytes;
            }
		}

		/// <summary>
		/// our count is the count of the lesser store. For a correctly filled data object
		/// both counts must be same, except if both have no value. This may be the case
		/// in a channel offline specified in the application configuration, because x-values
		/// cannot be specified there.
		/// </summary>
		public int Count
		{ 
			get 
			 {
			 // For example, 100 X values and 98 Y values give a Count of 98, so only complete
			 // pairs are counted.
			 return Math.Min(X.GetValueCount(), Y.GetValueCount());
			} 
		}

		public int GetValueCount()
		{
			return Count;
		}
					

		/// <summary>
		/// comment of value axis
		/// </summary>
		public override string Comment
		{
			get
			{
				return Y.Comment;
			} 
			set 
			{
				//remember old value for recording of SetValue-Statement
				bool oldState = ScriptRecorder.RecorderActive;

				try
				{
					//surpress recording of Properties while setting the comment in the Value-axis
					ScriptRecorder.RecorderActive = false;
					Y.Comment = value;

				}
				finally
				{
					// Restored in finally, so an exception from Y cannot leave recording switched
					// off.
					ScriptRecorder.RecorderActive = oldState;
				}
				// The signal's own comment field is never set; the getter reads Y, and this call
				// only records the script statement.
				base.RecordSetValue("Comment", value);

			}

		}

		/// <summary>
		/// calls to unit property are delegated to y-axis
		/// </summary>
		public override string Unit
		{
			get
			{
				return Y.Unit;
			}
			set
			{
				Y.Unit = value;
			}  
		}

        public bool IsNoValueUsed
        {
            get
            {
                return Y.IsNoValueUsed;
            }
        }

        public bool IsNoValue(int index)
        {
            return Y.IsNoValue(index);
        }

        /// <summary>
        /// get-only, element byte array of designated data model type
        /// </summary>
        /// <returns></returns>
        public byte[] GetBinaryNoValueValue()
        {
            return Y.GetBinaryNoValueValue();
        }

        public DataType DataFormatType
        {
            get
            {
                return Y.DataFormatType;
            }
        }

        /// <summary>
        /// get-only, element byte array of designated data model type
        /// </summary>
        /// <returns></returns>
        public byte[] GetBinaryElement(int index)
        {
            return Y.GetBinaryElement(index);
        }

        public string GetFormattedValue(int index)
		{
			return Y.GetFormattedValue(index);
		}
	
		#endregion value collection methods

		#region dispose methods

		public override void Clear()
		{
			// Clear empties both vectors; the base Dispose calls it once.
			X.Clear();
			Y.Clear();
		}

		#endregion dispose methods

        #region variable properties for delegation pattern

        /// <summary>
        /// Special task, unit, dimension and the edit members are Y's; only StorageRateInfo comes
        /// from X.
        /// </summary>
        public override SpecialTask SpecialTask
        {
            get
            {
                return Y.SpecialTask;
            }
            set
            {
                Y.SpecialTask = value;
            }
        }

        public override string StorageRateInfo
        {
            get
            {
                return X.StorageRateInfo;
            }
        }

        public override string CountString
        {
            get
            {
                // Formatted with the invariant culture so the count text has no culture-specific
                // separators.
                return Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override ExtendedPhysicalDimension ExtendedPhysicalDimension
        {
            get { return Y.ExtendedPhysicalDimension; }
            set { Y.ExtendedPhysicalDimension = value; }
        }

   

        public virtual bool CanEditValues
        {
            get { return Y.CanEditValues; }
        }

        public virtual bool CanInsertDeleteValues
        {
            get { return Y.CanInsertDeleteValues; }
        }

        /// <summary>
        /// Inserts and removes act on Y only; X follows only if Y reports the change through
        /// InternalChanged to the sync handler.
        /// </summary>
        public virtual void InsertAt(int index, object value)
        {
            Y.InsertAt(index, value);
        }
       
        public virtual void RemoveAt(int index)
        {
            Y.RemoveAt(index);
        }

        public virtual object GetValueObject(int index)
        {
            // Returns Y's raw bytes at that position as an object.
            return this[index];
        }

        public virtual void SetValueObject(int index, object value)
        {
            Y.SetValueObject(index, value);
        }

        #endregion

        #region IMacroRecording Members

        /// <summary>
        /// Static, so the command map is built once on first access and then shared by every
        /// signal.
        /// </summary>
        static bool commandListInited = false;

        static Dictionary<string, string> commands;

        public override Dictionary<string, string> KnownProperties
        {
            get 
            {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "Name");
                    // The Comment property is written to scripts as Description.
                    commands.Add("Comment", "Description");

                    commandListInited = true;
                }
                return commands; 
            }
        }

		public override string HierarchieToScriptCode()
		{
			string hier = string.Empty;

			// Script paths are built only for VBScript and only while the signal sits in a data
			// group; otherwise the result is empty.
			if (ScriptRecorder.Language == ScriptLanguage.VBScript && this.DataGroup != null)
			{
				string hierarchieDataGroup = this.DataGroup.HierarchieToScriptCode();
				if (hierarchieDataGroup != string.Empty)
				{
                    // Counters start at -1 so the first match of each kind gets index 0; text and
                    // non-text signals are numbered separately.
                    int cntBlockObj = -1;
                    int cntTextObj = -1;
                    bool found = false;
					// Datenkanaltyp
					foreach (object obj in this.DataGroup)
					{
						BlockSignal bSignal = obj as BlockSignal;
						if (bSignal != null)
                        {
                            if (bSignal.Y.DataFormatType.IsText())
                            {
                                cntTextObj++;
                            }
                            else
                            {
                                cntBlockObj++;
                            }

                            // Counting stops at this signal. For example, a group holding text A,
                            // block B and then this text signal gives TextSignals.Item(1).
                            if (obj == this)
                            {
                                found = true;
                                break;
                            }
                        }

                    }
                    if (found)
                    {
                        if (Y.DataFormatType.IsText())
                        {
                            hier = hierarchieDataGroup + ".TextSignals.Item(" + cntTextObj + ")";
                        }
                        else
                        {
                            hier = hierarchieDataGroup + ".BlockSignals.Item(" + cntBlockObj + ")";
                        }
                    }
					
				}
			}
			
			return hier;
		}

		/// <summary>
		/// Only RemoveValue produces code, for example "Call " plus the path plus
		/// ".RemoveValue(5)"; any other command returns an empty string, which the caller skips.
		/// </summary>
		protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
		{
			string commandCode = string.Empty;
			
			switch (command)
			{
				case "RemoveValue":
					commandCode = "Call " + hier + ".RemoveValue(" + ValueToVBScriptCode("", parameter[0]) + ")";
					break;
				default:
					commandCode = string.Empty;
					break;
			}
			
			return commandCode;
		}

        #endregion
    }
}
