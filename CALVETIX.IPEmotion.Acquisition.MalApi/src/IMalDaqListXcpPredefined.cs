namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface einer vordefinierten XCP-DAQ-Liste: its ODTs are given by the ECU.
    /// </summary>
    public interface IMalDaqListXcpPredefined : IMalDaqListXcp, IMalDaqList, IMalNode
    {
        List<IMalOdt> OdtList
        {
            get;
        }
    }
}
