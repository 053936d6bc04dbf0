/*
 * Creates or reuses the XCP protocol object for an ECU during import and copies the imported
 * settings onto it. GetTransportLayer either returns the transport layer of a protocol passed in,
 * or, when none is passed, builds a transport layer for the first imported bus variant found,
 * wraps it in a new protocol, adds it to the ecu and sets sync. SetProtocolProperties relies on
 * that sync flag: transport-layer and protocol-wide values are copied only when it is true.
 * FlexRay settings go through TransferXcpOnFlexRayProtocolProperties, which updates existing
 * buffers in place and adds new ones, matched by BufferId.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{

    public partial class ImportHandlerNoUi : IImporterProgress
    {

        #region Members

        /// <summary>
        /// Returns the transport layer that SetProtocolProperties should fill. When xcpProto is
        /// null it creates a new protocol, hands it back through the ref parameter, adds it to the
        /// ecu and reports this through protocolCreated. Otherwise it returns
        /// xcpProto.TransportLayer unchanged. sync is only ever set to true here and never cleared,
        /// so a caller's incoming true survives the reuse path. importedXcpProto must be non-null
        /// on the creation path because its values are read there.
        /// </summary>
        private IXcpProtocolTransLayer GetTransportLayer(IXcpProtocol importedXcpProto, IEcu ecu, ref bool sync, IXcpProtocolCan importedXcpProtoCan, IXcpProtocolCanFd importedXcpProtoCanFd, IXcpProtocolUdp importedXcpProtoUdp, IXcpProtocolTcp importedXcpProtoTcp, IXcpProtocolIxxatFlexRay importedXcpProtoIxxatFlexRay, IXcpProtocolFlexRay importedXcpProtoFlexRay, out bool protocolCreated, ref IXcpProtocol xcpProto)
        {
            // Starts false so that the reuse path reports that no protocol was added.
            protocolCreated = false;
            IXcpProtocolTransLayer transLayer = null;

            if (xcpProto == null)
            {
                // The variants are tested in a fixed order, with CAN FD before plain CAN, and only
                // the first non-null one is created. When both CAN FD and CAN are imported, a CAN
                // FD layer is built. If all six are null, transLayer stays null and the protocol
                // below is created with a null transport layer.
                if (importedXcpProtoCanFd != null)
                {
                    transLayer = Factory.CreateXcpProtocolCanFd(ecu);
                    if (transLayer == null)
                    {
                        // A failed factory call aborts the import with an ApplicationException
                        // whose message is the resource format filled with the protocol display
                        // name. At this point nothing has been added to the ecu.
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_CAN_FD));
                    }
                }
                else if (importedXcpProtoCan != null)
                {
                    transLayer = Factory.CreateXcpProtocolCan(ecu);
                    if (transLayer == null)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_CAN));
                    }
                }
                else if (importedXcpProtoUdp != null)
                {
                    transLayer = Factory.CreateXcpProtocolUdp(ecu);
                    if (transLayer == null)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_UDP));
                    }
                }
                else if (importedXcpProtoTcp != null)
                {
                    transLayer = Factory.CreateXcpProtocolTcp(ecu);
                    if (transLayer == null)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_TCP));
                    }
                }
                else if (importedXcpProtoIxxatFlexRay != null)
                {
                    transLayer = Factory.CreateXcpProtocolIxxatFlexRay(ecu);
                    if (transLayer == null)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_TCPFX));
                    }
                }
                else if (importedXcpProtoFlexRay != null)
                {
                    transLayer = Factory.CreateXcpProtocolFlexRay(ecu);
                    if (transLayer == null)
                    {
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP_ON_FLEXRAY));
                    }
                }

                // The ref assignment gives the caller the new protocol, which the caller then
                // passes to SetProtocolProperties.
                xcpProto = Factory.CreateXcpProtocol(ecu, transLayer);
                if (xcpProto == null)
                {
                    throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_XCP));
                }

                // The name is set by SetProtocolName from the ecu's A2LFile before the protocol is
                // added to the ecu.
                SetProtocolName(xcpProto, ecu.A2LFile);

                // These two values are copied here on creation, and SetProtocolProperties copies
                // them again because sync is set to true just below.
                xcpProto.SeedAndKeyFilename = importedXcpProto.SeedAndKeyFilename;
                xcpProto.ResumeOnSupported = importedXcpProto.ResumeOnSupported;

                // The protocol is registered on the ecu right away. Any later exception in
                // SetProtocolProperties therefore leaves it attached.
                ecu.AddProtocol(xcpProto);
                // Forcing sync to true makes SetProtocolProperties fill every setting of a newly
                // created protocol, whatever the caller passed in.
                sync = true;
                protocolCreated = true;
            }
            else
            {
                // On the reuse path sync keeps the caller's value. If that value is false, the
                // existing protocol is returned without changes and the later copy steps are
                // skipped.
                transLayer = xcpProto.TransportLayer;
            }

            return transLayer;
        }

        /// <summary>
        /// Copies imported settings in two blocks. The transport-specific block needs a non-null
        /// transLayer, fakeXcpProtocol false and sync true. The protocol-wide block needs only
        /// sync. Each non-null imported variant explicitly casts transLayer to its own interface,
        /// so the transport layer must implement that interface or the cast throws
        /// InvalidCastException. More than one variant block can run for a single layer.
        /// </summary>
        private void SetProtocolProperties(bool sync, IXcpProtocolTransLayer transLayer, bool fakeXcpProtocol, IXcpProtocol xcpProto,
                                           IXcpProtocol importedXcpProto, IXcpProtocolCan importedXcpProtoCan, IXcpProtocolCanFd importedXcpProtoCanFd, IXcpProtocolUdp importedXcpProtoUdp,
                                           IXcpProtocolTcp importedXcpProtoTcp, IXcpProtocolIxxatFlexRay importedXcpProtoIxxatFlexRay, IXcpProtocolFlexRay importedXcpProtoFlexRay)
        {
            if ((transLayer != null && !fakeXcpProtocol) && sync)
            {
                if (importedXcpProtoCan != null)
                {
                    IXcpProtocolCan xcpProtoCan = (IXcpProtocolCan)transLayer;
                    // Baud rate, sample point and SJW are copied only when greater than zero. A
                    // value of 0 leaves whatever the layer already holds, for example its factory
                    // value. An imported Baudrate of 500000 overwrites it.
                    if (importedXcpProtoCan.Baudrate > 0)
                    {
                        xcpProtoCan.Baudrate = importedXcpProtoCan.Baudrate;
                    }
                    if (importedXcpProtoCan.SamplePoint > 0)
                    {
                        xcpProtoCan.SamplePoint = importedXcpProtoCan.SamplePoint;
                    }
                    if (importedXcpProtoCan.Sjw > 0)
                    {
                        xcpProtoCan.Sjw = importedXcpProtoCan.Sjw;
                    }
                    // Unlike the timing values above, the IDs, DLC flag, version, name and bus
                    // load are copied as they are, even when zero or null.
                    xcpProtoCan.CanIDMaster = importedXcpProtoCan.CanIDMaster;
                    xcpProtoCan.CanIDSlave = importedXcpProtoCan.CanIDSlave;
                    xcpProtoCan.MaxDlcRequired = importedXcpProtoCan.MaxDlcRequired;
                    xcpProtoCan.TransportLayerVersion = importedXcpProtoCan.TransportLayerVersion;
                    xcpProtoCan.TransportLayerName = importedXcpProtoCan.TransportLayerName;
                    xcpProtoCan.MaxBusLoad = importedXcpProtoCan.MaxBusLoad;
                }

                if (importedXcpProtoCanFd != null)
                {
                    IXcpProtocolCanFd xcpProtoCanFd = (IXcpProtocolCanFd)transLayer;
                    // FD baud rate, DLC and BTL cycles are copied unconditionally. Only the FD
                    // sample points and SJW below skip values that are not positive.
                    xcpProtoCanFd.FdTransferBaudrate = importedXcpProtoCanFd.FdTransferBaudrate;
                    xcpProtoCanFd.FdMaxDlc = importedXcpProtoCanFd.FdMaxDlc;
                    xcpProtoCanFd.FdMaxDlcRequired = importedXcpProtoCanFd.FdMaxDlcRequired;
                    xcpProtoCanFd.FdBtlCycles = importedXcpProtoCanFd.FdBtlCycles;
                    if (importedXcpProtoCanFd.FdReceiverSamplePoint > 0)
                    {
                        xcpProtoCanFd.FdReceiverSamplePoint = importedXcpProtoCanFd.FdReceiverSamplePoint;
                    }
                    if (importedXcpProtoCanFd.FdSenderSamplePoint > 0)
                    {
                        xcpProtoCanFd.FdSenderSamplePoint = importedXcpProtoCanFd.FdSenderSamplePoint;
                    }
                    if (importedXcpProtoCanFd.FdSjw > 0)
                    {
                        xcpProtoCanFd.FdSjw = importedXcpProtoCanFd.FdSjw;
                    }
                    xcpProtoCanFd.FdSyncEdge = importedXcpProtoCanFd.FdSyncEdge;
                    xcpProtoCanFd.FdTransceiverDelayCompensation = importedXcpProtoCanFd.FdTransceiverDelayCompensation;

                }

                if (importedXcpProtoUdp != null)
                {
                    IXcpProtocolUdp xcpProtoUdp = (IXcpProtocolUdp)transLayer;
                    // A null imported address becomes String.Empty, so the target never receives
                    // null. An empty address also clears any address set earlier.
                    xcpProtoUdp.DestIpAddress = !String.IsNullOrEmpty(importedXcpProtoUdp.DestIpAddress) ? importedXcpProtoUdp.DestIpAddress : String.Empty;
                    xcpProtoUdp.DestPort = importedXcpProtoUdp.DestPort;
                    // HostName and MediaType are copied without normalisation, so a null HostName
                    // stays null.
                    xcpProtoUdp.HostName = importedXcpProtoUdp.HostName;
                    xcpProtoUdp.MediaType = importedXcpProtoUdp.MediaType;
                    xcpProtoUdp.SrcIpAddress = !String.IsNullOrEmpty(importedXcpProtoUdp.SrcIpAddress) ? importedXcpProtoUdp.SrcIpAddress : String.Empty;
                    xcpProtoUdp.TransportLayerVersion = importedXcpProtoUdp.TransportLayerVersion;
                    xcpProtoUdp.TransportLayerName = importedXcpProtoUdp.TransportLayerName;
                    // Both the IPv4 and the IPv6 address pairs are written whatever IpAddressType
                    // is, each normalised from null to String.Empty.
                    xcpProtoUdp.IpAddressType = importedXcpProtoUdp.IpAddressType;
                    xcpProtoUdp.DestIPv6Address = !String.IsNullOrEmpty(importedXcpProtoUdp.DestIPv6Address) ? importedXcpProtoUdp.DestIPv6Address : String.Empty;
                    xcpProtoUdp.SrcIPv6Address = !String.IsNullOrEmpty(importedXcpProtoUdp.SrcIPv6Address) ? importedXcpProtoUdp.SrcIPv6Address : String.Empty;

                }

                if (importedXcpProtoTcp != null)
                {
                    IXcpProtocolTcp xcpProtoTcp = (IXcpProtocolTcp)transLayer;
                    // TCP follows the same rules as UDP: addresses are normalised to String.Empty,
                    // and the other values are copied as they are.
                    xcpProtoTcp.DestIpAddress = !String.IsNullOrEmpty(importedXcpProtoTcp.DestIpAddress) ? importedXcpProtoTcp.DestIpAddress : String.Empty;
                    xcpProtoTcp.DestPort = importedXcpProtoTcp.DestPort;
                    xcpProtoTcp.HostName = importedXcpProtoTcp.HostName;
                    xcpProtoTcp.MediaType = importedXcpProtoTcp.MediaType;
                    xcpProtoTcp.SrcIpAddress = !String.IsNullOrEmpty(importedXcpProtoTcp.SrcIpAddress) ? importedXcpProtoTcp.SrcIpAddress : String.Empty;
                    xcpProtoTcp.TransportLayerVersion = importedXcpProtoTcp.TransportLayerVersion;
                    xcpProtoTcp.TransportLayerName = importedXcpProtoTcp.TransportLayerName;
                    xcpProtoTcp.IpAddressType = importedXcpProtoTcp.IpAddressType;
                    xcpProtoTcp.DestIPv6Address = !String.IsNullOrEmpty(importedXcpProtoTcp.DestIPv6Address) ? importedXcpProtoTcp.DestIPv6Address : String.Empty;
                    xcpProtoTcp.SrcIPv6Address = !String.IsNullOrEmpty(importedXcpProtoTcp.SrcIPv6Address) ? importedXcpProtoTcp.SrcIPv6Address : String.Empty;
                }

                if (importedXcpProtoIxxatFlexRay != null)
                {
                    IXcpProtocolIxxatFlexRay xcpProtoIxxatFlexRay = (IXcpProtocolIxxatFlexRay)transLayer;
                    // Unlike UDP and TCP, an empty or null Ixxat address does not overwrite
                    // anything, so the layer's existing destination and source addresses are kept.
                    if (!String.IsNullOrEmpty(importedXcpProtoIxxatFlexRay.DestIpAddress))
                    {
                        xcpProtoIxxatFlexRay.DestIpAddress = importedXcpProtoIxxatFlexRay.DestIpAddress;
                    }
                    xcpProtoIxxatFlexRay.DestPort = importedXcpProtoIxxatFlexRay.DestPort;
                    xcpProtoIxxatFlexRay.HostName = importedXcpProtoIxxatFlexRay.HostName;
                    xcpProtoIxxatFlexRay.MediaType = importedXcpProtoIxxatFlexRay.MediaType;
                    if (!String.IsNullOrEmpty(importedXcpProtoIxxatFlexRay.SrcIpAddress))
                    {
                        xcpProtoIxxatFlexRay.SrcIpAddress = importedXcpProtoIxxatFlexRay.SrcIpAddress;
                    }
                    xcpProtoIxxatFlexRay.TransportLayerVersion = importedXcpProtoIxxatFlexRay.TransportLayerVersion;
                    xcpProtoIxxatFlexRay.TransportLayerName = importedXcpProtoIxxatFlexRay.TransportLayerName;
                    //Ixxat Specific:
                    xcpProtoIxxatFlexRay.ConverterVersion = importedXcpProtoIxxatFlexRay.ConverterVersion;
                    // The firmware path and module version are copied as they are, including null.
                    xcpProtoIxxatFlexRay.FirmwareFilePath = importedXcpProtoIxxatFlexRay.FirmwareFilePath;
                    xcpProtoIxxatFlexRay.XcpModuleVersion = importedXcpProtoIxxatFlexRay.XcpModuleVersion;

                }

                if (importedXcpProtoFlexRay != null)
                {
                    IXcpProtocolFlexRay xcpProtoFlexRay = (IXcpProtocolFlexRay)transLayer;
                    // FlexRay needs buffer merging rather than plain assignments, so it is handled
                    // in its own method.
                    TransferXcpOnFlexRayProtocolProperties(xcpProtoFlexRay, importedXcpProtoFlexRay);
                }
            }

            // This block does not depend on transLayer or fakeXcpProtocol. A fake protocol, or one
            // whose transport layer is null, still receives every protocol-wide value when sync is
            // true.
            if (sync)
            {
                xcpProto.AddressGranularity = importedXcpProto.AddressGranularity;
                xcpProto.AddrExtensionType = importedXcpProto.AddrExtensionType;
                xcpProto.ByteOrder = importedXcpProto.ByteOrder;
                xcpProto.CmdTimeout = importedXcpProto.CmdTimeout;
                xcpProto.DaqConfigType = importedXcpProto.DaqConfigType;
                xcpProto.GranularityOdtEntrySizeDaq = importedXcpProto.GranularityOdtEntrySizeDaq;
                xcpProto.IdentificationFieldType = importedXcpProto.IdentificationFieldType;
                xcpProto.InitSlave = importedXcpProto.InitSlave;
                xcpProto.MaxCto = importedXcpProto.MaxCto;
                xcpProto.MaxDaq = importedXcpProto.MaxDaq;
                xcpProto.MaxDto = importedXcpProto.MaxDto;
                xcpProto.MaxEventChannel = importedXcpProto.MaxEventChannel;
                xcpProto.MaxOdtEntrySizeDaq = importedXcpProto.MaxOdtEntrySizeDaq;
                xcpProto.MinDaq = importedXcpProto.MinDaq;
                xcpProto.OptimizationType = importedXcpProto.OptimizationType;
                xcpProto.OptionalCmdList = importedXcpProto.OptionalCmdList;
                xcpProto.OverloadIndicationType = importedXcpProto.OverloadIndicationType;
                xcpProto.PidOffSupported = importedXcpProto.PidOffSupported;
                xcpProto.PrescalerSupported = importedXcpProto.PrescalerSupported;
                xcpProto.StoreDaqSupported = importedXcpProto.StoreDaqSupported;
                // Copying these two values again means a reused protocol with sync true receives
                // them as well, not only one created in GetTransportLayer.
                xcpProto.ResumeOnSupported = importedXcpProto.ResumeOnSupported;
                xcpProto.SeedAndKeyFilename = importedXcpProto.SeedAndKeyFilename;
                xcpProto.SlaveInitData = importedXcpProto.SlaveInitData;
                xcpProto.SlaveInitDataAddress = importedXcpProto.SlaveInitDataAddress;
                xcpProto.SlaveInitDataAdrExtension = importedXcpProto.SlaveInitDataAdrExtension;
                xcpProto.TimeStampFixed = importedXcpProto.TimeStampFixed;
                xcpProto.TimeStampResolution = importedXcpProto.TimeStampResolution;
                xcpProto.TimeStampSize = importedXcpProto.TimeStampSize;
                xcpProto.TimeStampTicks = importedXcpProto.TimeStampTicks;
                xcpProto.Version = importedXcpProto.Version;
                xcpProto.WaitTimeAfterError = importedXcpProto.WaitTimeAfterError;
                xcpProto.OptionalLevel1CmdList = importedXcpProto.OptionalLevel1CmdList;

                // The DAQ limits are copied only when both the target and the imported protocol
                // implement IXcpProtocolEcuDaqLimits. The as casts give null otherwise, and the
                // block is skipped without an error.
                IXcpProtocolEcuDaqLimits xcpProtoEcuDaqLimits = xcpProto as IXcpProtocolEcuDaqLimits;
                IXcpProtocolEcuDaqLimits importedXcpProtoEcuDaqLimits = importedXcpProto as IXcpProtocolEcuDaqLimits;
                if ((xcpProtoEcuDaqLimits != null) && (importedXcpProtoEcuDaqLimits != null))
                {
                    xcpProtoEcuDaqLimits.CpuLoadMaxTotal = importedXcpProtoEcuDaqLimits.CpuLoadMaxTotal;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionDaqMemoryLimit = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionDaqMemoryLimit;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionDaqSize = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionDaqSize;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtSize = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtSize;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtEntrySize = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtEntrySize;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtDaqBufferElementSize = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtDaqBufferElementSize;
                    xcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtStimBufferElementSize = importedXcpProtoEcuDaqLimits.DaqMemoryConsumptionOdtStimBufferElementSize;
                }
            }
        }

        /// <summary>
        /// Copies scalar FlexRay settings, then merges the initial command buffer, the
        /// response/error buffer and the pool buffers. Each buffer the layer already has is kept
        /// and updated through TransferBufferProperties. Each missing one is built with
        /// CreateFlexRayBuffer from the imported buffer and attached.
        /// </summary>
        private void TransferXcpOnFlexRayProtocolProperties(IXcpProtocolFlexRay transLayerFlexRay, IXcpProtocolFlexRay importedXcpProtoFlexRay)
        {
            transLayerFlexRay.ClusterId = importedXcpProtoFlexRay.ClusterId;
            transLayerFlexRay.FibexFileName = importedXcpProtoFlexRay.FibexFileName;
            transLayerFlexRay.HeaderFormat = importedXcpProtoFlexRay.HeaderFormat;
            transLayerFlexRay.Nax = importedXcpProtoFlexRay.Nax;
            transLayerFlexRay.PacketAlignment = importedXcpProtoFlexRay.PacketAlignment;
            transLayerFlexRay.T1 = importedXcpProtoFlexRay.T1;
            transLayerFlexRay.TransportLayerVersion = importedXcpProtoFlexRay.TransportLayerVersion;
            // A null imported name is stored as string.Empty. The other scalar values are copied
            // as they are.
            transLayerFlexRay.TransportLayerName = importedXcpProtoFlexRay.TransportLayerName ?? string.Empty;

            // When the layer has no initial command buffer, a new one is built and set. Otherwise
            // the existing object is kept and its properties are overwritten from the imported
            // buffer.
            IXcpProtocolFlexRayBuffer buffer = transLayerFlexRay.InitialCmdBuffer;
            if (buffer == null)
            {
                buffer = this.CreateFlexRayBuffer(importedXcpProtoFlexRay.InitialCmdBuffer);
                transLayerFlexRay.SetInitialCmdBuffer(buffer);
            }
            else
            {
                this.TransferBufferProperties(importedXcpProtoFlexRay.InitialCmdBuffer, buffer);
            }

            // The same local is reused for the response/error buffer, following the same
            // create-or-update rule.
            buffer = transLayerFlexRay.InitialCmdResponseOrErrorBuffer;
            if (buffer == null)
            {
                buffer = this.CreateFlexRayBuffer(importedXcpProtoFlexRay.InitialCmdResponseOrErrorBuffer);
                transLayerFlexRay.SetInitialCmdResponseOrErrorBuffer(buffer);
            }
            else
            {
                this.TransferBufferProperties(importedXcpProtoFlexRay.InitialCmdResponseOrErrorBuffer, buffer);
            }

            // Pool buffers are merged by BufferId with a linear search for each imported buffer,
            // and nothing is ever removed. Example: existing ids 1 and 2, imported ids 2 and 3.
            // Buffer 2 is updated in place, 3 is created and added, and 1 stays unchanged.
            foreach (IXcpProtocolFlexRayBuffer importedBuffer in importedXcpProtoFlexRay.PoolBuffer)
            {
                // Resetting to null matters because buffer still holds the previous match or the
                // response buffer. Without the reset, an unmatched id would update the wrong
                // buffer instead of adding a new one.
                buffer = null;

                // Find an existing pool buffer to extend/ refresh
                foreach (var existingBuffer in transLayerFlexRay.PoolBuffer)
                {
                    // The break takes the first existing buffer with a matching id, so any later
                    // duplicate ids in the layer's pool are not updated.
                    if (existingBuffer.BufferId == importedBuffer.BufferId)
                    {
                        buffer = existingBuffer;
                        break;
                    }
                }

                if (buffer == null)
                {
                    buffer = this.CreateFlexRayBuffer(importedBuffer);
                    transLayerFlexRay.AddPoolBuffer(buffer);
                }
                else
                {
                    this.TransferBufferProperties(importedBuffer, buffer);
                }
            }
        }
        #endregion
    }
}
