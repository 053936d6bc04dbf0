namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Represents an element of a formulas, e.g. a Pool object, an Element, an Operator or a technical operator
    /// </summary>
    public class FormulaElement
    {
        /// <summary>
        /// Creates a new instance of FormulaElement
        /// </summary>
        /// <param name="name">Name of an element</param>
        /// <param name="desc">Description of an element</param>
        public FormulaElement(string name, string desc)
        {
            // Subclasses may change Name later, as FormulaOperand.Rename does, but Description can
            // only be set here. Both are stored as given, null included.
            Name = name;
            Description = desc;
        }

        /// <summary>
        /// A name of a formula element
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// A description of a formula element
        /// </summary>
        public string Description { get; private set; }
    }
}
