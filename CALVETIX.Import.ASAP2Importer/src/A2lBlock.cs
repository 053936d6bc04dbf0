using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CALVETIX.Import.ASAP2Importer
{
    /// <summary>
    /// One "/begin NAME ... /end NAME" block of an ASAP2 file: its words (keywords, numbers and strings, in file order,
    /// each with its line) and its inner blocks. The file itself is the root block. The importer reads only the blocks
    /// its callers need; every other block is parsed as a whole and left unread. The A2ML block (the description of the
    /// IF_DATA formats) is skipped word by word, since its syntax is not that of the blocks.
    /// </summary>
    public class A2lBlock
    {
        public A2lBlock(string name, int line)
        {
            Name = name;
            Line = line;
        }

        public string Name { get; private set; }

        /// <summary>Line of the "/begin" (1 for the root).</summary>
        public int Line { get; private set; }

        /// <summary>The words of the block in file order; strings without their quotes.</summary>
        public List<A2lWord> Words { get; } = new List<A2lWord>();

        public List<A2lBlock> Blocks { get; } = new List<A2lBlock>();

        /// <summary>The first inner block of that name, or null.</summary>
        public A2lBlock Block(string name)
        {
            return Blocks.Find(b => b.Name == name);
        }

        public IEnumerable<A2lBlock> All(string name)
        {
            return Blocks.FindAll(b => b.Name == name);
        }

        /// <summary>The inner IF_DATA blocks of XCP (IF_DATA XCP or XCPplus).</summary>
        public IEnumerable<A2lBlock> XcpData()
        {
            return Blocks.FindAll(b => b.Name == "IF_DATA" && (b.Text(0) == "XCP" || b.Text(0) == "XCPplus"));
        }

        /// <summary>Positional word i, read as text.</summary>
        public string Text(int index)
        {
            return index < Words.Count ? Words[index].Text : string.Empty;
        }

        /// <summary>Positional word i, read as a number (decimal, float or 0x hex).</summary>
        public double Number(int index)
        {
            if (index >= Words.Count)
            {
                throw new A2lFormatException(string.Format("{0}: value {1} is missing", Name, index + 1), Line);
            }
            return Words[index].Number;
        }

        /// <summary>Index of the keyword in the block's words, or -1.</summary>
        public int IndexOf(string keyword)
        {
            return Words.FindIndex(w => !w.Quoted && w.Text == keyword);
        }

        public bool Has(string keyword)
        {
            return IndexOf(keyword) >= 0;
        }

        /// <summary>The word that follows the keyword, or null when the keyword is absent.</summary>
        public A2lWord After(string keyword, int offset = 1)
        {
            int i = IndexOf(keyword);
            return i >= 0 && i + offset < Words.Count ? Words[i + offset] : null;
        }

        /// <summary>The word after each occurrence of the keyword, in file order; unlike <see cref="After"/> quoted words count as the keyword too.</summary>
        public IEnumerable<A2lWord> WordsAfter(string keyword)
        {
            for (int i = 0; i + 1 < Words.Count; i++)
            {
                if (Words[i].Text == keyword)
                {
                    yield return Words[i + 1];
                }
            }
        }

        public double NumberAfter(string keyword, double fallback)
        {
            A2lWord word = After(keyword);
            return word == null ? fallback : word.Number;
        }

        public string TextAfter(string keyword, string fallback)
        {
            A2lWord word = After(keyword);
            return word == null ? fallback : word.Text;
        }

        /// <summary>Reads an ASAP2 file into its block tree; a syntax fault throws <see cref="A2lFormatException"/> with its line.</summary>
        public static A2lBlock Parse(string fileName)
        {
            using (StreamReader reader = new StreamReader(fileName, Encoding.Default, true))
            {
                return Parse(reader);
            }
        }

        public static A2lBlock Parse(TextReader reader)
        {
            A2lTokenizer tokens = new A2lTokenizer(reader.ReadToEnd());
            A2lBlock root = new A2lBlock(string.Empty, 1);
            Stack<A2lBlock> open = new Stack<A2lBlock>();
            open.Push(root);
            A2lWord word;
            while ((word = tokens.Next()) != null)
            {
                if (!word.Quoted && word.Text == "/begin")
                {
                    A2lWord name = tokens.Next();
                    if (name == null || name.Quoted)
                    {
                        throw new A2lFormatException("/begin without a block name", word.Line);
                    }
                    if (name.Text == "A2ML")
                    {
                        SkipA2ml(tokens, word.Line);
                        continue;
                    }
                    A2lBlock block = new A2lBlock(name.Text, word.Line);
                    open.Peek().Blocks.Add(block);
                    open.Push(block);
                }
                else if (!word.Quoted && word.Text == "/end")
                {
                    A2lWord name = tokens.Next();
                    if (open.Count == 1)
                    {
                        throw new A2lFormatException(string.Format("/end {0} without /begin", name == null ? string.Empty : name.Text), word.Line);
                    }
                    if (name == null || name.Text != open.Peek().Name)
                    {
                        throw new A2lFormatException(string.Format("/end {0} does not close /begin {1} of line {2}",
                            name == null ? string.Empty : name.Text, open.Peek().Name, open.Peek().Line), word.Line);
                    }
                    open.Pop();
                }
                else
                {
                    open.Peek().Words.Add(word);
                }
            }
            if (open.Count > 1)
            {
                throw new A2lFormatException(string.Format("/begin {0} is not closed", open.Peek().Name), open.Peek().Line);
            }
            return root;
        }

        private static void SkipA2ml(A2lTokenizer tokens, int line)
        {
            A2lWord word;
            while ((word = tokens.Next()) != null)
            {
                if (!word.Quoted && word.Text == "/end")
                {
                    A2lWord name = tokens.Next();
                    if (name != null && name.Text == "A2ML")
                    {
                        return;
                    }
                }
            }
            throw new A2lFormatException("/begin A2ML is not closed", line);
        }
    }

    /// <summary>One word of an ASAP2 file.</summary>
    public class A2lWord
    {
        public A2lWord(string text, bool quoted, int line)
        {
            Text = text;
            Quoted = quoted;
            Line = line;
        }

        public string Text { get; private set; }
        public bool Quoted { get; private set; }
        public int Line { get; private set; }

        public double Number
        {
            get
            {
                double value;
                if (TryNumber(Text, out value))
                {
                    return value;
                }
                throw new A2lFormatException(string.Format("\"{0}\" is not a number", Text), Line);
            }
        }

        public static bool TryNumber(string text, out double value)
        {
            string t = text.StartsWith("+") ? text.Substring(1) : text;
            bool negative = t.StartsWith("-");
            string hex = negative ? t.Substring(1) : t;
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                ulong u;
                bool ok = ulong.TryParse(hex.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out u);
                value = negative ? -(double)u : u;
                return ok;
            }
            return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>A syntax or content fault of an ASAP2 file, with the line it was found on.</summary>
    public class A2lFormatException : ApplicationException
    {
        public A2lFormatException(string message, int line)
            : base(string.Format("Line {0}: {1}", line, message))
        {
        }
    }

    /// <summary>Splits ASAP2 text into words: white space separates, "..." is a string (\" and "" escape a quote), /* */ and // are comments.</summary>
    internal class A2lTokenizer
    {
        private readonly string text;
        private int pos;
        private int line = 1;

        public A2lTokenizer(string text)
        {
            this.text = text;
        }

        public A2lWord Next()
        {
            while (pos < text.Length)
            {
                char c = text[pos];
                if (c == '\n')
                {
                    line++;
                    pos++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    pos++;
                }
                else if (c == '/' && pos + 1 < text.Length && text[pos + 1] == '*')
                {
                    int startLine = line;
                    int end = text.IndexOf("*/", pos + 2, StringComparison.Ordinal);
                    if (end < 0)
                    {
                        throw new A2lFormatException("comment is not closed", startLine);
                    }
                    CountLines(pos, end + 2);
                    pos = end + 2;
                }
                else if (c == '/' && pos + 1 < text.Length && text[pos + 1] == '/')
                {
                    while (pos < text.Length && text[pos] != '\n')
                    {
                        pos++;
                    }
                }
                else if (c == '"')
                {
                    return ReadString();
                }
                else
                {
                    int start = pos;
                    while (pos < text.Length && !char.IsWhiteSpace(text[pos]) && text[pos] != '"'
                        && !(text[pos] == '/' && pos + 1 < text.Length && (text[pos + 1] == '*' || text[pos + 1] == '/') && pos > start))
                    {
                        pos++;
                    }
                    return new A2lWord(text.Substring(start, pos - start), false, line);
                }
            }
            return null;
        }

        private A2lWord ReadString()
        {
            int startLine = line;
            StringBuilder value = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                char c = text[pos];
                if (c == '\\' && pos + 1 < text.Length && text[pos + 1] == '"')
                {
                    value.Append('"');
                    pos += 2;
                }
                else if (c == '"' && pos + 1 < text.Length && text[pos + 1] == '"')
                {
                    value.Append('"');
                    pos += 2;
                }
                else if (c == '"')
                {
                    pos++;
                    return new A2lWord(value.ToString(), true, startLine);
                }
                else
                {
                    if (c == '\n')
                    {
                        line++;
                    }
                    value.Append(c);
                    pos++;
                }
            }
            throw new A2lFormatException("string is not closed", startLine);
        }

        private void CountLines(int from, int to)
        {
            for (int i = from; i < to; i++)
            {
                if (text[i] == '\n')
                {
                    line++;
                }
            }
        }
    }
}
