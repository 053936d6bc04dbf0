/*
 * Adds an error text to CancelEventArgs, so a handler can set Cancel and say why.
 */
using System.ComponentModel;

namespace CALVETIX.Visual.Dialogs
{
    public class PhysicalUnitCancelEventArgs : CancelEventArgs
    {
        public string ErrorText { get; set; }
    }
}
