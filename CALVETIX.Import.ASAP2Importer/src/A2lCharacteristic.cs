/*
 * Plain data holders that the importer fills while it reads CHARACTERISTIC, RECORD_LAYOUT,
 * AXIS_DESCR and AXIS_PTS blocks, then hands to the acquisition model through the interfaces they
 * implement. A CharacteristicDescription ties a characteristic to its RecordLayout, which holds
 * FncValues and up to two AxisPoints, and to at most two AxisDescription objects. Each
 * AxisDescription can carry a FixAxisDescription with computed points, or a ComAxisDescription
 * plus the record layout of the AXIS_PTS it refers to. There is no logic beyond property storage
 * and two interface widenings. The alignments and Monotony have starting values; every other
 * member keeps its type default until the importer sets it.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>
    /// The calibration description of a CHARACTERISTIC (VALUE, CURVE or MAP): its RECORD_LAYOUT, its AXIS_DESCRs, limits,
    /// access and addresses, as 031's calibration (CharacteristicExtension, the .PAR reader and writer) reads it.
    /// </summary>
    public class CharacteristicDescription : ICharacteristicDescription, ICharacteristicMap
    {
        public IAxisDescription AxisDescriptionX { get; set; }
        public IAxisDescription AxisDescriptionY { get; set; }
        public IRecordLayout RecordLayout { get; set; }
        /// <summary>
        /// ArraySizeX and ArraySizeY stay 1 for a VALUE; for a CURVE or MAP the importer sets them
        /// to the axis point counts.
        /// </summary>
        public ushort ArraySizeX { get; set; }
        public ushort ArraySizeY { get; set; }
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public CalibrationAccess CalibrationAccess { get; set; }
        /// <summary>
        /// DataAddress is the characteristic's address after any ADDRESS_MAPPING of its memory
        /// segment has been applied.
        /// </summary>
        public uint DataAddress { get; set; }
        /// <summary>
        /// DataSize counts the values and, where the record layout has AXIS_PTS_X or AXIS_PTS_Y,
        /// the STD_AXIS points stored in the same record.
        /// </summary>
        public uint DataSize { get; set; }
        /// <summary>
        /// The X and Y axis address and size remain zero unless the axis refers to an AXIS_PTS
        /// whose record layout has AXIS_PTS_X.
        /// </summary>
        public uint XAxisDataAddress { get; set; }
        public uint XAxisDataSize { get; set; }
        public uint YAxisDataAddress { get; set; }
        public uint YAxisDataSize { get; set; }

        /// <summary>
        /// Explicit implementations widen the ushort sizes to int for the interfaces, while the
        /// importer keeps the ushort setters; for example, an ArraySizeX of 8 reads as 8 through
        /// ICharacteristicBase.
        /// </summary>
        int ICharacteristicBase.ArraySizeX { get { return ArraySizeX; } }
        int ICharacteristicMap.ArraySizeY { get { return ArraySizeY; } }
    }

    /// <summary>A RECORD_LAYOUT: where the values and the axis points stand in a record, and the alignments.</summary>
    public class RecordLayout : IRecordLayout
    {
        public string Name { get; set; }
        /// <summary>
        /// These starting values are byte widths matching each type's size: 1, 2, 4, 8, 4 and 8. A
        /// layout built with new keeps them until ALIGNMENT_xxx values replace them.
        /// </summary>
        public ushort AlignmentByte { get; set; } = 1;
        public ushort AlignmentWord { get; set; } = 2;
        public ushort AlignmentLong { get; set; } = 4;
        public ushort AlignmentInt64 { get; set; } = 8;
        public ushort AlignmentFloat32 { get; set; } = 4;
        public ushort AlignmentFloat64 { get; set; } = 8;
        public IFncValues FncValues { get; set; }
        public IAxisPoints AxisPtsX { get; set; }
        public IAxisPoints AxisPtsY { get; set; }
    }

    /// <summary>FNC_VALUES of a record layout.</summary>
    public class FncValues : IFncValues
    {
        public ushort Position { get; set; }
        public DataType DataType { get; set; }
        public IndexMode IndexMode { get; set; }
        public AddressingType Addressing { get; set; }
    }

    /// <summary>AXIS_PTS_X / AXIS_PTS_Y of a record layout.</summary>
    public class AxisPoints : IAxisPoints
    {
        public ushort Position { get; set; }
        public DataType DataType { get; set; }
        /// <summary>
        /// IndexIncrement is true for every index mode except INDEX_DECR.
        /// </summary>
        public bool IndexIncrement { get; set; }
        public AddressingType Addressing { get; set; }
    }

    /// <summary>An AXIS_DESCR of a characteristic.</summary>
    public class AxisDescription : IAxisDescription
    {
        public AxisType AxisType { get; set; }
        public ISignal InputQuantity { get; set; }
        public IScaling OptScaling { get; set; }
        public ushort MaxAxisPoints { get; set; }
        /// <summary>
        /// MaxAxisPoints is the AXIS_DESCR's maximum. AxisPoints is replaced by the number of
        /// computed points of a FIX_AXIS, or by the maximum of the referenced AXIS_PTS.
        /// </summary>
        public ushort AxisPoints { get; set; }
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public string Unit { get; set; }
        public ByteOrder ByteOrder { get; set; }
        public bool ReadOnly { get; set; }
        public DepositType DepositType { get; set; }
        public IFixAxisDescription FixAxisDescription { get; set; }
        public IComAxisDescription ComAxisDescription { get; set; }
        /// <summary>
        /// This is the record layout of the referenced AXIS_PTS; its AXIS_PTS_X data type sizes the
        /// axis data.
        /// </summary>
        public IRecordLayout ComAxisRecordLayout { get; set; }
        public double MaxGrad { get; set; }
        /// <summary>
        /// Monotony stays NotMon when MONOTONY is absent or its text does not parse.
        /// </summary>
        public Monotony Monotony { get; set; } = Monotony.NotMon;
    }

    /// <summary>The points of a FIX_AXIS (FIX_AXIS_PAR, FIX_AXIS_PAR_DIST or FIX_AXIS_PAR_LIST).</summary>
    public class FixAxisDescription : IFixAxisDescription
    {
        /// <summary>
        /// FixAxisPoints holds the axis positions computed from the FIX_AXIS_PAR, FIX_AXIS_PAR_DIST
        /// or FIX_AXIS_PAR_LIST parameters.
        /// </summary>
        public double[] FixAxisPoints { get; set; }
    }

    /// <summary>An AXIS_PTS that a COM_AXIS refers to.</summary>
    public class ComAxisDescription : IComAxisDescription
    {
        public string Identifier { get; set; }
        public string Comment { get; set; }
        public uint Address { get; set; }
        public ISignal InputQuantity { get; set; }
        /// <summary>
        /// The importer stores the AXIS_PTS's record layout name in Deposit.
        /// </summary>
        public string Deposit { get; set; }
        public IScaling OptScaling { get; set; }
        public ushort MaxAxisPoints { get; set; }
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public ByteOrder ByteOrder { get; set; }
        public DepositType DepositType { get; set; }
        public int AddressExt { get; set; }
        public string Unit { get; set; }
        public double MaxDiff { get; set; }
    }
}
