/*
 * Builds the import dialog's view of one ECU and its signals. The constructor filters the signal
 * list, picks a default DAQ list (or GMLAN transmission class) from the protocol of the first
 * signal, and then gives each signal a DAQ list and a sampling rate. Predefined XCP lists are
 * matched by signal address and preferred event with the help of GetPreferedEventNumberDaqList and
 * the two assign helpers. The DAQ lists of an earlier import of the same A2L file, found through
 * the handler, decide how list names are written. Project fields are plain settable properties,
 * the ECU fields read through to the ECU given at construction, and TreeListEntry holds a name, a
 * signal list and a parent id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Class holding all the properties for project and ecu from dialog.
    /// </summary>
    public class ProjectAndEcuProperties
    {
        // importedEcu represents the selected ecu in dialog
        private readonly IEcu importedEcu;

        // List of imported Signals selected by the user to get imported
        private readonly IList<IImportDialogSignal> signalList;

        /// <summary>
        /// Import handler kept from the constructor arguments.
        /// </summary>
        private readonly ImportHandler handler;


        /// <summary>
        /// Constructor initializing ProjectAndEcuProperties.
        /// </summary>
        /// <param name="ecu">ECU selected by the user in dialog</param>
        public ProjectAndEcuProperties(IEcu ecu, IList<IImportDialogSignal> signals, double sampleRate, ImportHandler handler)
        {
            // The ECU-backed properties at the end of the class read through this reference, so
            // they show the ECU's values at the time they are read.
            importedEcu = ecu;

            // Only the protocol of the first signal drives the filtering and the DAQ list choice
            // below; an empty signals list fails on this index.
            IImportedProtocol sampleProto = signals[0].Protocol;

            // For UDS or LIN, when the bus connector cannot send messages of that protocol type,
            // request-only J1939 signals are dropped; in every other case the list is kept as
            // passed.
            if ((sampleProto.ProtocolType == ProtocolTypes.UDS || sampleProto.ProtocolType == ProtocolTypes.LIN) && !handler.BusConnector.SupportsSendingMessages(sampleProto.ProtocolType))
            {
                List<IImportDialogSignal> filteredList = new List<IImportDialogSignal>();

                foreach (IImportDialogSignal sig in signals)
                {
                    // Only a J1939 message can be request-only; the signals of other messages
                    // (a LIN frame, for instance) are kept.
                    if (!(sig.Parent is IJ1939Message message && message.OnRequestOnly))
                        filteredList.Add(sig);
                }
                // SignalList returns this list, while the DAQ assignment loop below iterates the
                // signals argument.
                signalList = filteredList;
            }
            else
                signalList = signals;

            this.handler = handler;

            // get the common daqList
            ImportedProtocolCcp     ccpProto = sampleProto as   ImportedProtocolCcp;
            // Each as cast yields null for another protocol kind, and the branches below test CCP
            // first, then XCP, then GMLAN; for any other protocol no default list is chosen.
            IXcpProtocol            xcpProto = sampleProto as   IXcpProtocol;
            IGmLanProtocol          glProto  = sampleProto as   IGmLanProtocol;

            // stimDaq is the first STIM list seen and is used for BLOCK signals; DaqToChoose is
            // the default for signals without a list name; DaqListPrev holds the DAQ lists of an
            // earlier import of the same file; signalToPredefDaqList is set when the XCP protocol
            // has any predefined list.
            IDaqList                stimDaq      = null;
            IDaqList                DaqToChoose  = null;
            List<IDaqList>          DaqListPrev  = null;
            bool                    signalToPredefDaqList = false;

            // The CCP branch ranks the protocol's DAQ lists to pick the default.
            if (ccpProto != null)
            {
                foreach (IDaqList daq in ccpProto.DaqLists)
                {
                    switch (daq.DaqType)
                    {
                        // A TimeSync list replaces the current choice when there is none, when the
                        // choice is a STIM list, or when its SampleInterval is larger, so the
                        // TimeSync list with the largest interval wins: with intervals 10 and 100
                        // in either order, the 100 list is chosen. DaqTypes other than TimeSync
                        // and STIM are ignored.
                        case DaqType.TimeSync:
                            if (DaqToChoose == null)
                            {
                                DaqToChoose = daq;
                            }
                            else if (DaqToChoose.DaqType == DaqType.STIM)
                            {
                                DaqToChoose = daq;
                            }
                            else if (DaqToChoose.SampleInterval < daq.SampleInterval)
                            {
                                DaqToChoose = daq;
                            }
                            break;
                        // Only the first STIM list is kept as stimDaq, and a STIM list stays the
                        // default only until a TimeSync list is found.
                        case DaqType.STIM:
                            if (stimDaq == null)
                            {
                                stimDaq = daq;
                            }
                            if (DaqToChoose == null)
                            {
                                DaqToChoose = daq;
                            }
                            break;
                    }
                }

                // Looks up ECUs imported earlier from the same A2L file and source path; the DAQ
                // lists of the first CCP protocol of the first such ECU serve as reference names
                // for the renaming further down.
                IEcu ecucache = (IEcu)ccpProto.Parent;
                if (ecucache != null && handler != null)
                {
                    List<IEcu> previousEcus = handler.FindOldEcusFromSameFile(ecucache.A2LFile, ecucache.SourcePath, false);
                    if (previousEcus.Count > 0)
                        DaqListPrev = previousEcus[0].GetChildList().OfType<ICcpProtocol>().ToArray()[0].DaqLists.Cast<IDaqList>().ToList();
                }
            }
            else if (xcpProto != null)
            {
                foreach (IXcpDaqList daq in xcpProto.DaqListList)
                {
                    // Predefined lists never become the default; their presence only sets the flag
                    // that sends every signal through the predefined branch of the assignment
                    // loop.
                    if (daq.IsPredefined)
                    {
                        signalToPredefDaqList = true;
                        continue;
                    }
                    switch (daq.DaqType)
                    {
                        // Same ranking as for CCP: the TimeSync list with the largest
                        // SampleInterval wins, and STIM is only a fallback.
                        case DaqType.TimeSync:
                            if (DaqToChoose == null)
                            {
                                DaqToChoose = daq;
                            }
                            else if (DaqToChoose.DaqType == DaqType.STIM)
                            {
                                DaqToChoose = daq;
                            }
                            else if (DaqToChoose.SampleInterval < daq.SampleInterval)
                            {
                                DaqToChoose = daq;
                            }
                            break;
                        case DaqType.STIM:
                            if (stimDaq == null)
                            {
                                stimDaq = daq;
                            }
                            if (DaqToChoose == null)
                            {
                                DaqToChoose = daq;
                            }
                            break;
                    }
                }
                if (DaqToChoose == null)
                {   // just in case parser had problems with detecting where to save the DAQ list
                    // The first list is taken whatever its type, so it may also be a predefined or
                    // STIM list.
                    DaqToChoose = xcpProto.DaqListList[0];
                }

                // Same lookup of an earlier import as in the CCP branch, this time taking the DAQ
                // lists of the first XCP protocol.
                IEcu ecucache = (IEcu)xcpProto.Parent;
                if (ecucache != null && handler != null)
                {
                    List<IEcu> previousEcus = handler.FindOldEcusFromSameFile(ecucache.A2LFile, ecucache.SourcePath, false);
                    if (previousEcus.Count > 0)
                        DaqListPrev = previousEcus[0].GetChildList().OfType<IXcpProtocol>().ToArray()[0].DaqListList.OfType<IDaqList>().ToList();
                }
            }
            else if (glProto != null)
            {
                // GMLAN transmission classes are wrapped as DAQ lists, and a fresh wrapper is
                // created each time one is chosen.
                foreach (ITransmissionClass tcl in glProto.TransmissionClassList)
                {
                    // A polling class is stored as stimDaq if it is the first one, and it always
                    // becomes the default, replacing any earlier choice.
                    if (tcl.TransmissionCategory == TransmissionCategory.Polling)
                    {
                        if (stimDaq == null)
                        {
                            stimDaq = new ImportedGmLanTransmissionClass(tcl);
                        }
                        DaqToChoose = new ImportedGmLanTransmissionClass(tcl);
                    }
                    else
                    {
                        // Among non-polling classes the one with the smallest request rate is
                        // kept, compared with the SampleInterval of the current wrapper, unless
                        // the current choice already has STIM type; for example, rates 50 then 20
                        // pick the 20 class.
                        if (DaqToChoose == null)
                        {
                            DaqToChoose = new ImportedGmLanTransmissionClass(tcl);
                        }
                        else if (DaqToChoose.DaqType != DaqType.STIM && DaqToChoose.SampleInterval > tcl.RequestRate)
                        {
                            DaqToChoose = new ImportedGmLanTransmissionClass(tcl);
                        }
                    }
                    // As soon as the chosen entry reports STIM type the scan stops, so later
                    // classes cannot replace it.
                    if (DaqToChoose.DaqType == DaqType.STIM)
                        break;
                }
            }

            // Each signal gets its DAQ list in one of three ways: predefined XCP handling, the
            // default DaqToChoose when it has no list name yet, or only a rename when it already
            // has one.
            foreach (IImportDialogSignal sig in signals)
            {
                IXcpSignal xcpSig = sig as IXcpSignal;
                // uint.MaxValue is treated as no preferred event. The branch is taken for every
                // signal when the XCP protocol has a predefined list, and otherwise only for XCP
                // signals that have a preferred event.
                if (signalToPredefDaqList || (xcpSig != null && xcpSig.PreferedEventNumber != uint.MaxValue))// XCP && predefined
                {// Predefined                                                                                  // XCP && some prefered event
                    bool assignedDAQtoSig = false;

                    IXcpDaqList predefSuggestionDaq = null;
                    // A signal known from an earlier import suggests the current list whose
                    // DaqType, EventNo and ListNo equal those of the parent of its first old
                    // entry.
                    if (handler.OldSignalDictionary.ContainsKey(sig.SignalKeyName))
                    {
                        IXcpDaqList refDaq = ((IXcpDaqList)handler.OldSignalDictionary[sig.SignalKeyName][0].Parent);

                        foreach (IXcpDaqList availDAqList in xcpProto.DaqListList)
                        {
                            if (refDaq.DaqType == availDAqList.DaqType && refDaq.EventNo == availDAqList.EventNo && refDaq.ListNo == availDAqList.ListNo)
                            {
                                predefSuggestionDaq = availDAqList;
                                break;
                            }
                        }
                    }
                    // Without an earlier match, the suggestion is the first usable list with the
                    // signal's preferred event number, or null.
                    if (predefSuggestionDaq == null)
                    {
                        predefSuggestionDaq = GetPreferedEventNumberDaqList(xcpProto, xcpSig);
                    }

                    // Scans the ODT entries of predefined lists for one with the signal's address
                    // and address extension; once a list is assigned, the break statements leave
                    // the entry, ODT and list loops together.
                    foreach (IXcpDaqList availDAqList in xcpProto.DaqListList)
                    {
                        if (availDAqList.IsPredefined)
                        {
                            IXcpPredefinedDaqList predDaqList = availDAqList as IXcpPredefinedDaqList;
                            IDaqListImporter importedDaq = availDAqList as IDaqListImporter;
                            String importDaqName = availDAqList.Name;
                            // The list key falls back to the list name when the list has no
                            // importer view or its key is empty.
                            String importDaqKey = importedDaq != null && !String.IsNullOrEmpty(importedDaq.ListKey) ? importedDaq.ListKey : importDaqName;

                            foreach (IOdt odt in predDaqList.OdtList)
                            {
                                foreach (IOdtEntry oe in odt.OdtEntries)
                                {
                                    if (xcpSig != null && oe.Address == xcpSig.Address && oe.AddressExt == xcpSig.AddressExt)
                                    {
                                        // When the event number is not fixed, the first predefined
                                        // list holding the address is taken and marked fixed at
                                        // once.
                                        if (xcpSig == null || !xcpSig.EventNumberFixed)
                                        {
                                            AssignFixedDaqListToSignal(sig, availDAqList, importDaqKey, importDaqName);
                                            assignedDAQtoSig = true;
                                            break;
                                        }
                                        // With a fixed event number, the first predefined list
                                        // holding the address becomes the suggestion if none was
                                        // found yet. Only a list whose EventNo equals the
                                        // preferred event is assigned here; other matches let the
                                        // scan go on.
                                        if (predefSuggestionDaq == null)
                                        {
                                            predefSuggestionDaq = availDAqList;
                                        }
                                        if (xcpSig.PreferedEventNumber == availDAqList.EventNo)
                                        {
                                            AssignFixedDaqListToSignal(sig, availDAqList, importDaqKey, importDaqName);
                                            assignedDAQtoSig = true;
                                            break;
                                        }
                                    }
                                }
                                if (assignedDAQtoSig)
                                    break;
                            }
                        }
                        if (assignedDAQtoSig)
                            break;
                    }
                    // Falls back to the suggestion, which is marked fixed only when the signal's
                    // event number is fixed and is otherwise assigned without the fixed flag.
                    if (!assignedDAQtoSig && predefSuggestionDaq != null)
                    {
                        IDaqListImporter importedDaq = predefSuggestionDaq as IDaqListImporter;
                        IXcpDaqList xcpDaq = (IXcpDaqList)importedDaq;
                        String importDaqName = xcpDaq.Name;
                        String importDaqKey = importedDaq != null && !String.IsNullOrEmpty(importedDaq.ListKey) ? importedDaq.ListKey : importDaqName;
                        if (xcpSig.EventNumberFixed)
                        {
                            AssignFixedDaqListToSignal(sig, xcpDaq, importDaqKey, importDaqName);
                        }
                        else
                        {
                            AssignDaqListToSignal(sig, xcpDaq, importDaqKey, importDaqName);
                        }

                        assignedDAQtoSig = true;
                    }
                    // Assigned signals get their list name aligned with the earlier import and
                    // then skip the sample rate and default list steps, because
                    // AssignDaqListToSignal already set their rate; signals not assigned here fall
                    // through to the default handling.
                    if (assignedDAQtoSig)
                    {
                        // DaqListPrev stays null unless an earlier import of the same file was
                        // found.
                        if (DaqListPrev != null && DaqListPrev.Count > 0)
                        {
                            IList<IDaqList> previousDaqsPerKey = ImportHandlerNoUi.FindDaqListsByNameFromList(DaqListPrev, sig.DaqList.ListKey);
                            // When an earlier list with this key exists under another name, the
                            // name becomes the key alone if the key equals the earlier name, and
                            // otherwise the key followed by the earlier name in parentheses; for
                            // key DAQ_1, name Fast and earlier name Slow, the result is DAQ_1
                            // (Slow).
                            if (previousDaqsPerKey.Count > 0 && !sig.DaqList.Name.Equals(previousDaqsPerKey[0].Name))
                            {
                                if (sig.DaqList.ListKey.Equals(previousDaqsPerKey[0].Name))
                                {
                                    sig.DaqList.Name = sig.DaqList.ListKey;
                                }
                                else
                                {
                                    sig.DaqList.Name = sig.DaqList.ListKey + " (" + previousDaqsPerKey[0].Name + ")";
                                }
                            }
                        }
                        continue;
                    }
                }
                // take sample rate from the ODT, if it's missing take the global sample rate
                if (sig.SamplingRate <= 0)
                {
                    // A zero or negative rate from the ODT is replaced by the sampleRate argument,
                    // or by 1 when that is not positive either; for example, rate 0 with
                    // sampleRate 0 gives 1.
                    if (sampleRate > 0)
                        sig.SamplingRate = sampleRate;
                    else
                        sig.SamplingRate = 1;
                }

                // Only signals whose DAQ list has an empty name get the default; sig.DaqList
                // itself is dereferenced here, so it must not be null.
                if (DaqToChoose != null && String.IsNullOrEmpty(sig.DaqList.Name))
                {
                    // Calculated signals take no DAQ list at all and skip the rest of the loop.
                    if (sig.SignalType == ImportedSignalType.Calculated)
                    {
                        // delete the DAQ list in that case
                        sig.DaqList = null;
                        continue;
                    }

                    // The importer view of the default list supplies the key for the
                    // earlier-import lookup and the name comparison, in the XCP path as well as
                    // the CCP one.
                    IDaqListImporter   ccpImp = DaqToChoose as IDaqListImporter;
                    if (ccpProto != null)
                    {
                        // BLOCK signals go to the first STIM list; when there is none, their DAQ
                        // list is left as it was.
                        if (sig.DataType == DataType.BLOCK)
                        {
                            if (stimDaq != null)
                            {
                                IDaqListImporter   stimImp = stimDaq as IDaqListImporter;
                                sig.DaqList = new ImportedCcpDaqList(stimDaq.Name, stimImp.ListKey, ((ICcpDaqList)stimDaq).EventNumber, ((ICcpDaqList)stimDaq).ListNumber, DaqType.STIM);
                            }
                        }
                        else if (((ICcpDaqList)sig.Parent).DaqType != DaqType.NotAssigned)
                        {
                            // The default list name, possibly rewritten by the same rule as for
                            // predefined lists, goes into a new CCP list that copies the event
                            // number, list number and type of DaqToChoose.
                            String chosenDaqName = DaqToChoose.Name;
                            if (DaqListPrev != null && DaqListPrev.Count > 0)
                            {
                                IList<IDaqList> previousDaqsPerKey = ImportHandlerNoUi.FindDaqListsByNameFromList(DaqListPrev, ccpImp.ListKey);
                                if (previousDaqsPerKey.Count > 0 && !ccpImp.Name.Equals(previousDaqsPerKey[0].Name))
                                {
                                    if (ccpImp.ListKey.Equals(previousDaqsPerKey[0].Name))
                                    {
                                        chosenDaqName = ccpImp.ListKey;
                                    }
                                    else
                                    {
                                        chosenDaqName = ccpImp.ListKey + " (" + previousDaqsPerKey[0].Name + ")";
                                    }
                                }
                            }
                            sig.DaqList = new ImportedCcpDaqList(chosenDaqName, ccpImp.ListKey, ((ICcpDaqList)DaqToChoose).EventNumber, ((ICcpDaqList)DaqToChoose).ListNumber, DaqToChoose.DaqType);
                        }
                        else
                        {   // not_assigned
                            // A signal whose parent list is NotAssigned gets a placeholder list
                            // named from resources, with event and list number 0.
                            sig.DaqList = new ImportedCcpDaqList(Resources.DAQ_LIST_NAME_NOT_ASSIGNED, 0, 0, DaqType.NotAssigned);
                        }
                    }
                    else if (glProto != null)
                    {
                        // GMLAN signals get a copy of the chosen transmission class wrapper, so
                        // each signal holds its own instance.
                        sig.DaqList = new ImportedGmLanTransmissionClass(DaqToChoose as ImportedGmLanTransmissionClass);
                    }
                    else
                    {
                        // The XCP path mirrors the CCP one but also copies DaqConsistency, and it
                        // takes the default only when the signal's parent is an XCP DAQ list.
                        if (sig.DataType == DataType.BLOCK)
                        {
                            if (stimDaq != null)
                            {
                                IDaqListImporter   stimImp = stimDaq as IDaqListImporter;
                                sig.DaqList = new ImportedXcpDaqList(stimDaq.Name, stimImp.ListKey, ((IXcpDaqList)stimDaq).EventNo, ((IXcpDaqList)stimDaq).ListNo, DaqType.STIM, ((IXcpDaqList)stimDaq).DaqConsistency);
                            }
                        }
                        else if (sig.Parent is IXcpDaqList && ((IDaqList)sig.Parent).DaqType != DaqType.NotAssigned)
                        {
                            String chosenDaqName = DaqToChoose.Name;

                            if (DaqListPrev != null && DaqListPrev.Count > 0)
                            {
                                IList<IDaqList> previousDaqsPerKey = ImportHandlerNoUi.FindDaqListsByNameFromList(DaqListPrev, ccpImp.ListKey);
                                if (previousDaqsPerKey.Count > 0 && !ccpImp.Name.Equals(previousDaqsPerKey[0].Name))
                                {
                                    if (ccpImp.ListKey.Equals(previousDaqsPerKey[0].Name))
                                    {
                                        chosenDaqName = ccpImp.ListKey;
                                    }
                                    else
                                    {
                                        chosenDaqName = ccpImp.ListKey + " (" + previousDaqsPerKey[0].Name + ")";
                                    }
                                }
                            }
                            sig.DaqList = new ImportedXcpDaqList(chosenDaqName, ccpImp.ListKey, ((IXcpDaqList)DaqToChoose).EventNo, ((IXcpDaqList)DaqToChoose).ListNo, DaqToChoose.DaqType, ((IXcpDaqList)DaqToChoose).DaqConsistency);
                        }
                        else
                        {   // not_assigned
                            sig.DaqList = new ImportedXcpDaqList(Resources.DAQ_LIST_NAME_NOT_ASSIGNED, 0, 0, DaqType.NotAssigned, DaqConsistency.DAQ);
                        }
                    }
                }
                else if (!String.IsNullOrEmpty(sig.DaqList.Name) && glProto == null
                    && DaqListPrev!= null && DaqListPrev.Count > 0)
                {
                    // A signal that already names a list keeps it and only has the rename rule
                    // applied; GMLAN classes are never renamed.
                    IList<IDaqList> previousDaqsPerKey = ImportHandlerNoUi.FindDaqListsByNameFromList(DaqListPrev, sig.DaqList.ListKey);
                    if (previousDaqsPerKey.Count > 0 && !sig.DaqList.Name.Equals(previousDaqsPerKey[0].Name))
                    {
                        if (sig.DaqList.ListKey.Equals(previousDaqsPerKey[0].Name))
                        {
                            sig.DaqList.Name = sig.DaqList.ListKey;
                        }
                        else
                        {
                            sig.DaqList.Name = sig.DaqList.ListKey + " (" + previousDaqsPerKey[0].Name + ")";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method searches in an XCP protocol for a DAQ list (neither STIM nor predefined) with the prefered event number of the given signal.
        /// </summary>
        /// <param name="xcpProto"></param>
        /// <param name="xcpSig"></param>
        /// <returns>The matching DAQ list, or null if there is none</returns>
        private static IXcpDaqList GetPreferedEventNumberDaqList(IXcpProtocol xcpProto, IXcpSignal xcpSig)
        {
            // A null signal, which is what the as cast gives for a non-XCP signal, yields no
            // suggestion.
            if (xcpSig == null)
            {
                return null;
            }

            // Signals with uint.MaxValue get null. Otherwise the first list in DaqListList order
            // with a matching EventNo wins, skipping STIM and NotAssigned lists.
            if (xcpSig.PreferedEventNumber != uint.MaxValue)
            {
                foreach (IXcpDaqList AvailDaqList in xcpProto.DaqListList)
                {
                    DaqType daqType = AvailDaqList.DaqType;
                    if (daqType != DaqType.STIM && daqType != DaqType.NotAssigned)
                    {
                        if (AvailDaqList.EventNo == xcpSig.PreferedEventNumber)
                        {
                            return AvailDaqList;
                        }
                    }
                }
            }

            return null;
        }

        private static void AssignFixedDaqListToSignal(IImportDialogSignal sig, IXcpDaqList daqList, String daqKey, String daqName)
        {
            // IsDaqListFixed is set after the list has been assigned.
            AssignDaqListToSignal(sig, daqList, daqKey, daqName);
            sig.IsDaqListFixed = true;
        }

        /// <summary>
        /// Replaces the signal's DAQ list with a new XCP list under the given name and key, copying
        /// the event, list number, type and consistency from daqList.
        /// </summary>
        private static void AssignDaqListToSignal(IImportDialogSignal sig, IXcpDaqList daqList, String daqKey, String daqName)
        {
            sig.DaqList = new ImportedXcpDaqList(daqName, daqKey, daqList.EventNo, daqList.ListNo, daqList.DaqType, daqList.DaqConsistency);
            // The sampling rate is 1000 divided by the list's SampleInterval, with a non-positive
            // interval treated as 1; an interval of 10 gives 100, and an interval of 0 gives 1000.
            sig.SamplingRate = (1000 / (daqList.SampleInterval > 0 ? daqList.SampleInterval : 1));
        }

        /// <summary>
        /// Project fields are filled by the caller; ProjectName and ModuleName start as null, while
        /// the backed string fields start empty.
        /// </summary>
        public String ProjectName { get; set; }
        private string projectNumber = string.Empty;
        public String ProjectNumber
        {
            get { return this.projectNumber; }
            set { this.projectNumber = value; }
        }
        private string projectVersion = string.Empty;
        public String ProjectVersion
        {
            get { return this.projectVersion; }
            set { this.projectVersion = value; }
        }

        private string projectComment = string.Empty;
        public String ProjectComment
        {
            get { return this.projectComment; }
            set { this.projectComment = value; }
        }

        /// <summary>
        /// EcuCount starts at 1.
        /// </summary>
        private int ecuCount = 1;
        public Int32 EcuCount
        {
            get { return this.ecuCount; }
            set { this.ecuCount = value; }
        }

        private string sourceFilename = string.Empty;
        public String SourceFilename
        {
            get { return this.sourceFilename; }
            set { this.sourceFilename = value; }
        }

        public String ModuleName { get; set; }

        /// <summary>
        /// The ECU properties read straight from the ECU given to the constructor, and their
        /// setters discard any value, so these fields cannot be changed through this class.
        /// </summary>
        public String A2LFile
        {
            get { return importedEcu.A2LFile; }
            set { }
        }
        public String EcuName
        {
            get { return importedEcu.Name; }
            set { }
        }
        public short EcuType
        {
            get { return importedEcu.EcuType; }
            set { }
        }
        public String Epk
        {
            get { return importedEcu.Epk; }
            set { }
        }
        public UInt32 EpkAddress
        {
            get { return importedEcu.EpkAddress; }
            set { }
        }
        public String Sgbd
        {
            get { return importedEcu.Sgbd; }
            set { }
        }
        public DateTime SourceDate
        {
            get { return importedEcu.SourceDate; }
            set { }
        }
        public String SourcePath
        {
            get { return importedEcu.SourcePath; }
            set { }
        }
        public String Version
        {
            get { return importedEcu.Version; }
            set { }
        }

        /// <summary>
        /// Gets / Sets the Connector for CAN-DB signal import.
        /// </summary>
        public IBusConnectorImporter Connector { get; set; }

        /// <summary>
        /// Exposes the list kept by the constructor, which for UDS and LIN without send support
        /// leaves out request-only J1939 signals.
        /// </summary>
        internal IList<IImportDialogSignal> SignalList
        {
            get { return signalList; }
        }
    }

    /// <summary>
    /// Holds a name, a signal list and a parent id, all set once by the constructor; the private
    /// setters keep them fixed afterwards.
    /// </summary>
    public class TreeListEntry
    {

        public TreeListEntry(String n, IList<IImportDialogSignal> signals, int parent)
        {
            this.Name = n;
            this.Signals = signals;
            this.ParentID = parent;

        }

        public String Name { get; private set; }
        public int ParentID { get; private set; }
        public IList<IImportDialogSignal> Signals { get; private set; }
    }
}
