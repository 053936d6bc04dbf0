using System;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using System.IO;

namespace CALVETIX.IPEmotion.Acquisition.MalApiEx
{
    /// <summary>
    /// Changing and Changed share one argument type so a block operation can pass the same data
    /// before and after the change.
    /// </summary>
    public delegate void MalConfigurationChangingEventHandler(object sender, MalConfigurationChangeEventArgs e);
    public delegate void MalConfigurationChangedEventHandler(object sender, MalConfigurationChangeEventArgs e);
    public delegate void ChannelAliasSelectionEventHandler(object sender, ChannelAliasSelectionEventArgs e);

    public interface IMalChannelAlias : IMalNode
    {
        IMalChannel SourceChannel { get; set; }
        string DisplayIdentifier { get; set; }
    }

    public interface IMalChannelAliasContainer : IMalNode
    {
        event ChannelAliasSelectionEventHandler ChannelAliasSelection;
    }

    /// <summary>
    /// Numeric values are fixed so they match the acquisition engine's mode codes; UNDEFINED is
    /// 0xFFFF rather than a next ordinal.
    /// </summary>
    public enum MalAcquisitionMode
    {
        ACQUISITION_MODE_OFF = 0,
        ACQUISITION_MODE_TEST = 1,  // acquisition test mode: data will be displayed, saved values could be checked
        ACQUISITION_MODE_DISPLAYING = 2,  // display only mode: data will be displayed,
                                          // at each time an other behavior could be switched with the command wat_execute_new_behaviour(.)
        ACQUISITION_MODE_STORAGE = 3,  // storage mode: data saving with optional display, at each time a save could preceded or interrupted with the command wat_execute_new_behaviour(.)
        ACQUISITION_MODE_SIMULATION = 4,  // simulation mode: all hardware functions will be simulated, for simulation values a CSV file is needed which defines the behavior
        ACQUISITION_MODE_UNDEFINED = 0xFFFF  // undefined mode
    }

    /// <summary>
    /// The comments here are in German; the descriptions are kept unchanged.
    /// </summary>
    public interface IMalDescriptionEx : IMalDescription
    {
        // Produktvariante [Komfort oder Professional]...
        bool UseStandardDialogs { get; }

        // Name des Dokumentations-Layouts oder "" falls Standard
        string SkinName { get; }

        // Rainflow-Algorithmus [0->ASTM] oder 1->AFD]
        int RainflowAlgorithm { get; }

        // Professional Edition [true] oder Komfort-Edition [false]
        bool ProfessionalEdition { get; }

        // Default-Einstellung für MALs [in sec]
        double NoValueTimeout { get; }

        #region Version strings
        /// <summary>
        /// Unified platform version like "12.4".
        /// </summary>
        string ApplicationVersion { get; }
        #endregion

        #region User Options
        /// <summary>
        /// Get value of an option from a user option block.
        /// </summary>
        /// <param name="subConfigName">Name of the user option block.</param>
        /// <param name="optionName">Name of the option to be accessed.</param>
        /// <returns>Value of the accessed option or null if not found.</returns>
        object GetSubConfigOptionValue(string subConfigName, string optionName);

        /// <summary>
        /// Set user option value.
        /// </summary>
        /// <param name="subConfigName">Name of the user option block.</param>
        /// <param name="optionName">Name of the option to be accessed.</param>
        /// <param name="optionValue">New value of the option.</param>
        void SetSubConfigOptionValue(string subConfigName, string optionName, object optionValue);
        #endregion

        #region GPG
        /// <summary>
        /// Get the file name with path of the default GPG key stored in the corresponding settings file.
        /// </summary>
        string DefaultGpgKeyFileName { get; }
        
        /// <summary>
        /// Encrypts the given file with the public key of the given recipient and stores it in the given destination file name.
        /// </summary>
        /// <param name="srcFileName">source file to be encrypted</param>
        /// <param name="keyUserId">UserId of the receiver's public key</param>
        /// <param name="dstFileName">name of the encrypted destination file</param>
        /// <returns>True if successful, otherwise false.</returns>
        bool EncryptFile(string srcFileName, string keyUserId, string dstFileName);
        
        /// <summary>
        /// Returns the private key that was loaded/created when this instance of IPEmotion was created, but doesn't manipulate internal data.
        /// </summary>
        MemoryStream GetPrivateKeyWithRemovedPassphrase();
        #endregion
    }

    public interface IMalConfigurationEx : IMalConfiguration, IMalNode
    {
        /// <summary>
        /// Both handlers are registered together, so the changing and changed notifications of a
        /// block operation reach one pair of callbacks.
        /// </summary>
        void RegisterBlockOperations(MalConfigurationChangingEventHandler changingHandler, MalConfigurationChangedEventHandler changedHandler);

        // Netzlaufwerkliste...
        List<IMalNetDrive> NetDriveList { get; }

        // Little- or Big-Endian architecture? ...
        bool IsLE { get; }

        // Behavioursdateien von AMD...
        List<IMalConfigurationExtension> SubPlugInList { get; }

        // Liefert den absoluten Namen des Workspaces...
        string CurrentWorkspaceFileName { get; }

        // aktuelle IPEmotion Aufnahmebetriebsart...
        MalAcquisitionMode CurrentMalAcquisitionMode { get; }
    }

    public interface IMalNodeEx : IMalNode
    {
        // Professional Edition oder Komfort-Edition...
        bool UseStandardDialogs { get; }

        // Name des Dokumentations-Layouts oder "" falls Standard
        string SkinName { get; }

        /// <summary>
        /// Exports to a CAN database file of the given type at the given baud rate and returns a
        /// string result.
        /// </summary>
        string DoExportToCanDb(string fileName, string typeName, double baudRate);
    }

    public interface IMalNetDrive
    {
        // Netzlaufwerknutzer...
        string UserId { get; }

        // Netzlaufwerkpasswort (Achtung, Passwort decodiert)...
        string Password { get; }

        // Slot aktiv ...
        bool IsActive { get; }

        /// <summary>
        /// NetworkLink is the share path and MappedDrive the local drive it is mapped to; Available
        /// reports whether the share can currently be reached.
        /// </summary>
        string NetworkLink { get; }
        string MappedDrive { get; }
        bool Available { get; }
        string DisplayName { get; }
    }
}
