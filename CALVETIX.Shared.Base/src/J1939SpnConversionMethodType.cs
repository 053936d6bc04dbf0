namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Layout of the SPN bits in a J1939 trouble code.
    /// Undefined and Method4 take the default layout.
    /// </summary>
    public enum J1939SpnConversionMethodType
    {
        Undefined,
        LastBitCoded,
        FirstBitCoded,
        Method4
    }
}
