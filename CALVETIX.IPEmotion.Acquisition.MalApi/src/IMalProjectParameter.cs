/*
 * Describes one project parameter as a tree node. Key, name and the flag are read-only, and
 * ParameterValue is the only member with a setter.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IMalProjectParameter : IMalNode
    {
        string ParameterKey
        {
            get;
        }
        string ParameterName
        {
            get;
        }
        string ParameterValue
        {
            get;
            set;
        }
        bool ParameterTypeNotEmpty
        {
            get;
        }
    }
}
