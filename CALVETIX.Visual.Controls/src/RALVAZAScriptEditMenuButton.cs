namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// RALVAZA default menu button implementation
    /// </summary>
    public class RALVAZAScriptEditMenuButton : RALVAZAScriptEditMenuItem, IScriptEditMenuButton
    {
        /// <summary>
        /// Delegate for button click
        /// </summary>
        private ScriptMenuButtonClickDelegate onButtonClick;

        /// <summary>
        /// Gets or sets button click delegate
        /// </summary>
        public ScriptMenuButtonClickDelegate Click
        {
            // Lazily installs a handler that returns an empty string, so Click is never null when
            // read, even after being set to null.
            get => onButtonClick ?? (onButtonClick = () =>
            {
                return string.Empty;
            });
            set => this.onButtonClick = value;
        }
    }
}
