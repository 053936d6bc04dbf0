/*
 * An importable verbal table that also flags whether its ranges are integer ranges.
 */
using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{
    public interface IVTabScalingImporter : IVTabImporter, IVTabScaling
    {
        bool IsIntegerRange { get; set; }
    }
}
