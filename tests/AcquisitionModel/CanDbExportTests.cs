using System;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    public class CanDbExportTests
    {
        /// <summary>The CAN database writer is a stand-in that refuses every format.</summary>
        [Fact]
        public void FailedCanDbExportNamesTheFormatAndLeavesNoFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dbc");

            string message = new MalConnectorCan(new IDServer()).ExportToCanDb(file);

            Assert.Contains(".dbc", message);
            Assert.DoesNotContain("{0}", message);
            Assert.False(File.Exists(file));
        }
    }
}
