/*
 * List of doubles that reports whether it holds times, relative or not, and converts an index or
 * value to DateTime.
 */
namespace CALVETIX.Shared.CompactFramework
{
    using System;
    using System.Collections.Generic;

    public interface IValueList : IList<double>
    {
        bool IsTimeFormat
        {
            get;
        }

        bool IsRelativeTime
        {
            get;
        }

        DateTime GetValueAsDateTime(Int32 index);

        DateTime GetValueAsDateTime(Double value);


        DateTime GetValueAsDisplayDateTime(Int32 index);

        DateTime GetValueAsDisplayDateTime(Double value);
    }
}
