namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents the signal length definition of signal size attribute
    /// </summary>
    public interface IDltSignalSizeDefinition : IVariableSizedSignalDefinition
    {
        /// <summary>
        /// optional signal size for user defined signal types
        /// The signedness must be parsed from context of type, just as for standard types.
        /// </summary>
        int BitCount { get; set; }
    }
}
