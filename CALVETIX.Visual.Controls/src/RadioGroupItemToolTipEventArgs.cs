using System;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Provides data for the tooltip of a radio group item.
    /// </summary>
    public class RadioGroupItemToolTipEventArgs : EventArgs
    {
        #region protected member variables

        /// <summary>
        /// Defaults to -1 so an instance made by the protected constructor has no valid item index
        /// until a derived class sets it.
        /// </summary>
        protected int idx = -1;
        /// <summary>
        /// Starts as an empty string, not null, so ToolTip reads as empty when no text was given.
        /// </summary>
        protected string text = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadioGroupItemToolTipEventArgs class.
        /// </summary>
        protected RadioGroupItemToolTipEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the RadioGroupItemToolTipEventArgs class with specified values.
        /// </summary>
        /// <param name="index">The index of the radio group item.</param>
        /// <param name="toolTipText">The tooltip text of the radio group item.</param>
        public RadioGroupItemToolTipEventArgs(int index, string toolTipText)
        {
            idx = index;
            text = toolTipText;
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets the index of the radio group item.
        /// </summary>
        public int Index
        {
            get
            {
                return idx;
            }
        }

        /// <summary>
        /// Gets or sets the tooltip text.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return text;
            }
            // Handlers may replace the text so the raised event carries back the tooltip to show.
            set
            {
                text = value;
            }
        }

        #endregion
    }
}
