namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// The entries of an ODT.
    /// </summary>
    public interface IOdtEntryList : IGenericParamObjectCollection<IOdtEntry>
    {
    }
}
