namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A field of TEDS data that the TEDS editor can change.
    /// </summary>
    public class EditableTedsProperty
    {
        /// <summary>
        /// The characters of 5-bit text (IEEE 1451.4 Chr5); a character's code is its index.
        /// </summary>
        public static readonly char[] Char5Array = " ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_".ToCharArray();
    }
}
