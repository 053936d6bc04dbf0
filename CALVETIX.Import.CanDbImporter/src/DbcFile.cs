/*
 * Reads the text of a CAN database (DBC) file into messages, signals, value tables, comments and
 * attributes. Read loads the whole file into content, and Parse walks it with a single shared
 * cursor, position: each statement's keyword picks an anchored regex that must match right at the
 * cursor, and the cursor then moves past the match. SG_ lines attach to the BO_ just before them.
 * CM_, BA_, VAL_ and SIG_VALTYPE_ find their targets through messagesById, so they only reach
 * messages and signals already read. A failed match resets the cursor and turns it into a
 * DbcSyntaxException that carries the statement's line and text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CALVETIX.Import.CanDbImporter
{
    /// <summary>
    /// A statement of a CAN database file that can't be read; Line is the file line it starts on.
    /// </summary>
    public class DbcSyntaxException : ApplicationException
    {
        /// <summary>
        /// Text is the trimmed source line from the failing statement's start to the end of that
        /// line.
        /// </summary>
        public DbcSyntaxException(int line, string text) : base(text)
        {
            Line = line;
        }

        public int Line { get; private set; }
    }

    /// <summary>
    /// One signal (SG_) of a CAN database message, as the file gives it: DBC start bit (for
    /// Motorola the most significant bit), byte order, factor, offset, range.
    /// </summary>
    public class DbcSignal
    {
        public string Name;
        /// <summary>Null, "M" (multiplexer) or "mN" (multiplexed by value N).</summary>
        public string Multiplexing;
        /// <summary>
        /// As written after the colon; no conversion between byte orders is done.
        /// </summary>
        public int StartBit;
        public int Length;
        public bool Motorola;
        public bool Signed;
        /// <summary>
        /// Set from the file's factor for every signal read, so the 1 shows only on objects made
        /// elsewhere.
        /// </summary>
        public double Factor = 1;
        public double Offset;
        public double Min;
        public double Max;
        public string Unit = string.Empty;
        public string Comment = string.Empty;
        /// <summary>SIG_VALTYPE_: 0 integer, 1 float, 2 double.</summary>
        public int ValueType;
        /// <summary>
        /// Null unless a VAL_ line names this signal; a second VAL_ for it replaces the list.
        /// </summary>
        public List<KeyValuePair<long, string>> Values;
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }

    /// <summary>
    /// One message (BO_) of a CAN database; Id keeps the extended-id flag 0x80000000.
    /// </summary>
    public class DbcMessage
    {
        /// <summary>
        /// The number is parsed as uint, so an extended id with bit 31 set still fits; a number
        /// beyond uint.MaxValue makes uint.Parse throw an OverflowException.
        /// </summary>
        public uint Id;
        public string Name;
        public int Dlc;
        public string Sender;
        public string Comment = string.Empty;
        public List<DbcSignal> Signals = new List<DbcSignal>();
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }

    /// <summary>
    /// A CAN database file (DBC) as read: messages with their signals, value tables, comments and
    /// attributes (nodes, their comments and signal receivers are read and not kept). Attribute
    /// values of ENUM attributes are given as their texts.
    /// </summary>
    public class DbcFile
    {
        /// <summary>
        /// Text between the quotes, without unescaping.
        /// </summary>
        public string Version = string.Empty;
        public List<DbcMessage> Messages = new List<DbcMessage>();
        /// <summary>
        /// Keyed by table name; a later VAL_TABLE_ of the same name replaces the earlier one.
        /// </summary>
        public Dictionary<string, List<KeyValuePair<long, string>>> ValueTables = new Dictionary<string, List<KeyValuePair<long, string>>>();
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
        /// <summary>
        /// Set by a CM_ that names no object; the last such CM_ wins.
        /// </summary>
        public string Comment = string.Empty;

        /// <summary>
        /// ENUM attribute name to its texts in file order. A BA_ value is turned into text when it
        /// is read, so only a BA_DEF_ that comes before the BA_ takes effect.
        /// </summary>
        private readonly Dictionary<string, string[]> enumDefinitions = new Dictionary<string, string[]>();
        /// <summary>
        /// Default values by attribute name, already unquoted; a later BA_DEF_DEF_ of the same name
        /// overwrites.
        /// </summary>
        private readonly Dictionary<string, string> attributeDefaults = new Dictionary<string, string>();
        /// <summary>The messages by id; of messages with the same id the first one.</summary>
        private readonly Dictionary<uint, DbcMessage> messagesById = new Dictionary<uint, DbcMessage>();

        private const string Name = @"([A-Za-z_][A-Za-z0-9_]*)";
        private const string Number = @"([-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?)";
        private const string Text = "\"((?:[^\"\\\\]|\\\\.)*)\"";
        /// <summary>
        /// Optional object prefix with nine groups: 1 BU_, 2 node name, 3 BO_, 4 message id, 5 SG_,
        /// 6 message id, 7 signal name, 8 EV_, 9 variable name. The comment and attribute regexes
        /// offset these numbers by their own leading groups.
        /// </summary>
        private const string ObjectRef = @"(?:(BU_)\s+" + Name + @"\s+|(BO_)\s+(\d+)\s+|(SG_)\s+(\d+)\s+" + Name + @"\s+|(EV_)\s+" + Name + @"\s+)?";

        /// <summary>
        /// The \s* also skips line breaks, so a statement is found wherever it starts; the \G
        /// anchor forbids skipping any other text.
        /// </summary>
        private static readonly Regex keyword = new Regex(@"\G\s*([A-Za-z_][A-Za-z0-9_]*)");
        private static readonly Regex version = new Regex(@"\G\s*" + Text);
        /// <summary>
        /// Consumes the rest of the NS_ line plus every following line that is indented or blank,
        /// which is where the symbol list sits.
        /// </summary>
        private static readonly Regex nsSection = new Regex(@"\G[^\n]*\n(?:[ \t]+[^\n]*\n|[ \t]*\r?\n)*");
        private static readonly Regex restOfLine = new Regex(@"\G[^\n]*");
        /// <summary>
        /// Only the node list on the same line as BU_ is consumed.
        /// </summary>
        private static readonly Regex nodes = new Regex(@"\G[ \t]*:([^\n]*)");
        private static readonly Regex message = new Regex(@"\G\s+(\d+)\s+" + Name + @"\s*:\s*(\d+)\s+" + Name);
        /// <summary>
        /// Groups: 1 name, 2 multiplexing, 3 start bit, 4 length, 5 byte order, 6 sign, 7 to 10
        /// factor, offset, min, max, 11 unit, 12 receivers.
        /// </summary>
        private static readonly Regex signal = new Regex(@"\G\s+" + Name + @"(?:\s+(M|m\d+M?))?\s*:\s*(\d+)\s*\|\s*(\d+)\s*@\s*([01])\s*([-+])\s*\(\s*" + Number + @"\s*,\s*" + Number + @"\s*\)\s*\[\s*" + Number + @"\s*\|\s*" + Number + @"\s*\]\s*" + Text + @"[ \t]*([^\n]*)");
        private static readonly Regex comment = new Regex(@"\G\s+" + ObjectRef + Text + @"\s*;");
        private static readonly Regex valueTable = new Regex(@"\G\s+" + Name + @"((?:\s+" + Number + @"\s+" + Text + @")*)\s*;");
        private static readonly Regex values = new Regex(@"\G\s+(\d+)\s+" + Name + @"((?:\s+" + Number + @"\s+" + Text + @")*)\s*;");
        private static readonly Regex valueEntry = new Regex(Number + @"\s+" + Text);
        private static readonly Regex valueType = new Regex(@"\G\s+(\d+)\s+" + Name + @"\s*:?\s*([0-3])\s*;");
        /// <summary>
        /// Groups: 1 object type, 2 attribute name, 3 value type such as ENUM, 4 the rest up to the
        /// semicolon; quoted texts in group 4 may hold semicolons.
        /// </summary>
        private static readonly Regex attributeDefinition = new Regex(@"\G\s+(?:(BU_|BO_|SG_|EV_)\s+)?" + Text + @"\s+" + Name + @"((?:[^;""]|" + Text + @")*);");
        private static readonly Regex attributeDefault = new Regex(@"\G\s+" + Text + @"\s+(" + Number + "|" + Text + @")\s*;");
        /// <summary>
        /// Group 1 is the attribute name, groups 2 to 10 the object reference, and 11 the value
        /// with its quotes if quoted.
        /// </summary>
        private static readonly Regex attribute = new Regex(@"\G\s+" + Text + @"\s+" + ObjectRef + @"(" + Number + "|" + Text + @")\s*;");
        /// <summary>
        /// Ends at the first semicolon outside a quoted text, so "a;b" does not end the statement.
        /// </summary>
        private static readonly Regex skipStatement = new Regex(@"\G(?:[^;""]|" + Text + @")*;");

        /// <summary>
        /// Statements read and kept out of the model (environment variables, signal groups,
        /// signal types, relations, extended multiplexing): skipped up to their semicolon.
        /// </summary>
        private static readonly HashSet<string> skippedStatements = new HashSet<string>
        {
            "BO_TX_BU_", "EV_", "ENVVAR_DATA_", "SGTYPE_", "SGTYPE_VAL_", "SIG_TYPE_REF_", "SIG_GROUP_", "SG_MUL_VAL_",
            "BA_DEF_REL_", "BA_REL_", "BA_DEF_DEF_REL_", "BU_SG_REL_", "BU_EV_REL_", "BU_BO_REL_", "CAT_DEF_", "CAT_", "FILTER"
        };

        /// <summary>
        /// The whole file text; position is the index into it that the next anchored match starts
        /// from.
        /// </summary>
        private string content;
        private int position;

        /// <summary>
        /// Reads a CAN database file. A statement that can't be read throws a DbcSyntaxException
        /// with its line.
        /// </summary>
        public static DbcFile Read(string fileName)
        {
            DbcFile file = new DbcFile();
            // Decoded with Encoding.Default, so non-ASCII texts depend on the runtime's default
            // encoding.
            file.content = File.ReadAllText(fileName, Encoding.Default);
            file.Parse();
            return file;
        }

        private void Parse()
        {
            DbcMessage currentMessage = null;
            while (true)
            {
                Match key = keyword.Match(content, position);
                if (!key.Success)
                {
                    // Text left after the last statement that doesn't begin with a keyword, such
                    // as a stray digit or brace, is an error; only trailing whitespace ends the
                    // parse.
                    if (content.Substring(position).Trim().Length > 0)
                    {
                        throw SyntaxError();
                    }
                    return;
                }
                // Kept before the keyword is consumed so that errors raised outside Expect can
                // point back at this statement.
                int statementStart = position;
                position = key.Index + key.Length;
                string word = key.Groups[1].Value;
                // Any other statement ends the message, so an SG_ after, say, a CM_ has no message
                // and is refused.
                if (word != "SG_")
                {
                    currentMessage = null;
                }
                switch (word)
                {
                    case "VERSION":
                        Version = Expect(version, key).Groups[1].Value;
                        break;
                    case "NS_":
                        Expect(nsSection, key);
                        break;
                    case "BS_":
                        Expect(restOfLine, key);
                        break;
                    case "BU_":
                        Expect(nodes, key);
                        break;
                    case "VAL_TABLE_":
                        Match table = Expect(valueTable, key);
                        ValueTables[table.Groups[1].Value] = ReadValues(table.Groups[2].Value);
                        break;
                    case "BO_":
                        Match m = Expect(message, key);
                        currentMessage = new DbcMessage
                        {
                            Id = uint.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture),
                            Name = m.Groups[2].Value,
                            Dlc = int.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture),
                            Sender = m.Groups[4].Value
                        };
                        Messages.Add(currentMessage);
                        // With duplicate ids both messages are kept in Messages, but lookups by id
                        // reach only the first.
                        if (!messagesById.ContainsKey(currentMessage.Id))
                        {
                            messagesById[currentMessage.Id] = currentMessage;
                        }
                        break;
                    case "SG_":
                        if (currentMessage == null)
                        {
                            // The cursor goes back before the keyword so the reported line is the
                            // SG_ line.
                            position = statementStart;
                            throw SyntaxError();
                        }
                        currentMessage.Signals.Add(ReadSignal(Expect(signal, key)));
                        break;
                    case "CM_":
                        ReadComment(Expect(comment, key));
                        break;
                    case "BA_DEF_":
                        Match definition = Expect(attributeDefinition, key);
                        // Only ENUM definitions are kept; ranges of INT, FLOAT and other types are
                        // read and dropped.
                        if (definition.Groups[3].Value == "ENUM")
                        {
                            enumDefinitions[definition.Groups[2].Value] = Regex.Matches(definition.Groups[4].Value, Text).Cast<Match>().Select(e => e.Groups[1].Value).ToArray();
                        }
                        break;
                    case "BA_DEF_DEF_":
                        Match def = Expect(attributeDefault, key);
                        // isDefault is true, so a default is stored as written (unquoted) and
                        // never looked up as an ENUM index.
                        attributeDefaults[def.Groups[1].Value] = AttributeValue(def.Groups[1].Value, def.Groups[2].Value, true);
                        break;
                    case "BA_":
                        ReadAttribute(Expect(attribute, key));
                        break;
                    case "VAL_":
                        // Value descriptions of environment variables (no message id) are skipped.
                        Match v = values.Match(content, position);
                        if (!v.Success)
                        {
                            // If even skipStatement fails (no semicolon left), the error points at
                            // the VAL_ keyword.
                            Expect(skipStatement, key);
                            break;
                        }
                        position = v.Index + v.Length;
                        // An id or signal name that matches nothing is ignored without an error.
                        DbcSignal valueSignal = FindSignal(v.Groups[1].Value, v.Groups[2].Value);
                        if (valueSignal != null)
                        {
                            valueSignal.Values = ReadValues(v.Groups[3].Value);
                        }
                        break;
                    case "SIG_VALTYPE_":
                        Match t = Expect(valueType, key);
                        DbcSignal typedSignal = FindSignal(t.Groups[1].Value, t.Groups[2].Value);
                        if (typedSignal != null)
                        {
                            // The regex admits 0 to 3, and the digit is stored as is.
                            typedSignal.ValueType = int.Parse(t.Groups[3].Value, CultureInfo.InvariantCulture);
                        }
                        break;
                    default:
                        // Unknown keywords are errors; listed ones are consumed up to their
                        // semicolon.
                        if (!skippedStatements.Contains(word))
                        {
                            position = statementStart;
                            throw SyntaxError();
                        }
                        Expect(skipStatement, key);
                        break;
                }
            }
        }

        /// <summary>
        /// Attribute value of the network, or its default (BA_DEF_DEF_) when the file sets none.
        /// </summary>
        public string GetAttribute(Dictionary<string, string> attributes, string name)
        {
            // Works for any attribute dictionary (network, message or signal); the file's own
            // value wins over the default, and null means neither exists.
            string value;
            if (attributes.TryGetValue(name, out value) || attributeDefaults.TryGetValue(name, out value))
            {
                return value;
            }
            return null;
        }

        private Match Expect(Regex regex, Match key)
        {
            Match match = regex.Match(content, position);
            if (!match.Success)
            {
                // The cursor goes to the keyword itself, not to the whitespace before it, so the
                // error names the keyword's line.
                position = key.Groups[1].Index;
                throw SyntaxError();
            }
            position = match.Index + match.Length;
            return match;
        }

        private DbcSyntaxException SyntaxError()
        {
            // The line number is one plus the count of line feeds before the cursor.
            int line = 1;
            for (int i = 0; i < position && i < content.Length; i++)
            {
                if (content[i] == '\n')
                {
                    line++;
                }
            }
            int start = position;
            while (start < content.Length && char.IsWhiteSpace(content[start]))
            {
                if (content[start++] == '\n')
                {
                    line++;
                }
            }
            int end = content.IndexOf('\n', start);
            string statement = (end < 0 ? content.Substring(start) : content.Substring(start, end - start)).Trim();
            return new DbcSyntaxException(line, statement);
        }

        private static double ParseNumber(string text)
        {
            // Accepts every form the Number pattern allows, such as "1.", ".5" or "2e-3",
            // independent of the user's culture.
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Unescape(string text)
        {
            // The \" pairs are replaced first, then \\; so the five characters a\"b\\ become a"b\.
            return text.Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        private static DbcSignal ReadSignal(Match s)
        {
            // Group 12, the receiving nodes, is matched and dropped.
            return new DbcSignal
            {
                Name = s.Groups[1].Value,
                Multiplexing = s.Groups[2].Success ? s.Groups[2].Value : null,
                StartBit = int.Parse(s.Groups[3].Value, CultureInfo.InvariantCulture),
                Length = int.Parse(s.Groups[4].Value, CultureInfo.InvariantCulture),
                Motorola = s.Groups[5].Value == "0",
                Signed = s.Groups[6].Value == "-",
                Factor = ParseNumber(s.Groups[7].Value),
                Offset = ParseNumber(s.Groups[8].Value),
                Min = ParseNumber(s.Groups[9].Value),
                Max = ParseNumber(s.Groups[10].Value),
                Unit = Unescape(s.Groups[11].Value)
            };
        }

        private static List<KeyValuePair<long, string>> ReadValues(string text)
        {
            // Each number and quoted text pair becomes one entry in file order; the double is cast
            // to long, so "3.7" gives 3, and duplicate numbers stay as separate entries.
            return valueEntry.Matches(text).Cast<Match>()
                .Select(e => new KeyValuePair<long, string>((long)ParseNumber(e.Groups[1].Value), Unescape(e.Groups[2].Value))).ToList();
        }

        private DbcMessage FindMessage(string id)
        {
            DbcMessage m;
            // The id text comes from a \d+ group, so parsing fails only on overflow; a missing id
            // gives null.
            return messagesById.TryGetValue(uint.Parse(id, CultureInfo.InvariantCulture), out m) ? m : null;
        }

        private DbcSignal FindSignal(string id, string name)
        {
            DbcMessage m = FindMessage(id);
            // Of signals sharing a name, the first in the message is found.
            return m == null ? null : m.Signals.FirstOrDefault(s => s.Name == name);
        }

        private void ReadComment(Match c)
        {
            // Group 10 is the quoted text that follows the optional object reference.
            string text = Unescape(c.Groups[10].Value);
            if (c.Groups[1].Success)
            {
                // A node's comment is not kept, and is not the file's comment.
            }
            else if (c.Groups[3].Success)
            {
                DbcMessage m = FindMessage(c.Groups[4].Value);
                if (m != null)
                {
                    m.Comment = text;
                }
            }
            else if (c.Groups[5].Success)
            {
                DbcSignal s = FindSignal(c.Groups[6].Value, c.Groups[7].Value);
                if (s != null)
                {
                    s.Comment = text;
                }
            }
            else if (!c.Groups[8].Success)
            {
                // A comment without an object is the file's comment; one on an EV_ is dropped.
                Comment = text;
            }
        }

        private void ReadAttribute(Match a)
        {
            string name = a.Groups[1].Value;
            // Group 11 keeps its quotes, and AttributeValue strips them or maps an ENUM index.
            string value = AttributeValue(name, a.Groups[11].Value, false);
            // Message and signal attributes go to their objects; BU_ and EV_ attributes are
            // dropped, and one without an object goes to the file.
            if (a.Groups[4].Success)
            {
                DbcMessage m = FindMessage(a.Groups[5].Value);
                if (m != null)
                {
                    m.Attributes[name] = value;
                }
            }
            else if (a.Groups[6].Success)
            {
                DbcSignal s = FindSignal(a.Groups[7].Value, a.Groups[8].Value);
                if (s != null)
                {
                    s.Attributes[name] = value;
                }
            }
            else if (!a.Groups[2].Success && !a.Groups[9].Success)
            {
                Attributes[name] = value;
            }
        }

        /// <summary>
        /// A quoted value loses its quotes; a number given for an ENUM attribute becomes the text it
        /// indexes (a default is given as the text itself).
        /// </summary>
        private string AttributeValue(string name, string value, bool isDefault)
        {
            if (value.StartsWith("\""))
            {
                // Drops the first and last characters, which are the quotes the regex requires.
                return Unescape(value.Substring(1, value.Length - 2));
            }
            string[] texts;
            int index;
            // For example, with BA_DEF_ BO_ "Mode" ENUM "A","B"; the value 1 gives "B", and an
            // index of 2 or more is kept as "2".
            if (!isDefault && enumDefinitions.TryGetValue(name, out texts) && int.TryParse(value, out index) && index >= 0 && index < texts.Length)
            {
                return texts[index];
            }
            return value;
        }
    }
}
