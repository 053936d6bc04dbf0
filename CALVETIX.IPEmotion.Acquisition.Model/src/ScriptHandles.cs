/*
 * Creates the run, done and error events for one script of one element as named manual-reset
 * events, all unsignaled at first. Each name combines a prefix with the current process ID,
 * element ID and script name, so code that builds the same name shares the same system event.
 */
using System;
using System.Threading;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ScriptHandles
    {
        public ScriptHandles(int elementId, String scriptName)
        {
            ScriptName = scriptName;
            String suffix = String.Format("SequenceControlScript_{0}_{1}_{2}", System.Diagnostics.Process.GetCurrentProcess().Id, elementId, scriptName);
            RunHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "Event_Run" + suffix);
            DoneHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "Event_Done" + suffix);
            ErrorHandle = new EventWaitHandle(false, EventResetMode.ManualReset, "Event_Error" + suffix);
        }
        public String ScriptName { get; private set; }
        public EventWaitHandle RunHandle { get; private set; }
        public EventWaitHandle DoneHandle { get; private set; }
        public EventWaitHandle ErrorHandle { get; private set; }
    }
}
