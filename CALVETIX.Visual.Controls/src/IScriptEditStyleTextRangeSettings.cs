namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of the text color/style settings for a text range.
    /// </summary>
    public interface IScriptEditStyleTextRangeSettings
    {
        /// <summary>
        /// Gets the line position where the color/style range begins.
        /// </summary>
        int Start { get; }

        /// <summary>
        /// Gets the length of the color/style range.
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Gets the index of the referenced color/style.
        /// </summary>
        int Style { get; }
    }
}
