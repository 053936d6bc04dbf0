/*
 * Gives FlexRayImport an XML file that is not FIBEX. It expects the import to find no cluster and
 * to leave its channel and message collections empty. The file is deleted before the asserts run.
 */
using System.IO;
using CALVETIX.Import.FibexImporter;
using Xunit;

namespace CALVETIX.Tests.AcquisitionBase
{
    public class FlexRayImportTests
    {
        [Fact]
        public void FileThatIsNotFibexGivesNoClusterAndNoMessages()
        {
            string file = Path.Combine(Path.GetTempPath(), "not-fibex.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\"?><NETWORK><BUS NAME=\"A\"/></NETWORK>");
            var import = new FlexRayImport();
            import.ReadFromFile(file);
            File.Delete(file);

            Assert.Null(import.Cluster);
            Assert.Empty(import.Channels);
            Assert.Empty(import.FibexMessageMap);
        }
    }
}
