/*
 * Defines named integer codes for operator kinds; the enum holds only the numbers, with no
 * behaviour attached, and every member except the last takes its value from its position.
 */
namespace CALVETIX.GarleVia.Wrapper
{
    public enum OperatorType
    {
        /// <summary>
        /// The explicit zero starts a consecutive run, so each later member is one more than the
        /// one above it: OPERATOR_ADD is 2, OPERATOR_COUNT is 79 and OPERATOR_SEPARATOR is 81;
        /// inserting, removing or reordering a member shifts the value of every member after it.
        /// </summary>
        OPERATOR_BRACKET_OPEN = 0,
        OPERATOR_BRACKET_CLOSE,
        OPERATOR_ADD,
        OPERATOR_SUBSTRACT,
        OPERATOR_MULPTIPLY,
        OPERATOR_RAISE,
        OPERATOR_DIVIDE,
        OPERATOR_MODULO,
        OPERATOR_ABS,
        OPERATOR_SIGN,
        OPERATOR_NEGATE,
        OPERATOR_PREV,
        OPERATOR_PREVN,
        OPERATOR_NOT,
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
        OPERATOR_VALID,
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
        OPERATOR_FLIPFLOPT,
        OPERATOR_FLIPFLOPD,
        OPERATOR_MONOFLOP,
        OPERATOR_COUNTER,
        OPERATOR_TIMEDIFF,
        OPERATOR_SECOND,
        OPERATOR_MINUTE,
        OPERATOR_HOUR,
        OPERATOR_FILTER_BUTTERWORTH_HP,
        OPERATOR_FILTER_BUTTERWORTH_LP,
        OPERATOR_FILTER_BUTTERWORTH_BP,
        OPERATOR_FILTER_BUTTERWORTH_BS,
        OPERATOR_ANGLE,
        OPERATOR_RADIUS,
        OPERATOR_IS_NOVALUE,
        OPERATOR_COUNT,
        OPERATOR_EXTERNAL,
        OPERATOR_SEPARATOR,
        /// <summary>
        /// The explicit -1 lies outside the 0 to 81 run and, being declared last, does not shift
        /// any other member's value.
        /// </summary>
        OPERATOR_UNDEFINED = -1,
    }
}
