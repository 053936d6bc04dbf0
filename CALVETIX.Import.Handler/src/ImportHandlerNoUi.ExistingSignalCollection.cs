/*
 * Gathers the signals of a previously imported ECU into a caller-owned dictionary that maps each
 * signal key to a list of signals, and deals with import signals that cannot be synchronized with
 * an old signal. GetAllExistingSignals walks the old ECU's protocols. For each one it picks the
 * first matching protocol interface, descends through that protocol's containers (DAQ lists,
 * messages, frames, transport layers) and appends every signal under its SignalKey. It also copies
 * every protocol into the supplied protocol collection. HandleInvalidSignal files an old signal
 * under a rejected import signal's key in the same list-per-key shape, detaches the import signal
 * from its parent list and raises a warning.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using MessageType = CALVETIX.Shared.Base.ErrorHandling.MessageType;


namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Old signal handling
        /// <summary>
        /// Records the old signal, removes the rejected import signal from the model and reports
        /// it. The old signal is filed under signal.SignalKey, the import signal's key, not under
        /// oldSignal's own key. Calling this twice for the same key gives a list of two old
        /// signals. Nothing prevents the same old signal from being added twice.
        /// </summary>
        private void HandleInvalidSignal(Dictionary<string, List<ISignal>> tempOldSignalList, IImportDialogSignal signal, ISignal oldSignal, SignalRejectReason rejectReason)
        {
            //store old signal
            if (tempOldSignalList.ContainsKey(signal.SignalKey))
            {
                // A list already exists for this key, so the old signal is appended. Calling Add
                // on the dictionary here would throw for the duplicate key.
                tempOldSignalList[signal.SignalKey].Add(oldSignal);
            }
            else
            {
                // This is the first old signal for this key, so a new one-element list is created.
                tempOldSignalList.Add(signal.SignalKey, new List<ISignal>() { oldSignal });
            }

            //remove
            var parentSignalList = signal.Parent as SignalList;
            // The as cast yields null when Parent is null or is not a SignalList. In that case the
            // import signal stays attached, but it is still stored above and warned about below.
            if (parentSignalList != null)
                parentSignalList.RemoveChild(signal);

            //error
            string errormessage;
            // Only the DataTypeNotSupportedByPlugIn reason selects the SPECIFIC_DATATYPE resource
            // text. Every other reject reason selects the general data type text. Both texts are
            // formatted with the import signal's Name.
            if (rejectReason != SignalRejectReason.DataTypeNotSupportedByPlugIn)
            {
                errormessage = string.Format(Resources.ERROR_SIGNAL_NOT_SYNCRONIZABLE_DUE_TO_DATATYPE, signal.Name);
            }
            else
            {
                errormessage = string.Format(Resources.ERROR_SIGNAL_NOT_SYNCRONIZABLE_DUE_TO_SPECIFIC_DATATYPE, signal.Name);
            }

            // Reported with MessageType.Warning after the signal has already been stored and
            // detached, so the message describes a change that has already happened.
            FireErrorMessage(errormessage, MessageType.Warning, false);
        }

        /// <summary>
        /// Get Signals from last imported protocols
        /// </summary>
        /// <param name="oldEcu"> Ecu from imported file -signals from name section were returned to ecu by importer</param>
        /// <param name="oldSignalList"> Signallist of old signals</param>
        protected static void GetAllExistingSignals(IEcu oldEcu, IDictionary<string, List<ISignal>> oldSignalList, ICollection<IProtocol> modelProtocols)
        {
            // When oldEcu is null the method returns without touching oldSignalList or
            // modelProtocols.
            if (null != oldEcu)
            {
                // Each protocol goes through an else-if chain, so only the first matching branch
                // runs. The order is CCP, XCP, KWP on CAN, free running or LIN, J1939, UDS,
                // FlexRay, GMLAN, SOME/IP, PDU, DLT. A protocol implementing two of these
                // interfaces contributes signals only through the earlier branch.
                foreach (IProtocol protocol in oldEcu.Protocols)
                {
                    // All twelve casts are evaluated up front. A cast that does not match yields
                    // null, and the chain below tests these results in its own order.
                    ICcpProtocol ccpProtocol = protocol as ICcpProtocol;
                    IXcpProtocol xcpProtocol = protocol as IXcpProtocol;
                    IKwpOnCanProtocol kwp2k = protocol as IKwpOnCanProtocol;
                    IFreeRunningProtocol freeRunningProtocol = protocol as IFreeRunningProtocol;
                    ILinProtocol linProtocol = protocol as ILinProtocol;
                    IUdsProtocol uds = protocol as IUdsProtocol;
                    IFlexRayProtocol flexRayProtocol = protocol as IFlexRayProtocol;
                    IJ1939Protocol j1939Protocol = protocol as IJ1939Protocol;
                    IGmLanProtocol gmLanProtocol = protocol as IGmLanProtocol;
                    ISomeIpProtocol someIpProtocol = protocol as ISomeIpProtocol;
                    IPduProtocol pduProtocol = protocol as IPduProtocol;
                    IDltProtocol dltProtocol = protocol as IDltProtocol;

                    // CCP signals come from both its DAQ lists and its calibration pages. A signal
                    // reached through both is appended twice under its key.
                    if (null != ccpProtocol)
                    {
                        foreach (ICcpDaqList daqList in ccpProtocol.DaqLists)
                        {
                            foreach (ICcpSignal ccpSignal in daqList.GetSignalList())
                            {
                                // This check-then-add step repeats in every branch. It keeps one
                                // list per key and appends all later signals with the same key.
                                // For example, two DAQ lists each holding key "X" leave a single
                                // entry "X" whose list holds two signals.
                                if (oldSignalList.ContainsKey(ccpSignal.SignalKey))
                                {
                                    oldSignalList[ccpSignal.SignalKey].Add(ccpSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { ccpSignal };
                                    oldSignalList.Add(ccpSignal.SignalKey, signalList);
                                }
                            }
                        }
                        // Calibration pages are optional here. When CalibrationPages is null only
                        // the DAQ list signals are collected.
                        if (null != ccpProtocol.CalibrationPages)
                        {
                            foreach (ICcpCalibrationPage ccpCalPage in ccpProtocol.CalibrationPages)
                            {
                                foreach (ICcpSignal ccpSignal in ccpCalPage.GetSignalList())
                                {
                                    if (oldSignalList.ContainsKey(ccpSignal.SignalKey))
                                    {
                                        oldSignalList[ccpSignal.SignalKey].Add(ccpSignal);
                                    }
                                    else
                                    {
                                        List<ISignal> signalList = new List<ISignal>() { ccpSignal };
                                        oldSignalList.Add(ccpSignal.SignalKey, signalList);
                                    }
                                }
                            }
                        }
                    }
                    else if (null != xcpProtocol)
                    {
                        // XCP is read the same way as CCP: DAQ list signals first, then
                        // calibration page signals, all under their own keys.
                        foreach (IXcpDaqList daqList in xcpProtocol.DaqListList)
                        {
                            foreach (IXcpSignal xcpSignal in daqList.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(xcpSignal.SignalKey))
                                {
                                    oldSignalList[xcpSignal.SignalKey].Add(xcpSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { xcpSignal };
                                    oldSignalList.Add(xcpSignal.SignalKey, signalList);
                                }
                            }
                        }

                        // Calibration page signals are appended after the DAQ list signals. A list
                        // for a key therefore holds DAQ signals before page signals, in
                        // enumeration order.
                        foreach (IXcpCalibrationPage xcpCalPage in xcpProtocol.CalibrationPages)
                        {
                            foreach (IXcpSignal xcpSignal in xcpCalPage.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(xcpSignal.SignalKey))
                                {
                                    oldSignalList[xcpSignal.SignalKey].Add(xcpSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { xcpSignal };
                                    oldSignalList.Add(xcpSignal.SignalKey, signalList);
                                }
                            }
                        }
                    }
                    else if (null != kwp2k)
                    {
                        // KWP on CAN has no intermediate container. Signals come straight from the
                        // protocol's GetSignalList.
                        foreach (IKwpOnCanSignal kwp2kSignal in kwp2k.GetSignalList())
                        {
                            if (oldSignalList.ContainsKey(kwp2kSignal.SignalKey))
                            {
                                oldSignalList[kwp2kSignal.SignalKey].Add(kwp2kSignal);
                            }
                            else
                            {
                                List<ISignal> signalList = new List<ISignal>() { kwp2kSignal };
                                oldSignalList.Add(kwp2kSignal.SignalKey, signalList);
                            }
                        }
                    }
                    else if (null != freeRunningProtocol || null != linProtocol)
                    {
                        // Free running and LIN share this branch because both expose CAN messages
                        // holding CAN database signals. The conditional expression uses the free
                        // running list whenever that cast succeeded, and falls back to the LIN
                        // list only otherwise.
                        foreach (ICanMessage canMessage in freeRunningProtocol != null ? freeRunningProtocol.CanMessageList : linProtocol.CanMessageList)
                        {
                            foreach (ICanDBSignal canSignal in canMessage.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(canSignal.SignalKey))
                                {
                                    oldSignalList[canSignal.SignalKey].Add(canSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { canSignal };
                                    oldSignalList.Add(canSignal.SignalKey, signalList);
                                }
                            }
                        }
                    }
                    else if (null != j1939Protocol)
                    {
                        // J1939 signals are collected message by message through the protocol's
                        // J1939 message list.
                        foreach (IJ1939Message j1939Message in j1939Protocol.J1939MessageList)
                        {
                            foreach (IJ1939Signal j1939Signal in j1939Message.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(j1939Signal.SignalKey))
                                {
                                    oldSignalList[j1939Signal.SignalKey].Add(j1939Signal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { j1939Signal };
                                    oldSignalList.Add(j1939Signal.SignalKey, signalList);
                                }
                            }
                        }
                    }
                    else if (null != uds)
                    {
                        // UDS is skipped entirely when SignalList is null. Otherwise its signals
                        // are read through GetSignalList with no container level.
                        if (null != uds.SignalList)
                        {
                            foreach (IUdsSignal udsSignal in uds.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(udsSignal.SignalKey))
                                {
                                    oldSignalList[udsSignal.SignalKey].Add(udsSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { udsSignal };
                                    oldSignalList.Add(udsSignal.SignalKey, signalList);
                                }
                            }
                        }
                    }
                    else if (null != flexRayProtocol)
                    {
                        // A null FrameList skips FlexRay. Otherwise every frame's signals are
                        // collected.
                        if (null != flexRayProtocol.FrameList)
                        {
                            foreach (IFlexRayFrame frame in flexRayProtocol.FrameList)
                            {
                                foreach (IFlexRaySignal flexRaySignal in frame.GetSignalList())
                                {
                                    if (oldSignalList.ContainsKey(flexRaySignal.SignalKey))
                                    {
                                        oldSignalList[flexRaySignal.SignalKey].Add(flexRaySignal);
                                    }
                                    else
                                    {
                                        List<ISignal> signalList = new List<ISignal>() { flexRaySignal };
                                        oldSignalList.Add(flexRaySignal.SignalKey, signalList);
                                    }
                                }
                            }
                        }
                    }
                    else if (null != gmLanProtocol)
                    {
                        // GMLAN signals are grouped by transmission class, and each class is
                        // enumerated in turn.
                        foreach (ITransmissionClass transmissionClass in gmLanProtocol.TransmissionClassList)
                        {
                            foreach (IGmLanSignal gmLanSignal in transmissionClass.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(gmLanSignal.SignalKey))
                                {
                                    oldSignalList[gmLanSignal.SignalKey].Add(gmLanSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { gmLanSignal };
                                    oldSignalList.Add(gmLanSignal.SignalKey, signalList);
                                }
                            }
                        }
                    }
                    else if (null != someIpProtocol)
                    {
                        // SOME/IP nests three levels deep: transport layer, then message, then
                        // signal. Only the outer transport layer list is checked for null.
                        if (null != someIpProtocol.SomeIpTransportLayerList)
                        {
                            foreach (ISomeIpTransportLayer transportLayer in someIpProtocol.SomeIpTransportLayerList)
                            {
                                foreach (ISomeIpMessage someIpMessage in transportLayer.SomeIpMessageList)
                                {
                                    foreach (ISomeIpSignal someIpSignal in someIpMessage.GetSignalList())
                                    {
                                        if (oldSignalList.ContainsKey(someIpSignal.SignalKey))
                                        {
                                            oldSignalList[someIpSignal.SignalKey].Add(someIpSignal);
                                        }
                                        else
                                        {
                                            List<ISignal> signalList = new List<ISignal>() { someIpSignal };
                                            oldSignalList.Add(someIpSignal.SignalKey, signalList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (null != pduProtocol)
                    {
                        // PDU follows the same three-level shape as SOME/IP: transport layer,
                        // message, signal. Only TransportLayerList is checked for null.
                        if (null != pduProtocol.TransportLayerList)
                        {
                            foreach (IPduIpTransportLayer transportLayer in pduProtocol.TransportLayerList)
                            {
                                foreach (IPduMessage pduMessage in transportLayer.MessageList)
                                {
                                    foreach (IPduSignal pduSignal in pduMessage.GetSignalList())
                                    {
                                        if (oldSignalList.ContainsKey(pduSignal.SignalKey))
                                        {
                                            oldSignalList[pduSignal.SignalKey].Add(pduSignal);
                                        }
                                        else
                                        {
                                            List<ISignal> signalList = new List<ISignal>() { pduSignal };
                                            oldSignalList.Add(pduSignal.SignalKey, signalList);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (null != dltProtocol)
                    {
                        // DLT signals are collected message by message.
                        foreach (IDltMessage dltMessage in dltProtocol.MessageList)
                        {
                            foreach (IDltSignal dltSignal in dltMessage.GetSignalList())
                            {
                                if (oldSignalList.ContainsKey(dltSignal.SignalKey))
                                {
                                    oldSignalList[dltSignal.SignalKey].Add(dltSignal);
                                }
                                else
                                {
                                    List<ISignal> signalList = new List<ISignal>() { dltSignal };
                                    oldSignalList.Add(dltSignal.SignalKey, signalList);
                                }
                            }
                        }

                    }
               
                    // Runs for every protocol, including ones that matched no branch or
                    // contributed no signals. modelProtocols therefore receives all of the old
                    // ECU's protocols in enumeration order. Whether duplicates are kept depends on
                    // the collection the caller passes.
                    modelProtocols.Add(protocol);
                }

            }
        }
        #endregion
    }
}
