namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// TabLinkList is a container for the template-UI-tab-links.
    /// </summary>
    public class MalUiTabLinkList : MalPoolObject
    {
    }
}
