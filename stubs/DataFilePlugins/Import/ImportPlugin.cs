// A stand-in for the program's data-file import plug-in of the format "IPEMOTION" (maker id 0), which was not
// shipped: the data manager (015) loads it from Import.IPEmotion.dll beside itself. It reads the plain text layout
// that the export stand-in (../Export/ExportPlugin.cs, which describes it) writes: groups with their parameters,
// channels with name, unit, data type and comment, their time axis and values. A file is known by its first line,
// whatever its extension.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.ImportPluginInterface;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataFilePlugins
{
    public class IPEmotionImportPlugin : IImportPlugin
    {
        public const string Header = "IPEMOTION DATA 1";

        public string ImportID => "IPEMOTION";
        public string ImportTypeName => "IPEmotion data";
        public bool IsFileBased => true;
        public string[] FileExtensions => new[] { ".iad", ".xra" };
        public string OptionsDeclarationFilename => string.Empty;
        public string OptionConfigurationFilename => string.Empty;
        public List<string> OptionProfiles => new List<string> { "Default" };
        public bool HasConfigurationWizard => false;
        public uint ManufacturerId => 0;

        public event StateChangedEventHandler StateChanged;

        public ushort CalculateRatingLevel(string filename)
        {
            return (ushort)(File.Exists(filename) && File.ReadLines(filename).FirstOrDefault() == Header ? 100 : 0);
        }

        public void Import(string sourceInfo, CALVETIX.IPEmotion.DataPool.DataPool dataPool, bool tryMerge, bool tryContinuousTimeChannel, string optionProfile, bool lastFileOfGroup)
        {
            string[] lines = File.ReadAllLines(sourceInfo);
            if (lines.FirstOrDefault() != Header)
            {
                throw new InvalidDataException(string.Format("The file {0} holds no IPEmotion data.", sourceInfo));
            }
            DataGroup group = null;
            string[] channel = null, time = null;
            // The export's escapes (\\, \t, \r, \n) are undone field by field.
            foreach (string[] record in lines.Skip(1).Select(line => line.Split('\t').Select(Regex.Unescape).ToArray()))
            {
                switch (record[0])
                {
                    case "GROUP":
                        group = dataPool.CreateGroup(record[1]);
                        break;
                    case "PARAMETER":
                        group.UserPropertyList.Add(record[1], record[2]);
                        break;
                    case "CHANNEL":
                        channel = record;
                        time = null;
                        break;
                    case "TIME":
                        time = record;
                        break;
                    case "VALUES":
                        DataObject dataObject;
                        if (time != null)
                        {
                            // A signal's time axis and values are filled first: the signal keeps the two the same length.
                            NumericVector axis = Fill(new NumericVector(Type(time[2])), time.Skip(3));
                            axis.Unit = time[1];
                            NumericVector values = Fill(new NumericVector(Type(channel[3])), record.Skip(1));
                            values.Name = channel[1];
                            dataObject = group.AddSignal(axis, values);
                        }
                        else
                        {
                            dataObject = Fill(group.AddVector(channel[1], Type(channel[3])), record.Skip(1));
                        }
                        dataObject.Unit = channel[2];
                        dataObject.Comment = channel[4];
                        break;
                    default:
                        throw new InvalidDataException(string.Format("{0}: unknown record {1}.", sourceInfo, record[0]));
                }
            }
            StateChanged?.Invoke(this, new StateChangedEventArgs(sourceInfo, 100));
        }

        private static DataType Type(string name)
        {
            return (DataType)Enum.Parse(typeof(DataType), name);
        }

        private static NumericVector Fill(NumericVector vector, IEnumerable<string> values)
        {
            foreach (string value in values)
            {
                vector.Add(double.Parse(value, CultureInfo.InvariantCulture));
            }
            return vector;
        }
    }
}
