using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;


using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Import handler without UI dependency. Imports signals to model.
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {

        #region ImportToModel from ImportHandler

        #region CCP

        private void TransferCcpProtocolToModel(ICcpProtocol importedCcpProto, IEcu ecu, bool removeUnselectedSignals, bool configViaDaqList, bool sync)
        {
            ICcpProtocol ccpProto = null;
            if (ecu.Protocols != null)
            {
                foreach (IProtocol proto in ecu.Protocols)
                {
                    if (proto is ICcpProtocol)
                    {
                        ccpProto = (ICcpProtocol)proto;
                        break;
                    }
                }
            }
            // When synchronizing, a node without a CCP protocol is left untouched. Only the
            // non-sync path may create a protocol further down.
            if (sync && ccpProto == null)
            {
                //destination node has no CCP protocol or was not chosen -> nothing to be done
                return;
            }

            bool atLeastOneDaqOrCalPageSelected = false;
            foreach (ICcpDaqList daqList in importedCcpProto.DaqLists)
            {
                foreach (ISignal signal in daqList.GetSignalList())
                {
                    if (((IImportDialogSignal)signal).Selected)
                    {
                        atLeastOneDaqOrCalPageSelected = true;
                        break;
                    }
                }
                if (atLeastOneDaqOrCalPageSelected)
                {
                    break;
                }
            }
            if (importedCcpProto.CalibrationPages != null)
            {
                foreach (ICcpCalibrationPage calPage in importedCcpProto.CalibrationPages)
                {
                    foreach (ISignal signal in calPage.GetSignalList())
                    {
                        if (((IImportDialogSignal)signal).Selected)
                        {
                            atLeastOneDaqOrCalPageSelected = true;
                            break;
                        }
                    }
                }
            }
            // Nothing selected means the protocol gets no content. It is removed only when
            // removeUnselectedSignals is set, otherwise the existing protocol stays as it is.
            if (!atLeastOneDaqOrCalPageSelected)
            {
                //destination node has a CCP protocol but no DAQ list or CAL page was selected for import
                if (ccpProto != null)
                {
                    if (removeUnselectedSignals)
                    {
                        //remove protocol from node
                        ecu.RemoveProtocol(ccpProto);
                    }
                }
                //nothing to be done otherwise
                return;
            }

            //now that we are sure that something needs to be transferred, we can create/change CCP protocol:
            bool ccpCreated = false;
            if (ccpProto == null)
            {
                //create new node
                ccpProto = Factory.CreateCcpProtocol(ecu);
                if (ccpProto == null)
                {
                    throw new ApplicationException(string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_CCP));
                }
                SetProtocolName(ccpProto, ecu.A2LFile);
                ccpProto.SeedAndKeyFilename = importedCcpProto.SeedAndKeyFilename;
                ccpProto.OptionalCmdList = importedCcpProto.OptionalCmdList;
                ecu.AddProtocol(ccpProto);
                // A newly created protocol forces sync, so the bus settings below and the DAQ list
                // transfer treat it as fully synchronized.
                sync = true;
                ccpCreated = true;
            }
            if (sync)
            {
                // A zero or negative Baudrate, SamplePoint or Sjw in the import counts as "not
                // given" and keeps the current value. The remaining settings are always
                // overwritten.
                if (importedCcpProto.Baudrate > 0)
                {
                    ccpProto.Baudrate = importedCcpProto.Baudrate;
                }
                if (importedCcpProto.SamplePoint > 0)
                {
                    ccpProto.SamplePoint = importedCcpProto.SamplePoint;
                }
                if (importedCcpProto.Sjw > 0)
                {
                    ccpProto.Sjw = importedCcpProto.Sjw;
                }
                ccpProto.ByteOrder = importedCcpProto.ByteOrder;
                ccpProto.BytesOnly = importedCcpProto.BytesOnly;
                ccpProto.CRO = importedCcpProto.CRO;
                ccpProto.DTO = importedCcpProto.DTO;
                ccpProto.OptionalCmdList = importedCcpProto.OptionalCmdList;
                ccpProto.SeedAndKeyFilename = importedCcpProto.SeedAndKeyFilename;
                ccpProto.StationID = importedCcpProto.StationID;
                ccpProto.Version = importedCcpProto.Version;
                ccpProto.AddrExtensionType = importedCcpProto.AddrExtensionType;
                ccpProto.MaxBusLoad = importedCcpProto.MaxBusLoad;
            }

            //transfer DAQ list contents
            foreach (ICcpDaqList daqList in importedCcpProto.DaqLists)
            {
                // DAQ lists are transferred before the key maps are built, so the maps describe
                // the protocol after the transfer.
                TransferCcpDaqListToModel(daqList, ccpProto, sync);
            }

            SetProgressStatus(string.Format(Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, Properties.Resources.PROTOCOL_NAME_CCP));

            //build up mapping between unique signal keys and list of signal instances:
            Dictionary<string, List<IArraySignal>> newSignalList = new Dictionary<string, List<IArraySignal>>();
            // newSignalList and newSignalListTyped start with the same keys. The typed map loses
            // every key the dialog knows, so what remains in it are model signals absent from the
            // import.
            Dictionary<string, List<ICcpSignal>> newSignalListTyped = new Dictionary<string, List<ICcpSignal>>();
            foreach (ICcpDaqList daqList in ccpProto.DaqLists)
            {
                foreach (ICcpSignal signal in daqList.GetSignalList())
                {
                    if (newSignalList.ContainsKey(signal.SignalKey))
                    {
                        newSignalList[signal.SignalKey].Add(signal);
                        newSignalListTyped[signal.SignalKey].Add(signal);
                    }
                    else
                    {
                        List<IArraySignal> tempList = new List<IArraySignal>() { signal };
                        newSignalList.Add(signal.SignalKey, tempList);
                        newSignalListTyped.Add(signal.SignalKey, new List<ICcpSignal>() { signal });
                    }
                }
            }
            if (ccpProto.CalibrationPages != null)
            {
                foreach (ICcpCalibrationPage calPage in ccpProto.CalibrationPages)
                {
                    foreach (ICcpSignal signal in calPage.GetSignalList())
                    {
                        if (newSignalList.ContainsKey(signal.SignalKey))
                        {
                            newSignalList[signal.SignalKey].Add(signal);
                            newSignalListTyped[signal.SignalKey].Add(signal);
                        }
                        else
                        {
                            List<IArraySignal> tempList = new List<IArraySignal>() { signal };
                            newSignalList.Add(signal.SignalKey, tempList);
                            newSignalListTyped.Add(signal.SignalKey, new List<ICcpSignal>() { signal });
                        }
                    }
                }
            }

            List<IImportDialogSignal> signalsToProcess = new List<IImportDialogSignal>();
            foreach (IImportDialogSignal dialogSignal in signalList.AllSignals)
            {
                if (dialogSignal is ICcpSignal)
                {
                    string key = ((ICcpSignal)dialogSignal).SignalKey;
                    List<IArraySignal> nodeSignalsOfSameKey;
                    if (newSignalList.TryGetValue(key, out nodeSignalsOfSameKey))
                    {
                        // From here on, this key no longer counts as missing from the import.
                        newSignalListTyped.Remove(key);
                        List<ICcpSignal> propsToBeRemoved = new List<ICcpSignal>();
                        bool? newSplitArrayState = dialogSignal.SplitArray;
                        foreach (ICcpSignal signal in nodeSignalsOfSameKey)
                        {
                            if (!dialogSignal.Selected)
                            {
                                propsToBeRemoved.Add(signal);
                            }
                            else if (signal.ArrayIndex >= 0) //it is either a regular signal or an array signal
                            {
                                if (!newSplitArrayState.HasValue) //setting of dialogSignal does not match to be array signal
                                {
                                    propsToBeRemoved.Add(signal);
                                }
                                else if (newSplitArrayState == false && signal.ArrayIndex > 0)
                                {
                                    propsToBeRemoved.Add(signal);
                                }
                            }
                        }

                        foreach (ICcpSignal existingSignal in propsToBeRemoved)
                        {
                            if (removeUnselectedSignals) //implicitly regards array signals
                            {
                                if (existingSignal.SignalType == Shared.Types.ImportedSignalType.Characteristic)
                                {
                                    ((ICcpCalibrationPage)existingSignal.Parent).RemoveSignal(existingSignal, false);
                                }
                                else //DAQ value
                                {
                                    ((ICcpDaqList)existingSignal.Parent).RemoveSignal(existingSignal, false);
                                }
                            }
                            // Unselected signals leave the matching list even when they stay in
                            // the model. That way they are not reused as existing signals during
                            // the transfer below.
                            nodeSignalsOfSameKey.Remove(existingSignal);
                        }
                        // An empty list drops the key, so the selected dialog signal is added
                        // fresh instead of updating an old instance.
                        if (nodeSignalsOfSameKey.Count < 1)
                        {
                            newSignalList.Remove(key); //all old signals were not used and removed -> new signal(s) must be added
                        }
                    }
                    if (dialogSignal.Selected)
                    {
                        signalsToProcess.Add(dialogSignal);
                    }
                    //remainder of newSignalList (i.e. that has not been found in new signal list) is hanled in next step over
                }
            }

            //sort signalsToProcess according to order of csv file:
            signalsToProcess.Sort(delegate (IImportDialogSignal s1, IImportDialogSignal s2)
                    {
                        // Orders by DaqListInsertionIndex, the row order of the CSV. List.Sort is
                        // not stable, so signals with equal indices may end up in any order.
                        return s1.DaqListInsertionIndex == s2.DaqListInsertionIndex ? 0 : ((s1.DaqListInsertionIndex < s2.DaqListInsertionIndex) ? -1 : 1);
                    }
            );
            //handle unknown signals found in model node
            foreach (KeyValuePair<String, List<ICcpSignal>> pair in newSignalListTyped)
            {
                List<ICcpSignal> nodeSignals = pair.Value;

                // KeepSignals and RemoveMissingSignals behave the same when removeUnselectedSignals is set: only
                // inactive signals are removed and active ones are kept.
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals) //i.e. implicitly on, whenever csv with header is treated
                        {
                            //remove signals missing within csv (and not yet removed within dialog):
                            foreach (ICcpSignal nodeSignal in nodeSignals)
                            {
                                if (!nodeSignal.Active)
                                {
                                    if (nodeSignal.Parent is ICcpCalibrationPage)
                                    {
                                        ((ICcpCalibrationPage)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                    }
                                    else
                                    {
                                        ((ICcpDaqList)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                    }
                                }
                            }
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        // DisableMissingSignals acts here only without removeUnselectedSignals. With it, missing
                        // signals are disabled in the final loop instead.
                        if (!removeUnselectedSignals)
                        {
                            //deactivate signals missing within csv:
                            foreach (ICcpSignal nodeSignal in nodeSignals)
                            {
                                nodeSignal.Active = false;
                            }
                        }
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (removeUnselectedSignals) //i.e. implicitly on, whenever csv with header is treated
                        {
                            //remove signals missing within csv (and not yet removed within dialog):
                            foreach (ICcpSignal nodeSignal in nodeSignals)
                            {
                                if (!nodeSignal.Active)
                                {
                                    if (nodeSignal.Parent is ICcpCalibrationPage)
                                    {
                                        ((ICcpCalibrationPage)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                    }
                                    else
                                    {
                                        ((ICcpDaqList)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            //remove signals missing within csv instead of deactivating them:
                            foreach (ICcpSignal nodeSignal in nodeSignals)
                            {
                                if (nodeSignal.Parent is ICcpCalibrationPage)
                                {
                                    ((ICcpCalibrationPage)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                }
                                else
                                {
                                    ((ICcpDaqList)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                }
                            }
                        }
                        break;
                }

                // Keys handled here are dropped from newSignalList, so the final missing-signal
                // loop does not process them a second time.
                newSignalList.Remove(pair.Key); //do not repeatedly try to adapt signals with same signal key (key is unique for array signals -> signals were handled completely above)
            }
            if (removeUnselectedSignals && sync && !ccpCreated)
            {
                List<ICcpDaqList> daqListsToBeRemoved = new List<ICcpDaqList>();
                foreach (ICcpDaqList daqList in ccpProto.DaqLists)
                {
                    // Only lists with DaqType NotAssigned that have no counterpart in the import
                    // are removed. A freshly created protocol is skipped because all of its lists
                    // came from the import.
                    if (FindMatchingCcpDaqList(daqList, importedCcpProto.DaqLists) == null && daqList.DaqType == DaqType.NotAssigned)
                    {
                        daqListsToBeRemoved.Add(daqList);
                    }
                }
                foreach (ICcpDaqList daqListToBeRemoved in daqListsToBeRemoved)
                {
                    ccpProto.RemoveDaqList(daqListToBeRemoved);
                }
            }

            // sortedDaqLists is rebuilt from every list of the protocol, including lists that
            // existed before this import.
            sortedDaqLists.Clear(); //it is not assured that there are not other daq lists which existed before (e.g. if removeUnselectedSignals is disabled or if no signals ccp lacked signals which have already been handled above)
            foreach (IDaqList daqList in ccpProto.DaqLists)
            {
                AddDaqList(daqList);
            }
            SortDaqLists();

            //configure Cal page
            if (importedCcpProto.CalibrationPages != null)
            {
                foreach (ICcpCalibrationPage calPage in importedCcpProto.CalibrationPages)
                {
                    ICcpCalibrationPage nodeCalPage = null;

                    if (ccpProto.CalibrationPages != null)
                    {
                        foreach (ICcpCalibrationPage nodeCalPageIt in ccpProto.CalibrationPages)
                        {
                            if (nodeCalPageIt.PageNumber == calPage.PageNumber)
                            {
                                nodeCalPage = nodeCalPageIt;
                                break;
                            }
                        }
                    }

                    // A page is kept only if at least one of its imported signals is Active.
                    // Otherwise an existing page with the same PageNumber is removed.
                    bool atLeastOneSelected = false;
                    foreach (ISignal signal in calPage.GetSignalList())
                    {
                        if (signal.Active)
                        {
                            atLeastOneSelected = true;
                            break;
                        }
                    }

                    if (!atLeastOneSelected)
                    {
                        //nothing to be done for this page
                        if (nodeCalPage != null)
                        {
                            //remove page if existing
                            ccpProto.CalibrationPages.Remove(nodeCalPage);
                        }
                        continue;
                    }

                    // Pages are matched by PageNumber alone. A new page takes every attribute from
                    // the imported page.
                    if (nodeCalPage == null)
                    {
                        nodeCalPage = Factory.CreateCcpCalibrationPage();
                        ccpProto.AddCalibrationPage(nodeCalPage);
                    }

                    nodeCalPage.AddressExtension = calPage.AddressExtension;
                    nodeCalPage.BaseAddress = calPage.BaseAddress;
                    nodeCalPage.Name = calPage.Name;
                    nodeCalPage.PageLength = calPage.PageLength;
                    nodeCalPage.PageNumber = calPage.PageNumber;
                    nodeCalPage.MemoryType = calPage.MemoryType;
                }
            }

            //add or clone new signals to/over ccpProto's DaqLists:
            int signalCount = 0;
            foreach (IImportDialogSignal dialogSignal in signalsToProcess)
            {
                //these are the newly found signals (incl. new array size), handle/transfer one by one:
                ImportedCcpSignal indialSignal = dialogSignal as ImportedCcpSignal;
                if (indialSignal != null)
                {

                    // Only ArrayIndex above 1 is handled as an array, so a value of 1 goes through
                    // the plain signal path.
                    if (indialSignal.ArrayIndex > 1)
                    {
                        if (indialSignal.SplitArray == true) //csv import
                        {
                            //hanlding of selection of specific array items (CSV import)
                            Dictionary<int, String> indicesOfInterest;
                            indicesOfInterest = GetSignalArrayIndicesToImport(sync, newSignalList, indialSignal);
                            bool spreadOverDaqLists = false;
                            ICcpDaqList firstDaqList = null;
                            List<IArraySignal> existArraySignals;
                            // spreadOverDaqLists becomes true as soon as existing elements of this
                            // key sit in more than one DAQ list. Calibration page parents are
                            // ignored for this check.
                            if (newSignalList.TryGetValue(indialSignal.SignalKey, out existArraySignals)) //could only be false if protocol synchronization is disabled
                            {
                                foreach (IArraySignal existArraySignal in existArraySignals)
                                {
                                    ICcpDaqList existParent = existArraySignal.Parent as ICcpDaqList;
                                    if (existParent != null)
                                    {
                                        if (firstDaqList == null)
                                        {
                                            firstDaqList = existParent;
                                        }
                                        else if (firstDaqList != existParent)
                                        {
                                            spreadOverDaqLists = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            foreach (KeyValuePair<int, String> kvp in indicesOfInterest)
                            {
                                TransferCcpArraySignalToModel(indialSignal, kvp.Key, kvp.Value, ccpProto, newSignalList, configViaDaqList, sync, spreadOverDaqLists);
                            }
                        }
                        else
                        {
                            // An unsplit array is transferred as a single item with index 0 and no
                            // name.
                            TransferCcpArraySignalToModel(indialSignal, 0, String.Empty, ccpProto, newSignalList, configViaDaqList, sync, false);
                        }
                        // The CSV index selection is consumed here, so a later pass over the same
                        // signal starts with an empty list.
                        indialSignal.CsvArrayIndexList.Clear();
                    }
                    else
                    {
                        TransferCcpSignalToModel(indialSignal, ccpProto, newSignalList, configViaDaqList, sync);
                    }

                    signalCount++;
                    // The progress bar advances once per SIGNALS_PER_PROGRESS_STEP_TRANSFER
                    // signals. Any remainder below that count adds no step.
                    if (signalCount % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                    {
                        PerformStep();
                    }
                }
            }

            // Keys still present in newSignalList were not matched by any transferred signal. With
            // KeepSignals they stay unchanged.
            if (removeUnselectedSignals && newSignalList.Count > 0 && missingSignalHandling != MissingSignalHandling.KeepSignals)
            {
                foreach (KeyValuePair<String, List<IArraySignal>> pair in newSignalList)
                {
                    foreach (ICcpSignal nodeSignal in pair.Value)
                    {
                        switch (missingSignalHandling)
                        {
                            case MissingSignalHandling.DisableMissingSignals:
                                nodeSignal.Active = false;
                                break;
                            case MissingSignalHandling.RemoveMissingSignals:
                                if (nodeSignal.Parent is ICcpCalibrationPage)
                                {
                                    ((ICcpCalibrationPage)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                }
                                else
                                {
                                    ((ICcpDaqList)nodeSignal.Parent).RemoveSignal(nodeSignal, false);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up signal.SignalKey and takes every CCP instance out of the list, and out of the
        /// map once the list is empty. A second call with the same key therefore returns null.
        /// </summary>
        protected static ISignal FindCcpSignalInModel(IImportDialogSignal signal, IDictionary<String, List<ISignal>> oldSignalList, out bool isArraySignal)
        {
            isArraySignal = false;
            string key = signal.SignalKey;
            List<ISignal> nodeSignals;

            if (!oldSignalList.TryGetValue(key, out nodeSignals))
            {
                return null;
            }

            // find matching signal or clones thereof
            List<ISignal> foundSignals = new List<ISignal>();
            ISignal first = null;
            foreach (ISignal nodeSignal in nodeSignals)
            {
                ICcpSignal ccpSignal = nodeSignal as ICcpSignal;
                if (ccpSignal == null)
                {
                    continue;
                }
                foundSignals.Add(ccpSignal);
                if (first == null)
                {
                    first = nodeSignal;
                }
                // isArraySignal is set if any instance has an ArrayIndex above 0. The method
                // returns the first CCP instance in list order.
                if (ccpSignal.ArrayIndex > 0)
                {
                    isArraySignal = true;
                }
            }
            foreach (ISignal signalToRemove in foundSignals)
            {
                nodeSignals.Remove(signalToRemove);
            }
            if (nodeSignals.Count < 1)
            {
                oldSignalList.Remove(key);
            }

            return first;
        }

        #endregion


        #endregion

        /// <summary>
        /// Splits one semicolon-separated line. In CSV mode, a line such as: a; "x""y" ;3 gives
        /// "a", x"y and 3.0, where numbers become doubles parsed with the invariant culture.
        /// </summary>
        public static List<Object> TokenizeLine(String entry, bool labFormat)
        {
            // TrimStart with an empty char array trims whitespace, so lab lines keep trailing
            // spaces while CSV lines are trimmed on both ends.
            entry = labFormat ? entry.TrimStart(new char[] { }) : entry.Trim(); //remove leading whitespaces for simpler comparisons (important for lab files)
            if (string.IsNullOrEmpty(entry))
            {
                return new List<object>(); //tokenizer may have been called unecessarily -> return empty list
            }
            // A line holding only ";" yields two empty strings. Any other single character is
            // returned as it is.
            if (entry.Length < 2)
            {
                if (entry[0] == ';')
                {
                    return new List<object>() { String.Empty, String.Empty }; //required as a workaround for mis-interpreation tb41
                }
                else
                {
                    return new List<object>() { entry };
                }
            }

            List<Object> retList = new List<object>();
            while (!string.IsNullOrEmpty(entry))
            {
                Int32 index = entry.IndexOf('"', 0); //index is relative to entry string start
                if (index == 0) //this new value starts with a quote, search for consecutive quote
                {
                    Boolean foundConsecutiveQuote = false;
                    while (true)
                    {
                        index = entry.IndexOf('"', index + 1);
                        // With no closing quote, everything after the opening quote becomes the
                        // last value, semicolons included.
                        if (index < 0) //already at end of string without matching second quote -> there are delimiter semicolons to terminate this entry
                        {
                            break;
                        }
                        else if (entry.Length > index + 1 && entry[index + 1].Equals('\"'))
                        {
                            index++; //skip second of quote (i.e. next search starts after the quote)
                        }
                        else //assume quote has been found
                        {
                            foundConsecutiveQuote = true;
                            break;
                        }
                    } //end of fetching sub entry between first two consecutive quotes
                    String currentEntry;
                    if (foundConsecutiveQuote)
                    {
                        currentEntry = entry.Remove(index).Remove(0, 1); //first quote was never found (requires user to use consecutive quotes if there is a quote within strings)
                        // Text between the closing quote and the next semicolon is dropped.
                        entry = entry.Remove(0, index + 1).Trim();
                        index = entry.IndexOf(';', 0);
                        if (index >= 0)
                        {
                            entry = entry.Remove(0, index + 1).Trim();
                            if (string.IsNullOrEmpty(entry))
                            {
                                // A trailing ";" after a quoted value still promises one more
                                // column. The single space is then read as an empty value.
                                entry = " "; //we still know that the current entry requried more columns -> append an empty one
                            }
                        }
                        else
                        {
                            entry = entry.Trim();
                        }
                    }
                    else //this is the last entry (probably no csv but just user text for "lab" param files)
                    {
                        currentEntry = entry.Remove(0, 1); //remove starting quote (entry must not be evaluated in case "isLab" is set)
                        entry = String.Empty; //reached end - nothing left to process
                    }

                    //quotes are an exception and must be adapted after all that work
                    index = 0;
                    // Removes the first quote of each remaining pair, turning "" into ". Any
                    // single quote is removed as well.
                    while (index >= 0 && index < currentEntry.Length)
                    {
                        index = currentEntry.IndexOf('"', index);
                        if (index >= 0)
                        {
                            currentEntry = currentEntry.Remove(index, 1);
                            index++; //start right behind the second quote
                        }
                    }
                    retList.Add(currentEntry);
                }
                else //there are no users quotes and therefore, regular semicolon delimiters and a single entry may be extracted conveniently:
                {
                    index = entry.IndexOf(';', 0);
                    // Lab values are not trimmed and never parsed as numbers, so they always stay
                    // strings.
                    if (labFormat) //lab parameters use an extra line without linebreak -> last entry cannot use trimming
                    {
                        String currentStringEntry = index >= 0 ? entry.Remove(index) : entry;
                        entry = index >= 0 ? entry.Remove(0, index + 1) : String.Empty;
                        retList.Add(currentStringEntry);
                    }
                    else //for CSV files trimming is important to have most portable format
                    {
                        String currentEntry = index >= 0 ? entry.Remove(index).Trim() : entry.Trim();
                        entry = index >= 0 ? entry.Remove(0, index + 1).Trim() : String.Empty; //remove till the start of remaining, trimmed string (if there was no ';', remove the entire entry)

                        double result;
                        // Integers are stored as doubles too, for example "12" gives 12.0. Callers
                        // must not expect Int32 tokens.
                        if (Double.TryParse(currentEntry, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out result)) //assume double or integer
                        {
                            retList.Add(result); //crosscheck with result of all types parser not possible; let's force integers to doubles..
                        }
                        else
                        {
                            retList.Add(currentEntry); //string
                        }
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// The StreamReader disposes the stream passed in, so the caller cannot read it again
        /// afterwards. Encoding falls back to the system default unless a byte order mark is found.
        /// </summary>
        public static Boolean CheckForCsvHeaderInFile(Stream stream)
        {
            using (StreamReader sr = new StreamReader(stream, Encoding.Default, true))
            {
                String headerLine = sr.ReadLine();
                sr.Close(); //do not keep it open to be on the safe side (however, there are no other lines)
                if (headerLine == null) //i.e. length of data in stream < 1 char
                {
                    return false;
                }
                // Only the first line is checked after trimming, and it only has to start with
                // CsvHeaderLine.
                return headerLine.Trim().StartsWith(CsvHeaderLine);
            }
        }

        /// <summary>Reads CSV files according to specified InterestRows</summary>
        /// <param name="unknownColumnNames">List to be filled with column names of the csv file that are not known</param>
        /// <returns>List of selected signals</returns>
        public static List<CsvSelectedSignal> ReadCsvFile(StreamReader sr, String xmlFilePath, ProtocolTypes proto, List<String> unknownColumnNames, bool hasCsvHeader)
        {
            // unknownColumnNames is cleared first and then receives messages from the XML
            // configuration, duplicate columns and unknown names.
            unknownColumnNames.Clear();
            List<String> interestRowsCapitalized = new List<String>();
            if (!String.IsNullOrEmpty(xmlFilePath))
            {
                interestRowsCapitalized = ReadColumnConfigurationFile(xmlFilePath, proto, unknownColumnNames);
            }

            List<CsvSelectedSignal> valueList = new List<CsvSelectedSignal>();

            if (hasCsvHeader) //CSV file has proper header for filter column configurations
            {
                // The first line is the marker line checked by CheckForCsvHeaderInFile. The second
                // line holds the column names.
                sr.ReadLine(); //step over header line ("IPEmotionCsvFilter")
                List<Object> headerLine = TokenizeLine(sr.ReadLine(), false);
                foreach (Object obj in headerLine)
                {
                    // Header tokens are cast to String, so a column name that parses as a number
                    // would fail this cast.
                    String colName = (String)obj;
                    if (interestRowsCapitalized.Contains(colName))
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "IMPORT", "Csv filter line contains duplicate column definition \"" + colName + "\".");
                        unknownColumnNames.Add(String.Format(Properties.Resources.ERROR_DUPLICATE_CSV_COLUMN_NAME, colName));
                        // A duplicate gets a prefixed name instead of being dropped, so column
                        // positions stay aligned with the data tokens.
                        interestRowsCapitalized.Add("DUPLICATE_" + colName);
                    }
                    else
                    {
                        interestRowsCapitalized.Add(colName);
                        if (!ValidColumnNames.Contains(colName))
                        {
                            unknownColumnNames.Add(colName);

                        }
                    }
                }
            }

            while (!sr.EndOfStream)
            {
                List<Object> tempLine = TokenizeLine(sr.ReadLine(), false);
                // Without configured or header columns, the older fixed-column format is assumed
                // for each line.
                if (interestRowsCapitalized.Count > 0)
                {
                    HandleNewCsvLine(tempLine, valueList, interestRowsCapitalized);
                }
                else
                {
                    HandleOldCsvLine(tempLine, valueList);
                }
            }
            return valueList;
        }

    }
}
