namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Carries only the common ID and name properties.
    /// </summary>
    public class FibexController : FibexObject
    {
    }
}
