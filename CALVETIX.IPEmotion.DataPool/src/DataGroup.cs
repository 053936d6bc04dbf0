/*
 * Keeps a group's channels in a ChannelMap and builds every kind of channel the group can hold,
 * including vectors, signals, block and video signals, matrices, text vectors, formulas and single
 * values. Most builders map a data file through FileReferenceHandler, create the object, name its
 * X and Y parts and pass it to AddChannel. AddChannel assigns the id, links the channel back to
 * the group, copies the change-tracking flag and raises an insertion notification. Merge folds
 * imported channels into existing ones that share their name and then deletes the imported copies.
 * Name lookups are linear scans over the map, while id lookups go through the map itself.
 */
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using CALVETIX.Shared.Base.IO;
using System.Linq;

using IPEmotionTimeZoneDisplayType = CALVETIX.IPEmotion.Base.TimeZoneDisplayType;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// A writable container of channels under a DataPool. Adding, looking up, deleting and merging
    /// all operate on the private channel map. Change tracking, pending notifications and
    /// modification flags are forwarded from the group to every channel it holds.
    /// </summary>
    public class DataGroup : DataGroupBase
    {
        #region Variables

        /// <summary>
        /// LocalTime: lokale Zeit
        /// Utc: UTC
        /// DataSourceTimeZone: Zeitzone der Datenquelle
        /// </summary>
        protected IPEmotionTimeZoneDisplayType timeZoneDisplayType = IPEmotionTimeZoneDisplayType.Local;

        /// <summary>
        /// Cached result of GetSharedTimeComponentView. It is built lazily and disposed and rebuilt
        /// only when a refresh is requested.
        /// </summary>
        protected SharedTimeComponentView sharedTimeComponentView;

        /// <summary>
        /// Holds all added channels.
        /// </summary>
        private readonly ChannelMap channelIdArray = new ChannelMap();

        private readonly DataFormulaWorkspace dataFormulaWorkspace = new DataFormulaWorkspace();

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a group with no name and no parent. Members that read DataPool, such as the
        /// DataFormulaWorkspace property, cannot be used until the group is attached to a pool.
        /// </summary>
        public DataGroup() { }

        /// <summary>
        /// Only the name is set here. The group stays without a parent.
        /// </summary>
        public DataGroup(string groupName)
        {
            this.Name = groupName;
        }

        /// <summary>
        /// The pool becomes the Parent. No name is given, so the caller has to name the group
        /// separately.
        /// </summary>
        public DataGroup(DataPool dataPool)
        {
            this.Parent = dataPool;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The number of entries in the channel map. It includes channels that Close has emptied,
        /// because Close does not remove them from the map.
        /// </summary>
        public override int ChannelCount
        {
            get { return this.channelIdArray.Count; }
        }

        /// <summary>
        /// Always false, so callers may add channels to this group and delete them.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the owning pool's workspace, not a per-group one, so every formula built by
        /// AddFormula parses against the pool. If the group has no DataPool, reading this property
        /// throws a NullReferenceException.
        /// </summary>
        public DataFormulaWorkspace DataFormulaWorkspace
        {
            get { return this.DataPool.DataFormulaWorkspace; }
        }

        /// <summary>
        /// LocalTime: lokale Zeit
        /// Utc: UTC
        /// DataSourceTimeZone: Zeitzone der Datenquelle
        /// </summary>
        public IPEmotionTimeZoneDisplayType TimeZoneDisplayType
        {
            // The pool's setting wins whenever the group is attached. The local field is read only
            // for a detached group.
            get
            {
                // The setter below always writes the local field. While a pool is attached, that
                // value is therefore hidden by this branch.
                if (this.DataPool != null)
                    return this.DataPool.TimeZoneDisplayType;
                return timeZoneDisplayType;
            }
            set { timeZoneDisplayType = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Converts a stored timestamp into the zone that TimeZoneDisplayType selects. It relies on
        /// the DateTime.Kind rules: ToLocalTime treats an Unspecified value as UTC, and
        /// ToUniversalTime treats it as local time.
        /// </summary>
        public DateTime? TransformToDisplayDateTime(DateTime? time)
        {
            // A missing timestamp passes through as null, so callers can feed optional values
            // straight in.
            if (!time.HasValue)
                return null;

            switch (this.TimeZoneDisplayType)
            {
                // Local display turns the value into machine-local time.
                case IPEmotionTimeZoneDisplayType.Local:
                    return time.Value.ToLocalTime();
                // Source display first normalises to UTC and then subtracts SourceTimeUtcOffset.
                // For example, 10:00 UTC with an offset of one hour becomes 09:00.
                case IPEmotionTimeZoneDisplayType.Source:
                    return time.Value.ToUniversalTime() - this.SourceTimeUtcOffset;
                // UTC display only normalises the Kind and adds no offset.
                case IPEmotionTimeZoneDisplayType.Utc:
                    return time.Value.ToUniversalTime();
                // Any unlisted enum value is shown as local time, the same as the Local case.
                default:
                    return time.Value.ToLocalTime();
            }
        }

        /// <summary>
        /// The single entry point through which every builder below registers a channel. It accepts
        /// a ready DataObject, a list or a scalar. It returns the registered channel, or null if
        /// the data could not be turned into one.
        /// </summary>
        public DataObject AddChannel(string name, object data)
        {
            // A DataObject is taken as it is, so a formula, signal or vector built elsewhere keeps
            // its own type.
            DataObject channel = data as DataObject;
            if (channel == null)
            {
                // Any IList becomes a NumericVector built from that list, one element per entry.
                if (data is System.Collections.IList)
                {
                    channel = new NumericVector(data as System.Collections.IList);
                }
                else
                {
                    try
                    {
                        double numericValue = Convert.ToDouble(data);
                        channel = new NumericVector(new List<double>() { numericValue });
                    }
                    catch { }
                }
            }

            // If the conversion failed, the exception was swallowed, channel stays null and
            // nothing is added or notified.
            if (channel != null)
            {
                channel.Name = name;
                // The id is assigned before the channel goes into the map.
                // TryGetChannelByIdAndName finds channels in the map by that id. The name is not
                // checked for duplicates, and Merge depends on same-named imported channels
                // sitting next to existing ones.
                channel.InitId(this.dataPoolIdServer);
                // After this line the channel is visible to TryGetChannel, the enumerator and
                // ChannelCount.
                this.channelIdArray.Add(channel);
                channel.DataGroup = this; 

                // A new channel inherits the group's current tracking state. The
                // IsChangeTrackingEnabled setter only reaches channels that are already in the
                // map.
                channel.IsChangeTrackingEnabled = this.IsChangeTrackingEnabled;
                channel.RegisterAddedToDataGroup();
                // Queues an insertion change and fires it at once, so listeners see the new
                // channel as soon as AddChannel returns.
                this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Insertion)));
                this.FireNodeChange();
            }

            // Returns the same instance that was stored. A DataObject argument comes back
            // unchanged.
            return channel;
        }

        /// <summary>
        /// Validates the formula text, asks the pool's workspace to classify it, builds a signal,
        /// vector or single-value formula object, and registers it through AddChannel. Invalid
        /// syntax throws. A text that passes validation but fails classification returns null
        /// without adding anything.
        /// </summary>
        public DataObject AddFormula(string name, string formulaText)
        {
            bool isSignalFormula = false;
            bool isAggregatedLibFunction = false;
            bool isElementWiseLibFunction = false;
            bool hasAgregatedValue = false;
            bool isVector = true;
            string errorMessage = string.Empty;

            // The first parse validates only. A result of -1 means no error, and any other value
            // carries the message returned through errorMessage.
            int conversionResult = DataFormulaWorkspace.ParseFormula(formulaText, ref errorMessage, true);

            // Syntax errors surface as ParameterValueInvalidException with the parser's message,
            // before any object is created.
            if (conversionResult != -1)
                throw new ParameterValueInvalidException(errorMessage);

            // The second parse fills the classification flags. isVector starts as true, so it
            // keeps that value unless Parse changes it.
            bool parsed = (DataFormulaWorkspace.Parse(formulaText,
                                                      ref isSignalFormula,
                                                      ref isElementWiseLibFunction,
                                                      ref isAggregatedLibFunction,
                                                      ref hasAgregatedValue,
                                                      ref isVector));
            // A text that validated but cannot be classified yields null, and the group is left
            // unchanged.
            if (!parsed)
                return null;

            DataObject channel;

            // Non-signal formulas produce a vector or a single-value object depending on isVector.
            // Signal formulas produce a FormulaSignal with separately named X and Y parts.
            if (!isSignalFormula)
            {
                if (!isVector)
                {
                    FormulaVector vector = new FormulaVector()
                    {
                        DataGroup = this,
                        FormulaText = formulaText,
                        DataFormulaWorkspace = this.DataFormulaWorkspace,
                        Name = name
                    };
                    // New formula vectors start with a display range of -10 to 10 and two
                    // decimals. The signal branch applies the same defaults to Y.
                    vector.SetDisplayRange(-10, 10);
                    vector.DigitsAfterDecimalPoint = 2;

                    channel = vector;
                }
                else
                {
                    channel = new FormulaSingleValue()
                    {
                        DataGroup = this,
                        FormulaText = formulaText,
                        DataFormulaWorkspace = this.DataFormulaWorkspace,
                        Name = name,
                        DigitsAfterDecimalPoint = 2
                    };
                }
            }
            else
            {
                // The signal variant is named like the other signals: Y gets the channel name and
                // X gets the name plus ".X".
                FormulaSignal signal = new FormulaSignal()
                {
                    FormulaText = formulaText,
                    DataFormulaWorkspace = this.DataFormulaWorkspace,
                    DataGroup = this,
                    Name = name
                };
                // For a formula named "rpm", Y is named "rpm" and X is named "rpm.X".
                signal.Y.Name = name;
                signal.X.Name = name + ".X";
                signal.Y.SetDisplayRange(-10, 10);
                signal.Y.DigitsAfterDecimalPoint = 2;

                channel = signal;
            }
            // DataGroup was already set in the initializer. AddChannel sets it again and also
            // assigns the id and sends the notification.
            AddChannel(channel.Name, channel);
            return channel;
        }

        /// <summary>
        /// Builds an in-memory signal with a time-based X axis made from a start time and a cycle
        /// time. The X and Y naming follows the same convention as every other AddSignal overload.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY)
        {
            // valueCount is narrowed to int here, before CanAddToGroup runs, so the constructor
            // always receives an int.
            Signal signal = new Signal(startTime, cycleTime, (int)valueCount, dataFormatTypeY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            // If the count exceeds int.MaxValue, for example 3,000,000,000, a warning is logged
            // and the signal is returned without being added to the group, without an id and
            // without a DataGroup.
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            // The caller always gets the signal back and has to check its DataGroup to know
            // whether it was registered.
            return signal;

        }

        /// <summary>
        /// Same as the time-based overload, but X is a plain numeric axis starting at startX with
        /// step deltaX.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, double startX, double deltaX, DataType dataFormatTypeY)
        {
            Signal signal = new Signal(startX, deltaX, (int)valueCount, dataFormatTypeY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            return signal;
        }

        /// <summary>
        /// Forwards with temporaryYFile set to false.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY)
        {
            return AddSignal(name, valueCount, startTime, cycleTime, dataFormatTypeY, fileNameY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, false);
        }

        /// <summary>
        /// Builds a signal whose Y values come from a memory-mapped file described by element size,
        /// offset of the first element, offset to the next element, mask and shift. X is derived
        /// from the start time and the cycle time.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, bool temporaryYFile)
        {
            Stream yStream = null;

            // A file is mapped only when there is data. With a zero or negative count, yStream
            // stays null and the file is never touched.
            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            // The file layout arguments are passed on unchanged to the Signal constructor together
            // with the mapped stream.
            Signal signal = new Signal(startTime, cycleTime, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, false);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// Numeric-X counterpart of the file-backed time signal. The mapping and registration rules
        /// are the same.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, double Xstart, double deltaX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, bool temporaryYFile)
        {
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            Signal signal = new Signal(Xstart, deltaX, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, false);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// Forwards the sign-bit variant with temporaryYFile set to false.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY)
        {
            return AddSignal(name, valueCount, startTime, cycleTime, dataFormatTypeY, fileNameY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY, false);
        }

        /// <summary>
        /// Like the file-backed time signal, but passes signBitMaskY to the Signal constructor
        /// instead of the fixed false flag.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY, bool temporaryYFile)
        {
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            Signal signal = new Signal(startTime, cycleTime, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }

            return signal;
        }

        /// <summary>
        /// Numeric-X counterpart of the sign-bit variant. The mapping and CanAddToGroup rules are
        /// the same.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, double Xstart, double deltaX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ulong signBitMaskY, bool temporaryYFile)
        {
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            Signal signal = new Signal(Xstart, deltaX, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, signBitMaskY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }

            return signal;

        }

        /// <summary>
        /// In-memory signal with explicit X and Y data types and the given number of values.
        /// Neither axis is derived from a start value and a step.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DataType dataFormatTypeX, DataType dataFormatTypeY)
        {
            Signal signal = new Signal((int)valueCount, dataFormatTypeX, dataFormatTypeY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            return signal;
        }

        /// <summary>
        /// Empty signal with only data types. Without a count there is no size check, so it is
        /// always added.
        /// </summary>
        public Signal AddSignal(string name, DataType dataFormatTypeX, DataType dataFormatTypeY)
        {
            Signal signal = new Signal(dataFormatTypeX, dataFormatTypeY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            this.AddChannel(signal.Name, signal);
            return signal;
        }

        public Signal AddSignal(string name, long valueCount, DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong maskX, int shiftX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY)
        {
            return AddSignal(name, valueCount, dataFormatTypeX, fileNameX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX, dataFormatTypeY, fileNameY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, false, false);
        }

        /// <summary>
        /// Both X and Y are read from mapped files, each with its own layout and temporary flag.
        /// Both mappings are created only when valueCount is positive.
        /// </summary>
        public Signal AddSignal(string name, long valueCount, DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong maskX, int shiftX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, bool temporaryXFile, bool temporaryYFile)
        { 
            Stream xStream = null;
            Stream yStream = null;

            // X and Y are mapped together, so a zero count leaves both streams null.
            if (valueCount > 0L)
            {
                xStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameX, temporaryXFile);
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);
            }

            Signal signal = new Signal((int)valueCount, dataFormatTypeX, xStream, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            return signal;
        }

        /// <summary>
        /// Builds a signal from two existing vectors. If another signal in the group already uses
        /// vectorX as its X and that X is implicit, the new signal gets a copy so the two signals
        /// do not share one X object.
        /// </summary>
        public Signal AddSignal(NumericVector vectorX, NumericVector vectorY)
        {
            bool isImplicit = false;
            // The scan stops at the first signal whose X equals vectorX. Only that signal's
            // IsImplicit value decides whether a copy is made.
            foreach (DataObject channel in this)
            {
                Signal signal = channel as Signal;

                if (signal != null && signal.X == vectorX)
                {
                    isImplicit = vectorX.IsImplicit;
                    break;
                }
            }

            // The copy is made only when a matching signal was found and its X is implicit.
            // Otherwise the caller's vectorX is used directly.
            if (isImplicit)
            {
                vectorX = new NumericVector(vectorX);
            }

            // The name comes from the Signal constructor, and X and Y are not renamed here. There
            // is no size check, so the signal is always added.
            Signal newSignal = new Signal(vectorX, vectorY);
            AddChannel(newSignal.Name, newSignal);
            return newSignal;

        }

        /// <summary>
        /// File-backed classification signal with a numeric X axis. classificationType goes to the
        /// constructor, and otherwise it follows the same mapping, naming and size-check rules as
        /// AddSignal.
        /// </summary>
        public ClassificationSignal AddClassificationSignal(string name, long valueCount, double startX, double deltaX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, bool temporaryYFile, ClassificationType classificationType)
        {
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            ClassificationSignal signal = new ClassificationSignal(startX, deltaX, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, classificationType);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name)) { this.AddChannel(signal.Name, signal); }

            return signal;
        }

        /// <summary>
        /// In-memory block signal with a time-based X axis. Its size is checked with CanAddToGroup.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY)
        {
            BlockSignal signal = new BlockSignal(startTime, cycleTime, (int)valueCount, dataFormatTypeY);
            
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// In-memory block signal with a numeric X axis that starts at startX with step deltaX.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, double startX, double deltaX, DataType dataFormatTypeY)
        {
            BlockSignal signal = new BlockSignal(startX, deltaX, (int)valueCount, dataFormatTypeY);
            
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// Forwards with temporaryYFile set to false.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY)
        {
            return AddBlockSignal(name, valueCount, startTime, cycleTime, dataFormatTypeY, fileNameY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, false);
        }

        /// <summary>
        /// File-backed block signal with a time-based X axis. Unlike AddSignal, no mask or shift is
        /// passed, only element size and offsets.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, bool temporaryYFile)
        { 
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            BlockSignal signal = new BlockSignal(startTime, cycleTime, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }

            return signal;
        }

        /// <summary>
        /// One-dimensional classification matrix. The Z file name goes straight to the
        /// MatrixClassification constructor instead of being mapped here.
        /// </summary>
        public MatrixClassification AddMatrixClassification1D(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, int classCountY, double lowerLimitY, double upperLimitY, ClassificationType classificationType, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            // The count is narrowed to int before CanAddToGroup runs, as in the other builders.
            MatrixClassification matrixData = new MatrixClassification((int)valueCount, startTime, cycleTime, classCountY, lowerLimitY, upperLimitY, classificationType, fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ);
            matrixData.Name = name;
            matrixData.DataGroup = this;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(matrixData.Name, matrixData);
            }
            return matrixData;
        }

        /// <summary>
        /// FFT matrix with a time-based X axis and columnCountZ columns of Z data. The size check
        /// uses the X count.
        /// </summary>
        public MatrixFFT AddMatrixFft(string name, long valueCountX,
            DateTime startTime, TimeSpan cycleTime,
            double implicitStartReference, double implicitIncrementReference,
            DataType dataTypeZ, long columnCountZ, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            // A column count of zero or less returns null before anything is built, without
            // logging a warning.
            if (columnCountZ <= 0)
                return null;

            MatrixFFT matrixData = new MatrixFFT((int)valueCountX,
                                          startTime, cycleTime,
                                          implicitStartReference, implicitIncrementReference,
                                          (int)columnCountZ, fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ, dataTypeZ);
            matrixData.Name = name;
            matrixData.DataGroup = this;
            if (this.CanAddToGroup(valueCountX, name))
            {
                this.AddChannel(matrixData.Name, matrixData);
            }
            return matrixData;
        }

        /// <summary>
        /// FFT matrix with a numeric X axis and no column count argument.
        /// </summary>
        public MatrixFFT AddMatrixFft(string name, long valueCount,
            double startValue, double cycleValue,
            double implicitStartReference, double implicitIncrementReference,
            DataType dataTypeZ, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            // Here a missing X count, rather than a missing column count, makes the method return
            // null without adding anything.
            if (valueCount <= 0)
                return null;

            MatrixFFT matrixData = new MatrixFFT((int)valueCount,
                                              startValue, cycleValue,
                                              implicitStartReference, implicitIncrementReference,
                                              fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ, dataTypeZ);
            matrixData.Name = name;
            matrixData.DataGroup = this;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(matrixData.Name, matrixData);
            }
            return matrixData;
        }

        /// <summary>
        /// FFT matrix whose X values are read from their own file. It is rejected with null when
        /// columnCountZ is zero or less.
        /// </summary>
        public MatrixFFT AddMatrixFft(string name, long valueCountX,
            DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX,
            double implicitStartReference, double implicitIncrementReference,
            DataType dataTypeZ, int columnCountZ, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            if (columnCountZ <= 0)
                return null;

            MatrixFFT matrixData = new MatrixFFT((int)valueCountX,
                                          dataFormatTypeX, fileNameX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX,
                                          implicitStartReference, implicitIncrementReference,
                                          columnCountZ, fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ, dataTypeZ);
            matrixData.Name = name;
            matrixData.DataGroup = this;
            if (this.CanAddToGroup(valueCountX, name))
            {
                this.AddChannel(matrixData.Name, matrixData);
            }
            return matrixData;
        }

        /// <summary>
        /// Two-dimensional classification matrix. Class boundaries along both axes are described by
        /// implicit vectors with count, lower limit and class width.
        /// </summary>
        public MatrixClassificationCompound AddMatrixClassification2D(string name, long valueCount, DateTime startTime, TimeSpan cycleTime, ClassificationType classificationType, int classCount, double lowerLimit, double upperLimit, int classCountCompound, double lowerLimitCompound, double upperLimitCompound, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            // implicit Start Difference
            NumericVector implicitStartReference = new NumericVector(classCount, lowerLimit, (upperLimit - lowerLimit) / classCount);
            // The width is (upper - lower) / count in double arithmetic. Ten classes from 0 to 100
            // give start 0 and step 10. A count of 0 does not throw but gives an infinite or NaN
            // step.
            NumericVector implicitStartReferenceCompound = new NumericVector(classCountCompound, lowerLimitCompound, (upperLimitCompound - lowerLimitCompound) / classCountCompound);
            MatrixClassificationCompound matrixData = new MatrixClassificationCompound((int)valueCount, startTime, cycleTime, classificationType, implicitStartReference, implicitStartReferenceCompound, fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ);
            matrixData.Name = name;
            // The primary data matrix gets the channel name and this group at once, even if
            // CanAddToGroup later rejects the compound object.
            MatrixElement primaryDataMatrix = matrixData.PrimaryDataMatrix;
            primaryDataMatrix.Name = name;
            primaryDataMatrix.DataGroup = this;

            // Only the compound object goes through AddChannel. The primary matrix is linked to
            // the group but never registered as a channel.
            if (this.CanAddToGroup(valueCount, name))
            { 
                this.AddChannel(matrixData.Name, matrixData);
            }

            return matrixData;
        }

        /// <summary>
        /// Variant without a value count or time base. The size check is skipped and the matrix is
        /// always added.
        /// </summary>
        public MatrixClassificationCompound AddMatrixClassification2D(string name, ClassificationType classificationType, int classCount, double lowerLimit, double upperLimit, int classCountCompound, double lowerLimitCompound, double upperLimitCompound, string fileNameZ, ushort elementSizeZ, long offsetFirstElementZ, long offsetDeltaNextElementZ)
        {
            // implicit Start Difference
            NumericVector implicitStartReference = new NumericVector(classCount, lowerLimit, (upperLimit - lowerLimit) / classCount);
            NumericVector implicitStartReferenceCompound = new NumericVector(classCountCompound, lowerLimitCompound, (upperLimitCompound - lowerLimitCompound) / classCountCompound);
            MatrixClassificationCompound matrixData = new MatrixClassificationCompound(classificationType, implicitStartReference, implicitStartReferenceCompound, fileNameZ, elementSizeZ, offsetFirstElementZ, offsetDeltaNextElementZ);
            matrixData.Name = name;
            MatrixElement primaryDataMatrix = matrixData.PrimaryDataMatrix;
            primaryDataMatrix.Name = name;
            primaryDataMatrix.DataGroup = this;
            // The compound is registered after its primary matrix has been named and linked to the
            // group.
            this.AddChannel(matrixData.Name, matrixData);

            return matrixData;
        }

        /// <summary>
        /// Numeric-X counterpart of the file-backed block signal.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, double startX, double deltaX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, bool temporaryYFile)
        { 
            Stream yStream = null;

            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);

            BlockSignal signal = new BlockSignal(startX, deltaX, (int)valueCount, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// In-memory block signal with explicit X and Y data types.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, DataType dataFormatTypeX, DataType dataFormatTypeY)
        {
            BlockSignal signal = new BlockSignal((int)valueCount, dataFormatTypeX, dataFormatTypeY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            return signal;
        }

        public BlockSignal AddBlockSignal(string name, long valueCount, DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong maskX, int shiftX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY)
        {
            return AddBlockSignal(name, valueCount, dataFormatTypeX, fileNameX, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX, dataFormatTypeY, fileNameY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, false, false);
        }

        /// <summary>
        /// Block signal whose X and Y both come from mapped files. The X mask and shift are passed,
        /// but Y takes only element size and offsets.
        /// </summary>
        public BlockSignal AddBlockSignal(string name, long valueCount, DataType dataFormatTypeX, string fileNameX, ushort elementSizeX, long offsetFirstElementX, long offsetDeltaNextElementX, ulong maskX, int shiftX, DataType dataFormatTypeY, string fileNameY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, bool temporaryXFile, bool temporaryYFile)
        {
            Stream xStream = null;
            Stream yStream = null;

            if (valueCount > 0L)
            {
                xStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameX, temporaryXFile);
                yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);
            }

            BlockSignal signal = new BlockSignal((int)valueCount, dataFormatTypeX, xStream, elementSizeX, offsetFirstElementX, offsetDeltaNextElementX, maskX, shiftX, dataFormatTypeY, yStream, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// Builds a block signal from existing vectors. It keeps the name the constructor produced
        /// and renames only X, to that name plus ".X".
        /// </summary>
        public BlockSignal AddBlockSignal(NumericVector vectorX, BlockVector blockVectorY)
        {
            BlockSignal signal = new BlockSignal(vectorX, blockVectorY);
            string name = signal.Name;
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            this.AddChannel(signal.Name, signal);
            return signal;
        }

        /// <summary>
        /// Video signal with a time-based X axis. The video file is mapped without a temporary
        /// flag, and videoHandler goes to the BlockSignal, which uses DataType.VIDEO for Y.
        /// </summary>
        public BlockSignal AddVideoSignal(string name, long valueCount, DateTime startTime,
            TimeSpan cycleTime, string videoFileName, VideoHandler videoHandler)
        {
            Stream yStream = null;

            // As with other file-backed channels, the file is mapped only when frames exist.
            if (valueCount > 0L)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(videoFileName);

            BlockSignal signal = new BlockSignal((int)valueCount, startTime, cycleTime,
                videoFileName, CALVETIX.Shared.Types.DataType.VIDEO, yStream, videoHandler);

            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(signal.Name, signal);
            }
            
            return signal;
        }

        /// <summary>
        /// Video signal whose X axis is an existing vector. The frame count comes from
        /// xVector.Count, so an empty X leaves the video file unmapped.
        /// </summary>
        public BlockSignal AddVideoSignal(string name, NumericVector xVector, string videoFileName, VideoHandler videoHandler)
        {
            Stream yStream = null;

            if (xVector.Count > 0)
                yStream = FileReferenceHandler.Instance.CreateFileMapping(videoFileName);


            BlockSignal signal = new BlockSignal(xVector, videoFileName, CALVETIX.Shared.Types.DataType.VIDEO, yStream, videoHandler);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            if (this.CanAddToGroup(xVector.Count, name))
            {
                this.AddChannel(signal.Name, signal);
            }

            return signal;
        }

        /// <summary>
        /// Motion-video block signal. The file is always mapped, and the region from
        /// offsetFirstElementY to offsetEof is handed to a MotionBlockValueStore together with the
        /// handler.
        /// </summary>
        public BlockSignal AddMotionVideoSignal(string name, DateTime startTime,
            TimeSpan cycleTime, string fileName, MotionHandler motionHandler, long offsetFirstElementY, long offsetEof)
        {
            // There is no count here, so the mapping is created unconditionally and the signal is
            // always added.
            MemoryMappedFileStream yStream = FileReferenceHandler.Instance.CreateFileMapping(fileName);
            MotionBlockValueStore motionBlockValueStore = new MotionBlockValueStore(fileName, yStream,
                                                                                    motionHandler, offsetFirstElementY,
                                                                                    offsetEof);

            // The X axis comes from the start time and the cycle time. The Y values come entirely
            // from the motion store.
            BlockSignal signal = new BlockSignal(startTime, cycleTime, motionBlockValueStore);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";
            this.AddChannel(signal.Name, signal);
            return signal;
        }

        /// <summary>
        /// Block signal whose blocks vary in size and are stored between offsetFirstElementY and
        /// offsetEof. X is time-based from startTime and cycleTime, and sampleStep goes to the
        /// value store.
        /// </summary>
        public BlockSignal AddVariableSizedBlockSignal(string name, DateTime startTime, TimeSpan cycleTime, DataType dataFormatTypeY, string fileNameY, long offsetFirstElementY, long offsetEof, int sampleStep, bool temporaryYFile)
        {
            MemoryMappedFileStream yStream = FileReferenceHandler.Instance.CreateFileMapping(fileNameY, temporaryYFile);
            StreamVariableSizedBlockValueStore variableSizedBlockValueStore = new StreamVariableSizedBlockValueStore(
                offsetFirstElementY, offsetEof, false, sampleStep, yStream);

            BlockSignal signal = new BlockSignal(startTime, cycleTime, dataFormatTypeY, variableSizedBlockValueStore);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";

            this.AddChannel(signal.Name, signal);
            return signal;
        }

        /// <summary>
        /// Variable-sized block signal with no external time base. X is a U_INT64 store read from
        /// the same block store as Y.
        /// </summary>
        public BlockSignal AddVariableSizedBlockSignal(string name, DataType dataFormatTypeY, string fileName, long offsetFirstElementY, long offsetEof, int sampleStep, bool temporaryFile)
        {
            MemoryMappedFileStream yStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, false);

            // This store gets true for its boolean argument, while the time-based overload passes
            // false. The X store below reads from this same store.
            StreamVariableSizedBlockValueStore variableSizedBlockValueStore = new StreamVariableSizedBlockValueStore(offsetFirstElementY, offsetEof, true, sampleStep, yStream);
            // X and Y share one StreamVariableSizedBlockValueStore, so both read the same mapped
            // stream.
            VariableSizedBlockInt64ValueStore secondsStore = new VariableSizedBlockInt64ValueStore(variableSizedBlockValueStore);
            BlockSignal signal = new BlockSignal(DataType.U_INT64, secondsStore, dataFormatTypeY, variableSizedBlockValueStore);
            signal.Name = name;
            signal.Y.Name = name;
            signal.X.Name = name + ".X";

            this.AddChannel(signal.Name, signal);
            return signal;
        }


        /// <summary>
        /// In-memory implicit vector that starts at implicitStartValue and grows by
        /// implicitIncrementValue for each of valueCount values. It is the same NumericVector form
        /// used for the class axes of AddMatrixClassification2D.
        /// </summary>
        public NumericVector AddVector(string name, long valueCount, double implicitStartValue, double implicitIncrementValue)
        {
            NumericVector vector = new NumericVector((int)valueCount, implicitStartValue, implicitIncrementValue);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                AddChannel(vector.Name, vector);
            }
            return vector;
        }

        /// <summary>
        /// Implicit time vector that starts at implicitStartTime and grows by implicitIncrementTime
        /// per value.
        /// </summary>
        public NumericVector AddVector(string name, long valueCount, DateTime implicitStartTime, TimeSpan implicitIncrementTime)
        {
            NumericVector vector = new NumericVector((int)valueCount, implicitStartTime, implicitIncrementTime);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                AddChannel(vector.Name, vector);
            }
            return vector;
        }

        /// <summary>
        /// Vector of valueCount values of the given data type, without a file.
        /// </summary>
        public NumericVector AddVector(string name, long valueCount, DataType dataFormatType)
        {
            NumericVector vector = new NumericVector((int)valueCount, dataFormatType);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        public NumericVector AddVector(string name, long valueCount, DataType dataFormatType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift)
        {
            return this.AddVector(name, valueCount, dataFormatType, fileName, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, false);
        }

        /// <summary>
        /// File-backed vector. The file is mapped only when valueCount is positive, and the layout
        /// arguments go unchanged to the NumericVector constructor.
        /// </summary>
        public NumericVector AddVector(string name, long valueCount, DataType dataFormatType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, bool temporaryFile)
        {
            Stream dataStream = null;

            if (valueCount > 0L)
                dataStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, temporaryFile);

            NumericVector vector = new NumericVector((int)valueCount, dataFormatType, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        public NumericVector AddVector(string name, long valueCount, DataType dataFormatType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask)
        {
            return this.AddVector(name, valueCount, dataFormatType, fileName, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, false);
        }

        /// <summary>
        /// Sign-bit variant of the file-backed vector. The trailing false argument is passed to the
        /// constructor as written.
        /// </summary>
        public NumericVector AddVector(string name, long valueCount, DataType dataFormatType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, ulong mask, int shift, ulong signBitMask, bool temporaryFile)
        {
            Stream dataStream = null;

            if (valueCount > 0L)
                dataStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, temporaryFile);

            NumericVector vector = new NumericVector((int)valueCount, dataFormatType, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement, mask, shift, signBitMask, false);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        /// <summary>
        /// Empty vector of the given type. With no count to check, it is always added.
        /// </summary>
        public NumericVector AddVector(string name, DataType dataFormatType)
        {
            NumericVector vector = new NumericVector(dataFormatType);
            vector.Name = name;
            this.AddChannel(vector.Name, vector);
            
            return vector;
        }

        /// <summary>
        /// In-memory block vector with valueCount entries and a size check.
        /// </summary>
        public BlockVector AddBlockVector(string name, long valueCount)
        {
            BlockVector vector = new BlockVector((int)valueCount);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        public BlockVector AddBlockVector(string name, long valueCount, DataType dataType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement)
        {
            return this.AddBlockVector(name, valueCount, dataType, fileName, elementSize, offsetFirstElement, offsetDeltaNextElement, false);
        }

        /// <summary>
        /// File-backed block vector. The file is mapped only for a positive count.
        /// </summary>
        public BlockVector AddBlockVector(string name, long valueCount, DataType dataType, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, bool temporaryFile)
        {
            Stream dataStream = null;

            if (valueCount > 0L)
                dataStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, temporaryFile);

            BlockVector vector = new BlockVector((int)valueCount, dataType, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        /// <summary>
        /// Block vector whose elements vary in size and are stored between offsetFirstElement and
        /// offsetEof. The concrete vector type depends on dataType.
        /// </summary>
        public BlockVector AddVariableSizedBlockVector(string name, DataType dataType, string fileName, long offsetFirstElement, long offsetEof, int sampleToStorageRateFactor)
        {
            BlockVector vector;

            MemoryMappedFileStream yStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, false);
            StreamVariableSizedBlockValueStore variableSizedBlockValueStore = new StreamVariableSizedBlockValueStore(
                offsetFirstElement, offsetEof, false, sampleToStorageRateFactor, yStream);

            // Text types become a TextVector, PICTURE becomes a PictureVector, and any other type
            // becomes a plain BlockVector over the same store.
            if (dataType.IsText())
            {
                vector = new TextVector(dataType, variableSizedBlockValueStore);
            }
            else if (dataType == DataType.PICTURE)
            {
                vector = new PictureVector(variableSizedBlockValueStore);
            }
            else
            {
                vector = new BlockVector(dataType, variableSizedBlockValueStore);
            }

            vector.Name = name;
            this.AddChannel(vector.Name, vector);

            return vector;
        }

        /// <summary>
        /// Empty text vector. It is always added.
        /// </summary>
        public TextVector AddTextVector(string name)
        {
            TextVector vector = new TextVector();
            vector.Name = name;
            this.AddChannel(vector.Name, vector);
            return vector;
        }

        /// <summary>
        /// Text vector with valueCount entries and a size check.
        /// </summary>
        public TextVector AddTextVector(string name, long valueCount)
        {
            TextVector vector = new TextVector((int)valueCount);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        public TextVector AddTextVector(string name, long valueCount, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement)
        {
            return this.AddTextVector(name, valueCount, fileName, elementSize, offsetFirstElement, offsetDeltaNextElement, false);
        }

        /// <summary>
        /// File-backed text vector. The file is mapped only for a positive count.
        /// </summary>
        public TextVector AddTextVector(string name, long valueCount, string fileName, ushort elementSize, long offsetFirstElement, long offsetDeltaNextElement, bool temporaryFile)
        {
            Stream dataStream = null;

            if (valueCount > 0L)
                dataStream = FileReferenceHandler.Instance.CreateFileMapping(fileName, temporaryFile);

            TextVector vector = new TextVector((int)valueCount, dataStream, elementSize, offsetFirstElement, offsetDeltaNextElement);
            vector.Name = name;
            if (this.CanAddToGroup(valueCount, name))
            {
                this.AddChannel(vector.Name, vector);
            }
            return vector;
        }

        /// <summary>
        /// Wraps a shared X vector and the vectors that use it into one channel. The name is
        /// applied by AddChannel, not by the constructor.
        /// </summary>
        public SharedTimeComponentObject AddSharedTimeComponent(string name, NumericVector vectorX, List<INumericVector> vectors)
        {
            SharedTimeComponentObject sharedComponent = new SharedTimeComponentObject(vectorX, vectors);

            this.AddChannel(name, sharedComponent);

            return sharedComponent;
        }

        /// <summary>
        /// Reads dataSize bytes at offsetElement from the file and turns them into a numeric or
        /// text single value. The mapping is closed again before the value is registered, so the
        /// value keeps only the bytes it was given.
        /// </summary>
        public SingleValue AddSingleValue(string name, DataType dataFormatType, string fileName, long dataSize, long offsetElement)
        {
            SingleValue singleValue;
            // A dataSize above int.MaxValue fails here or in the int cast when reading. Only
            // FLOAT64 and TEXT are accepted.
            byte[] buffer = new byte[dataSize];
            // The mapping is opened without a temporary flag and is released in the finally block.
            MemoryMappedFileStream dataStream = FileReferenceHandler.Instance.CreateFileMapping(fileName);

            // try/finally makes sure CloseFileMapping runs even when the type is unsupported and
            // the switch throws.
            try
            {
                // Positions the mapped stream at the element and fills the buffer from index 0
                // with dataSize bytes.
                dataStream.Seek(offsetElement, SeekOrigin.Begin);
                dataStream.Read(buffer, 0, (int)dataSize);
                switch (dataFormatType)
                {
                    case DataType.FLOAT64 :
                        singleValue = new NumericSingleValue(buffer);
                        break;
                    case DataType.TEXT :
                        singleValue = new TextSingleValue(buffer);
                        break;
                    default:
                        {
                            // Debug builds stop at the assertion. Every build then throws, so no
                            // channel is added for other types.
                            Debug.Assert(false);
                            throw new InvalidOperationException();
                        }
                }
            }
            finally
            {
                // Runs on both the normal and the failing path, so the mapping is released whether
                // or not a value was built.
                FileReferenceHandler.Instance.CloseFileMapping(dataStream);
            }

            // Naming and registration happen only after a value was built successfully.
            singleValue.Name = name;
            this.AddChannel(singleValue.Name, singleValue);

            return singleValue;
        }

        /// <summary>
        /// Merges the current group with another one created by the supplied list. The new list items are compared based on their <see cref="DataNode.Reference"/> property with the channels of the current group. 
        /// When the <see cref="DataNode.Reference"/> property differs a new channel is created. Otherwise both channels are merged and the newly created channel is removed.
        /// </summary>
        /// <param name="newSourceDataObjects">Items for import.</param>
        /// <param name="continuousTimeChannel">Import as continuous time channel.</param>
        /// <param name="supportForAutoSplit">Auto split files or log files.</param>
        public void Merge(List<DataObject> newSourceDataObjects, bool continuousTimeChannel, bool supportForAutoSplit = false)
        {
            // Auto-split mode stays on unless two or more of the source files are marked AutoSplit
            // false. For flags [true, false, true] the count reaches 1 and it stays on. For
            // [false, false] the count reaches 2 and it is switched off.
            bool autoSplit = false;
            if (supportForAutoSplit)
            {
                autoSplit = true;
                // Counts source files marked AutoSplit false, and leaves the loop as soon as a
                // second one is found.
                int noAutoSplitFiles = 0;
                foreach (SourceFileInfo sof in SourceInfo.SourceFiles)
                {
                    // Only files marked AutoSplit false count. A single such file still allows
                    // auto-split mode.
                    if (sof.AutoSplit == false)
                    {
                        noAutoSplitFiles++;
                        if (noAutoSplitFiles > 1)
                        {
                            autoSplit = false;
                            break;
                        }
                    }
                }
            }

            // Continuous-time merging is used only without auto-split. With auto-split on, the
            // plain merge below runs even if continuousTimeChannel is set.
            if (continuousTimeChannel && (autoSplit == false))
            {
                MergeContinuousTime(newSourceDataObjects);
                return;
            }

            DataObject existingDataObject;
            // The imported objects are expected to be in this group already, because each one is
            // removed with DeleteChannel at the end of its iteration.
            foreach (DataObject newDataObject in newSourceDataObjects)
            {
                // TryGetChannel returns the first channel with that name in map order. The Id
                // comparison skips the case where that channel is the imported object itself.
                if (this.TryGetChannel(newDataObject.Name, out existingDataObject) && existingDataObject.Id != newDataObject.Id)
                {
                    if (!string.IsNullOrEmpty(existingDataObject.Reference) && !string.IsNullOrEmpty(newDataObject.Reference) && existingDataObject.Reference != newDataObject.Reference)
                    {
                        // if channel names are equal but reference properties differ they are handled as two separate entities
                        continue;
                    }

                    // The merge is chosen by the pair of types: Signal with Signal, BlockSignal
                    // with BlockSignal, or NumericVector appended as a segment. Any other pairing
                    // merges nothing.
                    if (MergeTool.CheckMergeConditions(existingDataObject, newDataObject))
                    {
                        // Signals and block signals get the autoSplit flag. Vectors are simply
                        // appended with AddSegment.
                        if (existingDataObject is Signal && newDataObject is Signal)
                            (existingDataObject as Signal).Merge(newDataObject as Signal, autoSplit);
                        else if (existingDataObject is BlockSignal && newDataObject is BlockSignal)
                            (existingDataObject as BlockSignal).Merge(newDataObject as BlockSignal, autoSplit);
                        else if (existingDataObject is NumericVector && newDataObject is NumericVector)
                            (existingDataObject as NumericVector).AddSegment(newDataObject as NumericVector);
                    }
                    
                    // The imported object is deleted even when CheckMergeConditions fails, so a
                    // duplicate that cannot be merged is discarded. Only a differing Reference
                    // keeps it. While the script recorder is active, each delete is also recorded.
                    this.DeleteChannel(newDataObject);
                }
            }
        }

        /// <summary>
        /// Merges the current group with another one created by the supplied list. Signals without explicit time base are only handled if the current dataGroup already has a signal with that name.
        /// Fitting means the starting sample is nearly the next sample after the ending of time base data group.
        /// In this case they are merged without time gaps filled with invalid values. 
        /// </summary>
        /// <param name="newSourceDataObjects">Items for import.</param>
        private void MergeContinuousTime(List<DataObject> newSourceDataObjects)
        {
            //compute maximum gap time
            double deltaForTimeMatching = double.MinValue;
            // Maps an existing channel's Id to the index where its imported counterpart should go.
            // The second pass merges only signals that got an entry here.
            Dictionary<int, int> indexDictionary = new Dictionary<int, int>();
            foreach (DataObject newDataObject in newSourceDataObjects)
            {
                DataObject existingDataObject;
                if (this.TryGetChannel(newDataObject.Name, out existingDataObject) && existingDataObject.Id != newDataObject.Id)
                {
                    // Only Signal and BlockSignal pairs have X vectors to compare. Plain vectors
                    // leave both null and are handled only in the second pass.
                    NumericVector existingVectorX = null;
                    NumericVector newVectorX = null;
                    if (existingDataObject is Signal && newDataObject is Signal)
                    {
                        existingVectorX = (existingDataObject as Signal).X;
                        newVectorX = (newDataObject as Signal).X;
                    }
                    else if (existingDataObject is BlockSignal && newDataObject is BlockSignal)
                    {
                        existingVectorX = (existingDataObject as BlockSignal).X;
                        newVectorX = (newDataObject as BlockSignal).X;
                    }
                    if (existingVectorX != null && newVectorX != null)
                    {
                        bool isContinousInsertion;
                        // A negative index means the new X range cannot be placed next to the
                        // existing one, and the channel gets no entry.
                        int insertionIndex = TimeRangeTool.GetInsertionIndex(existingVectorX, newVectorX, false, out isContinousInsertion);
                        if (insertionIndex >= 0)
                        {
                            // nominalDeltaX is used as a rate, and its inverse is the sample
                            // period in seconds. A rate of 100 gives 0.01 s. NaN means no usable
                            // rate, and the channel is skipped.
                            double nominalDeltaX = TimeRangeTool.GetSampleRateOfNumericObject(existingVectorX);
                            if (!double.IsNaN(nominalDeltaX))
                            {
                                indexDictionary.Add(existingDataObject.Id, insertionIndex);
                                NumericVector vectorContainingEarlierValues = existingVectorX;
                                NumericVector vectorContainingLaterValues = newVectorX;

                                // Index 0 means the imported data comes before the existing data,
                                // so the two vectors swap roles for the gap calculation.
                                if (insertionIndex == 0)
                                {
                                    vectorContainingEarlierValues = newVectorX;
                                    vectorContainingLaterValues = existingVectorX;
                                }
                                // Looks backwards from the last sample of the earlier vector for a
                                // valid value, so invalid trailing samples do not shift the end
                                // point.
                                int lastValidIndex = MonotonIndexFinder.GetBorderingValidValue(vectorContainingEarlierValues, vectorContainingEarlierValues.Count - 1, SearchType.CrossingPrevious);
                                // The expected start of the later data is one sample period after
                                // the last valid earlier sample, converted into internal time
                                // units.
                                long expectedSampleTimestamp = TimeTool.DateTimeToInternalTime(vectorContainingEarlierValues.GetValueAsDateTime(lastValidIndex).AddSeconds((1.0 / nominalDeltaX)));

                                // Looks forward from index 0 of the later vector for the first
                                // valid sample.
                                int firstValidIndex = MonotonIndexFinder.GetBorderingValidValue(vectorContainingLaterValues, 0, SearchType.CrossingNext);
                                long sampleTimestamp = TimeTool.DateTimeToInternalTime(vectorContainingLaterValues.GetValueAsDateTime(firstValidIndex));

                                // Keeps the largest difference between expected and actual start
                                // across all merged signals. Because the start value is
                                // double.MinValue, any real difference replaces it, and every
                                // signal in indexDictionary has contributed at least once.
                                deltaForTimeMatching = Math.Max(expectedSampleTimestamp - sampleTimestamp, deltaForTimeMatching);
                            }
                        }
                    }
                }
            }

            // The second pass performs the merges. Only this pass skips channels whose References
            // differ, as the plain Merge does.
            foreach (DataObject newDataObject in newSourceDataObjects)
            {
                DataObject existingDataObject;
                if (this.TryGetChannel(newDataObject.Name, out existingDataObject) && existingDataObject.Id != newDataObject.Id)
                {
                    if (!string.IsNullOrEmpty(existingDataObject.Reference) && !string.IsNullOrEmpty(newDataObject.Reference) && existingDataObject.Reference != newDataObject.Reference)
                    {
                        // if channel names are equal but reference properties differ they are handled as two separate entities
                        continue;
                    }

                    // Merging still requires CheckMergeConditions. When it fails, nothing is
                    // merged, but the imported object is still deleted below.
                    if (MergeTool.CheckMergeConditions(existingDataObject, newDataObject))
                    {
                        // Plain vectors are appended as a segment without any gap handling.
                        if (existingDataObject is NumericVector && newDataObject is NumericVector)
                            (existingDataObject as NumericVector).AddSegment(newDataObject as NumericVector);
                        else
                        {
                            int insertionIndex;
                            // Signals without an insertion index from the first pass are not
                            // merged, but they are still deleted at the end.
                            if (indexDictionary.TryGetValue(existingDataObject.Id, out insertionIndex))
                            {
                                if (existingDataObject is Signal && newDataObject is Signal)
                                    (existingDataObject as Signal).Merge(newDataObject as Signal, insertionIndex, deltaForTimeMatching);
                                else if (existingDataObject is BlockSignal && newDataObject is BlockSignal)
                                    (existingDataObject as BlockSignal).Merge(newDataObject as BlockSignal, insertionIndex, deltaForTimeMatching);
                            }
                        }
                    }

                    // As in Merge, every imported object with a same-named counterpart is removed
                    // from the group, whether merged or not.
                    this.DeleteChannel(newDataObject);
                }
            }
        }

        /// <summary>
        /// Returns null instead of throwing when no channel has that name. Only the first match is
        /// returned.
        /// </summary>
        public override DataObject GetChannel(string channelName)
        {
            DataObject channel;
            if (!this.TryGetChannel(channelName, out channel))
                return null;

            return channel;
        }

        /// <summary>
        /// Returns false when the name is unknown. Otherwise it deletes the first channel with that
        /// name.
        /// </summary>
        public override bool DeleteChannel(string channelName)
        {
            DataObject dataObject;
            if (!this.TryGetChannel(channelName, out dataObject))
                return false;

            return DeleteChannel(dataObject);
        }

        /// <summary>
        /// Removes the object from the map, clears its group link and sends a deletion
        /// notification. It always returns true.
        /// </summary>
        public override bool DeleteChannel(DataObject dataObject)
        {
            // The command is recorded before removal, while the object can still produce its
            // hierarchy script code in CommandToVBScriptCode.
            if (CALVETIX.Shared.ScriptRecorder.RecorderActive)
            {
                object[] args = { dataObject };
                this.RecordCommand("DeleteChannel", args);
            }

            // Removal from the map comes first, so lookups and enumeration no longer see the
            // channel when listeners are notified.
            this.channelIdArray.Remove(dataObject);
            // Clears the back-reference that AddChannel set.
            dataObject.DataGroup = null;

            dataObject.RegisterRemovedFromDataGroup();
            this.RegisterChangeForNotification(DataNode.Change.CreateForModification(new DataNode.DataModificationDetails(DataNode.DataModificationCategory.Deletion)));
            this.FireNodeChange();
            return true;
        }

        public bool ContainsChannel(string channelName)
        {
            DataObject dataObject;
            return TryGetChannel(channelName, out dataObject);
        }

        /// <summary>
        /// Linear scan with ordinal, case-sensitive name comparison. When names are duplicated, the
        /// first channel in map order is returned.
        /// </summary>
        public override bool TryGetChannel(string channelName, out DataObject channel)
        {
            channel = null;

            // The scan stops at the first match, so later channels with the same name are
            // reachable only by id or reference.
            foreach (DataObject dataObject in this.channelIdArray)
            {
                if (channelName == dataObject.Name)
                {
                    channel = dataObject;
                    break;
                }
            }

            return channel != null;
        }

        /// <summary>
        /// Finds a channel by id if the id is usable and the name matches. Otherwise it searches by
        /// name and prefers a channel whose Reference also matches.
        /// </summary>
        public override DataObject TryGetChannelByIdAndName(int searchId, string searchName, string searchReference = null)
        {
            DataObject channelWithId;
            // Ids 0 and -1 count as unset and go straight to the name search. An id hit whose name
            // differs also falls through to the name search.
            if (searchId != 0 && searchId != -1 && this.channelIdArray.TryGetValue(searchId, out channelWithId) && //searchId has been set valid and found a dataobject
                string.Compare(channelWithId.Name, searchName) == 0) //and the name is matching - so this is our dataObject
            {
                return channelWithId;
            }
            else //search the collection for the first dataobject with matching name and reference (if supplied)
            {
                // The empty-name check applies only to the name search. An id hit with an empty
                // name has already been returned above.
                if (string.IsNullOrEmpty(searchName))
                {
                    // Invalid input
                    return null;
                }

                DataObject channelWithName = null;
                // With no searchReference, the first channel with that name wins.
                foreach (DataObject dataObject in channelIdArray)
                {
                    if (string.Compare(dataObject.Name, searchName) == 0)
                    {
                        // An exact Reference match returns at once. The comparison is
                        // culture-sensitive but case-sensitive.
                        if (string.IsNullOrEmpty(searchReference) || string.Compare(dataObject.Reference, searchReference) == 0)
                        {
                            return dataObject;
                        }
                        else
                        {
                            // Remembers a same-named channel with another Reference. The variable
                            // is overwritten on each such match, so the last one is kept.
                            channelWithName = dataObject;
                        }
                    }
                }
                // A fallback when no Reference matched. For channels A with reference r1 and A
                // with reference r2, a search for A with reference r3 returns the second A. It
                // returns null if the name is not found.
                return channelWithName;
            }
        }

        /// <summary>
        /// Enumerates the channel map directly, so the order is the map's order. Merge and
        /// AddSignal(vectorX, vectorY) rely on this through foreach over this.
        /// </summary>
        public override IEnumerator<DataObject> GetEnumerator()
        {
            return this.channelIdArray.GetEnumerator();
        }

        /// <summary>
        /// Detaches each channel from its parent and clears its data. The channels stay in the map,
        /// so ChannelCount does not change.
        /// </summary>
        public void Close()
        {
            foreach (DataObject d in this)
            {
                d.Parent = null;
                // Clear runs after Parent is reset.
                d.Clear();
            }
        }

        /// <summary>
        /// Returns a cached SharedTimeComponentView built over this group. With refresh set, the
        /// old view is disposed and a new one is built from the current channels.
        /// </summary>
        public override IDataObjectCollection GetSharedTimeComponentView(bool refresh)
        {
            if (this.sharedTimeComponentView != null)
            {
                // The view should be computed only once, except if a refresh is required
                if (refresh)
                {
                    this.sharedTimeComponentView.Dispose();
                    this.sharedTimeComponentView = null;
                }

            }
            // The null-coalescing assignment creates the view only when none exists or the refresh
            // has just cleared it.
            return (this.sharedTimeComponentView = this.sharedTimeComponentView ?? new SharedTimeComponentView(this));
        }

        public override bool CanDelete()
        {
            return true;
        }

        /// <summary>
        /// Removes this group.
        /// </summary>
        public override void EditDelete()
        {
            // A detached group has no pool to remove it from, so the call does nothing.
            if (this.DataPool != null)
            {
                this.DataPool.DeleteGroup(this);
            }
        }

        /// <summary>
        /// Base notifications are flushed before those of each channel, so the group's own pending
        /// changes go out first.
        /// </summary>
        internal override void NotifyPendingChangesRecursively()
        {
            base.NotifyPendingChangesRecursively();
            foreach (DataObject dataObject in this.channelIdArray)
            {
                dataObject.NotifyPendingChangesRecursively();
            }
        }

        protected internal override DataNode.ModifiedEntityType ModifiedEntitiesTypes
        {
            get
            {
                // Combines the group's own flags with those of every channel by bitwise OR. An
                // empty group reports only the base flags.
                return this.channelIdArray.Aggregate(base.ModifiedEntitiesTypes, (current, dataObject) => current | dataObject.ModifiedEntitiesTypes);
            }
        }

        internal override bool IsChangeTrackingEnabled
        {
            set
            {
                // The base is set first and then each existing channel. Channels added later take
                // the flag in AddChannel.
                base.IsChangeTrackingEnabled = value;

                foreach (DataObject dataObject in this.channelIdArray)
                {
                    dataObject.IsChangeTrackingEnabled = value;
                }
            }
        }

        public override void MarkAsUnmodified()
        {
            // Clears the group's own modified state and then that of each channel.
            base.MarkAsUnmodified();

            foreach (DataObject dataObject in this.channelIdArray)
            {
                dataObject.MarkAsUnmodified();
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Tree icon shown for storage groups.
        /// </summary>
        protected override Image DefaultSymbol
        {
            get { return CachedBitmapResources.StorageGroup16; }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Checks whether a value count fits into an int32.
        /// </summary>
        /// <param name="valueCount">Value count.</param>
        /// <param name="channelName">Name of resulting data object (channel). Used for error message.</param>
        /// <returns><code>true</code> if the supplied <code>valueCount</code> fits into an int32.</returns>
        private bool CanAddToGroup(long valueCount, string channelName)
        {
            // Counts above int.MaxValue are rejected: 2147483648 fails and 2147483647 passes. A
            // warning goes to the output window and to the trace. Zero and negative counts pass.
            if (valueCount > int.MaxValue)
            {
                string errorMessage = string.Format(Resources.WARNING_NOT_ADD_TO_GROUP_CHANNEL_EXCEEDING_MAX_INT, channelName);
                LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Warning, errorMessage, this.Name);
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "DataGroup.CanAdd", errorMessage);
                return false;
            }
            return true;
        }

        #endregion

        #region Implementation of ICommandSink

        /// <summary>
        /// Turns a recorded command into VBScript that uses hier as the object path. Unknown
        /// commands give an empty string.
        /// </summary>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            // Stays empty for unknown commands and for a DeleteChannel whose object has no
            // hierarchy code.
            string commandCode = string.Empty;
            switch (command)
            {
                // Expects parameters in this order: port name, TrafficType, range. The TrafficType
                // is written as its integer value, for example Call
                // <hier>.ConvertTrafficData("P1", 2, <range>).
                case "TrafficToSignal":
                    string portName = parameter[0].ToString();
                    string dataType = ((int)(TrafficType)parameter[1]).ToString();
                    string rangeString = parameter[2].ToString();
                    commandCode = "Call " + hier + ".ConvertTrafficData(\"" + portName + "\", " + dataType + ", " + rangeString + ")";
                    break;

                // Same first three parameters plus an ActiveImporterSignalMap whose entries become
                // a VBScript string array.
                case "TrafficToSelectedSignals":
                    portName = parameter[0].ToString();
                    dataType = ((int)(TrafficType)parameter[1]).ToString();
                    rangeString = parameter[2].ToString();
                    ActiveImporterSignalMap map = (ActiveImporterSignalMap)parameter[3];

                    string signals = string.Empty;
                    int signalCount = 0;
                    // Each key is joined with its channels by semicolons. The map {S1: [c1, c2],
                    // S2: []} gives signals(0) = "S1;c1;c2" and signals(1) = "S2".
                    foreach (string key in map.Keys)
                    {
                        string signalWithChannels = key;
                        foreach (string channel in map[key])
                        {
                            signalWithChannels += ";" + channel;
                        }
                        signals += "signals(" + signalCount + ") = \"" + signalWithChannels + "\"\r\n";
                        signalCount++;
                    }

                    // The redim has to come before the assignments, and its upper bound is the
                    // last index, so two entries give redim signals(1).
                    signals = "redim signals(" + (signalCount - 1) + ")\r\n" + signals;

                    commandCode = string.Concat(signals, "Call " + hier + ".ConvertTrafficDataSignals(\"" + portName + "\", " + dataType + ", " + rangeString + ", VbScriptArrayToStringArray(signals))");
                    break;

                // Uses the deleted object's hierarchy script code. An empty code leaves the
                // command empty.
                case "DeleteChannel":
                    string dataObject = (parameter[0] as DataObject).HierarchieToScriptCode();
                    if (!string.IsNullOrEmpty(dataObject))
                        commandCode = "Call " + hier + ".DeleteDataObject(" + dataObject + ")";
                    break;
            }
            return commandCode;
        }
        #endregion
    }
}
