/*
 * Extends project properties with a table name and an internal-type flag.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IProjectPropertyEx : IProjectProperty
    {
        string TableName { get; }
        bool ParameterTypeInternal { get; }
    }
}
