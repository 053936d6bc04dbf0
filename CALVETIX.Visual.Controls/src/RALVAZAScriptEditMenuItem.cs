using System.Drawing;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The base of the script editor's menu items.
    /// </summary>
    public class RALVAZAScriptEditMenuItem : IScriptEditMenuItem
    {
        public bool Active { get; set; } = true;

        public bool Visible { get; set; } = true;

        public string Name { get; set; } = string.Empty;

        public Image Icon { get; set; }

        public object Tag { get; set; }

        public IScriptEditMenuItemHotkey Hotkey { get; set; }
    }
}
