namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Default syntax check result,
    /// </summary>
    public class RALVAZAScriptEditSyntaxCheckResult : IScriptEditSyntaxCheckResult
    {
        /// <summary>
        /// Gets the linked location of the error.
        /// </summary>
        public int Line
        {
            // Zero-based line; the results view shows Line + 1, and a negative value shows the
            // message without a line prefix.
            get;
            set;
        }

        /// <summary>
        /// Gets the message of the error.
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
}
