/*
 * Fills the language combo box with the setup languages whose culture exists, preselects the one
 * matching the model's current language, and passes each later selection back to the model. Both
 * constructors end up in Initialize, taking the model either from the shared root model or from
 * the caller. Initialize runs the generated InitializeComponent before touching SelectionList,
 * because the box and its SelectionChanged handler are connected there. Setting the initial index
 * therefore also reaches SetLanguage.
 */
namespace CALVETIX.Bootstrapper
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;

    public partial class LanguageSelection : Page
    {
        /// <summary>
        /// Model whose SetLanguage receives each selection; it is assigned before the handler can
        /// fire.
        /// </summary>
        private LanguageSelectionVariableViewModel root;

        public LanguageSelection()
        {
            var myModel = Bootstrapper.RootModel.LanguageSelectionViewModel;
            Initialize(myModel);
        }

        public LanguageSelection(LanguageSelectionVariableViewModel root)
        {
            Initialize(root);
        }

        private void Initialize(LanguageSelectionVariableViewModel root)
        {
            // Starts at 0, so when no language matches, the first item added is selected.
            var selectedItemIndex = default(int);
            var itemIndex = default(int);
            string currentCulture = root.CurrentCulture;
            string currentLanguage = root.CurrentLanguage;

            this.root = root;
            this.DataContext = root;
            this.InitializeComponent();

            try
            {
                this.SelectionList.Items.Clear();

                // With en-US unavailable, itemIndex is -1 here, so a current language of "en" sets
                // the selection index to -1 and the box shows no selection.
                itemIndex = AddLanguageToComboBox("en-US", LanguageSelectionVariableViewModel.Language.English);
                if (currentLanguage.CompareTo("en") == 0)
                {
                    selectedItemIndex = itemIndex;
                }

                // Each later check needs itemIndex >= 0, so a language whose culture was not added
                // never moves the selection.
                itemIndex = AddLanguageToComboBox("de-DE", LanguageSelectionVariableViewModel.Language.German);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("de") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("fr-FR", LanguageSelectionVariableViewModel.Language.French);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("fr") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("it-IT", LanguageSelectionVariableViewModel.Language.Italian);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("it") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("ja-JP", LanguageSelectionVariableViewModel.Language.Japanese);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("ja") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("ko-KR", LanguageSelectionVariableViewModel.Language.Korean);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("ko") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("pt-BR", LanguageSelectionVariableViewModel.Language.Portuguese);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("pt") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                itemIndex = AddLanguageToComboBox("ru-RU", LanguageSelectionVariableViewModel.Language.Russian);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("ru") == 0))
                {
                    selectedItemIndex = itemIndex;
                }
                itemIndex = AddLanguageToComboBox("zh-CHS", LanguageSelectionVariableViewModel.Language.Chinese_Simplified);
                if ((itemIndex >= 0) && (currentLanguage.CompareTo("zh") == 0))
                {
                    selectedItemIndex = itemIndex;
                }

                // Traditional Chinese is chosen when the culture is exactly "zh-CHT", or when the
                // language is "zh" and no earlier match moved the index off 0. Example: with only
                // en-US at 0 and zh-CHT at 1 added, "zh" leaves the index at 0 after zh-CHS
                // returns -1, so index 1 is chosen.
                itemIndex = AddLanguageToComboBox("zh-CHT", LanguageSelectionVariableViewModel.Language.Chinese_Traditional);
                if ((itemIndex >= 0) &&
                    ((currentCulture.CompareTo("zh-CHT") == 0) || ((selectedItemIndex == 0) && (currentLanguage.CompareTo("zh") == 0))))
                {
                    selectedItemIndex = itemIndex;
                }
            }
            catch (Exception ex)
            {
                string message = ex.Message;
            }

            // The index is applied only when at least one language was added.
            if (this.SelectionList.Items.Count > 0)
            {
                this.SelectionList.SelectedIndex = selectedItemIndex;
            }
        }

        /// <summary>
        /// Returns the index of the new item, or -1 when the culture string is blank,
        /// SetupCultureExists rejects it, or building or adding the item throws.
        /// </summary>
        private int AddLanguageToComboBox(string cultureString, LanguageSelectionVariableViewModel.Language languageTag)
        {
            int index = -1;
            string displayName = null;
            ComboBoxItem cbi = null;

            if (!string.IsNullOrWhiteSpace(cultureString) && LanguageSelectionVariableViewModel.SetupCultureExists(cultureString))
            {
                try
                {
                    // The resource key is the culture name with '-' replaced by '_' (en-US gives
                    // en_US), read under that same culture.
                    displayName = CALVETIX.Bootstrapper.Resources.Strings.ResourceManager.GetString(cultureString.Replace('-', '_'), new CultureInfo(cultureString));

                    cbi = new ComboBoxItem();
                    cbi.Content = displayName;
                    // The Tag carries the enum value that SelectionList_SelectionChanged casts
                    // back and passes to SetLanguage.
                    cbi.Tag = languageTag;
                    index = this.SelectionList.Items.Add(cbi);
                }
                catch (Exception ex)
                {
                    string message = ex.Message;
                }
            }

            return index;
        }

        private void SelectionList_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                ComboBoxItem changedItem = this.SelectionList.SelectedItem as ComboBoxItem;
                if (changedItem != null)
                {
                    LanguageSelectionVariableViewModel.Language nextLanguage = (LanguageSelectionVariableViewModel.Language)changedItem.Tag;

                    // Only values from English up to but excluding LastLanguage are passed on; any
                    // other value leaves the language unchanged.
                    if ((LanguageSelectionVariableViewModel.Language.English <= nextLanguage) && (nextLanguage < LanguageSelectionVariableViewModel.Language.LastLanguage))
                    {
                        this.root.SetLanguage(nextLanguage);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in reading or applying the selection, such as a Tag that is not a
                // Language, falls back to English.
                this.root.SetLanguage(LanguageSelectionVariableViewModel.Language.English);
            }

        }
    }
}
