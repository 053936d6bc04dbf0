/*
 * Supplies the import handler with the objects this importer can hold. It creates ECU lists and
 * ECUs, CAN database protocols, message lists, messages, signals and data filters, LIN protocols,
 * FlexRay frames, protocols and signals, and factor/offset, table and value-table scalings.
 * Requests for other families (CCP, XCP, KWP, UDS, J1939, GMLAN, diagnostics, DLT, PDU, SOME/IP)
 * throw NotAvailableException, and one diagnostic request returns null. The factory holds no
 * state: each supported call returns a new instance and does not read its arguments.
 */
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Import.Handler;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Base;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Internal, so only code in this assembly can create it.
    /// </summary>
    internal class ImporterFactory : IAcquisitionFactory
    {
        #region IAcquisitionFactory Members

        /// <summary>
        /// Returns a new ImporterEcuList on each call; callers place ECUs in it with AddEcu.
        /// </summary>
        public IEcuList CreateEcuList()
        {
            return new ImporterEcuList();
        }

        /// <summary>
        /// protocolType is not read, so every protocol family gets the same ImporterEcu type.
        /// </summary>
        public IEcu CreateEcu(ProtocolTypes protocolType)
        {
            return new ImporterEcu();
        }

        /// <summary>
        /// The ecu argument is unused; every free-running protocol becomes a CanDbProtocol, so
        /// free-running imports build CAN database structures.
        /// </summary>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
        {
            return new CanDbProtocol();
        }

        /// <summary>
        /// Cloning an existing free-running protocol is not offered; callers get
        /// NotAvailableException.
        /// </summary>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
        {
            throw new NotAvailableException(this, "CreateFreeRunningProtocol");
        }

        /// <summary>
        /// Message lists for the CAN database come from here, alongside the messages and signals
        /// created next.
        /// </summary>
        public ICanMessageList CreateCanMessageList()
        {
            return new CanDbMessageList();
        }

        /// <summary>
        /// CanDbSignal reads its CanDbMessage parent for cyclic state, frame length and CAN FD
        /// size, so signals are expected to sit under messages created here.
        /// </summary>
        public ICanMessage CreateCanMessage()
        {
            return new CanDbMessage();
        }

        /// <summary>
        /// Signals come back as CanDbSignal, which packs physical and raw values into frame bytes
        /// and applies data filters.
        /// </summary>
        public ICanDBSignal CreateCanDBSignal()
        {
            return new CanDbSignal();
        }

        /// <summary>
        /// Filters are CanDbDataFilter objects, the type CanDbSignal collects in DataFilterList and
        /// tests in CheckDataFilter.
        /// </summary>
        public IDataFilter CreateDataFilter()
        {
            return new CanDbDataFilter();
        }

        /// <summary>
        /// Each CCP creator (protocol, DAQ list, both signal overloads and the calibration page
        /// further down) throws NotAvailableException.
        /// </summary>
        public ICcpProtocol CreateCcpProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateCcpProtocol");
        }

        public ICcpDaqList CreateCcpDaqList()
        {
            throw new NotAvailableException(this, "CreateCcpDaqList");
        }

        public ICcpSignal CreateCcpSignal(ImportedSignalType sigType)
        {
            throw new NotAvailableException(this, "CreateCcpSignal");
        }

        public ICcpSignal CreateCcpSignal(ISignal signal)
        {
            throw new NotAvailableException(this, "CreateCcpSignal");
        }

        /// <summary>
        /// Each XCP creator in this class throws NotAvailableException, whatever its overload or
        /// transport layer, so this factory builds no XCP objects.
        /// </summary>
        public IXcpDaqList CreateXcpDaqList()
        {
            throw new NotAvailableException(this, "CreateXcpDaqList");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new NotAvailableException(this, "CreateXcpPredefinedDaqList");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotAvailableException(this, "CreateXcpPredefinedDaqList");
        }

        public IXcpSignal CreateXcpSignal()
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }

        public IXcpSignal CreateXcpFxSignal()
        {
            throw new NotAvailableException(this, "CreateXcpFxSignal");
        }

        #region XCP_IO
        /// <summary>
        /// The ODT list, ODT, ODT entry list and ODT entry creators in this region throw as well.
        /// </summary>
        public IOdtList CreateOdtList()
        {
            throw new NotAvailableException(this, "CreateOdtList");
        }

        public IOdt CreateOdt()
        {
            throw new NotAvailableException(this, "CreateOdt");
        }

        public IOdtEntryList CreateOdtEntryList()
        {
            throw new NotAvailableException(this, "CreateOdtEntryList");
        }

        public IOdtEntry CreateOdtEntry()
        {
            throw new NotAvailableException(this, "CreateOdtEntry");
        }
        #endregion

        /// <summary>
        /// KWP-on-CAN protocol and signal creators are not offered.
        /// </summary>
        public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateKocProtocol");
        }

        public IKwpOnCanSignal CreateKocSignal()
        {
            throw new NotAvailableException(this, "CreateKocSignal");
        }

        /// <summary>
        /// UDS protocol and signal throw here, as do the CAN FD and Ethernet UDS protocol creators
        /// at the end.
        /// </summary>
        public IUdsProtocol CreateUdsProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateUdsProtocol");
        }

        public IUdsSignal CreateUdsSignal()
        {
            throw new NotAvailableException(this, "CreateUdsSignal");
        }

        /// <summary>
        /// LIN protocols are supported: each call returns a new LinDbProtocol, and the ecu argument
        /// is not read.
        /// </summary>
        public ILinProtocol CreateLinProtocol(IEcu ecu)
        {
            return new LinDbProtocol();
        }

        /// <summary>
        /// Diagnostic objects, job sequences, jobs and job parameters all throw;
        /// CreateDiagnosticJobParameterSignal further down returns null instead.
        /// </summary>
        public IDiagnostic CreateDiagnostic()
        {
            throw new NotAvailableException(this, "CreateDiagnostic");
        }

        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJobSequence");
        }

        public IDiagnosticJob CreateDiagnosticJob()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJob");
        }

        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
        {
            throw new NotAvailableException(this, "CreateDiagnosticJobParameter");
        }

        /// <summary>
        /// A plain parameter object list is not supplied by this factory either; callers that need
        /// one get NotAvailableException.
        /// </summary>
        public IParamObjectList CreateParamObjectList()
        {
            throw new NotAvailableException(this, "CreateParamObjectList");
        }

        /// <summary>
        /// The CAN DAQ object and the transport-layer overload of CreateXcpDaqList throw like the
        /// other XCP DAQ creators.
        /// </summary>
        public IXcpDaqCan CreateXcpDaqCan()
        {
            throw new NotAvailableException(this, "CreateXcpDaqCan");
        }

        public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotAvailableException(this, "CreateXcpDaqList");
        }

        /// <summary>
        /// Both XCP protocol overloads throw, with or without a transport layer.
        /// </summary>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
        {
            throw new NotAvailableException(this, "CreateXcpProtocol");
        }

        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocol");
        }

        /// <summary>
        /// The transport-specific XCP protocol creators below throw, whichever bus they target.
        /// </summary>
        public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolCan");
        }

        public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolIxxatFlexRay");
        }

        public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolTcp");
        }

        public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolUdp");
        }

        public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateXcpProtocolUdp");
        }

        /// <summary>
        /// The int and ImportedSignalType overloads of CreateXcpSignal throw like the parameterless
        /// one.
        /// </summary>
        public IXcpSignal CreateXcpSignal(int id)
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }

        public IXcpSignal CreateXcpSignal(ImportedSignalType sigType)
        {
            throw new NotAvailableException(this, "CreateXcpSignal");
        }

        /// <summary>
        /// The XCP FlexRay buffer is not offered, even though plain FlexRay frames are created
        /// further down.
        /// </summary>
        public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
        {
            throw new NotAvailableException(this, "CreateXcpProtocolFlexRayBuffer");
        }

        /// <summary>
        /// Scaling objects are supported; CanDbSignal.GetMessageValue reads a factor/offset scaling
        /// through FactorOffsetScaling to turn physical values into raw ones.
        /// </summary>
        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            return new ImporterFactorOffsetScaling();
        }

        /// <summary>
        /// Neither table scaling creator reads its signal argument; each call returns a new,
        /// separate object.
        /// </summary>
        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
        {
            return new ImporterCompuTabScaling();
        }

        public IVTabScaling CreateVTabScaling(ISignal signal)
        {
            return new ImporterVTabScaling();
        }

        /// <summary>
        /// FlexRay frame, protocol and signal creators return importer objects, while the dynamic
        /// PDU and multi-cycle signal creators at the end throw.
        /// </summary>
        public IFlexRayFrame CreateFlexRayFrame()
        {
            return new ImporterFlexRayFrame();
        }

        /// <summary>
        /// The ecu argument is unused; each call returns a new ImporterFlexRayProtocol.
        /// </summary>
        public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
        {
            return new ImporterFlexRayProtocol();
        }

        public IFlexRaySignal CreateFlexRaySignal()
        {
            return new ImporterFlexRaySignal();
        }

        /// <summary>
        /// Each J1939 creator throws NotAvailableException: protocol, message, signal, diagnostic
        /// message and the three SPN status signals.
        /// </summary>
        public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateJ1939Protocol");
        }

        public IJ1939Message CreateJ1939Message()
        {
            throw new NotAvailableException(this, "CreateJ1939Message");
        }

        public IJ1939Signal CreateJ1939Signal()
        {
            throw new NotAvailableException(this, "CreateJ1939Signal");
        }

        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
        {
            throw new NotAvailableException(this, "CreateJ1939DiagnosticMessage");
        }

        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusSignal");
        }

        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusFMISignal");
        }

        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
        {
            throw new NotAvailableException(this, "CreateJ1939SpnStatusOccuranceCountSignal");
        }

        /// <summary>
        /// CCP and XCP calibration pages are not offered.
        /// </summary>
        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            throw new NotAvailableException(this, "CreateCcpCalibrationPage");
        }

        public IXcpCalibrationPage CreateXcpCalibrationPage()
        {
            throw new NotAvailableException(this, "CreateXcpCalibrationPage");
        }

        /// <summary>
        /// Trouble codes and their DOP objects are not supported.
        /// </summary>
        public IDtcDop CreateDtcDop()
        {
            throw new NotAvailableException(this, "CreateDtcDop");
        }

        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode()
        {
            throw new NotAvailableException(this, "CreateDiagnosticTroubleCode");
        }

        /// <summary>
        /// GMLAN protocol, signal and transmission class all throw; the category argument is not
        /// read.
        /// </summary>
        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu)
        {
            throw new NotAvailableException(this, "CreateGmLanProtocol");
        }

        public IGmLanExSignal CreateGmLanSignal()
        {
            throw new NotAvailableException(this, "CreateGmLanSignal");
        }

        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category)
        {
            throw new NotAvailableException(this, "CreateGmLanTransmissionClass");
        }

        /// <summary>
        /// Dynamic PDU CAN signals are not offered, unlike the plain CanDbSignal from
        /// CreateCanDBSignal.
        /// </summary>
        public ICanDBSignal CreateCanDBDynamicPDUSignal() => throw new NotAvailableException(this, "CreateCanDBDynamicPDUSignal");
        /// <summary>
        /// Null: no diagnostic signals; the import handler asks this to learn whether it imports them.
        /// </summary>
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal() => null;
        /// <summary>
        /// Positive and negative responses and response parameters throw, so no diagnostic response
        /// structure can be built here.
        /// </summary>
        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse() => throw new NotAvailableException(this, "CreateDiagnosticNegativeResponse");
        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse() => throw new NotAvailableException(this, "CreateDiagnosticPositiveResponse");
        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter() => throw new NotAvailableException(this, "CreateDiagnosticResponseParameter");
        /// <summary>
        /// DLT messages, protocols over TCP or UDP, and DLT signals all throw.
        /// </summary>
        public IDltMessage CreateDltMessage() => throw new NotAvailableException(this, "CreateDltMessage");
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu) => throw new NotAvailableException(this, "CreateDltProtocolTcp");
        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu) => throw new NotAvailableException(this, "CreateDltProtocolUdp");
        public IDltSignal CreateDltSignal() => throw new NotAvailableException(this, "CreateDltSignal");
        /// <summary>
        /// These two FlexRay variants throw even though plain FlexRay signals are created above.
        /// </summary>
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal() => throw new NotAvailableException(this, "CreateFlexRayDynamicPDUSignal");
        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle() => throw new NotAvailableException(this, "CreateFlexRaySignalMultiCycle");
        /// <summary>
        /// PDU objects, their IP transport layer, messages, protocol and signals are not available;
        /// ipType is not read.
        /// </summary>
        public IPdu CreatePdu() => throw new NotAvailableException(this, "CreatePdu");
        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType) => throw new NotAvailableException(this, "CreatePduIpTransportLayer");
        public IPduMessage CreatePduMessage() => throw new NotAvailableException(this, "CreatePduMessage");
        public IPduProtocol CreatePduProtocol(IEcu ecu) => throw new NotAvailableException(this, "CreatePduProtocol");
        public IPduSignal CreatePduSignal() => throw new NotAvailableException(this, "CreatePduSignal");
        /// <summary>
        /// SOME/IP message, protocol, signal and transport layer creators throw as well.
        /// </summary>
        public ISomeIpMessage CreateSomeIpMessage() => throw new NotAvailableException(this, "CreateSomeIpMessage");
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu) => throw new NotAvailableException(this, "CreateSomeIpProtocol");
        public ISomeIpSignal CreateSomeIpSignal() => throw new NotAvailableException(this, "CreateSomeIpSignal");
        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType) => throw new NotAvailableException(this, "CreateSomeIpTransportLayer");
        /// <summary>
        /// The CAN FD and Ethernet UDS protocols and the CAN FD XCP protocol throw; CAN FD handling
        /// here rests on CanDbMessage.IsFd and the connector's CanFdSupported flag instead.
        /// </summary>
        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu) => throw new NotAvailableException(this, "CreateUdsProtocolCanFd");
        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu) => throw new NotAvailableException(this, "CreateUdsProtocolEth");
        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu) => throw new NotAvailableException(this, "CreateXcpProtocolCanFd");
        #endregion
    }
}
