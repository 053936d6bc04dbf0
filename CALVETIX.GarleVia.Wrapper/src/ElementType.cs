namespace CALVETIX.GarleVia.Wrapper
{
    /// <summary>
    /// recognized Instance types
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// instance type is undefined
        /// </summary>
        Undefined = -1,

        /// <summary>
        /// instance is native core operator
        /// </summary>
        Operator = 0,

        /// <summary>
        /// Instance is user function (Collection of native operators)
        /// </summary>
        UserFunction = 1,

        /// <summary>
        /// Instance is user defined data type
        /// </summary>
        UserObject = 2,

        /// <summary>
        /// Instance is constant double
        /// </summary>
        OperandConstantDouble = 16,

        /// <summary>
        /// Instance contains dynamically generated result
        /// </summary>
        OperandInternalDouble = 17,

        /// <summary>
        /// Instance is variable double
        /// </summary>
        OperandVariableDouble = 18,

        /// <summary>
        /// Instance is external operator (user function or user object) with operands of any data type
        /// </summary>
        OperatorExternalGeneral = 3,

        /// <summary>
        /// Instance is external operator (user function or user object) whose operands are all FLOAT64
        /// </summary>
        OperatorExternalNumerical = 4
    }
}
