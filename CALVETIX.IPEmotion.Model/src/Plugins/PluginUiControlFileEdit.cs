// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a user interface control which allows the selection of a file
    /// </summary>
    public class PluginUiControlFileEdit : PluginUiControlDynamic
    {
        #region constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PluginUiControlFileEdit"/> class.
        /// </summary>
        public PluginUiControlFileEdit()
        {
            // Keeps the dynamic defaults: X 150, width 100, height 19.
            controlType = PluginControlType.FILE_EDIT;
        }
        #endregion
    }
}
