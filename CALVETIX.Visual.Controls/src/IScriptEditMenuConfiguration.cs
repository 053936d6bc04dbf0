using System.Collections.Generic;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of the configuration of a script edit menu.
    /// </summary>
    public interface IScriptEditMenuConfiguration
    {
        /// <summary>
        /// Gets the type id of the configuration.
        /// </summary>
        string MenuType { get; }

        /// <summary>
        /// Gets the menu item list.
        /// </summary>
        IList<IScriptEditMenuItem> Menus { get; }
    }
}
