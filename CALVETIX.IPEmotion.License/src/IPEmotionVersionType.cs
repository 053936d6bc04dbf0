namespace CALVETIX.IPEmotion.License
{
    /// <summary>
    /// The licensed edition. Without a licence the program runs as Lite.
    /// </summary>
    public enum IPEmotionVersionType
    {
        Lite,
        Professional,
        TS_IPEmotionAsDevice,
    }
}
