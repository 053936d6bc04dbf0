namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Interface for a IPEmotion plugin node.
    /// </summary>
    public interface IPluginNodeIPEmotion : IPluginNode, IPluginNodeUiCondition
    {
        /// <summary>
        /// Get the parameters value of a configuration node by it's key and a default value.
        /// Note: Template parameters have always the prefix "TemplateParameter." e.g. "TemplateParameter.MyParam"
        /// </summary>
        /// <param name="key">The key of the parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>The parameters value.</returns>
        object GetParameterValue(object key, object defaultValue);

        /// <summary>
        /// Set the parameters value of a configuration node by it's key.
        /// Note: Only template options or custom defined options can be changed by script. The pre-defined options (MAL description based parameters) can't be changed / are read-only for script.
        /// Note: Template parameters have always the prefix "TemplateParameter." e.g. "TemplateParameter.MyParam"
        /// </summary>
        /// <param name="key">The key of the parameter.</param>
        /// <param name="newValue">The parameter's new value.</param>
        void SetParameterValue(object key, object newValue);

        /// <summary>
        /// Get the template of this node. Only original hardware templates are returned, no user templates.
        /// Note: only available with Ultimate version.
        /// </summary>
        PluginTemplate MalTemplate { get; }
    }
}
