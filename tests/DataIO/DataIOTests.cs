/*
 * Drives the data import/export manager through the TESTVALUES plug-in, whose files hold one
 * channel per line as name;value;value and whose imported group takes the file's base name. Each
 * test writes its input into the temp folder and imports it into a fresh pool. The tests then
 * check the exported lines, the cut to the licensed channel count, the open-dialog filters and the
 * saving of option profiles. License delegates are registered statically, so the test that lowers
 * the count restores an unlimited one in finally.
 */
namespace CALVETIX.Tests.DataIO
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using CALVETIX.IPEmotion.DataIO;
    using CALVETIX.IPEmotion.DataPool;
    using Xunit;
    using Pool = CALVETIX.IPEmotion.DataPool.DataPool;

    /// <summary>
    /// The data import/export manager (part 015) with the test plug-in found as a plug-in file.
    /// </summary>
    public class DataIOTests
    {
        /// <summary>
        /// Overwrites any earlier file of that name in the temp folder.
        /// </summary>
        private static string WriteFile(string name, params string[] lines)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllLines(file, lines);
            return file;
        }

        private static Pool Import(string file)
        {
            var pool = new Pool();
            new DataIOManager().ImportData("TESTVALUES", file, pool, false, false, "Default");
            return pool;
        }

        [Fact]
        public void ImportsAFileThroughThePlugin()
        {
            var pool = Import(WriteFile("run7.tv", "speed;1;2.5", "rpm;800"));

            DataGroup group = pool.GetGroup(0);
            // The group is named after the file's base name, run7.
            Assert.Equal("run7", group.Name);
            var speed = (NumericVector)group.GetChannel("speed");
            Assert.Equal(new[] { 1, 2.5 }, new[] { speed[0], speed[1] });
            // Channels may differ in length: speed keeps two values, and rpm keeps one.
            Assert.Equal(2, speed.Count);
            Assert.Equal(800, ((NumericVector)group.GetChannel("rpm"))[0]);
        }

        [Fact]
        public void ExportsGroupsThroughThePlugin()
        {
            var pool = Import(WriteFile("run8.tv", "speed;1;2", "rpm;3"));
            string target = Path.Combine(Path.GetTempPath(), "run8-out.tv");

            new DataIOManager().ExportData("TESTVALUES", target, pool, pool.GetGroupList(), true, "Default");

            Assert.Equal(new[] { "speed;1;2", "rpm;3" }, File.ReadAllLines(target));
            // Exporting clears the pool's modified flag.
            Assert.False(pool.IsModified);
        }

        [Fact]
        public void ExportIsCutToTheLicensedChannelCount()
        {
            var pool = Import(WriteFile("run9.tv", "a;1", "b;2", "c;3"));
            string target = Path.Combine(Path.GetTempPath(), "run9-out.tv");
            // The first delegate gives the licensed channel count, 2 here, so only the first two
            // channels, a and b, are written.
            DataIOManager.RegisterLicenseDelegates(() => 2, id => true, id => true);
            try
            {
                new DataIOManager().ExportData("TESTVALUES", target, pool, pool.GetGroupList(), true, "Default");
            }
            finally
            {
                // Restored even if the export throws, because the static registration outlasts
                // this test.
                DataIOManager.RegisterLicenseDelegates(() => int.MaxValue, id => true, id => true);
            }

            Assert.Equal(new[] { "a;1", "b;2" }, File.ReadAllLines(target));
        }

        [Fact]
        public void OpenDialogFiltersListThePluginExtensionsAndProfiles()
        {
            List<FileFilter> filters = new DataIOManager().GetDataFileExtensionFilters(FileFilter.Type.LOAD);

            // The program's own data-file plug-in (stubs/DataFilePlugins) stands beside it too.
            Assert.Equal(new[] { "*.iad;*.xra;*.tv;*.tv2", "*.iad;*.xra", "*.tv;*.tv2", "*.tv;*.tv2" }, filters.Select(f => f.Extension));
            // The first, combined filter is skipped; the TESTVALUES plug-in appears twice with the
            // same extensions, once as Test values and once under its option profile Short.
            Assert.Equal(new[] { "IPEmotion data", "Test values", "Short" }, filters.Skip(1).Select(f => f.OptionProfileOrName));
        }

        [Fact]
        public void OpenDialogFiltersAreEmptyWhenNoAllowedFormatIsInstalled()
        {
            // Only the listed formats count, so a list naming none that is installed gives no
            // filters, not even the combined one.
            Assert.Empty(new DataIOManager().GetDataFileExtensionFilters(FileFilter.Type.LOAD, new[] { "NOFORMAT" }));
        }

        [Fact]
        public void OptionProfilesAreSavedAndReadBack()
        {
            Directory.CreateDirectory(TestImportPlugin.OptionsFolder);
            // Declares a single integer option, SkipLines, whose default is 0.
            File.WriteAllText(new TestImportPlugin().OptionsDeclarationFilename,
                "<TestValues><OptionArray><Option><Name>SkipLines</Name><Caption>Skip lines</Caption><Type>Integer</Type>" +
                "<Description>Lines to skip</Description><DefaultValue>0</DefaultValue></Option></OptionArray></TestValues>");
            // Removes settings saved by earlier runs so the fresh info starts at the declared
            // default.
            File.Delete(new TestImportPlugin().OptionConfigurationFilename);
            var info = new DataPluginInfo("TESTVALUES", new DataIOManager(), DataPluginType.Import);
            info.Options.Single().Value = 3L;

            // Saving under "Short" leaves a new info at the default 0 until that profile is read
            // back.
            info.SaveOptions("Short");
            info = new DataPluginInfo("TESTVALUES", new DataIOManager(), DataPluginType.Import);
            Assert.Equal(0L, info.Options.Single().Value);
            info.ReadOptionsSettings("Short");
            Assert.Equal(3L, info.Options.Single().Value);
        }
    }
}
