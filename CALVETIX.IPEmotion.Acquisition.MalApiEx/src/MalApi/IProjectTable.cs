/*
 * Defines read-only access to named tables, each with a header list and rows fetched by index,
 * plus an indexed table list.
 */
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IProjectTable
    {
        string TableName { get; }
        List<string> HeaderList { get; }
        int EntryListCount { get; }
        List<string> GetEntryList(int index);
    }

    public interface IProjectTableList
    {
        int GetTableCount();
        IProjectTable GetTable(int index);
    }
}
