/*
 * Turns bus traffic recorded in a source data node into plot signals in a target data group.
 * Convert picks a traffic interpreter for the source and imports one description file per mapping:
 * CAN and LIN files go through CanDbImport, FlexRay files through FlexRayImporter. Each message
 * passes through a time-sorted buffer and is decoded by the first mapping whose import knows its
 * id. The decoded values and their timestamps are written to temporary files owned by SignalInfo
 * objects, and CreateSignals then turns each filled SignalInfo into a signal with scaling, range,
 * unit and time settings. Temporary files of SignalInfo objects that were not turned into signals
 * are deleted in a finally block, and signals already added are removed again when the conversion
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Converter from traffic bus system files (including traffic inside iPEmotion-files)
    /// to plot signals
    /// </summary>
    public class TrafficToSignalConverter
    {
        /// <summary>
        /// Progress status in percent
        /// </summary>
        private double progress;
        /// <summary>
        /// List with traffic mappings
        /// </summary>
        private List<TrafficDescriptionFileMapping> trafficMappings;
        /// <summary>
        /// File extension filter for traffic description files
        /// </summary>
        private static readonly Dictionary<string, string>
            fileFilterList = new Dictionary<string, string>
                                 {
                                     {
                                        Resources.TRAFFIC_DESCRIPTION_CANDB,
                                        "*.dbc;*.xml"
                                     },
                                     {
                                         Resources.TRAFFIC_DESCRIPTION_LDF,
                                         "*.ldf"
                                     },
                                     {
                                         Resources.TRAFFIC_DESCRIPTION_AUTOSAR,
                                         "*.arxml"
                                     },
                                     {
                                         Resources.TRAFFIC_DESCRIPTION_FIBEX,
                                         "*.xml"
                                     }
                                 };

        /// <summary>
        /// Source of the conversion operation
        /// </summary>
        private DataNode sourceNode;
        /// <summary>
        /// Target of the conversion operation
        /// </summary>
        private DataGroup targetDataGroup;
        /// <summary>
        /// List of traffic signals which where inserted into the target datagroup.
        /// These traffic signals are removed, when conversion operation fails.
        /// </summary>
        private List<Signal> insertedSignals = new List<Signal>();
        /// <summary>
        /// Information about available traffic signals
        /// </summary>
        private List<SignalInfo> signalInfos = new List<SignalInfo>();
        /// <summary>
        /// Traffic descriptions, one object for each configured bus type
        /// </summary>
        private List<object> trafficImports = new List<object>();
        /// <summary>
        /// Traffic interpreter
        /// </summary>
        private ITrafficInterpreter trafficInterpreter;
        /// <summary>
        /// Flag if existing channel of the signals should be removed.
        /// </summary>
        private bool removeExistingChannel;

        /// <summary>
        /// Event, when state changed
        /// </summary>
        public event ConvertStateChangedEventHandler StateChanged;

        /// <summary>
        /// Only stores the arguments; no work is done until Convert runs. When
        /// removeExistingChannel is true, CreateSignals deletes any channel in the target group
        /// that has the same name as a new signal before adding that signal.
        /// </summary>
        public TrafficToSignalConverter(DataNode sourceNode, DataGroup targetDataGroup,
            List<TrafficDescriptionFileMapping> trafficMappings, bool removeExistingChannel=false)
        {
            this.sourceNode = sourceNode;
            this.targetDataGroup = targetDataGroup;
            this.trafficMappings = trafficMappings;
            this.removeExistingChannel = removeExistingChannel;
        }
        /// <summary>
        /// Returns true only when the source has messages and at least one mapping both matched a
        /// message and, if it uses a signal filter, has a non-empty selection. Any failure removes
        /// the signals added so far and surfaces as an ApplicationException.
        /// </summary>
        public bool Convert()
        {
            bool backValue = false;

            try
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Release, "DATA_POOL", "TrafficToSignalConverter::Convert() Start");
                // State from an earlier run is reset so Convert can be called again.
                // trafficImports is cleared too, so it stays index-aligned with trafficMappings.
                trafficInterpreter = null;
                trafficImports.Clear();
                signalInfos.Clear();
                insertedSignals.Clear();

                // Initialize
                progress = 0;

                // interpret source (iPEmotion etc.)
                trafficInterpreter = CheckSource(sourceNode);

                // The inner try makes sure temporary files are deleted and a final 100 percent
                // progress event is raised, even when importing or decoding throws.
                try
                {
                    // Import traffic files
                    bool atLeastTrafficDescriptionOneFile = false;
                    // A Can, Lin or FlexRay mapping adds exactly one entry to trafficImports,
                    // either the importer or null. This keeps index i of trafficImports matching
                    // mapping i, which HandleDataMessage relies on.
                    foreach (TrafficDescriptionFileMapping trafficMapping in trafficMappings)
                    {
                        switch (trafficMapping.TrafficType)
                        {
                            // LIN mappings use the same CanDbImport as CAN mappings.
                            // HandleDataMessage later keeps LIN frames and CAN frames apart by the
                            // mapping's TrafficType.
                            case TrafficType.Can:
                            case TrafficType.Lin:
                                CanDbImport canDbImport = new CanDbImport();
                                if (trafficMapping.UseSignalFilter)
                                {
                                    // With a signal filter, only the selected signals are handed
                                    // to the importer. IsSignalInFilterList still checks every
                                    // signal against the same list while decoding.
                                    canDbImport.ChannelsToImport = trafficMapping.ActiveSignalList.Signals;
                                }

                                if (!string.IsNullOrEmpty(trafficMapping.DescriptionFile) &&
                                    canDbImport.Import(trafficMapping.DescriptionFile, true))
                                {
                                    trafficImports.Add(canDbImport);
                                    atLeastTrafficDescriptionOneFile = true;
                                    // show warnings
                                    if (canDbImport.ImportErrorHappend)
                                    {
                                        // Import warnings are only reported through StateChanged
                                        // at the current progress; the mapping is still used.
                                        OnStateChanged(string.Format(Resources.CONVERT_TRAFFICTOSIGNAL_FINISHED_WITH_WARNINGS, trafficMapping.DescriptionFile), progress);

                                    }
                                }
                                else
                                {
                                    // An empty file name or a failed import leaves a null
                                    // placeholder, so this mapping never matches a message.
                                    trafficImports.Add(null);
                                }
                                break;

                            case TrafficType.FlexRay:
                                FlexRayImporter flexRayImporter = new FlexRayImporter();
                                if (trafficMapping.UseSignalFilter)
                                {
                                    flexRayImporter.ChannelsToImport = trafficMapping.ActiveSignalList.Signals;
                                }

                                if (!string.IsNullOrEmpty(trafficMapping.DescriptionFile) &&
                                    flexRayImporter.Import(trafficMapping.DescriptionFile))
                                {
                                    trafficImports.Add(flexRayImporter);
                                    atLeastTrafficDescriptionOneFile = true;
                                    // show warnings
                                    if (flexRayImporter.ImportErrorHappend)
                                    {
                                        OnStateChanged(string.Format(Resources.CONVERT_TRAFFICTOSIGNAL_FINISHED_WITH_WARNINGS, trafficMapping.DescriptionFile), progress);

                                    }
                                }
                                else
                                {
                                    trafficImports.Add(null);
                                }
                                break;
                        }
                    }

                    if (!atLeastTrafficDescriptionOneFile)
                    {
                        // the user has not specified a valid filename
                        throw new ParameterValueInvalidException(Resources.ERROR_NO_TRAFFIC_TO_SIGNAL_CONVERSION);
                    }

                    // Initialize
                    OnStateChanged(string.Empty, progress);

                    // create signals
                    if (trafficInterpreter.MessageCount > 0)
                    {
                        // Each message is worth 100 / MessageCount percent, and the event interval
                        // is the number of messages per whole percent, rounded up. With 200
                        // messages the step is 0.5 and the interval ceil(2) = 2, so an event is
                        // raised every second index. With 50 messages the step is 2 and the
                        // interval ceil(0.5) = 1.
                        double progressStep = 100.0/trafficInterpreter.MessageCount;
                        int progressStepInterval = (int)Math.Ceiling(1.0/progressStep);
                        // Holds up to 50 pending messages in time order, so timestamps that arrive
                        // slightly out of order still reach the signal files in ascending order.
                        LinkedList<ITrafficMessageBaseInfo> messageIndexBuffer = new LinkedList<ITrafficMessageBaseInfo>();
                        for (int index = 0, count = trafficInterpreter.MessageCount; index < count; index++)
                        {
                            // A message whose time is NaN is skipped completely and adds no
                            // progress. The final block in the finally clause still sets progress
                            // to 100.
                            double relativeTime = trafficInterpreter.GetMessageTime(index);

                            // Only, when relative time is ok
                            if (!double.IsNaN(relativeTime))
                            {
                                ITrafficMessageBaseInfo messageInfo = trafficInterpreter.GetAcutalInfo(index);
                                // The new message is inserted by time. Only after the buffer grows
                                // past 50 entries is its oldest entry decoded.
                                InsertSorted(messageIndexBuffer, messageInfo);
                                HandleMessageIndexBuffer(messageIndexBuffer, 50);

                                // update status event every progressStepInterval
                                progress += progressStep;
                                // The modulo uses the raw index, skipped NaN messages included, so
                                // events follow message positions rather than the count of decoded
                                // messages.
                                if (index%progressStepInterval == 0)
                                {
                                    OnStateChanged(string.Empty, progress);
                                }
                            }
                        }
                        // A threshold of 0 drains the buffer, so the last messages, up to 50, are
                        // decoded as well.
                        HandleMessageIndexBuffer(messageIndexBuffer, 0);

                        // inform about filtered out channels, also for directly entered signals
                        for (int i = 0; i < trafficMappings.Count; i++)
                        {
                            // IsSignalInDescriptionFile is set by HandleDataMessage when a message
                            // matched this mapping. A mapping with a configured file that never
                            // matched only raises a warning and does not count towards the result.
                            if (!trafficMappings[i].IsSignalInDescriptionFile &&
                                trafficMappings[i].DescriptionFile != string.Empty)
                            {
                                // warn only, when a description file is configured and signal not found
                                OnStateChanged(string.Format(Resources.ERROR_NO_SIGNAL_FOUND_IN_DBC_FILE, trafficMappings[i].DescriptionFile), progress);
                                continue;
                            }

                            // A filter with no selected signals lets nothing through
                            // IsSignalInFilterList, so it is reported and does not make the result
                            // true.
                            if (trafficMappings[i].UseSignalFilter && trafficMappings[i].ActiveSignalList.Count == 0)
                            {
                                OnStateChanged(String.Format(Resources.ERROR_TRAFFIC_TO_SIGNAL_NO_SIGNALS_SELECTED,
                                    trafficMappings[i].DescriptionFile, trafficMappings[i].InterfaceIndexString),
                                    progress);
                                continue;
                            }

                            // valid signals found
                            backValue = true;
                        }

                        // Configuration changes of the data pool are suspended while all signals
                        // are added. The finally block resumes them even if CreateSignals throws.
                        targetDataGroup.DataPool.SuspendConfigurationChange();
                        try
                        {
                            CreateSignals();
                        }
                        finally
                        {
                            targetDataGroup.DataPool.ResumeConfigurationChange();
                        }
                    }
                }
                finally
                {
                    // Wenn keine Can, keine Eintraege vorhanden sind, so sind keine temporaeren
                    // Dateien vorhanden, die geloescht werden muessen
                    DeleteTemporaryFiles();

                    // Finalize
                    progress = 100;
                    // Listeners always get a final 100 percent event, on success and on failure
                    // alike.
                    OnStateChanged(string.Empty, progress);
                }

                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Release, "DATA_POOL", "TrafficToSignalConverter::Convert() Ende");
            }
            catch (ApplicationException ex)
            {
                // Signals already added to the target group are deleted before the exception is
                // passed on.
                DeleteInsertedSignals(targetDataGroup, insertedSignals);
                throw ex;
            }
            catch(Exception ex)
            {
                // Any other exception is traced, the added signals are removed, and the exception
                // is wrapped as an ApplicationException with its message in the resource text.
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "DATA_POOL", "TrafficToSignalConverter::Convert() ExceptionHandler: {0}", ex.ToString());
                DeleteInsertedSignals(targetDataGroup, insertedSignals);
                ApplicationException ex2 = new ApplicationException(String.Format(Resources.ERROR_UNEXPECTED_EXCEPTION, ex.Message), ex);
                throw ex2;
            }

            return backValue;
        }

        /// <summary>
        /// Walks backwards from the tail because messages mostly arrive in time order, so the loop
        /// usually stops at once. With buffer times 1, 3, 5 and a new time 4, the walk stops at 3
        /// and inserts after it. A new time 0 runs off the head and is added first. Equal times
        /// stay in arrival order because the comparison is strict.
        /// </summary>
        private void InsertSorted(LinkedList<ITrafficMessageBaseInfo> messageIndexBuffer, ITrafficMessageBaseInfo message)
        {
            LinkedListNode<ITrafficMessageBaseInfo> node = messageIndexBuffer.Last;
            while (node != null && message.Time < node.Value.Time)
            {
                node = node.Previous;
            }

            if (node == null)
            {
                messageIndexBuffer.AddFirst(message);
            }
            else
            {
                messageIndexBuffer.AddAfter(node, message);
            }
        }

        /// <summary>
        /// Decodes and removes the oldest entries until no more than bufferCountThreshold remain.
        /// </summary>
        private void HandleMessageIndexBuffer(LinkedList<ITrafficMessageBaseInfo> messageIndexBuffer,
            int bufferCountThreshold)
        {
            while (messageIndexBuffer.Count > bufferCountThreshold)
            {
                HandleMessageIndex(messageIndexBuffer.First.Value);
                messageIndexBuffer.RemoveFirst();
            }
        }

        private void HandleMessageIndex(ITrafficMessageBaseInfo message)
        {
            // for lin-retimed measurements
            double relativeTime = message.Time;
            // LastMessageTime is set before the frame type checks, so error, statistic, bus info
            // and debug frames also move it forward.
            trafficInterpreter.LastMessageTime = relativeTime;

            if (message.IsErrorFrame)
            {
                // do not evaluate error frames
                return;
            }
            if (message.IsStatisticFrame)
            {
                // do not evaluate statistic frames
                return;
            }
            if (message.IsBusInfoFrame)
            {
                // do not evaluate bus info frames
                return;
            }
            if (message.IsDebugFrame)
            {
                // do not evaluate debug frames
                return;
            }

            // Only frames that passed all four type checks are decoded.
            HandleDataMessage(message);
        }

        private void HandleDataMessage(ITrafficMessageBaseInfo messageInfo)
        {
            // Remote frames are not supported, 
            // because they should have same data, as the last data frame

            if (messageInfo.IsRemoteFrame)
            {
                // do not evaluate remote frames
                return;
            }

            // For LIN frames only the low byte of the id is used for the lookup, so an id of
            // 0x1234 is looked up as 0x34.
            uint messageId = messageInfo.Id;
            bool isLinFrame = messageInfo.IsLinFrame;
            if (isLinFrame)
            {
                // keep lower byte of the id
                messageId = (messageId & 0xFF);
            }

            int interfaceNo = messageInfo.InterfaceNo;
            double time = messageInfo.Time;

            // ignore manual trigger events
            if ((trafficInterpreter is TestDriveTrafficInterpreter) &&
                interfaceNo == 15 &&
                ((TestDriveTrafficInterpreter)trafficInterpreter).IsManualTriggerFrame(
                    interfaceNo, messageInfo.Length))
            {
                // Frames on interface 15 that the test drive interpreter reports as manual trigger
                // frames are dropped before any mapping is consulted.
                return;
            }

            // handle message
            for (int i = 0; i < trafficMappings.Count; i++)
            {
                // The mappings are tried in order. The first match breaks the loop, so a message
                // is decoded by at most one mapping, even when several description files define
                // its id.
                TrafficDescriptionFileMapping trafficMapping = trafficMappings[i];

                CanDbImport canDbImport = trafficImports[i] as CanDbImport;
                FlexRayImporter flexRayImporter = trafficImports[i] as FlexRayImporter;

                if (canDbImport != null)
                {
                    // handle CAN traffic
                    Dictionary<uint, CanDbMessage> canDbMessageMap = canDbImport.MessageMap;
                    CanDbMessage canDbMessage;

                    // A negative InterfaceIndex accepts every interface. LIN frames only match Lin
                    // mappings and CAN frames only match Can mappings, and the id must be present
                    // in the imported message map.
                    if ((trafficMapping.InterfaceIndex < 0 || trafficMapping.InterfaceIndex == interfaceNo) &&
                        trafficMapping.TrafficType != TrafficType.FlexRay &&
                        !(isLinFrame && trafficMapping.TrafficType == TrafficType.Can) &&
                        !(!isLinFrame && trafficMapping.TrafficType == TrafficType.Lin) &&
                        canDbMessageMap.TryGetValue(messageId,
                        out canDbMessage))
                    {
                        // Marks the mapping as matched, which suppresses the not-found warning in
                        // Convert.
                        trafficMappings[i].IsSignalInDescriptionFile = true;
                        HandleCanMessage(messageInfo, canDbMessage, canDbMessage.SignalList,
                            trafficMappings[i], interfaceNo, time, isLinFrame);
                        break;
                    }
                }
                else if (flexRayImporter != null)
                {
                    // handle FlexRay traffic
                    // handle channel filter
                    Dictionary<uint, FlexRayFrameMap> frMessageMap = flexRayImporter.FramesMap;
                    // The FlexRay frame map holds one entry per id. GetFrame picks the frame
                    // definition for the cycle number that the interpreter reports for this
                    // message.
                    if (trafficMapping.InterfaceIndex < 0 || trafficMapping.InterfaceIndex == interfaceNo)
                    {
                        FlexRayFrameMap frMessageObject;
                        if (trafficMapping.TrafficType == TrafficType.FlexRay && 
                        frMessageMap.TryGetValue(messageId, out frMessageObject))
                        {
                            ImporterFlexRayFrame frMessage = frMessageObject.GetFrame(
                                 trafficInterpreter.GetFlexrayCycleNumber(messageInfo.Index));
                            // If no frame is defined for this cycle, the mapping counts as not
                            // matched and the loop goes on to the next mapping.
                            if (frMessage != null)
                            {
                                trafficMappings[i].IsSignalInDescriptionFile = true;
                                HandleFlexRayFrame(messageInfo, frMessage.SignalList,
                                    trafficMappings[i], interfaceNo, time);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle CAN message
        /// </summary>
        /// <param name="message">Can message information from traffic interetpreter</param>
        /// <param name="messageObject">Message object from traffic description file interpreter</param>
        /// <param name="signalList">List with contained signals</param>
        /// <param name="map">Traffic mapping with signal filter</param>
        /// <param name="interfaceNo">Interface number</param>
        /// <param name="time">Time of messsage</param>
        /// <param name="isLinFrame">True, when LIN-Frame is handled; false, when CAN-Frame is handled</param>
        private void HandleCanMessage(ITrafficMessageBaseInfo message, CanDbMessage messageObject, System.Collections.IList signalList,
            TrafficDescriptionFileMapping map, int interfaceNo, double time, bool isLinFrame)
        {
            // The raw payload is read once and every signal of the message is extracted from it.
            // The same timeStream variable is passed by ref to each CreateCanInfo call for this
            // message, so a stream set by one call can be handed to the later signals of the same
            // message.
            byte[] date = trafficInterpreter.GetMessageBytes(message.Index);
            FileStream timeStream = null;

            foreach (ImporterSignal signal in signalList)
            {
                // Filtered-out signals and signals that yield no bytes add no value and create no
                // SignalInfo.
                if (IsSignalInFilterList(map, signal))
                {
                    byte[] binarySignalValue = signal.GetSignalData(date);
                    if (binarySignalValue != null && binarySignalValue.Length > 0)
                    {
                        // Tag caches the SignalInfo on the importer signal. That object lives in
                        // the import across all messages, so the info is created on the first
                        // value only and reused for later ones.
                        SignalInfo signalInfo = signal.Tag as SignalInfo;
                        if (signalInfo == null)
                        {
                            signalInfo = CanSignalInfo.CreateCanInfo(signal, isLinFrame,
                                messageObject, ref timeStream);
                            SetSignalInfos(interfaceNo, signalInfo, signal);
                        }

                        AddValue(time, signalInfo, binarySignalValue);
                    }
                }
            }
        }

        /// <summary>
        /// Handle FlexRay frame
        /// </summary>
        /// <param name="message">Message information from traffic interpreter</param>
        /// <param name="signalList">List with contained signals</param>
        /// <param name="map">Traffic mapping with signal filter</param>
        /// <param name="interfaceNo">Interface number</param>
        /// <param name="time">Time of message</param>
        private void HandleFlexRayFrame(ITrafficMessageBaseInfo message,
            System.Collections.IList signalList, TrafficDescriptionFileMapping map, int interfaceNo, double time)
        {
            // timeStreamMap lives for this one frame only. It lets signals of the same frame that
            // share an UpdateBitPosition be handed the same time stream.
            byte[] date = trafficInterpreter.GetMessageBytes(message.Index);
            Dictionary<int, FileStream> timeStreamMap = new Dictionary<int, FileStream>();

            foreach (ImporterFlexRaySignal signal in signalList.OfType<ImporterFlexRaySignal>())
            {
                // A signal is decoded only if it passes the filter and IsValidData accepts the
                // payload.
                if (IsSignalInFilterList(map, signal) && signal.IsValidData(date))
                {
                    byte[] binarySignalValue = signal.GetSignalData(date);
                    if (binarySignalValue != null && binarySignalValue.Length > 0)
                    {
                        SignalInfo signalInfo = signal.Tag as SignalInfo;
                        if (signalInfo == null)
                        {
                            FileStream timeStream = null;
                            // An existing stream for this update bit position is passed in. If the
                            // factory returns a new stream, it is stored so later signals with the
                            // same position can use it.
                            bool existTimeStream = timeStreamMap.TryGetValue(signal.UpdateBitPosition,
                                out timeStream);

                            signalInfo = FlexraySignalInfo.CreateFlexRayInfo(signal, 
                                ref timeStream);
                            SetSignalInfos(interfaceNo, signalInfo, signal);

                            if (!existTimeStream && timeStream != null)
                            {
                                timeStreamMap.Add(signal.UpdateBitPosition, timeStream);
                            }
                        }

                        AddValue(time, signalInfo, binarySignalValue);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the name and interface number to the SignalInfo. CheckSignalName runs against the
        /// list before the info is added, so the list does not yet contain the info itself. Setting
        /// Tag last makes later messages reuse this info.
        /// </summary>
        private void SetSignalInfos(int interfaceNo, SignalInfo signalInfo, ImporterSignal signal)
        {
            signalInfo.SignalName = signalInfo.Signal.Name;
            signalInfo.InterfaceNo = interfaceNo;
            signalInfo.CheckSignalName(signalInfos);
            signalInfos.Add(signalInfo);

            signal.Tag = signalInfo;
        }

        private void AddValue(double time, SignalInfo signalInfo, byte[] binarySignalValue)
        {
            // The relative time in seconds is turned into ticks and added to the interpreter's
            // reference start. For example, 1.5 s becomes 15,000,000 ticks; the cast drops any
            // fraction of a tick.
            var measurementStartTime = trafficInterpreter.ReferenceStartTime +
                                       TimeSpan.FromTicks((Int64) (time*TimeSpan.TicksPerSecond));
            var binaryTime = TimeTool.DateTimeToInternalTime(measurementStartTime);

            // The time value is written as the byte form of binaryTime, next to the raw signal
            // bytes.
            signalInfo.AddValue(BitConverter.GetBytes(binaryTime), binarySignalValue);
        }

        /// <summary>
        /// Without a filter every signal passes, and an empty filter passes none. Otherwise
        /// ActiveSignalList maps a signal name to message names: a single empty name accepts the
        /// signal in any message, and any other list requires that it contain the name of the
        /// signal's parent.
        /// </summary>
        public static bool IsSignalInFilterList(TrafficDescriptionFileMapping map, ImporterSignal signal)
        {
            if (!map.UseSignalFilter)
            {
                return true;
            }

            if (map.ActiveSignalList.Count == 0)
            {
                return false;
            }

            List<string> names;
            if (!map.ActiveSignalList.TryGetValue(signal.Name, out names))
            {
                return false;
            }

            if (names.Count == 1 && String.IsNullOrEmpty(names[0]))
            {
                // no message names defined
                return true;
            }

            if (!names.Contains(signal.Parent.Name))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// All streams are closed first, so the temporary files are complete before AddSignal
        /// receives their names.
        /// </summary>
        private void CreateSignals()
        {
            foreach (SignalInfo info in signalInfos)
            {
                info.Close();
            }

            for (int i = 0; i < signalInfos.Count; i++)
            {
                SignalInfo signalInfo = signalInfos[i];

                // Only infos with at least one value and both temporary files present become
                // signals; the others stay in the list and are cleaned up by DeleteTemporaryFiles.
                if (signalInfo.Count > 0
                    && !string.IsNullOrEmpty(signalInfo.FileNameTime)
                    && !string.IsNullOrEmpty(signalInfo.FileNameValue)
                    && File.Exists(signalInfo.FileNameTime)
                    && File.Exists(signalInfo.FileNameValue))
                {
                    string signalName = signalInfo.SignalName;
                    if (removeExistingChannel && targetDataGroup.ContainsChannel(signalName))
                    {
                        targetDataGroup.DeleteChannel(signalName);
                    }
                    // X is the INT64 time file and Y the value file in the signal's own data type.
                    // Both use zero offset, and their element size and stride equal the size of
                    // that data type.
                    Signal signal =
                        targetDataGroup.AddSignal(signalName,
                                                  signalInfo.Count, // length
                                                  DataType.INT64, // x datatype
                                                  signalInfo.FileNameTime, // x stream
                                                  (ushort)
                                                  DataType.INT64.GetDataSize(),
                                                  // x element size
                                                  0, // x offset
                                                  DataType.INT64.GetDataSize(),
                                                  // x stride
                                                  0, // x order
                                                  0, // x byte order
                                                  signalInfo.Signal.DataType, // y datatype
                                                  signalInfo.FileNameValue, // y stream
                                                  (ushort)
                                                  signalInfo.Signal.
                                                      DataType.
                                                      GetDataSize(),
                                                  // y element size
                                                  0, // y offset
                                                  signalInfo.Signal.
                                                      DataType.
                                                      GetDataSize(),
                                                  // y stride
                                                  0, // y order
                                                  0, // y byte order
                                                  true,
                                                  true);
                    // Removing the info and stepping i back keeps the loop on the next entry. It
                    // also keeps DeleteTemporaryFiles away from the files just handed to
                    // AddSignal.
                    if (signalInfos.Remove(signalInfo))
                    {
                        i--;
                    }
                    // Recorded so DeleteInsertedSignals can roll the signal back if a later step
                    // throws.
                    insertedSignals.Add(signal);

                    // Conversion
                    //factor offset?
                    IFactorOffsetScaling scalingFactorOffset = signalInfo.Signal.OptScaling as IFactorOffsetScaling;

                    // CompuTab?
                    ICompuTabScaling scalingCompu = signalInfo.Signal.OptScaling as ICompuTabScaling;

                    // VTab?
                    IVTabScaling scalingVtab = signalInfo.Signal.OptScaling as IVTabScaling;

                    // Only one transformation is applied, with CompuTab taking precedence over
                    // VTab and VTab over factor and offset.
                    if (scalingCompu != null)
                    {
                        // CompuTab
                        double[] x = new double[scalingCompu.Keys.Count];
                        // The keys are used in their enumeration order, each paired with the value
                        // the table returns for it.
                        double[] y = new double[scalingCompu.Keys.Count];
                        int index = 0;
                        foreach (double key in scalingCompu.Keys)
                        {
                            double sensorValue = key;
                            x[index] = sensorValue;
                            y[index] = scalingCompu[sensorValue];
                            index++;
                        }
                        signal.Y.Transformation = new TransformationLinearizeNumeric(x, y, 1.0, 0.0);
                    }
                    else if (scalingVtab != null)
                    {
                        // VTab
                        int entryCount = scalingVtab.GetEntryCount();
                        double[] sensorMinValues = new double[entryCount];
                        double[] sensorMaxValues = new double[entryCount];
                        string[] descriptionValues = new string[entryCount];

                        for (int entryIndex = 0; entryIndex < entryCount; entryIndex++)
                        {
                            var entry = scalingVtab.GetEntry(entryIndex);
                            sensorMinValues[entryIndex] = entry.SensorMin;
                            sensorMaxValues[entryIndex] = entry.SensorMax;
                            descriptionValues[entryIndex] = entry.DisplayText;
                        }
                        // Each VTab entry gives a sensor range and a display text, and the table's
                        // default text, factor and offset are passed along with them.
                        signal.Y.Transformation = new TransformationVtabNumeric(sensorMinValues, sensorMaxValues,
                            descriptionValues, scalingVtab.DefaultText, 1.0, 0.0,
                            scalingVtab.Factor, scalingVtab.Offset);
                    }
                    else if (scalingFactorOffset != null)
                    {
                        // Factor, offset
                        signal.Y.Transformation =
                            new TransformationFactorOffsetNumeric(scalingFactorOffset.Factor,
                                                                  scalingFactorOffset.Offset);
                    }

                    // Display range?
                    if (signalInfo.Signal.DisplayMax > signalInfo.Signal.DisplayMin)
                    {
                        // display range
                        signal.Y.SetDisplayRange(signalInfo.Signal.DisplayMin,
                                                 signalInfo.Signal.DisplayMax,
                                                 false);
                    }
                    else if (signalInfo.Signal.PhysMax > signalInfo.Signal.PhysMin)
                    {
                        // physical range
                        signal.Y.SetDisplayRange(signalInfo.Signal.PhysMin,
                                                 signalInfo.Signal.PhysMax,
                                                 false);
                    }

                    //Unit?
                    signal.Y.Unit = signalInfo.Signal.Unit;

                    //Comment?
                    if (!string.IsNullOrEmpty(signalInfo.Signal.Comment))
                    {
                        signal.Y.Comment = signalInfo.Signal.Comment;
                    }

                    // time
                    signal.X.IsTimeFormat = true;
                    // The X axis is marked as time, with the target group's UTC offset and the
                    // interpreter's reference start as its zero point, matching the times built in
                    // AddValue.
                    signal.X.SourceTimeUtcOffset = targetDataGroup.SourceTimeUtcOffset;
                    signal.X.RelativeTimeZeroPoint = trafficInterpreter.ReferenceStartTime;

                    // Reference
                    signal.Reference = signalInfo.Signal.Reference;
                }
            }
        }

        /// <summary>
        /// Checks iPEmotion-file, if it is iPEmotion-file with traffic and if it can be converted
        /// to binary properties
        /// </summary>
        /// <param name="dataNode">iPEmotion-file node</param>
        /// <returns>Traffic interpreter, when file is a traffic file; null otherwise</returns>
        public static ITrafficInterpreter CheckSource(DataNode dataNode)
        {
            // The iPEmotion interpreter is tried first and the test drive interpreter only if that
            // yields null. The result is null when neither recognizes the node.
            var result = IpemotionTrafficInterpreter.CreateTrafficInterpreter(dataNode) ??
                TestDriveTrafficInterpreter.CreateTrafficInterpreter(dataNode);

            return result;
        }

        /// <summary>
        /// Checks, if given related datanode contains a traffic bus
        /// </summary>
        /// <param name="dataNode">related datanode</param>
        /// <returns>true, when traffic is detected; false otherwise</returns>
        public static bool IsTraffic(DataNode dataNode)
        {
            // Uses the same order of checks as CheckSource.
            if (IpemotionTrafficInterpreter.IsTraffic(dataNode))
            {
                return true;
            }
            if (TestDriveTrafficInterpreter.IsTraffic(dataNode))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Checks, if given related datanode contains multiple interfaces.
        /// </summary>
        /// <param name="dataNode">related datanode</param>
        /// <returns>true, when multiple interfaces are detected; false otherwise</returns>
        public static bool HasMultipleInterfaces(DataNode dataNode)
        {
            // Same order as IsTraffic; true as soon as either interpreter reports more than one
            // interface.
            if (IpemotionTrafficInterpreter.HasMultipleInterfaces(dataNode))
            {
                return true;
            }
            if (TestDriveTrafficInterpreter.HasMultipleInterfaces(dataNode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets file extension filters for given traffic type
        /// </summary>
        /// <param name="type">traffic type</param>
        /// <returns>file extension filters</returns>
        public static string GetFileExtensionFilters(TrafficType type)
        {
            // Builds a file dialog filter of "label (pattern)|pattern" pairs, headed by an "all
            // supported" entry that joins the distinct patterns. For Can, only the LDF entry is
            // dropped, which gives "*.dbc;*.xml;*.arxml". For FlexRay, the LDF and CANdb entries
            // are dropped. For Lin, the AUTOSAR entry and the entry that is exactly "*.xml" are
            // dropped, while "*.dbc;*.xml" stays.
            string allSearchPattern = string.Empty;
            string filter = string.Empty;

            foreach (KeyValuePair<string, string> trafficFilter in fileFilterList)
            {
                if ((type == TrafficType.Lin || !trafficFilter.Value.Contains(".ldf")) &&
                    (type != TrafficType.FlexRay || !trafficFilter.Value.Contains(".dbc")) &&
                    (type != TrafficType.Lin || !trafficFilter.Value.Contains(".arxml")) &&
                    (type != TrafficType.Lin || !trafficFilter.Value.Equals("*.xml")))
                {
                        filter += String.Format("{0} ({1})|{1}", trafficFilter.Key, trafficFilter.Value);
                        filter += "|";

                    // The contains check keeps a pattern that is already present from being added
                    // twice to the combined list.
                    if (!allSearchPattern.Contains(trafficFilter.Value))
                    {
                        allSearchPattern += trafficFilter.Value;
                        allSearchPattern += ";";
                    }
                }
            }

            // Removes the trailing ';'. For every traffic type either the CANdb or the AUTOSAR
            // entry passes, so the string is not empty here.
            allSearchPattern = allSearchPattern.Substring(0, allSearchPattern.Length - 1);
            filter = String.Format("{0} ({1})|{1}", Resources.ALL_SUPPORTED, allSearchPattern) + "|" + filter;

            // Removes the trailing '|' left after the last entry.
            return filter.Substring(0, filter.Length - 1);
        }

        public static bool IsValidExtension(string ext)
        {
            // A plain substring test against the pattern strings, so ".xml" or ".dbc" match. An
            // empty ext returns true because every pattern contains the empty string.
            return fileFilterList.Any(filterExtension => filterExtension.Value.Contains(ext));
        }

        /// <summary>
        /// The event is raised synchronously on the converting thread; with no subscribers nothing
        /// happens.
        /// </summary>
        private void OnStateChanged(string message, double progress)
        {
            if (StateChanged != null)
            {
                StateChanged(this, new ConvertStateChangedEventArgs(message, progress));
            }
        }

        /// <summary>
        /// Each deletion has its own try, so one failing channel does not stop the others from
        /// being removed; failures are only traced.
        /// </summary>
        private void DeleteInsertedSignals(DataGroup targetDataGroup, List<Signal> insertedSignals)
        {
            foreach (Signal signal in insertedSignals)
            {
                try
                {
                    targetDataGroup.DeleteChannel(signal.Name);
                }
                catch (Exception ex)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "DATA_POOL", "TrafficToSignalConverter::DeleteInsertedSignals() Exception beim Entfernen hinzugefügter Signale: {0}.", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Only infos still in signalInfos are cleaned up. Those turned into signals were removed
        /// from the list by CreateSignals.
        /// </summary>
        private void DeleteTemporaryFiles()
        {
            foreach (SignalInfo signalInfo in signalInfos)
            {
                signalInfo.DeleteFiles();
            }
        }
    }

    /// <summary>
    /// Class for saving temporary CAN Signal Data
    /// </summary>
    public abstract class SignalInfo
    {
        /// <summary>
        /// The temporary value file, which this instance always owns.
        /// </summary>
        private readonly FileStream valueStream;
        private readonly BinaryWriter timeWriter;
        private readonly BinaryWriter valueWriter;
        /// <summary>
        /// True when the time stream came from another SignalInfo. In that case this instance never
        /// writes times and never closes or deletes the time file, because its owner does that.
        /// </summary>
        private readonly bool isExternalTimeStream;
        private readonly int dataSize;

        public abstract void CheckSignalName(List<SignalInfo> signalInfos);

        /// <summary>
        /// Path.GetTempFileName creates an empty temporary file, which is opened for both values
        /// and times; this instance owns both files.
        /// </summary>
        protected SignalInfo(ImporterSignal signal)
        {
            Signal = signal;
            SignalName = string.Empty;

            string tempFile = Path.GetTempFileName();
            valueStream = new FileStream(tempFile, FileMode.OpenOrCreate);
            valueWriter = new BinaryWriter(valueStream);

            string tempTimeFile = Path.GetTempFileName();
            TimeStream = new FileStream(tempTimeFile, FileMode.OpenOrCreate);
            timeWriter = new BinaryWriter(TimeStream);

            // dataSize sets how many bytes of each binary value are written.
            dataSize = signal.DataType.GetDataSize();
        }

        /// <summary>
        /// Uses a time stream from another signal. timeWriter stays null, so AddValue writes only
        /// values here.
        /// </summary>
        protected SignalInfo(ImporterSignal signal, FileStream timeStream)
        {
            Signal = signal;
            SignalName = string.Empty;

            // Do not delete time stream, it is shared with other signals!
            TimeStream = timeStream;
            isExternalTimeStream = true;

            string tempFile = Path.GetTempFileName();
            valueStream = new FileStream(tempFile, FileMode.OpenOrCreate);
            valueWriter = new BinaryWriter(valueStream);

            dataSize = signal.DataType.GetDataSize();
        }

        /// <summary>
        /// Close all open streams
        /// </summary>
        public void Close()
        {
            // The time stream is closed only by the instance that owns it.
            valueStream.Close();
            if (!isExternalTimeStream && TimeStream != null)
            {
                timeWriter.Close();
                TimeStream.Close();
            }
        }

        public void DeleteFiles()
        {
            // Each stream is closed before its file is deleted; the time file is deleted only by
            // its owner.
            if (!isExternalTimeStream && TimeStream != null)
            {
                TimeStream.Close();
                File.Delete(TimeStream.Name);
            }
            if (valueStream != null)
            {
                valueStream.Close();
                File.Delete(valueStream.Name);
            }
        }

        /// <summary>
        /// Incremented once for each value written; CreateSignals uses it as the signal length.
        /// </summary>
        public int Count
        {
            get;
            private set;
        }

        public string FileNameTime
        {
            get
            {
                if (TimeStream == null)
                {
                    return string.Empty;
                }
                return TimeStream.Name;
            }
        }

        public string FileNameValue
        {
            get
            {
                if (valueStream == null)
                {
                    return string.Empty;
                }
                return valueStream.Name;
            }
        }

        public ImporterSignal Signal
        {
            get;
            private set;
        }

        public FileStream TimeStream
        {
            get;
            private set;
        }

        /// <summary>
        /// Add time and signal value to buffer
        /// </summary>
        /// <param name="binaryTime">binary time stamp</param>
        /// <param name="binaryValue">binary signal value</param>
        public void AddValue(byte[] binaryTime, byte[] binaryValue)
        {
            if (valueWriter != null)
            {
                // Exactly dataSize bytes are written. A binaryValue shorter than that makes
                // BinaryWriter throw an ArgumentException.
                valueWriter.Write(binaryValue, 0, dataSize);
                this.Count++;
            }

            // Only the owner of the time stream writes timestamps, so a time stream shared within
            // one message or frame gets one entry per AddValue call made by its owner.
            if (timeWriter != null && !isExternalTimeStream)
            {
                timeWriter.Write(binaryTime);
            }
        }

        public string SignalName
        {
            get;
            set;
        }

        public int InterfaceNo
        {
            get;
            set;
        }
    }
}
