/*
 * Tests the file function generator. One test exports a data pool in the program's own format
 * under a .dat name and checks that the generator recognises the format, then reads a named
 * channel back. The other checks the bytes that BinaryFileWriter writes for an 8 bit output.
 */
using System.IO;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.DataIO;
using Pool = CALVETIX.IPEmotion.DataPool.DataPool;
using Signal = CALVETIX.IPEmotion.DataPool.Signal;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.DataIO;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    [Collection("ApplicationSettings")]
    public class FunctionGeneratorFileTests
    {
        /// <summary>
        /// A file generator chosen with "all supported formats" finds the program's data file by its content, whatever
        /// its extension, and loads its channels.
        /// </summary>
        [Fact]
        public void LoadsAProgramDataFileOfAnyExtension()
        {
            TestWorkspace.Open();
            // The unit converter is initialised before the export, with a path named as not
            // existing.
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            var manager = new DataIOManager();
            Pool pool = IPEmotionDataFileTests.MakePool();
            string file = Path.Combine(Path.GetTempPath(), "fgen-signal.dat");
            // The export writes the program's own format under a .dat extension, so the format
            // cannot come from the name.
            manager.ExportData("IPEMOTION", file, pool, pool.GetGroupList(), true, "Default");
            var generator = new FunctionGeneratorFile();

            // The first load filter is the one the generator is given, together with the file.
            generator.SetFileFilterName(manager.GetDataFileExtensionFilters(FileFilter.Type.LOAD)[0].Name, file);
            Pool read = FunctionGeneratorFile.ImportDataFiles(file, generator.FileFilterId, FunctionGeneratorFile.SupportedImports);

            // Although a general filter and a .dat name were given, the generator ends up with the
            // program's own format id.
            Assert.Equal("IPEMOTION", generator.FileFilterId);
            // The index and the expected name and first value both rest on the pool that MakePool
            // builds.
            var pressure = (Signal)read.GetNumericDataObject(2);
            Assert.Equal("pressure", pressure.Name);
            Assert.Equal(1.5, pressure[0]);
        }

        /// <summary>
        /// An 8 bit output gets one byte a value in the generator's stream file.
        /// </summary>
        [Fact]
        public void StreamFileOfAnInt8OutputHasOneByteAValue()
        {
            string file = Path.Combine(Path.GetTempPath(), "fgen-int8.iff");
            // Any earlier file is removed first so the bytes read below come only from this write.
            File.Delete(file);
            SignalCanDb output = new SignalCanDb(new IDServer()) { DataType = DataType.INT8 };

            BinaryFileWriter.WriteBinaryData(file, new[] { 1.0, -2.0, 3.0 }, output);

            // Each value becomes one byte in order, with -2 as its two's complement 0xFE.
            Assert.Equal(new byte[] { 0x01, 0xFE, 0x03 }, File.ReadAllBytes(file));
            File.Delete(file);
        }
    }
}
