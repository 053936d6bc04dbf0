namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Lexer types.
    /// </summary>
    public enum LexerType
    {
        /// <summary>
        /// VB script.
        /// </summary>
        VbScript,

        /// <summary>
        /// Python.
        /// </summary>
        Python,

        /// <summary>
        /// C#.
        /// </summary>
        Csharp,

        /// <summary>
        /// C/C++.
        /// </summary>
        Cpp,

        /// <summary>
        /// Regex Defined Syntax highlighting.
        /// </summary>
        CustomRegex,

        /// <summary>
        /// Callback Defined Syntax highlighting.
        /// </summary>
        CustomCallback
    }
}
