using System;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The match chosen in the find all results, and whether the editor takes the focus.
    /// </summary>
    public class FindAllResultsViewEventArgs : EventArgs
    {
        public FindAllResultsViewEventArgs(CharacterRange charRange, bool focus)
        {
            CharRange = charRange;
            Focus = focus;
        }

        public CharacterRange CharRange { get; private set; }

        public bool Focus { get; private set; }
    }
}
