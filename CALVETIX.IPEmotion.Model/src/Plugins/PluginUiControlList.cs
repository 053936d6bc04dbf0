using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control list.
    /// </summary>
    public class PluginUiControlList : PluginObject
    {
        /// <summary>
        /// The message box caption.
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        
        #region properties
        /// <summary>
        /// The message box caption.
        /// </summary>
        public string Caption
        {
            // Defaults to the localized options caption when none is stored.
            get { return (string)GetValue(PARAMETER_CAPTION, Resources.OPTIONS); }
            set { ChangeValue(PARAMETER_CAPTION, value);}
        }

        /// <summary>
        /// Returns or sets the plugin ui condition element.
        /// </summary>
        public PluginUiCondition UiCondition
        {
            get
            {
                // look for condition, if no one is defined simply return 'true'
                foreach (var childObject in ChildList)
                {
                    if (childObject is PluginUiCondition)
                    {
                        return (PluginUiCondition)childObject;
                    }
                }
                
                // no ui condition found, therefor add a new one
                var uiCondition = new PluginUiCondition();
                // Reading the getter adds a condition if there is none, without calling
                // SetModified.
                childList.Add(uiCondition);
                return uiCondition;
            }
            set
            {
                // first remove potential existing ui condition
                if (UiCondition != null)
                {
                    // The getter never returns null, so this always removes a condition, possibly
                    // one created just above.
                    childList.Remove(UiCondition);
                }

                // add new ui condition
                childList.Add(value);

                SetModified();
            }
        }
        #endregion
    }
}
