/*
 * Imports a LIN description file as one ECU with a LIN protocol whose messages are the LIN frames.
 * PrescanFile resets all parsed state, runs LdfReader over the file and fills the dictionaries of
 * signal sizes, frames, schedule tables, encodings and signal representations. Import only reads
 * those fields, so it needs a prior PrescanFile and the factory stored by Init. The frames taken
 * are those of one schedule table, chosen through ElementToImport, and each frame's signals get
 * their bit size from the Signals section and a scaling from the encoding their representation
 * names. Several interface members return fixed or empty values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.LdfImporter
{
    /// <summary>
    /// Importer of LIN description files (.ldf). The engine drives it through IImporterInterface:
    /// Init, PrescanFile (reads the file; an ApplicationException names the line that can't be
    /// read), Import (builds the ECU, its LIN protocol, the frames of the chosen schedule table as
    /// messages and their signals through the factory handed to Init). The schedule tables are
    /// the elements to choose from (IImporterInterfaceMultipleElements).
    /// </summary>
    public class LdfImporter : IImporterInterface, IImporterInterfaceMultipleElements
    {
        /// <summary>
        /// One entry of the Frames section; Length is in bytes.
        /// </summary>
        private class Frame
        {
            public string Name;
            public uint Id;
            public string Publisher;
            public ushort Length;
            /// <summary>
            /// Signal name paired with its start bit, in the order written in the frame's block.
            /// </summary>
            public List<KeyValuePair<string, int>> Signals = new List<KeyValuePair<string, int>>();
        }

        /// <summary>A signal encoding: its first physical range, or else its logical values.</summary>
        private class Encoding
        {
            public bool Physical;
            public double Factor;
            public double Offset;
            public string Unit;
            public List<KeyValuePair<double, string>> LogicalValues = new List<KeyValuePair<double, string>>();
        }

        /// <summary>
        /// Set by Init; Import and the Create helpers build every model object through it.
        /// </summary>
        private IAcquisitionFactory factory;
        /// <summary>
        /// The LIN_protocol_version value, 0 when the file has none.
        /// </summary>
        private double version;
        /// <summary>
        /// Bits per second; LIN_speed is read as kbit/s and multiplied by 1000.
        /// </summary>
        private uint baudrate;
        /// <summary>
        /// Signal name to bit length from the Signals section; frames may only use names found
        /// here.
        /// </summary>
        private readonly Dictionary<string, int> signalSizes = new Dictionary<string, int>();
        /// <summary>
        /// Frames in the order of the Frames section, which is also the import order.
        /// </summary>
        private readonly List<Frame> frames = new List<Frame>();
        /// <summary>
        /// Table name to the first token of each slot, normally a frame name.
        /// </summary>
        private readonly Dictionary<string, List<string>> scheduleTables = new Dictionary<string, List<string>>();
        /// <summary>
        /// Encoding type name to its parsed encoding.
        /// </summary>
        private readonly Dictionary<string, Encoding> encodings = new Dictionary<string, Encoding>();
        /// <summary>
        /// Signal name to the encoding type name given in Signal_representation.
        /// </summary>
        private readonly Dictionary<string, string> representations = new Dictionary<string, string>();

        public void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory)
        {
            // Only the file name and the factory are kept; the bus connector argument is not used.
            SourceFileName = fileName;
            factory = inFactory;
        }

        /// <summary>
        /// Reads the sections LIN_protocol_version, LIN_speed, Signals, Frames, Schedule_tables,
        /// Signal_encoding_types and Signal_representation; other sections (Nodes: the frames name
        /// their publishers themselves) are passed over.
        /// </summary>
        public void PrescanFile()
        {
            // Clears everything a previous prescan filled, so prescanning the same importer twice
            // gives the same result without duplicate frames.
            version = 0;
            baudrate = 0;
            signalSizes.Clear();
            frames.Clear();
            scheduleTables.Clear();
            encodings.Clear();
            representations.Clear();
            try
            {
                // The whole file is tokenized and split into statements before any section is
                // read, so a syntax error anywhere stops the prescan with all fields still empty.
                List<LdfStatement> file = LdfReader.Read(File.ReadAllText(SourceFileName));
                // The header statement must come first; afterwards it passes through ReadSection
                // like any other section the switch does not name.
                if (file.Count < 1 || file[0].Name != "LIN_description_file")
                {
                    throw new ApplicationException("it does not start with LIN_description_file");
                }
                foreach (LdfStatement statement in file)
                {
                    ReadSection(statement);
                }
            }
            catch (Exception ex) when (ex is ApplicationException || ex is IOException)
            {
                // LdfFormatException, the ApplicationExceptions thrown in ReadSection and IO
                // errors all come out as one ApplicationException naming the file, with the
                // original as inner exception; other exception types pass through unchanged.
                throw new ApplicationException(string.Format("The LIN description file {0} cannot be read: {1}", SourceFileName, ex.Message), ex);
            }
        }

        private void ReadSection(LdfStatement section)
        {
            // A section written without a block, ending in ';', is read as empty.
            List<LdfStatement> block = section.Block ?? new List<LdfStatement>();
            switch (section.Name)
            {
                case "LIN_protocol_version":
                    // The version is a quoted string such as "2.1": Text strips the quotes and
                    // Number gives 2.1; a section without a value fails in Number.
                    version = LdfReader.Number(section, LdfReader.Text(section.Values.FirstOrDefault() ?? string.Empty));
                    break;
                case "LIN_speed":
                    // "LIN_speed = 19.2 kbps;" gives the values 19.2 and kbps; only the first is
                    // used, so the baudrate becomes 19200.
                    baudrate = (uint)Math.Round(LdfReader.Number(section, section.Values.FirstOrDefault() ?? string.Empty) * 1000);
                    break;
                case "Signals":
                    foreach (LdfStatement signal in block)
                    {
                        // The first value is the bit size, as in "Sig1: 8, 0, Master, Slave;"; a
                        // signal named twice keeps its last size.
                        signalSizes[signal.Name] = (int)LdfReader.Number(signal, signal.Values.FirstOrDefault() ?? string.Empty);
                    }
                    break;
                case "Frames":
                    foreach (LdfStatement entry in block)
                    {
                        List<string> values = entry.Values;
                        // At least identifier and publisher must follow the name; a third value,
                        // if present, is the length in bytes.
                        if (values.Count < 2)
                        {
                            throw entry.Error("frame {0} has no identifier and publisher", entry.Name);
                        }
                        // "0x10" gives the identifier 16.
                        Frame frame = new Frame { Name = entry.Name, Id = (uint)LdfReader.Number(entry, values[0]), Publisher = values[1] };
                        foreach (LdfStatement signal in entry.Block ?? new List<LdfStatement>())
                        {
                            // Signals are looked up while the Frames section is read, so the
                            // Signals section must come before it in the file.
                            if (!signalSizes.ContainsKey(signal.Name))
                            {
                                throw signal.Error("frame {0} holds the unknown signal {1}", frame.Name, signal.Name);
                            }
                            // Each frame signal is "name, offset;"; without the ';' the next
                            // signal's tokens join this statement and give more than one value.
                            if (signal.Values.Count > 1)
                            {
                                throw signal.Error("';' is missing after signal {0} of frame {1}", signal.Name, frame.Name);
                            }
                            frame.Signals.Add(new KeyValuePair<string, int>(signal.Name, (int)LdfReader.Number(signal, signal.Values.FirstOrDefault() ?? string.Empty)));
                        }
                        // Without an explicit length the frame reaches up to its highest end bit,
                        // rounded up to whole bytes: signals at offset 0 with 8 bits and offset 8
                        // with 4 bits end at bit 12, and (12 + 7) / 8 gives 2; a frame without
                        // signals gets 0.
                        frame.Length = values.Count > 2
                            ? (ushort)LdfReader.Number(entry, values[2])
                            : (ushort)((frame.Signals.Select(s => s.Value + signalSizes[s.Key]).DefaultIfEmpty(0).Max() + 7) / 8);
                        frames.Add(frame);
                    }
                    break;
                case "Schedule_tables":
                    foreach (LdfStatement table in block)
                    {
                        // Only each slot's first token is kept, so "Frame1 delay 10 ms;" gives
                        // Frame1; a table named twice keeps its last definition.
                        scheduleTables[table.Name] = (table.Block ?? new List<LdfStatement>()).Select(slot => slot.Name).ToList();
                    }
                    break;
                case "Signal_encoding_types":
                    foreach (LdfStatement encoding in block)
                    {
                        encodings[encoding.Name] = ReadEncoding(encoding);
                    }
                    break;
                case "Signal_representation":
                    foreach (LdfStatement representation in block)
                    {
                        // "Enc1: Sig1, Sig2;" links both signals to Enc1; a signal listed again
                        // later takes the later encoding.
                        foreach (string signal in representation.Values)
                        {
                            representations[signal] = representation.Name;
                        }
                    }
                    break;
            }
        }

        private static Encoding ReadEncoding(LdfStatement encodingType)
        {
            Encoding encoding = new Encoding();
            foreach (LdfStatement value in encodingType.Block ?? new List<LdfStatement>())
            {
                List<string> values = value.Values;
                // Only the first physical_value is used; later ones are passed over because
                // Physical is already set.
                if (value.Name == "physical_value" && !encoding.Physical)
                {
                    if (values.Count < 4)
                    {
                        throw value.Error("physical_value of {0} needs minimum, maximum, scale and offset", encodingType.Name);
                    }
                    encoding.Physical = true;
                    // Values are minimum, maximum, factor, offset and an optional unit:
                    // "physical_value, 0, 250, 0.5, -40, \"degC\";" gives factor 0.5, offset -40
                    // and unit degC, and minimum and maximum are not kept.
                    encoding.Factor = LdfReader.Number(value, values[2]);
                    encoding.Offset = LdfReader.Number(value, values[3]);
                    encoding.Unit = values.Count > 4 ? LdfReader.Text(values[4]) : string.Empty;
                }
                else if (value.Name == "logical_value" && values.Count > 0)
                {
                    // "logical_value, 0, \"off\";" adds raw value 0 with the text off, and a value
                    // without text gets an empty text; logical values are collected next to a
                    // physical range too, but CreateScaling only uses them when there is none.
                    encoding.LogicalValues.Add(new KeyValuePair<double, string>(LdfReader.Number(value, values[0]), values.Count > 1 ? LdfReader.Text(values[1]) : string.Empty));
                }
            }
            return encoding;
        }

        /// <summary>
        /// The frames of the chosen schedule table (the first one when none is chosen), in the
        /// order of the Frames section; all frames for a file without schedule tables.
        /// </summary>
        private List<Frame> FramesToImport
        {
            get
            {
                string table = ScheduleTableToImport;
                if (table == null)
                {
                    // A file without schedule tables imports every frame.
                    return frames;
                }
                // Keeps the order of the Frames section and lists each frame once, however often
                // the table names it; slot names that match no frame are dropped.
                return frames.Where(f => scheduleTables[table].Contains(f.Name)).ToList();
            }
        }

        private string ScheduleTableToImport
        {
            get
            {
                // A chosen name that is not a table of this file falls back to the default below.
                if (!string.IsNullOrEmpty(ElementToImport) && scheduleTables.ContainsKey(ElementToImport))
                {
                    return ElementToImport;
                }
                // Null only when the file has no schedule tables; otherwise the first key the
                // dictionary enumerates.
                return scheduleTables.Keys.FirstOrDefault();
            }
        }

        public void Import(ProtocolTypes selectedProto)
        {
            // Cleared first so a repeated Import does not keep the previous ECU.
            ImportedEcuList.Clear();
            // ProtocolTypes is tested as a bit flag; without the LIN bit the list stays empty.
            if ((selectedProto & ProtocolTypes.LIN) == 0)
            {
                return;
            }

            IEcu ecu = factory.CreateEcu(ProtocolTypes.LIN);
            // The ECU and the protocol are named after the file name without its directory.
            ecu.Name = Path.GetFileName(SourceFileName);
            ecu.A2LFile = ecu.Name;
            ILinProtocol protocol = factory.CreateLinProtocol(ecu);
            protocol.Name = ecu.Name;
            protocol.Version = version;
            protocol.Baudrate = baudrate;
            // Null when the file has no schedule tables.
            protocol.ScheduleTableName = ScheduleTableToImport;
            // The message list is attached before the loop, which adds the messages through
            // protocol.CanMessageList.
            protocol.AddCanMsgList(factory.CreateCanMessageList());
            ecu.AddProtocol(protocol);

            foreach (Frame frame in FramesToImport)
            {
                ICanMessage message = factory.CreateCanMessage();
                message.Name = frame.Name;
                message.CanID = frame.Id;
                // The LIN frame identifier serves as CanID, and Length is in bytes.
                message.Length = frame.Length;
                message.Sender = frame.Publisher;
                protocol.CanMessageList.AddCanMsg(message);
                foreach (KeyValuePair<string, int> entry in frame.Signals)
                {
                    // frame.Id is passed so each signal's CanID equals the identifier of its
                    // message.
                    message.AddSignal(CreateSignal(entry.Key, entry.Value, frame.Id));
                }
            }
            ImportedEcuList.Add(ecu);
        }

        private ICanDBSignal CreateSignal(string name, int offset, uint frameId)
        {
            ICanDBSignal signal = factory.CreateCanDBSignal();
            signal.Name = name;
            signal.SignalKey = name;
            signal.CanID = frameId;
            // The bit offset written in the frame's block.
            signal.StartBit = offset;
            signal.BitCount = signalSizes[name];
            // Every LIN signal is set to Intel (little-endian) byte order.
            signal.ByteOrder = ByteOrder.INTEL;
            // The smallest unsigned type that holds the bit size: 8 bits give U_INT8, 12 bits
            // U_INT16, 20 bits U_INT32 and anything above 32 U_INT64.
            signal.DataType = signal.BitCount <= 8 ? DataType.U_INT8 : signal.BitCount <= 16 ? DataType.U_INT16 : signal.BitCount <= 32 ? DataType.U_INT32 : DataType.U_INT64;
            signal.Cyclic = true;
            // A scaling is set only when the signal has a representation and that representation
            // names an encoding defined in the file; otherwise OptScaling stays as the factory
            // created it.
            if (representations.TryGetValue(name, out string encodingName) && encodings.TryGetValue(encodingName, out Encoding encoding))
            {
                signal.OptScaling = CreateScaling(signal, encodingName, encoding);
            }
            return signal;
        }

        /// <summary>
        /// An encoding with a physical_value range gives factor, offset and unit of its first
        /// range; one of logical_values only gives a verbal table.
        /// </summary>
        private IScaling CreateScaling(ICanDBSignal signal, string encodingName, Encoding encoding)
        {
            if (encoding.Physical)
            {
                IFactorOffsetScaling scaling = factory.CreateFactorOffsetScaling();
                scaling.Factor = encoding.Factor;
                scaling.Offset = encoding.Offset;
                // Sets the unit on the signal itself while building the scaling.
                signal.Unit = encoding.Unit;
                return scaling;
            }

            IVTabScaling table = factory.CreateVTabScaling(signal);
            // The encoding type name becomes the table identifier only when the created table
            // implements IVTabImporter.
            if (table is IVTabImporter named)
            {
                named.Identifier = encodingName;
            }
            foreach (KeyValuePair<double, string> logical in encoding.LogicalValues)
            {
                IVTabRangeEntry entry = table.CreateNewEntry();
                // Each logical value is a one-point range, so raw value 3 gives SensorMin =
                // SensorMax = 3; an encoding with neither physical nor logical values yields a
                // table without entries.
                entry.SensorMin = entry.SensorMax = logical.Key;
                entry.DisplayText = logical.Value;
            }
            return table;
        }

        /// <summary>
        /// Not filled anywhere in this class, so it stays empty.
        /// </summary>
        public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();

        /// <summary>
        /// Has no setter or initializer, so it is always false.
        /// </summary>
        public bool SetOnlyVTabIdentifier { get; }

        public ProtocolTypes AvailableProtocols
        {
            // LIN once PrescanFile has read at least one frame; None before that or for a file
            // without frames.
            get { return frames.Count > 0 ? ProtocolTypes.LIN : ProtocolTypes.None; }
        }

        public int ProtocolSignalCount(ProtocolTypes proto)
        {
            // Counts the signals of the frames Import would take, so it follows the chosen
            // schedule table.
            return (proto & ProtocolTypes.LIN) == 0 ? 0 : FramesToImport.Sum(f => f.Signals.Count);
        }

        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();

        public string ProjectVersion { get; } = string.Empty;

        public string ProjectNumber { get; } = string.Empty;

        public string ProjectComment { get; } = string.Empty;

        public List<uint> CanIdsToCheck(ProtocolTypes proto)
        {
            // A new empty list on each call.
            return new List<uint>();
        }

        /// <summary>
        /// The accessors drop every handler, so subscribing has no effect and no event is raised.
        /// </summary>
        public event EventHandler<MessageEventArgs> ErrorMessageHandler { add { } remove { } }

        public bool UseNotAssignedDaqList { get; set; }

        public string SourceFileName { get; private set; }

        /// <summary>
        /// Handlers are dropped here as well.
        /// </summary>
        public event EventHandler<EventArgs> ProgressHandler { add { } remove { } }

        /// <summary>The names of the file's schedule tables.</summary>
        public List<string> ImportableElements
        {
            // Empty until PrescanFile has run.
            get { return scheduleTables.Keys.ToList(); }
        }

        /// <summary>
        /// Read by ScheduleTableToImport; null, empty or an unknown name means the default table.
        /// </summary>
        public string ElementToImport { get; set; }

        public string SelectDialogTitle { get; } = "Select schedule table";

        public string SelectDialogDescriptionText { get; } = "Select the LIN schedule table to import.";

        public ProtocolTypes ProtocolToImport { get; set; }
    }
}
