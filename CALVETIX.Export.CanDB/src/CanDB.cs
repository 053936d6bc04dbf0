// The CAN database export library (CALVETIX.Export.CanDB), written from the acquisition model's (004)
// callers: only the classes and members they use. It holds the database the callers build; CanDBWriter
// writes it as a DBC file, the XML CAN database format is defined nowhere and its writer refuses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVETIX.Shared.Base;

namespace CALVETIX.Export.CanDB
{
    public enum ByteOrder { INTEL, MOTOROLA }

    /// <summary>
    /// The writer only singles out the two IEEE types, which get a SIG_VALTYPE_ line; the bit
    /// layout itself comes from DataFormat.BitCount and Signed.
    /// </summary>
    public enum DataType { INT8, UINT8, INT16, UINT16, INT32, UINT32, INT64, UINT64, IEEEFLOAT32, IEEEFLOAT64 }

    /// <summary>
    /// Written as the [Min|Max] bounds of a signal; the parameterless constructor leaves both at 0.
    /// </summary>
    public class Range
    {
        public Range() { }
        public Range(double min, double max) { Min = min; Max = max; }
        public double Min { get; set; }
        public double Max { get; set; }
    }

    public class DataFormat
    {
        public DataFormat(uint startBit, DataType dataType, uint bitCount, bool signed)
        {
            StartBit = startBit; DataType = dataType; BitCount = bitCount; Signed = signed;
        }
        /// <summary>
        /// For MOTOROLA signals this counts from the end of the message; MotorolaStartBitToFile
        /// converts it to the file's numbering.
        /// </summary>
        public uint StartBit { get; private set; }
        public DataType DataType { get; private set; }
        public uint BitCount { get; private set; }
        public bool Signed { get; private set; }
    }

    public class Scaling { }

    public class FactorOffsetScaling : Scaling
    {
        /// <summary>
        /// Applied as value = raw × Factor + Offset and written as the signal's (factor,offset)
        /// pair.
        /// </summary>
        public FactorOffsetScaling(double factor, double offset) { Factor = factor; Offset = offset; }
        public double Factor { get; private set; }
        public double Offset { get; private set; }
    }

    /// <summary>
    /// Verbal table: text for ranges of physical values over a raw-value scaling.
    /// </summary>
    public class VTabScaling : Scaling
    {
        public VTabScaling(DataType dataType, FactorOffsetScaling scaling) { DataType = dataType; RawScaling = scaling; }
        public DataType DataType { get; private set; }
        public FactorOffsetScaling RawScaling { get; private set; }
        /// <summary>
        /// Each tuple is (min, max, text) in the order added; the writer turns each min into a raw
        /// value for the VAL_ line.
        /// </summary>
        public List<Tuple<double, double, string>> Ranges { get; } = new List<Tuple<double, double, string>>();
        public void AddRange(double min, double max, string text) { Ranges.Add(Tuple.Create(min, max, text)); }
    }

