namespace CALVETIX.GarleVia.Wrapper
{   
    /// <summary>
    /// Base class for formula elements. This class cannot be used to access elements.
    /// Use one of the derived classes instead.
    /// </summary>
    public class FormulaElement
    {
        /// <summary>
        /// Parent operator of the element.
        /// </summary>
        private Operator parentOperator;

        /// <summary>
        /// Get parent operator of the element.
        /// </summary>
        public Operator ParentOperator { get { return this.parentOperator; } set { this.parentOperator = value; } }
        
        /// <summary>
        /// Get the element type.
        /// </summary>
        /// <returns>The element type.</returns>
        public virtual ElementType GetElementType()
        {
            // Derived classes override this; Undefined means an element of this base type alone.
            return ElementType.Undefined;
        }

        /// <summary>
        /// Flag if history is used.
        /// </summary>
        public virtual bool HistoryUsed
        {
            // False by default; derived elements override this to report history access.
            get { return false; }
        }

        /// <summary>
        /// Flag if time is used.
        /// </summary>
        public virtual bool TimeUsed
        {
            get { return false; }
        }

        /// <summary>
        /// Get the constant value of the element which is an operand.
        /// </summary>
        /// <returns>Constant value.</returns>
        public virtual object GetConstantValue()
        {
            // Null means the element is not a constant operand.
            return null;
        }
    }
}
