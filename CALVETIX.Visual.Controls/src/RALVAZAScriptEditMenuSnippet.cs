namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Default RALVAZA menu text snippets
    /// </summary>
    public class RALVAZAScriptEditMenuSnippet : RALVAZAScriptEditMenuButton, IScriptEditMenuSnippet
    {
    }
}
