using System.Linq;
using System.Reflection;
using CALVETIX.Visual.Controls;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class LookAndFeelTests
    {
        internal static readonly Assembly[] SkinAssemblies =
        {
            typeof(CALVETIXDarkBlue).Assembly, typeof(QUANONIA).Assembly, typeof(CALVETIXBright).Assembly,
            typeof(CALVETIXGrey).Assembly, typeof(CALVETIXBlack).Assembly, typeof(CALVETIXLightBlue).Assembly,
        };

        [Fact]
        public void LookAndFeelRegistersSkinsAndAppliesChosenOne()
        {
            var lookAndFeel = new RALVAZADefaultLookAndFeel();
            foreach (var assembly in SkinAssemblies)
            {
                lookAndFeel.AddSkinAssembly(assembly);
            }
            // A second registration changes nothing.
            lookAndFeel.AddSkinAssembly(typeof(CALVETIXGrey).Assembly);

            // The skins each assembly brings are checked in a domain of their own (CanIdEditAndSkinCreditTests): the
            // skin manager is global, and dialogs register skin assemblies too.
            Assert.Equal(SkinAssemblies, lookAndFeel.SkinAssemblies);

            int changes = 0;
            UserLookAndFeel.Default.StyleChanged += (s, e) => changes++;
            try
            {
                lookAndFeel.LookAndFeel.SetSkinStyle("CALVETIX-Grey-Skin");
                Assert.True(changes > 0);
                Assert.Same(typeof(CALVETIXGrey).Assembly, lookAndFeel.CurrentSkinAssembly);

                // A form that follows the default look and feel gets the chosen skin.
                using (var form = new IPEForm())
                {
                    Assert.Equal("CALVETIX-Grey-Skin", form.LookAndFeel.ActiveSkinName);
                    Assert.Equal("CALVETIX-Grey-Skin", CommonSkins.GetSkin(form.LookAndFeel).Name);
                }
            }
            finally
            {
                lookAndFeel.LookAndFeel.SetSkinStyle(SkinManager.DefaultSkinName);
            }
            Assert.NotSame(typeof(CALVETIXGrey).Assembly, lookAndFeel.CurrentSkinAssembly);
        }
    }
}
