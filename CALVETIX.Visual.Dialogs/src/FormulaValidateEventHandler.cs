namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Handler of the formula validation event.
    /// </summary>
    public delegate void FormulaValidateEventHandler(object source, FormulaValidateEventArgs e);
}
