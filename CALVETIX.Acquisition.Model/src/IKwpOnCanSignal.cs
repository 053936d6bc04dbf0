/*
 * Gives a signal an address, an int address extension, a bit operation mode, a shift count and a
 * sign-extension flag, on top of the multidimensional array and imported signal contracts.
 */
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    public interface IKwpOnCanSignal : IMultidimensionalArraySignal, IImportedSignal
    {
        uint Address
        {
            get;
            set;
        }

        int AddressExt
        {
            get;
            set;
        }

        BitOperationMode BitOperationMode
        {
            get;
            set;
        }

        uint ShiftCount
        {
            get;
            set;
        }

        bool SignExtend
        {
            get;
            set;
        }
    }
}
