namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A script editor menu button whose click gives the text to insert.
    /// </summary>
    public interface IScriptEditMenuSnippet : IScriptEditMenuButton
    {
    }
}
