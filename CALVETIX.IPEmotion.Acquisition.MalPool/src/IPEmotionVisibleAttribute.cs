using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Tells whether a property is shown to the user in IPEmotion.
    /// </summary>
    public class IPEmotionVisibleAttribute : Attribute
    {
        public IPEmotionVisibleAttribute(bool visible)
        {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
