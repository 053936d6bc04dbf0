using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.ASAP2Importer;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Konkrete Ausprägung des Import-Handler für IPEmotion III (Kommandozeile ohne UI)
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Erzeugt eine Liste der zu importierenden Signale.
        /// </summary>
        /// <remarks>Bereits vorhandene Signale, die mit den vom cancel dialog selektierten Signalen übereinstimmen, werden aus der oldSignalList entfernt (als Vorbereitung für Methode <see cref="RemoveOldSignals(IDictionary{string, List{ISignal}})"/>)</remarks>
        /// <param name="removeUnselectedSignals">Einmal geänderte Signale ausgewählt haben und dann Array-Verbund-Optionen drehen erzeugt nicht mehr ausgewählte Signale. Sollen sie trotzdem im PCD bleiben oder nicht? true = nicht mehr ausgewählte Signale entfernen</param>
        /// <param name="xcpProto">XCP Protokoll-Objekt</param>
        /// <param name="oldArraySignalList">Signal-Dictionary by NodeId where NodeId = node name + signal index  + signal protocol type</param>
        /// <param name="missingSignalList">list of all still missing signals</param>
        /// <returns>Liste der zu importierenden Signale</returns>
        private List<IImportDialogSignal> CollectSignalsToImport(bool removeUnselectedSignals, IXcpProtocol xcpProto, Dictionary<string, List<IArraySignal>> oldArraySignalList, Dictionary<string, List<IXcpSignal>> missingSignalList)
        {
            var signalsToImport = new List<IImportDialogSignal>();
            foreach (IImportDialogSignal signal in signalList.AllSignals)
            {
                if (signal is IXcpSignal)
                {
                    var parent = signal.Parent as IXcpDaqList;
                    IXcpProtocolCan parentProtoCan;
                    IXcpProtocolUdp parentProtoUdp;
                    IXcpProtocolTcp parentProtoTcp;
                    IXcpProtocolIxxatFlexRay parentProtoIxx;
                    IXcpProtocolFlexRay parentProtoFlex;
                    if (parent != null) // daq type signal
                    {
                        parentProtoCan = parent.Parent as IXcpProtocolCan;
                        parentProtoUdp = parent.Parent as IXcpProtocolUdp;
                        parentProtoIxx = parent.Parent as IXcpProtocolIxxatFlexRay;
                        // Ixxat FlexRay may also implement the TCP interface; clearing the TCP
                        // parent here keeps an Ixxat parent from also counting as a plain TCP
                        // parent in the protocol filter below.
                        parentProtoTcp = parentProtoIxx == null ? parent.Parent as IXcpProtocolTcp : null;
                        parentProtoFlex = parent.Parent as IXcpProtocolFlexRay;
                        // wird ein CAN, UDP, TCP, FlexRay oder Ixxat-FlexRay Protokoll ausgewaehlt, dann pruefen, ob die Signale, die sich bereits in der Model-Liste befinden 
                        // auch mit dem ausgewaehlten Protokoll übereinstimmen. 
                        if ((xcpProto is IXcpProtocolCan && parentProtoCan == null) ||
                            (xcpProto is IXcpProtocolUdp && parentProtoUdp == null) ||
                            (xcpProto is IXcpProtocolTcp && !(xcpProto is IXcpProtocolIxxatFlexRay) && parentProtoTcp == null) ||
                            (xcpProto is IXcpProtocolIxxatFlexRay && parentProtoIxx == null) ||
                            (xcpProto is IXcpProtocolFlexRay && parentProtoFlex == null))
                            continue;
                    }
                    else
                    {
                        // A signal that hangs under neither a DAQ list nor a calibration page has
                        // no protocol to compare, so it is never imported.
                        var parentPage = signal.Parent as IXcpCalibrationPage;
                        if (parentPage == null)
                            continue;
                        parentProtoCan = parentPage.Parent as IXcpProtocolCan;
                        parentProtoUdp = parentPage.Parent as IXcpProtocolUdp;
                        parentProtoIxx = parentPage.Parent as IXcpProtocolIxxatFlexRay;
                        // Same TCP/Ixxat split as for DAQ signals, so a calibration page under
                        // Ixxat FlexRay does not count as a TCP parent.
                        parentProtoTcp = parentProtoIxx == null ? parentPage.Parent as IXcpProtocolTcp : null;
                        parentProtoFlex = parentPage.Parent as IXcpProtocolFlexRay;
                        if ((xcpProto is IXcpProtocolCan && parentProtoCan == null) ||
                            (xcpProto is IXcpProtocolUdp && parentProtoUdp == null) ||
                            (xcpProto is IXcpProtocolTcp && !(xcpProto is IXcpProtocolIxxatFlexRay) && parentProtoTcp == null) ||
                            (xcpProto is IXcpProtocolIxxatFlexRay && parentProtoIxx == null) ||
                            (xcpProto is IXcpProtocolFlexRay && parentProtoFlex == null))
                            continue;
                    }
                    // Old signals are keyed by SignalKey; a hit means this signal is already
                    // configured and its old copies may have to be pruned.
                    var key = signal.SignalKey;
                    List<IArraySignal> value;
                    if (oldArraySignalList.TryGetValue(key, out value))
                    {
                        var protoTypesIsEqual = false;
                        foreach (var signalToBeChecked in value)
                        {
                            // The old signal's grandparent (DAQ list or calibration page, then
                            // protocol) decides its protocol family; a null parent chain yields
                            // null and never matches.
                            var protocol = ((CALVETIX.Shared.Model.IParamObject)(IXcpSignal)signalToBeChecked)?.Parent?.Parent as IXcpProtocol;
                            switch (signal.ProtocolType)
                            {
                                case ProtocolTypes.XCPonCAN:
                                    // CAN FD derives from CAN, so a plain CAN signal matches only
                                    // an old signal whose protocol is not CAN FD.
                                    if (protocol is IXcpProtocolCan)
                                        protoTypesIsEqual = !(protocol is IXcpProtocolCanFd);
                                    break;
                                case ProtocolTypes.XCPonCANFD:
                                    if (protocol is IXcpProtocolCanFd)
                                        protoTypesIsEqual = true;
                                    break;
                                case ProtocolTypes.XCPonFlexRay:
                                    if (protocol is IXcpProtocolFlexRay)
                                        protoTypesIsEqual = true;
                                    break;
                                case ProtocolTypes.XCPonUDP:
                                    if (protocol is IXcpProtocolUdp)
                                        protoTypesIsEqual = true;
                                    break;
                                case ProtocolTypes.XCPonTCP:
                                    // Ixxat FlexRay also implements TCP, so a TCP signal must not
                                    // match an old Ixxat signal.
                                    if (protocol is IXcpProtocolTcp)
                                        protoTypesIsEqual = !(protocol is IXcpProtocolIxxatFlexRay);
                                    break;
                                case ProtocolTypes.XCPonTCPfx:
                                    if (protocol is IXcpProtocolIxxatFlexRay)
                                        protoTypesIsEqual = true;
                                    break;
                            }

                            // One old entry with the same protocol family is enough; the rest of
                            // the list is not checked.
                            if (protoTypesIsEqual)
                                break;
                        }
                        // Old signals of another protocol family share the key but belong
                        // elsewhere; leave them and do not treat this one as present.
                        if (!protoTypesIsEqual)
                        {
                            if (signal.Selected)
                                signalsToImport.Add(signal);
                            continue;
                        }

                        // The signal now exists in the selection, so it is no longer reported as
                        // missing.
                        missingSignalList.Remove(key);

                        var multidimensionalSignalList = new List<IXcpSignal>();
                        var splitArray = signal.SplitArray;

                        // Collect old items to drop. An unselected signal drops every old item. A
                        // selected one drops items with ArrayIndex >= 0: all of them when
                        // SplitArray is null, and only elements above index 0 when SplitArray is
                        // false, so the first element stays as the array signal.
                        foreach (IXcpSignal sig in value)
                            if (!signal.Selected)
                                multidimensionalSignalList.Add(sig);
                            else if (sig.ArrayIndex >= 0)
                                if (!splitArray.HasValue) // splitarray configuration has changed to "array rofi"
                                    multidimensionalSignalList.Add(sig); // add the first multidim signal item to remove it in the next loop
                                else if (splitArray == false && sig.ArrayIndex > 0) // if splitarray configuration "array being each their own signal" is still active
                                    multidimensionalSignalList.Add(sig);

                        // Removing from the model happens only when removeUnselectedSignals is
                        // true; the entry always leaves the old-signal dictionary so
                        // RemoveOldSignals does not handle it again.
                        foreach (var sig in multidimensionalSignalList)
                        {
                            if (removeUnselectedSignals)
                                if (sig.SignalType == ImportedSignalType.Measurement)
                                    ((IXcpDaqList)sig.Parent).RemoveSignal(sig, false);
                                else
                                    ((IXcpCalibrationPage)sig.Parent).RemoveSignal(sig, false);
                            value.Remove(sig);
                        }
                        // An emptied key is removed so later lookups do not find an empty list.
                        if (value.Count < 1)
                            oldArraySignalList.Remove(key);
                    }
                    // The old entries are pruned even for unselected signals, but only selected
                    // ones are returned for import.
                    if (signal.Selected)
                        signalsToImport.Add(signal);
                }
            }
            // Sort by DaqListInsertionIndex ascending so signals are imported in DAQ list
            // insertion order; equal indices compare as 0, and List.Sort is not stable, so their
            // relative order is not kept.
            signalsToImport.Sort((s1, s2) => s1.DaqListInsertionIndex == s2.DaqListInsertionIndex ? 0 : (s1.DaqListInsertionIndex < s2.DaqListInsertionIndex ? -1 : 1));
            return signalsToImport;
        }



        /// <summary>
        /// Findet ein Signla im Dictionary oldSignalList suchend nach keynName. Das gefundene Signal wird aus der Liste entfernt
        /// </summary>
        /// <param name="signal">importiertes Signal</param>
        /// <param name="oldSignalList">Dictionary alter Signale. Bei Import in ein neues (leeres) PCD ist der Count des Dictionary = 0</param>
        /// <param name="proto">passendes Protokoll des neuen pcd</param>
        /// <param name="isArraySignal">Indicates the found signal is an array signal</param>
        /// <returns>gefundenes Signal</returns>
        protected static ISignal FindXcpSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, IXcpProtocol proto, out bool isArraySignal)
        {
            isArraySignal = false;
            var key = signal.SignalKey;
            List<ISignal> value;
            // No key means nothing old to reuse; isArraySignal stays false. An empty dictionary,
            // as with a new PCD, always ends here.
            if (!oldSignalList.TryGetValue(key, out value))
                return null;

            var multidimensionalSignalList = new List<ISignal>();
            ISignal foundSignal = null;

            IXcpProtocolCanFd protCanFd = proto as IXcpProtocolCanFd;
            // CAN FD is tested first because it also satisfies the CAN interface; protCan is set
            // only for plain CAN.
            IXcpProtocolCan protCan = protCanFd == null ? proto as IXcpProtocolCan : null;
            IXcpProtocolUdp protUdp = proto as IXcpProtocolUdp;
            IXcpProtocolIxxatFlexRay protIxxFlex = proto as IXcpProtocolIxxatFlexRay;
            // Ixxat FlexRay is excluded from TCP in the same way, so each protocol falls into
            // exactly one family.
            IXcpProtocolTcp protTcp = protIxxFlex == null ? proto as IXcpProtocolTcp : null;
            IXcpProtocolFlexRay protFlex = proto as IXcpProtocolFlexRay;

            foreach (var sig in value)
            {
                var xSignal = sig as IXcpSignal;
                if (xSignal != null)
                {
                    // The signal's grandparent is its protocol. The same CAN FD before CAN and
                    // Ixxat before TCP order keeps parent families exclusive.
                    IXcpProtocolCanFd protCanFdParent = xSignal.Parent.Parent as IXcpProtocolCanFd;
                    IXcpProtocolCan protCanParent =
                        protCanFdParent == null
                            ? xSignal.Parent.Parent as IXcpProtocolCan
                            : null;
                    IXcpProtocolUdp protUdpParent = xSignal.Parent.Parent as IXcpProtocolUdp;
                    IXcpProtocolIxxatFlexRay protIxxFlexParent = xSignal.Parent.Parent as IXcpProtocolIxxatFlexRay;
                    IXcpProtocolTcp protTcpParent =
                        protIxxFlexParent == null
                            ? xSignal.Parent.Parent as IXcpProtocolTcp
                            : null;
                    IXcpProtocolFlexRay protFlexParent = xSignal.Parent.Parent as IXcpProtocolFlexRay;
                    // An old signal counts only when its protocol family equals that of the new
                    // protocol; entries of other families stay in the dictionary.
                    if (protCanParent != null && protCan != null ||
                        protCanFdParent != null && protCanFd != null ||
                        protUdpParent != null && protUdp != null ||
                        protTcpParent != null && protTcp != null ||
                        protIxxFlexParent != null && protIxxFlex != null ||
                        protFlexParent != null && protFlex != null)
                    {
                        multidimensionalSignalList.Add(xSignal);
                        // The first matching entry is returned; any further matching entries are
                        // array elements of the same signal.
                        if (foundSignal == null)
                            foundSignal = sig;
                        // Any matching element above index 0 means the old signal was an array
                        // split into elements, which is reported through isArraySignal.
                        if (xSignal.ArrayIndex > 0)
                            isArraySignal = true;
                    }
                }
            }
            // All matching entries leave the dictionary, not only the returned one, so the same
            // old array is never matched twice.
            foreach (var sig in multidimensionalSignalList)
                value.Remove(sig);

            // Drop the key once its list is empty so the dictionary only holds unmatched old
            // signals.
            if (value.Count < 1)
                oldSignalList.Remove(key);

            return foundSignal;
        }
        /// <summary>
        /// Folgende Spaltenüberschriften sind in der CSV-Datei zulässig
        /// </summary>
        private static readonly List<string> ValidColumnNames = new List<string>
        {
            "SignalName", "MessageName", "MessageId", "DaqListName", "DaqListNumber", "EcuName", "PduName", "IpAddress", "PortNumber",
            "BaseCycle", "CycleRepetition", "Samplerate"
        };

        /// <summary>
        /// Klasse für eine Zeile der CSV-Datei
        /// </summary>
        public class CsvSelectedSignal
        {
            /// <summary>
            /// representation of the message id (4. column), -1 if not given
            /// </summary>
            public long MessageId { get; } = -1L;

            /// <summary>
            /// representation of the DAQ list number (5. column), -1 if not given
            /// </summary>
            public int DaqListNumber { get; } = -1;

            /// <summary>
            /// representation of the port number (9. column), -1 if not given
            /// </summary>
            public int PortNumber { get; } = -1;

            /// <summary>
            /// representation of the base cycle (10. column), -1 if not given
            /// </summary>
            public int BaseCycle { get; } = -1;

            /// <summary>
            /// representation of the cycle repetition (11. column), -1 if not given
            /// </summary>
            public int CycleRepetition { get; } = -1;

            /// <summary>
            /// konstruktor
            /// </summary>
            /// <param name="name">1. spalte SignalName</param>
            /// <param name="daqOrMessageName">2. spalte MessageName</param>
            /// <param name="ecuName">3. spalte ECU Name</param>
            /// <param name="sample">6. spalte Samplerate</param>
            public CsvSelectedSignal(string name, string daqOrMessageName, string ecuName, double sample)
            {
                // The optional numeric columns keep their -1 defaults here, and the Has...
                // properties read -1 as not given.
                SignalName = name;
                DaqListOrMessageName = daqOrMessageName;
                EcuName = ecuName;
                SampleRate = sample;
            }

            /// <summary>
            /// konstruktor mit allen Spalten gefüllt
            /// </summary>
            /// <param name="name">1. spalte SignalName</param>
            /// <param name="daqOrMessageName">2. spalte MessageName</param>
            /// <param name="messageId">4. spalte Message-ID</param>
            /// <param name="daqListNumber">5. Spalte DAQ-Liste (number)</param>
            /// <param name="ecuName">3. spalte ECU Name</param>
            /// <param name="pduName">7. spalte PDU name</param>
            /// <param name="ipAddress">8. Spalte: IpAddress</param>
            /// <param name="portNumber">9. Spalte: PortNumber</param>
            /// <param name="baseCycle">10. Spalte: BaseCycle</param>
            /// <param name="cycleRepetition">11. Spalte CycleRepetition</param>
            /// <param name="sample">12. Spalte Sample Rate</param>
            public CsvSelectedSignal(string name, string daqOrMessageName, long messageId, int daqListNumber, string ecuName, string pduName, string ipAddress,
                int portNumber, int baseCycle, int cycleRepetition, double sample)
                : this(name, daqOrMessageName, ecuName, sample)
            {
                // A caller can pass -1 for any numeric column it did not read, so that column
                // counts as not given.
                MessageId = messageId;
                DaqListNumber = daqListNumber;
                PduName = pduName;
                IpAddress = ipAddress;
                PortNumber = portNumber;
                BaseCycle = baseCycle;
                CycleRepetition = cycleRepetition;
            }

            /// <summary>
            /// representation of signal NAME in the csv file (1. Column))
            /// </summary>
            public string SignalName { get; }

            /// <summary>
            /// representation of the message NAME  (2. Column)
            /// 
            /// Note: since V4.1 there is also the griip name in the daq list or diag service. 
            /// (Like can message and diag service, the xcp daq list name can be identical to grp names)
            /// If the daq or message name is numeric the message/daqlist is identified by the number instead.
            /// also look for DaqListNumber and MessageId property
            /// </summary>
            public string DaqListOrMessageName { get; }

            /// <summary>
            /// representation of ECU's NAME (3. Column)
            /// </summary>
            public string EcuName { get; }

            /// <summary>
            /// representation of sample rate (6. column)
            /// </summary>
            public double SampleRate { get; }

            /// <summary>
            /// Name of Diag PDU (Column 7)
            /// </summary>
            public string PduName { get; }

            /// <summary>
            /// representation of signal's ip address (8. column)
            /// </summary>
            public string IpAddress { get; }

            #region Helper properties

            /// <summary>
            /// Ist ein DAQ-Listen- oder Messagen-Name im CSV file angegeben
            /// </summary>
            /// <remarks>Spalte CsvMessageName (2. Spalte)</remarks>
            public bool HasDaqListOrMessage => !string.IsNullOrEmpty(DaqListOrMessageName);

            /// <summary>
            /// Ist ein ECU-Name im CSV file angegeben
            /// </summary>
            /// <remarks>Spalte CsvEcuName (3. Spalte)</remarks>
            public bool HasEcuName => !string.IsNullOrEmpty(EcuName);

            /// <summary>
            /// Ist eine Samplerate im CSV file angegeben
            /// </summary>
            /// <remarks>Spalte CsvSampleRate (6. Spalte)</remarks>
            public bool HasSampleRate => SampleRate > 0;

            /// <summary>
            /// Is a Diag PDU name given in csv file
            /// </summary>
            public bool HasPduName => !string.IsNullOrEmpty(PduName);

            /// <summary>
            /// Is a Message Id is given in csv file
            /// </summary>
            public bool HasMessageId => MessageId >= 0;

            /// <summary>
            /// Ist ein DAQ-Liste Nummer im CSV file angegeben
            /// </summary>
            public bool HasDaqListNumber => DaqListNumber >= 0;

            /// <summary>
            /// Is a ip address given in csv file
            /// </summary>
            public bool HasIpAddress => !string.IsNullOrEmpty(IpAddress);

            /// <summary>
            /// Is a port number given in csv file
            /// </summary>
            public bool HasPortNumber => PortNumber >= 0;

            /// <summary>
            /// Is a base cycle given in csv file
            /// </summary>
            public bool HasBaseCycle => BaseCycle >= 0;

            /// <summary>
            /// Is a cycle repetition given in csv file
            /// </summary>
            public bool HasCycleRepetition => CycleRepetition >= 0;

            #endregion

            /// <summary>
            /// Prüft ein Dialogsignal, ob dieses in der momentanen CSV-Zeile definiert ist.
            /// </summary>
            /// <param name="signal">Signal des Dialogs</param>
            /// <returns><c>true</c>bei übereinstimmung, <c>false</c> wenn sich die Angaben im CSV-File widersprechen</returns>
            internal bool DoesSignalMatch(IImportDialogSignal signal)
            {
                // Name checks run first: a message or frame name set on the signal must equal the
                // CSV name, and the name must also exist as a DAQ list of a CCP or XCP protocol.
                if (HasDaqListOrMessage)
                {
                    if (!string.IsNullOrEmpty(signal.Message) && !DaqListOrMessageName.Equals(signal.Message))
                        return false;
                    if (!string.IsNullOrEmpty(signal.FrameName) && !DaqListOrMessageName.Equals(signal.FrameName))
                        return false;

                    // For a protocol that is neither CCP nor XCP, only the message and frame name
                    // comparisons above apply.
                    var ccpProto = signal.Protocol as ICcpProtocol;
                    var xcpProto = signal.Protocol as IXcpProtocol;
                    var found = false;
                    if (ccpProto != null)
                    {
                        foreach (var daqList in ccpProto.DaqLists)
                            if (((CALVETIX.Shared.Model.INamedObject)daqList).Name.Equals(DaqListOrMessageName))
                            {
                                found = true;
                                break;
                            }
                        if (!found)
                            return false;
                    }
                    else if (xcpProto != null)
                    {
                        foreach (var daqList in xcpProto.DaqListList)
                            if (daqList.Name.Equals(DaqListOrMessageName))
                            {
                                found = true;
                                break;
                            }
                        if (!found)
                            return false;
                    }
                }

                // Each remaining column is checked only when given in the CSV, so an empty or -1
                // column never rejects a signal.
                if (HasEcuName && !EcuName.Equals(signal.Sender))
                    return false;

                if (HasPduName && !PduName.Equals(signal.PduName))
                    return false;

                if (HasMessageId && MessageId != signal.MessageId)
                    return false;

                // A different DAQ list number is still accepted when any DAQ list of the protocol
                // has that number, and a signal without a DAQ list skips this check. With number 3
                // and signal list 1, a protocol holding lists 1 and 3 still matches.
                if (HasDaqListNumber && signal.DaqList != null && DaqListNumber != signal.DaqList.ListNumber)
                {
                    var ccpProto = signal.Protocol as ICcpProtocol;
                    var xcpProto = signal.Protocol as IXcpProtocol;
                    var found = false;
                    if (ccpProto != null)
                    {
                        foreach (var daqList in ccpProto.DaqLists)
                            if (((ICcpDaqList)daqList).ListNumber == DaqListNumber)
                            {
                                found = true;
                                break;
                            }
                        if (!found)
                            return false;
                    }
                    else if (xcpProto != null)
                    {
                        foreach (var daqList in xcpProto.DaqListList)
                            if (daqList.ListNo == DaqListNumber)
                            {
                                found = true;
                                break;
                            }
                        if (!found)
                            return false;
                    }
                }
                if (HasIpAddress && !IpAddress.Equals(signal.IpAddress))
                    return false;

                if (HasPortNumber && PortNumber != signal.PortNumber)
                    return false;
                // Base cycle and cycle repetition are compared only when the signal's parent is a
                // FlexRay frame; for any other parent these columns are ignored.
                if (HasBaseCycle && signal.Parent is IFlexRayFrame &&
                    BaseCycle != ((IFlexRayFrame)signal.Parent).BaseCycle)
                    return false;

                if (HasCycleRepetition && signal.Parent is IFlexRayFrame &&
                    CycleRepetition != ((IFlexRayFrame)signal.Parent).CycleRepetition)
                    return false;
                return true;
            }

            /// <summary>
            /// representation of signal NAME in the csv file (1. Column) and corrected for potential csv incompatibility
            /// </summary>
            public string SignalNameCsv => CorrectCsvString(SignalName);

            /// <summary>
            /// representation of the message NAME  (2. Column) and corrected for potential csv incompatibility
            /// </summary>
            public string DaqListOrMessageNameCsv => CorrectCsvString(DaqListOrMessageName);

            /// <summary>
            /// Internally used helper function. Ensures csv strings not to contain characters incompatible with csv files.
            /// </summary>
            /// <param name="value">string value to be corrected</param>
            /// <returns>corrected (if necessary) string</returns>
            private string CorrectCsvString(string value)
            {
                // Values that would parse as numbers or that contain ';' or '"' are quoted, and
                // inner quotes doubled, so a CSV reader keeps them as one text field. For example
                // a"b becomes "a""b" and 12 becomes "12". double.TryParse uses the current
                // culture. A null value throws.
                if (double.TryParse(value, out var result) || value.IndexOfAny(new[] { ';', '"' }) >= 0)
                {
                    var sb = new StringBuilder();
                    sb.Append('"');

                    foreach (var c in value)
                    {
                        sb.Append(c);
                        if (c == '"')
                            sb.Append(c);
                    }
                    sb.Append('"');

                    return sb.ToString();
                }

                return value;
            }
        }

        /// <summary>
        /// Liste mit den aus der CSV-Datei gelesenen Zeilen
        /// </summary>
        public partial class CsvSelectedSignalList : List<CsvSelectedSignal>
        {
            /// <summary>
            /// referencce to find matching csv signals for
            /// </summary>
            private readonly ImportHandlerNoUi importHandler;

            /// <summary>
            /// List  of all scalar(non-array) csv signal names
            /// </summary>
            internal IList<string> SignalNames { get; } = new List<string>();
            /// <summary>
            /// Names with their last [index] cut off, built once in the constructor. The 2D and 3D
            /// lists cut one more index each, so a[1][2][3] gives a[1][2], a[1] and a in these
            /// three lists.
            /// </summary>
            private readonly IList<string> arraySignalNames = new List<string>();
            private readonly IList<string> array2dSignalNames = new List<string>();
            private readonly IList<string> array3dSignalNames = new List<string>();

            public CsvSelectedSignalList(List<CsvSelectedSignal> signals, ImportHandlerNoUi handler = null)
            {
                importHandler = handler;
                // Rows keep file order; duplicate rows are kept, and only the name lists below are
                // made unique.
                foreach (var csvSelectedSignal in signals)
                    Add(csvSelectedSignal);

                // processing CsvSelectedSignal to distinguish between arrays and non-array signals: collect scalar signal names
                foreach (var csvSelectedSignal in signals)
                    if (!SignalNames.Contains(csvSelectedSignal.SignalName))
                        SignalNames.Add(csvSelectedSignal.SignalName);

                // ... and array signals
                foreach (var csvSelectedSignal in signals)
                {
                    var sigName = csvSelectedSignal.SignalName;
                    if (sigName.EndsWith("]"))
                    {
                        var endIndexStart = csvSelectedSignal.SignalName.LastIndexOf("[", StringComparison.InvariantCulture);
                        // The index must be greater than 0, so a name made only of "[...]" has
                        // nothing left to use as a base name.
                        if (endIndexStart > 0)
                        {
                            sigName = sigName.Remove(endIndexStart);
                            if (!arraySignalNames.Contains(sigName))
                                arraySignalNames.Add(sigName);
                        }
                    }
                }

                //... and 2-dim array signals - * as wildcard for the y dimension - [1][2][*][3]
                foreach (var csvSelectedSignal in arraySignalNames)
                {
                    var sigName = csvSelectedSignal;
                    if (sigName.EndsWith("]"))
                    {
                        var endIndexStart = sigName.LastIndexOf("[", StringComparison.InvariantCulture);
                        if (endIndexStart > 0)
                        {
                            sigName = sigName.Remove(endIndexStart);
                            if (!array2dSignalNames.Contains(sigName))
                                array2dSignalNames.Add(sigName);
                        }
                    }
                }
                //... and 3-dim array signals - * as wildcard for the z dimension - [1][2][3][*]
                foreach (var csvSelectedSignal in array2dSignalNames)
                {
                    var sigName = csvSelectedSignal;
                    if (sigName.EndsWith("]"))
                    {
                        var endIndexStart = sigName.LastIndexOf("[", StringComparison.InvariantCulture);
                        if (endIndexStart > 0)
                        {
                            sigName = sigName.Remove(endIndexStart);
                            if (!array3dSignalNames.Contains(sigName))
                                array3dSignalNames.Add(sigName);
                        }
                    }
                }
            }

            /// <summary>
            /// Findet Signale, die in der Csv-Datei angegeben sind (anhand des Signalnamens + Message oder DaqList, falls vorhanden)
            /// </summary>
            /// <param name="signal">Signal aus dem Signalbrowser</param>
            /// <param name="found">if resultsset is !.IsEmpty --> <c>true</c>, ansonsten <c>false</c></param>
            /// <param name="compareNamesCaseInsensitive">Vergleich der Signalnamen soll caseinsensitiv durchgeführt werden</param>
            /// <returns>List of found signal elements</returns>
            public List<CsvSelectedSignal> FindMatchingCsvSignals(IImportDialogSignal signal, bool compareNamesCaseInsensitive, out bool found)
            {
                var stringComparison = compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                // An exact name match is tried first; array lookups only run when it fails.
                found = IsSignalInSignalNameList(signal, compareNamesCaseInsensitive);
                var foundArray = false;
                if (!found)
                {
                    // Array lookups apply only when SplitArray has a value; when it is null the
                    // signal is matched by exact name only.
                    if (signal.SplitArray.HasValue) // --> im Model gespeicherte Signale sind das Model-Signal oder erste element eines arrays. Importiert werden alle. 
                    {
                        // Signalnamen in der CSV-File die als Array-Signal bzw als zu separierendes Array sprechen (dann
                        // steht hinten noch ein Index dran (z.B. [0])
                        foundArray = IsSignalInArraySignalNameList(signal, compareNamesCaseInsensitive);
                        var sigMulti = signal as IMultidimensionalArraySignal;
                        // The 2D list is only tried for a Y size above 1, and the 3D list only
                        // when that also fails and the Z size is above 1.
                        if (!foundArray && sigMulti != null && sigMulti.ArrayDimensionSizeY > 1)
                        {
                            // 2-dim array
                            foundArray = IsSignalIn2DArraySignalNameList(signal, compareNamesCaseInsensitive);
                            if (!foundArray && sigMulti.ArrayDimensionSizeZ > 1)
                                // 3-dim array
                                foundArray = IsSignalIn3DArraySignalNameList(signal, compareNamesCaseInsensitive);
                        }
                    }
                }
                var results = new List<CsvSelectedSignal>();
                // found is reset when every candidate row fails DoesSignalMatch, so true means at
                // least one row was returned.
                if (found | foundArray)
                {
                    results = FindMatchingCsvSignals(signal, stringComparison, foundArray);
                    if (results.Count < 1)
                        found = false;
                }
                return results;
            }

            /// <summary>
            /// Findet Signale, die in der Csv-Datei angegeben sind (anhand des Signalnamens + Message oder DaqList, falls vorhanden)
            /// </summary>
            /// <param name="signal">Signal aus dem Signalbrowser</param>
            /// <param name="stringComparison">Kindof comparison to use</param>
            /// <param name="foundArray">True if signal is supposed to be found as array item</param>
            /// <returns>List of found signal elements</returns>
            private List<CsvSelectedSignal> FindMatchingCsvSignals(IImportDialogSignal signal, StringComparison stringComparison, bool foundArray)
            {
                List<CsvSelectedSignal> results = null;

                // For an array match, every row whose name starts with the signal's Name or
                // SignalKey followed by "[" is taken. If none is found, exact names are tried
                // next.
                if (foundArray)
                    // Alle Elemente des Array-Signals
                    results = FindAll(
                        o => o.SignalName.StartsWith(signal.Name + "[", stringComparison) ||
                             o.SignalName.StartsWith(signal.SignalKey + "[", stringComparison));
                if (results == null || results.Count < 1)
                    results = FindAll(o => o.SignalName.Equals(signal.Name, stringComparison) ||
                                           o.SignalName.Equals(signal.SignalKey, stringComparison));

                // es kann gleich mehrere Signale mit dem gleichen Namen geben, aber es darf bei den zusätzlichen Angaben 
                // nicht widersprüchlich gearbeitet werden.
                // Hat ein gefundenen Signalnamen in der CSV-Liste eine (zusätzliche) DAQ-Listen-, Ecu- oder Message-Angabe,
                // so muss diese Info stimmen, d.h. ist sie auch für den Message/DaqList/Ecu-Namen des Signals im Browser so da
                var matchingCsvSignals = new List<CsvSelectedSignal>();
                // Rows that contradict the signal are dropped; a warning goes out only when a
                // handler is present and the row names a DAQ list or message, or otherwise a DAQ
                // list number.
                foreach (var csvSignal in results)
                    if (!csvSignal.DoesSignalMatch(signal))
                    {
                        if (importHandler != null)
                            if (csvSignal.HasDaqListOrMessage)
                            {
                                string message = string.Format(Resources.ERROR_REQUESTED_DAQ_LIST_NOT_FOUND_FOR_SIGNAL, csvSignal.DaqListOrMessageName, csvSignal.SignalName);
                                importHandler.FireErrorMessage(message, MessageType.Warning);
                            }
                            else if (csvSignal.HasDaqListNumber)
                            {
                                string message = string.Format(Resources.ERROR_REQUESTED_DAQ_LIST_NUMBER_NOT_FOUND_FOR_SIGNAL, csvSignal.DaqListNumber, csvSignal.SignalName);
                                importHandler.FireErrorMessage(message, MessageType.Warning);
                            }
                    }
                    else
                    {
                        matchingCsvSignals.Add(csvSignal);
                    }
                return matchingCsvSignals;
            }

            /// <summary>
            /// Prüft, ob der Name des Signals in der CSV-Liste zu finden ist
            /// </summary>
            /// <param name="signal">Vergleichssignal für den Signalnamen</param>
            /// <param name="compareNamesCaseInsensitive">Vergleich der Signalnamen soll caseinsensitiv durchgeführt werden</param>
            /// <returns>True wenn ein Array-Signalname für das gesuchte Signal gefunden wurde</returns>
            private bool IsSignalInSignalNameList(IImportDialogSignal signal, bool compareNamesCaseInsensitive)
            {
                // SignalKey is tried before Name. The comparison uses the invariant culture,
                // unlike the ordinal comparison used in FindAll above, so both steps can match
                // slightly different names.
                var result = SignalNames.FirstOrDefault(o => string.Compare(o, signal.SignalKey, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                if (string.IsNullOrEmpty(result))
                    result = SignalNames.FirstOrDefault(o => string.Compare(o, signal.Name, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                return !string.IsNullOrEmpty(result);
            }


            /// <summary>
            /// Prüft, ob der Arraysignalname des Signals in der CSV-Liste zu finden ist
            /// </summary>
            /// <param name="signal">Vergleichssignal für den ArraySignalnamen</param>
            /// <param name="compareNamesCaseInsensitive">Vergleich der Signalnamen soll caseinsensitiv durchgeführt werden</param>
            /// <returns>True wenn ein Array-Signalname für das gesuchte Signal gefunden wurde</returns>
            private bool IsSignalInArraySignalNameList(IImportDialogSignal signal, bool compareNamesCaseInsensitive)
            {
                // Returns false right away when the CSV holds no indexed names.
                if (arraySignalNames.Count < 1)
                    return false;
                var result = arraySignalNames.FirstOrDefault(o => string.Compare(o, signal.SignalKey, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                if (string.IsNullOrEmpty(result))
                    result = arraySignalNames.FirstOrDefault(o => string.Compare(o, signal.Name, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                return !string.IsNullOrEmpty(result);
            }

            /// <summary>
            /// Same search as for one dimension, but on names with two trailing indices removed.
            /// </summary>
            private bool IsSignalIn2DArraySignalNameList(IImportDialogSignal signal, bool compareNamesCaseInsensitive)
            {
                if (array2dSignalNames.Count < 1)
                    return false;
                var result = array2dSignalNames.FirstOrDefault(o => string.Compare(o, signal.SignalKey, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                if (string.IsNullOrEmpty(result))
                    result = array2dSignalNames.FirstOrDefault(o => string.Compare(o, signal.Name, compareNamesCaseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0);
                return !string.IsNullOrEmpty(result);
            }
        }
    }
}
