/*
 * Project-settings node whose only added member is the ProjectTemplateChanged event.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    public interface IMalProjectSettings : IMalNode
    {
        event ProjectTemplateChangedEventHandler ProjectTemplateChanged;
    }
}
