/*
 * Builds and keeps the set of plug-in connections by reading plug-in description folders, either
 * from the machine registry or from a folder path. Each description is loaded by
 * LoadMalDescription, which may first unzip a password-protected archive into a temporary folder.
 * The result is merged into the existing connection list, which stays sorted by type id. Each
 * description shares the one class list and UI tab list held here. After merging, connections are
 * limited by the license and saved as XML. Query methods then read the active connections and
 * their loaded descriptions, so they assume a sync or init has already attached a description to
 * each connection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Win32;
using Ionic.Zip;

using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.License;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalSetup : ParamObject
    {
        /// <summary>
        /// Format version passed to both the XML reader and the XML writer, so saved setups and
        /// description files are read and written with the same model version.
        /// </summary>
        public const int ModelVersion = 1;

        public MalClassList ClassList { get { return classList; } }

        public IList ConnectionList { get { return childList; } }

        public List<MalUiTab> UiTabList { get { return malUiTabList; } }

        public List<MalPoolValidationError> ValidationErrorList { get { return validationErrorList; } }

        /// <summary>
        /// The error is created with a null second argument and is also returned, so the caller can
        /// adjust it after it is stored; errors build up until ClearErrorList is called.
        /// </summary>
        public MalPoolValidationError AddValidationError(MalPoolValidationErrorType initType, string initParameter)
        {
            MalPoolValidationError newError = new MalPoolValidationError(initType, null, initParameter);
            validationErrorList.Add(newError);
            return newError;
        }

        public void ClearErrorList()
        {
            validationErrorList.Clear();
        }

        /// <summary>
        /// Set only while reading the registry, from its DebugMode value; it stays 0 when the pool
        /// is read from a folder path.
        /// </summary>
        public uint DebugMode { get { return debugMode; } }

        public const string malDescriptionFile = "MAL.IMD";
        public const string malDescriptionFileZipped = "MAL.IMZ";
        /// <summary>
        /// Inclusive range of accepted MalDefinition values; the same range gives the names of the
        /// numbered registry subkeys that GetMalVersionList scans.
        /// </summary>
        private const int actualMalDefinition = 26;
        private const int minimalMalDefinition = 1;


        /// <summary>
        /// Merges the stored plug-ins into ConnectionList, then drops connections that got no
        /// description and saves the setup. Lite licenses allow one active plug-in. Example with
        /// Lite and three new plug-ins and activateNewMals true: the first is created active and
        /// counted (activated becomes 1), so the next two are created inactive. If the first
        /// plug-in is not allowed, it is switched off and not counted, so the second new one is
        /// created active.
        /// </summary>
        public void SyncWithDatabase(bool activateNewMals, bool usePath = false)
        {
            int maxMal;

            if (IPEmotionLicense.VersionType == IPEmotionVersionType.Lite)
                maxMal = 1;
            else
                maxMal = int.MaxValue;
                        
            // Rebuilt on every sync, because LoadMalDescription adds each plug-in's UI templates
            // to this list.
            malUiTabList = new List<MalUiTab>();

            IList storedMalList = new List<MalDescription>();
            if(usePath)
                ReadMalDatabaseFromMalPath(storedMalList, Settings.MalDatabasePath, true);
            else
                ReadMalDatabaseFromRegistry(storedMalList);

            MalConnection malConnection;
            int activated = 0;
            foreach (MalDescription storedMal in storedMalList)
            {
                // Lookup ignores case, so an existing connection is reused even if the stored type
                // id differs in letter case.
                malConnection = FindMalConnection(storedMal.TypeId);
                if (malConnection == null)
                {
                    // The activation flag is judged before this plug-in is counted; the license
                    // and allowed checks further down can still switch it off.
                    malConnection = new MalConnection(storedMal, (activateNewMals==true) && (activated < maxMal));
                    AddConnection(malConnection);
                }

                malConnection.Name = storedMal.Caption;
                malConnection.MalDescription = storedMal;
                // An empty acquisition file gives an empty path rather than the bare plug-in
                // folder.
                if (storedMal.AcquisitionFile != string.Empty)
                    malConnection.FileWithPathName = storedMal.FullPathName + storedMal.AcquisitionFile;
                else
                    malConnection.FileWithPathName = string.Empty;
                 
                malConnection.Version = storedMal.Version;
                malConnection.WatchdogTimeout = storedMal.WatchdogTimeout;

                // Only this method stores the plug-in license code and sets license info;
                // InitFromPath skips both.
                uint licenseCode = IPEmotionLicense.GetPlugInLicenseCode(storedMal.LicenseId);
                malConnection.LicenseCode = licenseCode;
                if (licenseCode > 0)
                {
                    storedMal.SetLicenseInfo();
                }

                // Option settings are updated before the active check, so they are applied to
                // connections that are switched off just below.
                malConnection.UpdateOptionSettings();
                // Counts both new and existing active connections, in stored order, so earlier
                // plug-ins take the licensed slots first.
                if (malConnection.Active)
                {
                    if ((activated >= maxMal) || (!storedMal.IsPlugInAllowed()))
                        malConnection.Active = false;
                    else
                        activated++;
                }
            }

            // remove connections that are missing in the actual pool
            for (int i = ConnectionList.Count - 1; i >= 0; i--)
            {
                // Iterating from the end keeps the remaining indices valid while entries are
                // removed.
                malConnection = (MalConnection)ConnectionList[i];
                if (malConnection.MalDescription == null)
                    ConnectionList.RemoveAt(i);
            }

            // Save traces its own errors and does not throw, so a failed write does not undo the
            // sync in memory.
            Save();
        }

        /// <summary>
        /// Same merge as SyncWithDatabase, but it reads the MAL subfolder of mainPath without
        /// loading templates, does not look up license codes and does not save. mainPath must end
        /// with a separator, since "MAL" is appended directly.
        /// </summary>
        public void InitFromPath(string mainPath, bool activateNewMals)
        {
            int maxMal;

            if (IPEmotionLicense.VersionType == IPEmotionVersionType.Lite)
                maxMal = 1;
            else
                maxMal = int.MaxValue;

            malUiTabList = new List<MalUiTab>();
            IList malList = new List<MalDescription>();
            // includeTemplates is false here, so only the description and its UI templates are
            // loaded.
            ReadMalDatabaseFromMalPath(malList, mainPath + "MAL" + Path.DirectorySeparatorChar, false);

            MalConnection malConnection;
            int activated = 0;
            foreach (MalDescription storedMal in malList)
            {
                malConnection = FindMalConnection(storedMal.TypeId);
                if (malConnection == null)
                {
                    malConnection = new MalConnection(storedMal, (activateNewMals == true) && (activated < maxMal));
                    AddConnection(malConnection);
                }

                malConnection.Name = storedMal.Caption;
                malConnection.MalDescription = storedMal;
                if (storedMal.AcquisitionFile != string.Empty)
                    malConnection.FileWithPathName = storedMal.FullPathName + storedMal.AcquisitionFile;
                else
                    malConnection.FileWithPathName = string.Empty;

                malConnection.Version = storedMal.Version;
                malConnection.WatchdogTimeout = storedMal.WatchdogTimeout;

                malConnection.UpdateOptionSettings();

                if (malConnection.Active)
                {
                    if ((activated >= maxMal) || (!storedMal.IsPlugInAllowed()))
                        malConnection.Active = false;
                    else
                        activated++;
                }
            }

            for (int i = ConnectionList.Count - 1; i >= 0; i--)
            {
                malConnection = (MalConnection)ConnectionList[i];
                if (malConnection.MalDescription == null)
                    ConnectionList.RemoveAt(i);
            }
        }

        /// <summary>
        /// Keeps ConnectionList ordered by inserting before the first entry whose TypeId compares
        /// equal or greater. Example: with A and C listed, adding B inserts at index 1, giving A,
        /// B, C. An equal id is placed before the existing entry, so callers check
        /// FindMalConnection first to avoid duplicates.
        /// </summary>
        private void AddConnection(MalConnection newMalConnection)
        {
            for (int i = 0; i < ConnectionList.Count; i++)
            {
                MalConnection listedConnection = (MalConnection)ConnectionList[i];
                // This compare is case sensitive, while FindMalConnection ignores case.
                if (string.Compare(listedConnection.TypeId, newMalConnection.TypeId) >= 0)
                {
                    ConnectionList.Insert(i, newMalConnection);
                    return;
                }
            }

            ConnectionList.Add(newMalConnection);
        }

        /// <summary>
        /// Treats each subfolder of malPath as one plug-in, read without a password, in name order
        /// (as Windows lists folders), so the same plug-ins come first on every machine. Any exception
        /// is traced and ends the scan; plug-ins already added stay in the list.
        /// </summary>
        private void ReadMalDatabaseFromMalPath(IList malList, string malPath, bool includeTemplates = false)
        {
            try
            {
                if (!Directory.Exists(malPath))
                    return;

                DirectoryInfo dirInfo = new DirectoryInfo(malPath);
                DirectoryInfo[] malDirs = dirInfo.GetDirectories();
                Array.Sort(malDirs, (a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
                foreach (DirectoryInfo malDir in malDirs)
                {
                    malPath = malDir.FullName;
                    if (!malPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        malPath = malPath + Path.DirectorySeparatorChar;

                    DirectoryInfo dirInfoMal = malDir;
                    // The culture subfolder is used only when it holds the uncompressed
                    // description; a zipped one there is ignored, unlike on the registry path.
                    if (!string.IsNullOrEmpty(ApplicationSettings.ApplicationCulture))
                    {
                        string newPath = malPath;
                        newPath += ApplicationSettings.PreferredSubFolder;
                        newPath = newPath + Path.DirectorySeparatorChar;
                        if (Directory.Exists(newPath) && File.Exists(newPath + malDescriptionFile))
                            dirInfoMal = new DirectoryInfo(newPath);
                    }
                    
                    MalDescription malDescription;
                    // The subfolder path is passed as the default path, and an empty password is
                    // used, so zipped descriptions here unzip only if they carry no password.
                    if (LoadMalDescription(dirInfoMal, malPath, string.Empty, malUiTabList, true, out malDescription, includeTemplates))
                        malList.Add(malDescription);
                }
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Error reading MAL-Pool: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Reads plug-ins registered under the MAL key of the local machine's software branch.
        /// Returns false only if that key is missing or an exception occurs; it returns true even
        /// when no plug-in loads.
        /// </summary>
        private bool ReadMalDatabaseFromRegistry(IList malList)
        {
            try
            {
                RegistryKey rkMalPool = Registry.LocalMachine.OpenSubKey("Software\\" + "CALVETIX" + "\\" + "IPEmotion" + "\\" + "MAL");
                if (rkMalPool == null)
                    return false;

                // If the value is absent, debugMode keeps its previous value; a value that does
                // not parse sets it to 0.
                object regDebugMode = rkMalPool.GetValue("DebugMode");
                if ((regDebugMode != null) && !uint.TryParse(regDebugMode.ToString(), out debugMode))
                    debugMode = 0;

                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Release, "MAL_POOL", "-----------------Teldabex-Edition----------------");

                string[] malTypeIdArray = rkMalPool.GetSubKeyNames();
                foreach (string malTypeId in malTypeIdArray)
                {
                    // Subkeys whose manufacturer part differs from the fixed id are skipped
                    // without a trace, before the type id format is checked.
                    if (string.Compare(MalPoolObjectWithType.ExtractManufacturerTypeId(malTypeId), "38445441") != 0)// hard coded manufacturer id
                        continue;
                    if (!MalDescription.IsValidMalTypeId(malTypeId))
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Invalid MAL-UUID: {0}", malTypeId);
                        continue;
                    }
                    
                   RegistryKey rkMal = rkMalPool.OpenSubKey(malTypeId);
                    if (rkMal != null)
                    {
                        // The type key is closed once its versions are collected; the paths in the
                        // list are all that is used afterwards.
                        MalVersionList versionList = GetMalVersionList(rkMal);
                        rkMal.Close();

                        if (versionList.GetVersionCount() <= 0)
                        {
                            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Invalid MAL-UUID: Keine geeignete Version gefunden");
                            continue;
                        }

                        // The automatic version is added only when at least one real version was
                        // found, and before the preferred version is applied, so both choices see
                        // the full list.
                        versionList.AddAutoVersion();
                        SetPreferredVersion(malTypeId, versionList);

                        int versionCount = versionList.GetVersionCount();
                        for (int versionCnt = 0; versionCnt < versionCount; versionCnt++)
                        {
                            string pathName = versionList.GetVersion(versionCnt).VersionPath;
                            string pathCulture = pathName;

                            if (!string.IsNullOrEmpty(ApplicationSettings.ApplicationCulture))
                            {
                                string newPath = pathCulture + ApplicationSettings.PreferredSubFolder + Path.DirectorySeparatorChar;
                                if (Directory.Exists(newPath))
                                {
                                    if (File.Exists(newPath + malDescriptionFile) || File.Exists(newPath + malDescriptionFileZipped))
                                        pathCulture = newPath;
                                }
                            }
                            // Templates are skipped only for a known connection that is inactive;
                            // plug-ins with no connection yet are loaded fully.
                            bool deepLoad = true;
                            MalConnection connection = FindMalConnection(malTypeId);
                            if (connection != null && !connection.Active)
                                deepLoad = false;
                            MalDescription malDescription;
                            DirectoryInfo dirInfo = new DirectoryInfo(pathCulture);
                            // The password is derived from the first four characters of the type
                            // id. Loading reads from the culture folder when one qualified, while
                            // the version folder is passed as the default path.
                            if (LoadMalDescription(dirInfo, pathName, MalDescription.CalcPasswordFromCode(malTypeId.Substring(0, 4)), malUiTabList, true, out malDescription, deepLoad))
                            {
                                malList.Add(malDescription);
                                malDescription.VersionList = versionList;
                                // Only the first version that loads is kept for this type, and it
                                // carries the whole version list.
                                break;
                            }
                            else
                            {
                                // After a failed load, the top-most version is dropped; when
                                // entries were removed, the index steps back and the bound shrinks
                                // by that count, so the loop goes on over what is left.
                                int count = versionList.RemoveTopMostVersion();
                                if (count > 0)
                                {
                                    versionCnt--;
                                    versionCount -= count;
                                }
                            }
                        }
                    }
                }

                rkMalPool.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Error reading MAL-Pool: {0}", ex.Message);
                return false;
            }

            // Reached after every subkey has been tried, even if none gave a description.
            return true;
        }

        /// <summary>
        /// Collects versions from numbered subkeys, from the highest to the lowest accepted
        /// definition. Each value name is a version string and its data is the plug-in folder. A
        /// folder counts only if it holds the plain or zipped description file and MalVersion
        /// reports it valid.
        /// </summary>
        private MalVersionList GetMalVersionList(RegistryKey malKey)
        {
            MalVersionList list = new MalVersionList();    
            for (int counter = actualMalDefinition; counter >= minimalMalDefinition; counter--)
            {
                RegistryKey keyVersion = malKey.OpenSubKey(counter.ToString());
                
                if (keyVersion != null)
                {
                    string[] versionStrings = keyVersion.GetValueNames();
                    MalVersion version;

                    foreach (string versionString in versionStrings)
                    {
                        object regData = keyVersion.GetValue(versionString);
                        if (regData != null)
                        {
                            string malPath = regData.ToString();
                            if (!malPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                                malPath = malPath + Path.DirectorySeparatorChar;

                            // The two traces tell a missing folder apart from a folder that lacks
                            // the description file.
                            if (!File.Exists(malPath + malDescriptionFile) && !File.Exists(malPath + malDescriptionFileZipped))
                            {
                                if(!Directory.Exists(malPath))
                                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Invalid MAL-Path: {0} ({1})", malPath, versionString);
                                else
                                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Invalid MAL-Version: {0} ({1})", malPath, versionString);
                            }
                            else
                            {
                                version = new MalVersion(versionString, malPath);
                                if (version.Valid)
                                    list.AddVersion(version);
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Applies the preferred version chosen for an existing connection. Nothing happens for
        /// unknown type ids or an empty preference, and a version that is not available is only
        /// traced.
        /// </summary>
        private void SetPreferredVersion(string malTypeId, MalVersionList list)
        {
            MalConnection connection = FindMalConnection(malTypeId);
            if (null == connection)
                return;

            string requestedVersion = connection.PreferredVersion;

            if (requestedVersion == string.Empty)
                return; // no preferred version requested for connection

            if (!list.SetPreferredVersion(requestedVersion))
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Die Version {0} der MAL {1} ist nicht verfügbar", requestedVersion, malTypeId);

            return;
        }

        /// <summary>
        /// Loads MAL.IMD from dirInfo, falling back to MAL.IMZ, which is unzipped with the password
        /// into a temporary folder. The out value is null on every false return from a missing
        /// file, a failed unzip, an unreadable model or an exception. A wrong definition number or
        /// failed UI templates still return the description, with false. Because the temporary
        /// folder is deleted in finally, all reading from it has to finish before this method
        /// returns.
        /// </summary>
        public bool LoadMalDescription(DirectoryInfo dirInfo, string pathDefault, string password, List<MalUiTab> malTemplateUiList, bool buildRuntimeData, out MalDescription malDescription, bool includeTemplates)
        {
            bool result = true;
            string file = string.Empty;
            string zipFolder = string.Empty;
            try
            {
                string path = dirInfo.FullName;
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path = path + Path.DirectorySeparatorChar;

                file = path + malDescriptionFile;
                if (!File.Exists(file))
                {
                    // ChangeExtension on MAL.IMD gives MAL.IMZ, the same name that
                    // UnzipMalDescription opens from path.
                    string fileZipped = Path.ChangeExtension(file, "IMZ");
                    if (!File.Exists(fileZipped))
                    {
                        malDescription = null;
                        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "{0} not found", file);
                        return false;
                    }
                    //extract files to temp folder
                    dirInfo = UnzipMalDescription(path, password);
                    // A failed unzip has already removed its folder and left no validation error,
                    // only a null result.
                    if (dirInfo == null)
                    {
                        malDescription = null;
                        return false;
                    }
                    zipFolder = dirInfo.FullName;
                    if (!zipFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        zipFolder = zipFolder + Path.DirectorySeparatorChar;
                    file = zipFolder + malDescriptionFile;    
                }

               
                // The reader is given a single file path: the original MAL.IMD, or the copy in the
                // temporary folder.
                XmlModelReader reader = new XmlModelReader(file, ModelVersion);
                malDescription = (MalDescription)reader.Read(MalPoolObject.Factory);
                if (malDescription == null)
                {
                    AddValidationError(MalPoolValidationErrorType.INVALID_FILE_FORMAT, file);
                    return false;
                }
                // An out-of-range definition is traced, but loading continues, so source and
                // templates are still set up.
                if ((malDescription.MalDefinition > actualMalDefinition) || (malDescription.MalDefinition < minimalMalDefinition))
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "{0} mit ungültiger MAL-Definition {1}", malDescription.TypeId, malDescription.MalDefinition);
                    result = false;
                }

                // For zipped plug-ins, dirInfo now points to the temporary folder, while path and
                // pathDefault still name the real folders.
                malDescription.SetSource(path, pathDefault, dirInfo, classList);
                
                if (!malDescription.ReadUiTemplates(dirInfo, malTemplateUiList))
                    result = false;

                // When templates are not wanted, the result so far is returned; the finally block
                // still runs and removes the extracted files.
                if (!includeTemplates)
                    return result;

                // This result is combined with the one from the earlier checks.
                if (!malDescription.ReadTemplates(buildRuntimeData))
                    result = false;
            }
            catch (Exception ex)
            {
                // Here the validation error records the exception message rather than the file
                // name.
                AddValidationError(MalPoolValidationErrorType.INVALID_FILE_FORMAT, ex.Message);
                malDescription = null;
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "Error reading MAL-Description: Error: {0} File: {1}", ex.Message, file);
                return false;
            }
            finally
            {
                // removing extracted files
                if (!string.IsNullOrEmpty(zipFolder) && Directory.Exists(zipFolder))
                    Directory.Delete(zipFolder, true);
            }
            // Reached only when templates were read; it combines all earlier checks.
            return result;
        }

        /// <summary>
        /// Extracts the archive in pathName into a fixed subfolder of the system temp path and
        /// returns that folder, or null on any exception. pathName must end with a separator, since
        /// the archive name is appended directly.
        /// </summary>
        private DirectoryInfo UnzipMalDescription(string pathName, string password)
        {
            string tempFolder = string.Empty;
            try
            {
                tempFolder = Path.GetTempPath();
                if (!tempFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    tempFolder = tempFolder + Path.DirectorySeparatorChar;
                
                
                // One fixed folder name is used, so each call deletes the previous extraction
                // before writing a new one.
                tempFolder = tempFolder + "IPEmotionTemp";
                tempFolder = tempFolder + Path.DirectorySeparatorChar;
                if (Directory.Exists(tempFolder))
                    Directory.Delete(tempFolder, true);
                Directory.CreateDirectory(tempFolder);

                string tempFolderFull = Path.GetFullPath(tempFolder);
                using (var stream = new FileStream(pathName + malDescriptionFileZipped, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var s = new ZipInputStream(stream))
                    {
                        s.Password = password;
                        ZipEntry e;
                        while ((e = s.GetNextEntry()) != null)
                        {
                            // Entries whose resolved path falls outside the temp folder are
                            // skipped, so names such as ..\x are not written.
                            string outputPath = Path.GetFullPath(Path.Combine(tempFolderFull, e.FileName));
                            if (!outputPath.StartsWith(tempFolderFull, StringComparison.OrdinalIgnoreCase))
                                continue;
                            // Each entry is read whole into a buffer sized from its recorded
                            // uncompressed size and written flat into the resolved path.
                            var buffer = new byte[e.UncompressedSize];
                            s.Read(buffer, 0, (int)e.UncompressedSize);
                            File.WriteAllBytes(outputPath, buffer);
                        }
                        s.Close();
                    }
                }
            }
            catch (Exception)
            {
                // A partial extraction is removed so the caller never sees a half-filled folder.
                if (Directory.Exists(tempFolder))
                    Directory.Delete(tempFolder, true);
                return null;
            }
            return new DirectoryInfo(tempFolder);
        }

        /// <summary>
        /// Returns the first connection whose TypeId matches, ignoring case, or null if none does.
        /// </summary>
        public MalConnection FindMalConnection(string malTypeId)
        {
            if (ConnectionList == null)
                return null;

            foreach (MalConnection malConnection in ConnectionList)
                if (string.Compare(malConnection.TypeId, malTypeId, true) == 0)
                    return malConnection;

            return null;
        }

        /// <summary>
        /// True unless an active connection has a direct child of its main template with a system
        /// or system-acquisition class; deeper levels are not checked. With no active connection it
        /// returns true.
        /// </summary>
        public bool IsLoggerOnly()
        {
            foreach (MalConnection malConnection in ConnectionList)
            {
                if (!malConnection.Active)
                    continue;

                foreach (MalTemplateChild tmplChild in malConnection.MalDescription.MainTemplate.TemplateChildList)
                {
                    if ((tmplChild.Template.ClassType == MalClassType.MalSystemAcquisition) || (tmplChild.Template.ClassType == MalClassType.MalSystem))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the templates of every connection, active or not, and collects configurable
        /// channels in depth-first order.
        /// </summary>
        public List<MalTemplateChild> GetTemplateListConfigurableChannels()
        {
            List<MalTemplateChild> targetList = new List<MalTemplateChild>();

            if (ConnectionList == null)
                return targetList;

            foreach (MalConnection malConnection in ConnectionList)
            {
                foreach (MalTemplateChild tmplChild in malConnection.MalDescription.MainTemplate.TemplateChildList)
                    AddTemplatesConfigurableChannels(tmplChild, targetList);
            }

            return targetList;
        }

        /// <summary>
        /// A template counts if it is a channel, its priority is not NotUsed and it has a sensor
        /// definition. Its children are searched whatever the parent's own result was, but a child
        /// with no template ends that branch.
        /// </summary>
        private void AddTemplatesConfigurableChannels(MalTemplateChild templateChild, ICollection<MalTemplateChild> targetList)
        {
            if (templateChild.Template == null)
                return;
            if (templateChild.Template.IsChannel() && (templateChild.Template.Priority != ConfigurationPriority.NotUsed) && (templateChild.Template.SensorDefinition != null))
                targetList.Add(templateChild);

            if (templateChild.Template.TemplateChildList == null)
                return;
            foreach (MalTemplateChild child in templateChild.Template.TemplateChildList)
                AddTemplatesConfigurableChannels(child, targetList);
        }

        /// <summary>
        /// Writes the setup to the configured MAL file. The old file is deleted first, and errors
        /// are only traced, so an error after the delete leaves no file.
        /// </summary>
        public void Save()
        {
            try
            {
                string fileName = Settings.MalFileName;

                if (File.Exists(fileName))
                    File.Delete(fileName);

                XmlModelWriter writer = new XmlModelWriter(Settings.MalFileName, DocumentType.MalSetup, ModelVersion);
                writer.Write(this);
                writer.Close();
            }
            catch (Exception ex)
            {
                IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Release, "MAL_POOL", "SaveMalSetup: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Loads each connection's options from pathName\Manufacturer\TypeName\. For example, cfg
        /// with manufacturer M and type T gives cfg\M\T\ on Windows. Every connection, active or
        /// not, must have a description.
        /// </summary>
        public void LoadSettings(string pathName)
        {
            foreach (MalConnection malConnection in ConnectionList)
            {
                MalDescription malDescription = malConnection.MalDescription;

                string path = pathName;
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path = path + Path.DirectorySeparatorChar;

                path += malDescription.Manufacturer;
                path = path + Path.DirectorySeparatorChar;

                path += malDescription.TypeName;
                path = path + Path.DirectorySeparatorChar;

                malDescription.LoadOptions(path);
            }
        }

        /// <summary>
        /// Saves options to the same folder layout as LoadSettings, creating the folder when it is
        /// missing.
        /// </summary>
        public void SaveSettings(string pathName)
        {
            foreach (MalConnection malConnection in ConnectionList)
            {
                MalDescription malDescription = malConnection.MalDescription;

                string path = pathName;
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path = path + Path.DirectorySeparatorChar;

                path += malDescription.Manufacturer;
                path = path + Path.DirectorySeparatorChar;

                path += malDescription.TypeName;
                path = path + Path.DirectorySeparatorChar;

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                malDescription.SaveOptions(path);
            }
        }

        /// <summary>
        /// True as soon as any active connection's description reports optional components.
        /// </summary>
        public bool HasOptionalComponents()
        {

            foreach (MalConnection malConnection in ConnectionList)
            {
                if (!malConnection.Active)
                    continue;
                if (malConnection.MalDescription.HasOptionalComponents())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only if every active connection needs the import module, and also when none is
        /// active.
        /// </summary>
        public bool IsImportModuleNeeded()
        {
            foreach (MalConnection malConnection in ConnectionList)
            {
                if (!malConnection.Active)
                    continue;

                if (!malConnection.MalDescription.IsImportModuleNeeded())
                    return false;
            }
            return true;
        }
       
        /// <summary>
        /// Returns whether any connection is active. Beta and release-candidate flags come only
        /// from active connections, while hasNew is set for any connection whose description was
        /// newly created.
        /// </summary>
        public bool HasNonReleaseOrNew(out bool hasBeta, out bool hasRc,out bool hasNew)
        {
            bool hasActive = false;
            hasBeta = false;
            hasRc = false;
            hasNew = false;
            if (ConnectionList == null)
                return false;
            
            foreach (MalConnection malConnection in ConnectionList)
            {
                if (malConnection.Active)
                {
                    hasActive = true;
                    bool betaVersion;
                    if (malConnection.MalDescription.IsNonRelease(out betaVersion))
                    {
                        if (betaVersion)
                            hasBeta = true;
                        else
                            hasRc = true;
                    }
                }
                if (malConnection.MalDescription.Created)
                    hasNew = true;    
            }

            return hasActive;
        }

        /// <summary>
        /// One class list is shared by every description through SetSource.
        /// </summary>
        private readonly MalClassList classList = new MalClassList();
        /// <summary>
        /// Null until SyncWithDatabase or InitFromPath creates it.
        /// </summary>
        private List<MalUiTab> malUiTabList;
        /// <summary>
        /// Filled by AddValidationError and emptied only by ClearErrorList.
        /// </summary>
        private List<MalPoolValidationError> validationErrorList = new List<MalPoolValidationError>();
        private uint debugMode;
    }
}
