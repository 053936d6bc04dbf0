namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Interface of the text color/style settings.
    /// </summary>
    public interface IScriptEditStyleSettings
    {
        /// <summary>
        /// Gets or sets the integer presentation of the color.
        /// </summary>
        int ForeColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the color is bold or not.
        /// </summary>
        bool Bold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the color is italic or not.
        /// </summary>
        bool Italic { get; set; }
    }
}
