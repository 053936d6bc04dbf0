/*
 * Round trip tests for acquisition configuration files. Save writes a configuration as XML with
 * the current model version. Load reads it back, copies the reader's version, gives ids and
 * initialises it after load, in that order. One test checks that signal settings of a hardware
 * tree survive. The other checks that loading refuses a configuration holding a storage group the
 * licence does not allow.
 */
using System;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModelNodes
{
    public class ConfigurationFileTests : IDisposable
    {
        private const int Version = AcquisitionConfiguration.ModelVersion;
        /// <summary>
        /// A GUID name gives each test instance a file of its own.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".iac");

        /// <summary>
        /// xUnit calls this after each test, so every test's file is removed.
        /// </summary>
        public void Dispose()
        {
            File.Delete(file);
        }

        private void Save(AcquisitionConfiguration configuration)
        {
            XmlModelWriter writer = new XmlModelWriter(file, DocumentType.AcquisitionConfiguration, Version);
            writer.Write(configuration);
            writer.Close();
        }

        /// <summary>Opens the file as the acquisition document does: read, give ids, initialise after load.</summary>
        private AcquisitionConfiguration Load()
        {
            XmlModelReader reader = new XmlModelReader(file, Version);
            AcquisitionConfiguration configuration = (AcquisitionConfiguration)reader.Read(AcquisitionConfiguration.Factory);
            // The version read from the file is set before ids are given and before InitAfterLoad
            // runs.
            configuration.Version = reader.Version;
            configuration.InitId(new IDServer());
            configuration.InitAfterLoad();
            return configuration;
        }

        [Fact]
        public void SavedHardwareConfigurationReadsBack()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            SignalCanDb signal = ConfigurationTreeTests.BuildHardwareTree(configuration, new IDServer());
            signal.DisplayMin = -50;
            // Stored as raw bytes. The final assertion compares the string the signal derives from
            // them, so it depends on the conversion that BuildHardwareTree sets up.
            signal.StartValue = new byte[] { 0xE8, 0x03 };
            Save(configuration);

            AcquisitionConfiguration loaded = Load();
            SignalCanDb read = loaded.HardwareConfiguration.GetChildListWithType(typeof(SignalCanDb), true).Cast<SignalCanDb>().Single();

            Assert.Equal("Speed", read.Name);
            Assert.Equal(DataType.U_INT16, read.DataType);
            Assert.Equal(100.0, read.SamplingRate);
            Assert.Equal(-50.0, read.DisplayMin);
            // Both sides are formatted with F2 in the current culture, so the comparison does not
            // depend on the decimal separator.
            Assert.Equal((-90.0).ToString("F2"), read.StartValueString);
        }

        [Fact]
        public void ConfigurationWithMoreStorageGroupsThanLicensedIsRefused()
        {
            AcquisitionConfiguration configuration = new AcquisitionConfiguration();
            configuration.Initialize();
            // The group is added with AddChild directly, since AddNewStorageGroup refuses without
            // a licence.
            configuration.StorageConfiguration.AddChild(new StorageGroup(new IDServer()));
            Save(configuration);

            // The refusal comes while loading, not while saving.
            Assert.Throws<UserOperationInvalidException>(() => Load());
        }
    }
}
