/*
 * Compares a newly imported signal with the existing signal it replaces and records each
 * difference as a SynchronizingProperty, and can restore one recorded difference from its old
 * value. A concrete subclass constructor runs the comparison once, after the base constructor,
 * with the new and old signal. Most fields go to the inherited CompareProperty. Scaling goes
 * through CompareScalingSettings, which either records a mode change or dispatches to a per-mode
 * comparer that adds a whole-scaling ScalingType entry to the inherited properties list.
 * ResetSignalProperty switches on the same string keys and writes OldValue back into the imported
 * object, so every key used when comparing needs a matching case there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
	/// <summary>
	/// Base class for imported signals.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public abstract class SynchronizingSignal : SynchronizingObject
	{
		/// <summary>
		/// Property keys: the same string is passed when a difference is recorded and matched in
		/// ResetSignalProperty, so renaming one breaks restoring that property.
		/// </summary>
		private const String PROPERTY_BIT_COUNT = "BitCount";
		private const String PROPERTY_BIT_MASK = "BitMask";
		private const String PROPERTY_BYTE_ORDER = "ByteOrder";
		private const String PROPERTY_COMMENT = "Comment";
		private const String PROPERTY_DATA_TYPE = "DataType";
        /// <summary>
        /// Internal, so other code in this assembly can use the same key for whole-scaling entries.
        /// </summary>
        internal const String PROPERTY_SCALING_TYPE = "ScalingType";
		private const String PROPERTY_FACTOR = "Factor";
		private const String PROPERTY_OFFSET = "Offset";
		private const String PROPERTY_START_BIT = "StartBit";
		private const String PROPERTY_UNIT = "PhysicalUnit";
		private const String PROPERTY_DIGITS_AFTER_DECIMAL_POINT = "DigitsAfterDecimalPoint";
		private const String PROPERTY_DATA_DIRECTION = "DataDirection";
		private const String PROPERTY_DISPLAY_IDENTIFIER = "DisplayIdentifier";
		///<summary>
		/// See base class for documentaion.
		///</summary>
		protected const String PROPERTY_CYCLIC = "Cyclic";
        /// <summary>
		/// See base class for documentaion.
		///</summary>
        protected const String PROPERTY_UPDATE_BIT_POSITION = "UpdateBitPosition";

        /// <summary>
        /// Keys this class handles; subclasses append their own keys to the list that
        /// SupportedProperties builds from this array.
        /// </summary>
        private static readonly String[] supportedProperties = new String[]
                                                                    {PROPERTY_BIT_COUNT, 
                                                                        PROPERTY_BIT_MASK, 
                                                                        PROPERTY_BYTE_ORDER, 
                                                                        PROPERTY_COMMENT,
                                                                        PROPERTY_DATA_TYPE, 
                                                                        PROPERTY_SCALING_TYPE, 
                                                                        PROPERTY_FACTOR, 
                                                                        PROPERTY_OFFSET,
                                                                        PROPERTY_START_BIT, 
                                                                        PROPERTY_UNIT,
                                                                        PROPERTY_DIGITS_AFTER_DECIMAL_POINT,
                                                                        PROPERTY_DATA_DIRECTION,
                                                                        PROPERTY_DISPLAY_IDENTIFIER,
                                                                        PROPERTY_UPDATE_BIT_POSITION
                                                                    }; 

		///<summary> 
		/// See base class for documentaion. 
		///</summary> 
		protected SynchronizingSignal(ISignal signal, SynchronizingObject protocol, ISynchronizableImporterObject oldSignal, ImporterObjectType objType) : base (signal, protocol, oldSignal, objType)
		{
		}

        ///<summary> 
		/// See base class for documentaion. 
		///</summary> 
        protected override List<String> SupportedProperties
        {
            get
            {
                // A new list is built on every call, so callers may change the result without
                // touching the shared static array.
                List<String> props = new List<String>();

                foreach (String prop in supportedProperties)
                {
                    props.Add(prop);
                }

                return props;
            }
        }

        /// <summary>
        /// Compares properties that are valid for all IImportedSignals
        /// </summary>
        /// <param name="signal">new Signal</param>
        /// <param name="oldSignal">old Signal</param>
        protected virtual void CompareSignalProperties(ISignal signal, ISignal oldSignal)
        {
            // Each call passes the key, the old value, the new value and a caption resource.
            // Values are boxed, so ResetSignalProperty must cast OldValue back to exactly these
            // types, for example Int32 for the bit count and UInt64 for the mask.
            CompareProperty(PROPERTY_BIT_COUNT, 
                oldSignal.BitCount, 
                signal.BitCount, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_COUNT);
            // Hex64 only sets how the mask is shown; the value itself stays a UInt64.
            CompareProperty(PROPERTY_BIT_MASK, 
                oldSignal.BitMask, 
                signal.BitMask, Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_MASK, PropertyValueDisplayFormat.Hex64);
            CompareProperty(PROPERTY_BYTE_ORDER, 
                oldSignal.ByteOrder, 
                signal.ByteOrder, Resources.PROPERTY_GRID_SIGNAL_PROP_BYTE_ORDER);
            CompareProperty(PROPERTY_COMMENT, 
                oldSignal.Comment, 
                signal.Comment, Resources.PROPERTY_GRID_SIGNAL_PROP_COMMENT);
            CompareProperty(PROPERTY_DATA_TYPE, 
                oldSignal.DataType, 
                signal.DataType, Resources.PROPERTY_GRID_SIGNAL_PROP_DATA_TYPE);
            // Scaling is not compared as one value: CompareScalingSettings records either a mode
            // change or mode-specific differences, under the scaling-type, factor or offset keys.
            CompareScalingSettings(signal.OptScaling, oldSignal.OptScaling);
            CompareProperty(PROPERTY_START_BIT, 
                oldSignal.StartBit, 
                signal.StartBit, Resources.PROPERTY_GRID_SIGNAL_PROP_START_BIT);
            CompareProperty(PROPERTY_UNIT, 
                oldSignal.Unit, 
                signal.Unit, Resources.PROPERTY_GRID_SIGNAL_PROP_UNIT);
            CompareProperty(PROPERTY_DIGITS_AFTER_DECIMAL_POINT, 
                oldSignal.DigitsAfterDecimalPoint, 
                signal.DigitsAfterDecimalPoint, Resources.PROPERTY_GRID_SIGNAL_PROP_DIGITS);
            // Data direction is reduced to a bool meaning "is OUTPUT". ResetSignalProperty maps
            // true back to OUTPUT and false to INPUT, so any other direction value is restored
            // as INPUT.
            CompareProperty(PROPERTY_DATA_DIRECTION, 
                (oldSignal.DataDirection == CALVETIX.Shared.Types.DataDirection.OUTPUT), 
                (signal.DataDirection == CALVETIX.Shared.Types.DataDirection.OUTPUT), Resources.PROPERTY_GRID_SIGNAL_PROP_DATA_DIRECTION);

            // Display identifiers exist only on IImportedSignal; if either side lacks that
            // interface, no display identifier comparison is made.
            IImportedSignal impSignal = signal as IImportedSignal;
            IImportedSignal oldImpSignal = oldSignal as IImportedSignal;
            if (impSignal != null && oldImpSignal != null) {
                // A null or empty display identifier falls back to the signal name, so a signal
                // named Speed with no identifier compares as Speed.
                String newDisplayIdentifier = (string.IsNullOrEmpty(impSignal.DisplayIdentifier)) ? impSignal.Name : impSignal.DisplayIdentifier;

                ImportedArraySignal impArraySignal = impSignal as ImportedArraySignal;
                IArraySignal oldArraySignal = oldSignal as IArraySignal;
                // When the old signal is not an array signal, its index counts as 0.
                Int32 oldArrayIndex = (oldArraySignal != null) ? oldArraySignal.ArrayIndex : 0;

                // Only array signals with an index of zero or more get an identifier from
                // GetDisplayIdentifier, which is given the old index and the handler's
                // multidimensional-array flag.
                if (impArraySignal != null && impArraySignal.ArrayIndex >= 0)
                {
                    newDisplayIdentifier = ImportHandlerNoUi.GetDisplayIdentifier(impArraySignal, oldArrayIndex, Handler.SupportsMultidimensionalArrays);
                }
                // The old side is the stored identifier as it is, without the name fallback
                // applied to the new side.
                CompareProperty(PROPERTY_DISPLAY_IDENTIFIER,
                    oldImpSignal.DisplayIdentifier,
                    newDisplayIdentifier,
                    Resources.PROPERTY_GRID_SIGNAL_PROP_DISPLAY_IDENTIFIER);
            }
        }

        /// <summary>
        /// Reset a SynchronizingProperty with the OldValue of SynchronizingProperty.
        /// </summary>
        /// <param name="prop">Property to reset.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        protected virtual void ResetSignalProperty(SynchronizingProperty prop)
        {
            // Dispatches on the recorded key; a key without a case here is ignored, so subclasses
            // handle their own keys first and pass the rest to this method.
            String property = prop.Property;
            switch (property)
            {
                // Each case casts ImporterObject to IImportedSignal and OldValue to the type
                // recorded during comparison; a type mismatch throws InvalidCastException.
                case PROPERTY_BIT_COUNT:
                    ((IImportedSignal)prop.ImporterObject).BitCount = (Int32)prop.OldValue;
                    break;
                case PROPERTY_BIT_MASK:
                    ((IImportedSignal)prop.ImporterObject).BitMask = (UInt64)prop.OldValue;
                    break;
                case PROPERTY_BYTE_ORDER:
                    ((IImportedSignal)prop.ImporterObject).ByteOrder = (ByteOrder)prop.OldValue;
                    break;
                case PROPERTY_COMMENT:
                    ((IImportedSignal)prop.ImporterObject).Comment = (String)prop.OldValue;
                    break;
                case PROPERTY_DATA_TYPE:
                    ((IImportedSignal)prop.ImporterObject).DataType = (DataType)prop.OldValue;
                    break;
                // Restores the whole scaling object held in the ScalingType recorded by
                // CompareScalingSettings or the table comparers, so OldValue must be a
                // ScalingType, not a bare IScaling.
                case PROPERTY_SCALING_TYPE:
                    ((IImportedSignal)prop.ImporterObject).OptScaling = ((ScalingType)prop.OldValue).Scaling;
                    break;
                case PROPERTY_FACTOR:
                    // The old factor is written only if the current scaling is still
                    // factor/offset; otherwise the old value is dropped.
                    IFactorOffsetScaling factOffScaleFact = ((IImportedSignal)prop.ImporterObject).OptScaling as IFactorOffsetScaling;
                    if (factOffScaleFact != null)
                    {
                        factOffScaleFact.Factor = (Double)prop.OldValue;
                    }
                    break;
                case PROPERTY_OFFSET:
                    // Same rule as for the factor: the offset is restored only into a
                    // factor/offset scaling.
                    IFactorOffsetScaling factOffScaleOff = ((IImportedSignal)prop.ImporterObject).OptScaling as IFactorOffsetScaling;
                    if (factOffScaleOff != null)
                    {
                        factOffScaleOff.Offset = (Double)prop.OldValue;
                    }
                    break;
                case PROPERTY_START_BIT:
                    ((IImportedSignal)prop.ImporterObject).StartBit = (Int32)prop.OldValue;
                    break;
                case PROPERTY_UNIT:
                    ((IImportedSignal)prop.ImporterObject).Unit = (String)prop.OldValue;
                    break;
                case PROPERTY_DIGITS_AFTER_DECIMAL_POINT:
                    ((IImportedSignal)prop.ImporterObject).DigitsAfterDecimalPoint = (Int32)prop.OldValue;
                    break;
                case PROPERTY_DISPLAY_IDENTIFIER:
                    ((IImportedSignal)prop.ImporterObject).DisplayIdentifier = (String)prop.OldValue;
                    break;
                case PROPERTY_DATA_DIRECTION:
                    ((IImportedSignal)prop.ImporterObject).DataDirection = ((Boolean)prop.OldValue) ? CALVETIX.Shared.Types.DataDirection.OUTPUT : CALVETIX.Shared.Types.DataDirection.INPUT;
                    break;
            }
		}

        /// <summary>
        /// Builds a verbal-table scaling for a dialog signal from the table found under its
        /// VTabIdentifier. Returns null when that identifier is not in the dictionary or the stored
        /// table is not an IVTabScalingImporter.
        /// </summary>
        internal static IVTabScalingImporter GetVerbalTableScaling(IImportedDialogSignal signal, Dictionary<String, IVTabImporter> verbalTables)
        {
            if(verbalTables.ContainsKey(signal.VTabIdentifier))
            {
                IVTabScalingImporter vTabScaling = verbalTables[signal.VTabIdentifier] as IVTabScalingImporter;
                if (vTabScaling == null)
                {
                    return null;
                }

                // Factor and offset come from the signal's own scaling, which must implement
                // IFactorOffsetScaling or the cast throws. Default text, identifier, comment, mode
                // and the integer-range flag come from the table.
                ImportedVTabScaling newScaling = new ImportedVTabScaling() {
                    Factor = ((IFactorOffsetScaling)signal.OptScaling).Factor,
                    Offset = ((IFactorOffsetScaling)signal.OptScaling).Offset,
                    DefaultText = vTabScaling.DefaultText,
                    Identifier = vTabScaling.Identifier,
                    Comment = vTabScaling.Comment,
                    TransformationMode = vTabScaling.TransformationMode,
                    IsIntegerRange =  vTabScaling.IsIntegerRange
                };
                // Each source entry's text and sensor range are copied, in index order, into an
                // entry obtained from newScaling.CreateNewEntry.
                Int32 entryCount = vTabScaling.GetEntryCount();

                for (Int32 count = 0; count < entryCount; count++)
                {
                    IVTabRangeEntry importerEntry = vTabScaling.GetEntry(count);
                    IVTabRangeEntry newEntry = newScaling.CreateNewEntry();
                    newEntry.DisplayText = importerEntry.DisplayText;
                    newEntry.SensorMin = importerEntry.SensorMin;
                    newEntry.SensorMax = importerEntry.SensorMax;
                }
                return newScaling;
            }
            return null;
        }

        /// <summary>
        /// Caption for a scaling's mode, used when a mode change is recorded. Null maps to the
        /// factor/offset caption, the same as in CompareScalingSettings and
        /// ScalingType.ScalingMode. A mode outside the four handled throws NotImplementedException.
        /// </summary>
        private static String ScalingTypeName(IScaling scaling)
        {
            if (scaling == null)
            {
                return Resources.SCALING_TYPE_NAME_FACTOR_OFFSET;
            }
            switch (scaling.TransformationMode)
            {
                case TransformationMode.FactorOffset:
                    return Resources.SCALING_TYPE_NAME_FACTOR_OFFSET;
                case TransformationMode.InterpolationTable:
                    return Resources.SCALING_TYPE_NAME_COMPUTAB;
                case TransformationMode.VerbalTable:
                    return Resources.SCALING_TYPE_NAME_VTAB;
                case TransformationMode.VerbalTableRange:
                    return Resources.SCALING_TYPE_NAME_VTAB_RANGE;
                default:
                    throw new NotImplementedException("Unknown ScalingType");
            }
        }

        /// <summary>
        /// Records factor and offset as separate entries. If either side is not
        /// IFactorOffsetScaling, nothing is compared; this includes a null scaling, which still
        /// counts as factor/offset mode.
        /// </summary>
        private void CompareFactorOffsetScaling(IScaling scaling, IScaling oldScaling)
        {
            IFactorOffsetScaling fact = scaling as IFactorOffsetScaling;
            IFactorOffsetScaling oldFact = oldScaling as IFactorOffsetScaling;
            if (fact != null && oldFact != null)
            {
                CompareProperty(PROPERTY_FACTOR,
                    oldFact.Factor,
                    fact.Factor, Resources.PROPERTY_GRID_SIGNAL_PROP_GAIN);
                CompareProperty(PROPERTY_OFFSET,
                    oldFact.Offset,
                    fact.Offset, Resources.PROPERTY_GRID_SIGNAL_PROP_OFFSET);
            }
        }


        /// <summary>
        /// Decides whether the interpolation table changed and, if so, records the whole table once
        /// instead of one entry per point. CompareScalingSettings calls this only when both sides
        /// report InterpolationTable mode, and both are used here directly as ICompuTabScaling.
        /// </summary>
        private void CompareCompuTabScaling(IScaling scaling, IScaling oldScaling)
        {
            Boolean replace = false;
            ICompuTabScaling compu = scaling as ICompuTabScaling;
            ICompuTabScaling oldCompu = oldScaling as ICompuTabScaling;
            // The table is unchanged only if the counts are equal and every new key is in the old
            // table with an equal value. For example, old {0: 0, 10: 100} and new {0: 0, 10: 110}
            // differ at key 10, so replace becomes true.
            if (compu.Count == oldCompu.Count)
            {
                foreach (Double key in compu.Keys)
                {
                    if (oldCompu.ContainsKey(key))
                    {
                        if (compu[key] != oldCompu[key])
                        {
                            replace = true;
                            break;
                        }
                    }
                    else
                    {
                        replace = true;
                        break;
                    }
                }
            }
            else
            {
                replace = true;
            }
            if (replace)
            {
                // The captions mark which table is new and which is old; the old ScalingType is
                // what ResetSignalProperty restores under the scaling-type key.
                ScalingType newScaling = new ScalingType(scaling, Resources.COMPU_TAB_NEW);
                ScalingType oldScaling_ = new ScalingType(oldScaling, Resources.COMPU_TAB_OLD);
                properties.Add(new SynchronizingProperty(this, PROPERTY_SCALING_TYPE, Resources.SCALING_TYPE_NAME_COMPUTAB, PropertyValueDisplayFormat.Default, oldScaling_, newScaling));
               
            }
        }

        /// <summary>
        /// Same approach for verbal tables: any difference records the complete old and new table
        /// as one scaling-type entry.
        /// </summary>
        private void CompareVTabScaling(IScaling scaling, IScaling oldScaling)
        {
            Boolean replace = false;
            IVTabScaling vTabScaling = scaling as IVTabScaling;

            IVTabScalingImporter vTabImporter = scaling as IVTabScalingImporter;
            // Only importer-side tables carry the integer-range flag; any other table counts as
            // not integer-range.
            Boolean isIntegerRange = vTabImporter != null ? vTabImporter.IsIntegerRange : false;
			
            IVTabScaling oldVTabScaling = oldScaling as IVTabScaling;
            if(vTabScaling.GetEntryCount() == oldVTabScaling.GetEntryCount())
            {
                // Entries are compared pairwise by index, so the same entries in another order
                // count as changed.
                for (Int32 index = 0; index < vTabScaling.GetEntryCount(); index++)
                {
                    Double oldMin = (oldVTabScaling.GetEntry(index)).SensorMin;
                    Double oldMax = oldVTabScaling.GetEntry(index).SensorMax;
                    Double min = vTabScaling.GetEntry(index).SensorMin;
                    Double max = vTabScaling.GetEntry(index).SensorMax;
                    // In the range check, only a changed upper bound triggers replacement. With
                    // integer ranges, a new max exactly one below the old max is accepted: old max
                    // 5 and new max 4 gives 4 + 1 == 5, so that entry is not treated as changed.
                    if (oldMin != min || oldMax != max)
                    {
                        if (max != oldMax)
                        {
                            if(!isIntegerRange || max + 1 != oldMax)
                            {
                            replace = true;
                            break;
                            }
                        }
                    }
                    // Display texts must match exactly; String.Equals here is ordinal and
                    // case-sensitive.
                    if(!oldVTabScaling.GetEntry(index).DisplayText.Equals(vTabScaling.GetEntry(index).DisplayText))
                    {
                        replace = true;
                            break;
                    }
                }
            }
            else
            {
                replace = true;
            }
            if (replace)
            {
                ScalingType newScaling = new ScalingType(scaling, Resources.VTAB_NEW);
                ScalingType oldScaling_ = new ScalingType(oldScaling, Resources.VTAB_OLD);
                // The verbal-table caption is used for both VerbalTable and VerbalTableRange
                // modes.
                properties.Add(new SynchronizingProperty(this, PROPERTY_SCALING_TYPE, Resources.SCALING_TYPE_NAME_VTAB, PropertyValueDisplayFormat.Default, oldScaling_, newScaling));
               
            }
        }

        /// <summary>
        /// A null scaling counts as factor/offset. The mode
        /// check comes first, so the type-specific comparers may assume both sides have the same
        /// kind.
        /// </summary>
        private void CompareScalingSettings(IScaling scaling, IScaling oldScaling)
        {
            // Two null scalings therefore reach CompareFactorOffsetScaling, which records nothing
            // because neither side casts to IFactorOffsetScaling.
            TransformationMode mode = (scaling == null) ? TransformationMode.FactorOffset : scaling.TransformationMode;
            TransformationMode oldMode = (oldScaling == null) ? TransformationMode.FactorOffset : oldScaling.TransformationMode;
            // On a mode change the whole scaling is recorded once, with a mode caption on each
            // side, and the per-mode comparers are skipped.
            if (mode != oldMode)
            {
                ScalingType newScaling = new ScalingType(scaling, ScalingTypeName(scaling));
                ScalingType oldScaling_ = new ScalingType(oldScaling, ScalingTypeName(oldScaling));
                properties.Add(new SynchronizingProperty(this, PROPERTY_SCALING_TYPE, Resources.PROPERTY_GRID_SIGNAL_PROP_SCALING_TYPE, PropertyValueDisplayFormat.Default, oldScaling_, newScaling));
                return;
            }

            // A mode not listed in this switch records nothing.
            switch (mode)
            {
                case TransformationMode.FactorOffset:
                    CompareFactorOffsetScaling(scaling, oldScaling);
                    break;
                case TransformationMode.InterpolationTable:
                    CompareCompuTabScaling(scaling, oldScaling);
                    break;
                case TransformationMode.VerbalTable:
                case TransformationMode.VerbalTableRange:
                    CompareVTabScaling(scaling, oldScaling);
                    break;
            }
        }
	}

    /// <summary>
    /// Pairs a scaling, which may be null, with the caption shown for it. This is the value type
    /// stored in scaling-type entries and read back by ResetSignalProperty.
    /// </summary>
    internal class ScalingType
    {
        public IScaling Scaling { get; private set; }
        public String DisplayValue { get; private set; }

        /// <summary>
        /// Null means factor/offset, the same rule CompareScalingSettings applies.
        /// </summary>
        public TransformationMode ScalingMode
        {
            get
            {
                if (Scaling == null)
                {
                    return TransformationMode.FactorOffset;
                }
                return Scaling.TransformationMode;
            }
        }

        public ScalingType(IScaling inScaling, String displayValue)
        {
            Scaling = inScaling;
            DisplayValue = displayValue;
        }

        /// <summary>
        /// The string form is the caption, so anything that shows the value as text shows the
        /// caption rather than the scaling object.
        /// </summary>
        public override String ToString()
        {
            return DisplayValue;
        }
    }

	/// <summary>
	/// Base class for imported array signals.
	/// </summary>
	public abstract class SynchronizingArraySignal : SynchronizingSignal
	{
		///<summary> 
		/// See base class for documentaion. 
		///</summary> 
		protected SynchronizingArraySignal(ISignal signal, SynchronizingObject protocol, ISynchronizableImporterObject oldSignal, ImporterObjectType objType) : base (signal, protocol, oldSignal, objType)
		{
		}

        /// <summary>
        /// Has no keys of its own, so the array signal supports exactly the base keys.
        /// </summary>
        private static readonly String[] supportedProperties = new String[]
                                                                    {};

        ///<summary> 
		/// See base class for documentaion. 
		///</summary> 
        protected override List<String> SupportedProperties
        {
            get
            {
                List<String> props = new List<String>();

                // Base keys come first, then this class's keys (none); a fresh list is built on
                // each call.
                foreach (String prop in base.SupportedProperties)
                {
                    props.Add(prop);
                }

                foreach (String prop in supportedProperties)
                {
                    props.Add(prop);
                }

                return props;
            }
        }

        /// <summary>
        /// See base class
        /// </summary>
        /// <param name="signal"></param>
        /// <param name="oldSignal"></param>
        protected override void CompareSignalProperties(ISignal signal, ISignal oldSignal)
        {
            // Adds nothing beyond the shared comparison.
            base.CompareSignalProperties(signal, oldSignal);
        }

		/// <summary>
		/// See base class
		/// </summary>
		/// <param name="prop">Property to reset.</param>
		protected override void ResetSignalProperty(SynchronizingProperty prop)
		{
			base.ResetSignalProperty(prop);
		}
	}

	/// <summary>
	/// Imported DLT signal
	/// </summary>
	internal class SynchronizingSignalDlt : SynchronizingArraySignal
	{

        /// <summary>
        /// Empty, so the DLT signal supports exactly the keys of its base classes.
        /// </summary>
        private static readonly String[] supportedProperties = new String[] { };

        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Every key goes to ResetSignalProperty, which ignores keys it has no case for.
            switch (prop.Property)
            {
                default:
                    // reset properties of base class
                    ResetSignalProperty(prop);
                    break;
            }
        }

        /// <summary> See base class for documentation. </summary> 
        protected override List<String> SupportedProperties
        {
            get
            {
                List<String> props = new List<String>();

                foreach (String prop in base.SupportedProperties)
                {
                    props.Add(prop);
                }
                foreach (String prop in supportedProperties)
                {
                    props.Add(prop);
                }

                return props;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingSignalDlt"/> class.
        /// </summary>
        public SynchronizingSignalDlt(SynchronizingDltMessage message, IDltSignal signal, IDltSignal oldSignal) : base(signal, message, oldSignal as ISynchronizableImporterObject, ImporterObjectType.SIGNAL_DLT)
		{
			// Sets the caption, then runs the comparison once, in the constructor, after the base
			// constructor has run.
			objectTypeName = Resources.PROPERTY_GRID_CAPTION_SIGNAL_DLT;
            TestProperties(signal, oldSignal);
        }

        private void TestProperties(IDltSignal signal,
                                    IDltSignal oldSignal)
		{
		    // DLT signals have no extra properties, so only the shared comparison runs.
		    CompareSignalProperties(signal, oldSignal);
		}
	}
}
