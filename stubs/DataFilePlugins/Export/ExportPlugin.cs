// A stand-in for the program's data-file export plug-in of the format "IPEMOTION" (maker id 0), which was not
// shipped: the data manager (015) loads it from Export.IPEmotion.dll beside itself. It writes the groups of a data
// pool in a plain text layout of this stand-in's own (the real file layout is defined nowhere in the tree), which
// the import stand-in (../Import) reads back. One record a line, fields separated by tabs, values in invariant form:
//   IPEMOTION DATA 1                                 first line
//   GROUP      name                                  starts a group
//   PARAMETER  key  value                            a parameter of the group
//   CHANNEL    name  unit  data type  comment        starts a channel of the group
//   TIME       unit  data type  t0  t1 ...           the channel's time axis (only for a channel with one)
//   VALUES     v0  v1 ...                            the channel's values; ends the channel
// Numeric channels (vectors, and signals with their time axis) are written; other kinds of channel are left out.
// In a field, a backslash, tab, carriage return and line feed are written as \\, \t, \r and \n.
// No caller in the tree sets the time or index ranges, so every channel is written whole.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.ExportPluginInterface;

namespace CALVETIX.IPEmotion.DataFilePlugins
{
    public class IPEmotionExportPlugin : IExportPlugin
    {
        public const string Header = "IPEMOTION DATA 1";

        public string ExportID => "IPEMOTION";
        public string ExportTypeName => "IPEmotion data";
        public bool IsFileBased => true;
        public string[] FileExtensions => new[] { ".iad", ".xra" };
        public string OptionsDeclarationFilename => string.Empty;
        public string OptionConfigurationFilename => string.Empty;
        public ChannelIdentifierList ChannelList { get; set; }
        public DateTime? AbsoluteStartTime { set { } }
        public DateTime? AbsoluteEndTime { set { } }
        public double? RelativeStartTime { set { } }
        public double? RelativeEndTime { set { } }
        public int? StartIndex { set { } }
        public int? EndIndex { set { } }
        public uint ManufacturerId => 0;

        public event StateChangedEventHandler StateChanged;

        public void Export(string targetInfo, List<DataGroupBase> dataGroupList, bool overwriteFlag, string optionProfile)
        {
            if (File.Exists(targetInfo) && !overwriteFlag)
            {
                throw new IOException(string.Format("The file {0} exists already.", targetInfo));
            }
            var lines = new List<string> { Header };
            foreach (DataGroupBase group in dataGroupList)
            {
                lines.Add(Record("GROUP", group.Name));
                lines.AddRange(group.UserPropertyList.Select(parameter => Record("PARAMETER", parameter.Key, parameter.Value)));
                for (var channels = group.GetEnumerator(); channels.MoveNext();)
                {
                    DataObject channel = channels.Current;
                    var signal = channel as Signal;
                    NumericVector values = signal != null ? signal.Y : channel as NumericVector;
                    if (values == null || (ChannelList != null && !ChannelList.Contains(channel)))
                    {
                        continue;
                    }
                    lines.Add(Record("CHANNEL", channel.Name, channel.Unit, values.DataFormatType.ToString(), channel.Comment));
                    if (signal != null)
                    {
                        lines.Add(Record(new[] { "TIME", signal.X.Unit, signal.X.DataFormatType.ToString() }.Concat(Values(signal.X)).ToArray()));
                    }
                    lines.Add(Record(new[] { "VALUES" }.Concat(Values(values)).ToArray()));
                }
            }
            File.WriteAllLines(targetInfo, lines);
            StateChanged?.Invoke(this, new StateChangedEventArgs(targetInfo, 100));
        }

        public double GetEstimatedFormatSpecificFileSizeCalculatedFromReference(CALVETIX.IPEmotion.DataPool.DataPool dataPool, double referenceData)
        {
            // A value takes about three times as many bytes in text as in a binary reference.
            return 3 * referenceData;
        }

        public double GetEstimatedSizeOfDataObjectInFile(DataObject dataObject, int count)
        {
            // About 24 characters and a tab a value, twice for a signal's time axis.
            return (dataObject is Signal ? 2 : 1) * 25.0 * count;
        }

        private static IEnumerable<string> Values(NumericVector vector)
        {
            return Enumerable.Range(0, vector.Count).Select(i => vector[i].ToString("R", CultureInfo.InvariantCulture));
        }

        private static string Record(params string[] fields)
        {
            return string.Join("\t", fields.Select(field => (field ?? string.Empty).Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n")));
        }
    }
}
