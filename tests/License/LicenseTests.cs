/*
 * Checks the unlicensed edition's plug-in rules. With two plug-ins of one maker in the pool, only
 * one connection becomes active and none gets a license code. The maker code alone decides whether
 * a plug-in is allowed and whether registration is forced.
 */
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.License;
using CALVETIX.Tests.MalPool;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.License
{
    /// <summary>
    /// Sharing the ApplicationSettings collection keeps these tests from running in parallel with
    /// others in that collection.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class LicenseTests
    {
        [Fact]
        public void WithoutLicenceTheLiteEditionActivatesOnePlugIn()
        {
            string pool = TestWorkspace.OpenWithoutPlugIns();
            // Two plug-in folders, A and B, with the same maker and different products.
            PlugInFiles.Write(pool + "A" + Path.DirectorySeparatorChar, "8DTA", "LOGGER01");
            PlugInFiles.Write(pool + "B" + Path.DirectorySeparatorChar, "8DTA", "LOGGER02");

            MalSetup setup = new MalSetup();
            // Afterwards the connection list holds both plug-ins, as the count of 2 shows.
            setup.SyncWithDatabase(true, true);

            Assert.Equal(IPEmotionVersionType.Lite, IPEmotionLicense.VersionType);
            Assert.Equal(2, setup.ConnectionList.Count);
            Assert.Single(setup.ConnectionList.Cast<MalConnection>(), c => c.Active);
            Assert.All(setup.ConnectionList.Cast<MalConnection>(), c => Assert.Equal(0u, c.LicenseCode));
        }

        [Theory]
        [InlineData("8DTA", true, false)]
        [InlineData("5CSM", false, true)]
        [InlineData("Test", false, false)]
        public void WithoutLicencePlugInsOfBlockedMakersAreRefused(string maker, bool allowed, bool registrationForced)
        {
            MalDescription description = new MalDescription();
            description.TypeId = MalDescription.GetTypeIdFromCode(maker, "LOGGER01");

            Assert.Equal(allowed, description.IsPlugInAllowed());
            Assert.Equal(registrationForced, description.IsRegistrationForced());
        }
    }
}
