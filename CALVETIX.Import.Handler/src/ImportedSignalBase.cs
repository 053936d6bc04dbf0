/*
 * Holds the editable properties of one imported signal, such as bit layout, data type, physical
 * range, scaling, DAQ assignment and multiplexer details, and sets their defaults in the
 * constructor. CompareSignalProperties raises one Mixed flag per property for each difference from
 * another signal. Outside the constructor the flags are only ever raised, so comparing one
 * instance against several signals collects every difference. Name is derived from SignalKey or
 * DisplayIdentifier by AdaptName. The DaqList and SamplingRateString setters read the parent
 * protocol's DAQ lists. Bus signals push their rate and cyclic flag to the sibling signals of
 * their parent message.
 */
using System.Collections.Generic;
using System.Linq;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using CALVETIX.Shared.Base;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Basisklasse für importierte Signal
    /// </summary>
    public abstract class ImportedSignalBase : ImportedParamObject, IImportedDialogSignal
    {
        /// <summary>
        /// Backing field for SignalKey. A subclass that writes it directly skips the Name update
        /// that the SignalKey setter performs.
        /// </summary>
        protected string signalKey;
        /// <summary>
        /// Shared default for every instance: an unnamed Polling list. All signals point at this
        /// same object until DaqList or SamplingRateString assigns another list.
        /// </summary>
        private static readonly ImportedDialogDaqList Characteristics = new ImportedDialogDaqList(string.Empty, DaqType.Polling);
        /// <summary>
        /// Backing field for DaqList. The SamplingRateString setter writes it directly and so
        /// bypasses the checks in the DaqList setter.
        /// </summary>
        private ImportedDialogDaqList daqList = Characteristics;
        /// <summary>
        /// Read by AdaptName. It starts false, so Name follows SignalKey until
        /// UseDisplayIdentifierAsName is set.
        /// </summary>
        private bool useDisplayIdentifierAsName;

        /// <summary>
        /// Starts as a factor/offset scaling, which Gain and Offset read and write through.
        /// </summary>
        public IScaling OptScaling { get; set; } = new FactorOffsetScaling();
        /// <summary>
        /// Each Mixed flag is raised by CompareSignalProperties when the compared signal differs in
        /// the matching property. The constructor is the only code here that sets a flag back to
        /// false.
        /// </summary>
        public bool NameMixed { get; set; }
        public bool SignalKeyMixed { get; set; }
        public bool DisplayIdentifierMixed { get; set; }
        public bool BitCountMixed { get; set; }
        public bool BitMaskMixed { get; set; }
        public bool ByteOrderMixed { get; set; }
        public bool DataTypeMixed { get; set; }
        public bool PhysMaxMixed { get; set; }
        public bool PhysMinMixed { get; set; }
        public bool SamplingRateMixed { get; set; }
        public bool StartBitMixed { get; set; }
        public bool UnitMixed { get; set; }
        public bool GainMixed { get; set; }
        public bool OffsetMixed { get; set; }
        public bool IsSignedMixed { get; set; }
        public bool DigitsAfterDecimalPointMixed { get; set; }
        public bool DataDirectionMixed { get; set; }
        public bool CompuTabMixed { get; set; }
        public bool CompuVTabRangeMixed { get; set; }
        public bool InitialValueMixed { get; set; }
        public bool UseInitialValueMixed { get; set; }
        public bool CompuMethodMixed { get; set; }
        public bool MultiplexerTypeMixed { get; set; }
        public bool MultiplexerStartBitMixed { get; set; }
        public bool MultiplexerBitCountMixed { get; set; }
        public bool MultiplexerByteOrderMixed { get; set; }
        public bool MultiplexerSignalKeyMixed { get; set; }
        public bool MultiplexerValuesMixed { get; set; }
        /// <summary>
        /// Get-only, but the copy constructor replaces it with a fresh list.
        /// CompareSignalProperties compares it as an unordered collection after a count check.
        /// </summary>
        public IList<uint> MultiplexerValues { get; } = new List<uint>();

        protected ImportedSignalBase(string n, string k)
            : base()
        {
            // SignalKey must be set first because its setter calls AdaptName, which overwrites
            // Name with the key. The Name assignment that follows restores n. Swapping the two
            // lines would leave Name equal to k.
            SignalKey = k;
            Name = n;
            // New signals start inactive, as inputs, with no unit, comment or display identifier.
            Active = false;
            // Default layout: 16 bits in Motorola order, starting at bit 0, with every mask bit
            // set.
            BitCount = 16;
            BitMask = ulong.MaxValue;
            ByteOrder = ByteOrder.MOTOROLA;
            Comment = string.Empty;
            DataType = DataType.UNDEFINED;
            // The physical range defaults to 0 to 1.
            PhysMax = 1;
            PhysMin = 0;
            SamplingRate = 0;
            StartBit = 0;
            Unit = string.Empty;
            DigitsAfterDecimalPoint = -1;
            DisplayIdentifier = string.Empty;
            DataDirection = DataDirection.INPUT;
            // An empty array rather than null, because AreByteArraysEqual reads Length on both
            // arrays.
            InitialValue = new byte[] { };
            UseInitialValue = false;
            // All Mixed flags listed here start cleared. The multiplexer flags and
            // CompuMethodMixed are not listed and keep their default value, false.
            NameMixed = false;
            SignalKeyMixed = false;
            DisplayIdentifierMixed = false;
            BitCountMixed = false;
            BitMaskMixed = false;
            ByteOrderMixed = false;
            DataTypeMixed = false;
            PhysMaxMixed = false;
            PhysMinMixed = false;
            SamplingRateMixed = false;
            StartBitMixed = false;
            UnitMixed = false;
            GainMixed = false;
            OffsetMixed = false;
            IsSignedMixed = false;
            DigitsAfterDecimalPointMixed = false;
            DataDirectionMixed = false;
            CompuTabMixed = false;
            CompuVTabRangeMixed = false;
            InitialValueMixed = false;
            UseInitialValueMixed = false;
        }

        /// <summary>
        /// Copies another signal through the main constructor, so the copy gets the source's Name
        /// and SignalKey and then its remaining properties. SignalType, IsDaqListFixed, DaqList,
        /// UseDisplayIdentifierAsName, the Create flags and the Mixed flags are not copied and keep
        /// their defaults.
        /// </summary>
        protected internal ImportedSignalBase(ImportedSignalBase sig)
            : this(sig.Name, sig.SignalKey)
        {
            Active = sig.Active;
            BitCount = sig.BitCount;
            BitMask = sig.BitMask;
            ByteOrder = sig.ByteOrder;
            Comment = sig.Comment;
            DataType = sig.DataType;
            PhysMax = sig.PhysMax;
            PhysMin = sig.PhysMin;
            SamplingRate = sig.SamplingRate;
            // Cyclic is copied as a plain value, without the sibling propagation that SignalCyclic
            // performs.
            Cyclic = sig.Cyclic;
            StartBit = sig.StartBit;
            Unit = sig.Unit;
            DisplayIdentifier = sig.DisplayIdentifier;
            // Gain and Offset are written into this instance's default scaling object. The
            // OptScaling assignment below then replaces that object with the source's.
            Gain = sig.Gain;
            Offset = sig.Offset;
            DigitsAfterDecimalPoint = sig.DigitsAfterDecimalPoint;
            DataDirection = sig.DataDirection;
            // OptScaling is assigned by reference, so both signals use the same scaling object
            // afterwards. Changing Gain, Offset or a table through one signal shows through the
            // other.
            OptScaling = sig.OptScaling;
            VTabIdentifier = sig.VTabIdentifier;
            // The byte array is also shared by reference, not copied.
            InitialValue = sig.InitialValue;
            UseInitialValue = sig.UseInitialValue;
            CompuMethod = sig.CompuMethod;
            // Multiplexer details are copied only when the source implements the
            // multiplexed-signal interface. Otherwise they keep their defaults.
            IImportedMultiplexedSignal importedMuxSig = sig as IImportedMultiplexedSignal;
            if (importedMuxSig != null)
            {
                MultiplexerType = importedMuxSig.MultiplexerType;
                MultiplexerStartBit = importedMuxSig.MultiplexerStartBit;
                MultiplexerBitCount = importedMuxSig.MultiplexerBitCount;
                MultiplexerByteOrder = importedMuxSig.MultiplexerByteOrder;
                MultiplexerSignalKey = importedMuxSig.MultiplexerSignalKey;
                // A new list, filled value by value, so the copy's multiplexer values are
                // independent of the source's.
                MultiplexerValues = new List<uint>();
                foreach (uint value in importedMuxSig.MultiplexerValues)
                {
                    AddMultiplexerValue(value);
                }
            }
        }

        /// <summary>
        /// Compares this signal with sig property by property and raises the matching Mixed flag
        /// for each difference. No flag is cleared here. Doubles such as PhysMin, PhysMax, Gain and
        /// Offset are compared exactly. sig must be non-null and so must both OptScaling values,
        /// because TransformationMode is read on each.
        /// </summary>
        public virtual void CompareSignalProperties(ImportedSignalBase sig)
        {
            if (BitCount != sig.BitCount)
            {
                BitCountMixed = true;
            }
            if (BitMask != sig.BitMask)
            {
                BitMaskMixed = true;
            }
            if (ByteOrder != sig.ByteOrder)
            {
                ByteOrderMixed = true;
            }
            if (DataType != sig.DataType)
            {
                DataTypeMixed = true;
            }
            if (IsSigned != sig.IsSigned)
            {
                IsSignedMixed = true;
            }
            if (PhysMin != sig.PhysMin)
            {
                PhysMinMixed = true;
            }
            if (PhysMax != sig.PhysMax)
            {
                PhysMaxMixed = true;
            }
            if (SamplingRate != sig.SamplingRate)
            {
                SamplingRateMixed = true;
            }
            if (StartBit != sig.StartBit)
            {
                StartBitMixed = true;
            }
            // Unit, Name, SignalKey and DisplayIdentifier use string equality, so null and empty
            // count as different.
            if (Unit != sig.Unit)
            {
                UnitMixed = true;
            }
            if (Name != sig.Name)
            {
                NameMixed = true;
            }
            if (SignalKey != sig.SignalKey)
            {
                SignalKeyMixed = true;
            }
            if (DisplayIdentifier != sig.DisplayIdentifier)
            {
                DisplayIdentifierMixed = true;
            }
            if (Gain != sig.Gain)
            {
                GainMixed = true;
            }
            if (Offset != sig.Offset)
            {
                OffsetMixed = true;
            }
            // This check and the next treat a null and an empty VTabIdentifier alike. A flag is
            // raised when only one side has an identifier, or when this side's identifier differs
            // from sig's by ordinal comparison. Example: "A" against null hits both checks, while
            // null against "" hits neither.
            if (string.IsNullOrEmpty(this.VTabIdentifier) != string.IsNullOrEmpty(sig.VTabIdentifier))
            {
                CompuVTabRangeMixed = true;
            }
            if (!string.IsNullOrEmpty(this.VTabIdentifier) && ! this.VTabIdentifier.Equals(sig.VTabIdentifier))
            {
                CompuVTabRangeMixed = true;
            }
            if (DigitsAfterDecimalPoint != sig.DigitsAfterDecimalPoint)
            {
                DigitsAfterDecimalPointMixed = true;
            }
            if (DataDirection != sig.DataDirection)
            {
                DataDirectionMixed = true;
            }
            // A different transformation mode marks both table flags as mixed and skips the
            // detailed table comparison. Modes other than the three table modes compare nothing
            // further in the switch below.
            if (OptScaling.TransformationMode != sig.OptScaling.TransformationMode)
            {
                CompuTabMixed = true;
                CompuVTabRangeMixed = true;
            }
            else
            {
                switch (OptScaling.TransformationMode)
                {
                    case TransformationMode.InterpolationTable:
                        ICompuTabScaling optScalingComuTab = this.OptScaling as ICompuTabScaling;
                        ICompuTabScaling sigComuTab = sig.OptScaling as ICompuTabScaling;
                        // Flags the table when only one side's scaling is an interpolation table.
                        // If an earlier call already raised the flag, the detailed comparison
                        // below is skipped.
                        CompuTabMixed |= (optScalingComuTab != null && sigComuTab == null) || (optScalingComuTab == null && sigComuTab != null);
                        // sigComuTab is non-null inside this block, because the line above flags
                        // the case where only one side is a table.
                        if (!CompuTabMixed && optScalingComuTab != null)
                        {
                            // A null and an empty default text are treated as equal. Any other
                            // difference in the default text marks the table as mixed.
                            if (string.IsNullOrEmpty(sigComuTab.DefaultText) != string.IsNullOrEmpty(optScalingComuTab.DefaultText) ||
                                (optScalingComuTab.DefaultText != null && !optScalingComuTab.DefaultText.Equals(sigComuTab.DefaultText)))
                            {
                                CompuTabMixed = true;
                            }
                            else if (optScalingComuTab.Count != sigComuTab.Count)
                            {
                                CompuTabMixed = true;
                            }
                            else
                            {
                                // Equal counts, plus every key of this table found in sig with the
                                // same value, mean the tables match. Key order plays no part.
                                foreach (double key in optScalingComuTab.Keys)
                                {
                                    if (!sigComuTab.ContainsKey(key))
                                    {
                                        CompuTabMixed = true;
                                        break;
                                    }
                                    if (optScalingComuTab[key] != sigComuTab[key])
                                    {
                                        CompuTabMixed = true;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    case TransformationMode.VerbalTable:
                    case TransformationMode.VerbalTableRange:
                        IVTabScaling optScalingVTab = this.OptScaling as IVTabScaling;
                        IVTabScaling sigVTab = sig.OptScaling as IVTabScaling;
                        // Works like the interpolation-table case. A flag already raised by the
                        // VTabIdentifier checks above also skips the detailed comparison.
                        CompuVTabRangeMixed |= (optScalingVTab != null && sigVTab == null) || (optScalingVTab == null && sigVTab != null);
                        if (!CompuVTabRangeMixed && optScalingVTab != null)
                        {
                            if (string.IsNullOrEmpty(sigVTab.DefaultText) != string.IsNullOrEmpty(optScalingVTab.DefaultText) ||
                                (optScalingVTab.DefaultText != null && !optScalingVTab.DefaultText.Equals(sigVTab.DefaultText)))
                            {
                                CompuVTabRangeMixed = true;
                            }
                            else if (optScalingVTab.GetEntryCount() != sigVTab.GetEntryCount())
                            {
                                CompuVTabRangeMixed = true;
                            }
                            else
                            {
                                // Each entry of this table must occur somewhere in sig's table
                                // with the same range and text. Position is ignored, so the same
                                // entries in another order count as equal.
                                for (int i = 0; i < optScalingVTab.GetEntryCount(); i++)
                                {
                                    IVTabRangeEntry entry = optScalingVTab.GetEntry(i);
                                    if (!IsVTabRangeEntryInList(sigVTab, entry))
                                    {
                                        CompuVTabRangeMixed = true;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                }
            }

            // Compares the initial values byte by byte, and both must be non-null.
            if (!AreByteArraysEqual(InitialValue, sig.InitialValue))
            {
                InitialValueMixed = true;
            }
            if (UseInitialValue != sig.UseInitialValue)
            {
                UseInitialValueMixed = true;
            }
            // A null and an empty CompuMethod count as equal. Otherwise the comparison is an
            // ordinal Equals. Example: "" against null is not mixed, but "A" against null is.
            if (string.IsNullOrEmpty(CompuMethod) ? !string.IsNullOrEmpty(sig.CompuMethod) : !CompuMethod.Equals(sig.CompuMethod))
            {
                CompuMethodMixed = true;
            }
            // Multiplexer properties are compared only when sig implements the multiplexed-signal
            // interface. Otherwise every multiplexer flag stays as it was.
            IImportedMultiplexedSignal importedMuxSig = sig as IImportedMultiplexedSignal;
            if (importedMuxSig != null)
            {
                if (MultiplexerType != importedMuxSig.MultiplexerType)
                {
                    MultiplexerTypeMixed = true;
                }
                // Unless both sides are of the MultiplexedSignal type, all multiplexer details are reported as
                // mixed without comparing them.
                if (MultiplexerType != MultiplexerType.MultiplexedSignal
                    || importedMuxSig.MultiplexerType != MultiplexerType.MultiplexedSignal)
                {
                    MultiplexerStartBitMixed = true;
                    MultiplexerBitCountMixed = true;
                    MultiplexerByteOrderMixed = true;
                    MultiplexerSignalKeyMixed = true;
                    MultiplexerValuesMixed = true;
                }
                else
                {
                    // Both sides are multiplexed signals here, so each detail is compared field by
                    // field. MultiplexerSignalKey uses string equality.
                    if (MultiplexerStartBit != importedMuxSig.MultiplexerStartBit)
                    {
                        MultiplexerStartBitMixed = true;
                    }
                    if (MultiplexerBitCount != importedMuxSig.MultiplexerBitCount)
                    {
                        MultiplexerBitCountMixed = true;
                    }
                    if (MultiplexerByteOrder != importedMuxSig.MultiplexerByteOrder)
                    {
                        MultiplexerByteOrderMixed = true;
                    }
                    if (MultiplexerSignalKey != importedMuxSig.MultiplexerSignalKey)
                    {
                        MultiplexerSignalKeyMixed = true;
                    }
                    // Values are compared as an unordered collection: the counts must be equal and
                    // each of this signal's values must be in sig's list. Example: {1, 2} against
                    // {2, 1} is not mixed. Duplicates are not counted separately, so {1, 1}
                    // against {1, 2} is not flagged either.
                    if (MultiplexerValues.Count != importedMuxSig.MultiplexerValues.Count)
                    {
                        MultiplexerValuesMixed = true;
                    }
                    else
                    {
                        foreach (uint value in MultiplexerValues)
                        {
                            if (!importedMuxSig.MultiplexerValues.Contains(value))
                            {
                                MultiplexerValuesMixed = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when both arrays have the same length and the same byte at every index, so
        /// two empty arrays are equal. Neither argument may be null, because Length is read without
        /// a check.
        /// </summary>
        private bool AreByteArraysEqual(byte[] a1, byte[] a2)
        {
            if (a1.Length != a2.Length)
            {
                return false;
            }

            for (int i = 0; i < a1.Length; i++)
            {
                if (a1[i] != a2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Searches sigScaling for an entry with exactly the same SensorMin and SensorMax and the
        /// same DisplayText. Two null texts match, and a null text never matches a non-null one.
        /// String.CompareTo performs a culture-sensitive comparison.
        /// </summary>
        private bool IsVTabRangeEntryInList(IVTabScaling sigScaling, IVTabRangeEntry key)
        {
            for (int i = 0; i < sigScaling.GetEntryCount(); i++)
            {
                IVTabRangeEntry currEntry = sigScaling.GetEntry(i);
                if (currEntry.SensorMin == key.SensorMin && currEntry.SensorMax == key.SensorMax)
                {
                    if (currEntry.DisplayText == null && key.DisplayText == null)
                    {
                        return true;
                    }
                    else if (currEntry.DisplayText != null && key.DisplayText != null && currEntry.DisplayText.CompareTo(key.DisplayText) == 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool Active { get; set; }
        public int BitCount { get; set; }
        public ulong BitMask { get; set; }
        public ByteOrder ByteOrder { get; set; }
        public string Comment { get; set; }
        public DataType DataType { get; set; }

        public bool IsSigned
        {
            get
            {
                // The signedness follows DataType only. Types not listed, UNDEFINED among them,
                // count as signed.
                switch (DataType)
                {
                    case DataType.FLOAT32:
                    case DataType.INT16:
                    case DataType.INT32:
                    case DataType.INT64:
                    case DataType.INT8:
                    case DataType.FLOAT64:
                    case DataType.FLOAT96:
                        return true;
                    case DataType.U_INT8:
                    case DataType.U_INT16:
                    case DataType.U_INT32:
                    case DataType.U_INT64:
                    case DataType.BIT:
                        return false;
                    default:
                        return true;
                }
            }
            // Values written here are discarded without error.
            set
            {
                // IsSigned ist immer abhängig vom DataType
            }
        }

        public double PhysMax { get; set; }
        public double PhysMin { get; set; }
        /// <summary>
        /// Sets both ends in one call without checking that min is below max.
        /// </summary>
        public void SetPhysicalRange(double min, double max) { PhysMin = min; PhysMax = max; }
        // An imported signal keeps no display range of its own.
        public void SetDisplayRange(double min, double max) { }
        public double SamplingRate { get; set; }

        /// <summary>
        /// The setter acts only for Measurement signals whose list is not fixed. For any other
        /// signal the assignment is ignored and the getter keeps returning the previous list. After
        /// storing the list, it updates Cyclic from the parent list's DaqType, not from the new
        /// value's type, and also updates SamplingRate for time-synchronous lists.
        /// </summary>
        public ImportedDialogDaqList DaqList
        {
            get { return daqList; }
            set
            {
                if (SignalType == ImportedSignalType.Measurement)
                {
                    if (IsDaqListFixed)
                    {
                        return;
                    }

                    // Stored before the parent checks. A parent that is neither an XCP nor a CCP
                    // list therefore keeps the new list but leaves Cyclic and SamplingRate
                    // unchanged.
                    daqList = value;
                    IXcpDaqList xcpList = Parent as IXcpDaqList;
                    ICcpDaqList ccpList = Parent as ICcpDaqList;
                    if (xcpList != null)
                    {
                        switch (xcpList.DaqType)
                        {
                            case DaqType.TimeSync:
                                {
                                    // Looks up the protocol's list with the same name (ordinal)
                                    // and event number as the new value, and derives the rate as
                                    // 1000 divided by that list's sample interval; an interval of
                                    // 10 gives 100. If no list matches, SamplingRate keeps its old
                                    // value but Cyclic is still set to true.
                                    foreach (IXcpDaqList parentList in ((IXcpProtocol)xcpList.Parent).DaqListList)
                                    {
                                        if (parentList.Name.Equals(value.Name, System.StringComparison.Ordinal) && parentList.EventNo == value.EventNumber)
                                        {
                                            SamplingRate = 1000 / parentList.SampleInterval;
                                            break;
                                        }
                                    }
                                    Cyclic = true;
                                    break;
                                }
                            // Angular-synchronous parent lists mark the signal as not cyclic.
                            // Polling and unassigned lists mark it cyclic.
                            case DaqType.AngularSync:
                                {
                                    Cyclic = false;
                                    break;
                                }
                            case DaqType.Polling:
                            case DaqType.NotAssigned:
                                {
                                    Cyclic = true;
                                    break;
                                }
                        }
                    }
                    else if (ccpList != null)
                    {
                        // Same handling as the XCP branch, using the CCP protocol's DaqLists and
                        // EventNumber.
                        switch (ccpList.DaqType)
                        {
                            case DaqType.TimeSync:
                                {
                                    foreach (ICcpDaqList parentList in ((ICcpProtocol)ccpList.Parent).DaqLists)
                                    {
                                        if (parentList.Name.Equals(value.Name, System.StringComparison.Ordinal) && parentList.EventNumber == value.EventNumber)
                                        {
                                            SamplingRate = 1000 / parentList.SampleInterval;
                                            break;
                                        }
                                    }
                                    Cyclic = true;
                                    break;
                                }
                            case DaqType.AngularSync:
                                {
                                    Cyclic = false;
                                    break;
                                }
                            case DaqType.Polling:
                            case DaqType.NotAssigned:
                                {
                                    Cyclic = true;
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// When true, the DaqList setter ignores new values. The SamplingRateString setter writes
        /// the backing field directly and is not stopped by this flag.
        /// </summary>
        public bool IsDaqListFixed { get; set; } = false;

        public int StartBit { get; set; }
        public string Unit { get; set; }
        public int DigitsAfterDecimalPoint { get; set; }
        public DataDirection DataDirection { get; set; }

        /// <summary>
        /// Every assignment re-derives Name through AdaptName and replaces whatever Name held
        /// before.
        /// </summary>
        public virtual string SignalKey
        {
            get { return signalKey; }
            set
            {
                signalKey = value;
                AdaptName();
            }
        }

        /// <summary>
        /// A plain property: changing it does not re-run AdaptName. Name picks up a new
        /// DisplayIdentifier only after SignalKey or UseDisplayIdentifierAsName is set again.
        /// </summary>
        public string DisplayIdentifier { get; set; }
        /// <summary>
        /// Set only by this class or its subclasses. Only the Measurement type lets the DaqList
        /// setter take effect.
        /// </summary>
        public ImportedSignalType SignalType { get; protected set; }
        public bool Cyclic { get; set; }
        public byte[] InitialValue { get; set; }
        public bool UseInitialValue { get; set; }
        public string CompuMethod { get; set; }
        public string SignalKeyName => Name;
        public string VTabIdentifier { get; set; }

        /// <summary>
        /// With any scaling other than factor/offset, the getter returns the neutral factor 1 and
        /// the setter does nothing.
        /// </summary>
        public double Gain
        {
            get
            {
                IFactorOffsetScaling factorOffsetScal = this.OptScaling as IFactorOffsetScaling;
                return (factorOffsetScal == null) ? 1 : factorOffsetScal.Factor;
            }
            set
            {
                IFactorOffsetScaling factorOffsetScal = this.OptScaling as IFactorOffsetScaling;
                if (factorOffsetScal != null)
                {
                    factorOffsetScal.Factor = value;
                }
            }
        }

        /// <summary>
        /// Falls back to 0 and ignores writes in the same way as Gain.
        /// </summary>
        public double Offset
        {
            get
            {
                IFactorOffsetScaling factorOffsetScal = this.OptScaling as IFactorOffsetScaling;
                return (factorOffsetScal == null) ? 0 : factorOffsetScal.Offset;
            }
            set
            {
                IFactorOffsetScaling factorOffsetScal = this.OptScaling as IFactorOffsetScaling;
                if (factorOffsetScal != null)
                {
                    factorOffsetScal.Offset = value;
                }
            }
        }

        public string DataTypeName => DataTypeExtension.GetDataTypeName(DataType);

        /// <summary>
        /// The getter shows the event-based resource text for CAN, FlexRay and J1939 signals that
        /// are not cyclic. A cyclic bus signal, or any other signal, shows SamplingRate formatted
        /// as a frequency.
        /// </summary>
        public string SamplingRateString
        {
            get
            {
                if (this is ICanDBSignal || this is IFlexRaySignal || this is IJ1939Signal)
                {
                    if (!Cyclic)
                    {
                        return Properties.Resources.EVENT_BASED_SIGNAL;
                    }
                }

                return new ValueWithUnit(SamplingRate, PhysicalDimensionTypes.Frequency).ToString();
            }
            set
            {
                // ValueWithUnit converts the text as a frequency. Its Value is stored in
                // SamplingRate and is also the threshold for the DAQ list choice below.
                var convValue = new ValueWithUnit(value, PhysicalDimensionTypes.Frequency);
                SamplingRate = convValue.Value;

                // For bus signals the new rate is copied to every signal of the parent message,
                // this one included, so all signals of one message share one rate. Each element is
                // cast to the concrete signal class of its message kind.
                if (this is ICanDBSignal || this is IFlexRaySignal || this is IJ1939Signal)
                {
                    ImportedJ1939Message j1939Message = Parent as ImportedJ1939Message;
                    ImportedCanMessage canMessage = Parent as ImportedCanMessage;
                    ImportedFlexRayFrame flxrMessage = Parent as ImportedFlexRayFrame;
                    // Any exception during propagation, such as a failed cast, is caught and
                    // dropped. Signals updated before it keep the new rate.
                    try
                    {
                        if (j1939Message != null)
                        {
                            foreach (ISignal sig in j1939Message.GetSignalList())
                            {
                                ((ImportedJ1939Signal)sig).SamplingRate = SamplingRate;
                            }
                        }
                        if (canMessage != null)
                        {
                            foreach (ISignal sig in canMessage.GetSignalList())
                            {
                                ((ImportedCanDbSignal)sig).SamplingRate = SamplingRate;
                            }
                        }
                        if (flxrMessage != null)
                        {
                            foreach (ISignal sig in flxrMessage.GetSignalList())
                            {
                                ((ImportedFlexRaySignal)sig).SamplingRate = SamplingRate;
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    // For other signals the text selects a DAQ list instead, from the
                    // time-synchronous lists of the parent's protocol. One pass tracks two
                    // choices: the slowest list that is still at least as fast as the requested
                    // rate, and the fastest list overall.
                    string selectedValueDaqName = string.Empty,
                        selectedValueDaqListKey = string.Empty,
                        exceedingCylceDaqName = string.Empty,
                        exceedingCylceDaqListKey = string.Empty;
                    uint selectedEvent = 0,
                        selectedList = 0,
                        exceedingEvent = 0,
                        exceedingList = 0;
                    DaqType selectedDaqType = DaqType.Polling;
                    DaqConsistency selectedDaqConsistency = DaqConsistency.ODT;
                    double selectedSampleRate = double.MaxValue;
                    double maxSampleRate = 0;
                    DaqType maxSampleDaqType = DaqType.Polling;
                    DaqConsistency maxSampleDaqConsistency = DaqConsistency.ODT;
                    if (Parent is IXcpDaqList)
                    {
                        foreach (IXcpDaqList daqList in ((IXcpProtocol)Parent.Parent).DaqListList)
                        {
                            if (daqList.DaqType == DaqType.TimeSync)
                            {
                                IDaqListImporter daqListImpl = daqList as IDaqListImporter;
                                double currentSamplingRate = 1000 / daqList.SampleInterval;
                                // Example: with lists at 10, 100 and 1000 and a requested rate of
                                // 50, the 100 list is selected. A request of 2000 finds no list
                                // fast enough, so the fastest list, 1000, is used below. Both
                                // tests are strict, so among lists with equal rates the first in
                                // protocol order wins.
                                if (currentSamplingRate >= SamplingRate && selectedSampleRate > currentSamplingRate)
                                {
                                    selectedSampleRate = currentSamplingRate;
                                    selectedValueDaqName = daqList.Name;
                                    // The list key is the importer's ListKey when present and
                                    // non-empty, and otherwise the list name.
                                    selectedValueDaqListKey = daqListImpl != null && !string.IsNullOrEmpty(daqListImpl.ListKey) ? daqListImpl.ListKey : daqList.Name;
                                    selectedEvent = daqList.EventNo;
                                    selectedList = daqList.ListNo;
                                    selectedDaqType = daqList.DaqType;
                                    selectedDaqConsistency = daqList.DaqConsistency;
                                }
                                if (maxSampleRate < currentSamplingRate)
                                {
                                    maxSampleRate = currentSamplingRate;
                                    exceedingCylceDaqName = daqList.Name;
                                    exceedingCylceDaqListKey = daqListImpl != null && !string.IsNullOrEmpty(daqListImpl.ListKey) ? daqListImpl.ListKey : daqList.Name;
                                    exceedingEvent = daqList.EventNo;
                                    exceedingList = daqList.ListNo;
                                    maxSampleDaqType = daqList.DaqType;
                                    maxSampleDaqConsistency = daqList.DaqConsistency;
                                }
                            }
                        }
                    }
                    else if (Parent is ICcpDaqList)
                    {
                        foreach (ICcpDaqList daqList in ((ICcpProtocol)Parent.Parent).DaqLists)
                        {
                            if (daqList.DaqType == DaqType.TimeSync)
                            {
                                IDaqListImporter daqListImpl = daqList as IDaqListImporter;
                                // The CCP branch records no consistency, and CCP lists are built
                                // without one below.
                                double currentSamplingRate = 1000 / daqList.SampleInterval;
                                if (currentSamplingRate >= SamplingRate && selectedSampleRate > currentSamplingRate)
                                {
                                    selectedSampleRate = currentSamplingRate;
                                    selectedValueDaqName = daqList.Name;
                                    selectedValueDaqListKey = daqListImpl != null && !string.IsNullOrEmpty(daqListImpl.ListKey) ? daqListImpl.ListKey : daqList.Name;
                                    selectedEvent = daqList.EventNumber;
                                    selectedList = daqList.ListNumber;
                                    selectedDaqType = daqList.DaqType;
                                }
                                if (maxSampleRate < currentSamplingRate)
                                {
                                    maxSampleRate = currentSamplingRate;
                                    exceedingCylceDaqName = daqList.Name;
                                    exceedingCylceDaqListKey = daqListImpl != null && !string.IsNullOrEmpty(daqListImpl.ListKey) ? daqListImpl.ListKey : daqList.Name;
                                    exceedingEvent = daqList.EventNumber;
                                    exceedingList = daqList.ListNumber;
                                    maxSampleDaqType = daqList.DaqType;
                                }
                            }
                        }
                    }

                    // The result goes to the daqList field directly, bypassing the DaqList setter,
                    // so IsDaqListFixed and SignalType are not checked and Cyclic is not updated.
                    // If no time-synchronous list exists, or the parent is neither kind of DAQ
                    // list, the current list is kept.
                    if (!string.IsNullOrEmpty(selectedValueDaqName))
                    {
                        if (Parent is ICcpDaqList)
                        {
                            daqList = new ImportedCcpDaqList(selectedValueDaqName, selectedValueDaqListKey, selectedEvent, selectedList, selectedDaqType);
                        }
                        else
                        {
                            daqList = new ImportedXcpDaqList(selectedValueDaqName, selectedValueDaqListKey, selectedEvent, selectedList, selectedDaqType, selectedDaqConsistency);
                        }
                    }
                    else if (!string.IsNullOrEmpty(exceedingCylceDaqName))
                    {
                        if (Parent is ICcpDaqList)
                        {
                            daqList = new ImportedCcpDaqList(exceedingCylceDaqName, exceedingCylceDaqListKey, exceedingEvent, exceedingList, maxSampleDaqType);
                        }
                        else
                        {
                            daqList = new ImportedXcpDaqList(exceedingCylceDaqName, exceedingCylceDaqListKey, exceedingEvent, exceedingList, maxSampleDaqType, maxSampleDaqConsistency);
                        }
                    }
                }
            }
        }

        public MultiplexerType MultiplexerType { get; set; }
        public string MultiplexerSignalKey { get; set; }
        public int MultiplexerBitCount { get; set; }
        public ByteOrder MultiplexerByteOrder { get; set; }
        public int MultiplexerStartBit { get; set; }

        /// <summary>
        /// Appends without a duplicate check, so the same value can be held more than once.
        /// </summary>
        public void AddMultiplexerValue(uint value)
        {
            MultiplexerValues.Add(value);
        }

        /// <summary>
        /// Removes the first matching value, if there is one. A value not in the list is ignored.
        /// </summary>
        public void RemoveMultiplexerValue(uint value)
        {
            MultiplexerValues.Remove(value);
        }

        /// <summary>
        /// These message-related properties default to empty text, 0 or false here. Subclasses can
        /// override the virtual ones.
        /// </summary>
        public virtual string Message => string.Empty;

        public virtual uint CanId => 0;

        /// <summary>
        /// Defaults to CanId, so a subclass that overrides only CanId also changes MessageId.
        /// </summary>
        public virtual uint MessageId => CanId;

        public virtual string Sender => string.Empty;

        public virtual string PduName => string.Empty;

        /// <summary>
        /// Writes are ignored unless a subclass overrides the property.
        /// </summary>
        public virtual string PduId
        {
            get { return string.Empty; }
            set { }
        }

        public virtual bool J1939StatusAvailable => false;

        public bool CreateStatusSignal { get; set; }

        public bool CreateFMISignal { get; set; }

        public bool CreateOcSignal { get; set; }

        public virtual bool OnRequestOnly { get; set; }

        public virtual uint Address { get; set; }

        public virtual string BaseCycle => string.Empty;

        public virtual string CycleRepetition => string.Empty;

        public virtual string IpAddress => string.Empty;

        public virtual int PortNumber => 0;

        public virtual string ReceiverNames => string.Empty;

        /// <summary>
        /// Setting this re-runs AdaptName, so switching it on or off immediately rewrites Name.
        /// </summary>
        public bool UseDisplayIdentifierAsName
        {
            get
            {
                return this.useDisplayIdentifierAsName;
            }
            set
            {
                this.useDisplayIdentifierAsName = value;
                AdaptName();
            }
        }

        /// <summary>
        /// passt SignalName an
        /// </summary>
        private void AdaptName()
        {
            // DisplayIdentifier is used only when the flag is set and the identifier is non-empty;
            // otherwise SignalKey is used. Example: with the flag true, DisplayIdentifier "" and
            // SignalKey "K", Name becomes "K".
            var newName = UseDisplayIdentifierAsName ?
                (!string.IsNullOrEmpty(DisplayIdentifier) ? DisplayIdentifier : SignalKey)
                : SignalKey;

            this.Name = newName;
        }

        /// <summary>
        /// Setting the flag also writes it to every signal of the parent message that implements
        /// the import-dialog signal interface. The parent is tried as a CAN, then a J1939, then a
        /// FlexRay message importer, and the first that yields a signal list is used. Any other
        /// parent changes only this signal.
        /// </summary>
        public virtual bool SignalCyclic
        {
            get
            {
                return Cyclic;
            }
            set
            {
                Cyclic = value;
                ISignalArray sigCol = null;
                ICanMessageImporter canMsg = Parent as ICanMessageImporter;
                if(canMsg != null)
                {
                    sigCol = canMsg.GetSignalList();
                }
                if(sigCol == null)
                {
                    IJ1939MessageImporter j1939Msg = Parent as IJ1939MessageImporter;
                    if(j1939Msg != null)
                    {
                        sigCol = j1939Msg.GetSignalList();
                    }
                }
                if(sigCol == null)
                {
                    IFlexRayFrameImporter flxRMsg = Parent as IFlexRayFrameImporter;
                    if (flxRMsg != null)
                    {
                        sigCol = flxRMsg.GetSignalList();
                    }
                }

                if (sigCol != null)
                {
                    foreach (ISignal sig in sigCol)
                    {
                        IImportDialogSignal importSig = sig as IImportDialogSignal;
                        if (importSig != null)
                        {
                            // Assigning Cyclic rather than SignalCyclic means this setter does not
                            // run again for each sibling, so the update does not propagate a
                            // second time.
                            importSig.Cyclic = value;
                        }
                    }
                }
            }
        }
    }
}
