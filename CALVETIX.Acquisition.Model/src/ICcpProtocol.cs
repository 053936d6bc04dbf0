using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface that is used to describe the READ-part of an Can-Calibration Protocol
    /// </summary>
    public interface ICcpProtocol : ICanBasedProtocol, ISignalList, ISeedNKeyedProtocol
    {
        /// <summary>
        /// The Addressing byte order
        /// </summary>
        ByteOrder ByteOrder { get; set; }
        /// <summary>
        /// Usage of transmitting only bytes, no padding bytes
        /// </summary>
        bool BytesOnly { get; set; }
        /// <summary>
        /// The CRO ID used in the session
        /// </summary>
        uint CRO { get; set; }
        /// <summary>
        /// List of DaqList objects that describes the cyclic part of Dq Recording
        /// </summary>
        IParamObjectList DaqLists { get; }
        /// <summary>
        /// Adds a DaqList Object to the DAQ-List-Collection
        /// </summary>
        /// <param name="daqList"></param>
        void AddDaqList(ICcpDaqList daqList);
        /// <summary>
        /// Removes a DaqList Object from the DaqList-Collection
        /// </summary>
        /// <param name="daqList"></param>
        void RemoveDaqList(ICcpDaqList daqList);
        /// <summary>
        /// The DTO ID used in the Session
        /// </summary>
        uint DTO { get; set; }
        /// <summary>
        /// List of DTo commands which will be recorded
        /// </summary>
        byte[] OptionalCmdList { get; set; }
        /// <summary>
        /// Use of the Resume function for session continue
        /// </summary>
        bool ResumeOn { get; set; }
        /// <summary>
        /// Server Station ID to identify ECU if multiple ECUs connected via CAN bus
        /// </summary>
        uint StationID { get; set; }
        /// <summary>
        /// Use of DTO list
        /// </summary>
        bool UseOptionalCmds { get; set; }
        /// <summary>
        /// list of all calibration pages used by this protocol
        /// </summary>
        IParamObjectList CalibrationPages { get; }
        /// <summary>
        /// adds a calibration page to the collection of this protocol
        /// </summary>
        /// <param name="daqList"></param>
        void AddCalibrationPage(ICcpCalibrationPage daqList);
        /// <summary>
        /// removes a calibration page from the collection of this protocol
        /// </summary>
        /// <param name="daqList"></param>
        void RemoveCalibrationPage(ICcpCalibrationPage daqList);

        /// <summary>
        /// Usage of Endpoint Key
        /// </summary>
        bool UseEpk { get; set; }

        /// <summary>
        /// implemented CCP version
        /// </summary>
        ushort Version { get; set; }

        /// <summary>
        /// address extension type used by ECU return services 
        /// </summary>
        byte AddrExtensionType { get; set; }

        /// <summary>
        /// the amount of CAN bus load utilization that is allowed for CCP
        /// </summary>
        double MaxBusLoad { get; set; }
    }
}
