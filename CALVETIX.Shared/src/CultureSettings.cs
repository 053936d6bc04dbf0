/*
 * Holds one supported culture's name and optional font, which ApplicationSettings uses to validate
 * cultures and pick the UI font.
 */
namespace CALVETIX.Shared
{
    class CultureSettings
    {
        private readonly string cultureName = string.Empty;
        private readonly string fontName = string.Empty;
        private readonly float fontSize;

        public CultureSettings(string culture, string font, float size)
        {
            this.cultureName = culture;
            this.fontName = font;
            this.fontSize = size;
        }

        public string CultureName
        {
            get { return this.cultureName; }
        }

        /// <summary>
        /// True only when the font name is null or empty and the size is zero or less; a name
        /// without a size still counts as a custom font.
        /// </summary>
        public bool UseDefaultFont
        {
            get
            {
                return string.IsNullOrEmpty(this.fontName) && (this.fontSize <= 0.0f);
            }
        }

        public string FontName
        {
            get { return this.fontName; }
        }

        public float FontSize
        {
            get { return this.fontSize; }
        }
    }
}
