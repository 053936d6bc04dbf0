/*
 * Trigger methods from NO_TRIGGER to START_AND_STOP, with implicit values 0 to 4.
 */
namespace CALVETIX.Shared.Types {
    public enum TriggerMethod {

        NO_TRIGGER,

        ONLY_START,

        ONLY_STOP,

        START_AND_STOP_SAME,

        START_AND_STOP,
    }
}
