namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A range of text positions, from cpMin up to (not including) cpMax.
    /// </summary>
    public struct CharacterRange
    {
        public int cpMin;
        public int cpMax;

        public CharacterRange(int cpMin, int cpMax)
        {
            this.cpMin = cpMin;
            this.cpMax = cpMax;
        }
    }
}
