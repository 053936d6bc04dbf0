/*
 * Completes the acquisition factory used by the CAN ID import helper. The ECU, CAN/LIN message,
 * signal, filter and scaling creators come from DummyCanProtocolsFactory, and this class adds the
 * remaining creators. Of these, only the SOME/IP message, PDU message, PDU and dynamic-PDU CAN
 * signal creators build objects. CreateDiagnosticJobParameterSignal returns null, and every other
 * creator throws. An importer that needs a CCP, XCP, KWP, UDS, FlexRay, J1939, GMLAN, diagnostic
 * or DLT object while filling the dummy connector therefore gets an exception rather than an
 * object.
 */
namespace CALVETIX.Import.Dialog
{
    using System;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// A basic import factory implementation for no-loss representation purpose.
    /// </summary>
    internal class DummyFactory : DummyCanProtocolsFactory, IAcquisitionFactory
    {
        /// <summary>
        /// This clone overload is separate from the inherited CreateFreeRunningProtocol(IEcu),
        /// which does build a protocol; this one throws NotImplementedException with the method
        /// name as its message.
        /// </summary>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
        {
            throw new NotImplementedException("CreateFreeRunningProtocol");
        }

        /// <summary>
        /// CCP creators: every one throws, so no CCP protocol, DAQ list, signal or calibration page
        /// can be created through this factory.
        /// </summary>
        public ICcpProtocol CreateCcpProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateCcpProtocol");
        }

        public ICcpDaqList CreateCcpDaqList()
        {
            throw new NotImplementedException("CreateCcpDaqList");
        }

        /// <summary>
        /// Both CreateCcpSignal overloads throw, whether they get a signal type or an existing
        /// signal to copy from.
        /// </summary>
        public ICcpSignal CreateCcpSignal(ImportedSignalType sigType)
        {
            throw new NotImplementedException("CreateCcpSignal");
        }

