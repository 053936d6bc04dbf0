namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Delegate defining a script menu button click event.
    /// </summary>
    public delegate string ScriptMenuButtonClickDelegate();

    /// <summary>
    /// IScriptEditMenu with a execution function.
    /// </summary>
    public interface IScriptEditMenuButton : IScriptEditMenuItem
    {
        /// <summary>
        /// Gets the click delegate.
        /// </summary>
        ScriptMenuButtonClickDelegate Click { get; }
    }
}
