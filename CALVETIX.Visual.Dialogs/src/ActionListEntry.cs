/*
 * Pairs an image with a description; the constructor is the only code here that sets either value.
 */
namespace CALVETIX.Visual.Dialogs
{
    public class ActionListEntry
    {
        /// <summary>
        /// Arguments are not checked, so a null image or description is stored as passed.
        /// </summary>
        public ActionListEntry(System.Drawing.Image actionIcon, string actionDescription)
        {
            Icon = actionIcon;
            Description = actionDescription;
        }

        public System.Drawing.Image Icon { get; private set; }

        public string Description { get; private set; }
    }
}