        public ICcpSignal CreateCcpSignal(ISignal signal)
        {
            throw new NotImplementedException("CreateCcpSignal");
        }

        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            throw new NotImplementedException("CreateCcpCalibrationPage");
        }

        /// <summary>
        /// The XCP creators from here through CreateXcpCalibrationPage all throw
        /// NotImplementedException, covering DAQ lists, predefined DAQ lists, ODT structures,
        /// signals and calibration pages.
        /// </summary>
        public IXcpDaqList CreateXcpDaqList()
        {
            throw new NotImplementedException("CreateXcpDaqList");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new NotImplementedException("CreateXcpPredefinedDaqList");
        }

        /// <summary>
        /// The transport-layer argument is never read; this overload throws just like the one
        /// without it.
        /// </summary>
        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotImplementedException("CreateXcpPredefinedDaqList");
        }

        public IXcpSignal CreateXcpSignal()
        {
            throw new NotImplementedException("CreateXcpSignal");
        }

        public IXcpSignal CreateXcpFxSignal()
        {
            throw new NotImplementedException("CreateXcpFxSignal");
        }

        /// <summary>
        /// ODT list, ODT, entry list and entry creators throw, so no XCP DAQ layout can be built
        /// beneath a DAQ list.
        /// </summary>
        public IOdtList CreateOdtList()
        {
            throw new NotImplementedException("CreateOdtList");
        }

        public IOdt CreateOdt()
        {
            throw new NotImplementedException("CreateOdt");
        }

        public IOdtEntryList CreateOdtEntryList()
        {
            throw new NotImplementedException("CreateOdtEntryList");
        }

        public IOdtEntry CreateOdtEntry()
        {
            throw new NotImplementedException("CreateOdtEntry");
        }

        public IXcpDaqCan CreateXcpDaqCan()
        {
            throw new NotImplementedException("CreateXcpDaqCan");
        }

        public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new NotImplementedException("CreateXcpDaqList");
        }

        /// <summary>
        /// Both XCP protocol overloads throw, whether or not a transport layer is passed.
        /// </summary>
        public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
        {
            throw new NotImplementedException("CreateXcpProtocol");
        }

        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocol");
        }

        /// <summary>
        /// Every transport-specific XCP protocol creator (CAN, CAN FD, FlexRay on two interface
        /// kinds, TCP and UDP) throws.
        /// </summary>
        public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolCan");
        }

        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolCanFd");
        }

        public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolIxxatFlexRay");
        }

        public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolTcp");
        }

        public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolUdp");
        }

        public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
        {
            throw new NotImplementedException("CreateXcpProtocolFlexRay");
        }

        /// <summary>
        /// The id and signal-type overloads of CreateXcpSignal throw like the parameterless one.
        /// </summary>
        public IXcpSignal CreateXcpSignal(int id)
        {
            throw new NotImplementedException("CreateXcpSignal");
        }

        public IXcpSignal CreateXcpSignal(ImportedSignalType sigType)
        {
            throw new NotImplementedException("CreateXcpSignal");
        }

        public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
        {
            throw new NotImplementedException("CreateXcpProtocolFlexRayBuffer");
        }

        public IXcpCalibrationPage CreateXcpCalibrationPage()
        {
            throw new NotImplementedException("CreateXcpCalibrationPage");
        }

        /// <summary>
        /// KWP-on-CAN and UDS creators throw, including the CAN FD and Ethernet UDS variants.
        /// </summary>
        public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateKocProtocol");
        }

        public IKwpOnCanSignal CreateKocSignal()
        {
            throw new NotImplementedException("CreateKocSignal");
        }

        public IUdsProtocol CreateUdsProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateUdsProtocol");
        }

        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu)
        {
            throw new NotImplementedException("CreateUdsProtocolCanFd");
        }

        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu)
        {
            throw new NotImplementedException("CreateUdsProtocolEth");
        }

        public IUdsSignal CreateUdsSignal()
        {
            throw new NotImplementedException("CreateUdsSignal");
        }

        /// <summary>
        /// FlexRay frame, multi-cycle signal, protocol and signal creators throw, so no FlexRay
        /// object can be created here.
        /// </summary>
        public IFlexRayFrame CreateFlexRayFrame()
        {
            throw new NotImplementedException("CreateFlexRayFrame");
        }

        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle()
        {
            throw new NotImplementedException("CreateFlexRaySignalMultiCycle");
        }

        public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateFlexRayProtocol");
        }

        public IFlexRaySignal CreateFlexRaySignal()
        {
            throw new NotImplementedException("CreateFlexRaySignal");
        }

        /// <summary>
        /// J1939 protocol, message, diagnostic message and all three SPN status signal creators
        /// throw.
        /// </summary>
        public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateJ1939Protocol");
        }

        public IJ1939Message CreateJ1939Message()
        {
            throw new NotImplementedException("CreateJ1939Message");
        }

        public IJ1939Signal CreateJ1939Signal()
        {
            throw new NotImplementedException("CreateJ1939Signal");
        }

        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
        {
            throw new NotImplementedException("CreateJ1939DiagnosticMessage");
        }

        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
        {
            throw new NotImplementedException("CreateJ1939SpnStatusSignal");
        }

        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
        {
            throw new NotImplementedException("CreateJ1939SpnStatusFMISignal");
        }

        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
        {
            throw new NotImplementedException("CreateJ1939SpnStatusOccuranceCountSignal");
        }

        /// <summary>
        /// GMLAN protocol, signal and transmission class creators throw; the category argument is
        /// never read.
        /// </summary>
        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateGmLanProtocol");
        }

        public IGmLanExSignal CreateGmLanSignal()
        {
            throw new NotImplementedException("CreateGmLanSignal");
        }

        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category)
        {
            throw new NotImplementedException("CreateGmLanTransmissionClass");
        }

        /// <summary>
        /// Diagnostic, job sequence, job, job parameter, parameter list, DTC DOP and trouble code
        /// creators all throw.
        /// </summary>
        public IDiagnostic CreateDiagnostic()
        {
            throw new NotImplementedException("CreateDiagnostic");
        }

        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
        {
            throw new NotImplementedException("CreateDiagnosticJobSequence");
        }

        public IDiagnosticJob CreateDiagnosticJob()
        {
            throw new NotImplementedException("CreateDiagnosticJob");
        }

        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
        {
            throw new NotImplementedException("CreateDiagnosticJobParameter");
        }

        public IParamObjectList CreateParamObjectList()
        {
            throw new NotImplementedException("CreateParamObjectList");
        }

        public IDtcDop CreateDtcDop()
        {
            throw new NotImplementedException("CreateDtcDop");
        }

        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode()
        {
            throw new NotImplementedException("CreateDiagnosticTroubleCode");
        }

        /// <summary>
        /// The SOME/IP protocol and transport layer creators throw, while CreateSomeIpMessage below
        /// returns an object, so only SOME/IP message objects can be created here.
        /// </summary>
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreateSomeIpProtocol");
        }

        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType)
        {
            throw new NotImplementedException("CreateSomeIpTransportLayer");
        }

        /// <summary>
        /// Returns a new message on each call; the ipType and ECU arguments of its neighbours play
        /// no part here.
        /// </summary>
        public ISomeIpMessage CreateSomeIpMessage()
        {
            return new DummySomeIpMessage();
        }

        public ISomeIpSignal CreateSomeIpSignal()
        {
            throw new NotImplementedException("CreateSomeIpSignal");
        }

        /// <summary>
        /// The PDU protocol, IP transport layer and PDU signal creators throw, while
        /// CreatePduMessage and CreatePdu return new objects, the same split as for SOME/IP.
        /// </summary>
        public IPduProtocol CreatePduProtocol(IEcu ecu)
        {
            throw new NotImplementedException("CreatePduProtocol");
        }

        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType)
        {
            throw new NotImplementedException("CreatePduIpTransportLayer");
        }

        public IPduMessage CreatePduMessage()
        {
            return new DummyPduMessage();
        }

        public IPduSignal CreatePduSignal()
        {
            throw new NotImplementedException("CreatePduSignal");
        }

        /// <summary>
        /// Returns a new PDU on each call.
        /// </summary>
        public IPdu CreatePdu()
        {
            return new DummyPdu();
        }

        /// <summary>
        /// Returns the same DummySignal type as the inherited CreateCanDBSignal, so a dynamic-PDU
        /// CAN signal has the same type in the model as an ordinary one.
        /// </summary>
        public ICanDBSignal CreateCanDBDynamicPDUSignal()
        {
            return new DummySignal();
        }

        /// <summary>
        /// This creator and the three diagnostic response creators after it throw System.Exception,
        /// not NotImplementedException, so a catch block written only for NotImplementedException
        /// does not catch them.
        /// </summary>
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal()
        {
            throw new Exception("The method CreateFlexRayDynamicPDUSignal is not implemented.");
        }

        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse()
        {
            throw new Exception("The method CreateDiagnosticPositiveResponse is not implemented.");
        }

        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse()
        {
            throw new Exception("The method CreateDiagnosticNegativeResponse is not implemented.");
        }

        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter()
        {
            throw new Exception("The method CreateDiagnosticResponseParameter is not implemented.");
        }

        /// <summary>
        /// Returns null instead of throwing, so a caller gets no object back and must check the
        /// result before using it.
        /// </summary>
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal()
        {
            return null;
        }

        /// <summary>
        /// DLT creators for TCP and UDP protocols, messages and signals all throw
        /// NotImplementedException.
        /// </summary>
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu)
        {
            throw new NotImplementedException("CreateDltProtocolTcp");
        }

        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu)
        {
            throw new NotImplementedException("CreateDltProtocolUdp");
        }

        public IDltMessage CreateDltMessage()
        {
            throw new NotImplementedException("CreateDltMessage");
        }

        public IDltSignal CreateDltSignal()
        {
            throw new NotImplementedException("CreateDltSignal");
        }
    }
}