    public class CanDbAttribute
    {
        public CanDbAttribute(string name, string value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class CanDBSignal
    {
        /// <summary>
        /// The writer reads MultiplexerType "M" as the multiplexer and "m" with a MultiplexValue as
        /// a multiplexed signal; any other value writes no marker.
        /// </summary>
        public CanDBSignal(string name, string comment, string unit, uint canId, ByteOrder byteOrder, Range range, DataFormat format,
            FactorOffsetScaling scaling, double sampleRate, Scaling rawScaling, string multiplexerType, ulong? multiplexValue)
        {
            Name = name; Comment = comment; Unit = unit; CanID = canId; ByteOrder = byteOrder; Range = range; Format = format;
            Scaling = scaling; SampleRate = sampleRate; RawScaling = rawScaling; MultiplexerType = multiplexerType; MultiplexValue = multiplexValue;
        }
        public string Name { get; private set; }
        public string Comment { get; private set; }
        public string Unit { get; private set; }
        public uint CanID { get; private set; }
        public ByteOrder ByteOrder { get; private set; }
        public Range Range { get; private set; }
        public DataFormat Format { get; private set; }
        public FactorOffsetScaling Scaling { get; private set; }
        public double SampleRate { get; private set; }
        /// <summary>
        /// A VTabScaling here adds a raw-to-sensor step that is folded into Scaling on writing and
        /// supplies the VAL_ entries; other Scaling kinds are ignored by the writer.
        /// </summary>
        public Scaling RawScaling { get; private set; }
        public string MultiplexerType { get; private set; }
        public ulong? MultiplexValue { get; private set; }
        public List<CanDbAttribute> Attributes { get; } = new List<CanDbAttribute>();
        public void AddAttribute(CanDbAttribute attribute) { Attributes.Add(attribute); }
    }

    public class CanMessage
    {
        /// <summary>
        /// The top bit of CanID flags an extended frame. Dlc is also used as the message's byte
        /// count when Motorola start bits are renumbered.
        /// </summary>
        public CanMessage(uint canId, string name, byte dlc, double sampleRate) { CanID = canId; Name = name; Dlc = dlc; SampleRate = sampleRate; }
        public uint CanID { get; private set; }
        public string Name { get; private set; }
        public byte Dlc { get; private set; }
        public double SampleRate { get; private set; }
        public string Comment { get; set; }
        public List<CanDBSignal> Signals { get; } = new List<CanDBSignal>();
        public void AddSignal(CanDBSignal signal) { Signals.Add(signal); }
    }

    public class CanDB
    {
        public CanDB(string networkName, uint baudRate) { NetworkName = networkName; BaudRate = baudRate; }
        public string NetworkName { get; private set; }
        public uint BaudRate { get; private set; }
        public bool IsFd { get; set; }
        /// <summary>
        /// Keyed by sender node name; AddNode copies the messages into a new list and replaces any
        /// earlier entry of the same name.
        /// </summary>
        public Dictionary<string, List<CanMessage>> Nodes { get; } = new Dictionary<string, List<CanMessage>>();
        public void AddNode(string name, IEnumerable<CanMessage> messages) { Nodes[name] = new List<CanMessage>(messages); }
    }

    /// <summary>
    /// The XML CAN database writer is not available: writing refuses.
    /// </summary>
    public static class XMLCanDbWriter
    {
        public static void Write(Stream stream, CanDB canDb)
        {
            // The error names the file when the stream is a FileStream, and otherwise the network
            // name.
            FileStream file = stream as FileStream;
            throw new NotSupportedException(string.Format("The XML CAN database export is not available: {0} cannot be written.", file != null ? file.Name : canDb.NetworkName));
        }
    }

    /// <summary>
    /// Writes a CAN database as a DBC file: nodes (BU_), messages (BO_), signals (SG_, with
    /// multiplexing), value types (SIG_VALTYPE_), verbal tables (VAL_), comments (CM_) and, with
    /// attributes, the network name, baudrate, CAN FD, message cycle time and frame format and the
    /// signals' own attributes (BA_DEF_/BA_).
    /// </summary>
    public class CanDBWriter
    {
        /// <summary>
        /// Written as the receiver of every signal.
        /// </summary>
        private const string NoNode = "Vector__XXX";

        private readonly Stream stream;

        public CanDBWriter(Stream stream)
        {
            this.stream = stream;
        }

        public void Write(CanDB canDb, bool withAttributes)
        {
            // The machine's code page as the importer reads it, without a byte order mark.
            Encoding encoding = Encoding.Default is UTF8Encoding ? new UTF8Encoding(false) : Encoding.Default;
            // leaveOpen is true: disposing the writer flushes its buffer but leaves the caller's
            // stream open.
            using (StreamWriter writer = new StreamWriter(stream, encoding, 4096, true))
            {
                // Lines end in a single LF whatever the platform's newline.
                writer.NewLine = "\n";
                writer.WriteLine("VERSION \"\"");
                writer.WriteLine();
                writer.WriteLine("NS_ :");
                // The NS_ block lists the keywords of the sections this writer can emit.
                foreach (string keyword in new[] { "NS_DESC_", "CM_", "BA_DEF_", "BA_", "VAL_", "BA_DEF_DEF_", "SIG_VALTYPE_" })
                {
                    writer.WriteLine("\t" + keyword);
                }
                writer.WriteLine();
                writer.WriteLine("BS_:");
                writer.WriteLine();
                // Node names pass through Identifier and follow the dictionary's enumeration
                // order; an empty database still writes "BU_: ".
                writer.WriteLine("BU_: " + string.Join(" ", canDb.Nodes.Keys.Select(Identifier)));
                writer.WriteLine();

                // The (node, message) pairs are built once, so every later section walks the
                // messages in the same order.
                List<KeyValuePair<string, CanMessage>> messages = canDb.Nodes.SelectMany(n => n.Value.Select(m => new KeyValuePair<string, CanMessage>(n.Key, m))).ToList();
                foreach (KeyValuePair<string, CanMessage> entry in messages)
                {
                    CanMessage message = entry.Value;
                    // The sending node is the dictionary key the message was added under.
                    writer.WriteLine("BO_ {0} {1}: {2} {3}", message.CanID, MessageName(message), message.Dlc, Identifier(entry.Key));
                    foreach (CanDBSignal signal in message.Signals)
                    {
                        WriteSignal(writer, message, signal);
                    }
                    writer.WriteLine();
                }

                // Comments follow all message blocks; null or empty comments write nothing.
                foreach (CanMessage message in messages.Select(e => e.Value))
                {
                    if (!string.IsNullOrEmpty(message.Comment))
                    {
                        writer.WriteLine("CM_ BO_ {0} {1};", message.CanID, Text(message.Comment));
                    }
                    foreach (CanDBSignal signal in message.Signals.Where(s => !string.IsNullOrEmpty(s.Comment)))
                    {
                        writer.WriteLine("CM_ SG_ {0} {1} {2};", message.CanID, Identifier(signal.Name), Text(signal.Comment));
                    }
                }

                // Without attributes the file has no BA_DEF_, BA_DEF_DEF_ or BA_ lines at all.
                if (withAttributes)
                {
                    WriteAttributes(writer, canDb, messages.Select(e => e.Value).ToList());
                }

                foreach (CanMessage message in messages.Select(e => e.Value))
                {
                    foreach (CanDBSignal signal in message.Signals)
                    {
                        VTabScaling verbalTable = signal.RawScaling as VTabScaling;
                        if (verbalTable != null && verbalTable.Ranges.Count > 0)
                        {
                            // Each range's lower bound is mapped back to a raw value. Example: raw
                            // scaling factor 0.5 and offset 10 with a range starting at 12 gives
                            // (12 − 10) / 0.5 = 4, written as 4 "text".
                            writer.WriteLine("VAL_ {0} {1} {2} ;", message.CanID, Identifier(signal.Name),
                                string.Join(" ", verbalTable.Ranges.Select(r => Number(Math.Round((r.Item1 - verbalTable.RawScaling.Offset) / verbalTable.RawScaling.Factor)) + " " + Text(r.Item3))));
                        }
                    }
                }
                foreach (CanMessage message in messages.Select(e => e.Value))
                {
                    // Integer types get no SIG_VALTYPE_ line; 1 marks a 32-bit and 2 a 64-bit IEEE
                    // float.
                    foreach (CanDBSignal signal in message.Signals.Where(s => s.Format.DataType == DataType.IEEEFLOAT32 || s.Format.DataType == DataType.IEEEFLOAT64))
                    {
                        writer.WriteLine("SIG_VALTYPE_ {0} {1} : {2};", message.CanID, Identifier(signal.Name), signal.Format.DataType == DataType.IEEEFLOAT32 ? 1 : 2);
                    }
                }
            }
        }

        /// <summary>
        /// The model's factor and offset map raw values to sensor values (verbal table's raw
        /// scaling) and sensor values to physical values (signal scaling); the file gets the two in
        /// one.
        /// </summary>
        private static void WriteSignal(StreamWriter writer, CanMessage message, CanDBSignal signal)
        {
            double factor = signal.Scaling.Factor;
            double offset = signal.Scaling.Offset;
            VTabScaling verbalTable = signal.RawScaling as VTabScaling;
            if (verbalTable != null)
            {
                // physical = f × (rf × raw + ro) + o = (rf × f) × raw + (ro × f + o). The offset
                // must use the signal factor before the next line overwrites it. Example: rf 2, ro
                // 1, f 3, o 4 gives offset 1 × 3 + 4 = 7 and factor 6.
                offset = verbalTable.RawScaling.Offset * factor + offset;
                factor = verbalTable.RawScaling.Factor * factor;
            }
            string multiplexing = string.Empty;
            // Example: a multiplexed signal with MultiplexValue 5 gets " m5" after its name; "m"
            // without a value writes nothing.
            if (signal.MultiplexerType == "M")
            {
                multiplexing = " M";
            }
            else if (signal.MultiplexerType == "m" && signal.MultiplexValue.HasValue)
            {
                multiplexing = " m" + signal.MultiplexValue.Value.ToString(CultureInfo.InvariantCulture);
            }
            int startBit = (int)signal.Format.StartBit;
            if (signal.ByteOrder == ByteOrder.MOTOROLA)
            {
                startBit = MotorolaStartBitToFile(startBit, (int)signal.Format.BitCount, message.Dlc);
            }
            // Example: an 8-bit unsigned Intel signal at bit 16 with factor 0.1 and offset 0
            // writes " SG_ Speed : 16|8@1+ (0.1,0) [0|25.5] "km/h" Vector__XXX".
            writer.WriteLine(" SG_ {0}{1} : {2}|{3}@{4}{5} ({6},{7}) [{8}|{9}] {10} {11}", Identifier(signal.Name), multiplexing, startBit, signal.Format.BitCount,
                signal.ByteOrder == ByteOrder.MOTOROLA ? 0 : 1, signal.Format.Signed ? "-" : "+", Number(factor), Number(offset),
                Number(signal.Range.Min), Number(signal.Range.Max), Text(signal.Unit), NoNode);
        }

        /// <summary>
        /// The model counts a Motorola start bit at the least significant bit from the end of the
        /// message (bit 0 is the lowest bit of its last byte); the file gives the most significant
        /// bit (bit 7 is the top bit of byte 0).
        /// </summary>
        public static int MotorolaStartBitToFile(int startBit, int length, int messageLength)
        {
            // The model's byte index is reversed within the message. Example: messageLength 8 and
            // startBit 10 give byte 1 bit 2, hence (8 − 1 − 1) × 8 + 2 = 50; startBit 3 gives 59.
            int lsb = (messageLength - 1 - startBit / 8) * 8 + startBit % 8;
            // The helper receives that LSB position with the signal length, and its result is the
            // start bit written.
            return CanMessageHelper.IntelToMotorolaStartbit(lsb, length);
        }

        private static void WriteAttributes(StreamWriter writer, CanDB canDb, List<CanMessage> messages)
        {
            // Names are gathered over all signals without duplicates, so each is declared once as
            // a STRING with default "".
            List<string> signalAttributes = messages.SelectMany(m => m.Signals).SelectMany(s => s.Attributes).Select(a => a.Name).Distinct().ToList();
            writer.WriteLine("BA_DEF_  \"DBName\" STRING ;");
            writer.WriteLine("BA_DEF_  \"Baudrate\" INT 0 1000000000;");
            writer.WriteLine("BA_DEF_  \"BusType\" STRING ;");
            writer.WriteLine("BA_DEF_ BO_  \"GenMsgCycleTime\" INT 0 65535;");
            // The list position is the value written below: 0 StandardCAN, 1 ExtendedCAN, 14
            // StandardCAN_FD and 15 ExtendedCAN_FD.
            writer.WriteLine("BA_DEF_ BO_  \"VFrameFormat\" ENUM  \"StandardCAN\",\"ExtendedCAN\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"reserved\",\"StandardCAN_FD\",\"ExtendedCAN_FD\";");
            foreach (string name in signalAttributes)
            {
                writer.WriteLine("BA_DEF_ SG_  {0} STRING ;", Text(name));
            }
            writer.WriteLine("BA_DEF_DEF_  \"DBName\" \"\";");
            // These defaults apply in a reader only where no BA_ line sets a value; each database
            // value is written explicitly below.
            writer.WriteLine("BA_DEF_DEF_  \"Baudrate\" 500000;");
            writer.WriteLine("BA_DEF_DEF_  \"BusType\" \"CAN\";");
            writer.WriteLine("BA_DEF_DEF_  \"GenMsgCycleTime\" 0;");
            writer.WriteLine("BA_DEF_DEF_  \"VFrameFormat\" \"StandardCAN\";");
            foreach (string name in signalAttributes)
            {
                writer.WriteLine("BA_DEF_DEF_  {0} \"\";", Text(name));
            }
            writer.WriteLine("BA_ \"DBName\" {0};", Text(canDb.NetworkName));
            writer.WriteLine("BA_ \"Baudrate\" {0};", canDb.BaudRate);
            // IsFd switches both the bus type text and the frame-format base of 14 used below.
            writer.WriteLine("BA_ \"BusType\" {0};", Text(canDb.IsFd ? "CAN FD" : "CAN"));
            foreach (CanMessage message in messages)
            {
                if (message.SampleRate > 0)
                {
                    // The cycle time is 1000 / SampleRate rounded; a SampleRate of 100 gives 10. A
                    // zero or negative rate writes no cycle time.
                    writer.WriteLine("BA_ \"GenMsgCycleTime\" BO_ {0} {1};", message.CanID, Number(Math.Round(1000.0 / message.SampleRate)));
                }
                bool extended = (message.CanID & 0x80000000) != 0;
                // Example: CanID 0x80000123 on an FD database gives 14 + 1 = 15, ExtendedCAN_FD; a
                // standard ID on classic CAN gives 0.
                writer.WriteLine("BA_ \"VFrameFormat\" BO_ {0} {1};", message.CanID, (canDb.IsFd ? 14 : 0) + (extended ? 1 : 0));
                foreach (CanDBSignal signal in message.Signals)
                {
                    foreach (CanDbAttribute attribute in signal.Attributes)
                    {
                        // Attribute values are always written as quoted text, matching the STRING
                        // definitions above.
                        writer.WriteLine("BA_ {0} SG_ {1} {2} {3};", Text(attribute.Name), message.CanID, Identifier(signal.Name), Text(attribute.Value));
                    }
                }
            }
        }

        /// <summary>
        /// A DBC name holds letters, digits and underscores and starts with no digit; other
        /// characters become underscores.
        /// </summary>
        private static string Identifier(string name)
        {
            // Example: "2nd-gear" becomes "2nd_gear" and then "_2nd_gear" because of its leading
            // digit; null or empty becomes "_".
            string identifier = Regex.Replace(name ?? string.Empty, "[^A-Za-z0-9_]", "_");
            return identifier.Length == 0 || char.IsDigit(identifier[0]) ? "_" + identifier : identifier;
        }

        private static string MessageName(CanMessage message)
        {
            // Unnamed messages are named from the ID without its extended flag. Example:
            // 0x80000123 gives Message_123.
            return string.IsNullOrEmpty(message.Name) ? "Message_" + (message.CanID & 0x7FFFFFFF).ToString("X", CultureInfo.InvariantCulture) : Identifier(message.Name);
        }

        private static string Number(double value)
        {
            // "R" with the invariant culture writes a round-trippable value with a dot decimal
            // separator in any locale, for example 0.1 as "0.1".
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Text(string text)
        {
            // Backslashes are doubled before quotes are escaped, so the escapes added for quotes
            // are not doubled again. Example: a"b\c becomes "a\"b\\c"; null gives "".
            return "\"" + (text ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
