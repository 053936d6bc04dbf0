namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the comparison operand.
    /// </summary>
    public enum ConditionOperation {

        /// <summary>
        /// ignore is 0, the default of an uninitialized value.
        /// </summary>
        ignore,

        equal,

        lessThan,

        lessOrEqual,

        greaterThan,

        greaterOrEqual,

        unequal,
    }
}
