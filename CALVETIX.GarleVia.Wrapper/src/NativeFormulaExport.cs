/*
 * Defines integer codes for formula operators, constants, internal double results and external
 * parameter kinds. Most members carry no explicit value, so each number depends on the member's
 * position, and inserting or reordering one shifts every later implicit value. OperatorType and
 * InternalDoubleType give their undefined member -1.
 */
namespace CALVETIX.GarleVia.Wrapper
{
    using CALVETIX.GarleVia.Wrapper.Properties;

    #pragma warning disable 1591

    /// <summary>The operator type.</summary>
    public enum OperatorType
    {
        /// <summary>
        /// Members 0 to 9 are pinned explicitly; every later member is numbered implicitly from
        /// there.
        /// </summary>
        OPERATOR_BRACKET_OPEN = 0,
        OPERATOR_BRACKET_CLOSE = 1,
        OPERATOR_ADD = 2,
        OPERATOR_SUBSTRACT = 3,
        OPERATOR_MULPTIPLY = 4,
        OPERATOR_RAISE = 5,
        OPERATOR_DIVIDE = 6,
        OPERATOR_MODULO = 7,
        OPERATOR_ABS = 8,
        OPERATOR_SIGN = 9,
        /// <summary>
        /// Continues from OPERATOR_SIGN, so this is 10 and each following member adds one, e.g.
        /// OPERATOR_EXTERNAL is 67 and OPERATOR_RADIUS is 81; adding a member here renumbers all
        /// that follow.
        /// </summary>
        OPERATOR_PREV,
        OPERATOR_EQUAL,
        OPERATOR_UNEQUAL,
        OPERATOR_LESS,
        OPERATOR_LESS_OR_EQUAL,
        OPERATOR_LARGER,
        OPERATOR_LARGER_OR_EQUAL,
        OPERATOR_AND,
        OPERATOR_OR,
        OPERATOR_XOR,
        OPERATOR_SHIFT_LEFT,
        OPERATOR_SHIFT_RIGHT,
        OPERATOR_SINE,
        OPERATOR_COSINE,
        OPERATOR_TANGENS,
        OPERATOR_SINEH,
        OPERATOR_COSINEH,
        OPERATOR_TANGENSH,
        OPERATOR_ASINE,
        OPERATOR_ACOSINE,
        OPERATOR_ATANGENS,
        OPERATOR_EXP,
        OPERATOR_LOG,
        OPERATOR_LN,
        OPERATOR_SQRT,
        OPERATOR_IF,
        OPERATOR_ANDB,
        OPERATOR_ORB,
        OPERATOR_XORB,
        OPERATOR_NOTB,
        OPERATOR_TESTBIT,
        OPERATOR_TESTMASK,
        OPERATOR_TESTMASKS,
        OPERATOR_TIMER,
        OPERATOR_MIN,
        OPERATOR_MAX,
        OPERATOR_MEAN,
        OPERATOR_MINOR,
        OPERATOR_MAJOR,
        OPERATOR_FLOOR,
        OPERATOR_CEIL,
        OPERATOR_ROUND,
        OPERATOR_INTEGRAL,
        OPERATOR_ADD_INTEGRAL,
        OPERATOR_UPPER_INTEGRAL,
        OPERATOR_DIFFERENTIAL,
        OPERATOR_TIME,
        OPERATOR_LIN,
        OPERATOR_POS_EDGE,
        OPERATOR_NEG_EDGE,
        OPERATOR_FLIPFLOPT,         //!<will react on rising and falling edge (change)
        OPERATOR_FLIPFLOPD,         //!<will react only on rising (setD) or falling edge (resetD)
        OPERATOR_MONOFLOP,
        OPERATOR_COUNTER,
        OPERATOR_TIMEDIFF,
        OPERATOR_IS_NOVALUE,
        OPERATOR_COUNT,
        OPERATOR_EXTERNAL,
        OPERATOR_SEPARATOR,
        OPERATOR_NEGATE,
        OPERATOR_PREVN,
        OPERATOR_NOT,
        OPERATOR_VALID,
        OPERATOR_SECOND,
        OPERATOR_MINUTE,
        OPERATOR_HOUR,
        OPERATOR_FILTER_BUTTERWORTH_HP,
        OPERATOR_FILTER_BUTTERWORTH_LP,
        OPERATOR_FILTER_BUTTERWORTH_BP,
        OPERATOR_FILTER_BUTTERWORTH_BS,
        OPERATOR_ANGLE,
        OPERATOR_RADIUS,
        /// <summary>
        /// The explicit -1 leaves the numbering of the members above it unchanged.
        /// </summary>
        OPERATOR_UNDEFINED = -1,
    }

    /// <summary>The constant type.</summary>
    public enum ConstantType
    {
        /// <summary>
        /// Numbered implicitly from 0, so VARIABLE_PARAMETER_SAMPLETIME is 6.
        /// </summary>
        CONSTANT_PI,
        CONSTANT_COUNT,
        OPERAND_SYSTEMRATE,
        OPERAND_SYSTEMTIME,
        OPERAND_LOCALTIME,
        VARIABLE_PARAMETER_SAMPLERATE,
        VARIABLE_PARAMETER_SAMPLETIME,
    }

    /// <summary>The internal double type.</summary>
    public enum InternalDoubleType
    {
        /// <summary>
        /// Starts at 1, so SystemTime, LocalTime and NaN are 2, 3 and 4, and 0 has no name.
        /// </summary>
        SystemRate = 1,
        SystemTime,
        LocalTime,
        NaN,
        Undefined = -1,
    }

    public enum ExternalParameterType
    {
        PARAMETER_TYPE_INIT_PARAMETER_DOUBLE,
        PARAMETER_TYPE_INIT_PARAMETER_STRING,
        /// <summary>
        /// The explicit 16 leaves a gap after the two init parameter kinds, which are 0 and 1.
        /// </summary>
        PARAMETER_TYPE_VARIABLE_DOUBLE = 16,
        /// <summary>
        /// Sets bit 0x8000 on the base value, giving 0x8010 (32784); clearing that bit yields
        /// PARAMETER_TYPE_VARIABLE_DOUBLE again.
        /// </summary>
        PARAMETER_TYPE_VARIABLE_DOUBLE_OPTIONAL = PARAMETER_TYPE_VARIABLE_DOUBLE | 0x8000,
    }
}
#pragma warning restore 1591
