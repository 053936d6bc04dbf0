/*
 * Extends an array signal with a layout mode and settable X, Y and Z dimension sizes. The layout
 * mode is typed IndexMode, the same type IFncValues uses.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Acquisition.Model
{
    public interface IMultidimensionalArraySignal : IArraySignal
    {
        IndexMode ArrayLayoutMode
        {
            get;
            set;
        }

        int ArrayDimensionSizeX
        {
            get;
            set;
        }

        int ArrayDimensionSizeY
        {
            get;
            set;
        }

        int ArrayDimensionSizeZ
        {
            get;
            set;
        }
    }
}
