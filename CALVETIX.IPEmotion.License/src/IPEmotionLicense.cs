using CALVETIX.Shared.Licensing;

namespace CALVETIX.IPEmotion.License
{
    /// <summary>
    /// The licence of the program: edition, feature flags, limits and the licensed system, as read from
    /// the licence source. An item the source does not license reads as 0 (off, no channels, Lite).
    /// </summary>
    public static class IPEmotionLicense
    {
        /// <summary>
        /// The licensed edition.
        /// </summary>
        public static IPEmotionVersionType VersionType
        {
            get { return (IPEmotionVersionType)LicenseSource.Read("VersionType"); }
        }

        /// <summary>
        /// True when the program has no registered licence.
        /// </summary>
        public static bool IsUnregistered()
        {
            return LicenseSource.Read("Registered") == 0;
        }

        /// <summary>
        /// Plug-ins of every manufacturer may be active.
        /// </summary>
        public static bool AdditionalPlugIns
        {
            get { return LicenseSource.Read("AdditionalPlugIns") != 0; }
        }

        public static bool InstrumentationAndControl
        {
            get { return LicenseSource.Read("InstrumentationAndControl") != 0; }
        }

        public static bool Control
        {
            get { return LicenseSource.Read("Control") != 0; }
        }

        public static bool Climate
        {
            get { return LicenseSource.Read("Climate") != 0; }
        }

        public static bool MessageTrace
        {
            get { return LicenseSource.Read("MessageTrace") != 0; }
        }

        public static int MaxStorageGroups
        {
            get { return (int)LicenseSource.Read("MaxStorageGroups"); }
        }

        public static int MaxChannels
        {
            get { return (int)LicenseSource.Read("MaxChannels"); }
        }

        /// <summary>
        /// Serial number of the licensed system; 0 binds the licence to no system.
        /// </summary>
        public static uint SystemSerialNumber
        {
            get { return LicenseSource.Read("SystemSerialNumber"); }
        }

        public static int DeviceCount
        {
            get { return (int)LicenseSource.Read("DeviceCount"); }
        }

        /// <summary>
        /// Licence code of a plug-in; 0 when the plug-in is not licensed.
        /// </summary>
        public static uint GetPlugInLicenseCode(uint plugInId)
        {
            return LicenseSource.Read("PlugIn" + plugInId);
        }

        /// <summary>
        /// Hands the licence info of a plug-in to the licence source.
        /// </summary>
        public static void SetPlugInLicenseInfo(uint licenseId, string caption, string[] licenseInfo)
        {
            LicenseSource.Register(licenseId, caption, licenseInfo);
        }
    }
}
