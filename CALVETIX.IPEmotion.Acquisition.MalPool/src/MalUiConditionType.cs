namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Specifies the UI condition type.
    /// This type is serialized in the binary format. Its values are hard coded. Do not change!
    /// </summary>
    public enum MalUiConditionType
    {
        /// <summary>
        /// The UI condition is always true.
        /// </summary>
        True,

        /// <summary>
        /// The UI condition is true if the paramter is equal to a given value.
        /// </summary>
        ParameterEqual,

        /// <summary>
        /// The UI condition is true if the paramter is not equal to a given value.
        /// </summary>
        ParameterUnequal,

        /// <summary>
        /// The UI condition is true if the parameter of the parent node is equal to a given value.
        /// </summary>
        ParentParameterEqual,

        /// <summary>
        /// The UI condition is true if the parameter of the parent node is not equal to a given value.
        /// </summary>
        ParentParameterUnequal,

        /// <summary>
        /// The UI condition is true if the parameter of parent system is equal to a given value.
        /// </summary>
        SystemParameterEqual,

        /// <summary>
        /// The UI condition is true if the parameter of parent system is not equal to a given value.
        /// </summary>
        SystemParameterUnequal,

        /// <summary>
        /// The UI condition is true if the parameter of parent module is equal to a given value.
        /// </summary>
        ModuleParameterEqual,

        /// <summary>
        /// The UI condition is true if the parameter of parent module is not equal to a given value.
        /// </summary>
        ModuleParameterUnequal,

        /// <summary>
        /// The UI condition is true if the property is equal to a given value.
        /// </summary>
        PropertyEqual,

        /// <summary>
        /// The UI condition is true if the property is not equal to a given value.
        /// </summary>
        PropertyUnequal,

        /// <summary>
        /// The UI condition is true if the property of the parent node is equal to a given value.
        /// </summary>
        ParentPropertyEqual,

        /// <summary>
        /// The UI condition is true if the property of the parent node is not equal to a given value.
        /// </summary>
        ParentPropertyUnequal,

        /// <summary>
        /// The UI condition is true if the property of parent system is equal to a given value.
        /// </summary>
        SystemPropertyEqual,

        /// <summary>
        /// The UI condition is true if the property of parent system is not equal to a given value.
        /// </summary>
        SystemPropertyUnequal,

        /// <summary>
        /// The UI condition is true if one of list of UI conditions is true.
        /// </summary>
        Or,

        /// <summary>
        /// The UI condition is true if all of list of UI conditions are true.
        /// </summary>
        And,
    }
}
