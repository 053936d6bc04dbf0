/*
 * Acts as both the factory used while importing diagnostic data and the container for what it
 * builds. The class is itself a list of IDiagnostic and also keeps a separate list of ECUs. Only
 * diagnostic units, diagnostic jobs, job parameters, job sequences, ECUs, and KWP-on-CAN,
 * UDS-on-CAN and UDS-on-CAN-FD protocols are produced; every other factory method throws.
 * CreateEcu is the only method that records what it creates, appending each new ECU to the list
 * exposed by EcuList. Diagnostics created here are not added to the inherited list, so a caller
 * must add them itself. No method checks or uses its arguments.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Container for the ECU List, that is
    /// constructed by the importer. Therein
    /// all the created objects can be accessed.
    /// </summary>
    /// 
    internal class ImportedDiagnosticEcuList : List<IDiagnostic>, IAcquisitionFactory
    {
        /// <summary>
        /// Backing store for EcuList. Readonly only fixes the reference: the list contents still
        /// grow through CreateEcu and through any caller that changes EcuList. The list starts
        /// empty, so EcuList is never null but has zero entries until CreateEcu is called.
        /// </summary>
        readonly List<IEcu> ecuList = new List<IEcu>();

        /// <summary>
        /// Property short cut to the ecuList
        /// </summary>
        public List<IEcu> EcuList
        {
            get
            {
                // Hands out the field itself rather than a copy, so Add, Remove or Clear on the
                // returned list change the ECUs this container holds.
                return ecuList;
            }
        }
        

        /// <summary>
        /// Factory methods for objects this import does not build throw a plain System.Exception
        /// whose message names the method. By exception type alone, a caller cannot tell this apart
        /// from any other Exception.
        /// </summary>
        public ICanDBSignal CreateCanDBSignal()
        {
            throw new Exception("The method CreateCanDBSignal is not implemented.");
        }

        public ICanMessage CreateCanMessage()
        {
            throw new Exception("The method CreateCanMessage is not implemented.");
        }

        public ICanMessageList CreateCanMessageList()
        {
            throw new Exception("The method CreateCanMessageList is not implemented.");
        }

        public ICcpCalibrationPage CreateCcpCalibrationPage()
        {
            throw new Exception("The method CreateCcpCalibrationPage is not implemented.");
        }

        public ICcpDaqList CreateCcpDaqList()
        {
            throw new Exception("The method CreateCcpDaqList is not implemented.");
        }

        /// <summary>
        /// The ecu parameter is never read before the throw, so a null ECU gives the same exception
        /// as a valid one.
        /// </summary>
        public ICcpProtocol CreateCcpProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateCcpProtocol is not implemented.");
        }

        /// <summary>
        /// Both CreateCcpSignal overloads throw, whether they are given an ImportedSignalType or an
        /// ISignal.
        /// </summary>
        public ICcpSignal CreateCcpSignal(ImportedSignalType signalType)
        {
            throw new Exception("The method CreateCcpSignal is not implemented.");
        }

        public ICcpSignal CreateCcpSignal(ISignal signal)
        {
            throw new Exception("The method CreateCcpSignal is not implemented.");
        }

        public IDataFilter CreateDataFilter()
        {
            throw new Exception("The method CreateDataFilter is not implemented.");
        }

        /// <summary>
        /// Returns a fresh unit on each call without adding it to this list. The inherited
        /// List&lt;IDiagnostic&gt; therefore holds only units a caller has passed to Add, and two
        /// calls yield two separate objects.
        /// </summary>
        public IDiagnostic CreateDiagnostic()
        {
            return new ImportedDiagnosticUnit();
        }

        /// <summary>
        /// Each call returns a new job and keeps no reference to it, so the job is reachable only
        /// through whatever the caller stores it in.
        /// </summary>
        public IDiagnosticJob CreateDiagnosticJob()
        {
            return new ImportedDiagnosticJob();
        }

        /// <summary>
        /// Like the job and sequence factories, keeps no reference to the created parameter.
        /// </summary>
        public IDiagnosticJobParameter CreateDiagnosticJobParameter()
        {
            return new ImportedDiagnosticJobParameter();
        }

        public IDiagnosticJobSequence CreateDiagnosticJobSequence()
        {
            return new ImportedDiagnosticJobSequence();
        }

        /// <summary>
        /// Trouble codes and their data objects cannot be created through this factory; this call
        /// and CreateDtcDop both throw.
        /// </summary>
        public IDiagnosticTroubleCode CreateDiagnosticTroubleCode()
        {
            throw new Exception("The method CreateDiagnosticTroubleCode is not implemented.");
        }

        public IDtcDop CreateDtcDop()
        {
            throw new Exception("The method CreateDtcDop is not implemented.");
        }

        /// <summary>
        /// The protocol type is ignored: every ECU is an ImportedEcu whatever protoType says, so
        /// asking for UDS or KWP yields the same class. Protocol objects come from the separate
        /// protocol factory methods.
        /// </summary>
        public IEcu CreateEcu(ProtocolTypes protoType)
        {
            var ecu = new ImportedEcu();
            // Registers the ECU before returning it, so EcuList holds every ECU created through
            // this factory in creation order. For example, three calls leave three entries, with
            // the first-created at index 0. Nothing here removes or deduplicates entries.
            ecuList.Add(ecu);
            return ecu;
        }

        /// <summary>
        /// No IEcuList object is produced; created ECUs are kept in EcuList instead.
        /// </summary>
        public IEcuList CreateEcuList()
        {
            throw new Exception("The method CreateEcuList is not implemented.");
        }

        public IFactorOffsetScaling CreateFactorOffsetScaling()
        {
            throw new Exception("The method CreateFactorOffsetScaling is not implemented.");
        }

        public IFlexRayFrame CreateFlexRayFrame()
        {
            throw new Exception("The method CreateFlexRayFrame is not implemented.");
        }

        public IFlexRayProtocol CreateFlexRayProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateFlexRayProtocol is not implemented.");
        }

        public IFlexRaySignal CreateFlexRaySignal()
        {
            throw new Exception("The method CreateFlexRaySignal is not implemented.");
        }

        /// <summary>
        /// Both CreateFreeRunningProtocol overloads, the one taking a protocol to clone and the one
        /// taking an ECU, throw before reading their argument.
        /// </summary>
        public IFreeRunningProtocol CreateFreeRunningProtocol(IFreeRunningProtocol protToClone)
        {
            throw new Exception("The method CreateFreeRunningProtocol is not implemented.");
        }

        public IFreeRunningProtocol CreateFreeRunningProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateFreeRunningProtocol is not implemented.");
        }

        public IGmLanExSignal CreateGmLanSignal()
        {
            throw new Exception("The method CreateGmLanSignal is not implemented.");
        }

        public IGmLanProtocol CreateGmLanProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateGmLanProtocol is not implemented.");
        }

        public ITransmissionClass CreateGmLanTransmissionClass(TransmissionCategory category)
        {
            throw new Exception("The method CreateGmLanTransmissionClass is not implemented.");
        }

        public IJ1939DiagnosticMessage CreateJ1939DiagnosticMessage()
        {
            throw new Exception("The method CreateJ1939DiagnosticMessage is not implemented.");
        }

        public IJ1939Message CreateJ1939Message()
        {
            throw new Exception("The method CreateJ1939Message is not implemented.");
        }

        public IJ1939Signal CreateJ1939Signal()
        {
            throw new Exception("The method CreateJ1939Signal is not implemented.");
        }

        public IJ1939SpnStatusFMISignal CreateJ1939SpnStatusFMISignal()
        {
            throw new Exception("The method CreateJ1939SpnStatusFMISignal is not implemented.");
        }

        public IJ1939SpnStatusOccuranceCountSignal CreateJ1939SpnStatusOccuranceCountSignal()
        {
            throw new Exception("The method CreateJ1939SpnStatusOccuranceCountSignal is not implemented.");
        }

        public IJ1939SpnStatusSignal CreateJ1939SpnStatusSignal()
        {
            throw new Exception("The method CreateJ1939SpnStatusSignal is not implemented.");
        }

        public IJ1939Protocol CreateJ1939Protocol(IEcu ecu)
        {
            throw new Exception("The method CreateJ1939Protocol is not implemented.");
        }

        /// <summary>
        /// The ecu argument is not used, and the new protocol is stored neither in this container
        /// nor in EcuList. Any link between the protocol and its ECU has to be made outside this
        /// method.
        /// </summary>
        public IKwpOnCanProtocol CreateKocProtocol(IEcu ecu)
        {
            return new ImportedProtocolKwpOnCan();
        }

        public IKwpOnCanSignal CreateKocSignal()
        {
            throw new Exception("The method CreateKocSignal is not implemented.");
        }

        public ILinProtocol CreateLinProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateLinProtocol is not implemented.");
        }

        public IOdt CreateOdt()
        {
            throw new Exception("The method CreateOdt is not implemented.");
        }

        public IOdtEntry CreateOdtEntry()
        {
            throw new Exception("The method CreateOdtEntry is not implemented.");
        }

        public IOdtEntryList CreateOdtEntryList()
        {
            throw new Exception("The method CreateOdtEntryList is not implemented.");
        }

        public IOdtList CreateOdtList()
        {
            throw new Exception("The method CreateOdtList is not implemented.");
        }

        public IParamObjectList CreateParamObjectList()
        {
            throw new Exception("The method CreateParamObjectList is not implemented.");
        }

        /// <summary>
        /// As with the KWP-on-CAN factory, ecu is not read and nothing is recorded here; each call
        /// returns a new protocol object.
        /// </summary>
        public IUdsProtocol CreateUdsProtocol(IEcu ecu)
        {
            return new ImportedProtocolUdsOnCan();
        }

        /// <summary>
        /// CAN FD variant of the UDS factory. It differs from CreateUdsProtocol only in the class
        /// it returns and likewise ignores ecu.
        /// </summary>
        public IUdsProtocolCanFd CreateUdsProtocolCanFd(IEcu ecu)
        {
            return new ImportedProtocolUdsOnCanFd();
        }

        /// <summary>
        /// UDS signals are not built here even though UDS protocols are, so signal content for
        /// these protocols cannot be created through this factory.
        /// </summary>
        public IUdsSignal CreateUdsSignal()
        {
            throw new Exception("The method CreateUdsSignal is not implemented.");
        }

        /// <summary>
        /// Scalings cannot be created through this factory: this call and CreateCompuTabScaling
        /// throw without reading the signal argument.
        /// </summary>
        public IVTabScaling CreateVTabScaling(ISignal signal)
        {
            throw new Exception("The method CreateVTabScaling is not implemented.");
        }

        public ICompuTabScaling CreateCompuTabScaling(ISignal signal)
        {
            throw new Exception("The method CreateCompuTabScaling is not implemented.");
        }

        public IXcpDaqCan CreateXcpDaqCan()
        {
            throw new Exception("The method CreateXcpDaqCan is not implemented.");
        }

        /// <summary>
        /// Every XCP DAQ list, protocol and transport variant below throws, whichever overload or
        /// argument is used.
        /// </summary>
        public IXcpDaqList CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new Exception("The method CreateXcpDaqList is not implemented.");
        }

        public IXcpDaqList CreateXcpDaqList()
        {
            throw new Exception("The method CreateXcpDaqList is not implemented.");
        }

        public IXcpProtocol CreateXcpProtocol(IEcu ecu, IXcpProtocolTransLayer transLayer)
        {
            throw new Exception("The method CreateXcpProtocol is not implemented.");
        }

        public IXcpProtocol CreateXcpProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocol is not implemented.");
        }

        public IXcpProtocolCan CreateXcpProtocolCan(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolCan is not implemented.");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList()
        {
            throw new Exception("The method CreateXcpPredefinedDaqList is not implemented.");
        }

        public IXcpPredefinedDaqList CreateXcpPredefinedDaqList(IXcpDaqTransLayer daqTransLayer)
        {
            throw new Exception("The method CreateXcpPredefinedDaqList is not implemented.");
        }
        public IXcpProtocolCanFd CreateXcpProtocolCanFd(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolCanFd is not implemented.");
        }

        public IXcpProtocolIxxatFlexRay CreateXcpProtocolIxxatFlexRay(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolIxxatFlexRay is not implemented.");
        }

        public IXcpProtocolTcp CreateXcpProtocolTcp(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolTcp is not implemented.");
        }

        public IXcpProtocolUdp CreateXcpProtocolUdp(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolUdp is not implemented.");
        }

        public IXcpProtocolFlexRay CreateXcpProtocolFlexRay(IEcu ecu)
        {
            throw new Exception("The method CreateXcpProtocolFlexRay is not implemented.");
        }

        /// <summary>
        /// All three CreateXcpSignal overloads and CreateXcpFxSignal throw, whichever argument is
        /// passed.
        /// </summary>
        public IXcpSignal CreateXcpSignal(int id)
        {
            throw new Exception("The method CreateXcpSignal is not implemented.");
        }

        public IXcpSignal CreateXcpSignal()
        {
            throw new Exception("The method CreateXcpSignal is not implemented.");
        }

        public IXcpSignal CreateXcpSignal(ImportedSignalType signalType)
        {
            throw new Exception("The method CreateXcpSignal is not implemented.");
        }

        public IXcpSignal CreateXcpFxSignal()
        {
            throw new Exception("The method CreateXcpFxSignal is not implemented.");
        }

        public IXcpCalibrationPage CreateXcpCalibrationPage()
        {
            throw new Exception("The method CreateXcpCalibrationPage is not implemented.");
        }

        public IXcpProtocolFlexRayBuffer CreateXcpProtocolFlexRayBuffer()
        {
            throw new Exception("The method CreateXcpProtocolFlexRayBuffer is not implemented.");
        }
        public ISomeIpProtocol CreateSomeIpProtocol(IEcu ecu)
        {
            throw new Exception("The method CreateSomeIpProtocol is not implemented.");
        }

        /// <summary>
        /// Unlike most methods here, this throws NotImplementedException, which derives from
        /// Exception. A handler written for NotImplementedException catches this method and
        /// CreatePduIpTransportLayer, but not the plain Exception thrown by the other unsupported
        /// methods.
        /// </summary>
        public ISomeIpTransportLayer CreateSomeIpTransportLayer(EthernetAddressType ipType)
        {
            throw new NotImplementedException("The method CreateSomeIpTransportLayer is not implemented.");
        }

        public ISomeIpMessage CreateSomeIpMessage()
        {
            throw new Exception("The method CreateSomeIpMessage is not implemented.");
        }

        public ISomeIpSignal CreateSomeIpSignal()
        {
            throw new Exception("The method CreateSomeIpSignal is not implemented.");
        }

        public IPduProtocol CreatePduProtocol(IEcu ecu)
        {
            throw new Exception("The method CreatePduProtocol is not implemented.");
        }
        /// <summary>
        /// Throws NotImplementedException, like CreateSomeIpTransportLayer, rather than a plain
        /// Exception.
        /// </summary>
        public IPduIpTransportLayer CreatePduIpTransportLayer(EthernetAddressType ipType)
        {
            throw new NotImplementedException("The method CreatePduIpTransportLayer is not implemented.");
        }

        public IPduMessage CreatePduMessage()
        {
            throw new Exception("The method CreatePduMessage is not implemented.");
        }

        public IPduSignal CreatePduSignal()
        {
            throw new Exception("The method CreatePduSignal is not implemented.");
        }

        /// <summary>
        /// PDU messages, signals and PDUs cannot be created here; each of these calls throws a
        /// plain Exception.
        /// </summary>
        public IPdu CreatePdu()
        {
            throw new Exception("The method CreateDynamicPdu is not implemented.");
        }

        /// <summary>
        /// The remaining factory methods all throw a plain Exception: UDS over Ethernet,
        /// multi-cycle and dynamic-PDU signals, signal-based job parameters, diagnostic responses
        /// and DLT.
        /// </summary>
        public IUdsProtocolEth CreateUdsProtocolEth(IEcu ecu) { throw new Exception("The method CreateUdsProtocolEth is not implemented."); }
        public IFlexRaySignalMultiCycle CreateFlexRaySignalMultiCycle() { throw new Exception("The method CreateFlexRaySignalMultiCycle is not implemented."); }
        public ICanDBSignal CreateCanDBDynamicPDUSignal() { throw new Exception("The method CreateCanDBDynamicPDUSignal is not implemented."); }
        public IFlexRaySignal CreateFlexRayDynamicPDUSignal() { throw new Exception("The method CreateFlexRayDynamicPDUSignal is not implemented."); }
        public IDiagnosticJobParameter CreateDiagnosticJobParameterSignal() { throw new Exception("The method CreateDiagnosticJobParameterSignal is not implemented."); }
        public IDiagnosticPositiveResponse CreateDiagnosticPositiveResponse() { throw new Exception("The method CreateDiagnosticPositiveResponse is not implemented."); }
        public IDiagnosticNegativeResponse CreateDiagnosticNegativeResponse() { throw new Exception("The method CreateDiagnosticNegativeResponse is not implemented."); }
        public IDiagnosticResponseParameter CreateDiagnosticResponseParameter() { throw new Exception("The method CreateDiagnosticResponseParameter is not implemented."); }
        public IDltProtocolTcp CreateDltProtocolTcp(IEcu ecu) { throw new Exception("The method CreateDltProtocolTcp is not implemented."); }
        public IDltProtocolUdp CreateDltProtocolUdp(IEcu ecu) { throw new Exception("The method CreateDltProtocolUdp is not implemented."); }
        public IDltMessage CreateDltMessage() { throw new Exception("The method CreateDltMessage is not implemented."); }
        public IDltSignal CreateDltSignal() { throw new Exception("The method CreateDltSignal is not implemented."); }
    }
}
