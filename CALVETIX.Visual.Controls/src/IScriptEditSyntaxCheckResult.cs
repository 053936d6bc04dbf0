namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of a script edit syntax check result.
    /// </summary>
    public interface IScriptEditSyntaxCheckResult
    {
        /// <summary>
        /// Gets the line at which the error occurred.
        /// </summary>
        int Line { get; }

        /// <summary>
        /// Gets the resulting message which describes the error.
        /// </summary>
        string Message { get; }
    }
}
