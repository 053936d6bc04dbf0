/*
 * Transmission categories Polling, Slow, Medium, Fast and NotAssigned, with values 0 to 4.
 */
namespace CALVETIX.Shared.Types {
    public enum TransmissionCategory {

        Polling,

        Slow,

        Medium,

        Fast,

        NotAssigned
    }
}
