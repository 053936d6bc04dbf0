/*
 * DAQ types: TimeSync 0, AngularSync 1, STIM 2, Polling 254, NotAssigned 255.
 */
namespace CALVETIX.Shared.Types {

    public enum DaqType {

        TimeSync,
        AngularSync,
        Polling = 254,
        NotAssigned = 255,
        STIM = 2
    }
}
