/*
 * Checks how plug-in descriptions load and how their parameters behave. A description packed in a
 * password-protected zip must load only when the zip password equals the one computed from the
 * first four characters of the type ID. File and float parameters must round-trip and harmonize,
 * and the 8- and 16-bit no-value defaults and type ID validation are checked against fixed data.
 * The tests that touch the static application settings call TestWorkspace.Open before writing or
 * loading plug-in files, and the class sits in the ApplicationSettings collection so xUnit does
 * not run it in parallel with other classes of that collection.
 */
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using Ionic.Zip;
using Xunit;

namespace CALVETIX.Tests.MalPool
{
    [Collection("ApplicationSettings")]
    public class MalPoolTests
    {
        /// <summary>
        /// Returns a unique temp folder path with a trailing separator, so callers append file
        /// names by plain concatenation; nothing is created on disk here.
        /// </summary>
        private static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DescriptionLoadsFromItsZipOnlyWithTheComputedPassword(bool rightPassword)
        {
            TestWorkspace.Open();
            string folder = NewFolder();
            // PlugInFiles.Write puts MAL.IMD and Main.IMT into the folder and returns the type ID,
            // and the loader's password is computed from that ID's first four characters.
            string typeId = PlugInFiles.Write(folder, "8DTA", "LOGGER01");
            string password = MalDescription.CalcPasswordFromCode(typeId.Substring(0, 4));
            using (ZipFile zip = new ZipFile())
            {
                // In the false case the zip gets the right password plus one extra character,
                // while the loader below is still handed the right one, so the load must fail.
                zip.Password = rightPassword ? password : password + "x";
                zip.AddFile(folder + "MAL.IMD", "");
                zip.AddFile(folder + "Main.IMT", "");
                zip.Save(folder + "MAL.IMZ");
            }
            // The loose files are removed so that the description can only come from MAL.IMZ.
            File.Delete(folder + "MAL.IMD");
            File.Delete(folder + "Main.IMT");

            MalDescription loaded;
            bool result = new MalSetup().LoadMalDescription(new DirectoryInfo(folder), folder, password, new List<MalUiTab>(), true, out loaded, true);

            Assert.Equal(rightPassword, result);
            // The out value is only checked after a successful load, and the caption check proves
            // the template inside the zip was read as well as the description.
            if (rightPassword)
            {
                Assert.Equal(typeId, loaded.TypeId);
                Assert.Equal("Reset device", loaded.MainTemplate.FindFunction("Reset").Caption);
            }
        }

        [Fact]
        public void DescriptionSavedZippedLoadsWithTheLoadersPassword()
        {
            TestWorkspace.Open();
            string folder = NewFolder();
            // No zip is built in this test, so the files PlugInFiles.Write leaves with its last
            // argument true must already be readable with the computed password.
            string typeId = PlugInFiles.Write(folder, "8DTA", "LOGGER02", true);

            MalDescription loaded;
            Assert.True(new MalSetup().LoadMalDescription(new DirectoryInfo(folder), folder, MalDescription.CalcPasswordFromCode(typeId.Substring(0, 4)), new List<MalUiTab>(), true, out loaded, true));
            Assert.Equal(typeId, loaded.TypeId);
        }

        [Fact]
        public void FileParameterIsWrittenAndReadWithItsFilter()
        {
            // The folder is created here because template.Save writes into it, and this test opens
            // no workspace.
            string folder = NewFolder();
            Directory.CreateDirectory(folder);
            MalTemplate template = new MalTemplate();
            template.TypeName = "Logger";
            MalParameterList parameters = new MalParameterList();
            MalParameterFile parameter = new MalParameterFile();
            parameter.Name = "LogFile";
            parameter.Filter = "*.csv";
            parameter.InitValue = "log.csv";
            parameters.AddChild(parameter);
            template.AddChild(parameters);
            template.Save(folder);

            // The file name follows the TypeName given above, and after reading the template runs
            // Init and then BuildRuntimeData before the parameter is looked up.
            MalTemplate read = (MalTemplate)new XmlModelReader(folder + "Logger.IMT", MalTemplate.ModelVersion).Read(MalPoolObject.Factory);
            read.Init(new MalDescription());
            read.BuildRuntimeData(new MalClassList());
            MalParameterFile readParameter = (MalParameterFile)read.FindParameter("LogFile");

            Assert.Equal("*.csv", readParameter.Filter);
            Assert.Equal("log.csv", readParameter.InitValue);
            // Harmonize reports true while the filters agree, and it reports false once the
            // original's filter is changed to *.txt.
            Assert.True(readParameter.Harmonize(parameter, null));
            parameter.Filter = "*.txt";
            Assert.False(readParameter.Harmonize(parameter, null));
        }

        [Fact]
        public void HarmonizedFloatRangeIsNarrowedToTheOtherRange()
        {
            MalParameterFloat harmonized = new MalParameterFloat();
            harmonized.MinValue = 0;
            harmonized.MaxValue = 100;
            MalParameterFloat other = new MalParameterFloat();
            other.MinValue = 10;
            other.MaxValue = 50;

            // Harmonizing 0..100 with 10..50 leaves both parameters at the overlap 10..50 and
            // reports the change as true.
            Assert.True(harmonized.Harmonize(other, null));
            Assert.Equal(new[] { 10f, 50f }, new[] { harmonized.MinValue, harmonized.MaxValue });
            Assert.Equal(new[] { 10f, 50f }, new[] { other.MinValue, other.MaxValue });
        }

        [Theory]
        [InlineData(DataType.INT8, new byte[] { 0x80 })]
        [InlineData(DataType.U_INT8, new byte[] { 0x00 })]
        [InlineData(DataType.INT16, new byte[] { 0x00, 0x80 })]
        [InlineData(DataType.U_INT16, new byte[] { 0x00, 0x00 })]
        public void EightAndSixteenBitNoValueDefaultIsTheTypesMinimum(DataType dataType, byte[] noValue)
        {
            // Each expected value is the type's minimum in little-endian bytes: INT8 -128 is 0x80,
            // INT16 -32768 is 0x00 0x80, and the unsigned minimums are zero.
            Assert.Equal(noValue, new MalDataType { DataType = dataType }.NoValueValue);
        }

        [Theory]
        [InlineData("8DTA", "LOGGER01", null, true)]
        [InlineData("8DTA", "LOGGER01", "0000", false)]
        [InlineData("3MSI", "LOGGER01", null, false)]
        [InlineData("8DTa", "LOGGER01", null, false)]
        public void TypeIdNeedsChecksumAndAllowedMaker(string maker, string product, string userField, bool valid)
        {
            // Overwriting characters 14 to 17 with 0000 must make the ID invalid, and so must the
            // other maker code and the lowercase letter in the maker code.
            string typeId = MalDescription.GetTypeIdFromCode(maker, product);
            if (userField != null)
                typeId = typeId.Substring(0, 14) + userField + typeId.Substring(18);

            Assert.Equal(valid, MalDescription.IsValidMalTypeId(typeId));
        }
    }
}
