using System.Collections.Generic;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a script menu item with sub menus.
    /// </summary>
    public interface IScriptEditSubMenuItem : IScriptEditMenuItem
    {
        /// <summary>
        /// Gets the sub menu list.
        /// </summary>
        IList<IScriptEditMenuItem> SubItems { get; }
    }
}
