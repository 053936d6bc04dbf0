using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a script menu hot key configuration.
    /// </summary>
    public interface IScriptEditMenuItemHotkey
    {
        /// <summary>
        /// Gets the first key code.
        /// </summary>
        Keys Key1 { get; }

        /// <summary>
        /// Gets the seconds key code.
        /// </summary>
        Keys Key2 { get; }
    }
}
