/*
 * Creates the raw-import plug-in's Options for a profile name after writing a settings file with
 * two profiles. It then reads BasedOnMappedFile through reflection. A null profile reads Default,
 * whose False gives false. The test expects true for "Numeric" and for "Missing", a name that has
 * no profile in the file.
 */
using System;
using System.IO;
using System.Reflection;
using CALVETIX.Shared;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.RawImport
{
    /// <summary>
    /// Options is internal to the plug-in assembly, so it is reached by reflection as a host would.
    /// </summary>
    [Collection("ApplicationSettings")]
    public class OptionsTests
    {
        [Theory]
        [InlineData(null, false)]
        [InlineData("Numeric", true)]
        [InlineData("Missing", true)]
        public void ProfileFromPluginSettingsDecidesMappedFileImport(string profile, bool expected)
        {
            TestWorkspace.Open();
            // The file name combines "Options" with the plug-in name and lives in the
            // DataPluginSettings data folder.
            File.WriteAllText(ApplicationSettings.GetApplicationDataDirectory("DataPluginSettings") + "Options.ChameleonRawImport.xml",
                "<ChameleonRawImport><OptionProfiles><Default><BasedOnMappedFile>False</BasedOnMappedFile></Default>" +
                "<Numeric><BasedOnMappedFile>0</BasedOnMappedFile></Numeric></OptionProfiles></ChameleonRawImport>");
            Type type = Assembly.Load("ChameleonRawImport").GetType("ChameleonRawImport.Options");

            // The constructor is not public, so the NonPublic binding flag is needed. The profile
            // name is the only argument.
            object options = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { profile }, null);

            Assert.Equal(expected, (bool)type.GetProperty("BasedOnMappedFile", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(options));
        }
    }
}
