/*
 * Signal keeps its bit layout (start bit, bit count, mask, byte order) and its imported-signal
 * metadata as named entries in the node's value store. Each getter returns a default when no entry
 * is stored. Import is a two-step exchange through scalingForImport. BeginImport turns the
 * signal's current transformation into a scaling object, which is reachable through OptScaling.
 * FinishImport then derives the binary and physical range and writes the scaling back into the
 * signal. Changes to bit count and byte order raise a ConfiguredRtInit node change. The scripting
 * key map is built once into a static dictionary shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    // Performance (PVIPE-831) 20.12.2013 split MalChannel in MalSignal and MalXcpVariable. Do not inherit from MalChannel.
    public class Signal : Channel, ISignal, IMalSignal
    {
        /// <summary>
        /// Keys for the bit-layout entries in the node's value store. The same keys are added to
        /// KnownProperties.
        /// </summary>
        public const string PARAMETER_BIT_COUNT = "bitCount";
        public const string PARAMETER_BYTE_ORDER = "byteOrder";
        public const string PARAMETER_START_BIT = "startBit";
        public const string PARAMETER_BIT_MASK = "bitMask";

        /// <summary>
        /// Scaling object exchanged with an importer, created lazily by OptScaling or by
        /// BeginImport. FinishImport reads its TransformationMode without a null check, so
        /// BeginImport, the OptScaling getter or a non-null OptScaling assignment must come first.
        /// </summary>
        private IScaling scalingForImport;


        public Signal()
            : base()
        {
            defaultState = false;
        }

        public Signal(IDServer idServer)
            : base(idServer)
        {
            defaultState = false;
        }

        /// <summary>
        /// Initialisiert die Spezialparameter dieser Signal mit der übergebenen Signal.
        /// Bei Copy &amp; Paste wird das vom PasteVisitor aufgerufen
        /// </summary>
        /// <param name="sourceNode"></param>
        /// <param name="insertIndex"></param>
        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            // The base call copies the common channel data first. Only the bit-layout values are
            // copied here.
            base.EditPaste(sourceNode, insertIndex);
            Signal signalToPaste = sourceNode as Signal;
            // If the source is not a Signal, the paste keeps just the part done by the base class.
            if (signalToPaste == null)
                return;

            // The values are copied in this order. If one setter throws, the error is traced, the
            // later values stay unchanged, and the paste as a whole still completes.
            try
            {
                BitCount = signalToPaste.BitCount;
                ByteOrder = signalToPaste.ByteOrder;
                StartBit = signalToPaste.StartBit;
                BitMask = signalToPaste.BitMask;
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base,
                    "CONFIGURATION", "Paste-Signal {0}: {1}", Name, ex.ToString());
            }
        }

        /// <summary>
        /// SamplingRate.
        /// </summary>
        public virtual double SamplingRate
        {
            // Alias for SampleRateValue. It is virtual, so subclasses may redirect it.
            get { return SampleRateValue; }
            set { SampleRateValue = value; }
        }

        /// <summary>
        /// IMalSignal.PhysMin
        /// </summary>
        public double PhysMin
        {
            // PhysMin and PhysMax map the interface names onto the existing display range,
            // DisplayMin and DisplayMax.
            get { return DisplayMin; }
            set { DisplayMin = value; }
        }

        /// <summary>
        /// IMalSignal.PhysMax
        /// </summary>        
        public double PhysMax
        {
            get { return DisplayMax; }
            set { DisplayMax = value; }
        }

        /// <summary>
        /// IMalSignal.Unit
        /// </summary>
        public string Unit
        {
            // Alias for PhysicalUnit under the interface name.
            get { return PhysicalUnit; }
            set { PhysicalUnit = value; }
        }

        #region IMalSignal Members

        /// <summary>
        /// IMalSignal.StartBit
        /// </summary>
        public int StartBit
        {
            // Returns 0 when no start bit is stored.
            get { return (int)GetValue(PARAMETER_START_BIT, 0); }
            set
            {
                // Returns early only if the value is unchanged and an entry already exists. When
                // nothing is stored, assigning the default still writes it: a fresh signal given
                // StartBit = 0 reads 0 but HasValue is false, so 0 is stored explicitly.
                if (value == StartBit && HasValue(PARAMETER_START_BIT))
                    return;

                SetOrAddRecordableValue(PARAMETER_START_BIT, value);
            }
        }

        /// <summary>
        /// IMalSignal.BitMask
        /// </summary>
        public ulong BitMask
        {
            // The default has all 64 bits set.
            get { return (ulong)GetValue(PARAMETER_BIT_MASK, ulong.MaxValue); }
            set
            {
                if (value == BitMask && HasValue(PARAMETER_BIT_MASK))
                    return;

                SetOrAddRecordableValue(PARAMETER_BIT_MASK, value);
            }
        }

        /// <summary>
        ///IMalSignal.BitCount
        /// </summary>
        public int BitCount
        {
            // Returns 16 when no bit count is stored. FinishImport uses this count to derive the
            // binary range of integer types.
            get { return (int)GetValue(PARAMETER_BIT_COUNT, 16); }
            set
            {
                if (value == BitCount && HasValue(PARAMETER_BIT_COUNT))
                    return;

                SetOrAddRecordableValue(PARAMETER_BIT_COUNT, value);
                // Only bit count and byte order raise ConfiguredRtInit. Start bit and mask are
                // stored without a node change.
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        ///IMalSignal.ByteOrder
        /// </summary>
        public ByteOrder ByteOrder
        {
            // The value is stored as an int, as the setter casts it, and cast back to the enum
            // when read.
            get { return (ByteOrder)GetValue(PARAMETER_BYTE_ORDER, ByteOrder.INTEL); }
            set
            {
                if (value == ByteOrder && HasValue(PARAMETER_BYTE_ORDER))
                    return;

                SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Static, so one map is shared by every Signal. SignalEcu keeps its own separate cache.
        /// </summary>
        private static Dictionary<string, string> commands;

        private static bool commandListInited = false;

        /// <summary>
        /// IPEmotion.Model.IpeMotionNode.KnownProperties
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The first read builds the map from base.KnownProperties. Every later read
                // returns that same dictionary instance.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    // Dictionary.Add throws ArgumentException if the base map already holds one of
                    // these keys.
                    commands.Add(PARAMETER_BIT_COUNT, "BitCount");
                    commands.Add(PARAMETER_BYTE_ORDER, "ByteOrder");
                    commands.Add(PARAMETER_START_BIT, "StartBit");
                    commands.Add(PARAMETER_BIT_MASK, "BitMask");
                    commandListInited = true;
                }
                return commands;
            }
        }

        #endregion

        /// <summary>
        /// IMalSignal.IsSigned
        /// </summary>
        /// <value>True, wenn der Datentyp integer oder float des Signal signed ist, false wenn es unsigned ist und true wenn es weder das eine noch das andere ist.</value>
        public bool IsSigned
        {
            get
            {
                // Signed integers, both float types and BLOCK report true, and unsigned integers
                // and BIT report false. Any other data type also falls to true.
                switch (DataType)
                {
                    case DataType.INT8:
                    case DataType.INT16:
                    case DataType.INT32:
                    case DataType.INT64:
                    case DataType.FLOAT32:
                    case DataType.FLOAT64:
                    case DataType.BLOCK:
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
            set
            {
                // Only switches between the signed and unsigned integer of the same width. For
                // example, U_INT16 set to true becomes INT16, and INT32 set to false becomes
                // U_INT32. Floats, BLOCK, BIT and other types are left as they are, so setting
                // false on FLOAT32 still reads true afterwards.
                switch (DataType)
                {
                    case DataType.U_INT8:
                        if (value) DataType = DataType.INT8;
                        break;
                    case DataType.U_INT16:
                        if (value) DataType = DataType.INT16;
                        break;
                    case DataType.U_INT32:
                        if (value) DataType = DataType.INT32;
                        break;
                    case DataType.U_INT64:
                        if (value) DataType = DataType.INT64;
                        break;
                    case DataType.INT8:
                        if (!value) DataType = DataType.U_INT8;
                        break;
                    case DataType.INT16:
                        if (!value) DataType = DataType.U_INT16;
                        break;
                    case DataType.INT32:
                        if (!value) DataType = DataType.U_INT32;
                        break;
                    case DataType.INT64:
                        if (!value) DataType = DataType.U_INT64;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Scaling für Import.
        /// </summary>
        public IScaling OptScaling
        {
            // On first read, creates a factor/offset Scaling seeded from ScalingFactor and
            // ScalingOffset. Later reads return the same object and do not read the signal's
            // values again.
            get
            {
                if (scalingForImport == null)
                {
                    scalingForImport = new Scaling();
                    var fos = scalingForImport as IFactorOffsetScaling;

                    fos.Factor = ScalingFactor;
                    fos.Offset = ScalingOffset;
                }

                return scalingForImport;
            }
            set
            {
                // Any IScaling is stored. Assigning null makes the next read build a fresh
                // factor/offset scaling.
                scalingForImport = value;
            }
        }

        /// <summary>
        /// Import - aktuelle Controlparameter in die für den Import nötige Scalingart überführen
        /// </summary>
        public void BeginImport()
        {
            // Chooses the scaling object from the signal's own transformation mode. An existing
            // object is reused when it already has the needed interface, and is refilled from the
            // signal.
            switch (TransformationMode)
            {
                case TransformationMode.FactorOffset:
                    // A factor/offset object is kept only if its mode is FactorOffset. Otherwise
                    // it is replaced with a new Scaling.
                    if (scalingForImport == null || scalingForImport.TransformationMode != TransformationMode.FactorOffset)
                    {
                        scalingForImport = new Scaling();
                        scalingForImport.TransformationMode = TransformationMode.FactorOffset;
                    }
                    break;

                case TransformationMode.InterpolationTable:
                    // An existing table object is reused, but it is cleared first so no points
                    // from an earlier import remain.
                    var ict = scalingForImport as ICompuTabScaling;
                    if (ict == null)
                    {
                        scalingForImport = ict = new CompuTabScaling();
                        scalingForImport.TransformationMode = TransformationMode.InterpolationTable;
                    }
                    ict.Clear();
                    for (int i = 0; i < InterpolationTableSize; i++)
                    {
                        double physValue;
                        double binarValue;
                        GetInterpolationTablePoint(i, out physValue, out binarValue); // GetInterpolationTablePoint(sensor (binary), physical)
                        ict.Add(physValue, binarValue); // ICompuTabScaling.Add(physical, binary)
                    }
                    ict.DefaultText = string.Empty;
                    break;

                case TransformationMode.VerbalTable:
                case TransformationMode.VerbalTableRange:
                    // Plain and range verbal tables take the same path. A newly created table gets
                    // the signal's exact mode, so the mode is preserved.
                    var ivt = scalingForImport as IVTabScaling;
                    if (ivt == null)
                    {
                        scalingForImport = ivt = new VerbalTable();
                        scalingForImport.TransformationMode = TransformationMode;
                    }

                    ivt.Clear();
                    for (int i = 0; i < VerbalTableSize; i++)
                    {
                        // Here VerbalTable means the signal's own verbal table member, not the
                        // type created on the lines above.
                        IVTabRangeEntry entryinIpe = VerbalTable.GetEntry(i);
                        var entry = ivt.CreateNewEntry();
                        entry.SensorMin = entryinIpe.SensorMin;
                        entry.SensorMax = entryinIpe.SensorMax;
                        entry.DisplayText = entryinIpe.DisplayText;
                    }

                    // The default text and the entries come from the signal, so the object mirrors
                    // the current configuration before the importer sees it.
                    ivt.DefaultText = VerbalTableDefaultText;

                    ivt.Factor = Factor;
                    ivt.Offset = Offset;

                    break;
            }

            // Every mode ends by writing ScalingFactor and ScalingOffset into the import object
            // through IFactorOffsetScaling.
            var fs = scalingForImport as IFactorOffsetScaling;
            fs.Factor = ScalingFactor;
            fs.Offset = ScalingOffset;
        }

        /// <summary>
        /// Import - Übernahme der Scalings nach dem Import
        /// </summary>
        public void FinishImport()
        {
            double factor, offset;

            // A scaling without factor/offset gives the identity, factor 1 and offset 0, for the
            // range computation below.
            IFactorOffsetScaling fos = scalingForImport as IFactorOffsetScaling;
            factor = fos == null ? 1.0 : fos.Factor;
            offset = fos == null ? 0.0 : fos.Offset;

            //bis 14.05 lag der Wertebereich bei 32 Bit immer bei +/-2^31. Muss der Wertebereich verschoben werden, so reicht das so nicht mehr aus, hier für den Import eine
            //Sonderbehandlung für den MAL_Float Datentyp eingefügt.

            if (DataType.IsFloat())
            {
                // Float signals with a non-identity scaling get a fixed signed 32-bit binary range
                // and an empty sensor unit. With identity scaling, the stored sensor unit entry is
                // removed. For example, factor 0.5 and offset 10 give a physical range from
                // -1073741814 to 1073741833.5.
                if (factor != 1.0 || offset != 0.0)
                {
                    BinaryMin = -1*Math.Pow(2, 31);
                    BinaryMax = Math.Pow(2, 31) - 1;
                    SetOrAddValue(PARAMETER_SENSOR_UNIT, string.Empty);
                }
                else
                {
                    RemoveValue(PARAMETER_SENSOR_UNIT);
                }
            }
            else if (IsSigned)
            {
                // Signed two's-complement range for the bit count. For example, 8 bits gives -128
                // to 127.
                BinaryMin = -1 * Math.Pow(2, BitCount - 1);
                BinaryMax = Math.Pow(2, BitCount - 1) - 1;
            }
            else
            {
                // Unsigned range for the bit count. For example, 12 bits gives 0 to 4095.
                BinaryMin = 0;
                BinaryMax = Math.Pow(2, BitCount) - 1;
            }

            // Each binary limit is mapped linearly. For example, unsigned 8-bit with factor 0.1
            // and offset -40 gives -40 to -14.5. A negative factor makes pmin larger than pmax,
            // and both are passed on as computed.
            double pmin = BinaryMin * factor + offset;
            double pmax = BinaryMax * factor + offset;

            SetPhysicalRange(pmin, pmax);

            // The range above is set for every mode. From here on, the signal's mode and tables
            // change only for a usable import result.
            switch (scalingForImport.TransformationMode)
            {
                case TransformationMode.FactorOffset:
                    TransformationMode = TransformationMode.FactorOffset;
                    break;

                case TransformationMode.InterpolationTable:
                    var ict = scalingForImport as ICompuTabScaling;
                    // A table with fewer than two points is ignored. The signal then keeps its
                    // previous mode and table.
                    if (ict != null && ict.Count > 1)
                    {
                        TransformationMode = TransformationMode.InterpolationTable;
                        InterpolationTableSize = ict.Count;
                        int i = 0;
                        // Points are written in the order the table enumerates them, with indices
                        // 0 to Count-1.
                        foreach (KeyValuePair<double, double> pair in ict)
                        {
                            SetInterpolationTablePoint(i, pair.Key, pair.Value);
                            i++;
                        }
                    }
                    break;

                case TransformationMode.VerbalTable:
                case TransformationMode.VerbalTableRange:
                    {
                        var ivt = scalingForImport as IVTabScaling;
                        // An empty verbal table, or Settings.IgnoreVerbalTable, leaves the
                        // signal's mode and verbal table unchanged.
                        if (ivt != null && ivt.GetEntryCount() > 0 && !Settings.IgnoreVerbalTable)
                        {
                            TransformationMode = scalingForImport.TransformationMode;
                            VerbalTable = new VerbalTable(); // equivalent zu VerbalTableInterpreter.ClearVerbalTable();     
                            int entryCount = ivt.GetEntryCount();
                            for (int i = 0; i < entryCount; ++i)
                            {
                                IVTabRangeEntry entryFromImport = ivt.GetEntry(i);
                                IVTabRangeEntry entryinIpe = VerbalTable.CreateNewEntry();
                                entryinIpe.SensorMin = entryFromImport.SensorMin;
                                entryinIpe.SensorMax = entryFromImport.SensorMax;
                                entryinIpe.DisplayText = entryFromImport.DisplayText;
                            }

                            VerbalTable.DefaultText = ivt.DefaultText;
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// Aufräumen.
        /// </summary>
        public override void PrepareRemove()
        {
            // The signal is unregistered from its configuration first, while it is still attached,
            // and only then is the base cleanup run.
            if (this.Configuration != null)
                this.Configuration.RemoveVariable(this);

            base.PrepareRemove();
        }

        /// <summary>
        /// Hierarchieebenen bis Root werden iteriert.
        /// </summary>
        /// <returns>
        /// Liefert den Ausdruck um das Signal im Skripting ansprechen zu können.
        /// </returns>
        public override string HierarchieToScriptCode()
        {
            string returnString = string.Empty;
            // A script path exists only for a signal under a MalConnector that lists it in
            // LocalChannelArray. All other cases return an empty string.
            MalConnector mc = GetAncestorWithType(typeof(MalConnector)) as MalConnector;

            if (mc != null)
            {
                int index = mc.LocalChannelArray.IndexOf(this);
                // A signal that is not in its connector's channel array cannot be addressed and
                // gets no path.
                if (index < 0)
                    return string.Empty;

                var language = ScriptRecorder.Language;

                // Only VBScript produces a path, for example the connector's own expression
                // followed by ".Channels.Item(3)". Any other language returns an empty string.
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        returnString = ((IMacroRecording) mc).HierarchieToScriptCode();
                        // If the connector has no path itself, the signal's suffix is not
                        // appended.
                        if (returnString.Length > 0)
                            returnString = returnString + ".Channels.Item(" + index + ")";
                        break;
                }
            }

            return returnString;
        }

        /// <summary>
        /// IMalSignal.BitCount
        /// </summary>
        public int BitCountUi
        {
            get { return BitCount; }
            set
            {
                // The range check of 1 to 64 is applied only on this UI path, so 0 or 65 throws.
                // The BitCount setter itself accepts any value.
                if (value < 1 || value > 64)
                    throw new ParameterValueInvalidException(Resources.VALUE_NOT_AVAILABLE);
                BitCount = value;
            }
        }

        /// <summary>
        ///IMalSignal.ByteOrder
        ///</summary>
        public ByteOrderUi ByteOrderUi
        {
            // ByteOrderUi uses the same stored key as ByteOrder, so both views share one value.
            // This setter has no equality check, so every assignment raises a node change.
            get { return (ByteOrderUi)GetValue(PARAMETER_BYTE_ORDER, ByteOrderUi.INTEL); }
            set
            {
                SetOrAddRecordableValue(PARAMETER_BYTE_ORDER, (int)value);
                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        protected override void SetFromDefault(MalNode defaultNode)
        {
            // Only NoValueMode is taken from a Signal default. A default of any other node type is
            // ignored.
            Signal defaultSignal = defaultNode as Signal;
            if (defaultSignal == null)
                return;

            NoValueMode = defaultSignal.NoValueMode;
        }

        #region IImportedSignal / IImportedMultiplexedSignal Members

        public string DisplayIdentifier
        {
            // Falls back to the signal's Name when no display identifier is stored.
            get { return (string)GetValue("displayIdentifier", Name); }
            set { SetOrAddValue("displayIdentifier", value); }
        }

        public string CompuMethod
        {
            get { return (string)GetValue("compuMethod", string.Empty); }
            set { SetOrAddValue("compuMethod", value); }
        }

        public MultiplexerType MultiplexerType
        {
            // Defaults to NormalSignal. The value is stored as an int like the other enum entries.
            get { return (MultiplexerType)GetValue("multiplexerType", (int)MultiplexerType.NormalSignal); }
            set { SetOrAddValue("multiplexerType", (int)value); }
        }

        public string MultiplexerSignalKey
        {
            get { return (string)GetValue("multiplexerSignalKey", string.Empty); }
            set { SetOrAddValue("multiplexerSignalKey", value); }
        }

        public int MultiplexerStartBit
        {
            get { return (int)GetValue("multiplexerStartBit", 0); }
            set { SetOrAddValue("multiplexerStartBit", value); }
        }

        public int MultiplexerBitCount
        {
            get { return (int)GetValue("multiplexerBitCount", 0); }
            set { SetOrAddValue("multiplexerBitCount", value); }
        }

        public ByteOrder MultiplexerByteOrder
        {
            get { return (ByteOrder)GetValue("multiplexerByteOrder", (int)ByteOrder.INTEL); }
            set { SetOrAddValue("multiplexerByteOrder", (int)value); }
        }

        /// <summary>
        /// A copy of the stored values; change them through Add/RemoveMultiplexerValue.
        /// </summary>
        public IList<uint> MultiplexerValues
        {
            get { return new List<uint>((uint[])GetValue("multiplexerValues", new uint[0])); }
        }

        public void AddMultiplexerValue(uint value)
        {
            // Appends without checking for duplicates and stores a new array in place of the old
            // one.
            SetOrAddValue("multiplexerValues", MultiplexerValues.Concat(new[] { value }).ToArray());
        }

        public void RemoveMultiplexerValue(uint value)
        {
            // Removes every occurrence of the value. If the value is absent, the same contents are
            // still rewritten.
            SetOrAddValue("multiplexerValues", MultiplexerValues.Where(v => v != value).ToArray());
        }

        #endregion
    }
}
