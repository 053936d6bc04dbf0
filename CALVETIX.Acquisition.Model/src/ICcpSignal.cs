using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface that is used to describe the READ-part of an Ccp-Signal
    /// </summary>
    public interface ICcpSignal : IMultidimensionalArraySignal, IImportedSignal
    {
        /// <summary>
        /// The address on ECU side.
        /// </summary>
        uint Address { get; set; }

        /// <summary>
        /// The extension of the address on ECU in signed representation. Set by HW configurator if address_extension_type requires it or if graphical parts were imported from A2L file.
        /// </summary>
        int AddressExt { get; set; }

        /// <summary>
        /// Transmission rate of the signal; the unit is not fixed by this contract, so keep it
        /// consistent with the owning protocol or DAQ list that reads it.
        /// </summary>
        double TransmissionRate { get; set; }

        /// <summary>
        /// Method how to handle masked signals. Logical Or, if more than one signal is in the mask. Shift for all number types. 
        /// Signextend for signed types. (mapped but never used by the MCD server)
        /// </summary>
        BitOperationMode BitOperationMode { get; set; }

        /// <summary>
        /// The number of steps, the content of the signal is shifted to the right (LSB approach of bit encoding).
        /// Mandatory if option "shift" is used
        /// </summary>
        uint ShiftCount { get; set; }

        /// <summary>
        /// indicates that the sign bit of this signal is set after a shift operation 
        /// (this option is usefull only if the signal is shifted to the right and is a Integer signal) 
        /// (mapped but never used by the MCD server)
        /// </summary>
        bool SignExtend { get; set; }
    }
}
