using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;

using CALVETIX;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Represents a data signal, consisting of x and y vectors.
    /// </summary>
    public class Signal : DataObject, ISignal
    {
        #region member variables

        private NumericVector yVector;
        private NumericVector xVector;

        static Dictionary<string, string> commands;
        static bool commandListInited;

        #endregion member variables


        #region properties

        /// <summary>
        /// The name of the Signal. Identiacal to the name of the y vector.
        /// </summary>
        public override string Name
        {
            get
            {
                return Y.Name;
            }
            set
            {
                // do not record Independant Name, record Signal.Name
                base.Name = value;
            
                // This saves the recorder state and puts it back in finally, so an exception from
                // the Y or X setter cannot leave recording switched on or off. Unlike Comment,
                // this setter does not switch recording off.
                bool oldScriptRecorderActive = ScriptRecorder.RecorderActive;
                
                try
                {
                    // The signal has no name field of its own. The getter reads Y.Name, and X is
                    // named after the signal with an ".X" suffix, for example "Speed" and
                    // "Speed.X".
                    Y.Name = value;
                    X.Name = value + ".X";
                }
                finally
                {
                    ScriptRecorder.RecorderActive = oldScriptRecorderActive;
                }
            }
        }

        /// <summary>
        /// The comment of the signal. Identical to the comment of the y vector.
        /// </summary>
        public override string Comment
        {
            get
            {
                return Y.Comment;
            }
            set
            {
                bool oldScriptRecorderActive = ScriptRecorder.RecorderActive;

                try
                {
                    // Recording is off while Y.Comment is set, so the change is recorded once,
                    // below, as a signal property and not as a vector property.
                    ScriptRecorder.RecorderActive = false;
                    Y.Comment = value;                  
                }
                finally
                {
                    ScriptRecorder.RecorderActive = oldScriptRecorderActive;
                }

                // The change is recorded under "Comment". KnownProperties maps this key to the
                // script name "Description".
                RecordSetValue("Comment", value);
            }
        }


        /// <summary>
        /// Gets the x numeric vector.
        /// Contains serial numbers or time markers.
        /// The x vector is preferred over the y vector when adding/inserting/deleting a value in a signal object.
        /// </summary>
        public NumericVector X
        {
            get
            {
                return xVector;
            }
            set
            {
                // The old vector is unhooked and loses its Tag, so a replaced vector stops syncing
                // with this signal and no longer points back to it.
                if (xVector != null)
                {
                    xVector.InternalChanged -= OnSynchronizeVectorDataChanges;
                    xVector.Tag = null;
                }

                xVector = value;

                if (xVector != null)
                {
                    xVector.InternalChanged += OnSynchronizeVectorDataChanges;
                    // Tag points back to the owning signal.
                    xVector.Tag = this;
                }
            }
        }

        /// <summary>
        /// Gets the y numeric vector containing the data values.
        /// </summary>
        public NumericVector Y
        {
            get
            {
                return yVector;
            }
            set 
            {
                // Only Y forwards Changed to this signal. X changes are not raised as signal
                // changes, and X takes part only in length syncing.
                if (yVector != null)
                {
                    yVector.Changed -= OnYVectorChanged;
                    yVector.InternalChanged -= OnSynchronizeVectorDataChanges;
                    yVector.Tag = null;
                }

                yVector = value;
                
                if (yVector != null)
                {
                    // The signal is the entity reported as changed, because a Y change is relayed
                    // as a change of this signal.
                    yVector.Changed += OnYVectorChanged;
                    yVector.InternalChanged += OnSynchronizeVectorDataChanges;
                    yVector.Tag = this;
                }
            }
        }

        /// <summary>
        /// Explicit implementation of the interface <see cref="CALVETIX.IPEmotion.DataPool.INumericVector">INumericVector</see>.
        /// </summary>
        INumericVector ISignal.X
        {
            get
            {
                return xVector;
            }
        }

        /// <summary>
        /// Explicit implementation of the interface <see cref="CALVETIX.IPEmotion.DataPool.INumericVector">INumericVector</see>.
        /// </summary>
        INumericVector ISignal.Y
        {
            get
            {
                return yVector;
            }
        }

        public virtual bool IsThreadedAccessQualified
        {
            get
            {
                // This throws if Y has not been set, for example on an instance made with the
                // parameterless constructor.
                return yVector.IsThreadedAccessQualified;
            }
        }

        // signal is the changed entity, when the y vector has changed, because its not an entity itself.
        private void OnYVectorChanged(object sender, ChangedEventArgs changedEventArgs)
        {
            foreach (var change in changedEventArgs.Changes)
            {
                RegisterChangeForNotification(change);
            }
        }

        private void OnSynchronizeVectorDataChanges(object sender, ChangedEventArgs changedEventArgs)
        {
            // React on date modifications only to synchronize array lengths of ranges and signals.
            foreach (
                DataModificationDetails dataModificationsDetails in
                    changedEventArgs.Changes.Select(x => x.Details).OfType<DataModificationDetails>())
            {
                // Synchronize the length of the current signal and the length of this signals by 
                // doing the same modifications on the other num vector without propagating the modifications furthermore.
                NumericVector synchronizingMasterVector = sender as NumericVector;
                // Insertions and deletions raised on either vector are replayed on the other one,
                // so X and Y keep the same length. When the sender is neither X nor Y, Y is the
                // other side.
                NumericVector synchronizedSlaveVector = (sender == Y) ? X : Y;

                if (synchronizingMasterVector != null && synchronizedSlaveVector != null)
                {
                    // The handler is unhooked from the other vector while its changes are
                    // replayed. Otherwise that vector's own InternalChanged would call back here
                    // and replay the change on the first vector again, without end.
                    synchronizedSlaveVector.InternalChanged -= OnSynchronizeVectorDataChanges;

                    try
                    {
                        if (dataModificationsDetails.Category == DataModificationCategory.Insertion)
                        {
                            // StartIndex and EndIndex are both inclusive. Start 3 and end 5 insert
                            // at 3, 4 and 5, which is three elements.
                            for (int i=dataModificationsDetails.StartIndex; i<=dataModificationsDetails.EndIndex; i++)
                            {
                                synchronizedSlaveVector.InsertAt(i);
                            }
                        }
                        else
                        {
                            if (dataModificationsDetails.Category == DataModificationCategory.Deletion)
                            {
                                // Each removal runs at the start index on a vector that already
                                // shrank. Start 3 and end 5 remove the elements that sat at 3, 4
                                // and 5.
                                for (int i=dataModificationsDetails.StartIndex; i<=dataModificationsDetails.EndIndex; i++)
                                {
                                    // InternalRemoveAt is used for the other vector. The removal
                                    // was already announced by the vector that changed.
                                    synchronizedSlaveVector.InternalRemoveAt(dataModificationsDetails.StartIndex);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The handler is hooked up again in finally, so a failing insert or remove
                        // does not leave the vectors unsynchronised from then on.
                        synchronizedSlaveVector.InternalChanged += OnSynchronizeVectorDataChanges;
                    }
                }
            }
        }

        /// <summary>
        /// See base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the event handlers are detached here. The vectors' Tag values keep pointing at
            // this signal.
            if (yVector != null)
            {
                yVector.Changed -= OnYVectorChanged;
                yVector.InternalChanged -= OnSynchronizeVectorDataChanges;
            }
            
            if (xVector != null)
            {
                xVector.InternalChanged -= OnSynchronizeVectorDataChanges;
            }

            base.Dispose(disposing);
        }

        public override void DisposeWithStore()
        {
            if (yVector != null)
            {
                yVector.Changed -= OnYVectorChanged;
                yVector.InternalChanged -= OnSynchronizeVectorDataChanges;
            }
            
            if (xVector != null)
            {
                xVector.InternalChanged -= OnSynchronizeVectorDataChanges;
            }

            // Handlers are detached above, and then X and Y are disposed with their store. Base
            // DisposeWithStore is not called. A null X or Y passes the checks above but throws
            // here.
            X.DisposeWithStore();
            Y.DisposeWithStore();
            
        }


        #endregion properties


        #region methods

        /// <summary>
        /// This constructor is used for the dummy instance. Uninitialized signals should not be used.
        /// </summary>
        internal Signal()
        {
        }

        /// <summary>
        /// Creates a signal with the specified number of elements as explicit values.
        /// </summary>
        public Signal(int Count, DataType dataFormatTypeX, DataType dataFormatTypeY)
        {
            // Both vectors are created with the same count, so the signal starts with X and Y the
            // same length.
            X = new NumericVector(Count, dataFormatTypeX);
            Y = new NumericVector(Count, dataFormatTypeY);
        }

        /// <summary>
        /// Creates an empty signal with reserved x and y vector storage type.
        /// </summary>
        public Signal(DataType dataFormatTypeX, DataType dataFormatTypeY)
        {
            // Both vectors are created empty, with only their data types set.
            X = new NumericVector(dataFormatTypeX);
            Y = new NumericVector(dataFormatTypeY);
        }

        /// <summary>
        /// Initializes a binary signal with explicitly defined x and y vectors.
        /// </summary>
        public Signal(int Count, DataType dataFormatTypeX, Stream DataStreamX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong MaskX, int ShiftX, DataType dataFormatTypeY, Stream DataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong MaskY, int ShiftY)
        {
            X = new NumericVector(Count, dataFormatTypeX, DataStreamX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, MaskX, ShiftX);
            Y = new NumericVector(Count, dataFormatTypeY, DataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, MaskY, ShiftY);
        }



        /// <summary>
        /// Initializes a binary signal with explicitly defined x and y vectors which is readonly 
        /// since the data source for this signal cannot be accessed for modifications.
        /// </summary>
        internal Signal(int Count, DataType dataFormatTypeX, Stream DataStreamX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong MaskX, int ShiftX, bool isReadOnlyX, DataType dataFormatTypeY, Stream DataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong MaskY, int ShiftY, bool isReadOnlyY)
        {
            // X and Y each get their own read-only flag from the caller.
            X = new NumericVector(Count, dataFormatTypeX, DataStreamX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, MaskX, ShiftX, isReadOnlyX);
            Y = new NumericVector(Count, dataFormatTypeY, DataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, MaskY, ShiftY, isReadOnlyY);
        }


 




        /// <summary>
        /// Initializes a binary signal with explicitly defined x and y vectors.
        /// </summary>
        public Signal(int count, DataType dataFormatTypeX, Stream dataStreamX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong maskX, int shiftX, ulong signBitMaskX, DataType dataFormatTypeY, Stream dataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY)
        {
            // The sign-bit masks are passed on, and the vectors are created as not read-only.
            X = new NumericVector(count, dataFormatTypeX, dataStreamX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX, signBitMaskX, false);
            Y = new NumericVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY, false);
        }







        /// <summary>
        /// Creates an implicit time vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(DateTime ImplicitStartTime, TimeSpan ImplicitIncrementTime, int Count, DataType dataFormatTypeY)
        {
            // X is an implicit time axis made from the start time and increment. Its values are
            // not stored one by one.
            X = new NumericVector(Count, ImplicitStartTime, ImplicitIncrementTime);
            Y = new NumericVector(Count, dataFormatTypeY);
        }

        /// <summary>
        /// Creates an implicit double vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(double implicitStart, double implicitIncrement, int Count, DataType dataFormatTypeY)
        {
            // X is an implicit numeric axis made from the start and increment. Its values are not
            // stored one by one.
            X = new NumericVector(Count, implicitStart, implicitIncrement);
            Y = new NumericVector(Count, dataFormatTypeY);
        }

        /// <summary>
        /// Creates an implicit time vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(DateTime ImplicitStartTime, TimeSpan ImplicitIncrementTime, int Count, DataType dataFormatTypeY, Stream DataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong MaskY, int ShiftY, bool isReadOnly = false)
        {
            X = new NumericVector(Count, ImplicitStartTime, ImplicitIncrementTime);
            Y = new NumericVector(Count, dataFormatTypeY, DataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, MaskY, ShiftY, isReadOnly);
        }

        /// <summary>
        /// Creates an implicit double vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(double implicitStart, double implicitIncrement, int count, DataType dataFormatTypeY, Stream dataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, bool isReadOnly = false)
        {
            X = new NumericVector(count, implicitStart, implicitIncrement);
            Y = new NumericVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, isReadOnly);
        }


        /// <summary>
        /// Creates an implicit time vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(DateTime implicitStartTime, TimeSpan implicitIncrementTime, int count, DataType dataFormatTypeY, Stream dataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY)
        {
            X = new NumericVector(count, implicitStartTime, implicitIncrementTime);
            Y = new NumericVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY, false);
        }

        /// <summary>
        /// Creates an implicit double vector with the specified number of elements as explicit values.
        /// </summary>
        public Signal(double implicitStart, double implicitIncrement, int count, DataType dataFormatTypeY, Stream dataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY)
        {
            X = new NumericVector(count, implicitStart, implicitIncrement);
            Y = new NumericVector(count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY, false);
        }







        /// <summary>
        /// Creates in instance of signal with the two specifies numeric vectors X and Y.
        /// </summary>
        public Signal(NumericVector vectorX, NumericVector vectorY)
        {
            X = vectorX;
            Y = vectorY;
            // The name is taken from the given Y, so X is renamed to Y's name plus ".X".
            Name = vectorY.Name;

            // The signal uses the same user property list as its Y vector.
            UserPropertyList = Y.UserPropertyList;
        }


        /// <summary>
        /// See base class.
        /// </summary>
        public override void InitId(IDServer idServer)
        {
            base.InitId(idServer);

            // The signal takes its ID first, then X, then Y, all from the same ID server.
            X.InitId(idServer);
            Y.InitId(idServer);
        }

        // propagates properties to subnodes X and Y
        // The groups for all subnodes are set to this group when assigning a group object.
        /// <summary>
        /// Get/set flag indicating the visibility of the object in a grid view.
        /// </summary>
        public override bool VisibleInGrid
        {
            get
            {
                return base.VisibleInGrid;
            }
            set
            {
                // Grid visibility is set on the signal and passed on to both vectors.
                base.VisibleInGrid = value;

                X.VisibleInGrid = value;
                Y.VisibleInGrid = value;
            }
        }


        /// <summary>
        /// Gets or sets the group the signal belongs to.
        /// </summary>
        public override DataGroupBase DataGroup
        {
            get
            {
                return base.DataGroup;
            }

            set
            {
                // Both vectors are put into the same group as the signal.
                base.DataGroup = value;

                X.DataGroup = value;
                Y.DataGroup = value;
            }
        }

        /// <summary>
        /// Notifies pending changes for entity to be marked as unmodified.
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();

            X.NotifyPendingChangesRecursively();
            Y.NotifyPendingChangesRecursively();
        }

        /// <summary>
        /// See base class.
        /// </summary>
        protected internal override DataNode.ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                // The modified entity types combine the signal's own types with those of X and Y.
                return base.ModifiedEntitiesTypes | X.ModifiedEntitiesTypes | Y.ModifiedEntitiesTypes;
            }
        }

        /// <summary>
        /// set displaying of change icon in base signal node and sub node x and y vector.
        /// </summary>
        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                // Change tracking is switched on or off for the signal and for both vectors
                // together.
                base.IsChangeTrackingEnabled = value;

                X.IsChangeTrackingEnabled = value;
                Y.IsChangeTrackingEnabled = value;
            }
        }

        /// <summary>
        /// set changes state of owned sub nodes and itself to false.
        /// </summary>
        public override void MarkAsUnmodified()
        {
            base.MarkAsUnmodified();

            X.MarkAsUnmodified();
            Y.MarkAsUnmodified();

        }

        /// <summary>
        /// Gets or sets the reference as follows:
        /// Implicit X signal - Y vector index count
        /// Implicit Y signal - X vector index count
        /// explicit X^Y signal - n/a.
        /// </summary>
        public override string Reference
        {
            get
            {
                // Lookup order: the signal's own reference first, then X's, then Y's, and the
                // empty string if none is set.
                if (!string.IsNullOrEmpty(base.Reference))
                {
                    return base.Reference;
                }
                if (!string.IsNullOrEmpty(X.Reference))
                {
                    return X.Reference;
                }
                return !string.IsNullOrEmpty(Y.Reference) ? Y.Reference : string.Empty;
            }
            set
            {
                // Setting the current value does nothing. A null value is stored as the empty
                // string on the signal and on both vectors.
                if (value == base.Reference)
                {
                    return;
                }
                string refernceNew = value;
                if (string.IsNullOrEmpty(refernceNew))
                {
                    refernceNew = string.Empty;
                }
                base.Reference = refernceNew;
                X.Reference = refernceNew;
                Y.Reference = refernceNew;
            }
        }

        /// <summary>
        /// Gets or sets the signal symbol.
        /// </summary>
        public override Image Symbol
        {
            get
            {
                return Y.Symbol;
            }
            set
            {
                Y.Symbol = value;
            }
        }

        public void Merge(Signal signal, bool autoSplit = false)
        {
            bool isOvelapping;
            // A negative index means the recording cannot be placed, and the merge does nothing.
            int insertIndex = TimeRangeTool.GetInsertionIndex(X, signal.X, autoSplit, out isOvelapping);

            if (insertIndex < 0)
            {
                return;
            }

            // Overlap is only taken into account when autoSplit is on. Otherwise the segments are
            // treated as not overlapping.
            isOvelapping = autoSplit ? isOvelapping : false;

            bool dispose = true;

            // If a continuous X can be built from both time vectors, it replaces X. In that case
            // the incoming Y is inserted without being disposed.
            var eqPostprocessedX = NumericVector.TryCreateContinuousTimeVector(X, signal.X, insertIndex, isOvelapping);

            if (eqPostprocessedX != null)
            {
                X = eqPostprocessedX;
                dispose = false;
            }
            else
            {
                X.InsertSegment(insertIndex, signal.X, 0, true);
            }

            // internal insert segment method with overlapping check and therefore with trimming of signal. 
            Y.InsertSegment(insertIndex, signal.Y, 0, dispose);
        }

        internal void Merge(Signal signal, int insertIndex, double internalTimeCorrection)
        {
            // internalTimeCorrection applies only to the merged X values. Y is inserted unchanged.
            X.InsertSegment(insertIndex, signal.X, internalTimeCorrection, true);
            Y.InsertSegment(insertIndex, signal.Y, 0, true);
        }



        #region view interface for further signal extensions

        public TransformationMode TransformationMode
        {
            get
            {
                return Y.TransformationMode;
            }
        }

        public CALVETIX.IPEmotion.Acquisition.Base.Transformation Transformation
        {
            get
            {
                return Y.Transformation;
            }
        }

        /// <summary>
        /// Returns a numeric signal value at the given position of type double.
        /// </summary>
        public double this[int index]
        {
            get
            {
                return Y[index];
            }

            set
            {
                Y[index] = value;
            }
        }

        /// <summary>
        /// Returns a numeric signal value at the given xValue of type double.
        /// </summary>
        public double this[double xValue]
        {
            get
            {
                double value = double.NaN;

                // When xValue is not found, IndexOf is expected to return a negative index, and
                // the getter then returns NaN.
                int index = X.IndexOf(xValue);

                // Count is the shorter of the two vector lengths. Checking against it keeps a
                // lookup by X from reading past the end of Y.
                if (index >= 0 && index < GetValueCount())
                {
                    value = this[index];
                }

                return value;
            }
        }

        /// <summary>
        /// Returns the numeric signal value at the given xValue as string.
        /// </summary>
        /// <param name="xValue">xValue</param>
        /// <returns>The formatted string calue.</returns>
        public string GetFormattedValue(double xValue)
        {
            // When xValue is not found, the result is the NO_VALUE resource text.
            string value = Properties.Resources.NO_VALUE;

            int index = X.IndexOf(xValue);

            if (index >= 0 && index < GetValueCount())
            {
                value = GetFormattedValue(index);
            }

            return value;
        }
        #endregion view interface for further signal extensions

        /// <summary>
        /// Gets the number of data elements in the signal.
        /// </summary>
        public int Count
        {
            get
            {
                // Count takes the smaller length, so a temporary difference between X and Y never
                // leads to reads past the end of either vector.
                return Math.Min(X.GetValueCount(), Y.GetValueCount());
            }
        }

        /// <summary>
        /// See ISignal interface
        /// </summary>
        /// <remarks>Interface implementation only</remarks>
        /// <returns>see interface</returns>
        public int GetValueCount()
        {
            return Count;
        }

   
        /// <summary>
        /// Returns the scaled value formatted as a string with limited decimal places (DigitsAfterDecimalPoint property is used), at the specified index, which will be translated
        /// into a real time value using the implicit time scaling.
        /// </summary>
        public string GetFormattedValue(int index)
        {
            return Y.GetFormattedValue(index);;
        }

        /// <summary>
        /// Get allowed properties for macro recording.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The map is built once and shared by all signals through static fields. The init
                // check is not guarded by a lock.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("Name", "Name");
                    // The recorded Comment property is written to script under the name
                    // "Description".
                    commands.Add("Comment", "Description");
                    commands.Add("DisplayMin", "DisplayMin");
                    commands.Add("DisplayMax", "DisplayMax");
                    commands.Add("DigitsAfterDecimalPoint", "DigitsAfterDecimalPoint");

                    commandListInited = true;
                }
                return commands;
            }
        }


        /// <summary>
        /// Returns the complete access string to the channel in the current script language.
        /// </summary>
        /// <returns>complete access string to the channel in the current script language</returns>
        public override string HierarchieToScriptCode()
        {
            string hier = string.Empty;

            ScriptLanguage language = ScriptRecorder.Language;

            // Only VBScript gets an access path. For any other language, or without a parent group
            // or parent path, the empty string is returned.
            if (language == ScriptLanguage.VBScript)
            {
                if (DataGroup != null)
                {
                    string parentHier = DataGroup.HierarchieToScriptCode();

                    if (parentHier != string.Empty)
                    {
                        int index = -1;

                        IEnumerator enum1 = DataGroup.GetEnumerator();

                        bool found = false;

                        while (enum1.MoveNext())
                        {
                            // The exact type is compared, so only Signal and ClassificationSignal
                            // entries advance the index. Any other entries, including subclasses,
                            // are skipped. The first Signal in a group gets Signals.Item(0).
                            Type item = enum1.Current.GetType();

                            if (item == typeof(Signal) || item == typeof(ClassificationSignal))
                            {
                                index++;

                                if (enum1.Current == this)
                                {
                                    found = true;
                                    break;
                                }
                            }
                        }
                        if (found)
                        {
                            hier = parentHier + ".Signals.Item(" + index + ")";
                        }
                    }
                }
            }
            return hier;
        }

        /// <summary>
        /// Converts a command and its parameters to VB script code.
        /// Derived classes can implement special conversions.
        /// </summary>
        /// <returns>script code</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string result = string.Empty;

            switch (command)
            {
                // Only RemoveValue is converted. Any other command yields the empty string.
                case "RemoveValue":
                    result = "Call " + hier + ".RemoveValue(" + ValueToVBScriptCode("", parameter[0]) + ")";
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get a flag indicating indicating if the signal has time Type.
        /// </summary>
        public bool IsTimeFormat
        {
            get
            {
                return Y.IsTimeFormat;
            }
        }

        /// <summary>
        /// Get a flag indicating indicating if the signal has time relative Type.
        /// </summary>
        public bool IsRelativeTime
        {
            get
            {
                return Y.IsRelativeTime;
            }
        }


        /// <summary>
        /// Checks if_the signals y values are defined implicitly.
        /// </summary>
        /// <returns><c>true</c> if the y signal data is not defined explicitly.</returns>
        public bool IsImplicit
        {
            get
            {
                return Y.IsImplicit;
            }
        }

        /// <summary>
        /// Gets the start value for an implicit signal y vector.
        /// </summary>
        public double ImplicitStartValue
        {
            get
            {
                return Y.ImplicitStartValue;
            }
        }

        /// <summary>
        /// Gets the delta value (distance between two sucessive data) for an implicit signal y vector.
        /// </summary>
        public double ImplicitDeltaValue
        {
            get
            {
                return Y.ImplicitDeltaValue;
            }
        }

        /// <summary>
        /// The Unit for the scaled signal values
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

        public PhysicalDimensionTypes PhysicalDimension
        {
            get
            {
                try
                {
                    // The dimension is found by parsing a value of 1 with this unit. A unit that
                    // cannot be parsed gives INVALID instead of an exception.
                    ValueWithUnit unit = new ValueWithUnit(1, this.Unit);
                    return unit.UnitType;
                }
                catch
                {
                    return PhysicalDimensionTypes.UNKNOWN;
                }
            }
        }


        /// <summary>
        /// Returns the time value of the specified data point.
        /// For implicit time signals, the absolute based on the implicit definition is returned.
        /// </summary>
        /// <param name="index">Index of the data point.</param>
        /// <returns>Time value of specified data point.</returns>
        public DateTime GetValueAsDateTime(int index)
        {
            return Y.GetValueAsDateTime(index);
        }

        /// <summary>
        /// Returns the display time value of the specified data point.
        /// For implicit time signals, the absolute based on the implicit definition is returned.
        /// </summary>
        /// <param name="index">Index of the data point.</param>
        /// <returns>Time value of specified data point.</returns>
        public DateTime GetValueAsDisplayDateTime(int index)
        {
            return Y.GetValueAsDisplayDateTime(index);
        }

        /// <summary>
        /// Gets the relative time value in seconds of the specified data point.
        /// </summary>
        /// <param name="index">Index of the data point.</param>
        /// <returns>Relative time value in seconds of specified data point.</returns>
        public double GetValueAsRelativeSeconds(int index)
        {
            return Y.GetValueAsRelativeSeconds(index);
        }

        /// <summary>
        /// Gets the time of day, the time track starts, for relative time signals.
        /// </summary>
        public DateTime RelativeTimeZeroPoint
        {
            get
            {
                return Y.RelativeTimeZeroPoint;
            }
        }

        /// <summary>
        /// Gets a flag indicating if a no value representation is used.
        /// </summary>
        public bool IsNoValueUsed
        {
            get
            {
                return Y.IsNoValueUsed;
            }
        }

        /// <summary>
        /// Gets a flag indicating whether the de/enssembled binary data at the given index corresponds to a no value value
        /// </summary>
        /// <param name="index">index to de/enssembled binary data</param>
        /// <returns><c>true</c> if the indexed element is no value</returns>
        public bool IsNoValue(int index)
        {
            return Y.IsNoValue(index);
        }

        /// <summary>
        /// Returns the scaled value of the no value value.
        /// </summary>
        /// <remarks>If the signal does not use this feature, <code>Double.MinValue</code> will be returned.</remarks>
        public double ScaledNoValueValue
        {
            get
            {
                return Y.ScaledNoValueValue;
            }
        }

        /// <summary>
        /// Returns the scaled value of the no value value.
        /// </summary>
        /// <remarks>If the signal does not use this feature, <code>Double.MinValue</code> will be returned.</remarks>
        public double UnscaledNoValueValue
        {
            get
            {
                return Y.UnscaledNoValueValue;
            }
        }

        public byte[] GetBinaryNoValueValue()
        {
            return Y.GetBinaryNoValueValue();
        }

        /// <summary>
        /// Gets the type of the stored physical data.
        /// </summary>
        public DataType DataFormatType
        {
            get
            {
                return Y.DataFormatType;
            }
        }

        /// <summary>
        /// Gets the store value.
        /// </summary>
        public double GetUnscaledValue(int index)
        {
            return Y.GetUnscaledValue(index);
        }

        /// <summary>
        /// Gets the scaled value.
        /// </summary>
        public double GetScaledValue(int index)
        {
            return Y.GetScaledValue(index);
        }

        /// <summary>
        /// Gets the size of the de/enssembled transformation object created to scale the store values.
        /// </summary>
        /// <returns>Size of the de/enssembled transformation object.</returns>
        public int GetDataSize()
        {
            return Y.GetDataSize();
        }

        /// <summary>
        /// GGets the store value in de/enssembled format, where more than 64bit (double) are required.
        /// </summary>
        /// <param name="index">Index to the signal value.</param>
        /// <returns>Binary data representing the value at the given position.</returns>
        public byte[] GetBinaryElement(int index)
        {
            return Y.GetBinaryElement(index);
        }


        public override void Clear()
        {
            // Both vectors can be null here, on an instance made with the parameterless
            // constructor.
            if (X != null)
            {
                X.Clear();
            }

            if (Y != null)
            {
                Y.Clear();
            }
        }

        /// <summary>
        /// See base class.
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

        /// <summary>
        /// see base class.
        /// </summary>
        public override string StorageRateInfo
        {
            get
            {
                // The storage rate comes from the X vector. All other display and formatting
                // properties come from Y.
                return X.StorageRateInfo;
            }
        }

        /// <summary>
        /// see base class.
        /// </summary>
        public override string CountString
        {
            get
            {
                // The invariant culture keeps the count string free of group separators that
                // depend on the local settings.
                return Count.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the extended physical dimension of the vector o the signal.
        /// </summary>
        public override ExtendedPhysicalDimension ExtendedPhysicalDimension
        {
            get
            {
                return Y.ExtendedPhysicalDimension;
            }
            set
            {
                Y.ExtendedPhysicalDimension = value;
            }
        }

        /// <summary>
        /// If true, values can be edited.
        /// </summary>
        public virtual bool CanEditValues
        {
            get
            {
                return Y.CanEditValues;
            }
        }


        /// <summary>
        /// If true, values can be inserted/deleted.
        /// </summary>
        public virtual bool CanInsertDeleteValues
        {
            get
            {
                return Y.CanInsertDeleteValues;
            }
        }



        /// <summary>
        /// Insert a new value at the condition to the dedicated index position.
        /// </summary>
        /// <param name="index">Insert position.</param>
        /// <param name="value">Condition to be added.</param>
        public virtual void InsertAt(int index, object value)
        {
            // The insert is made on Y only. The length sync then inserts the matching slot into X.
            Y.InsertAt(index, value);
        }

        /// <summary>
        /// Remove the value at the specified index position.
        /// </summary>
        /// <param name="index">Delete position.</param>
        public virtual void RemoveAt(int index)
        {
            // The removal is made on Y only. The length sync then removes the matching slot from
            // X.
            Y.RemoveAt(index);
        }

        /// <summary>
        /// Get the value object of the signal at dedicated index.
        /// </summary>
        public virtual object GetValueObject(int index)
        {
            // The value is returned as a boxed double from Y.
            return this[index];
        }

        /// <summary>
        /// Set a new value at the specified index.
        /// </summary>
        /// <param name="index">Index to set a new value.</param>
        /// <param name="value">New value to be set.</param>
        public virtual void SetValueObject(int index, object value)
        {
            Y.SetValueObject(index, value);
        }

        /// <summary>
        /// Gets or sets the number of digits after decimal point
        /// </summary>
        public int DigitsAfterDecimalPoint
        {
            get
            {
                return Y.DigitsAfterDecimalPoint;
            }

            set
            {
                Y.DigitsAfterDecimalPoint = value;
            }
        }


        /// <summary>
        /// Lower bound of the display range used for display of this vector.
        /// </summary>
        public double DisplayMin
        {
            get
            {
                return Y.DisplayMin;
            }
            
            set
            {
                Y.DisplayMin = value;
            }
        }


        /// <summary>
        /// Upper bound of the display range used for display of this vector.
        /// </summary>
        public double DisplayMax
        {
            get
            {
                return Y.DisplayMax;
            }
            set
            {
                Y.DisplayMax = value;
            }
        }

        /// <summary>
        /// Returns the automatically determined number of digits after decimal point.
        /// </summary>
        public int AutomaticDigitsAfterDecimalPoint
        {
            get
            {
                return Y.AutomaticDigitsAfterDecimalPoint;
            }
        }

        /// <summary>
        /// Gets an enumerator for the non-binary values of the vector of y values (<see cref="CALVETIX.IPEmotion.DataPool.Signal.Y">Y</see> property).
        /// </summary>
        /// <param name="startIndex">The index where the enumeration shall start.</param>
        /// <param name="endIndex">The index where the enumeration shall stop.</param>
        /// <param name="increment">The index increment by which the enumerator moves</param>
        public IEnumerator GetStoreEnumerator(int startIndex, int endIndex, int increment)
        {
            return Y.GetStoreEnumerator(startIndex, endIndex, increment);
        }

        /// <summary>
        /// Converts a non-binary store value to a scaled value and returns it.
        /// </summary>
        public double ConvertStoreValueToScaledValue(double storedValue)
        {
            return Y.ConvertStoreValueToScaledValue(storedValue);
        }

        #endregion methods

    }


}
