namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Object type that represents a record layout
    /// </summary>
    public interface IRecordLayout
    {
        /// <summary>
        /// AlignmentByte
        /// </summary>
        ushort AlignmentByte  { 
            // Alignment in bytes for each data type.
            get; 
        }

        /// <summary>
        /// AlignmentFloat32
        /// </summary>
        ushort AlignmentFloat32  { 
            get; 
        }

        /// <summary>
        /// AlignmentFloat64
        /// </summary>
        ushort AlignmentFloat64  { 
            get; 
        }

        /// <summary>
        /// AlignmentInt64
        /// </summary>
        ushort AlignmentInt64  { 
            get; 
        }

        /// <summary>
        /// AlignmentLong
        /// </summary>
        ushort AlignmentLong  { 
            get; 
        }

        /// <summary>
        /// AlignmentWord
        /// </summary>
        ushort AlignmentWord  { 
            get; 
        }

        /// <summary>
        /// FncValues
        /// </summary>
        IFncValues FncValues  { 
            get; 
        }

        /// <summary>
        /// AxisPtsX
        /// </summary>
        IAxisPoints AxisPtsX  { 
            get; 
        }

        /// <summary>
        /// AxisPtsY
        /// </summary>
        IAxisPoints AxisPtsY  { 
            get; 
        }
    }
}
