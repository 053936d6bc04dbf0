using System;
using System.Collections.Generic;
using System.Globalization;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Packs the active signals of a DAQ list into DTOs the way they are transferred and derives
    /// fill level and free signal places from that packing.
    /// </summary>
    public static class DaqListFillLevelInfo
    {
        /// <summary>
        /// Set by the editor of dynamic XCP DAQ lists: whether "MaxOdt" can be edited; if not, 255
        /// entries per DTO are assumed.
        /// </summary>
        public static bool XcpDaqPropertyMaxDtoEditable { get; set; }

        /// <summary>
        /// Whether "MaxOdtEntries" can be edited; if not, a dynamic list may use 252 DTOs.
        /// </summary>
        public static bool XcpDaqPropertyMaxDtoEntriesEditable { get; set; }

        // Element sizes in bytes of FillLevelInfo.FreeSignals: 8, 16, 32 and 64 bit.
        private static readonly int[] ElementSizes = { 1, 2, 4, 8 };

        public static FillLevelInfo FillLevelInfo(IDaqList daqList)
        {
            return new FillLevelInfo(daqList);
        }

        /// <summary>
        /// Bytes the packed signals of the DAQ list take up.
        /// </summary>
        public static int UsedBytes(IDaqList daqList)
        {
            return new Packing(daqList).Packet;
        }

        /// <summary>
        /// Whether all active signals of the DAQ list fit into the DTOs it may use.
        /// </summary>
        public static bool IsValid(IDaqList daqList)
        {
            return new Packing(daqList).Rejected.Count == 0;
        }

        /// <summary>
        /// Memory usage of the DAQ list in percent: the end offset of the packed signals against
        /// the end offset of all DTOs the list may use.
        /// </summary>
        public static string FillLevel(IDaqList daqList, out int obPacketTemplate, out int obPacket)
        {
            Packing packing = new Packing(daqList);
            obPacketTemplate = packing.Template;
            obPacket = packing.Packet;
            if (!packing.Calculable)
            {
                return Properties.Resources.DAQ_LIST_FILL_LEVEL_NOT_INCALCULABLE;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0:F2}%", 100.0 * packing.Packet / packing.Template);
        }

        /// <summary>
        /// Number of 8, 16, 32 and 64 bit signals that still fit; negative counts tell how many
        /// signals of that size are too many. valid is false if signals were rejected.
        /// </summary>
        public static int[] GetFreeSignalCounts(IDaqList daqList, out bool valid)
        {
            Packing p = new Packing(daqList);
            valid = p.Rejected.Count == 0;
            int[] counts = new int[ElementSizes.Length];
            for (int i = 0; p.Calculable && i < counts.Length; i++)
            {
                int size = Align(ElementSizes[i], p.Granularity);
                counts[i] = valid
                    ? Math.Min(p.Free / size, p.MaxEntries - p.Entries) + (p.MaxOdt - p.DtoCount) * Math.Min(p.PerDto / size, p.MaxEntries)
                    : -((p.Packet - p.Template + size - 1) / size);
            }
            return counts;
        }

        /// <summary>
        /// The DTOs of the DAQ list with their entries; signals beyond the last DTO are returned
        /// in rejectedSignals.
        /// </summary>
        public static IList<IDtoSignalFillList> GetDtoList(IDaqList daqList, out IList<ISignal> rejectedSignals)
        {
            Packing packing = new Packing(daqList);
            rejectedSignals = packing.Rejected;
            return packing.Dtos;
        }

        public static int MaxDataBytesPerDto(IXcpProtocol protocol)
        {
            IXcpProtocolCanFd protocolCanFd = protocol.TransportLayer as IXcpProtocolCanFd;
            int dtoSize = protocolCanFd != null ? protocolCanFd.FdMaxDlc : protocol.MaxDto;
            // The identification field (PID) takes 1 to 4 bytes: absolute, relative byte, relative word, aligned word.
            return dtoSize - (protocol.IdentificationFieldType + 1);
        }

        public static int MaxDataBytesOfFirstDto(IXcpProtocol protocol)
        {
            return MaxDataBytesPerDto(protocol) - protocol.TimeStampSize;
        }

        /// <summary>
        /// ODT entry size in bytes of a signal: the element size (1, 2, 4 or 8) that holds its
        /// bits, limited to the highest bit of a given bit mask; larger signals take their bytes.
        /// </summary>
        public static int GetOptimizedEntrySize(int bitCount, ulong bitMask)
        {
            int bits = bitCount;
            if (bitMask != 0)
            {
                int maskBits = 64;
                while ((bitMask >> (maskBits - 1)) == 0)
                {
                    maskBits--;
                }
                bits = Math.Min(bits, maskBits);
            }
            int bytes = (bits + 7) / 8;
            foreach (int size in ElementSizes)
            {
                if (bytes <= size)
                {
                    return size;
                }
            }
            return bytes;
        }

        private static int Align(int size, int granularity)
        {
            return (size + granularity - 1) / granularity * granularity;
        }

        /// <summary>
        /// The packing of one DAQ list. A signal that does not fit into the current DTO starts the
        /// next one; only a signal larger than a whole DTO is split across DTOs.
        /// </summary>
        private sealed class Packing
        {
            internal readonly List<IDtoSignalFillList> Dtos = new List<IDtoSignalFillList>();
            internal readonly List<ISignal> Rejected = new List<ISignal>();
            internal readonly bool Calculable;
            internal int First, PerDto, MaxOdt, MaxEntries, Granularity = 1;
            internal int Template, Packet, Free, Entries, DtoCount = 1;

            internal Packing(IDaqList daqList)
            {
                Calculable = GetLimits(daqList);
                if (!Calculable)
                {
                    return;
                }

                DtoSignalFillList dto = new DtoSignalFillList();
                int closedBytes = 0;
                Free = First;
                foreach (ISignal signal in daqList.GetActiveSignalList())
                {
                    int size = Align(GetOptimizedEntrySize(signal.BitCount, signal.BitMask), Granularity);
                    bool split = false;
                    while (size > 0)
                    {
                        if (Entries >= MaxEntries || (size > Free && (size <= PerDto || Free < Granularity)))
                        {
                            if (DtoCount <= MaxOdt && dto.Count > 0)
                            {
                                Dtos.Add(dto);
                            }
                            closedBytes += DtoCount == 1 ? First : PerDto;
                            dto = new DtoSignalFillList();
                            Free = PerDto;
                            Entries = 0;
                            DtoCount++;
                            continue;
                        }

                        int part = Math.Min(size, Free - Free % Granularity);
                        split |= part < size;
                        dto.Add(new DtoSignalListEntry(new List<ISignal> { signal }) { BytesUsed = part, IsSplit = split, IsSplitLastPart = split && part == size });
                        Free -= part;
                        Entries++;
                        size -= part;
                    }
                    if (DtoCount > MaxOdt)
                    {
                        Rejected.Add(signal);
                    }
                }
                if (DtoCount <= MaxOdt && dto.Count > 0)
                {
                    Dtos.Add(dto);
                }
                if (MaxOdt == int.MaxValue)
                {
                    // predefined list: it has exactly the DTOs its signals need
                    MaxOdt = DtoCount;
                }
                Packet = closedBytes + (DtoCount == 1 ? First : PerDto) - Free;
                Template = First + (MaxOdt - 1) * PerDto;
            }

            private bool GetLimits(IDaqList daqList)
            {
                ICcpDaqList ccpDaqList = daqList as ICcpDaqList;
                IXcpDaqList xcpDaqList = daqList as IXcpDaqList;
                IXcpProtocol protocol = daqList.Parent as IXcpProtocol;
                if (ccpDaqList != null)
                {
                    // CCP: 8 byte DTOs with one PID byte
                    First = PerDto = MaxEntries = 7;
                    MaxOdt = ccpDaqList.ListLength;
                }
                else if (xcpDaqList != null && protocol != null)
                {
                    PerDto = MaxDataBytesPerDto(protocol);
                    First = MaxDataBytesOfFirstDto(protocol);
                    Granularity = Math.Max((int)protocol.GranularityOdtEntrySizeDaq, 1);
                    MaxOdt = xcpDaqList.IsPredefined ? int.MaxValue
                        : !xcpDaqList.IsDynamic || XcpDaqPropertyMaxDtoEntriesEditable ? xcpDaqList.MaxOdt : 252;
                    MaxOdt = MaxOdt == 0 ? 252 : MaxOdt;
                    MaxEntries = (xcpDaqList.IsDynamic && !XcpDaqPropertyMaxDtoEditable) || xcpDaqList.IsPredefined ? 255 : xcpDaqList.MaxOdtEntries;
                    MaxEntries = MaxEntries == 0 ? 255 : MaxEntries;
                }
                return MaxOdt > 0 && PerDto >= Granularity && First >= 0;
            }
        }
    }
}
