/*
 * Reads an ASAP2 file into a block tree, keeps its module, groups, conversions and the XCP
 * transport-layer blocks found in each XCP IF_DATA, then builds one ECU with the requested
 * protocols. Init stores only the file name and factory. PrescanFile fills the shared state
 * (module, layers) and clears earlier names, borrowings and selections. The caller may then
 * collect instance names, borrow layers between protocols and select instances before calling
 * Import. Import runs PrescanFile itself when module is still null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>
    /// Importer of ASAP2 (A2L) ECU descriptions. PrescanFile reads the file into its block tree and finds the module, its
    /// protocols (the transport layers of the XCP IF_DATA: XCP on CAN, CAN FD, UDP, TCP and FlexRay; CCP) and its groups;
    /// Import builds the ECU with the chosen protocols, their DAQ lists, measurements and characteristics through the
    /// engine's factory. A file may describe several instances of one transport layer: the caller collects their names,
    /// offers them and selects one (the first one is imported when none is selected).
    /// </summary>
    public partial class ASAP2Importer : IImporterInterface
    {
        /// <summary>
        /// The order here decides which protocol creates the shared ECU in Import and the order
        /// protocols are imported in; CCP is not listed and is handled separately.
        /// </summary>
        private static readonly ProtocolTypes[] XcpProtocols =
        {
            ProtocolTypes.XCPonCAN, ProtocolTypes.XCPonCANFD, ProtocolTypes.XCPonUDP, ProtocolTypes.XCPonTCP, ProtocolTypes.XCPonFlexRay
        };

        private IAcquisitionFactory factory;
        /// <summary>
        /// Null until PrescanFile finds a MODULE; Import and ProtocolSignalCount test it to tell
        /// whether a prescan has run.
        /// </summary>
        private A2lBlock module;
        private A2lConversion conversions;
        /// <summary>The alignments of MOD_COMMON, which a record layout inherits.</summary>
        private RecordLayout moduleAlignments = new RecordLayout();
        /// <summary>
        /// Every XCP_ON_xxx block PrescanFile recognised, in file order, possibly several per
        /// protocol.
        /// </summary>
        private readonly List<TransportLayerInstance> layers = new List<TransportLayerInstance>();
        /// <summary>
        /// Filled lazily per single protocol flag by CollectTransportLayerInstanceNames or Borrow.
        /// </summary>
        private readonly Dictionary<ProtocolTypes, List<string>> collectedNames = new Dictionary<ProtocolTypes, List<string>>();
        /// <summary>
        /// Maps a protocol to the one whose instances it uses; LayersOf follows it one step only.
        /// </summary>
        private readonly Dictionary<ProtocolTypes, ProtocolTypes> borrowedLayers = new Dictionary<ProtocolTypes, ProtocolTypes>();
        /// <summary>
        /// Names set by the caller; SelectedLayer falls back to the first instance when a name is
        /// missing or matches none.
        /// </summary>
        private readonly Dictionary<ProtocolTypes, string> selectedNames = new Dictionary<ProtocolTypes, string>();

        /// <summary>One XCP_ON_xxx block of the file, with the IF_DATA XCP it stands in.</summary>
        private class TransportLayerInstance
        {
            public ProtocolTypes Protocol;
            public string Name;
            public A2lBlock Block;
            public A2lBlock IfData;
        }

        #region Settings of the callers

        public EcuNameFormatType EcuNameFormat { get; set; }

        /// <summary>Characteristics keep the addresses of the file instead of those of their segment's ADDRESS_MAPPING.</summary>
        public bool DontMapCharacteristics { get; set; }

        /// <summary>A file without XCP on CAN offers it anyway, with default parameters the caller asks the user for.</summary>
        public bool ImportFakeXcpProtokoll { get; set; }

        #endregion

        #region IImporterInterface

        /// <summary>
        /// State is not reset here; PrescanFile clears it. inCanCon is not kept.
        /// </summary>
        public void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory)
        {
            SourceFileName = fileName;
            factory = inFactory;
        }

        public void PrescanFile()
        {
            A2lBlock root = A2lBlock.Parse(SourceFileName);
            A2lBlock project = root.Block("PROJECT");
            module = project == null ? null : project.Block("MODULE");
            if (module == null)
            {
                throw new A2lFormatException("the file holds no PROJECT with a MODULE", project == null ? 1 : project.Line);
            }
            ProjectName = project.Text(0);
            ProjectComment = project.Text(1);
            A2lBlock header = project.Block("HEADER");
            // A file without HEADER gives empty version and number.
            ProjectVersion = header == null ? string.Empty : header.TextAfter("VERSION", string.Empty);
            ProjectNumber = header == null ? string.Empty : header.TextAfter("PROJECT_NO", string.Empty);
            ModuleIdentifier = module.Text(0);
            ReadModCommon(module.Block("MOD_COMMON"));
            conversions = new A2lConversion(module);
            VerbalTables = conversions.VerbalTables();
            ReadGroups();
            ImportedEcuList.Clear();

            // A new prescan drops the instances, names, borrowings and selections of the previous
            // file, so selections must be set after PrescanFile.
            layers.Clear();
            collectedNames.Clear();
            borrowedLayers.Clear();
            selectedNames.Clear();
            foreach (A2lBlock ifData in module.XcpData())
            {
                foreach (A2lBlock block in ifData.Blocks)
                {
                    ProtocolTypes protocol = LayerProtocol(block);
                    if (protocol != ProtocolTypes.None)
                    {
                        // The number counts earlier layers of the same protocol, named or not. Two
                        // unnamed XCP_ON_CAN blocks become "XCP_ON_CAN 1" and "XCP_ON_CAN 2". A
                        // CAN FD block (also named XCP_ON_CAN) counts separately, so it and a
                        // plain CAN block can both be "XCP_ON_CAN 1".
                        int number = layers.Count(l => l.Protocol == protocol) + 1;
                        string name = block.TextAfter("TRANSPORT_LAYER_INSTANCE", null) ?? string.Format("{0} {1}", block.Name, number);
                        layers.Add(new TransportLayerInstance { Protocol = protocol, Name = name, Block = block, IfData = ifData });
                    }
                }
            }
            // Seeds with CCP when CcpData finds it, then ORs each layer's protocol. One UDP and
            // two CAN layers plus CCP give CCP|XCPonUDP|XCPonCAN.
            AvailableProtocols = layers.Aggregate(CcpData() != null ? ProtocolTypes.CCP : ProtocolTypes.None, (all, l) => all | l.Protocol);
            // The fake XCP on CAN gets a flag but no layer, so SelectedLayer returns null for it.
            if (ImportFakeXcpProtokoll && (AvailableProtocols & ProtocolTypes.XCPonCAN) == 0)
            {
                AvailableProtocols |= ProtocolTypes.XCPonCAN;
            }
            if (AvailableProtocols == ProtocolTypes.None)
            {
                FireMessage(string.Format("{0}: no XCP transport layer and no CCP found.", Path.GetFileName(SourceFileName)), MessageType.Warning);
            }
        }

        public void Import(ProtocolTypes selectedProto)
        {
            if (module == null)
            {
                PrescanFile();
            }
            ImportedEcuList.Clear();
            // None imports everything available; otherwise requested protocols the file lacks are
            // dropped. XCPonCAN|XCPonTCP against XCPonCAN|CCP leaves XCPonCAN.
            ProtocolTypes toImport = selectedProto == ProtocolTypes.None ? AvailableProtocols : selectedProto & AvailableProtocols;
            IEcu ecu = null;
            foreach (ProtocolTypes protocol in XcpProtocols.Where(p => (toImport & p) != 0))
            {
                // All selected protocols share one ECU, created by the first selected protocol in
                // XcpProtocols order.
                if (ecu == null)
                {
                    ecu = CreateEcu(protocol);
                }
                ImportXcp(ecu, protocol, SelectedLayer(protocol));
                if (ProgressHandler != null)
                {
                    ProgressHandler(this, EventArgs.Empty);
                }
            }
            if ((toImport & ProtocolTypes.CCP) != 0)
            {
                // CCP joins the XCP ECU, or creates its own when no XCP protocol was selected.
                ImportCcp(ecu ?? CreateEcu(ProtocolTypes.CCP));
            }
        }

        public Dictionary<string, IVTabImporter> VerbalTables { get; private set; } = new Dictionary<string, IVTabImporter>();

        public bool SetOnlyVTabIdentifier { get { return false; } }

        public ProtocolTypes AvailableProtocols { get; private set; }

        /// <summary>Measurements and characteristics of the module; negative for a protocol the file only offers as a fake.</summary>
        public int ProtocolSignalCount(ProtocolTypes proto)
        {
            if (module == null)
            {
                return 0;
            }
            // CCP takes the measurements only.
            int count = module.All("MEASUREMENT").Count() + (proto == ProtocolTypes.CCP ? 0 : module.All("CHARACTERISTIC").Count());
            // Negative only for XCP on CAN offered as a fake with no layer (after borrowing). 40
            // measurements and 10 characteristics give -50 there, and 40 for CCP.
            return LayersOf(proto).Count == 0 && ImportFakeXcpProtokoll && proto == ProtocolTypes.XCPonCAN ? -count : count;
        }

        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();
        public string ProjectVersion { get; private set; } = string.Empty;
        public string ProjectNumber { get; private set; } = string.Empty;
        public string ProjectComment { get; private set; } = string.Empty;

        /// <summary>The CAN identifiers the selected XCP on CAN (FD) layer uses: master, slave, broadcast and fixed DAQ list ids.</summary>
        public List<uint> CanIdsToCheck(ProtocolTypes proto)
        {
            List<uint> ids = new List<uint>();
            // CCP ids are read only after a prescan and only for a CCP request.
            A2lBlock ccp = proto == ProtocolTypes.CCP && module != null ? CcpData() : null;
            if (ccp != null)
            {
                ids.Add((uint)ccp.Block("TP_BLOB").Number(2));
                ids.Add((uint)ccp.Block("TP_BLOB").Number(3));
            }
            // Only XCP on CAN and CAN FD contribute layer ids; other protocols add none. Duplicate
            // ids are kept.
            TransportLayerInstance layer = proto == ProtocolTypes.XCPonCAN || proto == ProtocolTypes.XCPonCANFD ? SelectedLayer(proto) : null;
            if (layer != null)
            {
                foreach (string keyword in new[] { "CAN_ID_MASTER", "CAN_ID_SLAVE", "CAN_ID_BROADCAST" })
                {
                    // An absent keyword adds nothing rather than a zero id.
                    if (layer.Block.Has(keyword))
                    {
                        ids.Add((uint)layer.Block.NumberAfter(keyword, 0));
                    }
                }
                // DAQ lists without a FIXED id have no id to check and are skipped.
                foreach (A2lBlock daqId in layer.Block.All("DAQ_LIST_CAN_ID").Where(b => b.Has("FIXED")))
                {
                    ids.Add((uint)daqId.NumberAfter("FIXED", 0));
                }
            }
            return ids;
        }

        public event EventHandler<MessageEventArgs> ErrorMessageHandler;

        /// <summary>Measurements without a DAQ list of their event go to a "not assigned" list instead of the first list.</summary>
        public bool UseNotAssignedDaqList { get; set; }

        public string SourceFileName { get; private set; }

        public event EventHandler<EventArgs> ProgressHandler;

        #endregion

        #region Transport-layer instances

        public string SelectDialogTitle { get { return "Select transport layer"; } }

        public string SelectDialogDescriptionText { get { return "The file describes several instances of this transport layer. Select the one to import."; } }

        /// <summary>Collects the instance names of the protocol's transport layers (for several protocols: of each).</summary>
        public void CollectTransportLayerInstanceNames(ProtocolTypes proto)
        {
            // A combined flag stores one entry per XCP protocol it contains; CCP is ignored.
            // Earlier names are overwritten.
            foreach (ProtocolTypes protocol in XcpProtocols.Where(p => (proto & p) != 0))
            {
                collectedNames[protocol] = LayersOf(protocol).Select(l => l.Name).ToList();
            }
        }

        /// <summary>The instance names collected for the protocol.</summary>
        public List<string> GetImportableElements(ProtocolTypes proto)
        {
            List<string> names;
            // Names are collected on first request. For CCP, or a combined flag, no entry matches
            // that key and an empty list is returned; (XCPonCAN|XCPonUDP) collects both but still
            // returns empty.
            if (!collectedNames.TryGetValue(proto, out names))
            {
                CollectTransportLayerInstanceNames(proto);
                collectedNames.TryGetValue(proto, out names);
            }
            return names ?? new List<string>();
        }

        public void ClearSelectedLayerNames()
        {
            selectedNames.Clear();
        }

        public void SetSelectedLayerName(ProtocolTypes proto, string layerName)
        {
            // The name is not checked; an unknown name later falls back to the first instance.
            selectedNames[proto] = layerName;
        }

        public void UseXcpOnCanTransportLayerInstancesForXcpOnCanFd()
        {
            Borrow(ProtocolTypes.XCPonCANFD, ProtocolTypes.XCPonCAN);
        }

        public void UseXcpOnTcpTransportLayerInstancesForXcpOnUdp()
        {
            Borrow(ProtocolTypes.XCPonUDP, ProtocolTypes.XCPonTCP);
        }

        public void UseXcpOnUdpTransportLayerInstancesForXcpOnTcp()
        {
            Borrow(ProtocolTypes.XCPonTCP, ProtocolTypes.XCPonUDP);
        }

        private void Borrow(ProtocolTypes proto, ProtocolTypes from)
        {
            // The borrowed layers replace the protocol's own ones in LayersOf rather than being
            // added to them.
            borrowedLayers[proto] = from;
            collectedNames[proto] = LayersOf(proto).Select(l => l.Name).ToList();
            // The flag is added only when the borrowed protocol has instances, and is never
            // removed.
            if (collectedNames[proto].Count > 0)
            {
                AvailableProtocols |= proto;
            }
        }

        private List<TransportLayerInstance> LayersOf(ProtocolTypes proto)
        {
            ProtocolTypes from;
            // One lookup only: with UDP borrowing from TCP and TCP from UDP, UDP gets the file's
            // TCP layers, not UDP's.
            ProtocolTypes protocol = borrowedLayers.TryGetValue(proto, out from) ? from : proto;
            return layers.Where(l => l.Protocol == protocol).ToList();
        }

        /// <summary>The selected instance of the protocol's layer, else its first; null for a fake protocol.</summary>
        private TransportLayerInstance SelectedLayer(ProtocolTypes proto)
        {
            List<TransportLayerInstance> candidates = LayersOf(proto);
            string name;
            TransportLayerInstance selected = selectedNames.TryGetValue(proto, out name) ? candidates.Find(l => l.Name == name) : null;
            // Null when the protocol has no instances, as for the fake XCP on CAN.
            return selected ?? candidates.FirstOrDefault();
        }

        private static ProtocolTypes LayerProtocol(A2lBlock block)
        {
            switch (block.Name)
            {
                case "XCP_ON_CAN":
                    // An XCP_ON_CAN block with a CAN_FD sub-block counts as CAN FD, not plain CAN.
                    return block.Block("CAN_FD") != null ? ProtocolTypes.XCPonCANFD : ProtocolTypes.XCPonCAN;
                case "XCP_ON_UDP_IP":
                    return ProtocolTypes.XCPonUDP;
                case "XCP_ON_TCP_IP":
                    return ProtocolTypes.XCPonTCP;
                case "XCP_ON_FLX":
                    return ProtocolTypes.XCPonFlexRay;
                default:
                    // Other blocks inside the IF_DATA are not transport layers and are skipped by
                    // PrescanFile.
                    return ProtocolTypes.None;
            }
        }

        #endregion

        #region Module data

        public string ProjectName { get; private set; } = string.Empty;

        public string ModuleIdentifier { get; private set; } = string.Empty;

        public ModCommon ModCommon { get; private set; } = new ModCommon();

        public List<FunctionalGroup> FunctionalGroups { get; } = new List<FunctionalGroup>();

        public List<GroupGroup> GroupGroups { get; } = new List<GroupGroup>();

        private void ReadModCommon(A2lBlock block)
        {
            // Reset first so that a file without MOD_COMMON does not keep the previous file's
            // values.
            ModCommon = new ModCommon();
            moduleAlignments = new RecordLayout();
            if (block == null)
            {
                return;
            }
            // INTEL is passed as the fallback byte order.
            ModCommon.ByteOrder = ByteOrderOf(block, ByteOrder.INTEL);
            moduleAlignments = Aligned(block, moduleAlignments);
        }

        private void ReadGroups()
        {
            FunctionalGroups.Clear();
            GroupGroups.Clear();
            // Only GROUP and FUNCTION blocks directly in the module are read.
            foreach (A2lBlock block in module.Blocks.Where(b => b.Name == "GROUP" || b.Name == "FUNCTION"))
            {
                FunctionalGroup group = new FunctionalGroup { Name = block.Text(0) };
                // Every list ending in _MEASUREMENT or _CHARACTERISTIC is appended in order; a
                // name listed twice appears twice.
                foreach (A2lBlock list in block.Blocks.Where(b => b.Name.EndsWith("_MEASUREMENT") || b.Name.EndsWith("_CHARACTERISTIC")))
                {
                    group.Signals.AddRange(list.Words.Select(w => w.Text));
                }
                // Groups that name no signal are left out of FunctionalGroups but may still enter
                // GroupGroups below.
                if (group.Signals.Count > 0)
                {
                    FunctionalGroups.Add(group);
                }
                A2lBlock subs = block.Block(block.Name == "GROUP" ? "SUB_GROUP" : "SUB_FUNCTION");
                if (subs != null)
                {
                    // Only the name is kept; the sub-group list itself is not read.
                    GroupGroups.Add(new GroupGroup { Name = group.Name });
                }
            }
        }

        #endregion

        private void FireMessage(string text, MessageType type)
        {
            // Without a subscriber the message is dropped.
            if (ErrorMessageHandler != null)
            {
                ErrorMessageHandler(this, new MessageEventArgs(new LogMessage(DateTime.Now, type, text, "ASAP2 import")));
            }
        }
    }
}
