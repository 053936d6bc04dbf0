using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Class defining a list of UI controls
    /// </summary>
    public class MalUiControlList : MalPoolObject
    {
        #region constants

        /// <summary>
        /// The string for the caption parameter
        /// </summary>
        public const string PARAMETER_CAPTION = "caption"; // default is Properties.Resources.OPTIONS;

        #endregion
        #region properties

        /// <summary>
        /// property for the caption
        /// </summary>
        public string Caption
        {
            // An unset caption returns the localized resource text, not an empty string. The
            // default therefore follows the UI language and is not stored.
            get { return (string)GetValue(PARAMETER_CAPTION, Properties.Resources.OPTIONS); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// Condition property
        /// </summary>
        public MalUiCondition UiCondition
        {
            // The getter never returns null. It adds an empty condition child on first read
            // without marking the object modified.
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiCondition malUiCondition = pObj as MalUiCondition;
                    if (malUiCondition != null)
                    {
                        return malUiCondition;
                    }
                }

                MalUiCondition newMalUiCondition = new MalUiCondition();
                childList.Add(newMalUiCondition);
                return newMalUiCondition;
            }

            // After removing any existing condition, the list holds only the new value.
            set
            {
                // remove old condition
                if (UiCondition != null)
                {
                    childList.Remove(UiCondition);
                }

                // add new condition
                childList.Add(value);
                SetModified();
            }
        }

        #endregion
    }
}
