using System;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Switches the script recorder off while it lives; Dispose puts back the earlier state, so the
    /// inner steps of one recorded change are not recorded again.
    /// </summary>
    public sealed class ScriptRecordingSurpresser : IDisposable
    {
        private readonly bool recorderActive = ScriptRecorder.RecorderActive;

        public ScriptRecordingSurpresser()
        {
            ScriptRecorder.RecorderActive = false;
        }

        public void Dispose()
        {
            ScriptRecorder.RecorderActive = recorderActive;
        }
    }
}
