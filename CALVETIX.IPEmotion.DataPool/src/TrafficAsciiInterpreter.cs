/*
 * Converts a whitespace-separated text trace of CAN, CAN FD and FlexRay traffic, plain or
 * gzip-compressed, into fixed-layout byte records written through one
 * TrafficAsciiInterpreterObject per traffic DataType. All of the work runs inside the constructor:
 * it builds the type-to-object map, opens the source and calls WriteDataToBinaryFile. That method
 * reads line by line, routes each line to an object by its second token and drops lines whose time
 * runs backwards. It then parses channel, message type, frame fields and payload into that
 * object's reused buffer and writes it with a raw, cycle-snapped or zero-point-based time. The
 * optional handler is attached only while the constructor runs; it gets one call per written
 * record and summary notices at the end.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.IPEmotion.DataPool
{
    public class TrafficAsciiInterpreter
    {
        #region Constructor

        /// <summary>
        /// Wraps a single target into the list form the main constructor takes. The default
        /// supportedMessageTypes of 3 sets only bits 0x01 and 0x02, so CheckAndGetMessageType
        /// accepts Rx and Tx lines and rejects status, error, unspecified and statistic lines.
        /// </summary>
        public static TrafficAsciiInterpreter CreateSingle(string sourceFilename, string targetFileName, DataType dataType,
            uint interfaceId, double workingFrequency, TrafficAsciiEventHandler stateChangedHandler = null,
            byte supportedMessageTypes = 3, bool onlyOutputMessageType = true, DateTime? relativeTimeZeroPoint = null)
        {
            var interpreterTuple = Tuple.Create(dataType, targetFileName, supportedMessageTypes);
            var interpreterList = new List<Tuple<DataType, string, byte>> { interpreterTuple };

            return new TrafficAsciiInterpreter(sourceFilename, interpreterList, interfaceId, workingFrequency,
                stateChangedHandler, onlyOutputMessageType, relativeTimeZeroPoint);
        }

        public TrafficAsciiInterpreter(string sourceFilename, List<Tuple<DataType, string, byte>> interpreterObjects,
            uint interfaceId, double workingFrequency, TrafficAsciiEventHandler stateChangedHandler = null,
            bool onlyOutputMessageType = true, DateTime? relativeTimeZeroPoint = null)
        {
            // Entries whose DataType is not a traffic type are dropped silently. Two entries with
            // the same DataType make Dictionary.Add throw, so each type can have only one target.
            interpreterObjectMap = new Dictionary<DataType, TrafficAsciiInterpreterObject>();
            foreach (var interpreterTuple in interpreterObjects)
            {
                if (interpreterTuple.Item1.IsTraffic())
                {
                    interpreterObjectMap.Add(interpreterTuple.Item1,
                        new TrafficAsciiInterpreterObject(interpreterTuple.Item1, interpreterTuple.Item2,
                            interpreterTuple.Item3));
                }
            }

            // Without at least one traffic target no line could be routed, so construction fails
            // before the source file is opened.
            if (interpreterObjectMap.Count == 0)
            {
                throw new InvalidOperationException();
            }

            // Passing NaN as workingFrequency turns off snapping to working cycles, and the raw
            // time stamps are written.
            updateRelativeTime = !double.IsNaN(workingFrequency);
            this.onlyOutputMessageType = onlyOutputMessageType;
            this.relativeTimeZeroPoint = relativeTimeZeroPoint;
            this.interfaceId = interfaceId;
            // The handler is attached only for the length of the conversion below. All of its
            // calls, per-record and summary alike, therefore arrive before the constructor
            // returns.
            if (stateChangedHandler != null)
            {
                StateChanged += stateChangedHandler;
            }

            var extension = Path.GetExtension(sourceFilename);
            // The extension test ignores case, so ".GZ" is also decompressed. The gzip branch
            // reads with the StreamReader default encoding, while plain files are read as
            // windows-1252.
            if ((extension != null) && extension.ToLowerInvariant().Equals(".gz"))
            {
                using (Stream fileStream = File.OpenRead(sourceFilename))
                {
                    using (var gzipStream = new GZipStream(fileStream, CompressionMode.Decompress))
                    {
                        var streamReader = new StreamReader(gzipStream);
                        WriteDataToBinaryFile(streamReader, sourceFilename, workingFrequency);
                    }
                }
            }
            else
            {
                var streamReader = new StreamReader(sourceFilename, Encoding.GetEncoding("windows-1252"));
                WriteDataToBinaryFile(streamReader, sourceFilename, workingFrequency);
            }

            if (stateChangedHandler != null)
            {
                StateChanged -= stateChangedHandler;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the whole conversion in one pass over the reader. Each line is parsed into the
        /// chosen object's MessageData buffer, and parsing moves a shared index forward through the
        /// tokens. Any helper that returns false drops the line and processing goes on. Exceptions
        /// thrown by helpers such as Convert.ToUInt16 leave through the finally block, which still
        /// closes all objects and the reader.
        /// </summary>
        private void WriteDataToBinaryFile(StreamReader streamReader, string sourceFilename, double workingFrequency)
        {
            var unsortedEntryFound = false;
            var canFdMsgForStandard = false;
            try
            {
                // Only used when updateRelativeTime is set. For example, a frequency of 100 gives
                // a cycle of 0.01 seconds.
                var oneWorkingCycle = 1.0 / workingFrequency;
                // The snapped time base is carried from line to line and is shared by all objects
                // in the map.
                double offset = 0;
                string line;
                while ((line = streamReader.ReadLine()) != null)
                {
                    if (string.IsNullOrEmpty(line))
                    {
                        continue;
                    }

                    // Empty entries are removed, so runs of spaces or tabs count as a single
                    // separator and every token is non-empty.
                    var lineValues = line.Split(new[] { " ", "\t" }, StringSplitOptions.RemoveEmptyEntries);
                    var index = 0;
                    // The first token must parse as an invariant-culture number, so header and
                    // comment lines are skipped here. After this call index is 1.
                    if (!GetTimeStamp(lineValues, out var timeNow, ref index))
                    {
                        continue;
                    }

                    TrafficAsciiInterpreterObject interpreterObject = null;
                    // A line that holds only a time stamp is skipped.
                    if (lineValues.Length < 2)
                    {
                        continue;
                    }

                    // The second token picks the family: "fr" picks FlexRay, "canfd" picks CAN FD,
                    // and anything else, such as a channel number, picks classic CAN. Within a
                    // family the ring-buffer or Ext type is tried before the older type. Classic
                    // CAN lines fall back to the CAN FD targets when no CAN target exists.
                    switch (lineValues[1].ToLowerInvariant())
                    {
                        case "fr":
                            interpreterObjectMap.TryGetValue(DataType.FlexrayTrafficDataRingbuffer, out interpreterObject);
                            if (interpreterObject == null)
                            {
                                interpreterObjectMap.TryGetValue(DataType.FLEXRAY_TRAFFIC, out interpreterObject);
                            }

                            break;
                        case "canfd":
                            interpreterObjectMap.TryGetValue(DataType.CanFdExt, out interpreterObject);
                            if (interpreterObject == null)
                            {
                                interpreterObjectMap.TryGetValue(DataType.CAN_FD_TRAFFIC, out interpreterObject);
                            }

                            break;
                        default:
                            interpreterObjectMap.TryGetValue(DataType.CanExt, out interpreterObject);
                            if (interpreterObject == null)
                            {
                                interpreterObjectMap.TryGetValue(DataType.CAN_TRAFFIC, out interpreterObject);
                            }
                            if (interpreterObject == null)
                            {
                                interpreterObjectMap.TryGetValue(DataType.CanFdExt, out interpreterObject);
                            }
                            if (interpreterObject == null)
                            {
                                interpreterObjectMap.TryGetValue(DataType.CAN_FD_TRAFFIC, out interpreterObject);
                            }

                            break;
                    }

                    // A line with no matching target is still accepted when the map has only one
                    // object, which then takes every line. With several objects such lines are
                    // dropped.
                    if (interpreterObject == null)
                    {
                        if (interpreterObjectMap.Count > 1)
                        {
                            continue;
                        }

                        interpreterObject = interpreterObjectMap.Values.ToList()[0];
                    }

                    // Time order is checked per object, and an equal time stamp is accepted. For
                    // example, after 1.5 a line at 1.2 for the same object is dropped and reported
                    // once at the end.
                    if (interpreterObject.LastValidTime > timeNow)
                    {
                        unsortedEntryFound = true;
                        continue;
                    }

                    interpreterObject.LastValidTime = timeNow;

                    var dataType = interpreterObject.DataType;
                    // The "CANFD" test is case-sensitive and looks at the whole line. The dropped
                    // lines are reported once after the pass.
                    if ((dataType == DataType.CAN_TRAFFIC) || (dataType == DataType.CanExt))
                    {
                        if (line.Contains("CANFD"))
                        {
                            //Check for CANFD Message in an format with only special standard structure and cancel flow
                            canFdMsgForStandard = true;
                            continue;
                        }
                    }

                    // The buffer belongs to the object and is reused for every line, so it is
                    // cleared first to keep bytes of the previous record out. typeMask is a local
                    // copy and may be replaced by 0x80 below without changing the object.
                    var messageData = interpreterObject.MessageData;
                    var typeMask = interpreterObject.TypeMask;
                    Array.Clear(messageData, 0, messageData.Length);
                    messageData[0] = interpreterObject.FixedType;
                    var remoteFrame = false;
                    var isCanFdMessage = true;
                    // Returns the second token and moves index to 2.
                    var traffic = GetNextTrafficElement(lineValues, ref index);
                    if ((dataType == DataType.FLEXRAY_TRAFFIC) || (dataType == DataType.FlexrayTrafficDataRingbuffer))
                    {
                        // A FlexRay line needs "fr" then "rmsg". The channel is then taken
                        // straight from the sixth token, while index stays at 3 for
                        // HandleDataFrame.
                        if (!traffic.ToLowerInvariant().Equals("fr"))
                        {
                            continue;
                        }

                        traffic = GetNextTrafficElement(lineValues, ref index).ToLowerInvariant();
                        if (!traffic.Equals("rmsg"))
                        {
                            continue;
                        }

                        isCanFdMessage = false;
                        traffic = lineValues[5];
                    }
                    else if (traffic == "CANFD")
                    {
                        traffic = GetNextTrafficElement(lineValues, ref index);
                    }
                    else
                    {
                        isCanFdMessage = false;
                        // A classic CAN line bound for a CAN FD target gets type byte 2 in place
                        // of FixedType.
                        if ((dataType == DataType.CAN_FD_TRAFFIC) || (dataType == DataType.CanFdExt))
                        {
                            messageData[0] = 2;
                        }

                        // A channel token carrying "L" is flagged, with its mask set to 0x80, and
                        // stripped so the number parses. For example, "2L" becomes "2". Such lines
                        // that also contain both "[" and "]" are dropped.
                        if (traffic.Contains("L"))
                        {
                            if (line.Contains("[") && line.Contains("]"))
                            {
                                continue;
                            }

                            traffic = traffic.Replace("L", string.Empty);
                            remoteFrame = true;
                            typeMask = 0x80;
                        }
                    }

                    // The line passes only if its channel matches interfaceId, or if interfaceId
                    // is 0.
                    if (!CheckAndGetInterfaceId(traffic, messageData, dataType, interfaceId))
                    {
                        continue;
                    }

                    byte messageType = 0xFF;
                    // messageType starts at 0xFF and keeps that value only when this call returns
                    // false, in which case the line is dropped.
                    if (!CheckAndGetMessageType(line, interpreterObject.SupportedTypes, ref messageType))
                    {
                        continue;
                    }

                    // Types 1 (Rx) and 2 (Tx) carry a payload. Status, error, unspecified and
                    // statistic lines go through HandleNonDataFrame and never through
                    // HandleDataBytes.
                    var isDataMessageType = (messageType == 1 || messageType == 2);
                    if (!isDataMessageType)
                    {
                        // Lines flagged through the "L" channel suffix are accepted only as Rx or
                        // Tx data frames.
                        if (remoteFrame)
                        {
                            continue;
                        }

                        // Returns true if finished successfully
                        if (!HandleNonDataFrame(messageType, line, messageData, lineValues, isCanFdMessage, ref index))
                        {
                            continue;
                        }
                    }
                    else if (!HandleDataFrame(dataType, isCanFdMessage, remoteFrame, lineValues, messageData,
                        typeMask, ref messageType, ref index))
                    {
                        continue;
                    }

                    // When onlyOutputMessageType is false, byte 0 carries the parsed type in place
                    // of the fixed type. For data frames this value may already have typeMask ORed
                    // in by HandleDataFrame.
                    if (!onlyOutputMessageType)
                    {
                        messageData[0] = messageType;
                    }

                    if (!isDataMessageType || HandleDataBytes(lineValues, dataType, messageData,
                        interpreterObject.MaxDataLength, index, isCanFdMessage))
                    {
                        // Time stamps are snapped to the working cycle only after a record has
                        // parsed completely, so dropped lines never move the shared offset.
                        double absoluteTime = timeNow;
                        if (updateRelativeTime)
                        {
                            absoluteTime = UpdateTimeRelative(oneWorkingCycle, timeNow, ref offset);
                        }

                        WriteMessageBytes(interpreterObject, absoluteTime, messageData);
                    }
                }

                // Flush runs only when the whole input was read without an exception. Close below
                // runs in every case.
                foreach (var interpreterObject in interpreterObjectMap)
                {
                    interpreterObject.Value.Flush();
                }
            }
            finally
            {
                foreach (var interpreterObject in interpreterObjectMap)
                {
                    interpreterObject.Value.Close();
                }

                streamReader.Close();
            }

            // The summary notices run only after a normal pass, since an exception skips
            // everything past the finally block. A zero TotalValueCount means no record was
            // written for any target, and the file name is put into that message.
            if (bc != null)
            {
                if (TotalValueCount == 0)
                {
                    bc(this, string.Format(Resources.ERROR_MESSAGE_TRAFFIC_NOT_FIT_CHANNEL_TYPE,
                        Path.GetFileName(sourceFilename)));
                }

                if (unsortedEntryFound)
                {
                    bc(this, Resources.ERROR_MESSAGE_REMOVED_TIME_STAMPS_NOT_MONOTONE_INCREASING);
                }

                if (canFdMsgForStandard)
                {
                    bc(this, Resources.ERROR_MESSAGE_REMOVED_CAN_FD_MESSAGES_FOR_STANDARD_CAN_CHANNEL);
                }
            }

            // Called on every object as the last step, after the objects are closed and the
            // notices are sent.
            foreach (var interpreterObject in interpreterObjectMap)
            {
                interpreterObject.Value.DeleteTargetFiles();
            }
        }

        /// <summary>
        /// Parses the fields between the channel and the payload and leaves index at the first
        /// payload-related token. CAN FD lines skip one token, read the id, skip a non-numeric name
        /// if present, and need two integer tokens. FlexRay lines take fixed offsets, and classic
        /// CAN lines read the id, skip one token and need "d" unless flagged. Note that
        /// WriteDataToBinaryFile passes its "L" flag in as isLinMessage.
        /// </summary>
        private static bool HandleDataFrame(DataType dataType, bool isCanFdMessage, bool isLinMessage,
            string[] lineValues, byte[] messageData, byte typeMask, ref byte messageType, ref int index)
        {
            if (isCanFdMessage)
            {
                // The object's type mask is ORed into the type for every CAN FD data frame.
                messageType = (byte)(messageType | typeMask);
                ++index;
                if (!GetAndAddCanId(lineValues, messageData, ref index))
                {
                    return false;
                }

                // Handle optional name 
                if (!int.TryParse(lineValues[index], out var noNeed))
                {
                    ++index;
                }

                // Ignore dir and brs
                if (!int.TryParse(lineValues[index], out noNeed) ||
                    !int.TryParse(lineValues[index + 1], out noNeed))
                {
                    return false;
                }

                index += 2;
            }
            else if ((dataType == DataType.FLEXRAY_TRAFFIC) || (dataType == DataType.FlexrayTrafficDataRingbuffer))
            {
                // With index at 3 after "rmsg", this moves to token 7. That token is read as a hex
                // checksum and stored in bytes 258 and 259 in BitConverter byte order.
                index += 4;
                if (!ushort.TryParse(lineValues[index], System.Globalization.NumberStyles.AllowHexSpecifier, null,
                    out var checksum))
                {
                    return false;
                }

                Array.Copy(BitConverter.GetBytes(checksum), 0, messageData, 258, 2);
                // Only advances index past the checksum token to token 8, which holds the hex
                // value stored in byte 260.
                GetNextTrafficElement(lineValues, ref index);

                if (!byte.TryParse(lineValues[index], System.Globalization.NumberStyles.AllowHexSpecifier, null,
                    out var idleTime))
                {
                    return false;
                }

                messageData[260] = idleTime;
                // Jumps from 8 to 16. HandleDataBytes reads the receiver pattern there.
                index += 8;
            }
            else
            {
                if (!GetAndAddCanId(lineValues, messageData, ref index))
                {
                    return false;
                }

                ++index;

                if (!isLinMessage)
                {
                    //Ignore direction
                    if (GetNextTrafficElement(lineValues, ref index) != "d")
                    {
                        return false;
                    }
                }
                else
                {
                    // Flagged classic lines get typeMask, which is 0x80 here, ORed into the type;
                    // the direction check is not made for them.
                    messageType = (byte)(messageType | typeMask);
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the record for non-payload lines by type. Status lines are decoded from their
        /// text, and statistic lines from labelled counters. Error and unspecified lines only add a
        /// CAN id where the format has one. Any other type passes through unchanged, returning
        /// true.
        /// </summary>
        private static bool HandleNonDataFrame(byte messageType, string line, byte[] messageData,
            string[] lineValues, bool isCanFdMessage, ref int index)
        {
            switch (messageType)
            {
                // Status Frame == 0x00,
                case 0:
                    if (!HandlStateFrame(line, messageData))
                    {
                        return false;
                    }

                    break;

                // Statistic Frame == 0x20,
                case 32:
                    if (!HandleStatiticFrame(lineValues, messageData, ref index))
                    {
                        return false;
                    }

                    break;

                // Error Frame == 0x04,
                case 4:
                    if (isCanFdMessage)
                    {
                        // CAN FD error lines are searched for a "1" followed by "0". index is set
                        // one token before the "1", so that the token before the pair is read as
                        // the CAN id. If no pair is found, index stays put and the token there is
                        // read as the id.
                        for (var i = index; i < lineValues.Length - 1; i++)
                        {
                            if (lineValues[i] == "1" && lineValues[i + 1] == "0")
                            {
                                index = i - 1;
                                break;
                            }
                        }

                        if (!GetAndAddCanId(lineValues, messageData, ref index))
                        {
                            return false;
                        }
                    }

                    break;

                // Unspecified Frame == 0x08,
                case 8:
                    if (isCanFdMessage)
                    {
                        // For CAN FD one token is skipped before the id, matching the skip in the
                        // CAN FD data path.
                        ++index;
                    }

                    if (!GetAndAddCanId(lineValues, messageData, ref index))
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Reads the labelled counters "Statistic:", D, R, XD, XR, E, O and B, each followed by its
        /// value. The values go into bytes 1–10 and 12–15 as 16-bit values, and byte 11 stays zero
        /// from the earlier clear. A wrong label drops the line. A value that is not a number or is
        /// above 65535 makes Convert.ToUInt16 throw, which ends the whole conversion.
        /// </summary>
        private static bool HandleStatiticFrame(string[] lineValues, byte[] messageData, ref int index)
        {
            // Requires at least fourteen tokens from index onward.
            if (index + 13 >= lineValues.Length)
            {
                return false;
            }

            if (lineValues[index] != "Statistic:") 
            { 
                return false;
            }

            ++index;
            if (lineValues[index] != "D") 
            { 
                return false;
            }

            ++index;
            var value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 1, 2);
            ++index;
            if (lineValues[index] != "R") 
            { 
                return false;
            }

            ++index;
            value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 3, 2);

            ++index;
            if (lineValues[index] != "XD") 
            { 
                return false;
            }

            ++index;
            value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 5, 2);


            ++index;
            if (lineValues[index] != "XR") 
            { 
                return false;
            }

            ++index;
            value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 7, 2);


            ++index;
            if (lineValues[index] != "E") 
            { 
                return false;
            }

            ++index;
            value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 9, 2);


            ++index;
            if (lineValues[index] != "O") 
            { 
                return false;
            }

            ++index;
            value = System.BitConverter.GetBytes(Convert.ToUInt16(lineValues[index]));
            System.Array.Copy(value, 0, messageData, 12, 2);

            ++index;
            if (lineValues[index] != "B") 
            { 
                return false;
            }

            ++index;
            // The percent sign is removed and the load is stored in tenths of a percent. For
            // example, "37.5%" becomes 375. Convert.ToUInt16 rounds the product to the nearest
            // whole number.
            var helper = Convert.ToDouble(lineValues[index].Replace("%", ""),
                System.Globalization.CultureInfo.InvariantCulture);
            value = System.BitConverter.GetBytes(Convert.ToUInt16(10 * helper));
            System.Array.Copy(value, 0, messageData, 14, 2);

            return true;
        }

        /// <summary>
        /// Maps the status text to a bit value, and the first phrase found wins. For example,
        /// "buffer overflow" gives 0x700, stored as eight bytes at offset 2, which on a
        /// little-endian machine reads 00 07 00 00 00 00 00 00. Text matching none of the phrases
        /// drops the line.
        /// </summary>
        private static bool HandlStateFrame(string line, byte[] messageData)
        {
            ulong chipStatus;
            if (line.Contains("chip status error active"))
            {
                chipStatus = 0x1;
            }
            else if (line.Contains("chip status error warning"))
            {
                chipStatus = 0x2;
            }
            else if (line.Contains("chip status error passive"))
            {
                chipStatus = 0x4;
            }
            else if (line.Contains("chip status error offline") || line.Contains("chip status bus off"))
            {
                chipStatus = 0x8;
            }
            else if (line.Contains("buffer overflow"))
            {
                chipStatus = 0x700;
            }
            else if (line.Contains("communication error"))
            {
                chipStatus = 0xF000;
            }
            else
            {
                return false;
            }
            var value = System.BitConverter.GetBytes(chipStatus);
            System.Array.Copy(value, 0, messageData, 2, 8);

            return true;
        }

        /// <summary>
        /// Classifies the line by substring search over the whole line, in the order Status,
        /// ErrorFrame, Rx, Tx and Statistic, so a status line that also contains "Rx" is still a
        /// status. Each class needs its bit in supportedMessageTypes, otherwise false is returned
        /// and the line is dropped. For example, a mask of 0x09 accepts Rx data and unspecified Rx
        /// and Tx frames but rejects Tx data.
        /// </summary>
        public static bool CheckAndGetMessageType(string line, byte supportedMessageTypes, ref byte messageType)
        {
            if (line.Contains("Status:"))
            {
                if ((supportedMessageTypes & 0x40) == 0)
                {
                    return false;
                }

                // Status Frame == 0x00
                messageType = 0;
            }
            else if (line.Contains("ErrorFrame"))
            {
                if ((supportedMessageTypes & 0x04) == 0)
                {
                    return false;
                }

                // Error Frame == 0x04
                messageType = 0x04;
            }
            else if (line.Contains("Rx"))
            {
                // "Rx r" or the token run "0 0 f 0" marks a frame without a payload, classed as
                // unspecified (0x08) instead of Rx.
                if (line.Contains("Rx r") || line.Contains("0 0 f 0"))
                {
                    if ((supportedMessageTypes & 0x08) == 0)
                    {
                        return false;
                    }

                    // Unspecified Frame == 0x08
                    messageType = 0x08;
                    return true;
                }

                if ((supportedMessageTypes & 0x01) == 0)
                {
                    return false;
                }

                // Rx Frame == 0x01
                messageType = 0x01;
            }
            else if (line.Contains("Tx"))
            {
                if (line.Contains("Tx r") || line.Contains("0 0 f 0"))
                {
                    if ((supportedMessageTypes & 0x08) == 0)
                    {
                        return false;
                    }

                    // Unspecified Frame == 0x08
                    messageType = 0x08;
                    return true;
                }

                if ((supportedMessageTypes & 0x02) == 0)
                {
                    return false;
                }

                // Tx Frame == 0x02
                messageType = 0x02;
            }
            else if (line.Contains("Statistic:"))
            {
                if ((supportedMessageTypes & 0x20) == 0)
                {
                    return false;
                }

                // Statistic Frame == 0x20
                messageType = 0x20;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the payload into bytes 2 onward. index is passed by value, so the caller's
        /// position is not moved. For FlexRay, two hex pattern bytes must match; one is stored in
        /// byte 1 and used as the payload byte count. For CAN, the DLC goes into byte 1 and its
        /// mapped length sets how many tokens are read.
        /// </summary>
        private static bool HandleDataBytes(string[] lineValues, DataType dataType, byte[] messageData,
            ushort maxDataLength, int index, bool isCanFdMessage)
        {
            byte dlc;
            if ((dataType == DataType.FLEXRAY_TRAFFIC) || (dataType == DataType.FlexrayTrafficDataRingbuffer))
            {
                if (!byte.TryParse(lineValues[index], System.Globalization.NumberStyles.AllowHexSpecifier, null,
                    out var receiverPattern))
                {
                    return false;
                }

                // Steps past the receiver token, so the responder pattern is read from the
                // following token.
                GetNextTrafficElement(lineValues, ref index);
                if (!byte.TryParse(lineValues[index], System.Globalization.NumberStyles.AllowHexSpecifier, null,
                    out var responderPattern))
                {
                    return false;
                }

                if (responderPattern != receiverPattern)
                {
                    return false;
                }

                messageData[1] = responderPattern;
                // Steps past the responder token so that payload reading starts at the token after
                // it.
                GetNextTrafficElement(lineValues, ref index);

                GetAndSetDataBytes(lineValues, receiverPattern, messageData, index);
                return true;
            }

            if (!GetAndSetDlc(lineValues, messageData, maxDataLength, out dlc, ref index))
            {
                return false;
            }

            if (isCanFdMessage)
            {
                // CAN FD lines carry the byte count as a decimal token after the DLC. It must
                // equal the length mapped from the possibly clamped DLC, or the line is dropped.
                var lineValue = GetNextTrafficElement(lineValues, ref index);
                if (!byte.TryParse(lineValue, out var dlcSource) ||
                    dlcSource != dlc.GetCanFdLengthFromDlc())
                {
                    return false;
                }
            }

            GetAndSetDataBytes(lineValues, dlc.GetCanFdLengthFromDlc(), messageData, index);
            return true;
        }

        /// <summary>
        /// With a zero point set, the time in seconds is added to it, truncated to whole ticks, and
        /// converted with DateTimeToInternalTime before writing. For example, 1.5 seconds adds
        /// 15,000,000 ticks. Every written record then invokes the handler with an empty message.
        /// </summary>
        private void WriteMessageBytes(TrafficAsciiInterpreterObject interpreterObject, double time,
            byte[] messageData)
        {
            if (relativeTimeZeroPoint != null)
            {
                time =
                    (relativeTimeZeroPoint.Value.AddTicks((long)(TimeSpan.TicksPerSecond * time)))
                    .DateTimeToInternalTime();
            }

            interpreterObject.WriteMessageBytes(time, messageData);
            if (bc != null)
            {
                bc(this, string.Empty);
            }
        }

        /// <summary>
        /// Snaps the elapsed time onto a grid of working cycles. Example: cycle 0.01, previous base
        /// 0, timeNow 0.034: the remainder is 0.004, the result is 0.03 and the new base becomes
        /// 0.03. The next step is measured from that base, not from the raw time.
        /// </summary>
        private static double UpdateTimeRelative(double workingTime, double timeNow, ref double timeBefore)
        {
            var difference = timeNow - timeBefore;
            // IEEERemainder rounds the quotient to the nearest integer, so the remainder can be
            // negative and the loop lifts it into [0, cycle). For example, with a cycle of 0.01
            // and a difference of 0.037 it gives -0.003; adding 0.01 gives 0.007, and the result
            // is timeNow minus 0.007.
            var rest = Math.IEEERemainder(difference, workingTime);
            while (rest < 0)
            {
                rest += workingTime;
            }

            timeBefore = timeNow - rest;
            return timeBefore;
        }

        /// <summary>
        /// Parses the channel token as a decimal number from 1 to 256. For the Ext and ring-buffer
        /// types it stores the zero-based channel, at the fifth byte from the end or at byte 261.
        /// The line is accepted when the channel equals interfaceId, or whenever interfaceId is 0,
        /// even if the token does not parse. For example, with interfaceId 0 the token "3" stores 2
        /// and passes; with interfaceId 2 it fails.
        /// </summary>
        private static bool CheckAndGetInterfaceId(string lineValue, byte[] messageData, DataType dataType,
            uint interfaceId)
        {
            if (uint.TryParse(lineValue, out var interfaceIdSource))
            {
                if ((interfaceIdSource <= 0) || (interfaceIdSource > 256))
                {
                    return false;
                }

                switch (dataType)
                {
                    case DataType.CanExt:
                    case DataType.CanFdExt:
                        messageData[messageData.Length - 5] = (byte)(interfaceIdSource - 1);
                        break;
                    case DataType.FlexrayTrafficDataRingbuffer:
                        messageData[261] = (byte)(interfaceIdSource - 1);
                        break;
                }

                if (interfaceId == interfaceIdSource)
                {
                    return true;
                }
            }

            return interfaceId == 0;
        }

        /// <summary>
        /// Reads dataLength tokens into bytes 2 onward in order. A token that is not hex, or a
        /// missing one past the end of the line, still uses up its slot and leaves that byte at
        /// zero from the earlier clear.
        /// </summary>
        private static void GetAndSetDataBytes(string[] lineValues, byte dataLength, byte[] messageData, int index)
        {
            for (byte i = 0; i < dataLength; ++i)
            {
                var hexText = GetNextTrafficElement(lineValues, ref index);
                if (!byte.TryParse(hexText, System.Globalization.NumberStyles.AllowHexSpecifier, null,
                    out var tmpByte))
                {
                    continue;
                }

                messageData[i + 2] = tmpByte;
            }
        }

        /// <summary>
        /// Parses the DLC as hex and caps it at the DLC matching the low byte of maxDataLength, so
        /// longer frames are recorded with the target's maximum DLC. The capped value is stored in
        /// byte 1.
        /// </summary>
        private static bool GetAndSetDlc(string[] lineValues, byte[] messageData, ushort maxDataLength, out byte dlc,
            ref int index)
        {
            var recString = GetNextTrafficElement(lineValues, ref index);
            if (!byte.TryParse(recString, System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.CurrentCulture, out dlc))
            {
                return false;
            }

            dlc = Math.Min(dlc, ((byte)maxDataLength).GetCanFdDlcFromLength());
            messageData[1] = dlc;
            return true;
        }

        /// <summary>
        /// Parses the id as hex, and an "x" marks an extended id with bit 31 set. For example,
        /// "18DAF110x" gives 0x98DAF110. The id goes into the last four bytes of the buffer in
        /// BitConverter byte order, so it sits just after the channel byte that
        /// CheckAndGetInterfaceId writes for the Ext types.
        /// </summary>
        private static bool GetAndAddCanId(string[] lineValues, byte[] messageData, ref int index)
        {
            var canIdString = GetNextTrafficElement(lineValues, ref index);
            bool hasCanIdConversionError;
            uint canId;
            if (canIdString.Contains("x"))
            {
                // Extd. flag is 'x', remove for parse process
                canIdString = canIdString.Replace("x", string.Empty);
                hasCanIdConversionError =
                    !uint.TryParse(canIdString, System.Globalization.NumberStyles.AllowHexSpecifier, null,
                        out canId);

                // Set Extd bit
                canId |= 0x8000_0000;
            }
            else
            {
                hasCanIdConversionError =
                    !uint.TryParse(canIdString, System.Globalization.NumberStyles.AllowHexSpecifier, null,
                        out canId);
            }

            if (hasCanIdConversionError)
            {
                return false;
            }

            var byteArr = BitConverter.GetBytes(canId);
            messageData[messageData.Length - 4] = byteArr[0];
            messageData[messageData.Length - 3] = byteArr[1];
            messageData[messageData.Length - 2] = byteArr[2];
            messageData[messageData.Length - 1] = byteArr[3];
            return true;
        }

        /// <summary>
        /// Reads the token at index and moves index one past it. Float style allows a sign, a
        /// decimal point and an exponent, but not thousands separators.
        /// </summary>
        private static bool GetTimeStamp(string[] lineValues, out double timeNow, ref int index)
        {
            var traffic = GetNextTrafficElement(lineValues, ref index);

            return double.TryParse(traffic, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture, out timeNow);
        }

        /// <summary>
        /// Returns the first non-empty token from indexStart and moves indexStart just past it.
        /// Past the end of the array it returns null and leaves indexStart unchanged.
        /// </summary>
        private static string GetNextTrafficElement(string[] lineValues, ref int indexStart)
        {
            for (var i = indexStart; i < lineValues.Length; ++i)
            {
                var lineValue = lineValues[i];
                if (string.IsNullOrEmpty(lineValue))
                {
                    continue;
                }

                indexStart = i + 1;
                return lineValue;
            }

            return null;
        }

        /// <summary>
        /// Returns 0 for types that have no target in the map.
        /// </summary>
        public int GetValueCount(DataType dataType)
        {
            if (interpreterObjectMap.TryGetValue(dataType, out var interpreterObject))
            {
                return interpreterObject.ValueCount;
            }

            return 0;
        }
        #endregion

        #region Properties

        /// <summary>
        /// True as soon as any target object reports that its binary source file exists.
        /// </summary>
        public bool BinarySourceFileExist
        {
            get
            {
                foreach (var kvp in interpreterObjectMap)
                {
                    if (kvp.Value.BinarySourceFileExist)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Sums the per-object counts. WriteDataToBinaryFile takes a zero total to mean that
        /// nothing in the file fitted any target.
        /// </summary>
        public int TotalValueCount
        {
            get
            {
                var valueCount = 0;
                foreach (var kvp in interpreterObjectMap)
                {
                    valueCount += kvp.Value.ValueCount;
                }

                return valueCount;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Backing delegate of StateChanged. It is invoked with an empty string for each written
        /// record and with a message text for each end-of-pass notice.
        /// </summary>
        private TrafficAsciiEventHandler bc;

        /// <summary>
        /// Channel filter compared against the one-based channel in each line. A value of 0 accepts
        /// every channel.
        /// </summary>
        private readonly uint interfaceId;
        private readonly Dictionary<DataType, TrafficAsciiInterpreterObject> interpreterObjectMap;
        private readonly bool onlyOutputMessageType;
        private readonly DateTime? relativeTimeZeroPoint;
        private readonly bool updateRelativeTime;
        #endregion

        /// <summary>
        /// Private event with explicit accessors that only update bc. It is subscribed and
        /// unsubscribed only inside the constructor.
        /// </summary>
        private event TrafficAsciiEventHandler StateChanged
        {
            add => bc += value;
            remove => bc -= value;
        }
    }

    #region Classes

    /// <summary>
    /// Plain settable property holder implementing ITrafficMessageBaseInfo. It has no logic of its
    /// own.
    /// </summary>
    internal class TrafficMessageBaseInfo : ITrafficMessageBaseInfo
    {
        public double Time { get; set; }
        public DateTime AbsoluteMessageTime { get; set; }
        public bool IsStatisticFrame { get; set; }
        public bool IsBusInfoFrame { get; set; }
        public bool IsDebugFrame { get; set; }
        public bool IsLinFrame { get; set; }
        public bool IsExtendedId { get; set; }
        public bool IsTransmitFrame { get; set; }
        public bool IsRemoteFrame { get; set; }
        public bool IsValidFrame { get; set; }
        public int Index { get; set; }
        public int InterfaceNo { get; set; }
        public int Length { get; set; }
        public uint Id { get; set; }
        public bool IsErrorFrame { get; set; }
        public bool IsExclusiveErrorFrame { get; set; }
    }
    #endregion

    #region EventsArgs
    /// <summary>
    /// Public field holder for bus load, overrun and frame counts. Nothing in this class fills it.
    /// </summary>
    public class BusStatistics
    {
        public double BusLoad;
        public ushort Overrun;
        public uint ExtFrameCount;
        public uint ExtRemoteFrameCount;
        public uint StdFrameCount;
        public uint StdRemoteFrameCount;
        public uint ErrorFrame;
    }

    /// <summary>
    /// Carries a message and a progress value. Both are set once in the constructor, since the
    /// setters are private.
    /// </summary>
    public class ConvertStateChangedEventArgs : EventArgs
    {
        public string Message { get; private set; }

        public double Progress { get; private set; }

        public ConvertStateChangedEventArgs(string message, double progress)
        {
            Message = message;
            Progress = progress;
        }
    }

    #endregion
}
