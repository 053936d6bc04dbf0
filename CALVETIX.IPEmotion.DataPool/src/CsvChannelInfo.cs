/*
 * Describes one CSV column while it is being imported: its name, unit, type, value counts, and the
 * start and step of time or number sequences that CsvGroupInfo detects. Values can be spooled into
 * a temporary binary file through WriteData. Close then fixes the file length, which CsvGroupInfo
 * reads when it turns the channel into a vector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public class CsvChannelInfo
    {
        private FileStream fs;
        private BinaryWriter bw;

        public DataType DataType { get; set; }
        public string Name { get; set; }
        public string Unit { get; set; }
        public string Description { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public int ValueCount { get; set; }
        public int CountEmptyCellsEof { get; set; }
        public bool? IsImplicit { get; set; }
        public double ImplicitStartValue { get; set; }
        public double ImplicitIncrementValue { get; set; }
        public DateTime ImplicitStartTime { get; set; }
        public TimeSpan ImplicitIncrementTimeSpan { get; set; }
        public TimeDisplayType TimeDisplayType { get; set; }
        public CsvConfigTypes ConfigType { get; set; }
        public string LastValue { get; set; }
        public string BinaryFile { get; private set; }
        public long BinaryFileLength { get; private set; }
        public int BinaryCount { get; private set; }

        /// <summary>
        /// UnicodeEncoding with default settings produces UTF-16 little-endian bytes, two per
        /// character for most text.
        /// </summary>
        private readonly UnicodeEncoding encoding = new UnicodeEncoding();

        public CsvChannelInfo(string name)
        {
            Name = name;
            Unit = string.Empty;
            Description = string.Empty;
            DataType = DataType.FLOAT64;
            Minimum = double.MinValue;
            Maximum = double.MaxValue;
            ValueCount = 0;
            // GetFileData counts every trailing empty cell from here and subtracts the count.
            CountEmptyCellsEof = 0;
            // IsImplicit starts false, so only the step checks in CsvGroupInfo can make a channel
            // implicit.
            IsImplicit = false;
            // NaN and the MinValue entries below mark a start or step as not yet learned.
            // CreateNumericVector tests for these markers before it builds an implicit vector.
            ImplicitStartValue = double.NaN;
            ImplicitIncrementValue = double.NaN;
            ImplicitStartTime = DateTime.MinValue;
            ImplicitIncrementTimeSpan = TimeSpan.MinValue;
            TimeDisplayType = TimeDisplayType.Absolute;
            ConfigType = CsvConfigTypes.Unknown;
            Values = new List<string>();
            LastValue = string.Empty;
        }

        /// <summary>
        /// The first call creates a temp file and a writer, and both stay open until Close. Strings
        /// are stored as a 4-byte length followed by their UTF-16 bytes. Anything else is unboxed
        /// as a double, so a boxed int or any other type throws InvalidCastException. BinaryCount
        /// counts the values written.
        /// </summary>
        public void WriteData(object value)
        {
            if (bw == null)
            {
                BinaryCount = 0;
                BinaryFile = Path.GetTempFileName();
                fs = new FileStream(BinaryFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                bw = new BinaryWriter(fs);
            }
            if (value is string)
            {
                var byteValues = encoding.GetBytes(value.ToString());
                bw.Write(byteValues.Length);
                bw.Write(byteValues);
            }
            else
            {
                bw.Write((double)value);
            }
            BinaryCount++;
        }

        /// <summary>
        /// Records the stream length before closing, so BinaryFileLength is only valid after this
        /// call. CsvGroupInfo calls it before it registers the file as a vector. If nothing was
        /// ever written, BinaryFile stays null.
        /// </summary>
        internal void Close()
        {
            if (bw != null)
            {
                BinaryFileLength = bw.BaseStream.Length;
                bw.Close();
            }
            if (fs != null)
            {
                fs.Close();
            }
        }

        /// <summary>
        /// GetFileData keeps cell strings here only when a value limit other than -1 is given, and
        /// ClearLists empties the list.
        /// </summary>
        public List<string> Values { get; private set; }
    }
}
