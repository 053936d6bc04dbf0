// A stand-in for the WPFLocalizeExtension library, written from the installer UI's callers (part 029):
// only the dictionary's shared instance and the culture it holds for the pages. It updates no bindings.
using System.Globalization;

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private static readonly LocalizeDictionary instance = new LocalizeDictionary();

        private CultureInfo culture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance
        {
            get { return instance; }
        }

        public CultureInfo Culture
        {
            get { return this.culture; }
            set { this.culture = value; }
        }
    }
}
