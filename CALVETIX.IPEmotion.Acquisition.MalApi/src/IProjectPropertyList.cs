/*
 * Count-and-index access: call GetPropertyCount, then GetProperty for each index.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IProjectPropertyList
    {
        int GetPropertyCount();

        IProjectProperty GetProperty(int index);
    }
}
