namespace CALVETIX.Visual.Controls
{
    using System.Collections.Generic;

    /// <summary>
    /// Default everything configuration for menus etc.
    /// </summary>
    public class RALVAZAScriptEditMenuConfiguration : IScriptEditMenuConfiguration
    {
        /// <summary>
        /// Gets the key used for serialization purposes of menu items added at runtime
        /// </summary>
        public string MenuType
        {
            // Serialization key for menu items added at runtime; configurations that share this
            // default key share that key.
            get;
            set;
        } = "RALVAZAScriptEdit_DefaultMenuConfig";

        /// <summary>
        /// Gets the actual menu configuration
        /// </summary>
        public IList<IScriptEditMenuItem> Menus { get; } = new List<IScriptEditMenuItem>();
    }
}
