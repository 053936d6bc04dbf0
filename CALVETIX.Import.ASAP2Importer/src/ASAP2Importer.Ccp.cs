/*
 * Builds a CCP protocol for the ECU from the module's first ASAP1B_CCP IF_DATA that has a TP_BLOB,
 * as CcpData finds it. ImportCcp must only run when CcpData returns a block, because the IF_DATA
 * is used without a null check. It works in three steps: protocol settings from the TP_BLOB, one
 * DAQ list per SOURCE, then each MEASUREMENT. Each measurement goes into the DAQ list whose event
 * number matches its KP_BLOB RASTER, otherwise the first list. The factory, module and
 * SetMeasurement are shared with the other parts of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>
    /// CCP from the IF_DATA ASAP1B_CCP of the module: TP_BLOB (CAN identifiers, station, byte order, bus timing), a DAQ list
    /// per SOURCE with its QP_BLOB, OPTIONAL_CMD; measurements go to the DAQ list of their KP_BLOB's RASTER.
    /// </summary>
    public partial class ASAP2Importer
    {
        private A2lBlock CcpData()
        {
            // The result is null when no ASAP1B_CCP IF_DATA carries a TP_BLOB.
            return module.All("IF_DATA").FirstOrDefault(b => b.Text(0) == "ASAP1B_CCP" && b.Block("TP_BLOB") != null);
        }

        private void ImportCcp(IEcu ecu)
        {
            A2lBlock data = CcpData();
            A2lBlock tp = data.Block("TP_BLOB");
            ICcpProtocol ccp = factory.CreateCcpProtocol(ecu);
            // The TP_BLOB is read by position: version at word 0, CRO at 2, DTO at 3, station
            // address at 4 and byte order at 5; word 1 is not read.
            ccp.Version = (ushort)tp.Number(0);
            ccp.CRO = (uint)tp.Number(2);
            ccp.DTO = (uint)tp.Number(3);
            ccp.StationID = (uint)tp.Number(4);
            // TP_BLOB byte order: 1 Intel, 2 Motorola.
            ccp.ByteOrder = tp.Number(5) == 2 ? ByteOrder.MOTOROLA_FORW : ByteOrder.INTEL;
            SetBusTiming(ccp, tp);
            ccp.BytesOnly = tp.Has("BYTES_ONLY");
            // Negative command codes are dropped and the rest are cut to a byte, so "OPTIONAL_CMD
            // 0x10" becomes 16. UseOptionalCmds follows from whether any remain.
            ccp.OptionalCmdList = data.WordsAfter("OPTIONAL_CMD").Select(w => (int)w.Number).Where(c => c >= 0).Select(c => (byte)c).ToArray();
            ccp.UseOptionalCmds = ccp.OptionalCmdList.Length > 0;
            ecu.AddProtocol(ccp);

            Dictionary<uint, ICcpDaqList> byRaster = new Dictionary<uint, ICcpDaqList>();
            foreach (A2lBlock source in data.All("SOURCE"))
            {
                A2lBlock qp = source.Block("QP_BLOB");
                ICcpDaqList list = factory.CreateCcpDaqList();
                list.Name = source.Text(0);
                list.DaqType = DaqType.TimeSync;
                // SOURCE: name, time unit (0 is 1 us, each step ten times more), rate in units.
                list.SampleInterval = source.Number(2) * Math.Pow(10, source.Number(1) - 3);
                if (qp != null)
                {
                    // QP_BLOB gives the list number at word 0. CAN_ID_FIXED defaults to the DTO
                    // identifier and RASTER defaults to the list number. Without a QP_BLOB these
                    // fields keep the factory's values.
                    list.ListNumber = (uint)qp.Number(0);
                    list.ListLength = (byte)qp.NumberAfter("LENGTH", 0);
                    list.CanId = (uint)qp.NumberAfter("CAN_ID_FIXED", ccp.DTO);
                    list.FirstPid = (uint)qp.NumberAfter("FIRST_PID", 0);
                    list.EventNumber = (uint)qp.NumberAfter("RASTER", list.ListNumber);
                }
                ccp.AddDaqList(list);
                // When two SOURCEs share an event number, measurements with that RASTER go to the
                // first list.
                if (!byRaster.ContainsKey(list.EventNumber))
                {
                    byRaster[list.EventNumber] = list;
                }
            }

            foreach (A2lBlock block in module.All("MEASUREMENT"))
            {
                ICcpSignal signal = factory.CreateCcpSignal(ImportedSignalType.Measurement);
                signal.ShiftCount = SetMeasurement(signal, block);
                // KP_BLOB (a block, or words of the IF_DATA): address extension, address, size, RASTER.
                A2lBlock kp = block.All("IF_DATA").FirstOrDefault(b => b.Text(0) == "ASAP1B_CCP");
                // kp becomes the KP_BLOB block when one exists, otherwise the IF_DATA itself,
                // whose words may contain KP_BLOB inline.
                kp = kp == null ? null : kp.Block("KP_BLOB") ?? kp;
                // kpIndex is -2 without CCP data and -1 for a KP_BLOB block, whose words start at
                // 0. For inline words it is the index of the KP_BLOB keyword. In either case, the
                // extension is at kpIndex+1 and the address at kpIndex+2.
                int kpIndex = kp == null ? -2 : kp.Name == "KP_BLOB" ? -1 : kp.IndexOf("KP_BLOB");
                signal.Address = kpIndex >= -1 ? (uint)kp.Number(kpIndex + 2) : (uint)block.NumberAfter("ECU_ADDRESS", 0);
                signal.AddressExt = kpIndex >= -1 ? (int)kp.Number(kpIndex + 1) : (int)block.NumberAfter("ECU_ADDRESS_EXTENSION", 0);
                ICcpDaqList list = null;
                if (kp != null && kp.Has("RASTER"))
                {
                    byRaster.TryGetValue((uint)kp.NumberAfter("RASTER", 0), out list);
                }
                // Without a matching RASTER the first DAQ list is used. With no lists at all, the
                // signal is created but added nowhere.
                list = list ?? ccp.DaqLists.Cast<ICcpDaqList>().FirstOrDefault();
                if (list != null)
                {
                    // The rate is per second from the millisecond interval, so 10 ms gives 100.
                    signal.SamplingRate = list.SampleInterval > 0 ? 1000.0 / list.SampleInterval : 0;
                    list.AddSignal(signal, false);
                }
            }
        }
    }
}
