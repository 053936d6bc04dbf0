namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's value-with-unit editor that is edited in a popup; it edits like IPEValueUnitEdit.
    /// </summary>
    public class RALVAZAValueUnitEditPopup : IPEValueUnitEdit
    {
    }
}
