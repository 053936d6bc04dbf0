namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Panel managing the verbal table of a channel; the same panel as VerbalTableIntPanel,
    /// shown for the verbal table scaling mode.
    /// </summary>
    public class VerbalTablePanel : VerbalTableIntPanel
    {
    }
}
