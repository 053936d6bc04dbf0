namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>Keys of the additional informations of an error; a message text names them as &lt;Key&gt;.</summary>
    public enum AddInfoKey
    {
        ErrorModul,
        ErrorText,
        TipText,
        VALUE,
        PARENT
    }
}
