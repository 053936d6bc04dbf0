/*
 * Checks the generic XML settings handler: a typed object saved to a file reads back with the same
 * field values, and reading a file that was never written throws.
 */
using System;
using System.IO;
using CALVETIX.Shared.Base;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    /// <summary>
    /// Plain payload with two public fields, used as the typed settings.
    /// </summary>
    public class SampleSettings
    {
        public string Name;
        public int Count;
    }

    public class XmlSettingsTests
    {
        [Fact]
        public void TypedSettingsSaveAndLoad()
        {
            // A unique path keeps runs apart. The finally block deletes it even when an assert
            // fails.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                var handler = new XmlSettingsHandler<SampleSettings>(path);
                handler.SaveSettings(new SampleSettings { Name = "Bus 1", Count = 3 });
                var read = handler.ReadSettings();
                Assert.Equal("Bus 1", read.Name);
                Assert.Equal(3, read.Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingSettingsFileIsReported()
        {
            var handler = new XmlSettingsHandler<SampleSettings>(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml"));
            // The handler reports the missing file as an ApplicationException rather than a file
            // exception.
            var e = Assert.Throws<ApplicationException>(() => handler.ReadSettings());
            Assert.StartsWith("Error loading the settings", e.Message);
        }
    }
}
