namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Zeiger auf die Funktion, um das Ereignis FormulaValidate der XtraMeasurementReport-Class zu verarbeiten. 
    /// </summary>
    public delegate void FormulaValidateEventHandler(object source, FormulaValidateEventArgs e);
}
