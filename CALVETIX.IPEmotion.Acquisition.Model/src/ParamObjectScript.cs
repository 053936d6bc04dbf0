namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.Shared;
    using CALVETIX.Shared.Model;

    /// <summary>
    /// Script path of a tree object: what it records as IMacroRecording, empty otherwise.
    /// </summary>
    public static class ParamObjectScript
    {
        public static string HierarchieToScriptCode(this IParamObject paramObject)
        {
            IMacroRecording recording = paramObject as IMacroRecording;
            return recording == null ? string.Empty : recording.HierarchieToScriptCode();
        }
    }
}
