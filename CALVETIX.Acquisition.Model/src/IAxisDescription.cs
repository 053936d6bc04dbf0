using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class provides a container for an axis description.
    /// </summary>
    public interface IAxisDescription
    {
        #region Properties
        /// <summary>
        /// Axis type. The enums pzgxFIX_AXIS and pzgxCOM_AXIS are reserved for Axes whose points are defined in the IF_DATA section by indices 6 to (6+n-1) in case of pzgxFIX_AXIS or with AXIS_PTS elements in case of pzgxCOM_AXIS.
        /// </summary>
        AxisType AxisType { get; }

        /// <summary>
        /// The input quantity for the axis, not valid for pzgxFIX_AXIS (<see cref="AxisType"/> == <see cref="AxisType.FixAxis"/>)
        /// Specifies the signal that is used for excitation of the curve/map.
        /// </summary>
        ISignal InputQuantity { get; set; }

        /// <summary>
        /// Contains a reference to a <see cref="IScaling"/> container defining the applied scaling and the physical unit of the raw values.
        /// </summary>
        IScaling OptScaling { get; }

        /// <summary>
        /// Maximal possible number of axis points for an pzgxSTD_AXIS (<see cref="AxisType"/> == <see cref="AxisType.StdAxis"/>) as specified by the memory layout.
        /// </summary>
        ushort MaxAxisPoints { get; }

        /// <summary>
        /// Actual number of axis points (pzgxFIX_AXIS (<see cref="AxisType"/> == <see cref="AxisType.FixAxis"/>), pzgxCOM_AXIS (<see cref="AxisType"/> == <see cref="AxisType.ComAxis"/>), pzgxRES_AXIS (<see cref="AxisType"/> == <see cref="AxisType.ResAxis"/>) and pzgxCURVE_AXIS (<see cref="AxisType"/> == <see cref="AxisType.CurveAxis"/>)).
        /// </summary>
        ushort AxisPoints { get; }

        /// <summary>
        /// Contains the lower limit for all axis values (raw values).
        /// </summary>
        double LowerLimit { get; }

        /// <summary>
        /// Contains the upper limit for all axis values (raw values).
        /// </summary>
        double UpperLimit { get; }

        /// <summary>
        /// Contains the unit of the axis. If the length is greater than 1 this field is ignored.
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Byte order of the axis values. Is valid only for pzgxSTD_AXIS, pzgxCOM_AXIS and pzgxCURVE_AXIS.
        /// </summary>
        ByteOrder ByteOrder { get; }

        /// <summary>
        /// True if the axis is read only, if set to "NOT_READ_ONLY" the axis is marked as writable. Not valid for pzgxFIX_AXIS.
        /// </summary>
        bool ReadOnly { get; }

        /// <summary>
        /// Deposit mode of COMPU_METHOD: "ABSOLUTE" or "DIFFERENCE".
        /// </summary>
        DepositType DepositType { get; }

        /// <summary>
        /// Gets the fix axis container.
        /// </summary>
        IFixAxisDescription FixAxisDescription { get; }

        /// <summary>
        /// Gets the common axis container.
        /// </summary>
        IComAxisDescription ComAxisDescription { get; }

        /// <summary>
        /// Gets the common axis record layout (Axis_Pts).
        /// </summary>
        IRecordLayout ComAxisRecordLayout { get; }

        /// <summary>
        /// Gets the maximum gradiant deviation (percent) allow between valid value and measured value
        /// </summary>
        double MaxGrad { get; }

        /// <summary>
        /// Gets the monotony of the values
        /// </summary>
        Monotony Monotony { get; }
        #endregion Properties
    }
}
