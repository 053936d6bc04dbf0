using System;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Event arguments for reporting a result from Formula validation
    /// </summary>
    public class FormulaValidateEventArgs : EventArgs
    {
        /// <summary>
        /// Creates a new instance of FormulaValidateEventArgs
        /// </summary>
        /// <param name="value">formula to be validated</param>
        public FormulaValidateEventArgs(string value)
        {
            // Only the formula is set here; ErrorPosition stays -1 and ErrorDescription empty
            // until a handler writes a validation result into them.
            Formula = value;
        }

        /// <summary>
        /// Contains the validated formula
        /// </summary>
        public string Formula;

        /// <summary>
        /// Contains validation results (error index)
        /// </summary>
        public int ErrorPosition = -1;

        /// <summary>
        /// Contains validation results (error message)
        /// </summary>
        public string ErrorDescription = String.Empty;
    }
}
