/*
 * Kinds of script change passed to ScriptChangedHandler, valued 0 to 2.
 */
namespace CALVETIX.IPEmotion.Model
{
    public enum ScriptActionType
    {
        Deleted,
        NameChanged,
        ScriptChanged
    };
}
