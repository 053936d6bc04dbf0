/*
 * Declares one creation method per model type of the acquisition layer, grouped by bus protocol:
 * XCP, CCP, CAN, LIN, KWP2000, UDS, FlexRay, J1939, GmLan, SomeIp, Pdu and Dlt. Protocol creators
 * take the IEcu they belong to, so an ECU from CreateEcu must exist first. Signals, messages, DAQ
 * lists and pages are created with no owner argument and are then linked through the Add methods
 * of their containers, such as ICanMessage.AddSignal or ICcpDaqList.AddSignal. Several creators
 * return the same interface, so the method chosen, not the return type, selects the variant.
 */
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Methods to create the Model classes.
    /// </summary>
    public interface IAcquisitionFactory
    {
        #region XCP
        /// <summary>
        /// Takes only the ECU; the overload below also takes an IXcpProtocolTransLayer, and
        /// CreateXcpProtocolCan through CreateXcpProtocolFlexRay return transport-specific protocol
        /// types.
        /// </summary>
        IXcpProtocol CreateXcpProtocol(IEcu ecu);

        IXcpDaqList CreateXcpDaqList();

        IXcpSignal CreateXcpSignal();

        /// <summary>
        /// Returns the same IXcpSignal interface as CreateXcpSignal, so the two results cannot be
        /// told apart by type.
        /// </summary>
        IXcpSignal CreateXcpFxSignal();

        IXcpSignal CreateXcpSignal(int id);

        /// <summary>
        /// Like the matching CreateCcpSignal overload, fixes the ImportedSignalType at creation,
        /// the same type that IBusConnectorImporter.SupportsOutputSignals checks per protocol.
        /// </summary>
        IXcpSignal CreateXcpSignal(ImportedSignalType signalType);
        #endregion

        #region CAN
        ICanDBSignal CreateCanDBSignal();

        ICanMessage CreateCanMessage();

        ICanMessageList CreateCanMessageList();
        #endregion

        /// <summary>
        /// Takes a ProtocolTypes value; the protocol object itself comes from a separate creator
        /// that receives this ECU.
        /// </summary>
        IEcu CreateEcu(ProtocolTypes protocolType);

        IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu);
        /// <summary>
        /// Overload taking an existing IFreeRunningProtocol instead of an IEcu.
        /// </summary>
        IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone);

        #region LIN
        ILinProtocol CreateLinProtocol(IEcu ecu);
        #endregion

        #region Data Points Filter
        IDataFilter CreateDataFilter();
        #endregion

        ICcpProtocol CreateCcpProtocol(IEcu ecu);

        /// <summary>
        /// Takes an existing ISignal, unlike the overload below, which takes only an
        /// ImportedSignalType.
        /// </summary>
        ICcpSignal CreateCcpSignal(ISignal signal);

        ICcpSignal CreateCcpSignal(ImportedSignalType signalType);

        ICcpDaqList CreateCcpDaqList();


        IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer);

        IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu);

        IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu);

        IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu);

        IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu);

        IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu);

        IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu);

        /// <summary>
        /// Takes an IXcpDaqTransLayer; CreateXcpDaqList() and CreateXcpPredefinedDaqList() take
        /// none.
        /// </summary>
        IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer);

        IXcpDaqCan CreateXcpDaqCan();

        IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer);

        IOdt CreateOdt();

        IOdtEntry CreateOdtEntry();

        #region KWP2000
        IKwpOnCanProtocol CreateKocProtocol(IEcu ecu);

        IKwpOnCanSignal CreateKocSignal();
        #endregion


        IEcuList CreateEcuList();

        IParamObjectList CreateParamObjectList();

        #region UDS
        IUdsProtocol CreateUdsProtocol(IEcu ecu);

        IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu);

        IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu);

        IUdsSignal CreateUdsSignal();
        #endregion

        IDiagnostic CreateDiagnostic();

        IDiagnosticJobSequence CreateDiagnosticJobSequence();

        IDiagnosticJobParameter CreateDiagnosticJobParameter();

        IDiagnosticJob CreateDiagnosticJob();

        IOdtList CreateOdtList();

        IOdtEntryList CreateOdtEntryList();

        IXcpPredefinedDaqList CreateXcpPredefinedDaqList();

        IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer();

        IFactorOffsetScaling CreateFactorOffsetScaling();
        /// <summary>
        /// Both table scalings take the ISignal they belong to, whereas CreateFactorOffsetScaling
        /// takes no argument.
        /// </summary>
        IVTabScaling CreateVTabScaling(ISignal signal);
        ICompuTabScaling CreateCompuTabScaling(ISignal signal);

        IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu);
        IFlexRayFrame CreateFlexRayFrame();
        IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle();
        IFlexRaySignal CreateFlexRaySignal();

        IJ1939Protocol CreateJ1939Protocol(IEcu ecu);
        IJ1939Message CreateJ1939Message();
        IJ1939Signal CreateJ1939Signal();

        IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage();

        IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal();
        IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal();
        IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal();

        ICcpCalibrationPage CreateCcpCalibrationPage();

        IXcpCalibrationPage CreateXcpCalibrationPage();

        IGmLanProtocol CreateGmLanProtocol(IEcu ecu);

        IGmLanExSignal CreateGmLanSignal();

        ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category);

        IDtcDop CreateDtcDop();

        IDiagnosticTroubleCode CreateDiagnosticTroubleCode();

        ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu);

        /// <summary>
        /// The EthernetAddressType argument fixes IP4 or IP6 at creation, as it does for
        /// CreatePduIpTransportLayer.
        /// </summary>
        ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType);

        ISomeIpMessage CreateSomeIpMessage();

        ISomeIpSignal CreateSomeIpSignal();


        IPduProtocol CreatePduProtocol(IEcu ecu);

        IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType);

        IPduMessage CreatePduMessage();

        IPduSignal CreatePduSignal();

        IPdu CreatePdu();

        /// <summary>
        /// Returns the plain ICanDBSignal interface, so the dynamic-PDU variant differs only by the
        /// creator called; CreateFlexRayDynamicPDUSignal and CreateDiagnosticJobParameterSignal
        /// follow the same pattern.
        /// </summary>
        ICanDBSignal CreateCanDBDynamicPDUSignal();

        IFlexRaySignal CreateFlexRayDynamicPDUSignal();

        IDiagnosticJobParameter CreateDiagnosticJobParameterSignal();

        IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse();

        IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse();

        IDiagnosticResponseParameter CreateDiagnosticResponseParameter();

        IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu);

        IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu);

        IDltMessage CreateDltMessage();

        IDltSignal CreateDltSignal();
    }
}
