/*
 * Carries the old and new script names with each ScriptChanged notification.
 */
namespace CALVETIX.IPEmotion.Model
{
    public struct ScriptChangedEventData
    {
        public string oldName;
        public string newName;
    }
}
