using CALVETIX.Acquisition.Model;


namespace CALVETIX.Import.Interfaces
{
    public enum CompuTabInterpolationType
    {
        TAB_INTP,
        TAB_NOINTP,
    }

    public enum CompuTabDefaultValueType
    {
        DEFAULT_VALUE_STRING    /* default value is stored as string */,
        DEFAULT_VALUE_NUMERIC   /* default value is stored as physical value */,
    }

    /// <summary>
    /// TAB_VERB is the only member, and CompuVTabScalingImporter always returns it.
    /// </summary>
    public enum CompuVTabType
    {
        TAB_VERB,
    }
}
