namespace CALVETIX.GarleVia.Wrapper
{   
    /// <summary>
    /// Constant double value operand.
    /// </summary>
    public class ConstantDouble : FormulaElement
    {
        /// <summary>
        /// Initialization value.
        /// </summary>
        private readonly double doubleValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Value of the constant operand.</param>
        public ConstantDouble(double value) 
        {
            // The value is fixed at construction; the element has no setter, so a changed constant
            // needs a new element.
            this.doubleValue = value;
        }

        /// <summary>
        /// Get type of the element.
        /// </summary>
        /// <returns>Element type.</returns>
        public override ElementType GetElementType()
        {
            // Formula.AddElement creates this class only for elements the native engine reports
            // with this type.
            return ElementType.OperandConstantDouble;
        }

        /// <summary>
        /// Get the constant value.
        /// </summary>
        public double DoubleValue { get { return this.doubleValue; } }

        /// <summary>
        /// Get the constant value of the element which is an operand.
        /// </summary>
        /// <returns>Constant value.</returns>
        public override object GetConstantValue()
        {
            // Boxed as object so callers can read constants through the base class, which returns
            // null for non-constant elements.
            return this.doubleValue;
        }
    }
}
