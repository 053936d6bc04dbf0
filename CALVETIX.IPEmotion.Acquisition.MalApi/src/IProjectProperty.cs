/*
 * Read-only counterpart of IMalProjectParameter's members: key, name, value and flag, none with a
 * setter.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IProjectProperty
    {
        string ParameterKey { get; }

        string ParameterName { get; }

        string ParameterValue { get; }

        bool ParameterTypeNotEmpty { get; }
    }
}
