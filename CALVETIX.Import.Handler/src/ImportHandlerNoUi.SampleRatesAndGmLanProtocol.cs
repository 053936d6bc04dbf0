using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Data importer
    /// Can be used to import configuration data of different the following formats: A2L, LDF(Lin), PDX.
    /// The data is imported and transferred to the DAQ central unit objects.
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        //-----------public methods--------------------------------------------------------------
        #region public methods
        /// <summary>
        /// Searches on a given DAQ-List for DAQ Lists on the same event number.
        /// </summary>
        /// <param name="daqLists">DAQ lists</param>
        /// <param name="daqList">DAQ-Lists (CCP or XCP)</param>
        /// <returns>DAQ Lists on the same event number.</returns>
        public static IList<IDaqList> FindDaqListsByNameAndEventNumberAndListNumberFromList(List<IDaqList> daqLists, IDaqList daqList)
        {
            List<IDaqList> foundDaqLists = null;

            if (daqLists.Count < 1)
            {
                return foundDaqLists;
            }

            //Find list with the same name
            string daqListName = (daqList is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)daqList).ListKey) ?
                ((IDaqListImporter)daqList).ListKey : daqList.Name;

            uint eventNumber = 0;
            uint listNumber = 0;

            if (daqLists[0] is ICcpDaqList)
            {
                // The first list decides CCP or XCP for the whole search; the cast throws if
                // daqList is of the other protocol.
                eventNumber = ((ICcpDaqList)daqList).EventNumber;
                listNumber = ((ICcpDaqList)daqList).ListNumber;
            }
            else
            {
                eventNumber = ((IXcpDaqList)daqList).EventNo;
                listNumber = ((IXcpDaqList)daqList).ListNo;
            }

            // Without a usable name or key the result stays null, as it also does for an empty
            // input list.
            if (!string.IsNullOrEmpty(daqListName))
            {
                if (daqLists[0] is ICcpDaqList)
                {
                    foundDaqLists =
                        daqLists.FindAll(p => (((p is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)p).ListKey) ? ((IDaqListImporter)p).ListKey.Equals(daqListName) :
                                                          p.Name.Equals(daqListName)) &&
                                             ((ICcpDaqList)p).EventNumber == eventNumber &&
                                             ((ICcpDaqList)p).ListNumber == listNumber));
                }
                else
                {
                    foundDaqLists =
                        daqLists.FindAll(p => (((p is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)p).ListKey) ? ((IDaqListImporter)p).ListKey.Equals(daqListName) :
                                                          p.Name.Equals(daqListName)) &&
                                                          ((IXcpDaqList)p).EventNo == eventNumber &&
                                                          ((IXcpDaqList)p).ListNo == listNumber));
                }
            }

            return foundDaqLists;
        }
        /// <summary>
        /// Searches on a given DAQ-List for DAQ Lists on the same event number.
        /// </summary>
        /// <param name="daqList">DAQ-Lists (CCP or XCP)</param>
        /// <returns>DAQ Lists on the same event number.</returns>
        private IList<IDaqList> FindDaqListsByNameAndEventNumber(IDaqList daqList)
        {
            //Find list with the same name
            return FindDaqListsByNameAndEventNumberFromList(this.sortedDaqLists, daqList);
        }


        /// <summary>
        /// Searches on a given DAQ-List for DAQ Lists on the same event number.
        /// </summary>
        /// <param name="daqLists">DAQ lists</param>
        /// <param name="daqList">DAQ-Lists (CCP or XCP)</param>
        /// <returns>DAQ Lists on the same event number.</returns>
        public static IList<IDaqList> FindDaqListsByNameAndEventNumberFromList(List<IDaqList> daqLists, IDaqList daqList)
        {
            if (daqLists.Count < 1)
            {
                return new List<IDaqList>();
            }

            List<IDaqList> foundDaqLists = null;

            //Find list with the same name
            string daqListName = (daqList is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)daqList).ListKey) ?
                ((IDaqListImporter)daqList).ListKey : daqList.Name;
            uint eventNumber = daqLists[0] is ICcpDaqList ? ((ICcpDaqList)daqList).EventNumber : ((IXcpDaqList)daqList).EventNo;

            if (!string.IsNullOrEmpty(daqListName))
            {
                if (daqLists[0] is ICcpDaqList)
                {
                    foundDaqLists =
                        daqLists.FindAll(p => (((p is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)p).ListKey) ? ((IDaqListImporter)p).ListKey.Equals(daqListName) :
                                                          p.Name.Equals(daqListName)) && ((ICcpDaqList)p).EventNumber == eventNumber));
                }
                else
                {
                    foundDaqLists =
                        daqLists.FindAll(p => (((p is IDaqListImporter) && !string.IsNullOrEmpty(((IDaqListImporter)p).ListKey) ? ((IDaqListImporter)p).ListKey.Equals(daqListName) :
                                                          p.Name.Equals(daqListName)) && ((IXcpDaqList)p).EventNo == eventNumber));
                }
            }

            if (foundDaqLists == null)
            {
                foundDaqLists = new List<IDaqList>();
            }

            // When no list matches, the first list is returned, so callers always get at least one
            // entry from a non-empty input.
            if (foundDaqLists.Count < 1)           
            {
                //always return at least the same name event number daq list object
                foundDaqLists.Add(daqLists[0]);
            }
            
            return foundDaqLists;
        }
        #endregion // public methods

        #region private methods
        /// <summary>
        /// Searches the given CCP protocol for a matching calibration page with match the page extension and address of the imported signal.
        /// </summary>
        /// <param name="ccpProto">CCP protocol</param>
        /// <param name="ccpSignal">CCP signal</param>
        /// <returns>Found calibration page or null</returns>
        private ICcpCalibrationPage FindCalibrationPage(ICcpProtocol ccpProto, ImportedCcpSignal ccpSignal)
        {
            ICcpCalibrationPage calibrationPage = null;
            if (ccpProto.CalibrationPages != null)
            {
                ICcpCalibrationPage genericPage = null;
                foreach (ICcpCalibrationPage page in ccpProto.CalibrationPages)
                {
                    //Save generic page
                    if (page.PageNumber == 0)
                    {
                        genericPage = page;
                        continue;
                    }

                    // Use multiplication instead of bit shifting with (BitCount + 7) to have the same implicit cast warnings (see bug #7711)
                    uint signalSize = (uint)((ccpSignal.BitCount + 7) / 8 * (ccpSignal.ArrayIndex > 1 ? ccpSignal.ArrayIndex : 1));

                    // The whole signal must fit in the page, not just its start address. The sums
                    // are unsigned, so a page or signal near the top of the address range can wrap
                    // around and compare wrongly.
                    if (page.AddressExtension == ccpSignal.AddressExt &&
                        page.BaseAddress <= ccpSignal.Address &&
                        page.BaseAddress + page.PageLength >= ccpSignal.Address + signalSize)
                    {
                        // A working page that fits wins at once; otherwise the last fitting
                        // non-working page is kept.
                        if (page.MemoryType == MemorySegmentMemoryType.RAM)
                        {
                            return page;
                        }
                        else
                        {
                            calibrationPage = page;
                        }
                    }
                }

                // nothing found -> use generic page
                if (calibrationPage == null)
                {
                    calibrationPage = genericPage;
                }
            }

            return calibrationPage;
        }


        /// <summary>
        /// Searches the given XCP protocol for a matching calibration page with match the page extension and address of the imported signal.
        /// </summary>
        /// <param name="xcpProto">XCP protocol</param>
        /// <param name="xcpSignal">XCP signal</param>
        /// <returns>Found calibration page or null</returns>
        private IXcpCalibrationPage FindCalibrationPage(IXcpProtocol xcpProto, ImportedXcpSignal xcpSignal)
        {
            IXcpCalibrationPage calibrationPage = null;
            if (xcpProto.CalibrationPages != null)
            {
                IXcpCalibrationPage genericPage = null;
                foreach (IXcpCalibrationPage page in xcpProto.CalibrationPages)
                {
                    // Use multiplication instead of bit shifting with (BitCount + 7) to have the same implicit cast warnings (see bug #7711)
                    uint signalSize = (uint)((xcpSignal.BitCount + 7) / 8 * (xcpSignal.ArrayIndex > 1 ? xcpSignal.ArrayIndex : 1));

                    // Unlike the CCP search, the first fitting page of any memory type is taken,
                    // and page 0 can match directly; it is only the fallback when it does not fit.
                    if (page.AddressExtension == xcpSignal.AddressExt &&
                        page.BaseAddress <= xcpSignal.Address &&
                        page.BaseAddress + page.PageLength >= xcpSignal.Address + signalSize)
                    {
                        calibrationPage = page;
                        break;
                    }
                    //Save generic page
                    else if (page.PageNumber == 0)
                    {
                        genericPage = page;
                    }
                }

                // nothing found -> use generic page
                if (calibrationPage == null)
                {
                    calibrationPage = genericPage;
                }
            }

            return calibrationPage;
        }

        /// <summary>
        /// Sets sample rate on SIGNAL object if one is available.
        /// </summary>
        /// <param name="proto">Protocol</param>
        /// <param name="daqList">DAQ-List (CCP or XCP)</param>
        /// <param name="samplePeriod">SAMPLE_PERIOD</param>
        /// <returns><c>true</c> when sample period could be set</returns>
        private bool SetBestMatchingSampleRate(IProtocol proto, IDaqList daqList, double samplePeriod)
        {
            bool samplingRateSet = true;
            ProtocolTypes protocolType = ProtocolInterface2ProtocolType(proto);

            // The period is in milliseconds, so the rate in Hz is 1000 / period. Example: period 3
            // ms gives 333.3 Hz; if only [1,100] is supported, the rate becomes 100 Hz and the
            // period 10 ms. A period of 0 gives an infinite rate, which is clamped to the highest
            // MaxValue.
            double suggestedSampleRate = FindBestMatchingValueInRangeList(1000 / samplePeriod, this.supportedSampleRates[protocolType]);
            double suggestedSamplePeriod = 1000 / suggestedSampleRate;

            //Sample period not changed
            if (daqList.SampleInterval == suggestedSamplePeriod)
            {
                // Nothing is written when the list already has the suggested period; the result is
                // still false if the imported period had to be adjusted.
                return (suggestedSamplePeriod == samplePeriod);
            }

            try
            {
                if (daqList is IDaqListImporter)
                {
                    ((IDaqListImporter)daqList).SetSamplePeriod(suggestedSamplePeriod);
                }
                else
                {
                    daqList.SampleInterval = suggestedSamplePeriod;
                }

                // Exact double comparison: any rounding in 1000 / (1000 / period) counts as an
                // adjusted period and reports false.
                if (samplePeriod != suggestedSamplePeriod)
                {
                    samplingRateSet = false;
                }
            }
            catch
            {
                samplingRateSet = false;
            }

            return samplingRateSet;
        }

        /// <summary>
        /// Find suitable (next smaller or bigger) sample rate in a list of ranges for given sample rate
        /// </summary>
        /// <param name="sampleRate">Sample rate to find best matching number to</param>
        /// <param name="rangeList">List containing ranges of valid values</param>
        /// <returns>Best matching (smaller or bigger) number of list depending on given number</returns>
        public static double FindBestMatchingValueInRangeList(double sampleRate, IList<DoubleValueRange> rangeList)
        {
            // Starts at double.MinValue so the first range always moves it: a rate below every
            // range ends at the lowest MinValue, one above every range at the highest MaxValue. An
            // empty rangeList returns double.MinValue unchanged.
            double foundValue = double.MinValue;

            foreach (DoubleValueRange item in rangeList)
            {
                // A rate inside any range is kept exactly and ends the search; ranges checked
                // earlier may already have moved foundValue, but this overrides them.
                if (sampleRate >= item.MinValue && sampleRate <= item.MaxValue)
                {
                    foundValue = sampleRate;
                    break;
                }

                // While foundValue is still below the rate, it climbs to the nearest range edge
                // under the rate, or jumps to a MinValue above it. Once above the rate, it only
                // moves down toward the rate. Example: ranges [10,20] and [50,100] with rate 30
                // give 20 after the first range, then 50 after the second, so the result is the
                // first edge found above the rate.
                if (foundValue < sampleRate)
                {
                    if (sampleRate > item.MaxValue && foundValue < item.MaxValue)
                    {
                        foundValue = item.MaxValue;
                    }

                    if (foundValue < item.MinValue)
                    {
                        foundValue = item.MinValue;
                    }
                }
                else if (foundValue > sampleRate)
                {
                    if (sampleRate < item.MinValue && foundValue > item.MinValue)
                    {
                        foundValue = item.MinValue;
                    }

                    if (sampleRate < item.MaxValue && foundValue > item.MaxValue)
                    {
                        foundValue = item.MaxValue;
                    }
                }
            }

            return foundValue;
        }

        /// <summary>
        /// Find suitable (next smaller or bigger) sample rate for given sample rate
        /// </summary>
        /// <param name="sampleRate">Sample rate to find best matching number to</param>
        /// <returns>Best matching (smaller or bigger) number of sample lists depending on given number</returns>
        private double FindBestMatchingSampleRate(double sampleRate)
        {
            // Uses the ranges last stored by the protocol transfer, so it must run after
            // supportedProtocolSampleRates is set for the current protocol.
            return FindBestMatchingValueInRangeList(sampleRate, this.supportedProtocolSampleRates);
        }

        /// <summary>
        /// Sets the suggested sampling rate for a given interface signal.
        /// Sampling rate is set on best matching value for given sample rate. 
        /// If given sample rate cannot be set due to run time message is printed to log about it.
        /// </summary>
        /// <param name="signal">The signal</param>
        /// <param name="sampleRate">The sample rate</param>
        private void SetBestMatchingSampleRate(ISignal signal, double sampleRate)
        {
            // Zero or negative rates are skipped and leave the signal's rate unchanged.
            if (sampleRate <= 0)
            {
                return;
            }

            try
            {
                // The requested rate is tried first; only when the signal rejects it is a warning
                // logged and the nearest supported rate tried. A failure of that second attempt is
                // ignored.
                signal.SamplingRate = sampleRate;
            }
            catch
            {
                string msg = string.Format(Resources.WARNING_SAMPLE_RATE_NOT_SET_FOR_SIGNAL, signal.Name, sampleRate);

                this.FireErrorMessage(msg, MessageType.Warning);

                double suggestedSampleRate = this.FindBestMatchingSampleRate(sampleRate);

                try
                {
                    signal.SamplingRate = suggestedSampleRate;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets the suggested sampling rate for a given imported interface signal
        /// </summary>
        /// <param name="signal">The signal</param>
        /// <param name="sampleRate">The sample rate</param>
        /// <param name="cyclic">if set to <c>true</c> [cyclic]</param>
        private void SetBestMatchingSampleRate(IImportedSignal signal, double sampleRate, bool cyclic)
        {
            // Rates are only accepted on cyclic signals, so a non-cyclic signal is made cyclic for
            // the setter and then given the passed cyclic value back, even when the setter throws.
            if (signal.Cyclic)
            {
                this.SetBestMatchingSampleRate(signal, sampleRate);
            }
            else
            {
                try
                {
                    signal.Cyclic = true;
                    this.SetBestMatchingSampleRate(signal, sampleRate);
                }
                finally
                {
                    signal.Cyclic = cyclic;
                }
            }
        }

        /// <summary>
        /// Sets the name of the protocol with given file name
        /// </summary>
        /// <param name="proto">Protocol object to set name for</param>
        /// <param name="fileName">File name (expected to be a name)</param>
        private void SetProtocolName(IProtocol proto, string fileName)
        {
            // Only the last extension is cut: "ecu.v2.a2l" becomes "ecu.v2". A leading dot, as in
            // ".a2l", is kept because lastDot must be above 0.
            int lastDot = fileName.LastIndexOf('.');
            var protocolName = lastDot > 0 ? fileName.Remove(lastDot) : fileName;
            try
            {
                proto.Name = protocolName;
            }
            catch (Exception ex)
            {
                // proto.Name here is the name still in place after the failed setter, shown next
                // to the wanted one.
                string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_PROTOCOL_NAME, protocolName, proto.Name, ex.Message);
                this.FireErrorMessage(msg, MessageType.Warning);
            }
        }

        /// <summary>
        /// Validates if the data type matches the address alignment of the signal and fires an appropriate warning
        /// </summary>
        /// <param name="address">Address to validate</param>
        /// <param name="importedSignal">Signal to validate Address against</param>
        private void ValidateAddressAlignment(uint address, ImportedSignalBase importedSignal)
        {
            // Size is in whole bytes, so 9 to 16 bits count as 16-bit. Only 2, 4 and 8 byte
            // signals are checked; other sizes never warn.
            int size = (importedSignal.BitCount + 7) / 8;
            string text = string.Empty;

            switch (size)
            {
                case 2:
                    if ((address % 2) != 0)
                    {
                        text = string.Format(Resources.WARNING_UNUSUAL_ADDRESS_FOR_16_BIT_SIGNAL, importedSignal.Name);
                    }

                    break;

                case 4:
                    if ((address % 4) != 0)
                    {
                        text = string.Format(Resources.WARNING_UNUSUAL_ADDRESS_FOR_32_BIT_SIGNAL, importedSignal.Name);
                    }

                    break;

                case 8:
                    if ((address % 8) != 0)
                    {
                        text = string.Format(Resources.WARNING_UNUSUAL_ADDRESS_FOR_64_BIT_SIGNAL, importedSignal.Name);
                    }

                    break;

                case 1:
                case 3:
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(text))
            {
                this.FireErrorMessage(text, MessageType.Warning, true);
            }
        }


        /// <summary>
        /// Transfers the gmlan protocol of an imported LDF file to gmlan protocol.
        /// </summary>
        /// <param name="importedGmLanProto">Imported GMLAN protocol</param>
        /// <param name="ecu">ECU</param>
        /// <param name="removeMissingJobsAndSignals">if set to <c>true</c> [remove missing jobs and signals].</param>
        /// <param name="configViaDaqList">if set to <c>true</c> [config via daq list].</param>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void TransferGmLanProtocolToModel(IGmLanProtocol importedGmLanProto, IEcu ecu, bool removeMissingJobsAndSignals, bool configViaDaqList, bool sync)
        {
            IGmLanProtocol protocol = null;
            if (ecu.Protocols != null)
            {
                foreach (IProtocol proto in ecu.Protocols)
                {
                    if (proto is IGmLanProtocol)
                    {
                        protocol = (IGmLanProtocol)proto;
                        break;
                    }
                }
            }

            bool protoHasSignals = false;

            // Only signals ticked in the import dialog count; an unticked protocol is removed from
            // the ECU only if removeMissingJobsAndSignals is set, otherwise the model is left as
            // it is.
            foreach (ITransmissionClass transmissionClass in importedGmLanProto.TransmissionClassList)
            {
                foreach (ISignal signal in transmissionClass.GetSignalList())
                {
                    if (((IImportDialogSignal)signal).Selected)
                    {
                        protoHasSignals = true;
                        break;
                    }
                }

                if (protoHasSignals)
                {
                    break;
                }
            }

            // Protocol has no signals
            if (!protoHasSignals)
            {
                if (protocol != null)
                {
                    // Remove the synchronized container with all its items and connector references if desired
                    if (removeMissingJobsAndSignals)
                    {
                        ecu.RemoveProtocol(protocol);
                    }
                }

                return;
            }

            if (protocol == null)
            {
                // A newly created protocol always takes every imported setting, so sync is forced
                // on.
                protocol = Factory.CreateGmLanProtocol(ecu);
                if (protocol == null)
                {
                    throw new ApplicationException(string.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_GMLAN));
                }

                this.SetProtocolName(protocol, ecu.A2LFile);

                ecu.AddProtocol(protocol);

                sync = true;
            }

            if (sync)
            {
                protocol.AddressingMode = importedGmLanProto.AddressingMode;

                // Set Baudrate to valid value
                if (importedGmLanProto.Baudrate > 0)
                {
                    try
                    {
                        protocol.Baudrate = importedGmLanProto.Baudrate;
                    }
                    catch
                    {
                        string msg = string.Format(Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, importedGmLanProto.Baudrate);
                        this.FireErrorMessage(msg, MessageType.Warning);
                    }
                }

                // Set sample point
                if (importedGmLanProto.SamplePoint > 0)
                {
                    protocol.SamplePoint = importedGmLanProto.SamplePoint;
                }

                protocol.ExtResponseTimeoutMs = importedGmLanProto.ExtResponseTimeoutMs;
                protocol.MemoryAddressSizeInBytes = importedGmLanProto.MemoryAddressSizeInBytes;
                protocol.Mode = importedGmLanProto.Mode;
                protocol.NoMissingResponseForReInit = importedGmLanProto.NoMissingResponseForReInit;
                protocol.PhysicalRequestCanId = importedGmLanProto.PhysicalRequestCanId;
                protocol.RequestDelayMs = importedGmLanProto.RequestDelayMs;
                protocol.ResponseTimeoutMs = importedGmLanProto.ResponseTimeoutMs;
                protocol.UsdtResponseCanId = importedGmLanProto.UsdtResponseCanId;
                protocol.UudtResponseCanId = importedGmLanProto.UudtResponseCanId;
                protocol.Version = importedGmLanProto.Version;
                protocol.FreePidRangeMin = importedGmLanProto.FreePidRangeMin;
                protocol.FreePidRangeMax = importedGmLanProto.FreePidRangeMax;
                protocol.FreeDpidRangeMin = importedGmLanProto.FreeDpidRangeMin;
                protocol.FreeDpidRangeMax = importedGmLanProto.FreeDpidRangeMax;
            }

            ProtocolTypes protocolType = ProtocolInterface2ProtocolType(protocol);

            // Without any supported-rate table, a very wide range is used, so nearly any positive
            // rate is accepted as is. With a table, the protocol type must be present in it, or
            // the lookup throws.
            this.supportedProtocolSampleRates = this.supportedSampleRates.Count > 0 ?
                this.supportedSampleRates[protocolType] :
                new List<DoubleValueRange> { new DoubleValueRange(0.000001, 1000000000) };

            // Transmission classes are set up before signals are transferred.
            foreach (ITransmissionClass transmissionClass in importedGmLanProto.TransmissionClassList)
            {
                this.TransferTransmissionClassToModel(transmissionClass, protocol, sync);
            }

            // Transfer imported signals
            this.TransferSignals(protocol, removeMissingJobsAndSignals, configViaDaqList, sync);
        }

        /// <summary>
        /// Transfers the imported transmission class to transmission class object.
        /// </summary>
        /// <param name="importedTransmissionClass">Imported TransmissionClass</param>
        /// <param name="gmLanProto">GMLAN protocol</param>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void TransferTransmissionClassToModel(ITransmissionClass importedTransmissionClass, IGmLanProtocol gmLanProto, bool sync)
        {
            // Diagnostic classes are never copied to the model.
            if (importedTransmissionClass.TransmissionCategory == TransmissionCategory.NotAssigned)
            {
                return;
            }

            ITransmissionClass transmissionClass = null;
            if (gmLanProto.TransmissionClassList != null)
            {
                // Matching is by category only, so at most one existing class per category is
                // updated.
                foreach (ITransmissionClass item in gmLanProto.TransmissionClassList)
                {
                    if (item.TransmissionCategory == importedTransmissionClass.TransmissionCategory)
                    {
                        transmissionClass = item;
                        break;
                    }
                }
            }

            bool samplingRateSet = true;

            if (transmissionClass == null)
            {
                transmissionClass = Factory.CreateGmLanTransmissionClass(importedTransmissionClass.TransmissionCategory);
                // A new class gets its rate before it is added to the protocol. Because sync is
                // then forced on, the rate is set a second time below for non-event classes.
                samplingRateSet = this.SetBestMatchingSampleRate(gmLanProto, transmissionClass, importedTransmissionClass.RequestRate);
                gmLanProto.AddTransmissionClass(transmissionClass);
                sync = true;
            }

            if (sync)
            {
                try
                {
                    transmissionClass.Name = importedTransmissionClass.Name;
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_DAQ_LIST_NAME, importedTransmissionClass.Name, transmissionClass.Name, ex.Message);
                    this.FireErrorMessage(msg, MessageType.Warning);
                }

                // Polling classes have no periodic rate, so a rate set for a new polling class during
                // creation is kept and a failed rate still logs a note.
                if (transmissionClass.TransmissionCategory != TransmissionCategory.Polling)
                {
                    samplingRateSet = this.SetBestMatchingSampleRate(gmLanProto, transmissionClass, importedTransmissionClass.RequestRate);
                }

                if (!samplingRateSet)
                {
                    string msg = string.Format(Resources.WARNING_SAMPLE_RATE_NOT_SET_FOR_DAQ_LIST, transmissionClass.Name, importedTransmissionClass.RequestRate);
                    this.FireErrorMessage(msg, MessageType.Info);
                }
            }
        }

        /// <summary>
        /// Sets sample rate on SIGNAL object if one is available.
        /// </summary>
        /// <param name="proto">Protocol</param>
        /// <param name="transmissionClass">Transmission class</param>
        /// <param name="requestRate">Transmission class request rate</param>
        /// <returns><c>true</c> when sample period could be set</returns>
        private bool SetBestMatchingSampleRate(IProtocol proto, ITransmissionClass transmissionClass, int requestRate)
        {
            bool samplingRateSet = true;

            // The request rate is treated as a period in ms. Example: 3 ms with a 100 Hz maximum
            // gives 10 ms; a rate of 0 gives an infinite value that is clamped like in the DAQ
            // list overload.
            double suggestedSampleRate = FindBestMatchingSampleRate(1000d / requestRate);
            double suggestedSamplePeriod = 1000d / suggestedSampleRate;
            // The period is rounded to whole ms because RequestRate is an int, so a suggested 2.5
            // ms becomes 3 ms (banker's rounding turns 2.5 into 2) and is reported as changed.
            int suggestedRequestRate = (int)Math.Round(suggestedSamplePeriod);
            
            try
            {
                transmissionClass.RequestRate = suggestedRequestRate;

                if (requestRate != suggestedRequestRate)
                {
                    samplingRateSet = false;
                }
            }
            catch
            {
                samplingRateSet = false;
            }

            return samplingRateSet;
        }
        #endregion //private methods
    }
}
