/*
 * Table scaling read during import, held as a dictionary from double keys to double values, with
 * interpolation and default-value settings.
 */
using CALVETIX.Acquisition.Model;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public interface ICompuTabImporter : ICompuTabScaling, IDictionary<double, double>
    {
        CompuTabInterpolationType InterpolationType { get; }
        CompuTabDefaultValueType DefaultValueType { get; }
        double DefaultValue { get; }
    }
}
