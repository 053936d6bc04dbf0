/*
 * Exposes a pool element as three read-only strings: name, content and description.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    public interface IMalPoolElement
    {
        string Name
        {
            get;
        }
        string Content
        {
            get;
        }
        string Description
        {
            get;
        }
    }
}
