/*
 * Builds an in-memory tree of imported ECUs, protocols, messages and signals by serving as the
 * factory an importer calls, then lets an import dialog read the signals back out. CreateEcu is
 * the one factory method that records what it makes: it appends each new ECU to ecuList and
 * parents it to a wrapper around the connector given to the constructor. Most other factory
 * methods hand back a new object without adding it to any container, so linking it under an ECU,
 * protocol or message is the caller's job. AllSignals walks ecuList through each ECU's protocols
 * down to their signal lists, and AvailableSignals, SelectedSignals and AvailableProtocols rebuild
 * that walk on every read. Signals therefore become visible only after their containers hang
 * beneath an ECU made by CreateEcu; items held in this object's own base list take no part in that
 * walk.
 */
namespace CALVETIX.Import.Handler
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ImportedSignalList.
    /// </summary>
    public class ImportedSignalList : List<IImportedSignal>, IAcquisitionFactory, IOdxDiagnosticAcquisitionFactory
    {
        /// <summary>
        /// _canCreateDiagnosticJobParameterSignal.
        /// </summary>
        private readonly bool _canCreateDiagnosticJobParameterSignal;

        /// <summary>
        /// ecuList.
        /// </summary>
        private readonly List<IEcu> ecuList = new List<IEcu>();

        /// <summary>
        /// Dummy bus connector used as parent of the created ECUs.
        /// </summary>
        private readonly IBusConnectorImporter dummyConnector;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportedSignalList" /> class.
        /// </summary>
        /// <param name="connector">connector.</param>
        /// <param name="canCreateDiagnosticJobParameterSignal">canCreateDiagnosticJobParameterSignal.</param>
        public ImportedSignalList(IBusConnectorImporter connector, bool canCreateDiagnosticJobParameterSignal)
        {
            // The caller's connector is wrapped instead of being used directly. CreateEcu assigns
            // this wrapper, not the connector itself, as each new ECU's Parent, and
            // CreateXcpProtocolCan and CreateXcpProtocolCanFd later test that parent for
            // IBusConnectorImporter.
            this.dummyConnector = new DummyBusConnectorImporter(connector);
            // Fixed for the lifetime of the instance; it alone decides whether
            // CreateDiagnosticJobParameterSignal returns a new parameter or null.
            this._canCreateDiagnosticJobParameterSignal = canCreateDiagnosticJobParameterSignal;
        }

        /// <summary>
        /// Gets ECU list.
        /// </summary>
        public List<IEcu> EcuList
        {
            // Returns the live list, not a copy, so ECUs added or removed through it change what
            // AllSignals and the properties built on it report. Within this class only CreateEcu
            // adds to it.
            get { return this.ecuList; }
        }

        /// <summary>
        /// Gets AllSignals.
        /// </summary>
        public List<IImportedSignal> AllSignals
        {
            get
            {
                // A new list is built on every read by walking ecuList. Result order follows ECU
                // order, then protocol order, then container and signal order, so every signal of
                // the first ECU comes before any signal of the second.
                List<IImportedSignal> allSignals = new List<IImportedSignal>();
                foreach (IEcu ecu in this.ecuList)
                {
                    // Each protocol is tested against the interfaces below in order and only the
                    // first matching branch runs, so a protocol implementing two of them
                    // contributes its signals once, through the earlier branch. A protocol
                    // matching none of them adds nothing and raises no error.
                    foreach (var protocol in ecu.Protocols)
                    {
                        if (protocol is ICcpProtocol)
                        {
                            ICcpProtocol ccpProt = (ICcpProtocol)protocol;
                            // The foreach casts each element to the named concrete type, so DAQ
                            // lists here must be ImportedCcpDaqList and their signals
                            // ImportedCcpSignal; any other type throws InvalidCastException and
                            // aborts the whole getter, not just this protocol.
                            foreach (ImportedCcpDaqList daqList in ccpProt.DaqLists)
                            {
                                foreach (ImportedCcpSignal signal in daqList.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }

                            // Calibration page signals follow all DAQ list signals of the same
                            // protocol: a CCP protocol with DAQ signals d1, d2 and a page signal
                            // p1 yields d1, d2, p1.
                            foreach (ICcpCalibrationPage calibr in ccpProt.CalibrationPages)
                            {
                                foreach (ImportedCcpSignal sig in calibr.GetSignalList())
                                {
                                    allSignals.Add(sig);
                                }
                            }
                        }
                        else if (protocol is IKwpOnCanProtocol)
                        {
                            IKwpOnCanProtocol ccp = (IKwpOnCanProtocol)protocol;
                            // KWP on CAN keeps its signals directly on the protocol, so there is
                            // no message or list level to walk here; each must be an
                            // ImportedKwpOnCanSignal.
                            foreach (ImportedKwpOnCanSignal signal in ccp.GetSignalList())
                            {
                                allSignals.Add(signal);
                            }
                        }
                        else if (protocol is IXcpProtocol)
                        {
                            IXcpProtocol xcpProt = (IXcpProtocol)protocol;
                            // Same two-pass layout as CCP: DAQ list signals first, then
                            // calibration page signals, and every signal must be an
                            // ImportedXcpSignal for the casts to succeed.
                            foreach (var daqList in xcpProt.DaqListList)
                            {
                                foreach (ImportedXcpSignal signal in daqList.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }

                            foreach (IXcpCalibrationPage calibr in xcpProt.CalibrationPages)
                            {
                                foreach (ImportedXcpSignal sig in calibr.GetSignalList())
                                {
                                    allSignals.Add(sig);
                                }
                            }
                        }
                        else if (protocol is IFreeRunningProtocol)
                        {
                            IFreeRunningProtocol canProt = (IFreeRunningProtocol)protocol;
                            // Free-running protocols reach their signals through CAN messages;
                            // each signal must be an ImportedCanDbSignal, the class
                            // CreateCanDBSignal and CreateCanDBDynamicPDUSignal produce.
                            foreach (ICanMessage canMsg in canProt.CanMessageList)
                            {
                                foreach (ImportedCanDbSignal signal in canMsg.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                        else if (protocol is IJ1939Protocol)
                        {
                            IJ1939Protocol j1939Prot = (IJ1939Protocol)protocol;
                            // J1939 signals sit one level down, under the messages of
                            // J1939MessageList, and must be ImportedJ1939Signal.
                            foreach (IJ1939Message j1939Msg in j1939Prot.J1939MessageList)
                            {
                                foreach (ImportedJ1939Signal signal in j1939Msg.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                        else if (protocol is ILinProtocol)
                        {
                            // ILinProtocol is derived from ICanMsgBasedProtocol
                            ILinProtocol lin = (ILinProtocol)protocol;
                            // LIN messages are read through the same ICanMessage type and
                            // ImportedCanDbSignal cast as the free-running branch. Because
                            // IFreeRunningProtocol is tested first, a LIN protocol that also
                            // implemented it would be collected by that earlier branch.
                            foreach (ICanMessage linMsg in lin.CanMessageList)
                            {
                                foreach (ImportedCanDbSignal signal in linMsg.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                        else if (protocol is IUdsProtocolBase)
                        {
                            IUdsProtocolBase udsOnCan = (IUdsProtocolBase)protocol;
                            // UDS signals are taken straight from the protocol with no message
                            // level, and each must be an ImportedUdsSignal as made by
                            // CreateUdsSignal.
                            foreach (ImportedUdsSignal signal in udsOnCan.GetSignalList())
                            {
                                allSignals.Add(signal);
                            }
                        }
                        else if (protocol is IFlexRayProtocol)
                        {
                            IFlexRayProtocol flexRayProt = (IFlexRayProtocol)protocol;
                            // FlexRay signals are reached through the frames of FrameList; each
                            // must be an ImportedFlexRaySignal.
                            foreach (IFlexRayFrame flexRayFrame in flexRayProt.FrameList)
                            {
                                foreach (ImportedFlexRaySignal signal in flexRayFrame.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                        else if (protocol is IGmLanProtocol)
                        {
                            IGmLanProtocol gmlanProt = (IGmLanProtocol)protocol;
                            // GMLAN signals are grouped by transmission class, the objects
                            // CreateGmLanTransmissionClass returns, and each must be an
                            // ImportedGmLanSignal.
                            foreach (ITransmissionClass transClass in gmlanProt.TransmissionClassList)
                            {
                                foreach (ImportedGmLanSignal signal in transClass.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                        else if (protocol is ISomeIpProtocol)
                        {
                            ISomeIpProtocol someIp = (ISomeIpProtocol)protocol;
                            // SOME/IP nests one level deeper than the others: transport layers,
                            // then their messages, then signals, matching what
                            // CreateSomeIpTransportLayer, CreateSomeIpMessage and
                            // CreateSomeIpSignal produce.
                            foreach (ISomeIpTransportLayer transLayer in someIp.SomeIpTransportLayerList)
                            {
                                foreach (ISomeIpMessage msg in transLayer.SomeIpMessageList)
                                {
                                    foreach (ImportedSomeIpSignal signal in msg.GetSignalList())
                                    {
                                        allSignals.Add(signal);
                                    }
                                }
                            }
                        }
                        else if (protocol is IPduProtocol)
                        {
                            IPduProtocol pdu = (IPduProtocol)protocol;
                            // PDU protocols use the same three-level layout as SOME/IP: transport
                            // layers, messages, then ImportedPduSignal items.
                            foreach (IPduIpTransportLayer transLayer in pdu.TransportLayerList)
                            {
                                foreach (IPduMessage msg in transLayer.MessageList)
                                {
                                    foreach (ImportedPduSignal signal in msg.GetSignalList())
                                    {
                                        allSignals.Add(signal);
                                    }
                                }
                            }
                        }
                        else if (protocol is IDltProtocol)
                        {
                            IDltProtocol prot = (IDltProtocol)protocol;
                            // DLT signals come from the messages of the protocol's MessageList and
                            // must be ImportedDltSignal.
                            foreach (IDltMessage msg in prot.MessageList)
                            {
                                foreach (ImportedDltSignal signal in msg.GetSignalList())
                                {
                                    allSignals.Add(signal);
                                }
                            }
                        }
                    }
                }
                // An empty ecuList, or ECUs whose protocols match no branch, give an empty list
                // rather than null.
                return allSignals;
            }
        }

        /// <summary>
        /// Gets AvailableSignals.
        /// </summary>
        public List<IImportedSignal> AvailableSignals
        {
            get
            {
                // Collects signals whose Selected flag is false. Each read rebuilds AllSignals and
                // casts every item to IImportDialogSignal, so every imported signal must implement
                // that interface or the getter throws InvalidCastException.
                List<IImportedSignal> availableSignals = new List<IImportedSignal>();
                foreach (IImportDialogSignal sig in this.AllSignals)
                {
                    if (!sig.Selected)
                    {
                        availableSignals.Add(sig);
                    }
                }

                // For an unchanged tree each signal appears in exactly one of AvailableSignals and
                // SelectedSignals, in AllSignals order.
                return availableSignals;
            }
        }

        /// <summary>
        /// Gets SelectedSignals.
        /// </summary>
        public List<IImportedSignal> SelectedSignals
        {
            get
            {
                // Mirror of AvailableSignals with the test inverted. It also walks the whole tree
                // on every read, so a caller using the result repeatedly should keep it in a local
                // rather than reading the property again.
                List<IImportedSignal> selectedSignals = new List<IImportedSignal>();
                foreach (IImportDialogSignal sig in this.AllSignals)
                {
                    if (sig.Selected)
                    {
                        selectedSignals.Add(sig);
                    }
                }

                return selectedSignals;
            }
        }

        /// <summary>
        /// Gets AvailableProtocols.
        /// </summary>
        public List<ProtocolTypes> AvailableProtocols
        {
            get
            {
                // Gathers distinct protocol types in first-seen order: signals whose types run A,
                // B, A, C produce [A, B, C]. List.Contains is a linear scan, so the cost grows
                // with the number of signals times the number of distinct types.
                List<ProtocolTypes> protocols = new List<ProtocolTypes>();
                foreach (IImportDialogSignal sig in this.AllSignals)
                {
                    if (!protocols.Contains(sig.ProtocolType))
                    {
                        protocols.Add(sig.ProtocolType);
                    }
                }

                // With no signals this returns an empty list, not null.
                return protocols;
            }
        }

        /// <summary>
        /// CreateCanDBSignal.
        /// </summary>
        /// <returns>ICanDBSignal.</returns>
        public ICanDBSignal CreateCanDBSignal()
        {
            // Created with false and three empty strings; the caller fills in the real values and
            // must add the signal to a CAN message before AllSignals can find it.
            return new ImportedCanDbSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateCanMessage.
        /// </summary>
        /// <returns>CreateCanMessage.</returns>
        public ICanMessage CreateCanMessage()
        {
            // Returned unattached; AllSignals sees its signals only once the message sits in the
            // CanMessageList of a free-running or LIN protocol under an ECU made by CreateEcu.
            return new ImportedCanMessage();
        }

        /// <summary>
        /// CreateCanMessageList.
        /// </summary>
        /// <returns>CanMessageList.</returns>
        public ICanMessageList CreateCanMessageList()
        {
            // A new list per call; nothing here links it to a protocol.
            return new ImportedCanMessageList();
        }

        /// <summary>
        /// CreateCcpDaqList.
        /// </summary>
        /// <returns>CcpDaqList.</returns>
        public ICcpDaqList CreateCcpDaqList()
        {
            // AllSignals casts each DAQ list of a CCP protocol to ImportedCcpDaqList, which is the
            // class this returns.
            return new ImportedCcpDaqList();
        }

        /// <summary>
        /// CreateCcpProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>CcpProtocol.</returns>
        public ICcpProtocol CreateCcpProtocol(IEcu ecu)
        {
            // Returns a new protocol without adding it to ecu's Protocols; the caller must do
            // that, or AllSignals never reaches its DAQ lists and calibration pages.
            return new ImportedProtocolCcp();
        }

        /// <summary>
        /// CreateCcpSignal.
        /// </summary>
        /// <param name="signalType">signalType.</param>
        /// <returns>CcpSignal.</returns>
        public ICcpSignal CreateCcpSignal(ImportedSignalType signalType)
        {
            // The signal type is passed through unchanged; the other constructor arguments are
            // false and empty strings for the caller to overwrite. AllSignals requires CCP signals
            // to be this class.
            return new ImportedCcpSignal(signalType, false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateCcpSignal.
        /// </summary>
        /// <param name="signal">signal.</param>
        /// <returns>ICcpSignal.</returns>
        public ICcpSignal CreateCcpSignal(ISignal signal)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateDataFilter.
        /// </summary>
        /// <returns>DataFilter.</returns>
        public IDataFilter CreateDataFilter()
        {
            // A new filter per call; nothing is cached or shared between calls.
            return new ImportedDataFilter();
        }

        /// <summary>
        /// CreateDiagnostic.
        /// </summary>
        /// <returns>Diagnostic.</returns>
        public IDiagnostic CreateDiagnostic()
        {
            // A new diagnostic unit per call, not linked to any ECU.
            return new ImportedDiagnosticUnit();
        }

        /// <summary>
        /// CreateDiagnosticJob.
        /// </summary>
        /// <returns>DiagnosticJob.</returns>
        public IDiagnosticJob CreateDiagnosticJob()
        {
            // A new job per call; nothing here adds it to a diagnostic unit.
            return new ImportedDiagnosticJob();
        }

        /// <summary>
        /// CreateDiagnosticJobParameter.
        /// </summary>
        /// <returns>DiagnosticJobParameter.</returns>
        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
        {
            // Returns a new parameter whatever flag was passed to the constructor, unlike
            // CreateDiagnosticJobParameterSignal, which can return null.
            return new ImportedDiagnosticJobParameter();
        }

        /// <summary>
        /// CreateDiagnosticJobSequence.
        /// </summary>
        /// <returns>DiagnosticJobSequence.</returns>
        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
        {
            // A new sequence per call, left for the caller to fill and attach.
            return new ImportedDiagnosticJobSequence();
        }

        /// <summary>
        /// CreateEcu.
        /// </summary>
        /// <param name="protoType">protoType.</param>
        /// <returns>Ecu.</returns>
        public IEcu CreateEcu(ProtocolTypes protoType)
        {
            // The only factory method that records its product: every call appends a new ECU to
            // ecuList, so two calls yield two listed ECUs even for the same protocol type.
            ImportedEcu ecu = new ImportedEcu();
            ecuList.Add(ecu);
            // Setting Parent to the wrapper is what lets CreateXcpProtocolCan and
            // CreateXcpProtocolCanFd accept this ECU, since both return null unless the parent
            // implements IBusConnectorImporter.
            ecu.Parent = dummyConnector;

            return ecu;
        }

        /// <summary>
        /// CreateEcuList.
        /// </summary>
        /// <returns>EcuList.</returns>
        public IEcuList CreateEcuList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateFreeRunningProtocol.
        /// </summary>
        /// <param name="protToClone">protToClone.</param>
        /// <returns>FreeRunningProtocol.</returns>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateFreeRunningProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IFreeRunningProtocol.</returns>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
        {
            // Returned unattached; AllSignals walks its CanMessageList only after the caller adds
            // it to an ECU's Protocols.
            return new ImportedProtocolFreeRunning();
        }

        /// <summary>
        /// CreateKocProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>KwpOnCanProtocol.</returns>
        public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
        {
            // Returned without being added to ecu; once added, AllSignals reads its signals
            // directly from the protocol.
            return new ImportedProtocolKwpOnCan();
        }

        /// <summary>
        /// CreateKocSignal.
        /// </summary>
        /// <returns>KocSignal.</returns>
        public IKwpOnCanSignal CreateKocSignal()
        {
            // Built with false and empty strings like the other signal factories; AllSignals
            // requires KWP on CAN signals to be this class.
            return new ImportedKwpOnCanSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateLinProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>LinProtocol.</returns>
        public ILinProtocol CreateLinProtocol(IEcu ecu)
        {
            // Returned unattached; once in an ECU's Protocols, its CanMessageList is walked by the
            // LIN branch of AllSignals.
            return new ImportedProtocolLin();
        }

        /// <summary>
        /// CreateOdt.
        /// </summary>
        /// <returns>Odt.</returns>
        public IOdt CreateOdt()
        {
            // A new ODT per call, left for the caller to place in an ODT list.
            return new ImportedOdt();
        }

        /// <summary>
        /// CreateOdtEntry.
        /// </summary>
        /// <returns>OdtEntry.</returns>
        public IOdtEntry CreateOdtEntry()
        {
            // A new entry per call, with no link to any ODT.
            return new ImportedOdtEntry();
        }

        /// <summary>
        /// CreateOdtEntryList.
        /// </summary>
        /// <returns>OdtEntryList.</returns>
        public IOdtEntryList CreateOdtEntryList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateOdtList.
        /// </summary>
        /// <returns>OdtList.</returns>
        public IOdtList CreateOdtList()
        {
            // A new list per call; nothing here attaches it to a DAQ list.
            return new ImportedOdtList();
        }

        /// <summary>
        /// CreateParamObjectList.
        /// </summary>
        /// <returns>ParamObjectList.</returns>
        public IParamObjectList CreateParamObjectList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateUdsOnCanProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IUdsProtocol.</returns>
        public IUdsProtocol CreateUdsProtocol(IEcu ecu)
        {
            // The three UDS factories differ only in the concrete class they return, and none of
            // them adds the protocol to ecu.
            return new ImportedProtocolUdsOnCan();
        }

        /// <summary>
        /// CreateUdsProtocolCanFd.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IUdsProtocolCanFd.</returns>
        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu)
        {
            // CAN FD variant; returned unattached like the plain CAN one.
            return new ImportedProtocolUdsOnCanFd();
        }

        /// <summary>
        /// CreateUdsProtocolEth.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IUdsProtocolEth.</returns>
        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu)
        {
            // Ethernet variant; the caller places it in the ECU's Protocols.
            return new ImportedProtocolUdsEth();
        }

        /// <summary>
        /// CreateXcpDaqCan.
        /// </summary>
        /// <returns>XcpDaqCan.</returns>
        public IXcpDaqCan CreateXcpDaqCan()
        {
            // The returned object does double duty: when it is later passed to CreateXcpDaqList as
            // the transport layer, that method hands back this same instance as the DAQ list.
            return new ImportedXcpDaqListCan();
        }

        /// <summary>
        /// CreateXcpDaqList.
        /// </summary>
        /// <param name="daqTransLayer">daqTransLayer.</param>
        /// <returns>XcpDaqList.</returns>
        public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            // An ImportedXcpDaqListCan is returned as the same instance, so the CAN transport
            // settings and the DAQ list are one object and changes to either view are seen through
            // both.
            if (daqTransLayer is ImportedXcpDaqListCan)
            {
                return daqTransLayer as IXcpDaqList;
            }

            // Any other layer, including null, gets a new generic DAQ list that keeps no reference
            // to the layer.
            return new ImportedXcpDaqList();
        }

        /// <summary>
        /// CreateXcpDaqList.
        /// </summary>
        /// <returns>XcpDaqList.</returns>
        public IXcpDaqList CreateXcpDaqList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateXcpPredefinedDaqList.
        /// </summary>
        /// <returns>XcpPredefinedDaqList.</returns>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateXcpPredefinedDaqList.
        /// </summary>
        /// <param name="daqTransLayer">daqTransLayer.</param>
        /// <returns>XcpPredefinedDaqList.</returns>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            IXcpPredefinedDaqList list;
            // Only the CAN case carries data across: CanID is read from the layer once, at
            // creation, and later assignments to the layer's CanID are not applied to this list.
            if (daqTransLayer is IXcpDaqCan)
            {
                IXcpDaqCan dt = daqTransLayer as IXcpDaqCan;
                list = new ImportedXcpPredefinedDaqListCan() { CanID = dt.CanID };
            }
            else
            {
                // A null layer or any layer not implementing IXcpDaqCan gets a plain predefined
                // list with no CAN ID.
                list = new ImportedXcpPredefinedDaqList();
            }

            return list;
        }

        /// <summary>
        /// CreateXcpProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <param name="transLayer">transLayer.</param>
        /// <returns>IXcpProtocol.</returns>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
        {
            // Stays null if no branch below matches, so a null or unrecognised transLayer makes
            // the method return null and callers must check the result.
            ImportedProtocolXcp protocol = null;
            // Order matters when a layer implements several of these interfaces: CAN FD is tested
            // before CAN, and IImportedProtocolXcpOnTcpFx before IImportedProtocolXcpOnTcp, so the
            // earlier test wins.
            if (transLayer is IImportedProtocolXcpOnCanFd)
            {
                // Each branch tests an interface but casts to a concrete class, so a layer
                // implementing IImportedProtocolXcpOnCanFd without being an
                // ImportedProtocolXcpOnCanFd throws InvalidCastException here.
                protocol = new ImportedProtocolXcpOnCanFd((ImportedProtocolXcpOnCanFd)transLayer);
            }
            else if (transLayer is IImportedProtocolXcpOnCan)
            {
                protocol = new ImportedProtocolXcpOnCan((ImportedProtocolXcpOnCan)transLayer);
            }
            else if (transLayer is IImportedProtocolXcpOnTcpFx)
            {
                // The TcpFx interface leads to the ImportedProtocolXcpOnIxxatFlexRay class, not to
                // the TCP one tested next.
                protocol = new ImportedProtocolXcpOnIxxatFlexRay((ImportedProtocolXcpOnIxxatFlexRay)transLayer);
            }
            else if (transLayer is IImportedProtocolXcpOnTcp)
            {
                protocol = new ImportedProtocolXcpOnTcp((ImportedProtocolXcpOnTcp)transLayer);
            }
            else if (transLayer is IImportedProtocolXcpOnUdp)
            {
                protocol = new ImportedProtocolXcpOnUdp((ImportedProtocolXcpOnUdp)transLayer);
            }
            else if (transLayer is IImportedProtocolXcpOnFlexRay)
            {
                protocol = new ImportedProtocolXcpOnFlexRay((ImportedProtocolXcpOnFlexRay)transLayer);
            }

            if (protocol != null)
            {
                // Besides being given to the constructor, the layer is also assigned to
                // TransportLayer once the protocol exists; this runs only for a matched branch.
                protocol.TransportLayer = transLayer;
            }

            return protocol;
        }

        /// <summary>
        /// CreateXcpProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocol.</returns>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateXcpProtocolCan.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolCan.</returns>
        public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
        {
            // Returns null unless the ECU's parent implements IBusConnectorImporter. ECUs made by
            // CreateEcu qualify through the wrapper set as their parent; a null ecu throws
            // NullReferenceException on this line.
            if (!(ecu.Parent is IBusConnectorImporter))
            {
                return null;
            }

            return new ImportedProtocolXcpOnCan();
        }

        /// <summary>
        /// CreateXcpProtocolCanFd.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolCanFd.</returns>
        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu)
        {
            // Same parent check as CreateXcpProtocolCan, so an ECU from elsewhere whose parent is
            // not a bus connector importer gets null.
            if (!(ecu.Parent is IBusConnectorImporter))
            {
                return null;
            }

            return new ImportedProtocolXcpOnCanFd();
        }

        /// <summary>
        /// CreateXcpProtocolIxxatFlexRay.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolIxxatFlexRay.</returns>
        public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
        {
            // Unlike the CAN and CAN FD variants, this and the TCP, UDP and FlexRay factories
            // below apply no check on the ECU's parent.
            return new ImportedProtocolXcpOnIxxatFlexRay();
        }

        /// <summary>
        /// CreateXcpProtocolTcp.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolTcp.</returns>
        public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
        {
            // Returned unattached; CreateXcpProtocol maps layers implementing
            // IImportedProtocolXcpOnTcp, but not TcpFx, to this class.
            return new ImportedProtocolXcpOnTcp();
        }

        /// <summary>
        /// CreateXcpProtocolUdp.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolUdp.</returns>
        public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
        {
            // Returned unattached, with no check on ecu.
            return new ImportedProtocolXcpOnUdp();
        }

        /// <summary>
        /// CreateXcpProtocolFlexRay.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IXcpProtocolFlexRay.</returns>
        public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
        {
            // Returned unattached, with no check on ecu.
            return new ImportedProtocolXcpOnFlexRay();
        }

        /// <summary>
        /// CreateXcpSignal.
        /// </summary>
        /// <param name="id">id.</param>
        /// <returns>XcpSignal.</returns>
        public IXcpSignal CreateXcpSignal(int id)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// CreateXcpSignal.
        /// </summary>
        /// <returns>XcpSignal.</returns>
        public IXcpSignal CreateXcpSignal()
        {
            // Gives the same kind of object as CreateXcpFxSignal: an ImportedXcpSignal built with
            // false and empty strings and no signal type.
            return new ImportedXcpSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateXcpSignal.
        /// </summary>
        /// <param name="signalType">signalType.</param>
        /// <returns>XcpSignal.</returns>
        public IXcpSignal CreateXcpSignal(ImportedSignalType signalType)
        {
            // Like the overload above but with the given signal type; AllSignals requires XCP DAQ
            // list and calibration page signals to be this class.
            return new ImportedXcpSignal(signalType, false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateXcpFxSignal.
        /// </summary>
        /// <returns>IXcpSignal.</returns>
        public IXcpSignal CreateXcpFxSignal()
        {
            // FlexRay XCP signals share the ImportedXcpSignal class, so they pass the XCP casts in
            // AllSignals.
            return new ImportedXcpSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateXcpProtocolFlexRayBuffer.
        /// </summary>
        /// <returns>IXcpProtocolFlexRayBuffer.</returns>
        public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
        {
            // A new buffer per call, left for the caller to attach.
            return new ImportedXcpProtocolFlexRayBuffer();
        }

        /// <summary>
        /// CreateUdsSignal.
        /// </summary>
        /// <returns>UdsSignal.</returns>
        public IUdsSignal CreateUdsSignal()
        {
            // AllSignals requires UDS protocol signals to be ImportedUdsSignal, which this
            // produces with false and empty strings.
            return new ImportedUdsSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateFactorOffsetScaling.
        /// </summary>
        /// <returns>IFactorOffsetScaling.</returns>
        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            // Returns a FactorOffsetScaling rather than an Imported-prefixed class; a new instance
            // per call.
            return new FactorOffsetScaling();
        }

        /// <summary>
        /// CreateVTabScaling.
        /// </summary>
        /// <param name="signal">signal.</param>
        /// <returns>IVTabScaling.</returns>
        public IVTabScaling CreateVTabScaling(ISignal signal)
        {
            // A new table scaling per call; assigning it to signal is left to the caller.
            return new ImportedVTabScaling();
        }

        /// <summary>
        /// CreateCompuTabScaling.
        /// </summary>
        /// <param name="signal">signal.</param>
        /// <returns>ICompuTabScaling.</returns>
        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
        {
            // Returns a CompuTabScaling, not an Imported-prefixed class; assigning it to signal is
            // left to the caller.
            return new CompuTabScaling();
        }

        /// <summary>
        /// CreateFlexRayProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>FlexRayProtocol.</returns>
        public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
        {
            // Returned unattached; AllSignals walks its FrameList once it sits in an ECU's
            // Protocols.
            return new ImportedProtocolFlexRay();
        }

        /// <summary>
        /// CreateFlexRayFrame.
        /// </summary>
        /// <returns>FlexRayFrame.</returns>
        public IFlexRayFrame CreateFlexRayFrame()
        {
            // A new frame per call; its signals must be ImportedFlexRaySignal for AllSignals to
            // collect them.
            return new ImportedFlexRayFrame();
        }

        /// <summary>
        /// CreateFlexRaySignalMultiCycle.
        /// </summary>
        /// <returns>FlexRaySignalMultiCycle.</returns>
        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle()
        {
            // A new multi-cycle signal per call, created with no constructor arguments unlike the
            // other signal factories.
            return new ImportedFlexRaySignalMultiCycle();
        }

        /// <summary>
        /// CreateFlexRaySignal.
        /// </summary>
        /// <returns>FlexRaySignal.</returns>
        public IFlexRaySignal CreateFlexRaySignal()
        {
            // Same construction as CreateFlexRayDynamicPDUSignal: false and three empty strings.
            return new ImportedFlexRaySignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateJ1939Protocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>J1939Protocol.</returns>
        public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
        {
            // Returned without being added to ecu.
            return new ImportedProtocolJ1939();
        }

        /// <summary>
        /// CreateJ1939Message.
        /// </summary>
        /// <returns>J1939Message.</returns>
        public IJ1939Message CreateJ1939Message()
        {
            // A new message per call; its signals must be ImportedJ1939Signal for AllSignals.
            return new ImportedJ1939Message();
        }

        /// <summary>
        /// CreateJ1939Signal.
        /// </summary>
        /// <returns>J1939Signal.</returns>
        public IJ1939Signal CreateJ1939Signal()
        {
            // Built with false and empty strings for the caller to fill in.
            return new ImportedJ1939Signal(false, string.Empty, string.Empty, string.Empty);
        }
        
        /// <summary>
        /// CreateJ1939DiagnosticMessage.
        /// </summary>
        /// <returns>IJ1939DiagnosticMessage.</returns>
        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
        {
            // A new diagnostic message per call, left for the caller to attach.
            return new ImportedJ1939DiagnosticMessage();
        }

        /// <summary>
        /// CreateJ1939SpnStatusSignal.
        /// </summary>
        /// <returns>IJ1939SpnStatusSignal.</returns>
        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
        {
            // The signal starts with SPN set to 524287 rather than the type's default, so a caller
            // that never assigns SPN still reads that value.
            return new ImportedJ1939SpnStatusSignal(false, string.Empty, string.Empty, string.Empty) { SPN = 524287 };
        }

        /// <summary>
        /// CreateJ1939SpnStatusFMISignal.
        /// </summary>
        /// <returns>IJ1939SpnStatusFMISignal.</returns>
        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
        {
            throw new Exception("The method CreateJ1939SpnStatusFMISignal is not implemented.");
        }

        /// <summary>
        /// CreateJ1939SpnStatusOccuranceCountSignal.
        /// </summary>
        /// <returns>IJ1939SpnStatusOccuranceCountSignal.</returns>
        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
        {
            throw new Exception("The method CreateJ1939SpnStatusOccuranceCountSignal is not implemented.");
        }

        /// <summary>
        /// CreateCcpCalibrationPage.
        /// </summary>
        /// <returns>CalibrationPage.</returns>
        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            // AllSignals reads CCP calibration pages through ICcpCalibrationPage and casts their
            // signals to ImportedCcpSignal, so pages from here appear once added to a CCP
            // protocol's CalibrationPages.
            return new ImportedCcpCalibrationPage();
        }

        /// <summary>
        /// CreateXcpCalibrationPage.
        /// </summary>
        /// <returns>CalibrationPage.</returns>
        public IXcpCalibrationPage CreateXcpCalibrationPage()
        {
            // The XCP counterpart; its signals must be ImportedXcpSignal to pass the AllSignals
            // casts.
            return new ImportedXcpCalibrationPage();
        }

        /// <summary>
        /// CreateGmLanProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>GmLanProtocol.</returns>
        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu)
        {
            // Returned unattached; AllSignals walks its TransmissionClassList once it is in an
            // ECU's Protocols.
            return new ImportedProtocolGmLan();
        }

        /// <summary>
        /// CreateGmLanSignal.
        /// </summary>
        /// <returns>GmLanExSignal.</returns>
        public IGmLanExSignal CreateGmLanSignal()
        {
            // Declared as IGmLanExSignal, but AllSignals casts GMLAN signals to
            // ImportedGmLanSignal, the class produced here.
            return new ImportedGmLanSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateTransmissionClass.
        /// </summary>
        /// <param name="category">category.</param>
        /// <returns>TransmissionClass.</returns>
        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category)
        {
            // The category is given at construction; the class is returned without being added to
            // any protocol's TransmissionClassList.
            return new ImportedGmLanTransmissionClass(category);
        }

        /// <summary>
        /// CreateDtcDop.
        /// </summary>
        /// <returns>DtcDop.</returns>
        public IDtcDop CreateDtcDop()
        {
            // A new DOP per call, left for the caller to attach.
            return new ImportedDtcDop();
        }

        /// <summary>
        /// CreateDiagnosticTroubleCode.
        /// </summary>
        /// <returns>DiagnosticTroubleCode.</returns>
        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode()
        {
            // A new trouble code per call, left for the caller to attach.
            return new ImportedDiagnosticTroubleCode();
        }

        /// <summary>
        /// CreateSomeIpProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>SomeIpProtocol.</returns>
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu)
        {
            // Returned unattached; AllSignals walks its transport layers once it sits in an ECU's
            // Protocols.
            return new ImportedProtocolSomeIp();
        }

        /// <summary>
        /// CreateSomeIpTransportLayer.
        /// </summary>
        /// <param name="ipType">TCP/UDP.</param>
        /// <returns>SomeIpTransportLayer.</returns>
        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType)
        {
            // The TCP or UDP choice is fixed when the layer is created and passed straight to its
            // constructor.
            return new ImportedSomeIpTransportLayer(ipType);
        }

        /// <summary>
        /// CreateSomeIpMessage.
        /// </summary>
        /// <returns>SomeIpMessage.</returns>
        public ISomeIpMessage CreateSomeIpMessage()
        {
            // A new message per call; the caller places it in a transport layer's
            // SomeIpMessageList.
            return new ImportedSomeIpMessage();
        }

        /// <summary>
        /// CreateSomeIpSignal.
        /// </summary>
        /// <returns>SomeIpSignal.</returns>
        public ISomeIpSignal CreateSomeIpSignal()
        {
            // Built with false and empty strings; AllSignals requires SOME/IP signals to be this
            // class.
            return new ImportedSomeIpSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreatePduProtocol.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>PduProtocol.</returns>
        public IPduProtocol CreatePduProtocol(IEcu ecu)
        {
            // Returned unattached; AllSignals walks its TransportLayerList once it is in an ECU's
            // Protocols.
            return new ImportedProtocolPdu();
        }

        /// <summary>
        /// CreatePduIpTransportLayer.
        /// </summary>
        /// <param name="ipType">TCP/UDP.</param>
        /// <returns>PduTransportLayer.</returns>
        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType)
        {
            // Like the SOME/IP layer, the address type is fixed at construction.
            return new ImportedPduIpTransportLayer(ipType);
        }

        /// <summary>
        /// CreatePduMessage.
        /// </summary>
        /// <returns>PduMessage.</returns>
        public IPduMessage CreatePduMessage()
        {
            // A new message per call; the caller places it in a transport layer's MessageList.
            return new ImportedPduMessage();
        }

        /// <summary>
        /// CreatePduSignal.
        /// </summary>
        /// <returns>PduSignal.</returns>
        public IPduSignal CreatePduSignal()
        {
            // AllSignals casts PDU message signals to ImportedPduSignal, which this produces.
            return new ImportedPduSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreatePdu.
        /// </summary>
        /// <returns>IPdu.</returns>
        public IPdu CreatePdu()
        {
            // A new PDU per call, left for the caller to attach.
            return new ImportedPdu();
        }

        /// <summary>
        /// CreateCanDBDynamicPDUSignal.
        /// </summary>
        /// <returns>ICanDBSignal.</returns>
        public ICanDBSignal CreateCanDBDynamicPDUSignal()
        {
            // Uses the same class and arguments as CreateCanDBSignal, so dynamic PDU signals pass
            // the AllSignals casts for CAN and LIN messages.
            return new ImportedCanDbSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateFlexRayDynamicPDUSignal.
        /// </summary>
        /// <returns>IFlexRaySignal.</returns>
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal()
        {
            // Same class and arguments as CreateFlexRaySignal, so these pass the FlexRay cast in
            // AllSignals.
            return new ImportedFlexRaySignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateDiagnosticPositiveResponse.
        /// </summary>
        /// <returns>IDiagnosticPositiveResponse.</returns>
        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse()
        {
            // A new positive response per call, left for the caller to attach to a job.
            return new ImportedDiagnosticPositiveResponse();
        }

        /// <summary>
        /// CreateDiagnosticNegativeResponse.
        /// </summary>
        /// <returns>IDiagnosticNegativeResponse.</returns>
        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse()
        {
            // A new negative response per call, left for the caller to attach.
            return new ImportedDiagnosticNegativeResponse();
        }

        /// <summary>
        /// CreateDiagnosticResponseParameter.
        /// </summary>
        /// <returns>IDiagnosticResponseParameter.</returns>
        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter()
        {
            // A new response parameter per call.
            return new ImportedDiagnosticResponseParameter();
        }

        /// <summary>
        /// CreateDiagnosticJobParameterSignal.
        /// </summary>
        /// <returns>IDiagnosticJobParameter.</returns>
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal()
        {
            // When the constructor flag is false this returns null instead of throwing, so callers
            // must check for null before using the result.
            if (this._canCreateDiagnosticJobParameterSignal)
            {
                // The same class CreateDiagnosticJobParameter returns; only the flag check
                // differs.
                return new ImportedDiagnosticJobParameter();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// CreateDltProtocolTcp.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IDltProtocolTcp.</returns>
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu)
        {
            // Returned without being added to ecu; the caller places it in the ECU's Protocols.
            return new ImportedProtocolDltTcp();
        }

        /// <summary>
        /// CreateDltProtocolUdp.
        /// </summary>
        /// <param name="ecu">ecu.</param>
        /// <returns>IDltProtocolUdp.</returns>
        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu)
        {
            // The UDP counterpart, also returned without being added to ecu.
            return new ImportedProtocolDltUdp();
        }

        /// <summary>
        /// CreateDltMessage.
        /// </summary>
        /// <returns>IDltMessage.</returns>
        public IDltMessage CreateDltMessage()
        {
            // A new message per call; its signals must be ImportedDltSignal for AllSignals.
            return new ImportedDltMessage();
        }

        /// <summary>
        /// CreateDltSignal.
        /// </summary>
        /// <returns>IDltSignal.</returns>
        public IDltSignal CreateDltSignal()
        {
            // Built with false and empty strings for the caller to fill in.
            return new ImportedDltSignal(false, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// CreateOdxDiagnosticUnit.
        /// </summary>
        /// <returns>OdxDiagnosticUnit.</returns>
        public IOdxDiagnostic CreateOdxDiagnosticUnit()
        {
            // The ODX factories from here on each return a new object per call and link nothing.
            return new ImportedOdxDiagnostic();
        }

        /// <summary>
        /// CreateOdxService.
        /// </summary>
        /// <returns>IOdxDiagnosticService.</returns>
        public IOdxDiagnosticService CreateOdxService()
        {
            // A new service per call, left for the caller to place in a diagnostic unit.
            return new ImportedOdxService();
        }

        /// <summary>
        /// CreateOdxServiceRequest.
        /// </summary>
        /// <returns>UdsOdxRequest.</returns>
        public IOdxDiagnosticReqeust CreateOdxServiceRequest()
        {
            // A new request per call; the caller attaches it to a service.
            return new ImportedOdxRequest();
        }

        /// <summary>
        /// CreateOdxServicePositiveResponse.
        /// </summary>
        /// <returns>UdsOdxPositiveResponse.</returns>
        public IOdxDiagnosticPositiveResponse CreateOdxServicePositiveResponse()
        {
            // A new positive response per call; the caller attaches it to a service.
            return new ImportedOdxPositiveResponse();
        }

        /// <summary>
        /// CreateOdxServiceNegativeResponse.
        /// </summary>
        /// <returns>UdsOdxNegativeResponse.</returns>
        public IOdxDiagnosticNegativeResponse CreateOdxServiceNegativeResponse()
        {
            // A new negative response per call; the caller attaches it to a service.
            return new ImportedOdxNegativeResponse();
        }

        /// <summary>
        /// CreateOdxDiagnosticParameter.
        /// </summary>
        /// <returns>OdxParameter.</returns>
        public IOdxDiagnosticParam CreateOdxDiagnosticParameter()
        {
            // A new parameter per call, left for the caller to attach to a request or response.
            return new ImportedOdxParameter();
        }

        /// <summary>
        /// CreateOdxDiagnosticMatchingRequestParam.
        /// </summary>
        /// <returns>IOdxDiagnosticMatchingRequestParam.</returns>
        public IOdxDiagnosticMatchingRequestParam CreateOdxDiagnosticMatchingRequestParam()
        {
            // A new matching request parameter per call, left for the caller to attach.
            return new ImportedOdxMatchingRequestParameter();
        }
    }
}
