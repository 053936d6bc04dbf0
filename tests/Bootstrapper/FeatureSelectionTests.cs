using System.IO;
using CALVETIX.Bootstrapper;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Bootstrapper
{
    public class FeatureSelectionTests
    {
        // Custom installation: the feature tree of the setup description, checked as the user picks.
        [Fact]
        public void CustomFeatureTreeFollowsTheUsersChecks()
        {
            BootstrapperConfig config = BootstrapperConfig.LoadFromFile(TestWorkspace.DataFile("BootstrapperConfig.xml"));
            config.Product.Initialize();
            FeatureType tools = config.GetFeatureById("Tools");
            FeatureType core = config.GetFeatureById("Core");
            FeatureType viewer = config.GetFeatureById("Viewer");

            Assert.True(config.HasOptionalFeatures);
            Assert.Null(tools.IsChecked);          // required Core checked, Viewer not: mixed

            viewer.IsChecked = true;
            Assert.True(tools.IsChecked);

            tools.IsChecked = false;               // a required feature stays in
            Assert.True(core.InstallState);
            Assert.False(viewer.InstallState);
        }
    }
}
