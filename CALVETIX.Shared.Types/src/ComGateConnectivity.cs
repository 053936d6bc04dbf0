/*
 * ComGate connectivity choices wlan and modem, with implicit values 0 and 1.
 */
namespace CALVETIX.Shared.Types {
    public enum ComGateConnectivity {

        wlan,

        modem,
    }
}
