namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Supplied by a node extension that keeps a formula of its own.
    /// </summary>
    public interface IMalFormulaOwnerExtension
    {
        string GetFormula();

        /// <summary>
        /// Returns an error text, or null or empty when the formula was taken.
        /// </summary>
        string SetFormula(string formula);
    }
}
