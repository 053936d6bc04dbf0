/*
 * A minimal import and export plug-in pair for the tests, both under the ID "TESTVALUES", that
 * read and write a semicolon-separated text format. Import creates one data group named after the
 * file, without its extension, and adds a FLOAT64 vector for each line. Export writes one line for
 * each numeric vector of the given groups, in the layout Import reads. Both raise StateChanged
 * once with 100, after the work is done.
 */
namespace CALVETIX.Tests.DataIO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using CALVETIX.IPEmotion.DataPool;
    using CALVETIX.IPEmotion.ExportPluginInterface;
    using CALVETIX.IPEmotion.ImportPluginInterface;
    using CALVETIX.Shared.Types;
    using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

    /// <summary>
    /// A small data plug-in for the tests: a file holds one channel a line, "name;value;value...".
    /// The data manager finds it in an Import.*.dll and an Export.*.dll beside it, copies of the
    /// test assembly that the test project places there after its build.
    /// </summary>
    public class TestImportPlugin : IImportPlugin
    {
        /// <summary>
        /// Static and writable, so tests can move the options files; the two option paths below are
        /// rebuilt from it on each read.
        /// </summary>
        public static string OptionsFolder = Path.Combine(Path.GetTempPath(), "CALVETIX.Tests.DataIO");

        public string ImportID => "TESTVALUES";
        public string ImportTypeName => "Test values";
        public bool IsFileBased => true;
        public string[] FileExtensions => new[] { ".tv", ".tv2" };
        public string OptionsDeclarationFilename => Path.Combine(OptionsFolder, "Options.TestValues.iof");
        public string OptionConfigurationFilename => Path.Combine(OptionsFolder, "Options.TestValues.xml");
        public List<string> OptionProfiles => new List<string> { "Default", "Short" };
        public bool HasConfigurationWizard => false;
        public uint ManufacturerId => 0;

        public event IPEmotion.ImportPluginInterface.StateChangedEventHandler StateChanged;

        /// <summary>
        /// Only names ending in ".tv" rate 100; "data.tv2" is a listed extension yet rates 0, as
        /// does any other name.
        /// </summary>
        public ushort CalculateRatingLevel(string filename) => (ushort)(filename.EndsWith(".tv") ? 100 : 0);

        public void Import(string sourceInfo, Pool dataPool, bool tryMerge, bool tryContinuousTimeChannel, string optionProfile, bool lastFileOfGroup)
        {
            DataGroup group = dataPool.CreateGroup(Path.GetFileNameWithoutExtension(sourceInfo));
            // Each line becomes one vector: "rpm;1.5;2" splits into the name "rpm" and the values
            // 1.5 and 2, and an empty line gives a vector named "" with no values.
            foreach (string[] line in File.ReadAllLines(sourceInfo).Select(l => l.Split(';')))
            {
                NumericVector vector = group.AddVector(line[0], DataType.FLOAT64);
                foreach (string value in line.Skip(1))
                {
                    // Invariant culture makes "1.5" parse the same on any machine; a field that is
                    // not a number throws FormatException, which ends the import before
                    // StateChanged is raised.
                    vector.Add(double.Parse(value, CultureInfo.InvariantCulture));
                }
            }
            StateChanged?.Invoke(this, new IPEmotion.ImportPluginInterface.StateChangedEventArgs(sourceInfo, 100));
        }
    }

    public class TestExportPlugin : IExportPlugin
    {
        public string ExportID => "TESTVALUES";
        public string ExportTypeName => "Test values";
        public bool IsFileBased => true;
        public string[] FileExtensions => new[] { ".tv" };
        public string OptionsDeclarationFilename => string.Empty;
        public string OptionConfigurationFilename => string.Empty;
        public ChannelIdentifierList ChannelList { get; set; }
        /// <summary>
        /// These setters discard their values, so an export writes every value of each vector
        /// whatever range the caller sets.
        /// </summary>
        public DateTime? AbsoluteStartTime { set { } }
        public DateTime? AbsoluteEndTime { set { } }
        public double? RelativeStartTime { set { } }
        public double? RelativeEndTime { set { } }
        public int? StartIndex { set { } }
        public int? EndIndex { set { } }
        public uint ManufacturerId => 0;

        public event IPEmotion.ExportPluginInterface.StateChangedEventHandler StateChanged;

        public void Export(string targetInfo, List<DataGroupBase> dataGroupList, bool overwriteFlag, string optionProfile)
        {
            if (File.Exists(targetInfo) && !overwriteFlag)
            {
                throw new IOException(targetInfo);
            }
            var lines = new List<string>();
            foreach (DataGroupBase group in dataGroupList)
            {
                for (var channels = group.GetEnumerator(); channels.MoveNext();)
                {
                    var vector = channels.Current as NumericVector;
                    // Non-numeric channels are skipped; a null ChannelList exports every numeric
                    // vector, otherwise only those it contains.
                    if (vector != null && (ChannelList == null || ChannelList.Contains(vector)))
                    {
                        // Builds "name;v0;v1;..." with invariant formatting: vector "rpm" holding
                        // 1.5 and 2 gives "rpm;1.5;2".
                        lines.Add(string.Join(";", new[] { vector.Name }.Concat(Enumerable.Range(0, vector.Count).Select(i => vector[i].ToString(CultureInfo.InvariantCulture)))));
                    }
                }
            }
            File.WriteAllLines(targetInfo, lines);
            StateChanged?.Invoke(this, new IPEmotion.ExportPluginInterface.StateChangedEventArgs(targetInfo, 100));
        }

        public double GetEstimatedFormatSpecificFileSizeCalculatedFromReference(Pool dataPool, double referenceData) => referenceData;

        /// <summary>
        /// Eight bytes per value, the size of the FLOAT64 values Import creates: 10 values estimate
        /// 80.
        /// </summary>
        public double GetEstimatedSizeOfDataObjectInFile(DataObject dataObject, int count) => 8 * count;
    }
}
