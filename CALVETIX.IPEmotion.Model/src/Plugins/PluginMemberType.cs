namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Plugin member type.
    /// </summary>
    public enum PluginMemberType
    {
        ///<summary>
        /// Undefined plugin member type.
        ///</summary>
        Unknown,

        ///<summary>
        /// Plugin member type is a property.
        ///</summary>
        Property,

        ///<summary>
        /// Plugin member type is a parameter.
        ///</summary>
        Parameter,

        ///<summary>
        /// Plugin member type is a function.
        ///</summary>
        Function
    }
}
