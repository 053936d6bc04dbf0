namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Encoding of a variable sized string or byte array.
    /// </summary>
    public enum StringEncodingType
    {
        ByteArray,
        Ascii,
        Utf8
    }
}
