namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Ui condition type.
    /// </summary>
    public enum PluginUiConditionType
    {
        ///<summary>
        /// Condition is always true.
        ///</summary>
        True,

        ///<summary>
        /// Parameter with value matching to compare value types.
        ///</summary>
        ParameterEqual,

        ///<summary>
        /// Parameter with value not matching to compare value types.
        ///</summary>
        ParameterUnequal,

        ///<summary>
        /// Parameter with value matching to compare value types of parent node.
        ///</summary>
        ParentParameterEqual,

        ///<summary>
        /// Parameter with value not matching to compare value types of parent node.
        ///</summary>
        ParentParameterUnequal,

        ///<summary>
        /// Node's property with value matching to compare value types.
        ///</summary>
        PropertyEqual,

        ///<summary>
        /// Node's property with value not matching to compare value types.
        ///</summary>
        PropertyUnequal,

        ///<summary>
        /// Node's parent property with value matching to compare value types.
        ///</summary>
        ParentPropertyEqual,

        ///<summary>
        /// Node's parent property with value not matching to compare value types.
        ///</summary>
        ParentPropertyUnequal,

        ///<summary>
        /// Condition combination, at least one combined condition needs to pass.
        ///</summary>
        Or,

        ///<summary>
        /// condition combination, all combined conditions need to pass.
        ///</summary>
        And
    }
}
