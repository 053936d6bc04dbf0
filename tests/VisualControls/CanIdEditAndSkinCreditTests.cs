/*
 * Two WinForms tests. The first shows an IPECanIdEdit on a form, sets an extended value, then a
 * standard one, and checks that out-of-range typed text yields the range error. The second
 * registers skin assemblies inside a separate AppDomain and reads the results back through that
 * domain's data slots.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using DevExpress.UserSkins;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class CanIdEditAndSkinCreditTests
    {
        [Fact]
        public void StandardIdAfterAnExtendedOneStaysStandard()
        {
            using (var host = new Form { Size = new Size(300, 100) })
            {
                var edit = new IPECanIdEdit();
                host.Controls.Add(edit);
                host.Show();
                Ui.DoEvents();

                // A value with the top bit set is stored and read back unchanged.
                edit.Value = 0x80000123;
                Assert.Equal(0x80000123u, edit.Value);
                // After the extended value, 0x7FF, the upper end of the allowed range in the error
                // text, comes back exactly as given.
                edit.Value = 0x7FF;
                Assert.Equal(0x7FFu, edit.Value);

                // 4000 does not fit in a standard identifier.
                edit.Text = "4000";
                // 4000 is above 0x7FF whether it is read as decimal 4000 or as 0x4000, so the
                // range message appears.
                Assert.Equal("The ID value is invalid. Allowed range is 0x000 to 0x7FF. Please refer to the tool tip help.", edit.ErrorText);
            }
        }

        [Fact]
        public void EachSkinAssemblyIsCreditedWithItsOwnSkinsOnly()
        {
            // The skin manager is global to a domain: a domain of its own gives this case a fresh one.
            AppDomain domain = AppDomain.CreateDomain("skins", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The callback runs inside the other domain, so its results come back only through
                // SetData and GetData.
                domain.DoCallBack(AddDarkBlueSkins);
                // Six names in registration order: the second registration of the Grey assembly
                // adds no duplicate.
                Assert.Equal(new[] { "CALVETIX-DarkBlue-Skin", "QUANONIA", "CALVETIX-Bright-Skin", "CALVETIX-Grey-Skin", "CALVETIX-Black-Skin", "CALVETIX-LightBlue-Skin" },
                    (string[])domain.GetData("supported"));
                Assert.Null(domain.GetData("assembly"));
            }
            finally
            {
                // Unloading in finally discards the domain and the skin registrations made in it,
                // even when an assertion fails.
                AppDomain.Unload(domain);
            }
        }

        private static void AddDarkBlueSkins()
        {
            var lookAndFeel = new RALVAZADefaultLookAndFeel();
            foreach (var assembly in LookAndFeelTests.SkinAssemblies)
            {
                lookAndFeel.AddSkinAssembly(assembly);
            }
            lookAndFeel.AddSkinAssembly(typeof(CALVETIXGrey).Assembly);
            // ToArray turns the skin names into a string array, which can be passed out of the
            // domain through SetData.
            AppDomain.CurrentDomain.SetData("supported", lookAndFeel.SupportedSkins.ToArray());
            // The ?. operator stores null when no current skin assembly is set, and the test
            // expects exactly that.
            AppDomain.CurrentDomain.SetData("assembly", lookAndFeel.CurrentSkinAssembly?.FullName);
        }
    }
}
