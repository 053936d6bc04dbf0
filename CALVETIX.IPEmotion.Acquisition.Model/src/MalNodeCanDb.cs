/*
 * Turns an imported CAN database into a node of acquisition channels and writes the active
 * channels back out as an XML CAN database. ImportCanDb clears the node's children and makes one
 * ChannelCanDb per signal of each imported message. It also records the file path and network name
 * that CanDbPath, CanDbFile and ExportCanDb read later. ExportCanDb groups active channels by
 * their message's CAN ID, converts byte order, data type, range and factor/offset scaling into the
 * export library's types, and writes them with XMLCanDbWriter. ChannelCanDb forwards its signal
 * properties to the CanDbSignal it wraps, so edits through a channel change the object the export
 * reads.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using System.IO;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Export.CanDB;


namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Holds a name, content and description that are set only through the constructor; the private
    /// setters keep them fixed from outside the class.
    /// </summary>
    public class MalPoolElement : IMalPoolElement
    {
        public MalPoolElement(string name, string content, string description)
        {
            this.Name = name;
            this.Content = content;
            this.Description = description;
        }

        public string Name { get; private set; }
        public string Content { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>
    /// Node whose children are ChannelCanDb objects built by ImportCanDb; the node is its own
    /// extension, and its export format is registered in the constructor.
    /// </summary>
    public class MalNodeCanDb : MalNode, IMalNodeExtension
    {
        public MalNodeCanDb()
        {
            base.Name = "CANdb";
            // The template is built from an empty description and an empty class list before the
            // export format is added to it.
            base.malTemplate = new MalTemplate();
            MalDescription desktopDescription = new MalDescription();
            malTemplate.Init(desktopDescription);
            malTemplate.BuildRuntimeData(new MalClassList());

            MalExternalFormat extFormat = new MalExternalFormat();
            // The string matches the name of the ExportCanDb method below, and the format is
            // registered under the key "XMLCanDbExport".
            extFormat.ExportExecution = "ExportCanDb";
            malTemplate.ExternalFormatMap.Add("XMLCanDbExport", extFormat);

            // The node serves as its own extension object, matching the MalNode property that
            // returns this.
            malNodeExtension = this;
        }

        /// <summary>
        /// Returns the current Name, which is "CANdb" until an import changes it to "CANdb: " plus
        /// the file name without extension.
        /// </summary>
        public override string Source
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Before any import this falls back to the user data "Import" directory; afterwards it is
        /// the directory of the last imported file, e.g. "C:\data\car.dbc" gives "C:\data".
        /// </summary>
        public string CanDbPath
        {
            get
            {
                if (string.IsNullOrEmpty(canDbFile))
                    return SessionSettings.GetUserDataDirectory("Import");
                return Path.GetDirectoryName(canDbFile);
            }
        }

        /// <summary>
        /// Empty before any import; otherwise the file name without directory or extension, e.g.
        /// "C:\data\car.dbc" gives "car".
        /// </summary>
        public string CanDbFile
        {
            get
            {
                if (string.IsNullOrEmpty(canDbFile))
                    return string.Empty;
                return Path.GetFileNameWithoutExtension(canDbFile);
            }
        }

        /// <summary>
        /// Existing children are cleared first, so a second import replaces the channels rather
        /// than appending to them. If Import throws, the exception reaches the caller and the node
        /// is left with no children and its old path and name. The method returns true whenever it
        /// returns.
        /// </summary>
        public bool ImportCanDb(string fileName)
        {
            childList.Clear();
            CanDbImport canDbImport = new CanDbImport();
            canDbImport.Import(fileName, false);
            List<CanDbMessage> messageList = canDbImport.MessageList;
            foreach (CanDbMessage canMessage in messageList)
            {
                List<CanDbSignal> signalList = canMessage.SignalList;
                foreach (CanDbSignal canSignal in signalList)
                {
                    // Each signal becomes one active channel named after the signal, so a message
                    // with three signals yields three channels that all reference the same
                    // CanDbMessage.
                    ChannelCanDb channelCanDb = new ChannelCanDb(canMessage, canSignal);
                    channelCanDb.Name = canSignal.Name;
                    channelCanDb.Active = true;
                    childList.Add(channelCanDb);
                }
            }
            // The path and names are updated only after every channel has been built.
            canDbFile = fileName;
            // networkName becomes both the database name and the node name in ExportCanDb.
            networkName = Path.GetFileNameWithoutExtension(fileName);
            Name = "CANdb: " + Path.GetFileNameWithoutExtension(fileName);
            return true;
        }

        /// <summary>
        /// Returns an empty string on success, or the error message if the file could not be
        /// opened or written. Signals are grouped into messages by CAN ID, so the
        /// first active channel seen for an ID sets that message's name, length, sampling rate and
        /// comment for all its signals.
        /// </summary>
        public string ExportCanDb(string fileName)
        {
            // baudRate is the field's fixed value, and networkName stays null if no import has
            // happened.
            CALVETIX.Export.CanDB.CanDB canDB = new CALVETIX.Export.CanDB.CanDB(networkName, baudRate);
            List<CanMessage> messageList = new List<CanMessage>();
            FileStream fileStream = null;
            // The foreach casts each active channel to ChannelCanDb, so every active child must be
            // of that type or an InvalidCastException is thrown.
            List<IMalChannel> activeChannelList = GetActiveChannelList();

            // Example: channels on IDs 0x100, 0x200, 0x100 give two messages, with two signals for
            // 0x100 and one for 0x200. messageList keeps the order in which each ID first appears.
            Dictionary<uint, CanMessage> canIDMsgDict = new Dictionary<uint, CanMessage>();

            foreach (ChannelCanDb channel in activeChannelList)
            {
                uint canID = channel.Message.CanID;
                CanMessage canMessage;
                if (!canIDMsgDict.TryGetValue(canID, out canMessage))
                {
                    // Length is cast to byte, and the first channel's sampling rate becomes the
                    // message's rate.
                    canMessage = new CanMessage(canID, channel.Message.Name, (byte)channel.Message.Length, channel.Signal.SamplingRate);
                    canMessage.Comment = channel.Message.Comment;
                    canIDMsgDict.Add(canID, canMessage);
                    messageList.Add(canMessage);
                }

                CALVETIX.Export.CanDB.ByteOrder byteOrder;
                // Only IsMotorola decides the exported byte order; the ByteOrder value forwarded
                // by ChannelCanDb is not read here.
                if (channel.Signal.IsMotorola)
                    byteOrder = CALVETIX.Export.CanDB.ByteOrder.MOTOROLA;
                else
                    byteOrder = CALVETIX.Export.CanDB.ByteOrder.INTEL;

                CALVETIX.Export.CanDB.Range dataRange = new CALVETIX.Export.CanDB.Range();
                dataRange.Min = channel.Signal.PhysMin;
                dataRange.Max = channel.Signal.PhysMax;

                // The defaults apply to any data type the switch does not list, which exports as
                // UINT32 while still flagged signed. Listed cases: INT32 gives a signed INT32, and
                // U_INT64 gives an unsigned UINT64.
                bool isSigned = true;
                CALVETIX.Export.CanDB.DataType dataType = CALVETIX.Export.CanDB.DataType.UINT32;

                switch (channel.Signal.DataType)
                {
                    case CALVETIX.Shared.Types.DataType.INT32:
                        dataType = CALVETIX.Export.CanDB.DataType.INT32;
                        break;
                    case CALVETIX.Shared.Types.DataType.U_INT32:
                        isSigned = false;
                        dataType = CALVETIX.Export.CanDB.DataType.UINT32;
                        break;
                    case CALVETIX.Shared.Types.DataType.INT64:
                        dataType = CALVETIX.Export.CanDB.DataType.INT64;
                        break;
                    case CALVETIX.Shared.Types.DataType.U_INT64:
                        isSigned = false;
                        dataType = CALVETIX.Export.CanDB.DataType.UINT64;
                        break;
                    case CALVETIX.Shared.Types.DataType.FLOAT32:
                        dataType = CALVETIX.Export.CanDB.DataType.IEEEFLOAT32;
                        break;
                    case CALVETIX.Shared.Types.DataType.FLOAT64:
                        dataType = CALVETIX.Export.CanDB.DataType.IEEEFLOAT64;
                        break;
                }

                CALVETIX.Acquisition.Model.IFactorOffsetScaling factorOffsetScaling = channel.Signal.OptScaling as CALVETIX.Acquisition.Model.IFactorOffsetScaling;
                CALVETIX.Export.CanDB.FactorOffsetScaling sigScaling = new CALVETIX.Export.CanDB.FactorOffsetScaling(factorOffsetScaling.Factor,
                                                                                                                        factorOffsetScaling.Offset);

                // Convert.ToUInt32 throws OverflowException for a negative start bit or bit count,
                // so both must be zero or more.
                CALVETIX.Export.CanDB.DataFormat dataFormat = new CALVETIX.Export.CanDB.DataFormat(Convert.ToUInt32(channel.Signal.StartBit),
                                                                                                     dataType, Convert.ToUInt32(channel.Signal.BitCount), isSigned);

                CanDBSignal canSignal = new CanDBSignal(channel.Signal.Name, channel.Signal.Comment, channel.Signal.Unit, canID,
                                                        byteOrder, dataRange, dataFormat, sigScaling, 0, null, null, null);

                // The signal name is stored a second time as the "OriginalName" attribute.
                canSignal.AddAttribute(new CanDbAttribute("OriginalName", channel.Signal.Name));

                canMessage.AddSignal(canSignal);
            }

            // With no active channels no node is added, but the file is still written with an
            // otherwise empty database.
            if (messageList.Count > 0)
                canDB.AddNode(networkName, messageList);

            try
            {
                // FileMode.Create overwrites an existing file. If opening fails, the error message
                // is returned before anything is written.
                fileStream = File.Open(fileName, FileMode.Create);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            if (fileStream != null)
            {
                try
                {
                    // The inner finally closes the stream even when writing fails, so the outer
                    // catch can then delete the partly written file.
                    try
                    {
                        XMLCanDbWriter.Write(fileStream, canDB);
                    }
                    finally
                    {
                        fileStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Errors from the delete are swallowed so that the writer's error message
                        // is the one returned.
                        File.Delete(fileName);
                    }
                    catch (Exception)
                    {
                    }
                    return ex.Message;
                }
            }
            // An empty string is the success result that callers test for.
            return string.Empty;
        }


        #region IMalNodeExtension Members

        /// <summary>
        /// Always returns this node; values given to the setter are discarded.
        /// </summary>
        public IMalNode MalNode
        {
            get
            {
                return this;
            }

            set
            {
            }
        }

        public void InitAfterUserCreate()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        #endregion


        /// <summary>
        /// Null until the first import; it names the database and its node on export.
        /// </summary>
        private string networkName;
        /// <summary>
        /// Starts empty so CanDbPath and CanDbFile take their fallback branches until an import
        /// sets a path.
        /// </summary>
        private string canDbFile = String.Empty;
        /// <summary>
        /// Passed to every export; nothing in this class changes it.
        /// </summary>
        private uint baudRate = 500000;
    }

    /// <summary>
    /// Channel for one imported signal and its message. Nearly every member reads or writes the
    /// wrapped Signal directly, so the channel keeps no copy of these values.
    /// </summary>
    public class ChannelCanDb : Channel, CALVETIX.Acquisition.Model.ICanDBSignal
    {
        public ChannelCanDb(CanDbMessage message, CanDbSignal signal)
        {
            this.Message = message;
            this.Signal = signal;
        }

        public CanDbMessage Message { get; private set; }
        public CanDbSignal Signal { get; private set; }

        #region ICanDBSignal Members

        public void AddDataFilter(CALVETIX.Acquisition.Model.IDataFilter dataFilter)
        {
            Signal.AddDataFilter(dataFilter);
        }

        /// <summary>
        /// The setter changes Signal.CanID only; ExportCanDb groups signals by Message.CanID, not
        /// by this value.
        /// </summary>
        public uint CanID
        {
            get
            {
                return Signal.CanID;
            }
            set
            {
                Signal.CanID = value;
            }
        }

        public CALVETIX.Acquisition.Model.IGenericParamObjectCollection<CALVETIX.Acquisition.Model.IDataFilter> DataFilters
        {
            get { return Signal.DataFilters; }
        }

        public CALVETIX.Shared.Types.MultiplexerType MultiplexerType
        {
            get
            {
                return Signal.MultiplexerType;
            }
            set
            {
                Signal.MultiplexerType = value;
            }
        }

        public void RemoveDataFilter(CALVETIX.Acquisition.Model.IDataFilter dataFilter)
        {
            Signal.RemoveDataFilter(dataFilter);
        }

        public double Timeout
        {
            get
            {
                return Signal.Timeout;
            }
            set
            {
                Signal.Timeout = value;
            }
        }

        #endregion

        #region IImportedSignal Members

        public string SignalKey
        {
            get { return Signal.SignalKey; }
            set { Signal.SignalKey = value; }
        }

        public CALVETIX.Shared.Types.ImportedSignalType SignalType
        {
            get { return Signal.SignalType; }
        }

        #endregion

        #region ISignal Members

        public int BitCount
        {
            get
            {
                return Signal.BitCount;
            }
            set
            {
                Signal.BitCount = value;
            }
        }

        public ulong BitMask
        {
            get
            {
                return Signal.BitMask;
            }
            set
            {
                Signal.BitMask = value;
            }
        }

        public CALVETIX.Shared.Types.ByteOrder ByteOrder
        {
            get
            {
                return Signal.ByteOrder;
            }
            set
            {
                Signal.ByteOrder = value;
            }
        }

        public bool IsSigned
        {
            get
            {
                return Signal.IsSigned;
            }
            set
            {
                Signal.IsSigned = value;
            }
        }

        public CALVETIX.Acquisition.Model.IScaling OptScaling
        {
            get
            {
                return Signal.OptScaling;
            }
            set
            {
                Signal.OptScaling = value;
            }
        }

        public double PhysMax
        {
            get
            {
                return Signal.PhysMax;
            }
            set
            {
                Signal.PhysMax = value;
            }
        }

        public double PhysMin
        {
            get
            {
                return Signal.PhysMin;
            }
            set
            {
                Signal.PhysMin = value;
            }
        }

        public double SamplingRate
        {
            get
            {
                return Signal.SamplingRate;
            }
            set
            {
                Signal.SamplingRate = value;
            }
        }

        public int StartBit
        {
            get
            {
                return Signal.StartBit;
            }
            set
            {
                Signal.StartBit = value;
            }
        }

        public string Unit
        {
            get
            {
                return Signal.Unit;
            }
            set
            {
                Signal.Unit = value;
            }
        }

        #endregion

        #region forwarded to Signal

        public string SendConditions { get { return Signal.SendConditions; } set { Signal.SendConditions = value; } }
        public int UpdateBitPosition { get { return Signal.UpdateBitPosition; } set { Signal.UpdateBitPosition = value; } }
        public string DisplayIdentifier { get { return Signal.DisplayIdentifier; } set { Signal.DisplayIdentifier = value; } }
        public bool Cyclic { get { return Signal.Cyclic; } set { Signal.Cyclic = value; } }
        public byte[] InitialValue { get { return Signal.InitialValue; } set { Signal.InitialValue = value; } }
        public bool UseInitialValue { get { return Signal.UseInitialValue; } set { Signal.UseInitialValue = value; } }
        public string CompuMethod { get { return Signal.CompuMethod; } set { Signal.CompuMethod = value; } }
        public string MultiplexerSignalKey { get { return Signal.MultiplexerSignalKey; } set { Signal.MultiplexerSignalKey = value; } }
        public int MultiplexerStartBit { get { return Signal.MultiplexerStartBit; } set { Signal.MultiplexerStartBit = value; } }
        public int MultiplexerBitCount { get { return Signal.MultiplexerBitCount; } set { Signal.MultiplexerBitCount = value; } }
        public CALVETIX.Shared.Types.ByteOrder MultiplexerByteOrder { get { return Signal.MultiplexerByteOrder; } set { Signal.MultiplexerByteOrder = value; } }
        /// <summary>
        /// Exposed without a setter; entries change through AddMultiplexerValue and
        /// RemoveMultiplexerValue, which forward to the signal.
        /// </summary>
        public IList<uint> MultiplexerValues { get { return Signal.MultiplexerValues; } }
        public void AddMultiplexerValue(uint value) { Signal.AddMultiplexerValue(value); }
        public void RemoveMultiplexerValue(uint value) { Signal.RemoveMultiplexerValue(value); }

        #endregion
    }
}
