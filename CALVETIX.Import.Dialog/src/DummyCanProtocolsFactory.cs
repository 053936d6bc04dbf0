/*
 * Supplies lightweight model objects for a CAN database import that only needs message and signal
 * names. Each Create method returns a new Dummy instance and ignores its ECU, signal or
 * protocol-type argument, so the caller links the objects itself, as SetupModel does with
 * AddEcuList, AddProtocol and AddCanMsgList. The three nested scaling classes let an importer
 * record factor/offset, interpolation-table and verbal-table conversions. Each one checks the
 * transformation mode it is given and throws ApplicationException for a mode it cannot hold.
 */
namespace CALVETIX.Import.Dialog
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Dialog.Properties;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Subclassing some classes to provide the scaling
    /// </summary>
    internal class DummyCanProtocolsFactory
    {
        /// <summary>
        /// Factor and Offset are plain stored values that start at 0.0; DummyVTab derives from this
        /// class to reuse them.
        /// </summary>
        public class DummyFactorOffsetScaling : IFactorOffsetScaling
        {
            public double Factor { get; set; }

            public double Offset { get; set; }

            public virtual TransformationMode TransformationMode
            {
                get
                {
                    return this.transformationMode;
                }

                // The setter only validates: FactorOffset passes and any other mode throws, but
                // the field is not written, so the getter keeps returning whatever the field
                // already holds.
                set
                {
                    if (value != TransformationMode.FactorOffset)
                    {
                        throw new System.ApplicationException(Resources.ERROR_UNSUPPORTED_FACTOR_OFFSET_SCALING_MODE);
                    }
                }
            }

            /// <summary>
            /// Protected so that DummyVTab can set its verbal-table mode in its constructor and
            /// through its overriding setter.
            /// </summary>
            protected TransformationMode transformationMode;
        }

        /// <summary>
        /// Keeps the interpolation table as sorted key/value pairs, so enumeration yields keys in
        /// ascending order whatever the insertion order.
        /// </summary>
        public class DummyCompuTab : System.Collections.Generic.SortedDictionary<double, double>, ICompuTabScaling
        {
            /// <summary>
            /// Identity defaults: factor 1 and offset 0 leave a raw value unchanged until an
            /// importer sets other values.
            /// </summary>
            public DummyCompuTab()
       : base()
            {
                Factor = 1.0;
                Offset = 0.0;
                DefaultText = null;
            }

            /// <summary>
            /// Fixed at InterpolationTable; assigning that value changes nothing, and any other
            /// mode throws.
            /// </summary>
            public TransformationMode TransformationMode
            {
                get
                {
                    return TransformationMode.InterpolationTable;
                }

                set
                {
                    if (value != TransformationMode.InterpolationTable)
                    {
                        throw new System.ApplicationException(Resources.ERROR_UNSUPPORTED_COMPU_TAB_MODE);
                    }
                }
            }

            public double Factor
            {
                get;
                set;
            }

            public double Offset
            {
                get;
                set;
            }

            public string DefaultText
            {
                get;
                set;
            }
        }

        /// <summary>
        /// A verbal table built on the factor/offset base that keeps its entries in a list in the
        /// order they were created.
        /// </summary>
        public class DummyVTab : DummyFactorOffsetScaling, IVTabScaling
        {
            public DummyVTab()
            {
                this.transformationMode = TransformationMode.VerbalTable;
                this.Factor = 1.0;
                this.Offset = 0.0;
                this.DefaultText = null;
            }

            public string DefaultText { get; set; }

            public int GetEntryCount()
            {
                return this.entries.Count;
            }

            /// <summary>
            /// Reads the list by index, so an index outside 0 to GetEntryCount() - 1 throws
            /// ArgumentOutOfRangeException from the list indexer.
            /// </summary>
            public IVTabRangeEntry GetEntry(int index)
            {
                return this.entries[index];
            }

            public override TransformationMode TransformationMode
            {
                get
                {
                    return this.transformationMode;
                }

                // Unlike the base class, this setter stores the value and accepts both VerbalTable
                // and VerbalTableRange.
                set
                {
                    if (value != TransformationMode.VerbalTable && value != TransformationMode.VerbalTableRange)
                    {
                        throw new System.ApplicationException(Resources.ERROR_UNSUPPORTED_VTAB_MODE);
                    }

                    this.transformationMode = value;
                }
            }

            /// <summary>
            /// Appends a new entry with the default 0..1 range and returns it, so the importer
            /// fills in the range and text in place.
            /// </summary>
            public IVTabRangeEntry CreateNewEntry()
            {
                DummyVTabEntry entry = new DummyVTabEntry();
                this.entries.Add(entry);
                return entry;
            }

            public void Clear()
            {
                this.entries.Clear();
            }

            private readonly System.Collections.Generic.List<DummyCanProtocolsFactory.DummyVTabEntry> entries = new System.Collections.Generic.List<DummyCanProtocolsFactory.DummyVTabEntry>();
        }

        /// <summary>
        /// A range entry starts at SensorMin 0 and SensorMax 1, and DisplayText reads back as empty
        /// rather than null.
        /// </summary>
        public class DummyVTabEntry : IVTabRangeEntry
        {
            public DummyVTabEntry()
            {
                this.SensorMin = 0.0;
                this.SensorMax = 1.0;
            }

            public double SensorMin { get; set; }

            public double SensorMax { get; set; }

            public string DisplayText
            {
                get
                {
                    return this.displayText ?? string.Empty;
                }
                set
                {
                    this.displayText = value;
                }
            }

            /// <summary>
            /// Orders by SensorMin, then SensorMax, then text, with a null text sorting before any
            /// non-null one. For example, {0, 1, "a"} against {0, 2, "a"} returns -1 at the
            /// SensorMax step and never compares the text.
            /// </summary>
            public int CompareTo(IVTabRangeEntry entry)
            {
                if (SensorMin < entry.SensorMin) return -1;
                if (SensorMin > entry.SensorMin) return 1;

                if (SensorMax < entry.SensorMax) return -1;
                if (SensorMax > entry.SensorMax) return 1;

                if (DisplayText == null)
                {
                    if (entry.DisplayText != null) return -1;
                    return 0;
                }

                if (entry.DisplayText == null) return 1;
                return DisplayText.CompareTo(entry.DisplayText);
            }

            private string displayText = string.Empty;
        }

        public IEcuList CreateEcuList()
        {
            return new DummyEcuList();
        }

        /// <summary>
        /// The protocol type is ignored, so every call yields the same kind of ECU object.
        /// </summary>
        public IEcu CreateEcu(ProtocolTypes protocolType)
        {
            return new DummyEcu();
        }

        /// <summary>
        /// The ECU argument is not used, so the caller must attach the protocol with
        /// ecu.AddProtocol; SetupModel reaches this overload by casting its factory to
        /// DummyCanProtocolsFactory.
        /// </summary>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
        {
            return new DummyFreeRunningProtocol();
        }

        public ICanMessageList CreateCanMessageList()
        {
            return new DummyCanMessageList();
        }

        public ICanMessage CreateCanMessage()
        {
            return new DummyMessage();
        }

        public ICanDBSignal CreateCanDBSignal()
        {
            return new DummySignal();
        }

        public IDataFilter CreateDataFilter()
        {
            return new DummyDataFilter();
        }

        public ILinProtocol CreateLinProtocol(IEcu ecu)
        {
            return new DummyLinProtocol();
        }

        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            return new DummyFactorOffsetScaling();
        }

        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
        {
            return new DummyCompuTab();
        }

        public IVTabScaling CreateVTabScaling(ISignal signal)
        {
            return new DummyVTab();
        }
    }
}
