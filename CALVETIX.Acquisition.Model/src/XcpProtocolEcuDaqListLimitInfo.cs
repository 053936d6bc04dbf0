using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// DAQ memory and CPU load that the DAQ lists of an XCP protocol take on the ECU, in percent
    /// of the limits of <see cref="IXcpProtocolEcuDaqLimits"/> (100 is full; 0 without a limit).
    /// </summary>
    public class XcpProtocolEcuDaqListLimitInfo
    {
        internal XcpProtocolEcuDaqListLimitInfo(IXcpProtocolEcuDaqLimits limits)
        {
            IXcpProtocol protocol = limits as IXcpProtocol;
            if (protocol == null)
            {
                return;
            }

            double memory = 0;
            double load = 0;
            foreach (IXcpDaqList daqList in protocol.DaqListList)
            {
                IList<ISignal> rejected;
                IList<IDtoSignalFillList> odts = DaqListFillLevelInfo.GetDtoList(daqList, out rejected);
                // DAQ list type 2 is STIM, 3 is DAQ_STIM
                bool stim = (daqList.ListType & 2) != 0;
                IXcpDaqListImporter importer = daqList as IXcpDaqListImporter;
                ICpuLoadConsumption consumption = importer == null ? null : (stim ? importer.CpuLoadStim ?? importer.CpuLoadDaq : importer.CpuLoadDaq);

                memory += limits.DaqMemoryConsumptionDaqSize;
                load += consumption != null ? consumption.CpuLoadDaqFactor : 0;
                foreach (IDtoSignalFillList odt in odts)
                {
                    memory += limits.DaqMemoryConsumptionOdtSize + (stim ? limits.DaqMemoryConsumptionOdtStimBufferElementSize : limits.DaqMemoryConsumptionOdtDaqBufferElementSize);
                    int odtBytes = 0;
                    foreach (IDtoSignalListEntry entry in odt)
                    {
                        memory += limits.DaqMemoryConsumptionOdtEntrySize;
                        odtBytes += entry.BytesUsed;
                        double sizeFactor;
                        if (consumption != null)
                        {
                            consumption.OdtEntrySizeFactorTable.TryGetValue((ushort)entry.BytesUsed, out sizeFactor);
                            load += consumption.CpuLoadOdtEntryFactor + sizeFactor;
                        }
                    }
                    if (consumption != null)
                    {
                        load += consumption.CpuLoadOdtFactorDaq + importer.CpuLoadOdtFactorQueue + importer.CpuLoadOdtElementLoad * odtBytes;
                    }
                }
            }

            MemoryUsage = limits.DaqMemoryConsumptionDaqMemoryLimit > 0 ? 100.0 * memory / limits.DaqMemoryConsumptionDaqMemoryLimit : 0;
            CpuLoad = limits.CpuLoadMaxTotal > 0 ? 100.0 * load / limits.CpuLoadMaxTotal : 0;
        }

        /// <summary>
        /// Used DAQ memory in percent of DaqMemoryConsumptionDaqMemoryLimit.
        /// </summary>
        public double MemoryUsage { get; private set; }

        /// <summary>
        /// CPU load in percent of CpuLoadMaxTotal.
        /// </summary>
        public double CpuLoad { get; private set; }
    }
}
