using System;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The old and the new display base (2, 8, 10 or 16) of a number editor.
    /// </summary>
    public class DisplayBaseChangedEventArgs : EventArgs
    {
        public DisplayBaseChangedEventArgs(int oldBase, int newBase)
        {
            OldBase = oldBase;
            NewBase = newBase;
        }

        public int OldBase { get; private set; }

        public int NewBase { get; private set; }
    }
}
