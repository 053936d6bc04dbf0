/*
 * Carries a formula text to validate, with public fields whose defaults are -1 for ErrorPosition
 * and empty for ErrorDescription.
 */
using System;

namespace CALVETIX.Visual.Controls
{
    public class FormulaValidateEventArgs: EventArgs
    {
        public string Formula;
        public int ErrorPosition = -1;
        public string ErrorDescription = string.Empty;

        public FormulaValidateEventArgs(string value)
        {
            Formula = value;
        }
    }
}
