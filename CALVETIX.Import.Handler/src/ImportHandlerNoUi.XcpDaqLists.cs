/*
 * Merges one imported XCP DAQ list into a protocol's DAQ lists and copies FlexRay buffer settings
 * between buffers. The merge either reuses a matching list of the protocol or creates a predefined
 * or normal list through the factory and adds it to the protocol. When synchronizing, it then
 * copies all list properties from the imported list. Otherwise it only updates the ODT size limits
 * of dynamic lists. It reads the shared fields supportsPackedDaqLists, Factory and
 * DaqListFillLevelInfo. Problems are reported as warnings or errors and do not stop the import.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Importiert Dateien in die Sammlung der Informationen für eine Messungen bestehend aus Protokollen, Signalgruppen, Struktursignalen u. Massnahmen
    /// Wird in dieser Art verwendet um die Dialoge zu entkoppeln </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// The sync flag chooses between a full property copy and a limited update of an existing
        /// list; a newly created list is always fully synchronized.
        /// </summary>
        private void TransferXcpDaqListToModel(IXcpDaqList importedDaqList, IXcpProtocol xcpProto, bool sync)
        {
            if (importedDaqList.DaqType == DaqType.NotAssigned) // we do not import event (STIM) lists at all because there is no need for them
                return;

            // A list that demands packed mode is dropped when packed DAQ lists are not supported,
            // so no list is created or changed.
            if (!supportsPackedDaqLists && importedDaqList.DaqPackedModeMandatory)
                return;

            IXcpDaqList daqList = null;

            // Without any DAQ lists on the protocol, daqList stays null and a new list is created
            // below.
            if (xcpProto.DaqListList != null)
                daqList = FindMatchingXcpDaqList(importedDaqList, xcpProto.DaqListList);

            // Starts as true so the sample rate error is only raised after a
            // SetBestMatchingSampleRate call has returned false.
            var sampleRateSet = true;
            var isNewDaqList = false;
            // Create a new list if not already in project
            if (daqList == null)
            {
                if (importedDaqList.IsPredefined)
                {
                    daqList = Factory.CreateXcpPredefinedDaqList(CreateXcpDaqTransLayer(xcpProto));
                    // If the factory returns no predefined list, the import of this list stops
                    // with a warning, before anything is added to the protocol.
                    if (daqList == null)
                    {
                        string msg = string.Format(Properties.Resources.WARNING_PREDEFINED_DAQ_LIST_NOT_CERATED, importedDaqList.Name);
                        FireErrorMessage(msg, MessageType.Warning, true);
                        return;
                    }
                }
                else
                {
                    daqList = Factory.CreateXcpDaqList(CreateXcpDaqTransLayer(xcpProto));
                }

                // The key is only set when the created list also implements IDaqListImporter.
                var daqImporter = daqList as IDaqListImporter;
                if (daqImporter != null)
                {
                    daqImporter.ListKey = importedDaqList.Name;
                }
                // The sample rate is matched here for every new list, whatever its type, and
                // before the list is added to the protocol.
                sampleRateSet = SetBestMatchingSampleRate(xcpProto, daqList, importedDaqList.SampleInterval);
                xcpProto.AddDaqList(daqList);
                // Forcing sync makes the new list receive all imported properties. isNewDaqList
                // suppresses the change warnings and the second sample rate match further down.
                sync = true;
                isNewDaqList = true;
            }

            // first do pre-synchronization so that this information can be used for updating
            // size properties which depend on it
            if (!sync && importedDaqList.IsDynamic && importedDaqList.DaqType != DaqType.AngularSync)
            {
                // Each limit is only taken over when DaqListFillLevelInfo marks it as editable;
                // this path runs only without sync and not for AngularSync lists.
                if (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable)
                    daqList.MaxOdt = importedDaqList.MaxOdt;

                if (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable)
                    daqList.MaxOdtEntries = importedDaqList.MaxOdtEntries;
            }

            if (sync)
            {
                // For predefined lists the existing ODTs are replaced by copies of the imported
                // ones, so the target keeps no ODT of its own.
                if (importedDaqList.IsPredefined)
                {
                    var predefinedDaqList = daqList as IXcpPredefinedDaqList;
                    foreach (var odt in predefinedDaqList.OdtList)
                    {
                        predefinedDaqList.RemoveOdt(odt);
                    }

                    foreach (var odt in ((IXcpPredefinedDaqList)importedDaqList).OdtList)
                    {
                        // Each ODT and entry is built as a new factory object, so the target never
                        // shares ODT objects with the imported list.
                        var odtNew = Factory.CreateOdt();
                        odtNew.Number = odt.Number;
                        foreach (var odtEntry in odt.OdtEntries)
                        {
                            var newOdtEntry = Factory.CreateOdtEntry();
                            // The entry is attached to its ODT first and its address, extension,
                            // number, offset and size are filled in afterwards.
                            odtNew.AddOdtEntry(newOdtEntry);
                            newOdtEntry.Address = odtEntry.Address;
                            newOdtEntry.AddressExt = odtEntry.AddressExt;
                            newOdtEntry.EntryNumber = odtEntry.EntryNumber;
                            newOdtEntry.Offset = odtEntry.Offset;
                            newOdtEntry.Size = odtEntry.Size;
                        }
                        predefinedDaqList.AddOdt(odtNew);
                    }
                }

                // The comparisons must run before the properties are overwritten below, or old and
                // new values would always be equal.
                if (!isNewDaqList)
                {
                    if (daqList.DaqType != importedDaqList.DaqType)
                    {
                        AddImportantWarning(String.Format(Properties.Resources.WARNING_DAQ_LIST_TYPE_CHANGED, daqList.Name, importedDaqList.DaqType));
                    }

                    if (!daqList.Name.Equals(importedDaqList.Name))
                    {
                        AddImportantWarning(String.Format(Properties.Resources.WARNING_DAQ_LIST_NAME_CHANGED, daqList.Name, importedDaqList.Name));
                    }
                }

                // DaqType is assigned before the AngularSync check below, so that check reflects the
                // imported type rather than the previous one.
                daqList.DaqType = importedDaqList.DaqType;
                daqList.DaqConsistency = importedDaqList.DaqConsistency;
                daqList.EventNo = importedDaqList.EventNo;
                daqList.EventPriority = importedDaqList.EventPriority;
                daqList.FirstPid = importedDaqList.FirstPid;
                daqList.IsPredefined = importedDaqList.IsPredefined;
                daqList.IsDynamic = importedDaqList.IsDynamic;
                daqList.IsFixedEventNumber = importedDaqList.IsFixedEventNumber;
                daqList.ListNo = importedDaqList.ListNo;
                daqList.ListType = importedDaqList.ListType;
                // Unlike the pre-synchronization step, the limits are copied here without checking
                // whether they are editable.
                daqList.MaxOdt = importedDaqList.MaxOdt;
                daqList.MaxOdtEntries = importedDaqList.MaxOdtEntries;
                daqList.Prescaler = importedDaqList.Prescaler;
                daqList.DaqPackedModeSupported = importedDaqList.DaqPackedModeSupported;
                daqList.DaqPackedModeMandatory = importedDaqList.DaqPackedModeMandatory;
                daqList.DaqPackedModeGroupedBy = importedDaqList.DaqPackedModeGroupedBy;
                daqList.DaqPackedModeTimeStampType = importedDaqList.DaqPackedModeTimeStampType;
                daqList.DaqPackedModeSampleCount = importedDaqList.DaqPackedModeSampleCount;

                if (daqList.DaqType != DaqType.AngularSync) // using a property which throws an exception in this case
                {
                    daqList.DaqPackedModeSampleCountValues = importedDaqList.DaqPackedModeSampleCountValues;
                }

                // A failing name assignment only raises a warning: the list keeps its previous
                // name and the remaining steps still run.
                try
                {
                    daqList.Name = importedDaqList.Name;
                }
                catch (Exception ex)
                {
                    string msg = String.Format(Properties.Resources.WARNING_UNABLE_TO_SET_DAQ_LIST_NAME, importedDaqList.Name, daqList.Name, ex.Message);
                    FireErrorMessage(msg, MessageType.Warning, false);
                }
                
                // only cyclic lists have user applicable sample rate
                if (daqList.DaqType == DaqType.TimeSync && !isNewDaqList)
                {
                    // Existing lists get their sample rate matched again only when they are
                    // TimeSync lists; new lists were already matched at creation.
                    sampleRateSet = SetBestMatchingSampleRate(xcpProto, daqList, importedDaqList.SampleInterval);
                }
                // The CAN ID is copied only when the target's transport layer is a CAN DAQ layer;
                // the imported list's layer is then cast to the same interface.
                var daqCanImporter = daqList.TransportLayer as IXcpDaqCan;
                if (daqCanImporter != null)
                {
                    // otherwise first RX list gets CAN ID 1 and second RX list get the same ID but since it is already in use
                    // it gets the PID value as CAN ID, so we neede to copy the CAN ID explicitly
                    daqCanImporter.CanID = ((IXcpDaqCan)importedDaqList.TransportLayer).CanID;
                }
                // notify user if sample rate cannot be set
                if (!sampleRateSet)
                {
                    // The interval is turned into a rate for the message, e.g. an interval of 3
                    // gives 1000 / 3 = 333.3333 after rounding to four decimals.
                    double sampleRate = Math.Round(1000d / importedDaqList.SampleInterval, 4); // rounded to four decimals
                    string msg = String.Format(Properties.Resources.WARNING_SAMPLE_RATE_NOT_SET_FOR_DAQ_LIST, daqList.Name, sampleRate);
                    FireErrorMessage(msg, MessageType.Error, false);
                }
                // The CPU load figures and the cycle time are only copied when both lists
                // implement IXcpDaqListImporter; otherwise this step is skipped without a message.
                var daqListImporter = daqList as IXcpDaqListImporter;
                var daqListSrc = importedDaqList as IXcpDaqListImporter;
                if (daqListImporter != null && daqListSrc != null)
                {
                    daqListImporter.SetCpuLoadDaq(daqListSrc.CpuLoadDaq);
                    daqListImporter.SetCpuLoadStim(daqListSrc.CpuLoadStim);
                    daqListImporter.CpuLoadOdtFactorQueue = daqListSrc.CpuLoadOdtFactorQueue;
                    daqListImporter.CpuLoadOdtElementLoad = daqListSrc.CpuLoadOdtElementLoad;
                    daqListImporter.CycleTime = daqListSrc.CycleTime;
                }
            }
        }

        /// <summary>
        /// Creates a fresh buffer through the factory and fills it from the source through
        /// TransferBufferProperties.
        /// </summary>
        private IXcpProtocolFlexRayBuffer CreateFlexRayBuffer(IXcpProtocolFlexRayBuffer srcBuffer)
        {
            IXcpProtocolFlexRayBuffer result = Factory.CreateXcpProtocolFlexRayBuffer();
            TransferBufferProperties(srcBuffer, result);
            return result;
        }

        /// <summary>
        /// Copies the buffer id and length, the LPDU channel, cycle repetition, offset and slot id,
        /// each with its Fixed flag, and the XCP packet assignment flags from source to
        /// destination.
        /// </summary>
        private void TransferBufferProperties(IXcpProtocolFlexRayBuffer srcBuffer, IXcpProtocolFlexRayBuffer destBuffer)
        {
            destBuffer.BufferId = srcBuffer.BufferId;
            destBuffer.BufferLen = srcBuffer.BufferLen;
            destBuffer.BufferLenFixed = srcBuffer.BufferLenFixed;
            destBuffer.LpduChannel = srcBuffer.LpduChannel;
            destBuffer.LpduChannelFixed = srcBuffer.LpduChannelFixed;
            destBuffer.LpduCycleRepetition = srcBuffer.LpduCycleRepetition;
            destBuffer.LpduCycleRepetitionFixed = srcBuffer.LpduCycleRepetitionFixed;
            destBuffer.LpduOffset = srcBuffer.LpduOffset;
            destBuffer.LpduOffsetFixed = srcBuffer.LpduOffsetFixed;
            destBuffer.LpduSlotId = srcBuffer.LpduSlotId;
            destBuffer.LpduSlotIdFixed = srcBuffer.LpduSlotIdFixed;
            destBuffer.XcpPacketCmd = srcBuffer.XcpPacketCmd;
            destBuffer.XcpPacketCmdResponseOrError = srcBuffer.XcpPacketCmdResponseOrError;
            destBuffer.XcpPacketDaq = srcBuffer.XcpPacketDaq;
            destBuffer.XcpPacketEventOrServiceRequest = srcBuffer.XcpPacketEventOrServiceRequest;
            destBuffer.XcpPacketStim = srcBuffer.XcpPacketStim;
        }
    }
}
