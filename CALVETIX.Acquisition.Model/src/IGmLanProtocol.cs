/*
 * Describes GmLan protocol settings. These are CAN ids for physical requests and two kinds of
 * response, timeouts and delays in milliseconds, per-request limits, free PID and DPID ranges, and
 * the PID, DPID and transmission class lists.
 */
using CALVETIX.Shared.Model;


namespace CALVETIX.Acquisition.Model
{
    public interface IGmLanProtocol : ICanBasedProtocol
    {
        uint AddressingMode { get; set; }

        IDPIDList DPIDList { get; set; }

        uint ExtResponseTimeoutMs { get; set; }

        byte MemoryAddressSizeInBytes { get; set; }

	    // 0 == GmLanRemoteDiag, 1 == GmLanDataLogging
	    int Mode { get; set; }

        uint NoMissingResponseForReInit { get; set; }

        uint PhysicalRequestCanId { get; set; }

        IPIDList PIDList { get; set; }

        uint RequestDelayMs { get; set; }

        uint ResponseTimeoutMs { get; set; }

        ITransmissionClassList TransmissionClassList { get; set; }

        uint UsdtResponseCanId { get; set; }

        uint UudtResponseCanId { get; set; }

	    int Version { get; set; }
        
        uint MaxPidInRequest { get; set; }
        
        uint MaxDpidInRequest { get; set; }
        
        /// <summary>
        /// The PID range bounds are ushort, like IPID.Pid and IGmLanExSignal.PID. The DPID bounds
        /// below are byte, like IGmLanExSignal.DPID.
        /// </summary>
        ushort FreePidRangeMin { get; set; }
        
        ushort FreePidRangeMax { get; set; }

        byte FreeDpidRangeMin { get; set; }

        byte FreeDpidRangeMax { get; set; }

        // interface defintion for member call: AddTransmissionClass
        void AddTransmissionClass(ITransmissionClass transmissionClass);
    }
}
