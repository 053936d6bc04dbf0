/*
 * Builds a small pool, exports it as an .iad file through the IPEMOTION plug-in, reads the file
 * into an empty pool and compares both pools through a text description. MakePool and Describe are
 * internal so that other tests can build and compare pools the same way.
 */
namespace CALVETIX.Tests.DataIO
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using CALVETIX.IPEmotion.DataIO;
    using CALVETIX.IPEmotion.DataPool;
    using CALVETIX.Shared.Types;
    using Xunit;
    using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

    /// <summary>
    /// The program's own data files (format "IPEMOTION"), written and read by the data-file plug-ins that the build
    /// puts beside the data manager (part 015).
    /// </summary>
    public class IPEmotionDataFileTests
    {
        /// <summary>Two groups, three channels, a group parameter.</summary>
        internal static Pool MakePool(bool withParameter = true)
        {
            // Engine gets the optional Driver parameter and two channels: speed with its own time
            // axis and gear as a bare INT16 vector; Brake holds FLOAT32 pressure on a one-point
            // time axis.
            var pool = new Pool();
            DataGroup engine = pool.CreateGroup("Engine");
            if (withParameter)
            {
                engine.UserPropertyList.Add("Driver", "Anna");
            }
            Signal speed = engine.AddSignal(new NumericVector(new[] { 0, 0.5, 1 }), new NumericVector(new[] { 10, 12.5, 15 }) { Name = "speed" });
            speed.Unit = "km/h";
            speed.X.Unit = "s";
            NumericVector gear = engine.AddVector("gear", DataType.INT16);
            gear.Unit = "-";
            gear.Add(1);
            gear.Add(2);
            var pressure = new NumericVector(DataType.FLOAT32) { Name = "pressure", Unit = "bar" };
            pressure.Add(1.5);
            pool.CreateGroup("Brake").AddSignal(new NumericVector(new[] { 0.0 }) { Unit = "s" }, pressure);
            return pool;
        }

        /// <summary>Each group with its parameters, then each channel with its unit, data type, time axis and values.</summary>
        internal static List<string> Describe(Pool pool)
        {
            // Invariant culture keeps the decimal point fixed, so 12.5 never prints as 12,5.
            string Values(NumericVector vector) => string.Join(" ", Enumerable.Range(0, vector.Count).Select(i => vector[i].ToString(CultureInfo.InvariantCulture)));
            var lines = new List<string>();
            foreach (DataGroup group in pool)
            {
                lines.Add(group.Name + string.Concat(group.UserPropertyList.Select(p => " " + p.Key + "=" + p.Value)));
                foreach (DataObject channel in group)
                {
                    var signal = channel as Signal;
                    // A signal is described by its Y vector; a bare vector is its own values, and
                    // its axis field stays empty.
                    NumericVector values = signal?.Y ?? (NumericVector)channel;
                    // Joins name, unit, data type, axis unit with axis values, and values; e.g.
                    // speed gives "speed|km/h|FLOAT64|s 0 0.5 1|10 12.5 15".
                    lines.Add(string.Join("|", channel.Name, channel.Unit, values.DataFormatType, signal == null ? "" : signal.X.Unit + " " + Values(signal.X), Values(values)));
                }
            }
            return lines;
        }

        [Fact]
        public void ExportThenImportGivesThePoolBack()
        {
            var manager = new DataIOManager();
            Pool pool = MakePool();
            DataObject speed = pool.GetGroupList()[0].GetChannel("speed");
            // The comment mixes a tab, CR LF and a backslash to check that the file keeps such
            // characters intact.
            speed.Comment = "front\taxle\r\nC:\\new";
            string file = Path.Combine(Path.GetTempPath(), "roundtrip.iad");

            manager.ExportData("IPEMOTION", file, pool, pool.GetGroupList(), true, "Default");
            var read = new Pool();
            manager.ImportData("IPEMOTION", file, read, false, false, "Default");

            Assert.Equal(new[]
            {
                "Engine Driver=Anna",
                "speed|km/h|FLOAT64|s 0 0.5 1|10 12.5 15",
                "gear|-|INT16||1 2",
                "Brake",
                "pressure|bar|FLOAT32|s 0|1.5",
            }, Describe(read));
            // Besides the fixed expectation, the read pool must describe exactly like the source,
            // data types included.
            Assert.Equal(Describe(pool), Describe(read));
            Assert.Equal(speed.Comment, read.GetGroupList()[0].GetChannel("speed").Comment);
            // The same name and extensions are offered both for opening and for saving.
            Assert.Contains(manager.GetDataFileExtensionFilters(FileFilter.Type.LOAD), f => f.Name == "IPEmotion data" && f.Extension == "*.iad;*.xra");
            Assert.Contains(manager.GetDataFileExtensionFilters(FileFilter.Type.SAVE), f => f.Name == "IPEmotion data" && f.Extension == "*.iad;*.xra");
        }
    }
}
