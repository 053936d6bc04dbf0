namespace CALVETIX.GarleVia.Wrapper
{
    public enum InternalDoubleType
    {
        //reserved internal double operands please to not change the numbers
        SystemRate = 1,
        SystemTime = 2,
        LocalTime = 3,
        NaN = 4,
        Undefined = -1
    };

    public enum ConstantType
    {
        //reserved constant names please to not change the numbers
        CONSTANT_PI = 0,
        /// <summary>
        /// Values 1 to 3 equal SystemRate, SystemTime and LocalTime in InternalDoubleType.
        /// </summary>
        OPERAND_SYSTEMRATE = 1,
        OPERAND_SYSTEMTIME = 2,
        OPERAND_LOCALTIME = 3,
        VARIABLE_PARAMETER_SAMPLERATE = 4,
        VARIABLE_PARAMETER_SAMPLETIME = 5,
        /// <summary>
        /// The number of entries before it, 0 through 5, which makes 6.
        /// </summary>
        CONSTANT_COUNT = 6
    };

    public enum ExternalParameterType
    {
        // reserved user defined parameters - please to not change the numbers
        PARAMETER_TYPE_INIT_PARAMETER_DOUBLE =  0,
        PARAMETER_TYPE_INIT_PARAMETER_STRING =  1,
        /// <summary>
        /// 0x10 is 16, just above the two init parameter codes 0 and 1.
        /// </summary>
        PARAMETER_TYPE_VARIABLE_DOUBLE =    (0x10),
        PARAMETER_TYPE_VARIABLE_DOUBLE_OPTIONAL =    (0x10 | 0x8000)
    }
}
