/*
 * UDS trace output formats standard and ediabas, with values 0 and 1.
 */
namespace CALVETIX.Shared.Types {
    public enum UDSTraceFormat {

        standard,

        ediabas,
    }
}
