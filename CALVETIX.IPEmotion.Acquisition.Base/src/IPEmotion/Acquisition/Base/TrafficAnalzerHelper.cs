/*
 * Decodes raw acquisition buffers of fixed-size CAN and FlexRay records into traffic data objects,
 * and drops certain CAN frame types through identifier mask filters. Each record starts with a
 * tick timestamp. A record whose payload starts with the no-value pattern is skipped by its fixed
 * size instead of being decoded. Separate lookups fill an identifier's name, comment and signals
 * from the first imported CAN database or FIBEX description that covers its interface and
 * identifier. The signal list is cleared first, so identifiers with no match end up without
 * signals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    public static class TrafficAnalzerHelper
    {
        /// <summary>
        /// Bit 31 of a CAN identifier marks an extended frame; CheckFilter uses it to choose
        /// between standard and extended filters.
        /// </summary>
        private const uint CAN_FRAME_EXTENDED_MASK = 0x80000000;

        #region AddSignalFromDB
        /// <summary>
        /// Scans the imports in list order. The first CAN database whose interface applies and
        /// whose message map holds the identifier supplies the name, comment and signals. If
        /// nothing matches, the name is left unchanged but the signals stay cleared.
        /// </summary>
        public static void AddSignalsFromCanDb(
            List<DescriptionFileImport> descriptionFileImports,
            IIDentifierData identifierData)
        {
            if (identifierData == null || descriptionFileImports == null)
                return;

            identifierData.ClearSignal();

            for (int i = 0; i < descriptionFileImports.Count; i++)
            {
                DescriptionFileImport descriptionFileImport = descriptionFileImports[i];

                if (descriptionFileImport.CanDbImport != null)
                {
                    // An InterfaceIndex of -1 applies to every interface; any other value is
                    // compared with the zero-based InterfaceNo - 1, so InterfaceNo 2 matches index
                    // 1.
                    if (descriptionFileImport.TrafficDescriptionFileMapping.InterfaceIndex == -1 ||
                        descriptionFileImport.TrafficDescriptionFileMapping.InterfaceIndex == identifierData.InterfaceNo - 1)
                    {
                        CanDbMessage message;
                        if (descriptionFileImport.CanDbImport.MessageMap != null && 
                            descriptionFileImport.CanDbImport.MessageMap.TryGetValue(identifierData.Identifier, out message))
                        {
                            identifierData.Name = message.Name;
                            identifierData.Description = message.Comment;
                            CanIdentifierData canIdentifier = identifierData as CanIdentifierData;
                            if (canIdentifier != null)
                            {
                                foreach (CanDbSignal signal in message.SignalList)
                                {
                                    canIdentifier.AddSignal(signal);
                                }
                            }
                            // Ends the scan over the remaining files, so an earlier file wins over
                            // a later one.
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        #region AddSignalsFromFibex
        /// <summary>
        /// Same search as the CAN database version, but over FIBEX frame maps; only the frame whose
        /// cycle pattern fits identifierData.Cycle supplies the name, comment and signals.
        /// </summary>
        public static void AddSignalsFromFibex(
            List<DescriptionFileImport> descriptionFileImports,
            IIDentifierData identifierData)
        {
            if (identifierData == null || descriptionFileImports == null)
                return;

            identifierData.ClearSignal();

            for (int i = 0; i < descriptionFileImports.Count; i++)
            {
                DescriptionFileImport descriptionFileImport = descriptionFileImports[i];
                if (descriptionFileImport.FlexRayImport != null && descriptionFileImport.FlexRayImport.FramesMap != null)
                {
                    if (descriptionFileImport.TrafficDescriptionFileMapping.InterfaceIndex == -1 ||
                        descriptionFileImport.TrafficDescriptionFileMapping.InterfaceIndex == identifierData.InterfaceNo - 1)
                    {
                        FlexRayFrameMap map;
                        if (descriptionFileImport.FlexRayImport.FramesMap != null && 
                            descriptionFileImport.FlexRayImport.FramesMap.TryGetValue(identifierData.Identifier, out map))
                        {
                            foreach (ImporterFlexRayFrame frame in map)
                            {
                                // Example: Cycle 9 and CycleRepetition 4 give 9 % 4 = 1, which
                                // matches a frame with BaseCycle 1 but not one with BaseCycle 0.
                                int repetition = identifierData.Cycle % frame.CycleRepetition;
                                if (repetition == frame.BaseCycle)
                                {
                                    identifierData.Name = frame.Name;
                                    identifierData.Description = frame.Comment;
                                    FlexrayIdentifierData flexrayidentifier = identifierData as FlexrayIdentifierData;
                                    if (flexrayidentifier != null)
                                    {
                                        // Add the matching FlexRay signals
                                        foreach (ImporterFlexRaySignal signal in frame.SignalList)
                                        {
                                            flexrayidentifier.AddSignal(signal, 0);
                                        }
                                    }
                                    // Returns on the first matching frame, which also stops the
                                    // search in later files.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region filtering
        /// <summary>
        /// Only frame types 1 and 2 are subject to identifier filtering in HandleCan; every other
        /// type is kept.
        /// </summary>
        public static bool CheckIgnoreMessageFromFilter(ICanData trafficData)
        {
            if (trafficData == null)
                return false;

            return trafficData.FrameType == 1 ||
                            trafficData.FrameType == 2;
        }

        /// <summary>
        /// Returns true, meaning the frame is kept, when no filters exist, when no list applies to
        /// the frame's interface, or when any applicable list holds a matching filter. The list
        /// under key -1 is checked before the one for the frame's zero-based interface. It returns
        /// false only when applicable lists exist and none of their filters matches.
        /// </summary>
        public static bool FilterMessage(ICanData trafficData, Dictionary<int, IList<ICanIdFilter>> filters)
        {
            if (trafficData == null || filters == null)
                return false;

            bool ignore = filters.Count == 0 || (!filters.ContainsKey(-1) && !filters.ContainsKey(trafficData.InterfaceNo - 1));
            if (!ignore && filters.ContainsKey(-1))
                ignore = CheckFilter(trafficData, filters[-1]);
            if (!ignore && filters.ContainsKey(trafficData.InterfaceNo - 1))
                ignore = CheckFilter(trafficData, filters[trafficData.InterfaceNo - 1]);

            return ignore;
        }

        /// <summary>
        /// A filter takes part only if its type fits the frame, standard for bit 31 clear and
        /// extended for bit 31 set. It matches when the masked identifier equals its Value.
        /// </summary>
        private static bool CheckFilter(ICanData trafficData, IList<ICanIdFilter> filterList)
        {
            if (filterList == null)
                return false;

            foreach (ICanIdFilter filter in filterList)
            {
                if (((trafficData.Identifier & CAN_FRAME_EXTENDED_MASK) == 0 && filter.FilterType == CanIdFilterType.Standard) ||
                    ((trafficData.Identifier & CAN_FRAME_EXTENDED_MASK) != 0 && filter.FilterType == CanIdFilterType.Extended))
                {
                    // Example: identifier 0x123 with Mask 0x7F0 gives 0x120, which matches a
                    // filter whose Value is 0x120.
                    if ((trafficData.Identifier & filter.Mask) == filter.Value)
                        return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Each record is an 8-byte timestamp followed by 272 bytes: frame type, DLC, 254 data
        /// bytes, 2-byte flags, 2-byte identifier, cycle, interface index and 10 reserved bytes.
        /// size is the end position in dataBuffer, not a count from offset, and records are read
        /// whole.
        /// </summary>
        public static void HandleFlexRay(
          byte[] dataBuffer,
          byte[] noValueValue,
          IList<ICanData> trafficDataList,
          int offset,
          int size,
          long startTime)
        {
            while (offset < size)
            {
                // Converts Stopwatch ticks since startTime to milliseconds. Example: a difference
                // of 25,000 ticks at a frequency of 10,000,000 gives 2.5 ms.
                double timestamp = (BitConverter.ToInt64(dataBuffer, offset) - startTime) / (double)Stopwatch.Frequency * 1000.0;
                offset += sizeof(long);
                // Compares noValueValue against the current record.
                if (!IsNoValueValue(dataBuffer, offset, noValueValue))
                {
                    byte frameType = dataBuffer[offset];
                    offset += sizeof(byte);
                    FlexrayTrafficData frData = new FlexrayTrafficData();

                    // Masking with 0x2F clears bits 0x10, 0x40 and 0x80 of the frame type.
                    frameType = (byte)(frameType & 0x2f);
                    frData.Timestamp = timestamp;
                    frData.FrameType = frameType;
                    frData.Dlc = dataBuffer[offset];
                    offset += sizeof(byte);
                    for (int i = 0; i < 254; ++i)
                    {
                        frData.DataBytes[i] = dataBuffer[offset];
                        offset += sizeof(byte);
                    }
                    frData.Flags = BitConverter.ToUInt16(dataBuffer, offset);
                    offset += sizeof(ushort);
                    frData.Identifier = BitConverter.ToUInt16(dataBuffer, offset);
                    offset += sizeof(ushort);
                    frData.Cycle = dataBuffer[offset];
                    offset += sizeof(byte);
                    // The buffer holds a zero-based interface index; it is stored one-based, which
                    // is why the lookups compare against InterfaceNo - 1.
                    frData.InterfaceNo = dataBuffer[offset] + 1;
                    offset += sizeof(byte);
                    //ignore resserved
                    offset += 10;

                    trafficDataList.Add(frData);
                }
                else
                {
                    // Advances past the 272 payload bytes that follow the timestamp.
                    offset += 272; //skipping the remainder of the data
                }
            }
        }
        /// <summary>
        /// Same record walk as HandleFlexRay, but for CAN. After the timestamp come frame type,
        /// DLC, 8 data bytes or 64 for the FD channel types, then flags, interface and a 4-byte
        /// identifier. When filtering is enabled, frames of type 1 or 2 are added only if
        /// FilterMessage returns true.
        /// </summary>
        public static void HandleCan(
            byte[] dataBuffer,
            byte[] noValueValue,
            DataType channelDataType,
            IList<ICanData> trafficDataList,
            bool enableFiltering,
            Dictionary<int, IList<ICanIdFilter>> filters,
            int offset,
            int size,
            long startTime)
        {
            while (offset < size)
            {
                double timestamp = (BitConverter.ToInt64(dataBuffer, offset) - startTime) / (double)Stopwatch.Frequency * 1000.0;
                offset += sizeof(long);
                if (!IsNoValueValue(dataBuffer, offset, noValueValue))
                {
                    byte frameType = dataBuffer[offset];
                    offset += sizeof(byte);
                    // A CanExt channel always yields CanExt. A CanFdExt channel yields CanExt for
                    // frames with bit 0x40 clear and CanFdExt otherwise. Any other channel type is
                    // copied as it is.
                    CanTrafficData trafficData = new CanTrafficData();
                    
                    //ensure datatype for normal messages
                    if (channelDataType == DataType.CanExt || (((frameType & 0x40) == 0) && (channelDataType == DataType.CanFdExt)))
                        trafficData.DataType = DataType.CanExt;
                    else
                        trafficData.DataType = channelDataType;
                    //remove fd flag for better handling
                    frameType = (byte)(frameType & 0x2F);

                    trafficData.Timestamp = timestamp;
                    trafficData.FrameType = frameType;
                    trafficData.Dlc = dataBuffer[offset];
                    offset += sizeof(byte);
                    int dataBytesCount = 0;
                    // For a channel type outside the four listed, no data bytes are read.
                    switch (channelDataType)
                    {
                        case DataType.CanFdExt:
                        case DataType.CanFDXMessages:
                            dataBytesCount = 64;
                            break;
                        case DataType.CanExt:
                        case DataType.CanXMessages:
                            dataBytesCount = 8;
                            break;
                    }

                    for (int i = 0; i < dataBytesCount; ++i)
                    {
                        trafficData.DataBytes[i] = dataBuffer[offset];
                        offset += sizeof(byte);
                    }

                    trafficData.Flags = BitConverter.ToUInt16(dataBuffer, offset++);
                    trafficData.InterfaceNo = dataBuffer[offset] + 1;
                    offset += sizeof(byte);
                    // The identifier keeps bit 31, which CheckFilter reads to tell extended frames
                    // from standard ones.
                    trafficData.Identifier = BitConverter.ToUInt32(dataBuffer, offset);
                    offset += sizeof(uint);
                    // offset already points past this record, so continue simply drops it and
                    // moves on to the next one.
                    if (enableFiltering && CheckIgnoreMessageFromFilter(trafficData))
                    {
                        bool ignore = TrafficAnalzerHelper.FilterMessage(trafficData, filters);
                        if (!ignore)
                            continue;
                    }

                    trafficDataList.Add(trafficData);
                }
                else
                {
                    // The 8 trailing bytes plus 8 or 64 data bytes give the 16-byte and 72-byte
                    // record remainders.
                    offset += (channelDataType == DataType.CanFdExt || channelDataType == DataType.CanFDXMessages) ? 72 : 16; //skipping the remainder of the data
                }
            }
        }
        /// <summary>
        /// Returns true only if the buffer holds noValueValue starting at offset. An empty pattern
        /// always matches.
        /// </summary>
        private static bool IsNoValueValue(byte[] buffer, int offset, byte[] noValueValue)
        {
            // Reads noValueValue.Length bytes starting at offset, which callers place just after
            // the timestamp. A pattern longer than the rest of the buffer makes the index throw.
            for (int i = 0; i < noValueValue.Length; ++i)
            {
                if (buffer[offset + i] != noValueValue[i])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
