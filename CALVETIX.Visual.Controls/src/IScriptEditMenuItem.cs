using System.Drawing;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a script menu item.
    /// </summary>
    public interface IScriptEditMenuItem
    {
        /// <summary>
        /// Gets the value indicating whether the menu is active.
        /// </summary>
        bool Active { get; }

        /// <summary>
        /// Gets the value indicating whether the menu is visible.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets the name of the menu.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the icon of the menu,
        /// </summary>
        Image Icon { get; }

        /// <summary>
        /// Gets the tag of the menu.
        /// </summary>
        object Tag { get; }

        /// <summary>
        /// Gets the hotkey configuration of the menu.
        /// </summary>
        IScriptEditMenuItemHotkey Hotkey { get; }
    }
}
