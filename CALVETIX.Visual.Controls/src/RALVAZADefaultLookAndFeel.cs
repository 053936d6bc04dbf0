using System;
using System.Collections.Generic;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;


namespace CALVETIX.Visual.Controls
{

    /// <summary>
    /// Provides all available skins as well as the currently selected skin in CALVETIX Visual
    /// </summary>
    public class RALVAZADefaultLookAndFeel : DefaultLookAndFeel
    {

        #region Members

        /// <summary>
        /// Holds one entry per distinct registered assembly; each entry owns the skin names first
        /// reported after that assembly was registered.
        /// </summary>
        private readonly List<RALVAZASkinAssembly> skinAssemblies = new List<RALVAZASkinAssembly>();

        /// <summary>
        /// Several application skins share one HUD skin, e.g. both "QUANONIA" and
        /// "CALVETIX-LightBlue-Skin" map to "HUD-Blue". Keys are matched case-sensitively.
        /// </summary>
        private static readonly Dictionary<string, string> HudSkinMapping =
            new Dictionary<string, string>
            {
                {"QUANONIA", "HUD-Blue"},
                {"CALVETIX-DarkBlue-Skin", "HUD-DarkBlue"},
                {"CALVETIX-Black-Skin", "HUD-Black"},
                {"CALVETIX-LightBlue-Skin", "HUD-Blue" },
                {"CALVETIX-Grey-Skin", "HUD-Black" },
                {"CALVETIX-Bright-Skin", "CALVETIX-Bright-Skin" },
            };

        #endregion

        #region Constructors

        /// <summary>
        /// Constructes a new skin provider.
        /// </summary>
        public RALVAZADefaultLookAndFeel()
        {
        }

        /// <summary>
        /// Initializes a new skin provider with the given container.
        /// </summary>
        /// <param name="container">The container to which the new skin provider should be added.</param>
        public RALVAZADefaultLookAndFeel(System.ComponentModel.IContainer container)
            : base(container)
        {
        }

        #endregion

        #region New Member

        /// <summary>
        /// The container this skin provider was added to.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.ComponentModel.IContainer Container
        {
            get
            {
                return base.Container;
            }
        }

        /// <summary>
        /// The site of this skin provider.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.ComponentModel.ISite Site
        {
            get
            {
                return base.Site;
            }
            set
            {
                base.Site = value;
            }
        }

        /// <summary>
        /// Returns the list of supported skins.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", typeof(UITypeEditor))]
        [Category("Appearance")]
        [Description("Returns the list of supported skins.")]
        public List<string> SupportedSkins
        {
            get
            {
                // A fresh list is built on every read, so changes a caller makes to it never
                // affect the registered skins. Order follows registration order of the assemblies.
                var result = new List<string>();

                foreach (var asm in skinAssemblies)
                {
                    foreach (var skin in asm.SkinNames)
                    {
                        result.Add(skin);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the list of supported skin assemblies.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Returns the list of supported skin assemblies.")]
        public List<Assembly> SkinAssemblies
        {
            get
            {
                // One entry per registered assembly, in registration order; a copy, so callers
                // cannot add or remove registrations through it.
                var result = new List<Assembly>();

                foreach (var skinAsm in skinAssemblies)
                {
                    result.Add(skinAsm.SkinAssemlby);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the skin assembliy of the actually selected skin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Returns the skin assembliy of the actually selected skin.")]
        public Assembly CurrentSkinAssembly
        {
            get
            {
                // Returns null when the active skin was not supplied by any registered assembly,
                // such as a built-in skin.
                if (!SupportedSkins.Contains(LookAndFeel.ActiveSkinName))
                {
                    return null;
                }
                // Returns the first assembly listing the active name; since AddSkinAssembly never
                // credits a name twice, at most one entry matches.
                foreach (var skinAsm in skinAssemblies)
                {
                    foreach (var skin in skinAsm.SkinNames)
                    {
                        if (skin.Equals(LookAndFeel.ActiveSkinName))
                        {
                            return skinAsm.SkinAssemlby;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Adds a skin assembly to the list of available skins.
        /// </summary>
        /// <param name="skinAssembly">Skin assembly to be added.</param>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public void AddSkinAssembly(Assembly skinAssembly)
        {
            // An assembly already in the list is skipped entirely, so calling this twice with the
            // same assembly neither re-registers it nor adds a duplicate entry. Equality is
            // checked on the stored assembly, so a null argument is not matched here.
            var registered = false;
            foreach (var reg in skinAssemblies)
            {
                if (reg.SkinAssemlby.Equals(skinAssembly))
                {
                    registered = true;
                    break;
                }
            }

            if (!registered)
            {
                // The skin manager's own list, built-in skins included: only the names it newly
                // reports after registering are credited to this assembly.
                var oldSkins = new List<string>();
                foreach (SkinContainer skin in SkinManager.Default.Skins)
                {
                    oldSkins.Add(skin.SkinName);
                }

                SkinManager.Default.RegisterAssembly(skinAssembly);

                var skins = new List<string>();

                // A skin also present in a built-in or earlier assembly is never attributed to
                // this one, and the new entry may have an empty list.
                foreach (SkinContainer skin in SkinManager.Default.Skins)
                {
                    if (!oldSkins.Contains(skin.SkinName))
                    {
                        skins.Add(skin.SkinName);
                    }
                }

                skinAssemblies.Add(new RALVAZASkinAssembly(skinAssembly, skins));
            }
        }

        /// <summary>
        /// Returns the hud skin for a give skin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        public static string HudSkin(string skinName)
        {
            // Unknown names fall back to "HUD-Blue"; a null skinName makes the dictionary lookup
            // throw ArgumentNullException rather than fall back.
            return !HudSkinMapping.ContainsKey(skinName) ? "HUD-Blue" : HudSkinMapping[skinName];
        }

        #endregion

        #region Overwritten Member

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Runtime.Remoting.ObjRef CreateObjRef(Type requestedType)
        {
            return base.CreateObjRef(requestedType);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new object GetLifetimeService()
        {
            return base.GetLifetimeService();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override object InitializeLifetimeService()
        {
            return base.InitializeLifetimeService();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Dispose()
        {
            base.Dispose();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string ToString()
        {
            return base.ToString();
        }

        #endregion

    }

    /// <summary>
    /// Pairs a registered assembly with the skin names attributed to it. The list is stored as
    /// passed, not copied, and SkinNames returns that same instance.
    /// </summary>
    class RALVAZASkinAssembly
    {
        private readonly Assembly assembly;
        private readonly List<string> skins;

        /// <summary>
        /// Creates a new skin assembly entry.
        /// </summary>
        /// <param name="asm">Skin assembly.</param>
        /// <param name="skinList">List of skins.</param>
        public RALVAZASkinAssembly(Assembly asm, List<string> skinList)
        {
            assembly = asm;
            skins = skinList;
        }

        public Assembly SkinAssemlby
        {
            get
            {
                return assembly;
            }
        }

        public List<string> SkinNames
        {
            get
            {
                return skins;
            }
        }
    }
}
