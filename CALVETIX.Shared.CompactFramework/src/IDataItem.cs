/*
 * Contract exposing an item's X and Y values as two getter-only lists of doubles.
 */
namespace CALVETIX.Shared.CompactFramework
{
    using System;
    using System.Collections.Generic;

    public interface IDataItem
    {
        List<Double> XVector
        {
            get;
        }

        List<Double> YVector
        {
            get;
        }
    }

}
