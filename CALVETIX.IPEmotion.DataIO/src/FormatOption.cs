/*
 * Each FormatOption describes one option of a data format. DataPluginInfo creates one per declared
 * Option node, calls Read on it and keeps it only when Read returns true. Read fills the name,
 * caption, type, description and optional list of choices, then sets both the default and the
 * current value through ParseValue, so each value holds a typed object chosen by the Type text.
 * Values from a settings file go through ParseValue too, and SaveOptions writes a value only when
 * it differs from the default under object Equals. GetDisplayValue and StoreDisplayValue translate
 * between the stored data of a list choice and the caption shown for it.
 */
using System;
using System.Xml;
using System.Globalization;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.DataIO
{
    /// <summary>
    /// One option declared for a data format: metadata from the declaration XML, an optional list
    /// of choices, and a typed default and current value.
    /// </summary>
    public class FormatOption
    {
        #region public members
        /// <summary>
        /// Child element names that Read looks up in an option declaration node; Caption is also
        /// read as an attribute on each list item.
        /// </summary>
        public const string TAG_NAME = "Name";
        public const string TAG_TYPE = "Type";
        public const string TAG_CAPTION = "Caption";
        public const string TAG_DEFAULT_VALUE = "DefaultValue";
        public const string TAG_DESCRIPTION = "Description";
        public const string TAG_LIST_BOX_ITEM_ARRAY = "ListBoxItemArray";
        public const string TAG_LIST_BOX_ITEM = "ListBoxItem";

        /// <summary>
        /// Type names compared with the Type text of a declaration; ParseValue switches on them,
        /// and any other text falls to its default branch and stays a string.
        /// </summary>
        public const string OPTION_TYPE_OBJECT = "Object";
        public const string OPTION_TYPE_STRING = "String";
        public const string OPTION_TYPE_BOOLEAN = "Bool";
        public const string OPTION_TYPE_INTEGER = "Integer";
        public const string OPTION_TYPE_UINTEGER = "UInteger";
        public const string OPTION_TYPE_DECIMAL = "Decimal";
        public const string OPTION_TYPE_CULTURE = "Culture";

        #endregion

        #region fields
        private string name = string.Empty;
        private string caption = string.Empty;
        /// <summary>
        /// Stays String until Read replaces it with the declared text, which is stored unchecked
        /// even if it matches none of the type constants.
        /// </summary>
        private string type = OPTION_TYPE_STRING;
        private string description = string.Empty;
        /// <summary>
        /// Starts empty, so an option with no list items is treated as a free-value option by
        /// IsListBoxColumn.
        /// </summary>
        private ListBoxItem[] listBoxItemArray = new ListBoxItem[0];

        /// <summary>
        /// Null until Read succeeds; afterwards a boxed value whose runtime type follows Type, e.g.
        /// long for Integer, double for Decimal, string for Culture.
        /// </summary>
        private object defaultValue;
        private object value;
        #endregion

        #region public properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        public string Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public ListBoxItem[] ListBoxItemArray
        {
            get
            {
                return listBoxItemArray;
            }
            set
            {
                listBoxItemArray = value;
            }
        }

        public object DefaultValue
        {
            get
            {
                return defaultValue;
            }
            set
            {
                defaultValue = value;
            }
        }

        public object Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Bool and Culture options are not numbers here, only Integer, UInteger and Decimal.
        /// </summary>
        public bool IsNumber
        {
            get
            {
                return (type == OPTION_TYPE_INTEGER || type == OPTION_TYPE_DECIMAL || type == OPTION_TYPE_UINTEGER);
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// read option meta content from options declaration node
        /// </summary>
        /// <param name="optionNode">option declaration node</param>
        /// <returns>success</returns>
        public bool Read(XmlNode optionNode)
        {
            // Name, Caption and Type are required in that order; Read returns false at the first
            // missing one and leaves fields already set in place. Type must come before the list
            // items and the default, because both depend on it.
            XmlNode node = optionNode.SelectSingleNode(TAG_NAME);
            if (node == null)
            {
                return false;
            }
            name = node.InnerText;

            node = optionNode.SelectSingleNode(TAG_CAPTION);
            if (node == null)
            {
                return false;
            }
            caption = node.InnerText;

            node = optionNode.SelectSingleNode(TAG_TYPE);
            if (node == null)
            {
                return false;
            }
            type = node.InnerText;

            // lese Liste ein
            node = optionNode.SelectSingleNode(TAG_LIST_BOX_ITEM_ARRAY);
            // The list is optional; without it the option stays a free-value option.
            if (node != null)
            {
                XmlNodeList itemNodeList = node.SelectNodes(TAG_LIST_BOX_ITEM);
                
                foreach (XmlNode n in itemNodeList)
                {
                    ListBoxItem item = new ListBoxItem();

                    //////////////////////////////////////////////////////////////
                    // B-36946 Cultureauswahl für BINX Export
                    if (type == OPTION_TYPE_CULTURE)
                    {
                        // For Culture options each item text is a culture name: Data gets the
                        // normalized name and Name the display name, and names CultureInfo rejects
                        // are skipped without a trace.
                        try
                        {
                            CultureInfo nextCulture = new CultureInfo(n.InnerText);
                            item.Name = nextCulture.DisplayName;
                            item.Data = nextCulture.Name;

                            AddListBoxItem(item);
                            continue;
                        }
                        catch (ArgumentException)
                        {
                            continue;
                        }
                    }
                    //////////////////////////////////////////////////////////////

                    XmlNode captionAttribute = n.Attributes.GetNamedItem(TAG_CAPTION);
                    // A Caption attribute gives the shown text; without it the item text is both
                    // caption and data, and is taken with whitespace kept, as DataPluginInfo loads
                    // declarations with PreserveWhitespace.
                    if (captionAttribute != null)
                    {
                        item.Name = captionAttribute.InnerText;
                    }
                    else
                    {
                        item.Name = n.InnerText;
                    }
                    item.Data = n.InnerText;

                    AddListBoxItem(item);
                }
            }

            // Description and DefaultValue are required too; a false return here comes after list
            // items were already added, and DataPluginInfo then drops the option.
            node = optionNode.SelectSingleNode(TAG_DESCRIPTION);
            if (node == null)
            {
                return false;
            }
            description = node.InnerText;

            node = optionNode.SelectSingleNode(TAG_DEFAULT_VALUE);
            if (node == null)
            {
                return false;
            }
            defaultValue = ParseValue(node.InnerText);
            // The current value starts equal to the default, so an unsaved option compares equal
            // and is not written by SaveOptions.
            value = defaultValue;

            return true;
        }

        /// <summary>
        /// Converts stored text to the value type of this option; numbers and booleans that fail to
        /// parse become zero or false instead of throwing.
        /// </summary>
        public object ParseValue(string valueText)
        {
            object parsedValue;
            switch (this.Type)
            {
                case OPTION_TYPE_OBJECT:
                    parsedValue = valueText;
                    break;
                case OPTION_TYPE_STRING:
                    parsedValue = valueText;
                    break;
                case OPTION_TYPE_BOOLEAN:
                    // bool.TryParse ignores case, so "TRUE" gives true; any other text leaves
                    // false.
                    bool boolValue = false;
                    bool.TryParse(valueText, out boolValue);
                    parsedValue = boolValue;
                    break;
                case OPTION_TYPE_INTEGER:
                    // Stored as long; text such as "12x" or a value beyond the long range gives 0.
                    long integerValue = 0;
                    long.TryParse(valueText, out integerValue);
                    parsedValue = integerValue;
                    break;
                case OPTION_TYPE_UINTEGER:
                    // Stored as ulong; a negative text like "-1" fails to parse and gives 0.
                    ulong uintegerValue = 0;
                    ulong.TryParse(valueText, out uintegerValue);
                    parsedValue = uintegerValue;
                    break;
                case OPTION_TYPE_DECIMAL:
                    // The invariant culture is tried first, so "1.5" gives 1.5 on any system; if
                    // that fails the current culture is tried, so "1,5" gives 1.5 on a German
                    // system. If both fail the value is 0.
                    double doubleValue = 0;
                    if (!double.TryParse(valueText, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleValue))
                    {
                        double.TryParse(valueText, out doubleValue);
                    }
                    parsedValue = doubleValue;
                    break;
                case OPTION_TYPE_CULTURE:
                    parsedValue = valueText;
                    // "local", in any case, resolves to the installed UI culture name; any other
                    // text is normalized through CultureInfo and kept as given when not a valid
                    // culture.
                    if (valueText.Equals("local", StringComparison.OrdinalIgnoreCase))
                    {
                        CultureInfo uiCulture = System.Globalization.CultureInfo.InstalledUICulture;
                        parsedValue = uiCulture.Name;
                    }
                    else
                    {
                        try
                        {
                            CultureInfo cultureValue = new CultureInfo(valueText);
                            parsedValue = cultureValue.Name;
                        }
                        catch (ArgumentException e)
                        {
                            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Base, "DataPluginInfo", "FormatOption::ParseValue(): Exception beim Parsen {0}", e.ToString());
                        }
                    }
                    break;
                // Types outside the known names keep the raw text, like String.
                default:
                    parsedValue = valueText;
                    break;
            }
            return parsedValue;
        }

        /// <summary>
        /// For list options, maps the stored data to the caption shown to the user, falling back to
        /// the raw value when no item matches.
        /// </summary>
        public object GetDisplayValue()
        {
            object displayValue;
            if (IsListBoxColumn() == false)
            {
                displayValue = this.value;
            }
            else
            {
                // Throws if the value is null, since ToString is called without a check.
                ListBoxItem item = FindListBoxItemFromData(this.value.ToString());

                // Match is exact string equality on Data. Culture values from ParseValue are
                // normalized names, e.g. "de-de" becomes "de-DE", the same form as the culture
                // item Data, so they find their item.
                if (item != null)
                {
                    displayValue = item.Name;
                }
                else
                {
                    displayValue = this.value;
                }
            }

            return displayValue;
        }

        /// <summary>
        /// Inverse of GetDisplayValue: for list options an unknown caption leaves the value
        /// unchanged.
        /// </summary>
        public void StoreDisplayValue(object displayValue)
        {
            // The value is stored as given, without ParseValue, so a string "5" for an Integer
            // option is not equal to the long default and SaveOptions will write it.
            if (IsListBoxColumn() == false)
            {
                this.value = displayValue;
            }
            else
            {
                // The first item with this caption wins, and the value becomes its Data string,
                // even for a numeric option.
                ListBoxItem item = FindListBoxItemFromName(displayValue.ToString());

                if (item != null)
                {
                    this.value = item.Data;
                }
            }
        }

        public void AddListBoxItem(ListBoxItem item)
        {
            // Grows the array by one per call; the order of addition is the order of the choices,
            // and duplicates are not filtered.
            ListBoxItem[] newListBoxItemArray = new ListBoxItem[listBoxItemArray.Length + 1];
            Array.Copy(listBoxItemArray, newListBoxItemArray, listBoxItemArray.Length);
            listBoxItemArray = newListBoxItemArray;
            listBoxItemArray[listBoxItemArray.Length - 1] = item;
        }

        public bool IsListBoxColumn()
        {
            // A Culture option whose list names were all rejected has no items and so is handled
            // as a free-value option.
            return listBoxItemArray.Length > 0;
        }

        public ListBoxItem FindListBoxItemFromData(string data)
        {
            // Ordinal, case-sensitive comparison; with duplicate data the first item in addition
            // order is returned.
            foreach (ListBoxItem item in this.listBoxItemArray)
            {
                if (item.Data == data)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match rule on captions, so two items with the same caption always resolve to
        /// the earlier one.
        /// </summary>
        public ListBoxItem FindListBoxItemFromName(string name)
        {
            foreach (ListBoxItem item in this.listBoxItemArray)
            {
                if (item.Name == name)
                {
                    return item;
                }
            }
            return null;
        }

        #endregion

    }
}
