using System;
using System.Collections.Generic;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Represents a formula operand
    /// </summary>
    public class FormulaOperand : FormulaElement
    {
        /// <summary>
        /// False unless the three-argument constructor is used; readonly, so it cannot change after
        /// construction.
        /// </summary>
        private readonly bool constant;
        private readonly Dictionary<string, object> additionalProperties = new Dictionary<string, object>();

        /// <summary>
        /// Creates a new instance of FormulaOperand
        /// </summary>
        /// <param name="name">A name of an operand</param>
        /// <param name="desc">A description of an operand</param>
        public FormulaOperand(string name, string desc) : base(name, desc) { }
        /// <summary>
        /// Creates a new instanc eof FormulaOperand
        /// </summary>
        /// <param name="name">A name of an operand</param>
        /// <param name="desc">A description of an operand</param>
        /// <param name="isConstant">Defines whether the operand is a constant</param>
        public FormulaOperand(string name, string desc, bool isConstant) : this(name, desc)
        {
            this.constant = isConstant;
        }


        /// <summary>
        /// Allows to manage additional operand's properties
        /// </summary>
        /// <param name="propertyName">A name of an additional property</param>
        /// <param name="value">A value of an additional property</param>
        public void AddAdditionalProperty(string propertyName, object value)
        {
            // Dictionary.Add throws on a duplicate or null property name, so each name can be
            // added only once.
            additionalProperties.Add(propertyName, value);
        }

        /// <summary>
        /// Allows to get operand's additonal properties
        /// </summary>
        internal Dictionary<string, object> AdditionalProperties
        {
            get
            {
                // Returns the live dictionary, so changes made by internal callers affect this
                // operand.
                return additionalProperties;
            }
        }

        /// <summary>
        /// Returns the operand name declared at construction time if the operand is constant, otherwise
        /// concatenates name pieces and returns the result.
        /// </summary>
        /// <param name="prefix">A prefix to be added to a name</param>
        /// <param name="postfix">A postfix to be added to a name</param>
        /// <returns>Detailed name of an operand</returns>
        public string GetOperandName(string prefix, string postfix)
        {
            // A constant ignores prefix and postfix. With Name "x", ("[", "]") gives "[x]", or
            // just "x" if constant.
            if (constant) return Name;
            return prefix + Name + postfix;
        }

        /// <summary>
        /// Changes the name of an operand
        /// </summary>
        /// <param name="newName">A new name of an operand</param>
        public void Rename(string newName)
        {
            // The constant flag and additional properties are kept, so a renamed constant still
            // returns the new name without prefix or postfix.
            Name = newName;
        }
    }

    /// <summary>
    /// Represents a Pool element
    /// </summary>
    public class FormulaPoolElement : FormulaElement, IPoolObject
    {
        private readonly string elemFormula = String.Empty;

        public FormulaPoolElement(string name, string desc, string formula) : base(name, desc)
        {
            // Stored as given; a null formula replaces the empty default.
            this.elemFormula = formula;
        }

        /// <summary>
        /// formula of a pool element
        /// </summary>
        public string Formula
        {
            get
            {
                return elemFormula;
            }
        }

        /// <summary>
        /// Content of a pool element  
        /// </summary>
        public string Content
        {
            // Content and Formula return the same stored string.
            get
            {
                return elemFormula;
            }
        }
    }
}
