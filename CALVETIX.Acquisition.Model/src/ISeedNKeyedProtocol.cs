namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface for protocols allowing Request Seed & Send Key.
    /// </summary>
    public interface ISeedNKeyedProtocol
	{
        /// <summary>
        /// Turns the seed-and-key exchange on or off.
        /// </summary>
        bool UseSeedAndKey
        {
            get; 
            set;
        }

        /// <summary>
        /// File used for the seed-and-key exchange.
        /// </summary>
        string SeedAndKeyFilename
        {
            get;
            set;
        }
    }
}
