/*
 * Turns the text of a LIN description file into a tree of statements for the importer. The private
 * LdfReader constructor first splits the whole text into tokens, each paired with the line it
 * starts on. Read then walks that token list with one shared position, and ReadBlock and
 * ReadStatement call each other so that every '{' opens a nested block. Each LdfStatement keeps
 * its tokens, its block and its first line, and its Error method turns a message into an
 * LdfFormatException that names that line. Number and Text are helpers the importer applies to
 * single tokens.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CALVETIX.Import.LdfImporter
{
    /// <summary>
    /// One statement of a LIN description file: the tokens up to its ';', or a head with a block
    /// ("Frames { ... }", "Frame1: 0x10, Master, 2 { ... }"). A value list inside a statement
    /// ("{0, 0}" of an initial value, the block of a schedule command) stays a token of its own.
    /// </summary>
    internal class LdfStatement
    {
        /// <summary>
        /// The raw tokens in file order, including the ':', '=' and ',' separators; a value list
        /// appears here as one token such as "{0,0}".
        /// </summary>
        public List<string> Tokens { get; } = new List<string>();

        /// <summary>The statements of the block, or null for a statement that ends with ';'.</summary>
        public List<LdfStatement> Block { get; set; }

        /// <summary>
        /// The line of the statement's first token, which Error puts into its message.
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// Empty for a statement without tokens, for example a lone ';'.
        /// </summary>
        public string Name => Tokens.Count > 0 ? Tokens[0] : string.Empty;

        /// <summary>
        /// The values after the name (and its ':' or '='), without the separating commas.
        /// </summary>
        public List<string> Values
        {
            get
            {
                List<string> values = new List<string>();
                for (int i = 1; i < Tokens.Count; i++)
                {
                    // Only a ':' or '=' right after the name is dropped, while commas are dropped
                    // anywhere: "Frame1: 0x10, Master, 2" gives 0x10, Master and 2, and the frame
                    // signal "Sig1, 0" gives just 0.
                    if (!(i == 1 && (Tokens[i] == ":" || Tokens[i] == "=")) && Tokens[i] != ",")
                    {
                        values.Add(Tokens[i]);
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so callers write "throw
        /// statement.Error(...)"; the text follows string.Format rules, so a literal brace must be
        /// doubled.
        /// </summary>
        public LdfFormatException Error(string text, params object[] args)
        {
            return new LdfFormatException(Line, string.Format(text, args));
        }
    }

    internal class LdfFormatException : ApplicationException
    {
        /// <summary>
        /// Prefixes the message with "line N: "; as an ApplicationException it is caught by
        /// LdfImporter.PrescanFile and wrapped with the file name.
        /// </summary>
        public LdfFormatException(int line, string text) : base(string.Format("line {0}: {1}", line, text)) { }
    }

    /// <summary>
    /// Splits the text of a LIN description file into statements and blocks.
    /// </summary>
    internal class LdfReader
    {
        /// <summary>
        /// Each token's text paired with the line it starts on, filled once by the constructor.
        /// </summary>
        private readonly List<KeyValuePair<string, int>> tokens = new List<KeyValuePair<string, int>>();
        /// <summary>
        /// Index of the next unread token, shared by ReadBlock and ReadStatement across all nesting
        /// levels.
        /// </summary>
        private int position;

        private LdfReader(string text)
        {
            // Lines are counted from 1 and only at '\n', so a "\r\n" line end counts once because
            // '\r' is skipped as whitespace.
            int line = 1;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (c == '\n')
                {
                    line++;
                    i++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '/')
                {
                    while (i < text.Length && text[i] != '\n') i++;
                }
                else if (c == '/' && i + 1 < text.Length && text[i + 1] == '*')
                {
                    int end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (end < 0) throw new LdfFormatException(line, "comment is not closed");
                    for (; i < end + 2; i++) if (text[i] == '\n') line++;
                }
                else if (c == '"')
                {
                    int end = text.IndexOf('"', i + 1);
                    if (end < 0) throw new LdfFormatException(line, "string is not closed");
                    // The token keeps both quotes and Text strips them later; there is no escape
                    // sequence, so the string ends at the next '"'.
                    tokens.Add(new KeyValuePair<string, int>(text.Substring(i, end - i + 1), line));
                    i = end + 1;
                }
                else if ("{}:;,=".IndexOf(c) >= 0)
                {
                    // Each of these punctuation characters is a token of its own, even when
                    // written without spaces around it.
                    tokens.Add(new KeyValuePair<string, int>(c.ToString(), line));
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '-' || c == '+')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.' || text[i] == '-' || text[i] == '+')) i++;
                    // Numbers, names and units share one rule, so "0x1F", "19.2", "-40" and
                    // "Frame_1" each become a single token.
                    tokens.Add(new KeyValuePair<string, int>(text.Substring(start, i - start), line));
                }
                else
                {
                    // Any other character outside a comment or string stops the read, naming its
                    // line.
                    throw new LdfFormatException(line, string.Format("unexpected character '{0}'", c));
                }
            }
        }

        /// <summary>Reads the statements of the whole text.</summary>
        public static List<LdfStatement> Read(string text)
        {
            LdfReader reader = new LdfReader(text);
            List<LdfStatement> statements = reader.ReadBlock();
            // The top-level ReadBlock only stops early at a '}' that no '{' opened, so any token
            // left over is such a brace.
            if (reader.position < reader.tokens.Count)
            {
                throw new LdfFormatException(reader.tokens[reader.position].Value, "'}' without '{'");
            }
            return statements;
        }

        private List<LdfStatement> ReadBlock()
        {
            List<LdfStatement> statements = new List<LdfStatement>();
            // Leaves the closing '}' unread; ReadStatement consumes it after a nested block
            // returns.
            while (position < tokens.Count && tokens[position].Key != "}")
            {
                statements.Add(ReadStatement());
            }
            return statements;
        }

        private LdfStatement ReadStatement()
        {
            // ReadBlock calls this only while a token is left, so the first token exists.
            LdfStatement statement = new LdfStatement { Line = tokens[position].Value };
            while (true)
            {
                // Running out of tokens in mid-statement means a missing ';' or '}'.
                if (position >= tokens.Count)
                {
                    throw statement.Error("'{0}' is not closed with ';' or '}}'", statement.Name);
                }
                string token = tokens[position++].Key;
                if (token == ";")
                {
                    return statement;
                }
                if (token == "}")
                {
                    // the last entry of a value list has no ';'; a '}' outside any block stops the
                    // top-level ReadBlock as well, and Read reports it
                    position--;
                    return statement;
                }
                if (token != "{")
                {
                    statement.Tokens.Add(token);
                    continue;
                }

                // The '{' was just consumed at position - 1; its line is kept for the error below,
                // and start marks the first token inside the braces.
                int open = tokens[position - 1].Value;
                int start = position;
                // Recursive read of the inner statements, returning at the matching '}' or at the
                // end of the text.
                List<LdfStatement> block = ReadBlock();
                if (position >= tokens.Count)
                {
                    throw new LdfFormatException(open, "'{' is not closed");
                }
                // Consumes the matching '}'.
                position++;
                string next = position < tokens.Count ? tokens[position].Key : string.Empty;
                // A brace pair is a value list only if it holds no nested block and no ';' and is
                // followed by ',', ';' or "delay": in "Sig1: 8, {0, 0}, Master;" it is followed by
                // ',' and becomes the token "{0,0}", while "Frame1: 0x10, Master { Sig1, 0; }"
                // holds a ';' and becomes the Block.
                if (!block.Exists(s => s.Block != null) && !HasSemicolon(start, position - 1) && (next == "," || next == ";" || next == "delay"))
                {
                    // a value list inside the statement
                    StringBuilder list = new StringBuilder("{");
                    // Joins the raw tokens without spaces, so "{ 0 , 0 }" and "{0,0}" give the
                    // same token.
                    for (int i = start; i < position - 1; i++) list.Append(tokens[i].Key);
                    statement.Tokens.Add(list.Append('}').ToString());
                    continue;
                }
                // A statement with a block ends at its '}'; it takes no ';', and the next token
                // starts a new statement.
                statement.Block = block;
                return statement;
            }
        }

        private bool HasSemicolon(int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                if (tokens[i].Key == ";") return true;
            }
            return false;
        }

        /// <summary>A number in decimal or hexadecimal (0x) notation.</summary>
        public static double Number(LdfStatement statement, string token)
        {
            // A "0x" prefix is read as hexadecimal, so "0x10" gives 16; if the hex digits can't be
            // parsed, the text falls through to the decimal parse below, which fails as well.
            if (token.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && long.TryParse(token.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long hex))
            {
                return hex;
            }
            // Invariant culture keeps '.' as the decimal point whatever the system locale;
            // NumberStyles.Float accepts a sign and an exponent, as in "-40" or "1e3".
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                return value;
            }
            // An empty token or a word such as "kbps" ends here.
            throw statement.Error("'{0}' is not a number", token);
        }

        public static string Text(string token)
        {
            // Removes the quotes of a string token, so "\"2.1\"" gives 2.1; any other token comes
            // back unchanged.
            return token.Length >= 2 && token[0] == '"' ? token.Substring(1, token.Length - 2) : token;
        }
    }
}
