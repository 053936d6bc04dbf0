/*
 * Picks and applies the setup's display language. Each candidate culture name must pass
 * SetupCultureExists, which checks for files on disk, and must match one of the supported names
 * before SetLanguage(Language) maps the enum back to a fixed culture name. That name is then set
 * on LocalizeDictionary and on the thread UI culture, which CurrentCulture, CurrentLanguage and
 * resource lookups elsewhere read. Once both are set, the root model is asked to refresh its
 * languages and strings, and this page's Headline and Text are re-announced so bindings pick up
 * the new text.
 */
namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using WPFLocalizeExtension.Engine;

    public class LanguageSelectionVariableViewModel : BaseViewModel
    {
        /// <summary>
        /// English is 0 and the rest follow in order, so LastLanguage is 10; it is not a real
        /// language but marks "no match" in SetLanguage(string) and lands in the switch's default
        /// branch.
        /// </summary>
        public enum Language
        {
            English = 0,
            German,
            French,
            Italian,
            Japanese,
            Korean,
            Portuguese,
            Russian,
            Chinese_Simplified,
            Chinese_Traditional,
            LastLanguage
        };

        /// <summary>
        /// Language is chosen in order: the engine's UI culture, then the OS current culture, then
        /// English.
        /// </summary>
        public LanguageSelectionVariableViewModel(RootViewModel root) : base(root)
        {
            bool result = false;
            // A null or whitespace UiCulture fails SetupCultureExists, so the OS culture is tried
            // next.
            string culture = root.UiCulture;

            result = SetLanguage(culture);

            if (!result)
            {
                // This is the formatting culture, not the UI culture; a system set to "de-AT"
                // matches no supported name and ends in English even if a de-AT folder exists.
                culture = CultureInfo.CurrentCulture.Name;

                if (!SetLanguage(culture))
                {
                    // This last step skips SetupCultureExists, so en-US is applied even when its
                    // folder and files are absent.
                    SetLanguage(Language.English);
                }
            }
        }

        public string Headline
        {
            get 
            {
                // The resource text is read on every get, so after a language change and the
                // Headline notification the bound text shows the new language with the product
                // short name in {0}.
                return string.Format(CALVETIX.Bootstrapper.Resources.Strings.LANGUAGE_SELECTION_HEADLINE, root.UIProductShortName);
            }
        }

        public string Text
        {
            get
            {
                return string.Format(CALVETIX.Bootstrapper.Resources.Strings.LANGUAGE_SELECTION_TEXT);
            }
        }

        public string CurrentCulture
        {
            get
            {
                // Reads the shared dictionary culture, so it reflects the last
                // SetLanguage(Language) call that did not throw.
                return LocalizeDictionary.Instance.Culture.Name;
            }
        }

        public string CurrentLanguage
        {
            get
            {
                // Takes the first two letters of the culture name, e.g. "zh-CHT" gives "zh"; a
                // name shorter than two characters would throw.
                return CurrentCulture.Substring(0, 2);
            }
        }

        public bool NavigateBackVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true only if the culture's setup files exist and the name matches one supported
        /// culture, case-insensitively; LastLanguage marks no match.
        /// </summary>
        protected bool SetLanguage(string culture)
        {
            bool result = false;
            // Stays LastLanguage when the files are missing or the name is not one of the listed
            // cultures, which makes the method return false.
            var language = Language.LastLanguage;

            if (SetupCultureExists(culture))
            {
                // The third argument ignores case, so "DE-de" also selects German; the caller's
                // spelling is then dropped because the enum overload applies the canonical
                // "de-DE".
                if (string.Compare("de-DE", culture, true) == 0)
                {
                    language = Language.German;
                }
                else if (string.Compare("fr-FR", culture, true) == 0)
                {
                    language = Language.French;
                }
                else if (string.Compare("en-US", culture, true) == 0)
                {
                    language = Language.English;
                }
                else if (string.Compare("it-IT", culture, true) == 0)
                {
                    language = Language.Italian;
                }
                else if (string.Compare("ja-JP", culture, true) == 0)
                {
                    language = Language.Japanese;
                }
                else if (string.Compare("ko-KR", culture, true) == 0)
                {
                    language = Language.Korean;
                }
                else if (string.Compare("pt-BR", culture, true) == 0)
                {
                    language = Language.Portuguese;
                }
                else if (string.Compare("ru-RU", culture, true) == 0)
                {
                    language = Language.Russian;
                }
                else if (string.Compare("zh-CHS", culture, true) == 0)
                {
                    language = Language.Chinese_Simplified;
                }
                else if (string.Compare("zh-CHT", culture, true) == 0)
                {
                    language = Language.Chinese_Traditional;
                }
            }

            if (language != Language.LastLanguage)
            {
                // Calls the enum overload, so the culture actually applied is its fixed name, not
                // the string passed in.
                this.SetLanguage(language);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Unknown values, including LastLanguage, fall through to "en-US".
        /// </summary>
        public void SetLanguage(Language language)
        {
            var culture = default(string);
            // Each case maps back to the same name SetLanguage(string) accepts, so a name that
            // passes there round-trips unchanged.
            switch (language)
            {
                case Language.German:
                    culture = "de-DE";
                    break;

                case Language.French:
                    culture = "fr-FR";
                    break;

                case Language.Italian:
                    culture = "it-IT";
                    break;

                case Language.Japanese:
                    culture = "ja-JP";
                    break;

                case Language.Korean:
                    culture = "ko-KR";
                    break;

                case Language.Portuguese:
                    culture = "pt-BR";
                    break;

                case Language.Russian:
                    culture = "ru-RU";
                    break;

                case Language.Chinese_Simplified:
                    culture = "zh-CHS";
                    break;

                case Language.Chinese_Traditional:
                    culture = "zh-CHT";
                    break;

                case Language.English:
                default:
                    culture = "en-US";
                    break;
            }

            try
            {
                if (culture != null)
                {
                    // The thread UI culture is set from the same CultureInfo so resource lookups,
                    // such as the licence choice, follow the dictionary culture.
                    LocalizeDictionary.Instance.Culture = CultureInfo.GetCultureInfo(culture);
                    Thread.CurrentThread.CurrentUICulture = LocalizeDictionary.Instance.Culture;

                    // Update language in root model
                    this.root.UpdateDefaultLanguages();
                    // The root refresh runs only after both cultures are set, so anything it
                    // re-reads from resources during the refresh sees the new culture.
                    this.root.UpdateDisplayedStrings();

                    // Update values displayed on this page
                    OnPropertyChanged("Headline");
                    // These notifications make bindings call the Headline and Text getters again,
                    // which re-read the now-localized resources.
                    OnPropertyChanged("Text");
                }
            }
            catch (ArgumentNullException)
            {
                string errorMessage = string.Format("The selected culture string is empty.");
                Bootstrapper.Model.Engine.Log(LogLevel.Verbose, errorMessage);
            }
            catch (CultureNotFoundException)
            {
                // GetCultureInfo throws this for a name the system does not know; it throws before
                // the dictionary is assigned, so the earlier culture stays in effect, the root is
                // not refreshed, and the failure is only logged at Verbose.
                string errorMessage = string.Format("Culture '{0}' not found.", culture);
                Bootstrapper.Model.Engine.Log(LogLevel.Verbose, errorMessage);
            }
        }

        /// <summary>
        /// A culture counts as installed only when both its BootstrapperConfig.xml and satellite
        /// resources DLL sit in a subfolder of the application base directory named after it.
        /// </summary>
        public static bool SetupCultureExists(string culture)
        {
            bool result = false;

            // Null, empty or whitespace names return false without touching the disk, but are
            // still logged as not available.
            if (!string.IsNullOrWhiteSpace(culture))
            {
                // For example, culture "fr-FR" gives <base>\fr-FR\BootstrapperConfig.xml and
                // <base>\fr-FR\CALVETIX.Bootstrapper.resources.dll; a missing file fails the
                // check.
                string pathCultureSpecificSetup = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, culture);
                string pathConfigXml = Path.Combine(pathCultureSpecificSetup, "BootstrapperConfig.xml");
                string pathResourcesDll = Path.Combine(pathCultureSpecificSetup, "CALVETIX.Bootstrapper.resources.dll");

                if (File.Exists(pathConfigXml) && File.Exists(pathResourcesDll))
                {
                    result = true;
                }
            }

            if (result)
            {
                // Both outcomes are written to the engine log, found or not.
                Bootstrapper.Model.Engine.Log(LogLevel.Error, string.Format("Setup culture found: {0}.", culture));
            }
            else
            {
                Bootstrapper.Model.Engine.Log(LogLevel.Error, string.Format("Setup culture not available: {0}.", culture));
            }

            return result;
        }
    }
}
