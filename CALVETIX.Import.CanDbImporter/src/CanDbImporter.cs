using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.CanDbImporter
{
    /// <summary>
    /// Importer of CAN database files (.dbc, .jbc). The engine drives it through IImporterInterface:
    /// Init, PrescanFile (reads the file; an ApplicationException means the file can't be read as
    /// a CAN database), Import (builds the ECUs, protocols, messages and signals through the
    /// factory handed to Init). The file becomes one ECU (named by the DBName attribute, else by
    /// the file) with a free-running protocol holding all messages; each message keeps its sending
    /// node (BU_) as its sender.
    /// </summary>
    public class CanDbImporter : IImporterInterface
    {
        /// <summary>Pseudo message that holds the signals not mapped to any message.</summary>
        private const string IndependentSignals = "VECTOR__INDEPENDENT_SIG_MSG";

        private IAcquisitionFactory factory;
        private DbcFile database;

        public void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory)
        {
            SourceFileName = fileName;
            factory = inFactory;
            database = null;
            AvailableProtocols = ProtocolTypes.None;
            ImportedEcuList.Clear();
            VerbalTables.Clear();
        }

        /// <summary>
        /// Reads the file. A syntax error is reported with the file and line through
        /// ErrorMessageHandler and thrown as an ApplicationException.
        /// </summary>
        public void PrescanFile()
        {
            OnProgress();
            try
            {
                database = DbcFile.Read(SourceFileName);
            }
            catch (DbcSyntaxException e)
            {
                throw Error(string.Format(CultureInfo.InvariantCulture, "{0}({1}): syntax error in the CAN database: {2}", SourceFileName, e.Line, e.Message));
            }
            catch (IOException e)
            {
                throw Error(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", SourceFileName, e.Message));
            }
            ProjectVersion = database.Version;
            AvailableProtocols = ProtocolTypes.FreeRunning;
            if (string.Equals(database.GetAttribute(database.Attributes, "ProtocolType"), "J1939", StringComparison.OrdinalIgnoreCase))
            {
                AvailableProtocols |= ProtocolTypes.J1939;
            }
            VerbalTables.Clear();
            foreach (KeyValuePair<string, List<KeyValuePair<long, string>>> table in database.ValueTables)
            {
                CompuVTabScalingImporter verbalTable = new CompuVTabScalingImporter { Identifier = table.Key };
                FillVerbalTable(verbalTable, table.Value);
                VerbalTables[table.Key] = verbalTable;
            }
            OnProgress();
        }

        public void Import(ProtocolTypes selectedProto)
        {
            if (database == null)
            {
                PrescanFile();
            }
            ImportedEcuList.Clear();
            if (selectedProto != ProtocolTypes.None && (selectedProto & AvailableProtocols) == 0)
            {
                return;
            }

            uint baudrate;
            uint.TryParse(database.GetAttribute(database.Attributes, "Baudrate"), NumberStyles.Integer, CultureInfo.InvariantCulture, out baudrate);
            bool canFd = string.Equals(database.GetAttribute(database.Attributes, "BusType"), "CAN FD", StringComparison.OrdinalIgnoreCase);
            bool j1939 = (AvailableProtocols & ProtocolTypes.J1939) != 0;

            IEcu ecu = factory.CreateEcu(selectedProto == ProtocolTypes.None ? ProtocolTypes.FreeRunning : selectedProto);
            ecu.Name = database.GetAttribute(database.Attributes, "DBName") ?? Path.GetFileNameWithoutExtension(SourceFileName);
            ecu.A2LFile = Path.GetFileName(SourceFileName);
            ecu.SourcePath = Path.GetDirectoryName(Path.GetFullPath(SourceFileName));
            if (selectedProto == ProtocolTypes.None || (selectedProto & ProtocolTypes.FreeRunning) != 0)
            {
                // The free-running protocol of a J1939 file is marked as J1939.
                IFreeRunningProtocol protocol = factory.CreateFreeRunningProtocol(ecu);
                if (baudrate > 0)
                {
                    protocol.Baudrate = baudrate;
                }
                protocol.UseFd = canFd;
                protocol.IsJ1939 = j1939;
                protocol.AddCanMsgList(factory.CreateCanMessageList());
                ecu.AddProtocol(protocol);
                foreach (DbcMessage message in Messages())
                {
                    ImportMessage(protocol.CanMessageList, message, canFd);
                    OnProgress();
                }
            }
            if ((selectedProto & AvailableProtocols & ProtocolTypes.J1939) != 0)
            {
                IJ1939Protocol protocol = factory.CreateJ1939Protocol(ecu);
                if (baudrate > 0)
                {
                    protocol.Baudrate = baudrate;
                }
                ecu.AddProtocol(protocol);
                foreach (DbcMessage message in Messages())
                {
                    ImportJ1939Message(protocol, message);
                    OnProgress();
                }
            }
            ImportedEcuList.Add(ecu);
        }

        public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();

        public bool SetOnlyVTabIdentifier { get; }

        public ProtocolTypes AvailableProtocols { get; private set; }

        public int ProtocolSignalCount(ProtocolTypes proto)
        {
            if (database == null || (proto & AvailableProtocols) == 0)
            {
                return 0;
            }
            return Messages().Sum(m => m.Signals.Count);
        }

        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();

        public string ProjectVersion { get; private set; } = string.Empty;

        public string ProjectNumber { get; } = string.Empty;

        public string ProjectComment { get { return database == null ? string.Empty : database.Comment; } }

        /// <summary>
        /// The CAN ids of the file's messages, which the engine checks against the ids that other
        /// files already use on the connector.
        /// </summary>
        public List<uint> CanIdsToCheck(ProtocolTypes proto)
        {
            if (database == null || (proto & AvailableProtocols) == 0)
            {
                return new List<uint>();
            }
            return Messages().Select(m => m.Id).ToList();
        }

        public event EventHandler<MessageEventArgs> ErrorMessageHandler;

        public bool UseNotAssignedDaqList { get; set; }

        public string SourceFileName { get; private set; }

        public event EventHandler<EventArgs> ProgressHandler;

        /// <summary>
        /// The file's messages, without the pseudo message of the signals that no message holds.
        /// </summary>
        private IEnumerable<DbcMessage> Messages()
        {
            return database.Messages.Where(m => m.Name != IndependentSignals);
        }

        private void ImportMessage(ICanMessageList messageList, DbcMessage dbcMessage, bool canFd)
        {
            string frameFormat = database.GetAttribute(dbcMessage.Attributes, "VFrameFormat");
            ICanMessage message = factory.CreateCanMessage();
            message.Name = dbcMessage.Name;
            message.CanID = dbcMessage.Id;
            message.Length = (ushort)dbcMessage.Dlc;
            message.Sender = dbcMessage.Sender;
            message.IsFd = frameFormat == null ? canFd && dbcMessage.Dlc > 8 : frameFormat.EndsWith("_FD", StringComparison.OrdinalIgnoreCase);
            double cycleTime = CycleTime(dbcMessage);
            bool cyclic = IsCyclic(dbcMessage, cycleTime);
            ICanMessageImporter importerMessage = message as ICanMessageImporter;
            if (importerMessage != null)
            {
                importerMessage.Comment = dbcMessage.Comment;
                importerMessage.CycleTime = cycleTime;
                importerMessage.Cyclic = cyclic;
            }
            messageList.AddCanMsg(message);
            ImportSignals(dbcMessage, cyclic, cycleTime, () =>
            {
                ICanDBSignal signal = factory.CreateCanDBSignal();
                signal.CanID = dbcMessage.Id;
                signal.SendConditions = database.GetAttribute(dbcMessage.Attributes, "GenMsgSendType");
                return signal;
            }, (signal, dbcSignal) => message.AddSignal((ICanDBSignal)signal), (signal, filter) => ((ICanDBSignal)signal).AddDataFilter(filter));
        }

        /// <summary>
        /// A message of a J1939 protocol: its 29-bit id without the extended-id flag; a signal's
        /// SPN comes from its SPN attribute.
        /// </summary>
        private void ImportJ1939Message(IJ1939Protocol protocol, DbcMessage dbcMessage)
        {
            IJ1939Message message = factory.CreateJ1939Message();
            message.Name = dbcMessage.Name;
            message.CanID = dbcMessage.Id & 0x1FFFFFFF;
            message.Length = (ushort)dbcMessage.Dlc;
            message.Sender = dbcMessage.Sender;
            double cycleTime = CycleTime(dbcMessage);
            bool cyclic = IsCyclic(dbcMessage, cycleTime);
            IJ1939MessageImporter importerMessage = message as IJ1939MessageImporter;
            if (importerMessage != null)
            {
                importerMessage.Comment = dbcMessage.Comment;
                importerMessage.CycleTime = cycleTime;
                importerMessage.Cyclic = cyclic;
            }
            protocol.AddJ1939Message(message);
            ImportSignals(dbcMessage, cyclic, cycleTime, () => factory.CreateJ1939Signal(), (signal, dbcSignal) =>
            {
                int spn;
                IJ1939Signal j1939Signal = (IJ1939Signal)signal;
                if (int.TryParse(database.GetAttribute(dbcSignal.Attributes, "SPN"), NumberStyles.Integer, CultureInfo.InvariantCulture, out spn))
                {
                    j1939Signal.SPN = spn;
                }
                message.AddSignal(j1939Signal);
            }, (signal, filter) => ((IJ1939Signal)signal).AddDataFilter(filter));
        }

        private double CycleTime(DbcMessage dbcMessage)
        {
            double cycleTime;
            double.TryParse(database.GetAttribute(dbcMessage.Attributes, "GenMsgCycleTime"), NumberStyles.Float, CultureInfo.InvariantCulture, out cycleTime);
            return cycleTime;
        }

        /// <summary>
        /// Cyclic by the send type (GenMsgSendType) where the file gives one, else by a cycle time
        /// (the message's CycleTime).
        /// </summary>
        private bool IsCyclic(DbcMessage dbcMessage, double cycleTime)
        {
            string sendType = database.GetAttribute(dbcMessage.Attributes, "GenMsgSendType");
            return sendType == null ? cycleTime > 0 : sendType.IndexOf("cyclic", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Creates the message's signals, with the message's cyclic flag and cycle time: create makes
        /// one of the protocol's kind, add puts it (read from the given file signal) in its message
        /// (which sets the signal's protocol), addFilter gives a multiplexed signal the data filters
        /// of its multiplexer value.
        /// </summary>
        private void ImportSignals(DbcMessage dbcMessage, bool cyclic, double cycleTime, Func<IImportedMultiplexedSignal> create,
            Action<IImportedMultiplexedSignal, DbcSignal> add, Action<IImportedMultiplexedSignal, IDataFilter> addFilter)
        {
            DbcSignal multiplexer = dbcMessage.Signals.FirstOrDefault(s => s.Multiplexing == "M");
            foreach (DbcSignal dbcSignal in dbcMessage.Signals)
            {
                IImportedMultiplexedSignal signal = create();
                FillSignal(signal, dbcMessage, dbcSignal, cyclic, cycleTime);
                uint muxValue = 0;
                bool multiplexed = dbcSignal.Multiplexing != null && dbcSignal.Multiplexing.StartsWith("m")
                    && uint.TryParse(dbcSignal.Multiplexing.Substring(1).TrimEnd('M'), NumberStyles.Integer, CultureInfo.InvariantCulture, out muxValue);
                if (dbcSignal.Multiplexing == "M")
                {
                    signal.MultiplexerType = MultiplexerType.Multiplexer;
                }
                else if (multiplexed && multiplexer == null)
                {
                    FireMessage(string.Format(CultureInfo.InvariantCulture, "{0}: the multiplexed signal {1} of message {2} has no multiplexer and is read as a plain signal.",
                        SourceFileName, dbcSignal.Name, dbcMessage.Name), MessageType.Warning);
                    multiplexed = false;
                }
                if (multiplexed)
                {
                    signal.MultiplexerType = MultiplexerType.MultiplexedSignal;
                    signal.MultiplexerSignalKey = multiplexer.Name;
                    signal.MultiplexerBitCount = multiplexer.Length;
                    signal.MultiplexerByteOrder = multiplexer.Motorola ? ByteOrder.MOTOROLA : ByteOrder.INTEL;
                    // The filter helper takes the multiplexer's start bit as the file gives it
                    // (for Motorola the most significant bit) and converts it itself.
                    signal.MultiplexerStartBit = multiplexer.StartBit;
                    signal.AddMultiplexerValue(muxValue);
                }
                add(signal, dbcSignal);
                if (multiplexed)
                {
                    foreach (IDataFilter filter in MultiplexedSignalHelper.CreateDataFilterForMultiplexedSignal(factory, signal, muxValue))
                    {
                        addFilter(signal, filter);
                    }
                }
            }
        }

        private void FillSignal(IImportedMultiplexedSignal signal, DbcMessage dbcMessage, DbcSignal dbcSignal, bool cyclic, double cycleTime)
        {
            signal.Name = dbcSignal.Name;
            signal.SignalKey = dbcSignal.Name;
            signal.DisplayIdentifier = dbcSignal.Name;
            signal.BitCount = dbcSignal.Length;
            signal.BitMask = dbcSignal.Length >= 64 ? ulong.MaxValue : (1UL << dbcSignal.Length) - 1;
            signal.ByteOrder = dbcSignal.Motorola ? ByteOrder.MOTOROLA : ByteOrder.INTEL;
            signal.StartBit = dbcSignal.Motorola ? MotorolaStartBitToModel(dbcSignal.StartBit, dbcSignal.Length, dbcMessage.Dlc) : dbcSignal.StartBit;
            signal.IsSigned = dbcSignal.Signed;
            signal.DataType = GetDataType(dbcSignal);
            signal.Unit = dbcSignal.Unit;
            signal.Comment = dbcSignal.Comment;
            signal.PhysMin = dbcSignal.Min;
            signal.PhysMax = dbcSignal.Max;
            signal.Cyclic = cyclic;
            signal.SamplingRate = cycleTime > 0 ? 1000.0 / cycleTime : 0;

            if (dbcSignal.Values != null && dbcSignal.Values.Count > 0)
            {
                IVTabScaling verbalTable = factory.CreateVTabScaling(signal);
                verbalTable.Factor = dbcSignal.Factor;
                verbalTable.Offset = dbcSignal.Offset;
                FillVerbalTable(verbalTable, dbcSignal.Values);
                signal.OptScaling = verbalTable;
            }
            else
            {
                IFactorOffsetScaling scaling = factory.CreateFactorOffsetScaling();
                scaling.Factor = dbcSignal.Factor;
                scaling.Offset = dbcSignal.Offset;
                signal.OptScaling = scaling;
            }
        }

        /// <summary>
        /// Each raw value of the file gets the range [value, value + 1) of raw values.
        /// </summary>
        private static void FillVerbalTable(IVTabScaling verbalTable, List<KeyValuePair<long, string>> values)
        {
            foreach (KeyValuePair<long, string> value in values)
            {
                IVTabRangeEntry entry = verbalTable.CreateNewEntry();
                entry.SensorMin = value.Key;
                entry.SensorMax = value.Key + 1;
                entry.DisplayText = value.Value;
            }
        }

        private static DataType GetDataType(DbcSignal signal)
        {
            if (signal.ValueType == 1)
            {
                return DataType.FLOAT32;
            }
            if (signal.ValueType == 2)
            {
                return DataType.FLOAT64;
            }
            if (signal.Length == 1 && !signal.Signed)
            {
                return DataType.BIT;
            }
            if (signal.Length <= 8)
            {
                return signal.Signed ? DataType.INT8 : DataType.U_INT8;
            }
            if (signal.Length <= 16)
            {
                return signal.Signed ? DataType.INT16 : DataType.U_INT16;
            }
            if (signal.Length <= 32)
            {
                return signal.Signed ? DataType.INT32 : DataType.U_INT32;
            }
            return signal.Signed ? DataType.INT64 : DataType.U_INT64;
        }

        /// <summary>
        /// The file gives a Motorola signal's most significant bit (bit 7 is the top bit of byte 0);
        /// the model (ByteOrder.MOTOROLA) counts the start bit at the least significant bit from
        /// the end of the message: bit 0 is the lowest bit of its last byte.
        /// </summary>
        public static int MotorolaStartBitToModel(int startBit, int length, int messageLength)
        {
            int lsb = CanMessageHelper.MotorolaToIntelStartbit(startBit, length);
            return (Math.Max(messageLength, lsb / 8 + 1) - 1 - lsb / 8) * 8 + lsb % 8;
        }

        private ApplicationException Error(string text)
        {
            FireMessage(text, MessageType.Error);
            return new ApplicationException(text);
        }

        private void FireMessage(string text, MessageType type)
        {
            ErrorMessageHandler?.Invoke(this, new MessageEventArgs(new LogMessage(DateTime.Now, type, text, "CanDbImporter")));
        }

        private void OnProgress()
        {
            ProgressHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
