// A stand-in for the licence source (licence server or dongle) that CALVETIX.IPEmotion.License asks,
// written from that part's needs. It always refuses: no licence is found, every item reads as not licensed.
namespace CALVETIX.Shared.Licensing
{
    /// <summary>
    /// The licence server or dongle.
    /// </summary>
    public static class LicenseSource
    {
        /// <summary>
        /// Reads the licensed value of an item; 0 means the item is not licensed.
        /// </summary>
        public static uint Read(string item)
        {
            return 0;
        }

        /// <summary>
        /// Hands the licence info of a licensed item (a plug-in) to the licence source.
        /// </summary>
        public static void Register(uint itemId, string name, string[] info)
        {
        }
    }
}
