namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Only member is 0; any stored value is MByte.
    /// </summary>
    public enum ByteSpaceUnits {

        /// <summary>
        /// 2**20 Bytes
        /// </summary>
        MByte,
    }
}
