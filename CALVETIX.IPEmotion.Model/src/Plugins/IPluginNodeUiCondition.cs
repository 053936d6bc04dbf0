namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Interface for a plugin node for access by Ui conditions.
    /// </summary>
    public interface IPluginNodeUiCondition
    {
        /// <summary>
        /// Get the parameters data.
        /// This function should be used by Ui conditions to query parameter's visibility depending on other parameter's values.
        /// </summary>
        /// <param name="parameterName">The parameter's name.</param>
        /// <returns>The parameter's data.</returns>
        object GetParameterData(string parameterName);

        /// <summary>
        /// Get the node's parent.
        /// Returns null if the node doesn't have a parent.
        /// </summary>
        IPluginNodeIPEmotion ParentNode { get; }
    }
}
