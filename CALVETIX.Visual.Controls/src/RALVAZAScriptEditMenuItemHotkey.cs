namespace CALVETIX.Visual.Controls
{
    using System.Windows.Forms;

    /// <summary>
    /// Default hotkey implementation
    /// </summary>
    public class RALVAZAScriptEditMenuItemHotkey : IScriptEditMenuItemHotkey
    {
        /// <summary>
        /// Gets or sets the 1st Key of hotkey.
        /// </summary>
        public Keys Key1
        {
            // Both keys default to Keys.None until set; how the second key combines with the first
            // is left to the consumer.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the 2nd Key of hotkey
        /// </summary>
        public Keys Key2
        {
            get;
            set;
        }
    }
}
