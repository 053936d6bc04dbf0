using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.DataPool;

namespace CALVETIX.IPEmotion.ImportPluginInterface
{
    /// <summary>
    /// Handler signature for StateChanged, following the standard sender and event-args pattern.
    /// </summary>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs e);
    
    /// <summary>
    /// Contract every import add-in implements so the host can list file types, option profiles and
    /// configuration details and run imports into a shared data pool.
    /// </summary>
    public interface IImportPlugin
    {
        // getter for the ImportID of the import plugin
        string ImportID { get; }

        // getter for the ImportTypeName of the import plugin
        string ImportTypeName { get; }

        // getter for the flag IsFileBased
        bool IsFileBased { get; }

        // getter for file extension of acceptable data files
        string[] FileExtensions { get; }

        // filename of the interface declaration
        string OptionsDeclarationFilename { get; }

        // filename of the configuration
        string OptionConfigurationFilename { get; }

        /// <summary>
        /// fills the DataPool containing all measured data objects with samples/analysiss/... 
        /// sourceInfo       = String containing information about the data to be imported
        /// dataPool         = result data pool
        /// tryMerge         = whether it is sufficient to only add samples/analysis
        /// tryContinuousTimeChannel = true if the plugin should return a DataPool with a continuous time channel
        ///                    (sampled with nominal sample rate), false if no special handling should be done. 
        ///                    Nominal sample rate should be same for all Channels
        /// </summary>
        void Import(string sourceInfo, DataPool.DataPool dataPool, bool tryMerge, bool tryContinuousTimeChannel, string optionProfile, bool lastFileOfGroup);

        /// <summary>
        /// Event reporting progress of plugin, returns a message and a progress value
        /// </summary>
        event StateChangedEventHandler StateChanged;

        /// <summary>
        /// Rates how well the given file fits this plugin; the host can compare ratings across
        /// plugins to choose one.
        /// </summary>
        ushort CalculateRatingLevel(string filename);

        /// <summary>
        /// Names of option profiles that can be passed as optionProfile to Import.
        /// </summary>
        List<string> OptionProfiles { get; }

        bool HasConfigurationWizard { get; }

        /// <summary>
        /// Unsigned, so zero is the smallest possible value.
        /// </summary>
        uint ManufacturerId { get; }
    }
}
