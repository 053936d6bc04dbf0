using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
//IPEmotion PlugIns
using CALVETIX.IPEmotion.ImportPluginInterface;
using CALVETIX.IPEmotion.ExportPluginInterface;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.DataIO
{
    /// <summary>
    /// DataIOManager. This class can collect all import and export type dlls,
    /// and show their UI and others various functions. 
    /// </summary>
    public class DataIOManager
    {
        /// <summary>
        /// Both maps are keyed by the plug-in's ImportID or ExportID and hold the plug-in type, not
        /// an instance; every query below creates a fresh instance from the type.
        /// </summary>
        static Dictionary<string, Type> registeredImporters;
        static Dictionary<string, Type> registeredExporters;
        static readonly object syncObject = new object();
        static bool registered = false;

        /// <summary>
        /// These delegates start as permissive defaults (unlimited channels, every format licensed)
        /// until RegisterLicenseDelegates replaces them.
        /// </summary>
        static GetLicensedChannelCountDelegate GetLicensedChannelCount = GetLicensedChannelCountDefault;
        static IsFormatLicensedDelegate isImportFormatLicensed = IsImportFormatLicensedDefault;
        static IsFormatLicensedDelegate isExportFormatLicensed = IsExportFormatLicensedDefault;

        /// <summary>
        /// consturctor
        /// </summary>
        public DataIOManager()
        {
            // The lock and the static flag make plug-in discovery run once per process, on the
            // first construction. Licence delegates registered after that point do not change
            // which formats were registered.
            lock (syncObject)
            {
                if (!registered)
                {
                    registeredImporters = new Dictionary<string, Type>();
                    registeredExporters = new Dictionary<string, Type>();

                    RegisterImports();
                    RegisterExports();

                    registered = true;
                }
            }
        }

        private void RegisterImports()
        {
            // Sorted by ImportTypeName, so within one manufacturer the importers are registered in
            // name order. Two plug-ins with the same type name make Add throw, and the catch below
            // then drops the rest of that assembly's types.
            SortedDictionary<string, Type> tempExporterDictionary = new SortedDictionary<string, Type>();
            var exeLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (Directory.Exists(exeLocation))
            {
                var importFiles = Directory.GetFiles(exeLocation, "Import.*.dll", SearchOption.TopDirectoryOnly);
                foreach (var importFile in importFiles)
                {
                    // An Import.*.dll that cannot be loaded is skipped.
                    Assembly importAssembly;
                    try { importAssembly = Assembly.LoadFrom(importFile); } catch { continue; }
                    if (importAssembly != null)
                    {
                        try
                        {
                            var types = importAssembly.GetTypes();
                            foreach (var classType in types)
                            {
                                if (classType.GetInterface("IImportPlugin") != null)
                                {
                                    // Each candidate type needs a public parameterless
                                    // constructor; one that throws here also ends the scan of that
                                    // assembly.
                                    var importPlugin = (IImportPlugin)Activator.CreateInstance(classType);

                                    // Unlicensed formats are left out entirely, so they appear
                                    // neither in the filters nor in IsImportSupported.
                                    if (isImportFormatLicensed != null && isImportFormatLicensed(importPlugin.ImportID))
                                        tempExporterDictionary.Add(importPlugin.ImportTypeName, classType);
                                }
                            }
                        }
                        catch
                        {
                            // Ignore incorrect importer DLL, not our problem ...
                        }
                    }
                }
            }

            // Registers importers in ascending ManufacturerId order, starting at 0; Dictionary
            // enumeration then follows insertion order while nothing is removed. For example, IDs
            // 2, 0, 2 give the order 0, 2, 2, and passes 1 and 3+ add nothing. The loop ends only
            // when every collected type has been registered, so a negative ManufacturerId is never
            // matched, and two types with the same ImportID make Add throw.
            for (int i = 0; true; ++i)
            {
                foreach (var tempExporter in tempExporterDictionary)
                {
                    var format = tempExporter.Key;
                    var importPlugin = (IImportPlugin)Activator.CreateInstance(tempExporter.Value);
                    if (i == importPlugin.ManufacturerId)
                        registeredImporters.Add(importPlugin.ImportID, tempExporterDictionary[format]);
                }

                // With nothing collected, both counts are 0 and the loop ends after the first
                // pass.
                if (registeredImporters.Count == tempExporterDictionary.Count)
                    break;
            }
        }

        private void RegisterExports()
        {
            // Same scheme as RegisterImports, keyed by ExportTypeName while collecting and by
            // ExportID once registered.
            SortedDictionary<string, Type> tempExporterDictionary = new SortedDictionary<string, Type>();
            var exeLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (Directory.Exists(exeLocation))
            {
                var exportFiles = Directory.GetFiles(exeLocation, "Export.*.dll", SearchOption.TopDirectoryOnly);
                foreach (var exportFile in exportFiles)
                {
                    // As with imports, an Export.*.dll that cannot be loaded is skipped.
                    Assembly exportAssembly;
                    try { exportAssembly = Assembly.LoadFrom(exportFile); } catch { continue; }
                    if (exportAssembly != null)
                    {
                        try
                        {
                            var types = exportAssembly.GetTypes();
                            foreach (var classType in types)
                            {
                                if (classType.GetInterface("IExportPlugin") != null)
                                {
                                    var exportPlugin = (IExportPlugin)Activator.CreateInstance(classType);
                                    if (isExportFormatLicensed != null && isExportFormatLicensed(exportPlugin.ExportID))
                                        tempExporterDictionary.Add(exportPlugin.ExportTypeName, classType);
                                }
                            }
                        }
                        catch
                        {
                            // Ignore incorrect exporter DLL, not our problem ...
                        }
                    }
                }
            }

            // Ascending ManufacturerId order from 0; see RegisterImports for the termination rule.
            for (int i = 0; true; ++i)
            {
                foreach (var tempExporter in tempExporterDictionary)
                {
                    var format = tempExporter.Key;
                    var exportPlugin = (IExportPlugin)Activator.CreateInstance(tempExporter.Value);
                    if (i == exportPlugin.ManufacturerId)
                        registeredExporters.Add(exportPlugin.ExportID, tempExporterDictionary[format]);
                }

                if (registeredExporters.Count == tempExporterDictionary.Count)
                    break;
            }
        }

        /// <summary>
        /// gets the supported import formats
        /// </summary>
        /// <returns>returns the import format ids</returns>
        public string[] GetSupportedImportFormats()
        {
            // The array follows registration order, which is grouped by ManufacturerId and then by
            // type name.
            var supportedFormats = new string [registeredImporters.Count];

            var i = 0;
            foreach (var format in registeredImporters.Keys)
            {
                supportedFormats[i] = format;
                ++i;
            }

            return supportedFormats;
        }

        /// <summary>
        /// gets the supported export formats
        /// </summary>
        /// <returns>supported export format</returns>
        public string[] GetSupportedExportFormats()
        {
            var supportedFormats = new string [registeredExporters.Count];

            var i = 0;
            foreach (var format in registeredExporters.Keys)
            {
                supportedFormats[i] = format;
                ++i;
            }

            return supportedFormats;
        }

        /// <summary>
        /// gets whether import dll are supported
        /// </summary>
        /// <param name="formatId">importing file format</param>
        /// <returns>true if import class exists, else false</returns>
        public bool IsImportSupported(string formatId)
        {
            return registeredImporters.ContainsKey(formatId);
        }

        /// <summary>
        /// gets whether export dll are supported
        /// </summary>
        /// <param name="formatId">exporting file format</param>
        /// <returns>true if export class exists, else false</returns>
        public bool IsExportSupported(string formatId)
        {
            return registeredExporters.ContainsKey(formatId);
        }

        /// <summary>
        /// gets whether the import is file based
        /// </summary>
        /// <param name="formatId">importing file format</param>
        /// <returns>true if file based</returns>
        public bool IsImportFileBased(string formatId)
        {
            if (IsImportSupported(formatId))
            {
                // Creates a new plug-in instance for every query; this and the other getters
                // assume that construction is cheap and has no side effects.
                var obj = (IImportPlugin)Activator.CreateInstance(registeredImporters[formatId]);
                return obj.IsFileBased;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// determines whether the export is file based.
        /// </summary>
        /// <param name="formatId">exporting file format</param>
        /// <returns>true if file based</returns>
        public bool IsExportFileBased(string formatId)
        {
            if (IsExportSupported(formatId))
            {
                var obj = (IExportPlugin)Activator.CreateInstance(registeredExporters[formatId]);
                return obj.IsFileBased;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// gets file-extension from import dlls
        /// </summary>
        /// <param name="formatId">importing file format</param>
        /// <returns>return import file extension</returns>
        public string[] GetImportFileExtensions(string formatId)
        {
            if (IsImportSupported(formatId))
            {
                var obj = (IImportPlugin)Activator.CreateInstance(registeredImporters[formatId]);
                // Returns the plug-in's own array, which may be null; GetDataFileExtensionFilters
                // reads Length on it.
                return obj.FileExtensions;
            }
            else
            {
                // Unknown formats give an empty array rather than null.
                return new string[0];
            }
        }

        /// <summary>
        /// gets file-extension from export dlls
        /// </summary>
        /// <param name="formaId">exporting file format</param>
        /// <returns>returns export file extension</returns>
        public string[] GetExportFileExtensions(string formaId)
        {
            if (IsExportSupported(formaId))
            {
                var obj = (IExportPlugin)Activator.CreateInstance(registeredExporters[formaId]);
                return obj.FileExtensions;
            }
            else
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Gets the import type name.
        /// </summary>
        /// <param name="formaId">Format identifier.</param>
        /// <returns></returns>
        public string GetImportTypeName(string formaId)
        {
            if (IsImportSupported(formaId))
            {
                var obj = (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
                return obj.ImportTypeName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets available option profiles for import
        /// </summary>
        /// <param name="formaId">Format identifier.</param>
        /// <returns>list of available option profiles for the specified plug-in</returns>
        public IList GetImportOptionProfiles(string formaId)
        {
            if (IsImportSupported(formaId))
            {
                var importPlugin = (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
                return importPlugin.OptionProfiles;
            }
            return new List<string>();
        }

        /// <summary>
        /// Gets whether the importer has a configuration wizard.
        /// </summary>
        /// <param name="formaId">Format identifier.</param>
        public bool HasImportConfigurationWizard(string formaId)
        {
            if (IsImportSupported(formaId))
            {
                var plugin = (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
                return plugin.HasConfigurationWizard;
            }
            return false;
        }

        /// <summary>
        /// Gets the rating level
        /// </summary>
        /// <param name="formaId">Format identifier</param>
        /// <param name="filename">The filename</param>
        /// <returns></returns>
        public uint GetImportRatingLevel(string formaId, string filename)
        {
            if (IsImportSupported(formaId))
            {
                var plugin = (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
                // 0 is also returned for an unsupported format, so callers cannot tell that case
                // apart from a rating of 0.
                return plugin.CalculateRatingLevel(filename);
            }
            return 0;
        }

        /// <summary>
        /// Gets the export type name.
        /// </summary>
        /// <param name="formaId">Format identifier.</param>
        /// <returns></returns>
        public string GetExportTypeName(string formaId)
        {
            if (IsExportSupported(formaId))
            {
                var obj = (IExportPlugin)Activator.CreateInstance(registeredExporters[formaId]);
                return obj.ExportTypeName;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the format id of type name.
        /// </summary>
        /// <param name="formatTypeName">Name of the format type.</param>
        /// <returns>valid format id, if not, string.empty</returns>
        public string GetImportFormatIdOfTypeName(string formatTypeName)
        {
            string formatId = string.Empty;
            var formats = GetSupportedImportFormats();
            foreach (var format in formats)
            {
                string currentFormatTypeName = GetImportTypeName(format);

                // The type name is compared case-insensitively; the first match in registration
                // order wins.
                if (currentFormatTypeName.Equals(formatTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    formatId = format;
                    break;
                }
            }
            return formatId;
        }

        /// <summary>
        /// Gets the format id of type name.
        /// </summary>
        /// <param name="formatTypeName">Name of the format type.</param>
        /// <returns>valid format id, if not, string.empty</returns>
        public string GetExportFormatIdOfTypeName(string formatTypeName)
        {
            string formatId = string.Empty;
            var formats = GetSupportedExportFormats();
            foreach (var format in formats)
            {
                string currentFormatTypeName = GetExportTypeName(format);
                // Case-insensitive, first match in registration order.
                if (currentFormatTypeName.Equals(formatTypeName, StringComparison.OrdinalIgnoreCase))
                {
                    formatId = format;
                    break;
                }
            }
            return formatId;
        }

        /// <summary>
        /// Gets the exporter by its typename.
        /// </summary>
        /// <param name="formaId">ExportID of the exporter.</param>
        /// <returns>The IExportPlugin implementing exporter.</returns>
        public IExportPlugin GetExporter(string formaId)
        {
            if (IsExportSupported(formaId))
            {
                return (IExportPlugin)Activator.CreateInstance(registeredExporters[formaId]);
            }
            else
                return null;
        }

        #region export datas

        /// <summary>
        /// Exports the data.
        /// </summary>
        /// <param name="formaId">format name</param>
        /// <param name="fileName">crating file</param>
        /// <param name="dataPool">store data from ipemotion</param>
        /// <param name="groups">Groups from the data pool that needs to be exported.</param>
        /// <param name="overwriteFlag">if set to <c>true</c> then an existing file will be overwritten.</param>
        /// <param name="optionProfile">Option profile for export manager</param>
        public void ExportData(string formaId, string fileName, DataPool.DataPool dataPool, List<DataGroupBase> groups, bool overwriteFlag, string optionProfile)
        {
            if (IsExportSupported(formaId))
            {
                var exporter = (IExportPlugin)Activator.CreateInstance(registeredExporters[formaId]);
                // The channel limit is applied before Export, so the exporter's ChannelList may
                // already be truncated when it writes.
                CheckChannelCountRestriction(exporter, dataPool);
                exporter.Export(fileName, groups, overwriteFlag, optionProfile);
                // The pool is marked as unmodified only if Export returns without throwing.
                dataPool.MarkAsUnmodified();
            }
        }

        /// <summary>
        /// Exports the data.
        /// </summary>
        /// <param name="exporter">The exporter that must be valid.</param>
        /// <param name="fileName">The output file.</param>
        /// <param name="dataPool">Pool containing data to export</param>
        /// <param name="groups">Groups from the data pool that needs to be exported.</param>
        /// <param name="overwriteFlag">if set to <c>true</c> then an existing file will be overwritend.</param>
        /// <param name="optionProfile">The option profile for export.</param>
        public void ExportData(IExportPlugin exporter, string fileName, DataPool.DataPool dataPool, List<DataGroupBase> groups, bool overwriteFlag, string optionProfile)
        {
            // The recorder is paused so that the plug-in's own pool operations are not recorded.
            // Only the single ExportData command below is recorded, and only if the export
            // succeeded.
            bool recorderActive = ScriptRecorder.RecorderActive;
            ScriptRecorder.RecorderActive = false;
            try
            {
                CheckChannelCountRestriction(exporter, dataPool);
                exporter.Export(fileName, groups, overwriteFlag, optionProfile);
                dataPool.MarkAsUnmodified();
            }
            finally
            {
                ScriptRecorder.RecorderActive = recorderActive;
            }
            // Runs after the recorder state has been restored; an exception in the try skips
            // recording.
            dataPool.RecordCommand("ExportData", new object[] { fileName, exporter.ExportID });
        }

        #endregion

        #region import datas

        /// <summary>
        /// Gets the importer by its typename.
        /// </summary>
        /// <param name="formaId">ImportID of the importer.</param>
        /// <returns>The IImportPlugin implementing importer.</returns>
        public IImportPlugin GetImporter(string formaId)
        {
            if (IsImportSupported(formaId))
            {
                return (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
            }
            else
                return null;
        }

        /// <summary>
        /// Imports the data.
        /// </summary>
        /// <param name="formaId">Format identifier of the importer.</param>
        /// <param name="fileName">Full path to the input file.</param>
        /// <param name="dataPool">Destination datapool, where the channels will be created</param>
        /// <param name="tryMerge">If set to <c>true</c> tries to merge into one group.</param>
        /// <param name="optionProfile">The option profile for import.</param>
        public void ImportData(string formaId, string fileName, DataPool.DataPool dataPool, bool tryMerge, bool tryContinuousTimeChannel, string optionProfile)
        {
            if (IsImportSupported(formaId))
            {
                try
                {
                    // Change tracking and configuration-change notifications are suspended for the
                    // whole import and resumed in reverse order in finally, even if the import
                    // throws.
                    dataPool.DisableChangeTracking();
                    dataPool.SuspendConfigurationChange();
                    IImportPlugin importer = (IImportPlugin)Activator.CreateInstance(registeredImporters[formaId]);
                    // This overload always passes true for lastFileOfGroup.
                    importer.Import(fileName, dataPool, tryMerge, tryContinuousTimeChannel, optionProfile, true);
                }
                finally
                {
                    dataPool.ResumeConfigurationChange();
                    dataPool.EnableChangeTracking();
                }
            }
        }

        /// <summary>
        /// Imports the data.
        /// </summary>
        /// <param name="importer">The importer that must be valid.</param>
        /// <param name="fileName">Full path to the input file.</param>
        /// <param name="dataPool">Destination datapool, where the channels will be created</param>
        /// <param name="tryMerge">If set to <c>true</c> tries to merge into one group.</param>
        /// <param name="optionProfile">The option profile for import.</param>
        public void ImportData(IImportPlugin importer, string fileName, DataPool.DataPool dataPool, bool tryMerge, bool tryContinuousTimeChannel, string optionProfile, bool lastFileOfGroup)
        {
            // The recorder is paused so that the importer's individual pool changes are not
            // recorded; only one ImportData command with the file name is recorded afterwards.
            bool recorderActive = ScriptRecorder.RecorderActive;
            ScriptRecorder.RecorderActive = false;
            try
            {
                dataPool.DisableChangeTracking();
                dataPool.SuspendConfigurationChange();
                importer.Import(fileName, dataPool, tryMerge, tryContinuousTimeChannel, optionProfile, lastFileOfGroup);
            }
            finally
            {
                dataPool.ResumeConfigurationChange();
                dataPool.EnableChangeTracking();
                ScriptRecorder.RecorderActive = recorderActive;
            }
            // Skipped when the import throws, because it is outside the finally.
            dataPool.RecordCommand("ImportData", new object[] { fileName });
        }

        #endregion

        #region extension Filter

        /// <summary>
        /// Determines whether [is special format] [the specified format id].
        /// </summary>
        /// <param name="formatId">Format identifier.</param>
        /// <returns></returns>
        public bool IsSpecialFormat(string formatId)
        {
            // Note: This is a local overload due to the lack of proper importer and exporter plug-ins for these formats.
            return ((formatId == "TRASC") || (formatId == "TRMDF") || (formatId == "TRBLF") || (formatId == "KML") || (formatId == "GPX"));
        }
        #endregion

        /// <summary>
        /// Gets the data file extension filters.
        /// </summary>
        /// <param name="fileFilterType">Indicates if a file filter is used for import or export.</param>
        /// <returns></returns>
        public List<FileFilter> GetDataFileExtensionFilters(FileFilter.Type fileFilterType)
        {
            return this.GetDataFileExtensionFilters(fileFilterType, null);
        }

        /// <summary>
        /// Gets the data file extension filters.
        /// </summary>
        /// <param name="fileFilterType">Indicates if a file filter is used for import or export.</param>
        /// <param name="allowedFormats">The formats for which filters should be returned.</param>
        /// <returns></returns>
        public List<FileFilter> GetDataFileExtensionFilters(FileFilter.Type fileFilterType, string[] allowedFormats)
        {
            List<FileFilter> fileFilters = new List<FileFilter>();
            // Queries a separate instance; it shares the static registrations, so the result is
            // the same as using this instance.
            DataIOManager dataIOManager = new DataIOManager();

            List<string> allowedFormatsList = null;
            if (allowedFormats != null)
            {
                allowedFormatsList = new List<string>(allowedFormats);
            }

            switch (fileFilterType)
            {
                case FileFilter.Type.LOAD:
                {
                    // get all supported formats
                    var supportedFormats = dataIOManager.GetSupportedImportFormats();
                    
                    // Add ALL SUPPORTED FORMATS
                    string allSupportedFormatsFilter = "";

                    // go through all supported formats and get their filter
                    foreach (var format in supportedFormats)
                    {
                        string filter = String.Empty;

                        // Non-file formats and formats without extensions get no dialog entry.
                        if (dataIOManager.IsImportFileBased(format) && dataIOManager.GetImportFileExtensions(format).Length > 0)
                        {
                            var formatType = dataIOManager.GetImportTypeName(format);

                            // A null allowedFormats means every supported format is allowed;
                            // otherwise the list is matched against the format ID, not the type
                            // name.
                            if (allowedFormatsList == null || allowedFormatsList.Contains(format))
                            {
                                // get all file extensions
                                foreach (string extension in dataIOManager.GetImportFileExtensions(format))
                                {
                                    // add a star and a semicolon after each extension
                                    filter += "*" + extension + ";";
                                    // add this filter to the allowed filter list if it wasn't already there
                                    if (allSupportedFormatsFilter.Contains(extension) == false)
                                    {
                                        // The Contains test is a substring check on the whole
                                        // combined filter, so an extension contained in one
                                        // already added (".mf" inside ".mf4") is skipped.
                                        allSupportedFormatsFilter += "*" + extension + ";";
                                    }
                                }
                                // cut off the last character (semicolon)

                                fileFilters.Add(new FileFilter(formatType, filter.Substring(0, filter.Length - 1)));

                                // add additional format specific option profiles
                                IList profillist = dataIOManager.GetImportOptionProfiles(format);
                                // Adds one extra entry per non-"Default" profile, with the same
                                // name and extensions but a different OptionProfile. For example,
                                // profiles "Default","A" add a single entry with profile "A".
                                if (profillist != null && profillist.Count > 0)
                                    fileFilters.AddRange(from string profile in profillist where
                                        !profile.Equals(
                                            "Default",
                                            StringComparison.InvariantCulture) select new FileFilter(
                                                formatType,
                                                filter.Substring(0, filter.Length - 1),
                                                profile));
                            }
                        }
                    }

                    // add the ALL SUPPORTED FORMATS at the beginning
                    if (allSupportedFormatsFilter.Length > 0)
                        fileFilters.Insert(0, new FileFilter(Properties.Resources.ALL_SUPPORTED_FORMATS, allSupportedFormatsFilter.Substring(0, allSupportedFormatsFilter.Length - 1)));

                    // If no format added an extension, allSupportedFormatsFilter is empty and
                    // no ALL SUPPORTED FORMATS entry is added.
                    break;
                }
                case FileFilter.Type.SAVE:
                {
                    // get all supported formats
                    var supportedFormats = dataIOManager.GetSupportedExportFormats();

                    // go through all supported formats and get their filter
                    foreach (var format in supportedFormats)
                    {
                        string filter = String.Empty;

                        if (dataIOManager.IsExportFileBased(format) && dataIOManager.GetExportFileExtensions(format).Length > 0)
                        {
                            string formatType = dataIOManager.GetExportTypeName(format);
                            if (allowedFormatsList == null || allowedFormatsList.Contains(format))
                            {
                                // get all file extensions
                                foreach (string extensions in dataIOManager.GetExportFileExtensions(format))
                                {
                                    // add a star and a semicolon after each extension
                                    filter += "*" + extensions + ";";
                                }
                                // cut off the last character (semicolon)
                                fileFilters.Add(new FileFilter(formatType, filter.Substring(0, filter.Length - 1)));
                            }
                        }
                    }
                    break;
                }
            }
            return fileFilters;
        }

        /// <summary>
        /// Check if restrictions needs to be applied to the exporter.
        /// </summary>
        /// <param name="exporter"></param>
        public void CheckChannelCountRestriction(IExportPlugin exporter, DataPool.DataPool dataPool)
        {
            int sumOfChannels = 0;
            // The total counts every channel in the pool, not just the groups passed to the
            // exporter.
            foreach (DataGroup group in dataPool)
                sumOfChannels += group.ChannelCount;

            // The default count is int.MaxValue, so without a registered licence delegate the
            // restriction never applies.
            if (sumOfChannels > GetLicensedChannelCount())
            {
                var channelList = exporter.ChannelList;
                bool needToApply = false;

                // With no explicit channel list, the first licensed number of channels is taken in
                // pool order. For example, with a limit of 3 and groups holding 2 and 4 channels,
                // this gives both of group 1 and the first of group 2.
                if (channelList == null)
                {
                    channelList = new ChannelIdentifierList();
                    foreach (DataGroup group in dataPool)
                    {
                        if (channelList.Count >= GetLicensedChannelCount())
                            break;

                        foreach (DataObject ch in group)
                        {
                            channelList.Add(ch);

                            if (channelList.Count >= GetLicensedChannelCount())
                                break;
                        }
                    }

                    exporter.ChannelList = channelList;
                    needToApply = true;
                }
                else if (channelList.Count > GetLicensedChannelCount())
                {
                    // Keeps the first N entries; with N=3 and 5 entries, it removes 2 starting at
                    // index 3.
                    channelList.RemoveRange(GetLicensedChannelCount(), channelList.Count - GetLicensedChannelCount());
                    exporter.ChannelList = channelList;
                    needToApply = true;
                }

                if (needToApply)
                {
                    // One trace entry and one user-visible log message are written for each export
                    // whose channels were cut.
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "DataIo", "Die Kanalanzahl des Exports wurde aufgrund der aktuellen Lizenz reduziert.");
                    LogMessageHandler.AddMessage(DateTime.Now, MessageType.Warning, Properties.Resources.EXPORT_CHANNEL_RESTRICTION, Properties.Resources.EXPORT + " " + exporter.ExportTypeName);
                }
            }
        }

        private static int GetLicensedChannelCountDefault()
        {
            return int.MaxValue;
        }

        /// <summary>
        /// Registers the license delegates.
        /// </summary>
        /// <param name="getLicensedChannelCount">The get licensed channel count.</param>
        /// <param name="isImportFormatLicensedDelegate">The is import format licensed delegate.</param>
        /// <param name="isExportFormatLicensedDelegate">The is export format licensed delegate.</param>
        public static void RegisterLicenseDelegates(
			GetLicensedChannelCountDelegate getLicensedChannelCount,
			IsFormatLicensedDelegate isImportFormatLicensedDelegate,
			IsFormatLicensedDelegate isExportFormatLicensedDelegate)
        {
            // Null may be passed here. A null format delegate makes the next discovery register no
            // formats of that kind, and a null channel-count delegate makes
            // CheckChannelCountRestriction throw.
            GetLicensedChannelCount = getLicensedChannelCount;
            isImportFormatLicensed = isImportFormatLicensedDelegate;
            isExportFormatLicensed = isExportFormatLicensedDelegate;
        }

        private static bool IsImportFormatLicensedDefault(string formatId)
        {
            return true;
        }

        private static bool IsExportFormatLicensedDefault(string formatId)
        {
            return true;
        }
    }
}
