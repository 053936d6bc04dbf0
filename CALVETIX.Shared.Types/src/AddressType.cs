namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the address type.
    /// </summary>
    public enum AddressType {

        /// <summary>
        /// Selects how an item is located: by memory address or by local identifier.
        /// </summary>
        Address,
        LocalId,
    }
}
