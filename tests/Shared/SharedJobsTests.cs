/*
 * Checks helpers from the shared library. It covers the field command list and its formatted text,
 * extracting entries by extension from a password-protected zip and deleting the extracted copies,
 * and the script recorder, which raises its event only while active.
 */
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared;
using Ionic.Zip;
using Xunit;

namespace CALVETIX.Tests.Shared
{
    [Collection("ApplicationSettings")]
    public class SharedJobsTests
    {
        [Fact]
        public void FieldCommandListHasTheCommandsInMenuOrder()
        {
            var commands = FieldCommandList.GetFieldCommandList();
            // Seven commands are expected, DATETIME first. It is formatted as "%DATETIME;" plus
            // the format plus "%".
            Assert.Equal(7, commands.Count);
            var first = (FieldCommand)commands[0];
            Assert.Equal(FieldCommandType.DATETIME, first.CommandType);
            Assert.Equal("%DATETIME;yyyy-MM-dd%", first.GetFieldCommandFormatted("yyyy-MM-dd"));
        }

        [Fact]
        public void ZippedFilesAreExtractedWithPassword()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string zipFile = Path.Combine(folder, "data.zip");
            // The archive gets one .txt entry with a random name and one .dat entry, both under
            // the same password.
            using (var zip = new ZipFile(zipFile))
            {
                zip.Password = "<ZIP_PASSWORD>";
                zip.AddEntry(Path.GetRandomFileName() + ".txt", "content");
                zip.AddEntry("other.dat", "x");
                zip.Save();
            }

            // With ".7z" as the archive extension nothing is extracted from this .zip. With ".zip"
            // only the .txt entry is extracted, to a file whose path is returned.
            Assert.Empty(ZipFileHelper.ExtractZippedFiles(zipFile, ".7z", ".txt", "<ZIP_PASSWORD>"));
            List<string> files = ZipFileHelper.ExtractZippedFiles(zipFile, ".zip", ".txt", "<ZIP_PASSWORD>");
            Assert.Equal("content", File.ReadAllText(Assert.Single(files)));
            // Deletes the extracted copies; the list keeps their paths, which lets the next line
            // check the file is gone.
            ZipFileHelper.RemoveTempraryFiles(files);
            Assert.False(File.Exists(files[0]));
        }

        [Fact]
        public void ScriptRecorderRecordsWhileActiveOnly()
        {
            var recorded = new List<string>();
            AddScriptCodeEventHandler handler = (sender, e) => recorded.Add(e.ScriptCode);
            // The event and the active flag are static, so the handler is removed in finally to
            // keep it from collecting code in other tests.
            ScriptRecorder.ScriptCodeAdded += handler;
            try
            {
                ScriptRecorder.RecorderActive = true;
                ScriptRecorder.AddScriptCode("Signal.Active = True");
                ScriptRecorder.RecorderActive = false;
                ScriptRecorder.AddScriptCode("Signal.Active = False");
            }
            finally
            {
                ScriptRecorder.ScriptCodeAdded -= handler;
            }
            // Only the code added while RecorderActive was true reaches the handler.
            Assert.Equal(new[] { "Signal.Active = True" }, recorded);
        }
    }
}
