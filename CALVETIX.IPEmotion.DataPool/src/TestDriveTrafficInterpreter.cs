/*
 * Reads CAN traffic recorded by TESTDrive from a data group whose user properties hold a reference
 * start time and a reference CAN timestamp, and whose fourteen channels hold time, interface,
 * identifier, DLC, info, state and eight data bytes. IsTraffic checks that shape without side
 * effects, while CreateTrafficInterpreter repeats the checks, reads the time-zone offset, time
 * correction factor and version into a TrafficInfo, binds the channels, verifies that they all
 * have equal length and then builds the interpreter. Accessors that read a row's fields, except
 * GetMessageByte, first call RefreshActualMessage. That method loads one row into the actual*
 * fields only when the index changes, so repeated queries on the same message reuse the cached
 * row. Frame classification decodes bits of the Info and State channels. IsStatisticFrame also
 * writes bus statistics into the shared TrafficInfo, and GetStatistics later returns them
 * depending on which row was loaded last.
 */
using System;
using System.Globalization;

using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.DataPool.Properties;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Stellt den Datenzugriff auf die TESTDrive Traffic-Daten bereit.
    /// </summary>
    public class TestDriveTrafficInterpreter : ITrafficInterpreter
    {
        /// <summary>
        /// Shared description of the traffic source, built once by CreateTrafficInterpreter. It is
        /// handed out through the TrafficInfo property, and statistic frames write into it.
        /// </summary>
        private TrafficInfo trafficInfo;

        /// <summary>
        /// Cache of the row last loaded by RefreshActualMessage; these fields are valid only for
        /// the index held in actualMessageIndex.
        /// </summary>
        private double actualMessageTime;
        private double actualMessageRawTime;
        private double lastMessageTime;
        private int actualMessageLength;
        private uint actualMessageId;
        private uint actualMessageInfo;
        private byte actualMessageState;
        private int actualMessageInterfaceNo;


        /// <summary>
        /// Answers with the same test as IsTraffic, so any group recognised as TESTDrive traffic is
        /// reported as having multiple interfaces.
        /// </summary>
        public static bool HasMultipleInterfaces(DataNode dataNode)
        {
            return IsTraffic(dataNode);
        }

        /// <summary>
        /// Gibt zurück, ob der Datenknoten Traffic-Daten enthält.
        /// </summary>
        /// <param name="dataNode"></param>
        public static bool IsTraffic(DataNode dataNode)
        {
            // Only a DataGroup can carry the user properties and channels checked below, so any
            // other node type is rejected at once.
            if (!(dataNode is DataGroup))
            {
                return false;
            }
            DataGroup trafficDataGroup = (DataGroup)dataNode;

            // Passen die benötigten Eigenschaften?
            if (!trafficDataGroup.UserPropertyList.ContainsKey("TESTDrive Traffic start time"))
            {
                return false;
            }
            long refStartTime;
            // The start time must parse as a long, because CreateTrafficInterpreter later turns it
            // into a DateTime with DateTime.FromBinary.
            if (!long.TryParse(trafficDataGroup.UserPropertyList["TESTDrive Traffic start time"], out refStartTime))
            {
                return false;
            }
            if (!trafficDataGroup.UserPropertyList.ContainsKey("TESTDrive Traffic CAN timestamp"))
            {
                return false;
            }
            long refCanTimestamp;
            if (!long.TryParse(trafficDataGroup.UserPropertyList["TESTDrive Traffic CAN timestamp"], out refCanTimestamp))
            {
                return false;
            }

            // This channel list must stay identical to the one in CreateTrafficInterpreter;
            // otherwise a group could pass here and still throw there.
            if (!trafficDataGroup.ContainsChannel("Time") ||
                !trafficDataGroup.ContainsChannel("Interface") ||
                !trafficDataGroup.ContainsChannel("MessageId") ||
                !trafficDataGroup.ContainsChannel("DLC") ||
                !trafficDataGroup.ContainsChannel("Info") ||
                !trafficDataGroup.ContainsChannel("State") ||
                !trafficDataGroup.ContainsChannel("Data[0]") ||
                !trafficDataGroup.ContainsChannel("Data[1]") ||
                !trafficDataGroup.ContainsChannel("Data[2]") ||
                !trafficDataGroup.ContainsChannel("Data[3]") ||
                !trafficDataGroup.ContainsChannel("Data[4]") ||
                !trafficDataGroup.ContainsChannel("Data[5]") ||
                !trafficDataGroup.ContainsChannel("Data[6]") ||
                !trafficDataGroup.ContainsChannel("Data[7]"))
            {
                return false;
            }

            // alle Bedingungen sind erfüllt

            return true;
        }


        /// <summary>
        /// Throws ApplicationException with the formatted no-traffic message when any required
        /// property or channel is missing, cannot be parsed, or does not match the time channel's
        /// length. Optional settings (correction factor, time-zone offset, version) fall back
        /// silently.
        /// </summary>
        public static ITrafficInterpreter CreateTrafficInterpreter(DataNode dataNode)
        {
            ITrafficInterpreter trafficInterpreter = null;
            TrafficInfo trafficInfo = new TrafficInfo();
            DataGroup trafficDataGroup = dataNode as DataGroup;

            // The message is formatted before the type check so that every failure below throws
            // the same text; the traced messages tell the cases apart.
            string errorMessage = String.Format(Resources.ERROR_FORMAT_NO_TRAFFIC_DATA, dataNode.Name);
            if (trafficDataGroup == null)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Der Datenknoten ist keine Datengruppe.");
                throw new ApplicationException(errorMessage);
            }

            // alle relevanten Eigenschaften auslesen

            if (!trafficDataGroup.UserPropertyList.ContainsKey("TESTDrive Traffic start time"))
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Die Traffic-Datengruppe enthält keine Referenz auf die Startzeit.");
                throw new ApplicationException(errorMessage);
            }
            long refStartTimeRaw;
            if (!long.TryParse(trafficDataGroup.UserPropertyList["TESTDrive Traffic start time"], out refStartTimeRaw))
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Die Traffic-Datengruppe enthält eine ungültige Referenz auf die Startzeit..");
                throw new ApplicationException(errorMessage);
            }

            // DateTime.FromBinary decodes a 64-bit value that includes the DateTime kind, so the
            // start time keeps its local/UTC marking for the later ToUniversalTime and ToLocalTime
            // conversions.
            trafficInfo.ReferenceStartTime = DateTime.FromBinary(refStartTimeRaw);

            if (!trafficDataGroup.UserPropertyList.ContainsKey("TESTDrive Traffic CAN timestamp"))
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Die Traffic-Datengruppe enthält keine Referenz auf die CAN-Startzeit.");
                throw new ApplicationException(errorMessage);
            }
            long refCanTimestamp;
            if (!long.TryParse(trafficDataGroup.UserPropertyList["TESTDrive Traffic CAN timestamp"], out refCanTimestamp))
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Die Traffic-Datengruppe enthält eine ungültige Referenz auf die CAN-Startzeit.");
                throw new ApplicationException(errorMessage);
            }
            // Raw time stamps are measured against this value: RefreshActualMessage subtracts it,
            // and FindTimePosition adds it back.
            trafficInfo.ReferenceCanTimeStamp = refCanTimestamp;

            // Optional property. If it is missing or does not parse, FpgaTimeCorrectionFactor is
            // left as TrafficInfo set it.
            if (trafficDataGroup.UserPropertyList.ContainsKey("<!--#FPGA_TIME_CORRECTION_FACTOR"))
            {
                double corrFactor = 1;
                // An empty culture name gives the invariant culture, which uses a dot as decimal
                // separator regardless of the machine's regional settings.
                if (double.TryParse(trafficDataGroup.UserPropertyList["<!--#FPGA_TIME_CORRECTION_FACTOR"], NumberStyles.Float, new CultureInfo(""), out corrFactor)) // Factor is saved en-US so we need the special culture copy
                {
                    trafficInfo.FpgaTimeCorrectionFactor = corrFactor;
                }
            }

            // The standard offset, without daylight saving, is stored negated, so the
            // UTC-to-display conversions subtract it; the daylight-saving hour of the start time is
            // added below. A "Timezone Offset" property below replaces this value entirely,
            // including the daylight-saving adjustment, and is stored without negation.
            trafficInfo.DisplayToUtcOffset = -TimeZoneInfo.Local.BaseUtcOffset;
            // This flag decides whether ReferenceDisplayStartTime applies DisplayToUtcOffset or
            // returns the raw start time.
            trafficInfo.IsLocalTimeUsed = TestDriveHelper.IsLocalTimeUsed(trafficDataGroup);

            // Vorgabe vom Kunden, Problem PC-4364
            if (TimeZoneInfo.Local.IsDaylightSavingTime(trafficInfo.ReferenceStartTime))
            {
                // Example: with a base offset of +1 h the stored value is -1 h, and a start time
                // in daylight saving time makes it -2 h. UTC minus -2 h then gives UTC+2 h for
                // display.
                trafficInfo.DisplayToUtcOffset -= TimeSpan.FromHours(1);
            }

            // Zeitzonen-Offset der Ursprungsmessung 
            if (trafficDataGroup.UserPropertyList.ContainsKey("Timezone Offset"))
            {
                int offsetInSeconds = 0;
                if (int.TryParse(trafficDataGroup.UserPropertyList["Timezone Offset"], out offsetInSeconds))
                {
                    // Example: a property value of 3600 becomes a one-hour offset, which replaces
                    // the one derived above, daylight-saving hour included.
                    trafficInfo.DisplayToUtcOffset = TimeSpan.FromSeconds(offsetInSeconds);
                }
            }

            Version testDriveVersion = null;
            // The return value is ignored. If no version is found, Version stays null, and
            // IsManualTriggerFrame then treats every interface-15 frame as a trigger frame.
            TestDriveHelper.TryGetTestDriveVersion(trafficDataGroup, out testDriveVersion);
            trafficInfo.Version = testDriveVersion;

            // Referenzen zu den einzelnen Datenkanälen setzen

            if (!trafficDataGroup.ContainsChannel("Time") ||
                !trafficDataGroup.ContainsChannel("Interface") ||
                !trafficDataGroup.ContainsChannel("MessageId") ||
                !trafficDataGroup.ContainsChannel("DLC") ||
                !trafficDataGroup.ContainsChannel("Info") ||
                !trafficDataGroup.ContainsChannel("State") ||
                !trafficDataGroup.ContainsChannel("Data[0]") ||
                !trafficDataGroup.ContainsChannel("Data[1]") ||
                !trafficDataGroup.ContainsChannel("Data[2]") ||
                !trafficDataGroup.ContainsChannel("Data[3]") ||
                !trafficDataGroup.ContainsChannel("Data[4]") ||
                !trafficDataGroup.ContainsChannel("Data[5]") ||
                !trafficDataGroup.ContainsChannel("Data[6]") ||
                !trafficDataGroup.ContainsChannel("Data[7]"))
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                    "TestDriveTrafficInterpreter(): Die Traffic-Datengruppe enthält nicht alle notwendigen Message-Kanäle.");
                throw new ApplicationException(errorMessage);
            }

            // Each channel is cast to NumericVector; a channel of another vector type would make
            // the cast throw InvalidCastException.
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexTime] = (NumericVector) trafficDataGroup.GetChannel("Time");
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexInterfaceNo] = (NumericVector) trafficDataGroup.GetChannel("Interface");
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexMessageId] = (NumericVector) trafficDataGroup.GetChannel("MessageId");
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexDataLength] = (NumericVector) trafficDataGroup.GetChannel("DLC");
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexInfo] = (NumericVector) trafficDataGroup.GetChannel("Info");
            trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexState] = (NumericVector) trafficDataGroup.GetChannel("State");
            // The eight data channels must sit consecutively starting at IndexData0. GetMessageByte
            // relies on this when it adds byteIndex.
            for (int i = 0; i < 8; i++)
            {
                // Channel names are built as Data[0] to Data[7], matching the names checked above.
                trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexData0 + i] = (NumericVector) trafficDataGroup.GetChannel(string.Format("Data[{0}]", i));
            }

            // Kanallängen überprüfen
            trafficInfo.MessageCount = trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexTime].GetValueCount();
            // Every entry after the first is compared with the time channel's count, so all
            // per-message channels can be indexed with the same message index.
            for (int i = 1; i < Enum.GetValues(typeof(MsgVectorIndex)).Length; i++)
            {
                if (trafficInfo.MessageVectorArray[i].GetValueCount() != trafficInfo.MessageCount)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "DATA_POOL",
                        "TestDriveTrafficInterpreter(): Die Kanäle der Traffic-daten enthalten nicht alle dieselbe Anzahl von Werten.");
                    throw new ApplicationException(errorMessage);
                }
            }

            // The interpreter is created only after all checks have passed, so an instance always
            // has a complete, equal-length channel set.
            trafficInterpreter = new TestDriveTrafficInterpreter(trafficInfo);

            return trafficInterpreter;
        }


        /// <summary>
        /// Starts at -1, which matches no valid message index, so the first RefreshActualMessage
        /// call always loads a row.
        /// </summary>
        int actualMessageIndex = -1;


        /// <summary>
        /// Private constructor; instances come only from CreateTrafficInterpreter, which validates
        /// the TrafficInfo first.
        /// </summary>
        TestDriveTrafficInterpreter(TrafficInfo trafficInfo)
        {
            this.trafficInfo = trafficInfo;
        }

        #region private Methoden

        /// <summary>
        /// Loads the time, identifier, length, info, interface and state of one row, casting each
        /// double channel value to its field type. The load is skipped when the same row is already
        /// cached.
        /// </summary>
        void RefreshActualMessage(int messageIndex)
        {
            if (messageIndex != actualMessageIndex)
            {
                double messageRawTime = trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexTime][messageIndex];
                // A negative raw time is stored as NaN, which makes the derived time NaN as well
                // and lets IsValidFrame reject an otherwise all-zero row.
                if (messageRawTime < 0)
                {
                    messageRawTime = double.NaN;
                }
                actualMessageRawTime = messageRawTime;
                // Example: a raw value 1,250,000 above the reference with correction factor 1
                // gives 1.25. GetAbsoluteMessageTime treats this result as seconds.
                actualMessageTime = ((messageRawTime - trafficInfo.ReferenceCanTimeStamp) * trafficInfo.FpgaTimeCorrectionFactor) / 1000000;
                actualMessageId = (uint)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexMessageId][messageIndex];
                actualMessageLength = (int)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexDataLength][messageIndex];
                actualMessageInfo = (uint)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexInfo][messageIndex];
                actualMessageInterfaceNo = (int)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexInterfaceNo][messageIndex];
                actualMessageState = (byte)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexState][messageIndex];

                // The index is recorded last, after every field has been assigned; if any read
                // fails, the cache is not marked as filled.
                actualMessageIndex = messageIndex;
            }
        }

        #endregion // private Methoden

        public uint GetMessageInfo(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return actualMessageInfo;
        }

        /// <summary>
        /// Example: interface 15 with version 3.60 and length 8 gives false, the same frame with
        /// length 14 gives true, and with version 3.50 any length gives true.
        /// </summary>
        public bool IsManualTriggerFrame(int interfaceNo, int messageLength)
        {
            // Interface-Nummer für manuelle Triggerframes
            if (interfaceNo != 15)
            {
                return false;
            }
            // Vor TESTDrive R3.56 wurde das "DataLength"-Feld bei Tiggerframes nicht überschrieben.
            // In dem Fall gab die "Interface"-Nummer alleine nicht genug Hinweise, um zu wissen, ob ein Triggerframe 
            // vorliegt.

            // Version nicht ermittelt?
            if (trafficInfo.Version == null)
            {
                return true;
            }
            // Version ist so alt, dass "DataLength" bei Triggerframes nicht mehr gesetzt wird?
            // (nur bei "DataLength == 14" könnte es sich um ein nachträglich eingefügtes Triggerframe handeln)
            return trafficInfo.Version.CompareTo(new Version(3, 56)) < 0 || messageLength == 14;
        }

        #region ITrafficInterpreter-Member

        public TrafficInfo TrafficInfo
        {
            get { return trafficInfo; }
        }

        public string Name
        {
            get { return String.Empty; } // ohne Inhalt, weil der Name von der Datengruppe bezogen wird
        }

        public int MessageCount
        {
            get { return trafficInfo.MessageCount; }
        }

        public DateTime ReferenceStartTime
        {
            get { return trafficInfo.ReferenceStartTime; }
        }

        /// <summary>
        /// Applies DisplayToUtcOffset only when the group uses local time; otherwise the reference
        /// start time is returned unchanged.
        /// </summary>
        public DateTime ReferenceDisplayStartTime
        {
            get
            {
                if (!this.trafficInfo.IsLocalTimeUsed)
                {
                    return trafficInfo.ReferenceStartTime;
                }

                // Time zone adjustments, two standard supported cases
                // Kunde hat uns Beispiele über das Verhalten von diversen MDF Auswertetools geschickt (PC-4654)
                // Situation 1: Referenzzeit in Universaltime umrechen.
                // wende den Offset (positiv oder negativ) im Rohzustand an.
                return trafficInfo.ReferenceStartTime.ToUniversalTime() - trafficInfo.DisplayToUtcOffset;
            }
        }

        public double GetMessageTime(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return actualMessageTime;
        }

        /// <summary>
        /// Converts the relative message time to ticks and adds it to the start time, expressed in
        /// the zone chosen by Settings.TimeZoneDisplayType.
        /// </summary>
        public System.DateTime GetAbsoluteMessageTime(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            DateTime startTime = ReferenceStartTime;
            // Example: 1.25 s gives 12,500,000 ticks; the cast to Int64 drops any fraction of a
            // tick.
            Int64 deltaTicks = (Int64)(10000000 * actualMessageTime);  // 1s = 1.000.000.000 Nanosekunden = 10.000.000 Ticks

            switch (Settings.TimeZoneDisplayType)
            {
                case TimeZoneDisplayType.Local:
                    {
                        DateTime local = startTime.ToLocalTime();
                        return local.AddTicks(deltaTicks);
                    }
                case TimeZoneDisplayType.Source:
                    {
                        // Uses the same formula as ReferenceDisplayStartTime, but here it applies
                        // whether or not IsLocalTimeUsed is set.
                        DateTime local = startTime.ToUniversalTime() - TrafficInfo.DisplayToUtcOffset;
                        return local.AddTicks(deltaTicks);
                    }                   
                case TimeZoneDisplayType.Utc:
                    {
                        DateTime universal = startTime.ToUniversalTime();
                        return universal.AddTicks(deltaTicks);
                    }
                // Any display type not handled above is shown as local time, the same as the Local
                // case.
                default:
                    {
                        return startTime.ToLocalTime().AddTicks(deltaTicks);
                    }
            }
        }


        /// <summary>
        /// Ermittlung des nächsten Index zur angegebenen Zeit (CAN-Zeitstempel)
        /// </summary>
        /// <param name="time">CAN-Zeitstempel oder Zeit (Nanosekunden) relativ zur TrafficStartTime</param>
        /// <returns>der gefundene Index oder NoIndex (-1) wenn keiner vorhanden</returns>
        public int FindTimePosition(double time)
        {
            // The search runs directly on the raw time channel, so the requested time is first
            // converted into raw units.
            NumericVector timeVector = trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexTime];
            
            double internalTime;
            // Choose if delta time zone space or absolute time zone space is handled in the search
            if (Settings.TimeChannelIsAbsolut)
            {
                // calculate internal time, convert from DateTime to ticks, with ticks to nanoseconds
                internalTime = (TimeTool.InternalTimeToDateTime((long)time) - ReferenceDisplayStartTime).Ticks / 10.0;
                // add starting time
                internalTime +=  trafficInfo.ReferenceCanTimeStamp;
            }
            else
            {
                // Inverse of the relative time calculation. Example: 1.25 with reference R gives R
                // + 1,250,000.
                internalTime = (time * 1000000.0) + trafficInfo.ReferenceCanTimeStamp;
            }

            // Returns whatever IndexOf returns for SearchType.CrossingNearest, which per the
            // comment above is -1 when no index exists.
            return timeVector.IndexOf(internalTime, SearchType.CrossingNearest);
        }

        public double LastMessageTime
        {
            get { return lastMessageTime; }
            // The value is mirrored into the shared TrafficInfo so that holders of that object see
            // the same last time.
            set
            {
                lastMessageTime = value;
                trafficInfo.LastMessageTime = value;
            }
        }

        public int GetInterfaceNo(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return actualMessageInterfaceNo;
        }

        public int GetMessageLength(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return actualMessageLength;
        }

        /// <summary>
        /// Returns the raw identifier with the top bit set for extended CAN identifiers; LIN frames
        /// always keep the raw value.
        /// </summary>
        public uint GetMessageId(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            uint retVal = actualMessageId;

            if (!IsLinFrame(messageIndex) && IsExtendedId(messageIndex))
            {
                // Example: extended identifier 0x18FEF100 is returned as 0x98FEF100.
                return retVal | 0x80000000;
            }
            else
            {
                return retVal;
            }
        }

        /// <summary>
        /// Reads the data channel directly without touching the row cache; byteIndex must lie in 0
        /// to 7 so the offset from IndexData0 stays inside the eight data channels.
        /// </summary>
        public byte GetMessageByte(int messageIndex, int byteIndex)
        {
            return (byte)trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexData0 + byteIndex][messageIndex];
        }

        public byte[] GetMessageBytes(int messageIndex)
        {
            RefreshActualMessage(messageIndex);

            // The length comes from the DLC channel and is limited to the eight data vectors.
            int byteCount = Math.Min(actualMessageLength, 8);
            byte[] retVal = new byte[byteCount];
            for (int i = 0; i < byteCount; i++)
            {
                retVal[i] = GetMessageByte(messageIndex, i);
            }

            return retVal;
        }

        public int GetMessageState(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return actualMessageState;
        }

        public CALVETIX.Shared.Types.DataType GetDataType()
        {
            return Shared.Types.DataType.CAN_TRAFFIC;
        }

        public CALVETIX.Shared.Types.DataType GetDataType(int messageIndex)
        {
            return GetDataType();
        }

        public bool IsFlexrayTraffic()
        {
            // not supported yet
            return false;
        }

        public byte GetFlexrayCycleNumber(int messageIndex)
        {
            // this method is only valid for flexray traffic but this interpreter is for CAN traffic
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Builds a CanTrafficData for one row. The frame type is chosen by the first test that
        /// matches in the order info, error, remote, statistic, transmit, otherwise receive.
        /// </summary>
        public ICanData GetICanData(int messageIndex)
        {
            RefreshActualMessage(messageIndex);

            byte frameType;
            bool isExclusiveErrorFrame;
            // The order matters: an info frame is never reported as error or statistic even if
            // other bits are set. Calling IsStatisticFrame here also updates the shared statistics
            // as a side effect.
            if (IsBusInfoFrame(messageIndex))
            {
                frameType = 0;  // Info-Frame
            }
            else if (IsErrorFrame(messageIndex, out isExclusiveErrorFrame))
            {
                frameType = 4;  // Error-Frame
            }
            else if (IsRemoteFrame(messageIndex))
            {
                frameType = 8;  // Remote-Frame
            }
            else if (IsStatisticFrame(messageIndex))
            {
                frameType = 32; // Statistik-Frame
            }
            else if (IsTransmitFrame(messageIndex))
            {
                frameType = 2;  // Tx-Datenframe
            }
            else
            {
                frameType = 1;  // Rx-Datenframe
            }

            // Flags
            ushort flags = 0;
            // set known bus states
            if (IsStateBusErrorActive(messageIndex))
            {
                // Each known bus state sets its own bit, so several states can be combined in one
                // flags value.
                flags |= 0x0001;
            }
            if (IsStateBusWarning(messageIndex))
            {
                flags |= 0x0002;
            }
            if (IsStateBusErrorPassive(messageIndex))
            {
                flags |= 0x0004;
            }
            if (IsStateBusOffline(messageIndex))
            {
                flags |= 0x0008;
            }
            if (IsStateBusErrorOverflow(messageIndex))
            {
                // some more bits are needed to express bus errors in one variable since there are more error types for CANFD that for CAN
                flags |= 0x0700;
            }
            if (IsStateBusErrorCommunication(messageIndex))
            {
                flags |= 0xF000;
            }

            CanTrafficData canData = new CanTrafficData();
            // The identifier is the raw channel value, without the extended bit that GetMessageId
            // adds.
            canData.Identifier = actualMessageId;
            canData.FrameType = frameType;
            canData.Flags = flags;

            byte[] dataBytes = GetMessageBytes(messageIndex);
            for (int i = 0; i < dataBytes.Length; i++)
            {
                canData.DataBytes[i] = dataBytes[i];
            }

            // DLC is lenght index not lenght, convert!!
            canData.Dlc = Shared.Base.CanMessageHelper.GetCanFdDlcFromLength((byte)actualMessageLength);

            canData.Timestamp = GetMessageTime(messageIndex);
            canData.TimestampAbsolute = GetAbsoluteMessageTime(messageIndex);
            // The interface number is passed on one higher than the channel value.
            canData.InterfaceNo = GetInterfaceNo(messageIndex) + 1;
            canData.DataType = GetDataType();
            return canData;
        }

        /// <summary>
        /// A byte counts as defined only inside both the message length and the eight data
        /// channels, and only if its channel holds a value at that row.
        /// </summary>
        public bool IsMessageByteDefined(int messageIndex, int byteIndex)
        {
            RefreshActualMessage(messageIndex);

            if ((byteIndex < 0) || (byteIndex >= actualMessageLength) || (byteIndex >= 8))
            {
                return false;
            }

            return !trafficInfo.MessageVectorArray[(int)MsgVectorIndex.IndexData0 + byteIndex].IsNoValue(messageIndex);
        }

        /// <summary>
        /// Statistic rows are marked by Info bit 0x00200000. Their State value selects which half
        /// of the statistics record the row carries, and the row's fields are decoded into the
        /// shared TrafficInfo.
        /// </summary>
        public bool IsStatisticFrame(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            if ((actualMessageInfo & 0x00200000) != 0)
            {
                switch (actualMessageState)
                {
                    // State 0 opens a record: it stores the interface number and the bus load,
                    // overrun and extended-frame counts.
                    case 0:
                        byte[] dataBytes = new byte[8];
                        for (int i = 0; i < 8; i++)
                        {
                            dataBytes[i] = GetMessageByte(messageIndex, i);
                        }

                        trafficInfo.StatisticsInterfaceNo = actualMessageInterfaceNo;

                        // The upper 16 bits of the identifier are scaled to a percentage. Example:
                        // 0x8000 gives 32768 * 100 / 65535, about 50.0.
                        trafficInfo.Statistics.BusLoad = ((actualMessageId >> 16) * 100.0) / 65535.0;
                        trafficInfo.Statistics.Overrun = (ushort)(actualMessageId & 0xffff);
                        // BitConverter reads the eight data bytes as two 32-bit counts in the
                        // machine's byte order: bytes 0-3 and bytes 4-7.
                        trafficInfo.Statistics.ExtFrameCount = BitConverter.ToUInt32(dataBytes, 0);
                        trafficInfo.Statistics.ExtRemoteFrameCount = BitConverter.ToUInt32(dataBytes, 4);
                        break;
                    case 1:
                        dataBytes = new byte[8];
                        for (int i = 0; i < 8; i++)
                        {
                            dataBytes[i] = GetMessageByte(messageIndex, i);
                        }

                        // The second half is accepted only when it comes from the interface that
                        // sent the last state-0 row, so halves from different interfaces are not
                        // combined.
                        if (trafficInfo.StatisticsInterfaceNo == actualMessageInterfaceNo)
                        {
                            trafficInfo.Statistics.ErrorFrame = actualMessageId;
                            trafficInfo.Statistics.StdFrameCount = BitConverter.ToUInt32(dataBytes, 0);
                            trafficInfo.Statistics.StdRemoteFrameCount = BitConverter.ToUInt32(dataBytes, 4);
                        }
                        break;
                    default:
                        break;
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Depends on the row loaded last. Statistics are returned only after a state-1 row of the
        /// recorded interface has been loaded, and they are complete only if IsStatisticFrame was
        /// called for that row and for its state-0 row; otherwise null is returned.
        /// </summary>
        public BusStatistics GetStatistics()
        {
            if (actualMessageState == 1 &&
                trafficInfo.StatisticsInterfaceNo == actualMessageInterfaceNo)
            {
                return trafficInfo.Statistics;
            }

            return null;
        }

        public bool IsBusInfoFrame(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return ((actualMessageInfo & 0x00080000) != 0);
        }

        public bool IsDebugFrame(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            // log files never contain debug frames
            return false;
        }

        /// <summary>
        /// isExclusiveErrorFrame is always false here. Statistic rows are excluded first because
        /// their State channel carries a record selector, not error bits.
        /// </summary>
        public bool IsErrorFrame(int messageIndex, out bool isExclusiveErrorFrame)
        {
            isExclusiveErrorFrame = false;
            RefreshActualMessage(messageIndex);
            if ((actualMessageInfo & 0x00200000) != 0)
            {
                return false;
            }

            // State bit 0 marks an error frame.
            if ((actualMessageState & 0x01) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsLinFrame(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            return ((actualMessageInfo & 0x00010000) != 0);
        }

        /// <summary>
        /// An identifier is extended when State bit 3 is set or when the identifier already carries
        /// bit 31.
        /// </summary>
        public bool IsExtendedId(int messageIndex)
        {
            RefreshActualMessage(messageIndex);

            if ((actualMessageState >> 3 & 0x01) != 0)
            {
                return true;
            }
            
            if ((actualMessageId & 0x80000000) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsTransmitFrame(int messageIndex)
        {
            // for TESTDrive measurements, this flag ist not set
            return false;
        }

        public bool IsRemoteFrame(int messageIndex)
        {
            // for TESTDrive measurements, this flag ist not set
            return false;
        }

        public bool IsStateBusOffline(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            // State bit 0x20 marks bus-off.
            if ((actualMessageState & 0x20) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Error active is inferred, not read: it is reported only for info frames that show
        /// neither error passive nor bus-off.
        /// </summary>
        public bool IsStateBusErrorActive(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            // for TESTDrive measurements, this state is set for info frames but not for passive or offline states
            if (IsBusInfoFrame(messageIndex) && !IsStateBusErrorPassive(messageIndex) && !IsStateBusOffline(messageIndex))
            {
                return true;
            }

            // If not set, than it is unknown whether the controller is in error active state.
            return false;
        }

        public bool IsStateBusErrorPassive(int messageIndex)
        {
            RefreshActualMessage(messageIndex);
            // State bit 0x40 marks error passive.
            if ((actualMessageState & 0x40) != 0)
            {
                return true;
            }
            return false;
        }

        public bool IsStateBusWarning(int messageIndex)
        {
            // for TESTDrive measurements, this state is not set
            return false;
        }

        public bool IsStateBusErrorOverflow(int messageIndex)
        {
            // for TESTDrive measurements, this state is not set
            return false;
        }

        public bool IsStateBusErrorCommunication(int messageIndex)
        {
            // for TESTDrive measurements, this state is not set
            return false;
        }

        /// <summary>
        /// A row counts as valid when any of its fields is non-zero; a row whose fields are all
        /// zero and whose raw time is zero, or was negative and stored as NaN, is not valid.
        /// </summary>
        public bool IsValidFrame(int messageIndex)
        {
            RefreshActualMessage(messageIndex);

            return actualMessageId != 0 || actualMessageLength != 0 || actualMessageInfo != 0 || actualMessageInterfaceNo != 0 || actualMessageState != 0 || actualMessageRawTime != 0 && (!Double.IsNaN(actualMessageRawTime));
        }

        /// <summary>
        /// Collects every per-row query for one message into a single object. Initializers run in
        /// order, so GetMessageTime loads the row before Index reads actualMessageIndex.
        /// </summary>
        public ITrafficMessageBaseInfo GetAcutalInfo(int messageIndex)
        {
            bool isExclusiveErrorFrame;

            // IsStatisticFrame in this initializer also writes the shared statistics, exactly as a
            // direct call would.
            TrafficMessageBaseInfo info = new TrafficMessageBaseInfo
            {
                Time = GetMessageTime(messageIndex),
                Index = actualMessageIndex,
                AbsoluteMessageTime = GetAbsoluteMessageTime(messageIndex),
                IsStatisticFrame = IsStatisticFrame(messageIndex),
                IsBusInfoFrame = IsBusInfoFrame(messageIndex),
                IsDebugFrame = IsDebugFrame(messageIndex),
                IsLinFrame = IsLinFrame(messageIndex),
                IsExtendedId = IsExtendedId(messageIndex),
                IsTransmitFrame = IsTransmitFrame(messageIndex),
                IsRemoteFrame = IsRemoteFrame(messageIndex),
                IsValidFrame = IsValidFrame(messageIndex),
                InterfaceNo = GetInterfaceNo(messageIndex),
                Length = GetMessageLength(messageIndex),
                Id = GetMessageId(messageIndex),
                IsErrorFrame = IsErrorFrame(messageIndex, out isExclusiveErrorFrame),
                IsExclusiveErrorFrame = isExclusiveErrorFrame
            };
            return info;
        }

        #endregion //  ITrafficInterpreter-Member
    }
}
