namespace CALVETIX.Shared.Types {

    /// <summary>
    /// IP protocol version of an XCP ethernet transport layer; Unknown when none is given.
    /// </summary>
    public enum IPAddressType {

        Unknown,

        IPv4,

        IPv6,
    }
}
