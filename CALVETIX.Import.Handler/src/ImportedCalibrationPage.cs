/*
 * Describes one calibration page as a signal list with a page number, address extension, base
 * address, page length and memory type. All of these are plain settable properties with no range
 * checks.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Signals on the page are held as children of the inherited SignalList; the CCP subclass adds
    /// and removes them.
    /// </summary>
    internal class ImportedCalibrationPage : SignalList, ICalibrationPage
    {
        #region parameter
        
        public ushort PageNumber
        {
            get;
            set;
        }

        public byte AddressExtension
        {
            get;
            set;
        }

        public uint BaseAddress
        {
            get;
            set;
        }

        public uint PageLength
        {
            get;
            set;
        }

        public MemorySegmentMemoryType MemoryType
        {
            get;
            set;
        }

        #endregion
    }
}
