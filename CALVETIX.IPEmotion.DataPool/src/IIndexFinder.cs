/*
 * Declares a search for an index in a list of doubles, by search type and direction. One overload
 * limits the search to a start and end index.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    public interface IIndexFinder
    {
        int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection);
        int GetIndex(IList<double> source, double value, SearchType borderSearch, SearchDirection searchDirection, int startIndex, int endIndex);
    }
}
