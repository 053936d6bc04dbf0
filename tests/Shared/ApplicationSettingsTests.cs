/*
 * Checks the static application settings started from the shared test workspace: paths, version
 * name, trace log and saving on exit. Also checks the missing-workspace error, version string
 * comparison and sorting, and a standalone CommonSettings round trip.
 */
using System.IO;
using System.Xml;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using Xunit;

namespace CALVETIX.Tests.Shared
{
    [Collection("ApplicationSettings")]
    public class ApplicationSettingsTests
    {
        [Fact]
        public void StartsFromWorkspaceFileAndSavesOnExit()
        {
            // ApplicationDataPath equals the workspace folder because TestWorkspace writes that
            // folder as XmlPath in Workspace.bin.
            string folder = TestWorkspace.Open();

            Assert.Equal(folder, ApplicationSettings.ApplicationDataPath);
            // The expected name matches the major 2, minor 1 version written into Workspace.bin.
            Assert.Equal("V02.01.00", ApplicationSettings.ProductVersionName);
            Assert.True(File.Exists(folder + "Trace" + Path.DirectorySeparatorChar + "Trace.log"));

            ApplicationSettings.MakeEntry("Test", "started", "yes");
            // Exit writes the settings, so the entry made just before must appear in the settings
            // file.
            ApplicationSettings.Exit();
            Assert.Contains("<started>yes</started>", File.ReadAllText(ApplicationSettings.SettingsFile));
        }

        [Fact]
        public void MissingWorkspaceFileIsReportedWithItsName()
        {
            // The thrown RuntimeException must name the missing file in its Details.
            var e = Assert.Throws<RuntimeException>(() => new WorkspaceBinFile().SetWorkspaceFile(Path.GetTempPath(), "missing.bin"));
            Assert.Contains("missing.bin", e.Details);
        }

        [Theory]
        [InlineData("2.10.1", "2.9.5", 3)]
        [InlineData("V1.2.3.4", "1.2.3.5", -1)]
        [InlineData("3.0", "3.0.0.0", 0)]
        public void VersionStringsCompareByFirstDifferingPart(string version1, string version2, int expected)
        {
            Assert.Equal(expected, ApplicationSettings.CompareVersionStrings(version1, version2));
        }

        [Fact]
        public void VersionStringsSortNewestFirst()
        {
            // Parts compare as numbers, not text: 10 ranks above 9 and 2.10 above 2.9, with the
            // newest first.
            Assert.Equal(new[] { "10.0.1", "9.9", "2.10", "2.9" }, ApplicationSettings.SortVersionStrings(new[] { "2.9", "10.0.1", "2.10", "9.9" }));
        }

        [Fact]
        public void SettingsEntriesAreMadeReadDeletedAndSaved()
        {
            string file = Path.GetTempFileName();
            var settings = new CommonSettings();
            settings.MakeEntry("Group", "count", 42);
            settings.MakeEntry("Group", "name", "probe");
            // The name is deleted before saving, so the loaded settings must fall back to the
            // default "none" and report no such entry.
            settings.DeleteEntry("Group", "name");
            settings.Save(file, Formatting.Indented);

            var loaded = new CommonSettings();
            loaded.Load(file);
            Assert.Equal(42, loaded.GetIntEntry("Group", "count", 0));
            Assert.Equal("none", loaded.GetEntry("Group", "name", "none"));
            Assert.False(loaded.HasEntry("Group", "name"));
        }
    }
}
