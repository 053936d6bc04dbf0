/*
 * Signature of the IProgramExecutor.ScriptChanged event, taking the kind of change and the names.
 */
namespace CALVETIX.IPEmotion.Model
{
    public delegate void ScriptChangedHandler(ScriptActionType type, ScriptChangedEventData data);
}
