/*
 * Models named tables of strings and stores a list of them as XML. A Table keeps column headers
 * plus rows, where a cell's position in its row matches a header's position. Its lookups turn a
 * header into that position through its first match in Headers, then read that position in each
 * row and skip rows that are null or too short. TableList writes itself with XmlSerializer, reads
 * back with DTDs ignored and no external resolution, and finds tables by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CALVETIX.IPEmotion.Project.Model
{
    /// <summary>
    /// Tabelle
    /// </summary>
    public class Table
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Column order defines cell positions: cell i of every Entry belongs to Headers[i].
        /// </summary>
        private List<string> headers;
        public List<string> Headers
        {
            get { return headers; }
            set { headers = value; }
        }

        private List<Entry> entries;
        public List<Entry> Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        /// <summary>
        /// Returns all values from the table pointed by the column header.
        /// </summary>
        /// <param name="columnHeader">The header of the column</param>
        /// <returns>An enumerator with all matching values</returns>
        public IEnumerable<string> ValuesInColumn(string columnHeader)
        {
            // Runs lazily as an iterator, so nothing is checked until the result is enumerated. An
            // unknown header gives an empty sequence, and a duplicated header resolves to its
            // first occurrence.
            if (Headers.Contains(columnHeader))
            {
                int id = Headers.IndexOf(columnHeader);
                // Rows too short for the column are skipped, not padded. With headers A, B, C and
                // column C (position 2), a row holding two cells contributes nothing.
                foreach (Entry entry in Entries)
                    if ((entry != null) && (id >= 0) && (id < entry.Count))
                        yield return entry[id];
            }
        }


        /// <summary>
        /// Returns the position of the first row whose cell in the given column equals value, or -1
        /// when the header is unknown or no row matches. Both modes use the current culture's
        /// rules, and the flag only adds case folding.
        /// </summary>
        public int GetIndexOfCellValue(string columnHeader, string value, bool compareCaseInsensitive)
        {
            int result = -1;
            if (Headers.Contains(columnHeader))
            {
                int id = Headers.IndexOf(columnHeader);
                for (int i = 0; i < Entries.Count; i++)
                {
                    Entry entry = entries[i];
                    if ((entry != null) && (id >= 0) && (id < entry.Count))
                    {
                        StringComparison comparison = StringComparison.CurrentCulture;
                        if (compareCaseInsensitive)
                            comparison = StringComparison.CurrentCultureIgnoreCase;
                        if (value.Equals(entry[id], comparison))
                        {
                            result = i;
                            break;
                        }
                    }
                }
            }
            return result;
        }


        public bool ShareIndexOfCellValue(string columnHeader1, string value1, bool compareCaseInsensitive1, string columnHeader2, string value2, bool compareCaseInsensitive2)
        {
            if (Headers.Contains(columnHeader1) && Headers.Contains(columnHeader2))
            {
                int id1 = Headers.IndexOf(columnHeader1);
                int id2 = Headers.IndexOf(columnHeader2);

                // When both headers resolve to the same column, the result is true without any row
                // or value being examined.
                if (id1 == id2)
                    return true;

                for (int i = 0; i < Entries.Count; i++)
                {
                    Entry entry = entries[i];
                    if ((entry != null) && (id1 >= 0) && (id1 < entry.Count) && (id2 >= 0) && (id2 < entry.Count))
                    {
                        StringComparison comparison1 = StringComparison.CurrentCulture;
                        if (compareCaseInsensitive1)
                            comparison1 = StringComparison.CurrentCultureIgnoreCase;

                        StringComparison comparison2 = StringComparison.CurrentCulture;
                        if (compareCaseInsensitive2)
                            comparison2 = StringComparison.CurrentCultureIgnoreCase;

                        if (value1.Equals(entry[id1], comparison1) && value2.Equals(entry[id2], comparison2))
                        {
                            return true;
                        }
                    }
                }

                // False is returned only here: both headers exist at different positions and no
                // single row matches both values. A missing header falls through to true below.
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns an empty string when the header is unknown, the index lies outside Entries, or
        /// the row is null or shorter than the column position.
        /// </summary>
        public string GetCellValue(int index, string columnHeader)
        {
            string result = string.Empty;
            if (Headers.Contains(columnHeader))
            {
                int id = Headers.IndexOf(columnHeader);
                if ((index >= 0) && (index < Entries.Count))
                {
                    Entry entry = entries[index];
                    // No lower-bound check on id is needed, because Contains above guarantees that
                    // IndexOf finds the header.
                    if ((entry != null) && (id < entry.Count))
                        result = entry[id];
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Zeile einer Tabelle
    /// </summary>
    public class Entry : List<string>
    {
    }

    /// <summary>
    /// Liste aller Tabellen für einen Konfiguration
    /// </summary>
    public class TableList : List<Table>
    {
        /// <summary>
        /// Serialisierung
        /// </summary>
        /// <param name="filename"></param>
        public void Write(string filename)
        {
            // FileMode.Create replaces any existing file. The finally block closes the file even
            // when serialization throws, which can leave it partly written.
            Stream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            try
            {
                Write(fs);
            }
            finally
            {
                fs.Close();
            }

        }

        /// <summary>
        /// Serialisierung
        /// </summary>
        /// <param name="fs"></param>
        public void Write(Stream fs)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TableList));
            serializer.Serialize(fs, this);
        }


        /// <summary>
        /// Deserialisierung
        /// </summary>
        /// <param name="filename"></param>
        public static TableList Read(string filename)
        {
            // FileMode.Open requires the file to exist. The stream is closed only after the stream
            // overload has fully deserialized it.
            Stream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            try
            {
                return Read(fs);
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Deserialisierung
        /// </summary>
        /// <param name="fs"></param>
        public static TableList Read(Stream fs)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(TableList));
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are skipped, and with no resolver set, no external resources are fetched while
            // parsing.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            // Disposing the reader leaves fs open because CloseInput defaults to false, so the
            // caller keeps ownership of the stream.
            using (XmlReader reader = XmlReader.Create(fs, settings))
            {
                return serializer.Deserialize(reader) as TableList;
            }
        }


        /// <summary>
        /// Tabelle finden
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Table GetTableWithName(string name)
        {
            // Names compare ordinally and case-sensitively. The first table with a matching name
            // wins, and null means none matched.
            foreach (Table t in this)
            {
                if (t.Name == name)
                    return t;
            }

            return null;
        }
    }
}
