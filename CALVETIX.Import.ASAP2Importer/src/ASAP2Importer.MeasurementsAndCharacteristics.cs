/*
 * Creates XCP signals for MEASUREMENTs and CHARACTERISTICs. ImportMeasurements places each
 * measurement in the DAQ list of its first event that has a list, and returns the placed signals
 * by name. ImportCharacteristics must run afterwards, because Axis looks up axis input quantities
 * in that dictionary. Characteristics get a data type from their record layout's FNC_VALUES, a
 * possibly mapped address, and axis descriptions. They are added to a calibration page per memory
 * segment. Record layouts and pages are cached per name within one call. The module, factory,
 * conversions, ModCommon and moduleAlignments are shared with the other parts of the class, as are
 * the UseNotAssignedDaqList and DontMapCharacteristics options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>MEASUREMENTs into the DAQ lists of their events, CHARACTERISTICs with record layouts and axes into calibration pages.</summary>
    public partial class ASAP2Importer
    {
        /// <summary>
        /// notAssigned is created lazily by NotAssigned and cleared at the start of each
        /// ImportMeasurements, so a list added to one protocol is not reused for another.
        /// </summary>
        private IXcpDaqList notAssigned;

        private Dictionary<string, IXcpSignal> ImportMeasurements(IXcpProtocol xcp, Dictionary<ushort, IXcpDaqList> byEvent)
        {
            Dictionary<string, IXcpSignal> signals = new Dictionary<string, IXcpSignal>();
            notAssigned = null;
            // The first non-STIM list is the fallback when no event matches and the "Not assigned"
            // list is not wanted.
            IXcpDaqList first = xcp.DaqListList.Cast<IXcpDaqList>().FirstOrDefault(l => l.DaqType != DaqType.STIM);
            foreach (A2lBlock block in module.All("MEASUREMENT"))
            {
                IXcpSignal signal = factory.CreateXcpSignal(ImportedSignalType.Measurement);
                signal.ShiftCount = SetMeasurement(signal, block);
                signal.Address = (uint)block.NumberAfter("ECU_ADDRESS", 0);
                signal.AddressExt = (int)block.NumberAfter("ECU_ADDRESS_EXTENSION", 0);

                List<uint> events = EventsOf(block, false);
                List<uint> defaults = EventsOf(block, true);
                signal.AssignableEventNumbers = events;
                signal.EventNumberFixed = IsFixed(block);
                // Default events come before all assignable events. With DEFAULT_EVENT_LIST EVENT
                // 2 and FIXED_EVENT_LIST EVENT 1 2, the candidates are 2, 1, 2 and the preferred
                // event is 2.
                IEnumerable<uint> candidates = defaults.Concat(events);
                // uint.MaxValue is "no preferred event" to the import dialog.
                signal.PreferedEventNumber = candidates.DefaultIfEmpty(uint.MaxValue).First();
                // Event numbers are cut to ushort for the lookup, and the first candidate that has
                // a DAQ list wins.
                IXcpDaqList daqList = candidates.Where(e => byEvent.ContainsKey((ushort)e)).Select(e => byEvent[(ushort)e]).FirstOrDefault();
                if (daqList == null)
                {
                    daqList = UseNotAssignedDaqList ? NotAssigned(xcp) : first;
                }
                if (daqList == null)
                {
                    // A measurement is dropped here only when no list exists and the option is
                    // off. It then stays out of the returned dictionary, so no axis can use it as
                    // input.
                    continue;
                }
                // The "Not assigned" list gets no sampling rate. Otherwise, a 10 ms interval gives
                // 100 per second.
                if (daqList.SampleInterval > 0 && daqList.DaqType != DaqType.NotAssigned)
                {
                    signal.SamplingRate = 1000.0 / daqList.SampleInterval;
                }
                daqList.AddSignal(signal, false);
                // A repeated name is added to its DAQ list again, but it replaces the earlier
                // entry in the dictionary.
                signals[signal.SignalKey] = signal;
            }
            return signals;
        }

        private IXcpDaqList NotAssigned(IXcpProtocol xcp)
        {
            if (notAssigned == null)
            {
                notAssigned = factory.CreateXcpDaqList(DaqTransLayer(xcp, null, 0));
                notAssigned.Name = "Not assigned";
                notAssigned.DaqType = DaqType.NotAssigned;
                xcp.AddDaqList(notAssigned);
            }
            return notAssigned;
        }

        /// <summary>The event channels a measurement's IF_DATA XCP DAQ_EVENT names: the default ones, or all it may use.</summary>
        private static List<uint> EventsOf(A2lBlock measurement, bool defaultsOnly)
        {
            // Across all XCP IF_DATA of the measurement, EVENT words are collected. With
            // defaultsOnly false, they come from DAQ_EVENT itself and every child block except
            // DEFAULT_EVENT_LIST. With defaultsOnly true, they come only from DEFAULT_EVENT_LIST
            // blocks. Duplicates are kept.
            List<uint> events = new List<uint>();
            foreach (A2lBlock daqEvent in measurement.XcpData().Select(b => b.Block("DAQ_EVENT")).Where(b => b != null))
            {
                List<A2lBlock> lists = new List<A2lBlock>();
                if (!defaultsOnly)
                {
                    lists.Add(daqEvent);
                    lists.AddRange(daqEvent.Blocks.Where(b => b.Name != "DEFAULT_EVENT_LIST"));
                }
                else
                {
                    lists.AddRange(daqEvent.All("DEFAULT_EVENT_LIST"));
                }
                foreach (A2lBlock list in lists)
                {
                    events.AddRange(list.WordsAfter("EVENT").Select(w => (uint)w.Number));
                }
            }
            return events;
        }

        private static bool IsFixed(A2lBlock measurement)
        {
            // FIXED_EVENT_LIST counts whether it appears as a word or as a block.
            return measurement.XcpData().Select(b => b.Block("DAQ_EVENT")).Any(b => b != null && (b.Has("FIXED_EVENT_LIST") || b.Block("FIXED_EVENT_LIST") != null));
        }

        /// <summary>Data type, bit mask and the common values of a MEASUREMENT; returns the shift of its mask.</summary>
        private uint SetMeasurement(IImportedSignal signal, A2lBlock block)
        {
            // MEASUREMENT words are name 0, comment 1, data type 2, conversion 3, lower limit 6
            // and upper limit 7. SetDataType must come first, because Create reads the signal's
            // data type, sign and bit count when sampling a FORM.
            SetDataType(signal, block.Text(2), block);
            SetCommon(signal, block, block.Text(3), block.Number(6), block.Number(7));
            ulong mask = (ulong)block.NumberAfter("BIT_MASK", 0);
            uint shift = 0;
            // The shift is the number of trailing zero bits, so BIT_MASK 0x0F00 gives 8. A missing
            // or zero mask leaves BitMask unset and the shift 0.
            if (mask != 0)
            {
                signal.BitMask = mask;
                while ((mask & 1) == 0)
                {
                    mask >>= 1;
                    shift++;
                }
            }
            return shift;
        }

        /// <summary>Name, comment, byte order, unit, limits and conversion of a measurement or characteristic.</summary>
        private void SetCommon(IImportedSignal signal, A2lBlock block, string conversion, double lower, double upper)
        {
            signal.SignalKey = block.Text(0);
            signal.Name = block.Text(0);
            // The display identifier defaults to the name, and the unit defaults to the
            // conversion's unit, empty for an unknown one.
            signal.DisplayIdentifier = block.TextAfter("DISPLAY_IDENTIFIER", block.Text(0));
            signal.Comment = block.Text(1);
            signal.ByteOrder = ByteOrderOf(block, ModCommon.ByteOrder);
            signal.CompuMethod = conversion;
            signal.Unit = block.TextAfter("PHYS_UNIT", conversions.Unit(conversion));
            signal.SetPhysicalRange(lower, upper);
            signal.OptScaling = conversions.Create(conversion, signal, factory, lower, upper);
        }

        private void ImportCharacteristics(IXcpProtocol xcp, Dictionary<string, IXcpSignal> measurements)
        {
            Dictionary<string, IXcpCalibrationPage> pages = new Dictionary<string, IXcpCalibrationPage>();
            Dictionary<string, RecordLayout> layouts = new Dictionary<string, RecordLayout>();
            // The first AXIS_PTS of each name, as the COM, RES and CURVE axes refer to it.
            Dictionary<string, A2lBlock> axisPts = new Dictionary<string, A2lBlock>();
            // The first AXIS_PTS of each name is kept; later duplicates are ignored.
            foreach (A2lBlock block in module.All("AXIS_PTS"))
            {
                if (!axisPts.ContainsKey(block.Text(0)))
                {
                    axisPts[block.Text(0)] = block;
                }
            }
            foreach (A2lBlock block in module.All("CHARACTERISTIC"))
            {
                string type = block.Text(2);
                // Other characteristic types, such as VAL_BLK or ASCII, are not imported.
                if (type != "VALUE" && type != "CURVE" && type != "MAP")
                {
                    continue;
                }
                RecordLayout layout = Layout(block.Text(4), block, layouts);
                IXcpSignal signal = factory.CreateXcpSignal(ImportedSignalType.Characteristic);
                // The data type comes from FNC_VALUES, turned back into its ASAP2 name for
                // SetDataType. A layout without FNC_VALUES has UNDEFINED, which is not in
                // DataTypeNames, so DataTypeOf throws.
                SetDataType(signal, DataTypeName(layout.FncValues.DataType), block);
                // CHARACTERISTIC words are name 0, comment 1, type 2, address 3, record layout 4,
                // conversion 6, lower limit 7 and upper limit 8.
                SetCommon(signal, block, block.Text(6), block.Number(7), block.Number(8));
                A2lBlock segment;
                // The segment found here also picks the calibration page, even when mapping is
                // switched off.
                signal.Address = MappedAddress((uint)block.Number(3), out segment);
                signal.AddressExt = (int)block.NumberAfter("ECU_ADDRESS_EXTENSION", 0);

                CharacteristicDescription description = new CharacteristicDescription
                {
                    RecordLayout = layout,
                    LowerLimit = block.Number(7),
                    UpperLimit = block.Number(8),
                    DataAddress = signal.Address,
                    ArraySizeX = 1,
                    ArraySizeY = 1,
                    CalibrationAccess = block.Has("READ_ONLY") ? CalibrationAccess.NO_CALIBRATION : CalibrationAccess.CALIBRATION
                };
                CalibrationAccess access;
                // A CALIBRATION_ACCESS whose text is a valid enum name overrides the READ_ONLY
                // choice.
                if (Enum.TryParse(block.TextAfter("CALIBRATION_ACCESS", string.Empty), out access))
                {
                    description.CalibrationAccess = access;
                }
                List<A2lBlock> axes = block.All("AXIS_DESCR").ToList();
                if (type != "VALUE")
                {
                    // A CURVE needs one AXIS_DESCR and a MAP two; any extra ones are ignored.
                    if (axes.Count < (type == "MAP" ? 2 : 1))
                    {
                        throw new A2lFormatException(string.Format("CHARACTERISTIC {0}: AXIS_DESCR missing", signal.SignalKey), block.Line);
                    }
                    // The data type becomes CURVE or MAP after SetDataType has set the bit count
                    // and sign from FNC_VALUES, and those values are kept.
                    signal.DataType = type == "CURVE" ? DataType.CURVE : DataType.MAP;
                    description.AxisDescriptionX = Axis(axes[0], signal, measurements, layouts, axisPts);
                    description.ArraySizeX = description.AxisDescriptionX.AxisPoints;
                    description.XAxisDataAddress = AxisAddress(description.AxisDescriptionX, out uint xSize);
                    description.XAxisDataSize = xSize;
                    if (type == "MAP")
                    {
                        description.AxisDescriptionY = Axis(axes[1], signal, measurements, layouts, axisPts);
                        description.ArraySizeY = description.AxisDescriptionY.AxisPoints;
                        description.YAxisDataAddress = AxisAddress(description.AxisDescriptionY, out uint ySize);
                        description.YAxisDataSize = ySize;
                    }
                }
                // The record size adds the STD_AXIS points to the values only where the layout
                // stores axis points for that axis.
                description.DataSize = description.GetDataSizeInBytes()
                    + (layout.AxisPtsX != null && description.AxisDescriptionX != null && description.AxisDescriptionX.AxisType == AxisType.StdAxis ? description.GetStdXAxisDataSizeInBytes() : 0)
                    + (layout.AxisPtsY != null && description.AxisDescriptionY != null && description.AxisDescriptionY.AxisType == AxisType.StdAxis ? description.GetStdYAxisDataSizeInBytes() : 0);
                signal.CharacteristicDescription = description;
                Page(xcp, segment, pages).AddSignal(signal, false);
            }
        }

        /// <summary>The calibration page of the memory segment holding the characteristic, or the module's default page.</summary>
        private IXcpCalibrationPage Page(IXcpProtocol xcp, A2lBlock segment, Dictionary<string, IXcpCalibrationPage> pages)
        {
            // Characteristics outside every MEMORY_SEGMENT share one page named "Characteristics",
            // and pages are created once per name.
            string name = segment == null ? "Characteristics" : segment.Text(0);
            IXcpCalibrationPage page;
            if (!pages.TryGetValue(name, out page))
            {
                page = factory.CreateXcpCalibrationPage();
                page.Name = name;
                if (segment != null)
                {
                    // MEMORY_SEGMENT words are name 0, program type 2, memory type 3, base address
                    // 5 and size 6. An enum text that does not parse leaves the page's default.
                    page.BaseAddress = (uint)segment.Number(5);
                    page.PageLength = (uint)segment.Number(6);
                    MemorySegmentMemoryType memoryType;
                    if (Enum.TryParse(segment.Text(3), out memoryType))
                    {
                        page.MemoryType = memoryType;
                    }
                    MemorySegmentPrgType prgType;
                    if (Enum.TryParse(segment.Text(2), out prgType))
                    {
                        page.PrgType = prgType;
                    }
                    A2lBlock xcpSegment = XcpSegment(segment);
                    if (xcpSegment != null)
                    {
                        // The XCP SEGMENT gives the segment number at word 0 and the address
                        // extension at word 2.
                        page.SegmentNumber = (byte)xcpSegment.Number(0);
                        page.AddressExtension = (byte)xcpSegment.Number(2);
                    }
                }
                xcp.AddCalibrationPage(page);
                pages[name] = page;
            }
            return page;
        }

        private static A2lBlock XcpSegment(A2lBlock memorySegment)
        {
            return memorySegment.XcpData().Select(b => b.Block("SEGMENT")).FirstOrDefault(b => b != null);
        }

        /// <summary>
        /// The address a characteristic is calibrated at: inside a MEMORY_SEGMENT whose XCP SEGMENT has an ADDRESS_MAPPING,
        /// the mapped (RAM) address, unless the caller keeps the file's addresses.
        /// </summary>
        private uint MappedAddress(uint address, out A2lBlock segment)
        {
            A2lBlock modPar = module.Block("MOD_PAR");
            // The segment is the first one whose [address, address + size) contains the address.
            segment = modPar == null ? null : modPar.All("MEMORY_SEGMENT").FirstOrDefault(s => address >= s.Number(5) && address < s.Number(5) + s.Number(6));
            A2lBlock xcpSegment = segment == null ? null : XcpSegment(segment);
            if (xcpSegment == null || DontMapCharacteristics)
            {
                return address;
            }
            foreach (A2lBlock mapping in xcpSegment.All("ADDRESS_MAPPING"))
            {
                // An ADDRESS_MAPPING covers [from, from + length). For example, from 0x80000 to
                // 0xD0000 with length 0x100 moves 0x80010 to 0xD0010. An address outside every
                // mapping is kept.
                if (address >= mapping.Number(0) && address < mapping.Number(0) + mapping.Number(2))
                {
                    return (uint)(address - mapping.Number(0) + mapping.Number(1));
                }
            }
            return address;
        }

        private AxisDescription Axis(A2lBlock block, IXcpSignal characteristic, Dictionary<string, IXcpSignal> measurements, Dictionary<string, RecordLayout> layouts,
            Dictionary<string, A2lBlock> axisPtsByName)
        {
            AxisType axisType;
            // AXIS_DESCR words are type 0, input quantity 1, conversion 2, maximum points 3, lower
            // limit 4 and upper limit 5.
            switch (block.Text(0))
            {
                case "STD_AXIS": axisType = AxisType.StdAxis; break;
                case "FIX_AXIS": axisType = AxisType.FixAxis; break;
                case "COM_AXIS": axisType = AxisType.ComAxis; break;
                case "RES_AXIS": axisType = AxisType.ResAxis; break;
                case "CURVE_AXIS": axisType = AxisType.CurveAxis; break;
                default: throw new A2lFormatException(string.Format("AXIS_DESCR: axis type {0} is unknown", block.Text(0)), block.Line);
            }
            IXcpSignal input;
            // An input name that matches no placed measurement, such as NO_INPUT_QUANTITY, leaves
            // InputQuantity null.
            measurements.TryGetValue(block.Text(1), out input);
            AxisDescription axis = new AxisDescription
            {
                AxisType = axisType,
                InputQuantity = input,
                MaxAxisPoints = (ushort)block.Number(3),
                AxisPoints = (ushort)block.Number(3),
                LowerLimit = block.Number(4),
                UpperLimit = block.Number(5),
                Unit = block.TextAfter("PHYS_UNIT", conversions.Unit(block.Text(2))),
                ByteOrder = ByteOrderOf(block, characteristic.ByteOrder),
                ReadOnly = block.Has("READ_ONLY"),
                DepositType = block.TextAfter("DEPOSIT", "ABSOLUTE") == "DIFFERENCE" ? DepositType.Difference : DepositType.Absolute,
                MaxGrad = block.NumberAfter("MAX_GRAD", 0),
                OptScaling = conversions.Create(block.Text(2), characteristic, factory, block.Number(4), block.Number(5))
            };
            Monotony monotony;
            // Underscores are removed and case is ignored, so MON_INCREASE parses as the enum name
            // MONINCREASE.
            if (Enum.TryParse(block.TextAfter("MONOTONY", string.Empty).Replace("_", string.Empty), true, out monotony))
            {
                axis.Monotony = monotony;
            }
            if (axisType == AxisType.FixAxis)
            {
                axis.FixAxisDescription = new FixAxisDescription { FixAxisPoints = FixPoints(block) };
                axis.AxisPoints = (ushort)axis.FixAxisDescription.FixAxisPoints.Length;
            }
            else if (axisType == AxisType.ComAxis || axisType == AxisType.CurveAxis || axisType == AxisType.ResAxis)
            {
                // A CURVE_AXIS is resolved through CURVE_AXIS_REF and the others through
                // AXIS_PTS_REF, both in the AXIS_PTS dictionary.
                string reference = block.TextAfter(axisType == AxisType.CurveAxis ? "CURVE_AXIS_REF" : "AXIS_PTS_REF", null);
                A2lBlock axisPts;
                if (reference == null || !axisPtsByName.TryGetValue(reference, out axisPts))
                {
                    throw new A2lFormatException(string.Format("AXIS_DESCR: AXIS_PTS {0} not found", reference), block.Line);
                }
                A2lBlock segment;
                IXcpSignal comInput;
                measurements.TryGetValue(axisPts.Text(3), out comInput);
                // AXIS_PTS words are name 0, comment 1, address 2, input 3, record layout 4, max
                // diff 5, conversion 6, maximum points 7, lower limit 8 and upper limit 9.
                axis.AxisPoints = (ushort)axisPts.Number(7);
                axis.ComAxisRecordLayout = Layout(axisPts.Text(4), axisPts, layouts);
                axis.ComAxisDescription = new ComAxisDescription
                {
                    Identifier = axisPts.Text(0),
                    Comment = axisPts.Text(1),
                    Address = MappedAddress((uint)axisPts.Number(2), out segment),
                    InputQuantity = comInput,
                    Deposit = axisPts.Text(4),
                    MaxDiff = axisPts.Number(5),
                    OptScaling = conversions.Create(axisPts.Text(6), characteristic, factory, axisPts.Number(8), axisPts.Number(9)),
                    MaxAxisPoints = axis.AxisPoints,
                    LowerLimit = axisPts.Number(8),
                    UpperLimit = axisPts.Number(9),
                    ByteOrder = ByteOrderOf(axisPts, ModCommon.ByteOrder),
                    DepositType = axisPts.TextAfter("DEPOSIT", "ABSOLUTE") == "DIFFERENCE" ? DepositType.Difference : DepositType.Absolute,
                    AddressExt = (int)axisPts.NumberAfter("ECU_ADDRESS_EXTENSION", 0),
                    Unit = axisPts.TextAfter("PHYS_UNIT", conversions.Unit(axisPts.Text(6)))
                };
                // For a referenced axis, the AXIS_PTS conversion replaces the one from the
                // AXIS_DESCR.
                axis.OptScaling = axis.ComAxisDescription.OptScaling;
            }
            return axis;
        }

        private static uint AxisAddress(IAxisDescription axis, out uint size)
        {
            size = 0;
            // STD_AXIS and FIX_AXIS have no separate axis data, so the address and size stay 0.
            if (axis.ComAxisDescription == null || axis.ComAxisRecordLayout == null || axis.ComAxisRecordLayout.AxisPtsX == null)
            {
                return 0;
            }
            // The size is the point count times the element size, so 8 UWORD points give 16 bytes.
            size = (uint)(axis.AxisPoints * axis.ComAxisRecordLayout.AxisPtsX.DataType.GetDataSize());
            return axis.ComAxisDescription.Address;
        }

        private static double[] FixPoints(A2lBlock axis)
        {
            // The forms are tried in order: FIX_AXIS_PAR_LIST, then FIX_AXIS_PAR, then
            // FIX_AXIS_PAR_DIST.
            A2lBlock list = axis.Block("FIX_AXIS_PAR_LIST");
            if (list != null)
            {
                return list.Words.Select(w => w.Number).ToArray();
            }
            int i = axis.IndexOf("FIX_AXIS_PAR");
            if (i >= 0)
            {
                double offset = axis.Words[i + 1].Number, shift = axis.Words[i + 2].Number;
                // FIX_AXIS_PAR offset 0, shift 2, count 4 gives 0, 4, 8, 12.
                return Enumerable.Range(0, (int)axis.Words[i + 3].Number).Select(n => offset + n * Math.Pow(2, shift)).ToArray();
            }
            i = axis.IndexOf("FIX_AXIS_PAR_DIST");
            if (i >= 0)
            {
                double offset = axis.Words[i + 1].Number, distance = axis.Words[i + 2].Number;
                // FIX_AXIS_PAR_DIST offset 10, distance 5, count 3 gives 10, 15, 20.
                return Enumerable.Range(0, (int)axis.Words[i + 3].Number).Select(n => offset + n * distance).ToArray();
            }
            throw new A2lFormatException("FIX_AXIS without FIX_AXIS_PAR, FIX_AXIS_PAR_DIST or FIX_AXIS_PAR_LIST", axis.Line);
        }

        /// <summary>The named RECORD_LAYOUT; its alignments default to those of MOD_COMMON.</summary>
        private RecordLayout Layout(string name, A2lBlock user, Dictionary<string, RecordLayout> layouts)
        {
            RecordLayout layout;
            if (layouts.TryGetValue(name, out layout))
            {
                return layout;
            }
            // The first RECORD_LAYOUT with the name is used, and the result is cached so every
            // later user shares the same object.
            A2lBlock block = module.All("RECORD_LAYOUT").FirstOrDefault(b => b.Text(0) == name);
            if (block == null)
            {
                throw new A2lFormatException(string.Format("{0} {1}: RECORD_LAYOUT {2} not found", user.Name, user.Text(0), name), user.Line);
            }
            layout = Aligned(block, moduleAlignments);
            layout.Name = name;
            int i = block.IndexOf("FNC_VALUES");
            if (i >= 0)
            {
                IndexMode mode;
                // FNC_VALUES words follow the keyword as position, data type, index mode and
                // addressing. For example, COLUMN_DIR parses as COLUMNDIR, and a failed parse
                // leaves the enum's default.
                Enum.TryParse(block.Words[i + 3].Text.Replace("_", string.Empty), true, out mode);
                layout.FncValues = new FncValues
                {
                    Position = (ushort)block.Words[i + 1].Number,
                    DataType = DataTypeOf(block.Words[i + 2].Text, block),
                    IndexMode = mode,
                    Addressing = AddressingOf(block.Words[i + 4].Text)
                };
            }
            else
            {
                layout.FncValues = new FncValues { DataType = DataType.UNDEFINED };
            }
            layout.AxisPtsX = AxisPointsOf(block, "AXIS_PTS_X");
            layout.AxisPtsY = AxisPointsOf(block, "AXIS_PTS_Y");
            layouts[name] = layout;
            return layout;
        }

        /// <summary>A record layout with the ALIGNMENT_xxx of the block (MOD_COMMON or RECORD_LAYOUT); those the block lacks come from the fallback.</summary>
        private static RecordLayout Aligned(A2lBlock block, RecordLayout fallback)
        {
            // Each alignment is taken from the block when the keyword is present, otherwise copied
            // from the fallback.
            return new RecordLayout
            {
                AlignmentByte = (ushort)block.NumberAfter("ALIGNMENT_BYTE", fallback.AlignmentByte),
                AlignmentWord = (ushort)block.NumberAfter("ALIGNMENT_WORD", fallback.AlignmentWord),
                AlignmentLong = (ushort)block.NumberAfter("ALIGNMENT_LONG", fallback.AlignmentLong),
                AlignmentInt64 = (ushort)block.NumberAfter("ALIGNMENT_INT64", fallback.AlignmentInt64),
                AlignmentFloat32 = (ushort)block.NumberAfter("ALIGNMENT_FLOAT32_IEEE", fallback.AlignmentFloat32),
                AlignmentFloat64 = (ushort)block.NumberAfter("ALIGNMENT_FLOAT64_IEEE", fallback.AlignmentFloat64)
            };
        }

        private static AxisPoints AxisPointsOf(A2lBlock layout, string keyword)
        {
            int i = layout.IndexOf(keyword);
            if (i < 0)
            {
                // A null result means the layout stores no axis points for that axis.
                return null;
            }
            return new AxisPoints
            {
                Position = (ushort)layout.Words[i + 1].Number,
                DataType = DataTypeOf(layout.Words[i + 2].Text, layout),
                IndexIncrement = layout.Words[i + 3].Text != "INDEX_DECR",
                Addressing = AddressingOf(layout.Words[i + 4].Text)
            };
        }

        private static AddressingType AddressingOf(string name)
        {
            switch (name)
            {
                case "PBYTE": return AddressingType.PByte;
                case "PWORD": return AddressingType.PWord;
                case "PLONG": return AddressingType.PLong;
                case "PLONGLONG": return AddressingType.PLongLong;
                // Any addressing word other than the four pointer forms counts as direct.
                default: return AddressingType.Direct;
            }
        }

        private static ByteOrder ByteOrderOf(A2lBlock block, ByteOrder fallback)
        {
            // Without a recognised BYTE_ORDER, the fallback applies: MOD_COMMON's byte order, or
            // the characteristic's for its axes.
            switch (block.TextAfter("BYTE_ORDER", null))
            {
                case "MSB_FIRST":
                case "BIG_ENDIAN":
                    return ByteOrder.MOTOROLA_FORW;
                case "MSB_LAST":
                case "LITTLE_ENDIAN":
                    return ByteOrder.INTEL;
                default:
                    return fallback;
            }
        }

        /// <summary>
        /// The two arrays are parallel: the name at an index maps to the data type at the same
        /// index, in both directions.
        /// </summary>
        private static readonly string[] DataTypeNames = { "UBYTE", "SBYTE", "UWORD", "SWORD", "ULONG", "SLONG", "A_UINT64", "A_INT64", "FLOAT32_IEEE", "FLOAT64_IEEE" };
        private static readonly DataType[] DataTypes =
        {
            DataType.U_INT8, DataType.INT8, DataType.U_INT16, DataType.INT16, DataType.U_INT32, DataType.INT32,
            DataType.U_INT64, DataType.INT64, DataType.FLOAT32, DataType.FLOAT64
        };

        private static DataType DataTypeOf(string name, A2lBlock block)
        {
            int i = Array.IndexOf(DataTypeNames, name);
            if (i < 0)
            {
                throw new A2lFormatException(string.Format("{0} {1}: data type {2} is unknown", block.Name, block.Text(0), name), block.Line);
            }
            return DataTypes[i];
        }

        private static string DataTypeName(DataType dataType)
        {
            int i = Array.IndexOf(DataTypes, dataType);
            // A type outside the table, such as UNDEFINED, returns its enum text.
            return i < 0 ? dataType.ToString() : DataTypeNames[i];
        }

        private static void SetDataType(ISignal signal, string name, A2lBlock block)
        {
            DataType dataType = DataTypeOf(name, block);
            signal.DataType = dataType;
            // BitCount is the size in bytes times 8, so SWORD gives 16. Floats are marked signed.
            signal.BitCount = dataType.GetDataSize() * 8;
            signal.IsSigned = dataType.IsNumberSigned() || dataType.IsFloat();
        }
    }
}
