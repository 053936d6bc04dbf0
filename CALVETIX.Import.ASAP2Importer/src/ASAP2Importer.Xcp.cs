/*
 * Builds an ECU and its XCP protocol from the parsed description module. CreateEcu fills the ECU
 * from MOD_PAR and the source file, and ImportXcp then creates the transport layer for the chosen
 * protocol. ImportXcp reads the PROTOCOL_LAYER and DAQ blocks through Find, creates the DAQ lists,
 * and hands the lists keyed by event channel to the measurement import, whose result feeds the
 * characteristic import. Keyword values are read by position (Number, Text) or by the word after a
 * keyword (NumberAfter, TextAfter), so a missing keyword falls back to the given default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>The model the importer builds: ECU, XCP protocol with its transport layer, DAQ lists, measurements and characteristics.</summary>
    public partial class ASAP2Importer
    {
        /// <summary>XCP commands in the order of their codes, from CONNECT (0xFF) down.</summary>
        private static readonly string[] XcpCommands =
        {
            "CONNECT", "DISCONNECT", "GET_STATUS", "SYNCH", "GET_COMM_MODE_INFO", "GET_ID", "SET_REQUEST", "GET_SEED", "UNLOCK",
            "SET_MTA", "UPLOAD", "SHORT_UPLOAD", "BUILD_CHECKSUM", "TRANSPORT_LAYER_CMD", "USER_CMD", "DOWNLOAD", "DOWNLOAD_NEXT",
            "DOWNLOAD_MAX", "SHORT_DOWNLOAD", "MODIFY_BITS", "SET_CAL_PAGE", "GET_CAL_PAGE", "GET_PAG_PROCESSOR_INFO",
            "GET_SEGMENT_INFO", "GET_PAGE_INFO", "SET_SEGMENT_MODE", "GET_SEGMENT_MODE", "COPY_CAL_PAGE", "CLEAR_DAQ_LIST",
            "SET_DAQ_PTR", "WRITE_DAQ", "SET_DAQ_LIST_MODE", "GET_DAQ_LIST_MODE", "START_STOP_DAQ_LIST", "START_STOP_SYNCH",
            "GET_DAQ_CLOCK", "READ_DAQ", "GET_DAQ_PROCESSOR_INFO", "GET_DAQ_RESOLUTION_INFO", "GET_DAQ_LIST_INFO",
            "GET_DAQ_EVENT_INFO", "FREE_DAQ", "ALLOC_DAQ", "ALLOC_ODT", "ALLOC_ODT_ENTRY", "PROGRAM_START", "PROGRAM_CLEAR",
            "PROGRAM", "PROGRAM_RESET", "GET_PGM_PROCESSOR_INFO", "GET_SECTOR_INFO", "PROGRAM_PREPARE", "PROGRAM_FORMAT",
            "PROGRAM_NEXT", "PROGRAM_MAX", "PROGRAM_VERIFY", "WRITE_DAQ_MULTIPLE"
        };

        private IEcu CreateEcu(ProtocolTypes protocol)
        {
            // The ECU is built by the shared factory; everything below only fills its properties,
            // and the ECU is registered in ImportedEcuList at the end.
            IEcu ecu = factory.CreateEcu(protocol);
            A2lBlock modPar = module.Block("MOD_PAR");
            string ecuName = modPar == null ? null : modPar.TextAfter("ECU", null);
            // ECU name precedence: the ECU keyword of MOD_PAR first, otherwise built from the
            // names; e.g. project "P" and module "M" give "P_M" with EcuOrProjectAndModuleName and
            // "M" in any other format.
            ecu.Name = ecuName ?? (EcuNameFormat == EcuNameFormatType.EcuOrProjectAndModuleName ? ProjectName + "_" + ModuleIdentifier : ModuleIdentifier);
            // The key is always the module identifier, even when the display name came from
            // MOD_PAR.
            ecu.EcuKey = ModuleIdentifier;
            ecu.A2LFile = Path.GetFileName(SourceFileName);
            ecu.SourcePath = Path.GetFullPath(SourceFileName);
            ecu.SourceDate = File.GetLastWriteTime(SourceFileName);
            // Without MOD_PAR, Version, Epk and EpkAddress are not assigned at all; with it,
            // absent keywords give empty text and address 0.
            if (modPar != null)
            {
                ecu.Version = modPar.TextAfter("VERSION", string.Empty);
                ecu.Epk = modPar.TextAfter("EPK", string.Empty);
                ecu.EpkAddress = (uint)modPar.NumberAfter("ADDR_EPK", 0);
            }
            // Only ECUs that also implement IEcuImporter carry the project name.
            IEcuImporter importerEcu = ecu as IEcuImporter;
            if (importerEcu != null)
            {
                importerEcu.ProjectName = ProjectName;
            }
            ImportedEcuList.Add(ecu);
            return ecu;
        }

        private void ImportXcp(IEcu ecu, ProtocolTypes protocol, TransportLayerInstance layer)
        {
            // block is the layer's own XCP_ON_xxx block, or null when no layer was selected.
            A2lBlock block = layer == null ? null : layer.Block;
            IXcpProtocolTransLayer transLayer;
            switch (protocol)
            {
                case ProtocolTypes.XCPonCANFD:
                    IXcpProtocolCanFd canFd = factory.CreateXcpProtocolCanFd(ecu);
                    SetCan(canFd, block);
                    A2lBlock fd = block == null ? null : block.Block("CAN_FD");
                    if (fd != null)
                    {
                        canFd.UseFd = true;
                        canFd.FdMaxDlc = (byte)fd.NumberAfter("MAX_DLC", 64);
                        canFd.FdTransferBaudrate = (uint)fd.NumberAfter("CAN_FD_DATA_TRANSFER_BAUDRATE", 0);
                        // For CAN FD the general data rate follows the FD data-phase baud rate,
                        // not the arbitration BAUDRATE read by SetCan.
                        canFd.Datarate = canFd.FdTransferBaudrate;
                        canFd.FdReceiverSamplePoint = (byte)fd.NumberAfter("SAMPLE_POINT", 0);
                        // A missing SECONDARY_SAMPLE_POINT takes the receiver sample point, so
                        // both are equal by default.
                        canFd.FdSenderSamplePoint = (byte)fd.NumberAfter("SECONDARY_SAMPLE_POINT", canFd.FdReceiverSamplePoint);
                        canFd.FdBtlCycles = (byte)fd.NumberAfter("BTL_CYCLES", 0);
                        canFd.FdSjw = (byte)fd.NumberAfter("SJW", 0);
                        canFd.FdMaxDlcRequired = fd.Has("MAX_DLC_REQUIRED");
                        // Delay compensation is on only for the exact word ON; any other text or
                        // absence leaves it off.
                        canFd.FdTransceiverDelayCompensation = fd.TextAfter("TRANSCEIVER_DELAY_COMPENSATION", "OFF") == "ON";
                    }
                    transLayer = canFd;
                    break;
                case ProtocolTypes.XCPonUDP:
                case ProtocolTypes.XCPonTCP:
                    IXcpProtocolEthernet eth = protocol == ProtocolTypes.XCPonUDP ? factory.CreateXcpProtocolUdp(ecu) : factory.CreateXcpProtocolTcp(ecu);
                    // The destination port is the second positional number of the block, after the
                    // transport layer version at position 0.
                    eth.DestPort = (ushort)block.Number(1);
                    eth.HostName = block.TextAfter("HOST_NAME", string.Empty);
                    eth.DestIpAddress = block.TextAfter("ADDRESS", string.Empty);
                    eth.DestIPv6Address = block.TextAfter("IPV6", string.Empty);
                    // IPv6 is chosen only when an IPV6 address is given and no ADDRESS is; with
                    // both present IPv4 wins.
                    eth.IpAddressType = eth.DestIPv6Address.Length > 0 && eth.DestIpAddress.Length == 0 ? IPAddressType.IPv6 : IPAddressType.IPv4;
                    transLayer = eth;
                    break;
                case ProtocolTypes.XCPonFlexRay:
                    IXcpProtocolFlexRay flexRay = factory.CreateXcpProtocolFlexRay(ecu);
                    SetFlexRay(flexRay, block);
                    transLayer = flexRay;
                    break;
                default:
                    IXcpProtocolCan can = factory.CreateXcpProtocolCan(ecu);
                    SetCan(can, block);
                    transLayer = can;
                    break;
            }
            // The factory may return null for a protocol it does not support; the import stops
            // here rather than building a protocol without transport.
            if (transLayer == null)
            {
                throw new ApplicationException(string.Format("{0}: the XCP transport layer could not be created.", ecu.Name));
            }
            // The version is the first number of the layer block, 0x0100 when there is none.
            transLayer.TransportLayerVersion = block == null ? (ushort)0x0100 : (ushort)block.Number(0);
            transLayer.TransportLayerName = layer == null ? string.Empty : layer.Name;

            // The protocol is created and added to the ECU before the layers below are read,
            // because DaqTransLayer reads the transport layer back from the protocol.
            IXcpProtocol xcp = factory.CreateXcpProtocol(ecu, transLayer);
            ecu.AddProtocol(xcp);
            SetProtocolLayer(xcp, Find(layer, "PROTOCOL_LAYER"));
            A2lBlock daq = Find(layer, "DAQ");
            // The steps are chained: measurements need the DAQ lists by event, and characteristics
            // need the imported measurements by name.
            Dictionary<ushort, IXcpDaqList> byEvent = CreateDaqLists(xcp, daq, block);
            Dictionary<string, IXcpSignal> measurements = ImportMeasurements(xcp, byEvent);
            ImportCharacteristics(xcp, measurements);
        }

        private static void SetCan(IXcpProtocolCan can, A2lBlock block)
        {
            // SetCan also receives the CAN FD protocol; without a block every CAN setting stays as
            // the factory left it.
            if (can == null || block == null)
            {
                return;
            }
            can.CanIDMaster = (uint)block.NumberAfter("CAN_ID_MASTER", 0);
            can.CanIDSlave = (uint)block.NumberAfter("CAN_ID_SLAVE", 0);
            SetBusTiming(can, block);
            can.MaxDlcRequired = block.Has("MAX_DLC_REQUIRED");
            // MAX_BUS_LOAD defaults to 90 when absent.
            can.MaxBusLoad = block.NumberAfter("MAX_BUS_LOAD", 90);
        }

        /// <summary>The CAN bus timing of an XCP_ON_CAN or a CCP TP_BLOB: BAUDRATE, SAMPLE_POINT, BTL_CYCLES and SJW, each 0 when absent.</summary>
        private static void SetBusTiming(ICanBasedProtocol can, A2lBlock block)
        {
            can.Baudrate = (uint)block.NumberAfter("BAUDRATE", 0);
            can.SamplePoint = block.NumberAfter("SAMPLE_POINT", 0);
            can.BtlCycles = (byte)block.NumberAfter("BTL_CYCLES", 0);
            can.Sjw = (byte)block.NumberAfter("SJW", 0);
        }

        private static void SetFlexRay(IXcpProtocolFlexRay flexRay, A2lBlock block)
        {
            // The defaults are set before the null check, so a protocol without an XCP_ON_FLX
            // block still gets them.
            flexRay.T1 = 2000;
            flexRay.HeaderFormat = XcpOnFlexRayHeaderFormatType.HEADER_NAX;
            flexRay.PacketAlignment = PacketAlignmentType.PACKET_ALIGNMENT_8;
            if (block == null)
            {
                return;
            }
            // Positions 1 to 5 follow the version at position 0: FIBEX file, cluster, NAX, header
            // format and packet alignment.
            flexRay.FibexFileName = block.Text(1);
            flexRay.ClusterId = block.Text(2);
            flexRay.Nax = (byte)block.Number(3);
            XcpOnFlexRayHeaderFormatType header;
            // Header format and alignment must match an enum member name; unknown text keeps the
            // defaults set above.
            if (Enum.TryParse(block.Text(4), out header))
            {
                flexRay.HeaderFormat = header;
            }
            PacketAlignmentType alignment;
            if (Enum.TryParse(block.Text(5), out alignment))
            {
                flexRay.PacketAlignment = alignment;
            }
        }

        /// <summary>Sets the XCP on FlexRay layer's parameters from the file's first XCP_ON_FLX, or their defaults.</summary>
        public void SetXcpOnFlexRayFallbackProperties(IXcpProtocolFlexRay proto)
        {
            if (proto != null)
            {
                TransportLayerInstance layer = SelectedLayer(ProtocolTypes.XCPonFlexRay);
                SetFlexRay(proto, layer == null ? null : layer.Block);
            }
        }

        /// <summary>A block of the layer's own XCP_ON_xxx, else of its IF_DATA XCP, else of any IF_DATA XCP of the module.</summary>
        private A2lBlock Find(TransportLayerInstance layer, string name)
        {
            // Search order: the layer's own block, then the IF_DATA XCP that holds it, then the
            // first IF_DATA XCP of the module that has the block.
            A2lBlock found = layer == null ? null : (layer.Block.Block(name) ?? layer.IfData.Block(name));
            return found ?? module.XcpData().Select(b => b.Block(name)).FirstOrDefault(b => b != null);
        }

        private void SetProtocolLayer(IXcpProtocol xcp, A2lBlock block)
        {
            // The module byte order applies when there is no PROTOCOL_LAYER; a present block
            // overrides it below.
            xcp.ByteOrder = ModCommon.ByteOrder;
            if (block == null)
            {
                // Defaults without a PROTOCOL_LAYER: version 0x0100, byte granularity, 2000
                // command timeout and 8-byte CTO and DTO.
                xcp.Version = 0x0100;
                xcp.AddressGranularity = 1;
                xcp.CmdTimeout = 2000;
                xcp.MaxCto = 8;
                xcp.MaxDto = 8;
                return;
            }
            // Positions 0, 1, 8 and 9 are read; positions 2 to 7 are not used here.
            xcp.Version = (ushort)block.Number(0);
            xcp.CmdTimeout = (uint)block.Number(1);
            xcp.MaxCto = (byte)block.Number(8);
            xcp.MaxDto = (ushort)block.Number(9);
            // Only BYTE_ORDER_MSB_FIRST selects Motorola; any other text gives Intel.
            xcp.ByteOrder = block.Text(10) == "BYTE_ORDER_MSB_FIRST" ? ByteOrder.MOTOROLA_FORW : ByteOrder.INTEL;
            string granularity = block.Text(11);
            // DWORD is tested before WORD because "DWORD" also ends with "WORD"; e.g.
            // ADDRESS_GRANULARITY_DWORD gives 4, _WORD 2, anything else 1.
            xcp.AddressGranularity = (byte)(granularity.EndsWith("DWORD") ? 4 : granularity.EndsWith("WORD") ? 2 : 1);
            xcp.OptionalCmdList = Commands(block, "OPTIONAL_CMD");
            xcp.OptionalLevel1CmdList = Commands(block, "OPTIONAL_LEVEL1_CMD");
            string seedAndKey = block.TextAfter("SEED_AND_KEY_EXTERNAL_FUNCTION", null);
            // An empty or absent function name means no seed and key; the file name is then the
            // empty string.
            xcp.UseSeedAndKey = !string.IsNullOrEmpty(seedAndKey);
            xcp.SeedAndKeyFilename = seedAndKey ?? string.Empty;
        }

        private static byte[] Commands(A2lBlock block, string keyword)
        {
            List<byte> codes = new List<byte>();
            foreach (A2lWord command in block.WordsAfter(keyword))
            {
                // Names not in XcpCommands are dropped; file order and duplicates are kept.
                int index = Array.IndexOf(XcpCommands, command.Text);
                if (index >= 0)
                {
                    // The code counts down from 0xFF by index: UPLOAD at index 10 gives 0xF5.
                    codes.Add((byte)(0xFF - index));
                }
            }
            return codes.ToArray();
        }

        /// <summary>
        /// The DAQ settings and the DAQ lists: a static configuration gets one list per DAQ_LIST (predefined ones with
        /// their ODTs), a dynamic one a list per DAQ event channel. Returns the lists by their event.
        /// </summary>
        private Dictionary<ushort, IXcpDaqList> CreateDaqLists(IXcpProtocol xcp, A2lBlock daq, A2lBlock canLayer)
        {
            Dictionary<ushort, IXcpDaqList> byEvent = new Dictionary<ushort, IXcpDaqList>();
            // Events are collected once and used both for static list lookup and to create one
            // list per event in the dynamic case.
            List<A2lBlock> events = daq == null ? new List<A2lBlock>() : daq.All("EVENT").ToList();
            if (daq != null)
            {
                // Only DYNAMIC gives 1; STATIC and any other text give 0.
                xcp.DaqConfigType = (byte)(daq.Text(0) == "DYNAMIC" ? 1 : 0);
                xcp.MaxDaq = (ushort)daq.Number(1);
                xcp.MaxEventChannel = (ushort)daq.Number(2);
                xcp.MinDaq = (byte)daq.Number(3);
                // The code is the index in the table; unknown text gives -1, which Math.Max turns
                // into 0.
                xcp.OptimizationType = (byte)Math.Max(0, Array.IndexOf(new[] { "OPTIMISATION_TYPE_DEFAULT", "OPTIMISATION_TYPE_ODT_TYPE_16",
                    "OPTIMISATION_TYPE_ODT_TYPE_32", "OPTIMISATION_TYPE_ODT_TYPE_64", "OPTIMISATION_TYPE_ODT_TYPE_ALIGNMENT", "OPTIMISATION_TYPE_MAX_ENTRY_SIZE" }, daq.Text(4)));
                // ADDRESS_EXTENSION_ODT gives 1, ADDRESS_EXTENSION_DAQ 3, anything else 0.
                xcp.AddrExtensionType = (byte)(daq.Text(5) == "ADDRESS_EXTENSION_ODT" ? 1 : daq.Text(5) == "ADDRESS_EXTENSION_DAQ" ? 3 : 0);
                xcp.IdentificationFieldType = (byte)Math.Max(0, Array.IndexOf(new[] { "IDENTIFICATION_FIELD_TYPE_ABSOLUTE", "IDENTIFICATION_FIELD_TYPE_RELATIVE_BYTE",
                    "IDENTIFICATION_FIELD_TYPE_RELATIVE_WORD", "IDENTIFICATION_FIELD_TYPE_RELATIVE_WORD_ALIGNED" }, daq.Text(6)));
                string granularity = daq.Text(7);
                // Longest suffix first, as for the address granularity: DLONG 8, DWORD 4, WORD 2,
                // otherwise 1.
                xcp.GranularityOdtEntrySizeDaq = (byte)(granularity.EndsWith("DLONG") ? 8 : granularity.EndsWith("DWORD") ? 4 : granularity.EndsWith("WORD") ? 2 : 1);
                xcp.MaxOdtEntrySizeDaq = (byte)daq.Number(8);
                // OVERLOAD_INDICATION_PID gives 1, OVERLOAD_INDICATION_EVENT 2, anything else 0.
                xcp.OverloadIndicationType = (byte)(daq.Text(9) == "OVERLOAD_INDICATION_PID" ? 1 : daq.Text(9) == "OVERLOAD_INDICATION_EVENT" ? 2 : 0);
                xcp.PrescalerSupported = daq.Has("PRESCALER_SUPPORTED");
                xcp.ResumeOnSupported = daq.Has("RESUME_SUPPORTED");
                xcp.StoreDaqSupported = daq.Has("STORE_DAQ_SUPPORTED");
                xcp.PidOffSupported = daq.Has("PID_OFF_SUPPORTED");
                A2lBlock timestamp = daq.Block("TIMESTAMP_SUPPORTED");
                if (timestamp != null)
                {
                    xcp.TimeStampTicks = (int)timestamp.Number(0);
                    // The size is the index in the table: SIZE_BYTE 1, SIZE_WORD 2, SIZE_DWORD 4;
                    // unknown text gives 0.
                    xcp.TimeStampSize = (byte)Math.Max(0, Array.IndexOf(new[] { "NO_TIME_STAMP", "SIZE_BYTE", "SIZE_WORD", "", "SIZE_DWORD" }, timestamp.Text(1)));
                    DaqTimestampUnit unit;
                    // The unit text is prefixed to form the enum member name; if no member
                    // matches, the resolution is left unchanged.
                    if (Enum.TryParse("DAQ_TIMESTAMP_" + timestamp.Text(2), out unit))
                    {
                        xcp.TimeStampResolution = unit;
                    }
                    xcp.TimeStampFixed = timestamp.Has("TIMESTAMP_FIXED");
                }
            }

            // Only STATIC gets file-defined lists; a missing DAQ block or any other configuration
            // text takes the dynamic branch.
            if (daq != null && daq.Text(0) == "STATIC")
            {
                foreach (A2lBlock list in daq.All("DAQ_LIST"))
                {
                    A2lWord fixedEvent = list.After("EVENT_FIXED");
                    A2lBlock defaults = list.Block("DEFAULT_EVENT_LIST");
                    A2lWord defaultEvent = defaults == null ? null : defaults.After("EVENT");
                    // A fixed event channel takes precedence over the default event list; with
                    // neither, the first EVENT of the DAQ block is used.
                    A2lBlock evt = FindEvent(events, fixedEvent ?? defaultEvent);
                    A2lBlock predefined = list.Block("PREDEFINED");
                    IXcpDaqTransLayer daqLayer = DaqTransLayer(xcp, canLayer, (ushort)list.Number(0));
                    IXcpDaqList daqList = predefined != null ? factory.CreateXcpPredefinedDaqList(daqLayer) : factory.CreateXcpDaqList(daqLayer);
                    daqList.ListNo = (ushort)list.Number(0);
                    // With an event the name carries its name, e.g. list 3 on event "Fast" becomes
                    // "DAQ 3 (Fast)".
                    daqList.Name = evt == null ? string.Format("DAQ {0}", daqList.ListNo) : string.Format("DAQ {0} ({1})", daqList.ListNo, evt.Text(0));
                    daqList.MaxOdt = (byte)list.NumberAfter("MAX_ODT", 0);
                    daqList.MaxOdtEntries = (byte)list.NumberAfter("MAX_ODT_ENTRIES", 0);
                    daqList.FirstPid = (byte)list.NumberAfter("FIRST_PID", 0);
                    daqList.IsFixedEventNumber = fixedEvent != null;
                    daqList.IsPredefined = predefined != null;
                    // A list without DAQ_LIST_TYPE is treated as a DAQ list.
                    SetEvent(daqList, evt, list.TextAfter("DAQ_LIST_TYPE", "DAQ"));
                    if (predefined != null)
                    {
                        // The cast holds because predefined lists were created with the predefined
                        // factory method above.
                        AddOdts((IXcpPredefinedDaqList)daqList, predefined);
                    }
                    xcp.AddDaqList(daqList);
                    // STIM lists are never entered, and on a shared event channel the first list
                    // keeps the entry.
                    if (evt != null && daqList.DaqType != DaqType.STIM && !byEvent.ContainsKey(daqList.EventNo))
                    {
                        byEvent[daqList.EventNo] = daqList;
                    }
                }
            }
            else
            {
                // Dynamic list numbers start at the same value stored as MinDaq; e.g. 2 with three
                // non-STIM events gives lists 2, 3 and 4.
                ushort listNo = daq == null ? (ushort)0 : (ushort)daq.Number(3);
                // STIM events get no list here; DAQ_STIM and others do.
                foreach (A2lBlock evt in events.Where(e => e.Text(3) != "STIM"))
                {
                    IXcpDaqList daqList = factory.CreateXcpDaqList(DaqTransLayer(xcp, canLayer, listNo));
                    daqList.Name = evt.Text(0);
                    daqList.ListNo = listNo++;
                    daqList.IsDynamic = true;
                    daqList.MaxOdt = 0xFC;
                    daqList.MaxOdtEntries = 0xFF;
                    SetEvent(daqList, evt, evt.Text(3));
                    xcp.AddDaqList(daqList);
                    // Unlike the static case, a later event with the same channel number replaces
                    // the earlier entry.
                    byEvent[daqList.EventNo] = daqList;
                }
                // Without any EVENT a single time-synchronous fallback list is added; it is not
                // entered in the returned dictionary.
                if (events.Count == 0)
                {
                    IXcpDaqList daqList = factory.CreateXcpDaqList(DaqTransLayer(xcp, canLayer, listNo));
                    daqList.Name = "DAQ";
                    daqList.IsDynamic = true;
                    daqList.MaxOdt = 0xFC;
                    daqList.MaxOdtEntries = 0xFF;
                    daqList.DaqType = DaqType.TimeSync;
                    daqList.ListType = 1;
                    xcp.AddDaqList(daqList);
                }
            }
            return byEvent;
        }

        private static A2lBlock FindEvent(List<A2lBlock> events, A2lWord channel)
        {
            // Without a channel the first event is taken, null if there are none; otherwise the
            // event whose third number equals the channel.
            return channel == null ? events.FirstOrDefault() : events.Find(e => e.Number(2) == channel.Number);
        }

        /// <summary>List type, event channel, priority, consistency and cycle (ms) of the DAQ list.</summary>
        private static void SetEvent(IXcpDaqList daqList, A2lBlock evt, string listType)
        {
            // ListType bit 0: DAQ, bit 1: STIM.
            daqList.ListType = (byte)(listType == "STIM" ? 2 : listType == "DAQ_STIM" ? 3 : 1);
            // DAQ_STIM lists get the time-synchronous type; only pure STIM lists get STIM.
            daqList.DaqType = listType == "STIM" ? DaqType.STIM : DaqType.TimeSync;
            // ODT is the consistency default; a missing or unknown CONSISTENCY keeps it.
            daqList.DaqConsistency = DaqConsistency.ODT;
            if (evt == null)
            {
                return;
            }
            daqList.EventNo = (ushort)evt.Number(2);
            daqList.EventPriority = (byte)evt.Number(7);
            DaqConsistency consistency;
            if (Enum.TryParse(evt.TextAfter("CONSISTENCY", "ODT"), out consistency))
            {
                daqList.DaqConsistency = consistency;
            }
            // A cycle of 0 or less leaves SampleInterval unassigned; e.g. cycle 500 with unit 3
            // gives 500 × 10^-3 = 0.5 ms.
            double cycle = evt.Number(5);
            if (cycle > 0)
            {
                // TIME_UNIT 0 is 1 ns, each step ten times more: 6 is 1 ms, 9 is 1 s.
                daqList.SampleInterval = cycle * Math.Pow(10, evt.Number(6) - 6);
            }
        }

        /// <summary>For XCP on CAN, the DAQ list's CAN transport: its DAQ_LIST_CAN_ID, else the slave's identifier.</summary>
        private IXcpDaqTransLayer DaqTransLayer(IXcpProtocol xcp, A2lBlock canLayer, ushort listNo)
        {
            // CAN FD protocols pass SetCan as IXcpProtocolCan, so they get a DAQ CAN layer here
            // too; other transports get null.
            IXcpProtocolCan can = xcp.TransportLayer as IXcpProtocolCan;
            if (can == null)
            {
                return null;
            }
            IXcpDaqCan daqCan = factory.CreateXcpDaqCan();
            daqCan.CanID = can.CanIDSlave;
            // Only a DAQ_LIST_CAN_ID for this list number that has FIXED counts; its identifier
            // replaces the slave's.
            A2lBlock fixedId = canLayer == null ? null : canLayer.All("DAQ_LIST_CAN_ID").FirstOrDefault(b => b.Number(0) == listNo && b.Has("FIXED"));
            if (fixedId != null)
            {
                daqCan.CanID = (uint)fixedId.NumberAfter("FIXED", 0);
            }
            return daqCan;
        }

        private void AddOdts(IXcpPredefinedDaqList daqList, A2lBlock predefined)
        {
            foreach (A2lBlock odtBlock in predefined.All("ODT"))
            {
                IOdt odt = factory.CreateOdt();
                odt.Number = (byte)odtBlock.Number(0);
                // Each ODT_ENTRY must be followed by five words: number, address, extension, size
                // and offset; an entry too close to the block's end is skipped.
                for (int i = 0; i + 5 < odtBlock.Words.Count; i++)
                {
                    if (odtBlock.Words[i].Text != "ODT_ENTRY")
                    {
                        continue;
                    }
                    IOdtEntry entry = factory.CreateOdtEntry();
                    entry.EntryNumber = (byte)odtBlock.Words[i + 1].Number;
                    entry.Address = (uint)odtBlock.Words[i + 2].Number;
                    entry.AddressExt = (byte)odtBlock.Words[i + 3].Number;
                    entry.Size = (byte)odtBlock.Words[i + 4].Number;
                    entry.Offset = (byte)odtBlock.Words[i + 5].Number;
                    odt.AddOdtEntry(entry);
                }
                daqList.AddOdt(odt);
            }
        }
    }
}
