namespace CALVETIX.Shared.Types {
    /// <summary>
    /// Specifies the XCP on FlexRay header configuration.
    /// </summary>
    public enum XcpOnFlexRayHeaderFormatType {

        /// <summary>
        /// Valid for PDU titled H<nr><aln>N<len>; it tells the length of the whole data structure of the PDU titled P<nr>-<service id>-<resolution>-<len>;
        /// </summary>
        HEADER_NAX,

        /// <summary>
        /// Implicit values 1 to 8 follow HEADER_NAX at 0; order defines stored numbers, so keep it
        /// when adding formats. Names list the header parts present: fill bytes, counter and
        /// length.
        /// </summary>
        HEADER_NAX_FILL,

        HEADER_NAX_CTR,

        HEADER_NAX_FILL3,

        HEADER_NAX_CTR_FILL2,

        /// <summary>
        /// Length comprises all: PID, FIL ,CTR ,LEN and all data header and additionally filling byte;
        /// </summary>
        HEADER_NAX_LEN,

        HEADER_NAX_CTR_LEN,

        HEADER_NAX_FILL2_LEN,

        HEADER_NAX_CTR_FILL_LEN,
    }
}
