namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// The ODTs of a predefined DAQ list.
    /// </summary>
    public interface IOdtList : IGenericParamObjectCollection<IOdt>
    {
    }
}
