/*
 * Lists the search types, from crossings through border cases to equality and range.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public enum SearchType
    {
        CrossingPrevious = 0,
        CrossingNext = 1,
        CrossingNearest = 2,
        NextOrLast = 3,
        PreviousOrFirst = 4,
        Equals = 5,
        NearestInRange = 6
    }
}
