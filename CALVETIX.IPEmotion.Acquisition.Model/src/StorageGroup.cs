using System;
using System.IO;
using System.Threading;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base.ErrorHandling;

using CALVETIX.Import.Interfaces;

using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.License;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Defines a group of storage channels (Application-related data).
    /// </summary>
    public class StorageGroup : AcquisitionNode
    {
        #region Constants

        public const string PARAMETER_DESTINATION_PATH = "destinationPath";
        public const string PARAMETER_STORAGE_FORMAT_ID = "storageFormatId";
        public const string PARAMETER_FILE_PREFIX = "filePrefix";
        public const string PARAMETER_STORAGE_MODE = "storageMode";
        public const string PARAMETER_MARKER_STATUS = "markerStatus";
        public const string PARAMETER_SCRIPT = "script";
        public const string PARAMETER_AUTO_ADMINSTRATION = "autoAdministration";

        #endregion

        #region DLL Imports

        [DllImport("RtKernel.dll", CharSet=CharSet.Unicode, EntryPoint="RtGetStorageGroupInfo")]
        protected static extern uint RtGetStorageGroupInfo(
                                                        uint id,
                                                        ref ushort status,                                                                                                  
                                                        [MarshalAs(UnmanagedType.LPTStr)] StringBuilder rawDataFileName,
                                                        ushort maxRawDataFileNameSize
                                                    );
        #endregion

        #region Public fields

        /// <summary>
        /// Path of the raw data files
        /// </summary>
        public static string rawDataPath = String.Empty;       // pfad für raw data (imd)         


        /// <summary>
        /// Eingabeargument für eine neue erstellte Datei
        /// </summary>
        /// <param name="dataFilename">Name der Datei</param>
        public delegate void OperationNewDataFile(string dataFilename);

        /// <summary>
        /// Event for a new data file
        /// </summary>
        public event OperationNewDataFile OnNewDataFile;

        #endregion
        #region Private fields
        private string actualAcquisitionDataFile = String.Empty;
        private string actualRawDataFile = String.Empty;
        private ushort actualStatus = 255;
        private readonly object syncObject = new Object();

        private Thread storageThread = null;
        private readonly EventWaitHandle[] storageThreadHandles = new EventWaitHandle[3];

        #endregion
        #region Properties

        /// <summary>
        /// full File Name of the actual aquisitata file
        /// (Access safe)
        /// </summary>
        public string ActualAcquisitionDataFile
        {
            get 
            {
                lock (syncObject) { return actualAcquisitionDataFile; }
            }
            private set
            {
                lock (syncObject) { actualAcquisitionDataFile = value; }
            }
        }
        /// <summary>
        /// Name of the actual aquisitata file, without extension
        /// </summary>
        public string ActualAcquisitionDataFileName
        {
            get 
            {
                // Read the path once, so the lock is taken a single time and the trace shows the
                // same value that failed.
                string str = this.ActualAcquisitionDataFile;
                try
                {
                    return Path.GetFileName(str);
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "SYSTEM", "StorageGroup {0}: File name {1} invalid ({2})", this.Name, str, e.ToString());
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// full File Name of the actual raw file
        /// (Access safe)
        /// </summary>
        public string ActualRawDataFile
        {
            get 
            {
                lock (syncObject) { return actualRawDataFile; }
            }
            private set
            {
                lock (syncObject) { actualRawDataFile = value; }
            }
        }
        /// <summary>
        /// Name of the actual raw file, without extension
        /// </summary>
        public string ActualRawDataFileName
        {
            get 
            {
                string str = this.ActualRawDataFile;
                try
                {
                    return Path.GetFileName(str);
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "SYSTEM", "StorageGroup {0}: Raw file name {1} invalid ({2})", this.Name, str, e.ToString());
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Status of the actual storage file as presented in the Online graphical dialog. 
        /// </summary>
        public string ActualStatusString
        {
            get
            {
                ushort status = this.ActualStatus;

                // Status codes: 0 means waiting for a trigger, 1 means storing, and any value
                // above 1 means offline. 255 is set before the thread starts and after
                // FinishStorage, so an idle group reports offline.
                if (status > 1)
                {
                    // ungültig, da nicht mehr im Speicher abgelegt wird
                    return Properties.Resources.STATUS_OFFLINE;
                }
                else if (status == 1)
                {
                    // Es wird bereits gespeichert
                    return Properties.Resources.STATUS_STORING;
                }
                else
                {
                    if (this.PreTriggerStatus)
                        return Properties.Resources.STATUS_PRE_TRIGGER;
                    else
                        return Properties.Resources.STATUS_TRIGGER;
                }
            }
        }

        /// <summary>
        /// Returns the actual status of the storage group as reported by the rt system. 
        /// </summary>
        private ushort ActualStatus
        {
            get
            {
                lock (syncObject) { return actualStatus; }
            }
            set
            {
                lock (syncObject) { actualStatus = value; }
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// This method is called by command MeasurementStart of class Project.  
        /// Control reached here means that the transition from load state to configured 
        /// had success.
        /// </summary>
        /// <returns>
        /// False: Any of the data directories defined are invalid. 
        /// True: The data directories are okay. It is indifferent whether they have been created newly.
        /// </returns>
        public bool PrepareStorage()
        {
            // Initialize actual data file name length
			this.ActualAcquisitionDataFile = String.Empty;

            // An inactive group needs no directory and no thread. It counts as prepared.
            if (!Active)
                return true;

            // Create the storage directory if not exist
            if (!Directory.Exists(DestinationPath))
            {
                try
                {
                    Directory.CreateDirectory(DestinationPath);
                }
                catch (Exception)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "SYSTEM", "StorageGroup {0}: {1} not available", Name, DestinationPath);
                    return false;
                }
            }

            // start or create storage thread
            if (storageThread == null)
            {
                storageThread = new Thread(this.StorageThread);
                storageThread.Name = "Acquisition.StorageGroup.StorageThread";
                storageThread.IsBackground = true;
                storageThread.Priority = ThreadPriority.BelowNormal;
                // assume first call -> Acquisition "waiting"
                this.ActualStatus = 0;
                storageThread.Start();
            }

            return true;
        }

        /// <summary>
        /// Handels the converting and other stuff above the stored datafiles
        /// </summary>
        private void StorageThread()
        {
			// Set thread culture and UICulture to application's defined culture.
			// Otherwise thread culture is initialized with windows's culture setting
			CultureInfo culture = new CultureInfo(ApplicationSettings.ApplicationCulture);
			Thread.CurrentThread.CurrentUICulture = culture;
    
            // This class never sets the two named events. Other parties can reach them only
            // through these names. Process id and group id keep the names apart between groups and
            // between running instances.
            string waitHandleName = String.Format("Event_StorageGroupFileReady_{0}_{1}",
                Process.GetCurrentProcess().Id,
                id);
            storageThreadHandles[0] = new EventWaitHandle(false, EventResetMode.ManualReset, waitHandleName);

            waitHandleName = String.Format("Event_StorageGroupStatusChanged_{0}_{1}",
                Process.GetCurrentProcess().Id,
                id);
            storageThreadHandles[1] = new EventWaitHandle(false, EventResetMode.ManualReset, waitHandleName);

            // The stop event has no name. Only FinishStorage sets it.
            storageThreadHandles[2] = new EventWaitHandle(false, EventResetMode.ManualReset);

            DataIOManager dataIOManager = new DataIOManager();
            DataPool.DataPool dataPool = new DataPool.DataPool();
            dataPool.SharedTimeComponentView = Settings.SharedTimeComponentView;
            dataPool.IsTimeDisplayTypeRelative = !Settings.TimeChannelIsAbsolut;
            dataPool.TimeZoneDisplayType = Settings.TimeZoneDisplayType;

            DirectoryInfo rawDir = new DirectoryInfo(rawDataPath);

            // Only raw files of this process and this group match. Example: process 4120 and id 7
            // give "*_4120_7_*.YML".
            string rawDataFileMask = String.Format("*_{0}_{1}_*.YML", Process.GetCurrentProcess().Id, id);

            // Only the first extension of the format is used, both for the index search and for
            // the target name.
            string[] exportExtensions;
            if (StorageFormatId != "IPEMOTION")
                exportExtensions = dataIOManager.GetExportFileExtensions(StorageFormatId);
            else
                exportExtensions = new String[] { ".iad" };

            while (true)
            {
                // WaitAny returns the lowest signalled index, so a ready raw file is always
                // handled before a status change, and the stop request is seen only when neither
                // of the other two is set. All three events are manual-reset, so each branch must
                // Reset its handle, or WaitAny returns the same index again straight away.
                int index = WaitHandle.WaitAny(storageThreadHandles);

                if (index == 0)     // found new raw file
                {
                    FileInfo[] rawDataInfo = rawDir.GetFiles(rawDataFileMask);

                    foreach (FileInfo file in rawDataInfo)
                    {
                        // A file index is reserved for each raw file before it is converted. If no
                        // index can be found (-1), the raw file is skipped and stays in the raw
                        // directory for the next signal.
                        int index2nd = AcquisitionDataFileIndex(exportExtensions[0]);
                        if (index2nd >= 0)
                        {
                            // create target name
                            string destinationFileName =
                                    DestinationPath + FilePrefix + index2nd + exportExtensions[0];

                            // create source name
                            string filepath = Path.ChangeExtension(file.FullName, ".ird");

                            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::StorageThread(): Beginn Konvertierung Datei: {0} -> {1} -> {2}", filepath, StorageFormatId, destinationFileName);

                            // write project configuration file
                            if (Configuration != null && Configuration.ProjectConfiguration != null)
                            {
                                try
                                {
                                    Configuration.ProjectConfiguration.UpdateDataBoundParameterValues();
                                    if (StorageFormatId != "IPEMOTION")
                                    {
                                        // The .ipc file is written next to the raw file before the
                                        // directory is listed below. That way it is in
                                        // additionalFilesInfo and is moved to the backup together
                                        // with the raw data.
                                        XmlModelWriter writer = new XmlModelWriter(Path.ChangeExtension(filepath, ".ipc"), DocumentType.AcquisitionConfiguration, 65536);
                                        writer.Write(Configuration.ProjectConfiguration);
                                        writer.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, e.Message, Name);
                                    IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::StorageThread(): Project data: {0}", e.Message);
                                }
                            }

                            FileInfo[] additionalFilesInfo = null;
                            try
                            {
                                // remove existing additional files (channel map, project file)
                                additionalFilesInfo = rawDir.GetFiles(Path.GetFileNameWithoutExtension(filepath) + "*.*");
                                
                                if (StorageFormatId != "IPEMOTION")
                                {
                                    dataPool.Reset();
                                    // read raw data from raw data directory
                                    dataIOManager.ImportData("CRAW", filepath, dataPool, false, false, String.Empty);
                                    
                                    // The original group name is saved within the Configuration File as Displayname
                                    // Use this property to rename the imported data group to the original calculation name
                                    if (dataPool.GroupCount == 1)
                                    {
                                        // Rename imported group name
                                        DataGroup importedGroup = dataPool.GetGroup(0);                                        
                                        importedGroup.Name = Path.GetFileNameWithoutExtension(destinationFileName);
                                    }

                                    // write to permanent storage position
                                    dataIOManager.ExportData(StorageFormatId, destinationFileName, dataPool, dataPool.GetGroupList(), true, String.Empty);
                                    // The pool is reused for every file, so it is emptied both
                                    // before the import and after the export.
                                    dataPool.Reset();
                                    this.ActualAcquisitionDataFile = destinationFileName;
                                    
                                    // move to backup directory and remove from ONLINE
                                    string backupDirectory = ApplicationSettings.GetUserDataDirectory("RawDataBackup");
                                    foreach (FileInfo additionalFile in additionalFilesInfo)
                                        File.Move(additionalFile.FullName, backupDirectory + additionalFile.Name);
                                    // register raw data path to the list of the ipemotion raw files
                                    RawDataBackupDirectoryController.Add(filepath);                                    
                                }
                                else
                                {
                                    // bug fix 16657
                                    if (File.Exists(destinationFileName))
                                    {
                                        IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "Datei {0} existiert bereits.", destinationFileName);
                                        // The converter writes into destinationFileName, so a file
                                        // already at that path is deleted first.
                                        File.Delete(destinationFileName);
                                    }

                                    // determine converter channel map
                                    Dictionary<string, string> channelMap = new Dictionary<string, string>();
                                    foreach (FileInfo additionalFile in additionalFilesInfo)
                                    {
                                        // The trigger and project files are not channel data and
                                        // must not go into the converter map.
                                        if (additionalFile.Extension.Equals(".YML", StringComparison.InvariantCultureIgnoreCase)) continue;
                                        if (additionalFile.Extension.Equals(".IPC", StringComparison.InvariantCultureIgnoreCase)) continue;
                                        // The channel file name keeps only the part after the raw
                                        // base name, prefixed with FilePrefix and the index.
                                        // Example: base "r_4120_7_3", file "r_4120_7_3_c1.ird",
                                        // prefix "Run", index 12 gives "Run12_c1.ird".
                                        string channelNumber = FilePrefix + index2nd + additionalFile.Name.Replace(Path.GetFileNameWithoutExtension(filepath), String.Empty);
                                        // Keys are full paths in lower case. Full paths are unique
                                        // within one directory listing, so Add cannot meet a
                                        // duplicate key.
                                        channelMap.Add(additionalFile.FullName.ToLowerInvariant(), channelNumber);
                                    }

                                    IRawDataConverter converter = dataIOManager.GetExporter("IPEMOTION") as IRawDataConverter;
                                    converter.ConvertRawData(destinationFileName, channelMap, Configuration.ProjectConfiguration);
                                    this.ActualAcquisitionDataFile = destinationFileName;
                                }

                                // The raw .YML is deleted only after conversion has succeeded. On
                                // failure, the catch block moves the listed files (the .YML
                                // included) into the backup directory instead, so the file is not
                                // picked up again.
                                File.Delete(file.FullName);

                                // notify everybody an a new data file
                                if (OnNewDataFile != null)
                                    OnNewDataFile(destinationFileName);

                                // execute user script
                                if (!String.IsNullOrEmpty(Script))
                                {
                                    Configuration.ApplicationData.RunProgram(Script, String.Empty,
                                       ProgramType.Script, ProgramMode.Synchron);
                                }
                            }
                            catch (Exception e)
                            {
                                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::StorageThread(): Exception bei Konvertierung: {0} -> {1} -> {2}: {3}", filepath, StorageFormatId, destinationFileName, e.ToString());
                                LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, e.Message, Name);
                                // bug fix 16437: Rohdatendatei muss verschoben werden, wenn die Konvertierung nicht erfolgreich verlaufen ist
                                if (additionalFilesInfo != null)
                                {
                                    try
                                    {
                                        string rawDataBackupDirectory = ApplicationSettings.GetUserDataDirectory("RawDataBackup");
                                        foreach (FileInfo additionalFile in additionalFilesInfo)
                                            File.Move(additionalFile.FullName, rawDataBackupDirectory + additionalFile.Name);
                                    }
                                    catch (Exception ex)
                                    {
                                        IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::StorageThread(): Verschieben: {0}", ex.ToString());
                                    }
                                }
                            }
                            IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::StorageThread(): Ende Konvertierung Datei: {0} -> {1} -> {2}", filepath, StorageFormatId, destinationFileName);
                        }
                    }

                    // acknowledge
                    storageThreadHandles[0].Reset();
                }
                else if (index == 1)    // status changed
                {
                    // get status for this storage group from rt system
                    StringBuilder sb = new StringBuilder(1000);
                    {
                        ushort status = 0;                        
                        // The raw file name and the status are updated only when the call returns
                        // EC_OK. Otherwise the previous values stay. The buffer holds at most 1000
                        // characters.
                        if (StorageGroup.RtGetStorageGroupInfo((uint)id, ref status, sb, 1000) == (uint)ERROR.EC_OK)
                        {
                            this.ActualRawDataFile = sb.ToString();
                            this.ActualStatus = status;
                        }
                        
                    }
                    // acknowledge
                    storageThreadHandles[1].Reset();
                }
                else if (index == 2)    // end
                {
                    break;
                }
            }

            storageThreadHandles[0].Close();
            storageThreadHandles[0] = null;
            storageThreadHandles[1].Close();
            storageThreadHandles[1] = null;
            storageThreadHandles[2].Close();
            storageThreadHandles[2] = null;
        }

        /// <summary>
        /// Einen DateiNamenIndex bestimmen, der mit File Prefix und Extension ein
        /// eindeutigen Dateinamen im ipemotion Meassurement Datenverzeichnis (Storage path) bil
        /// </summary>
        /// <param name="extension">Dateiname extention incl.'.' (z.B. '.iad').</param>
        /// <returns>A found index or -1 if failed.</returns>
        public int AcquisitionDataFileIndex(string extension)
        {
            int index = -1;
            try
            {
                try
                {

                    // A failed lock is only traced. The index is still computed, and Unlock runs
                    // in every case.
                    if (!SafeAccess.Lock(5000))
                        IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Warning, "IO", "Lock");


                    // check for index file existence
                    String indexFName = String.Format("{0}{1}_Index.iai", DestinationPath, FilePrefix);
                    // The index file holds the last index used. Example: it contains "11", so the
                    // search starts at 12 and skips numbers whose file already exists. Content
                    // that is empty or not a number makes Parse throw, and the method returns -1.
                    if (File.Exists(indexFName))
                    {
                        StreamReader streamReader = new StreamReader(indexFName);
                        index = int.Parse(streamReader.ReadToEnd());
                        streamReader.Close();
                    }

                    // determine the next unique name
                    while (true)
                    {
                        // With no index file, index starts at -1, so the first file gets number 0.
                        ++index;
                        string fileSearchString = String.Format("{0}{1}{2}{3}", DestinationPath, FilePrefix, index, extension);
                        if (!File.Exists(fileSearchString))
                            break;
                    }

                    // save the actual index to the index file
                    StreamWriter streamWriter = new StreamWriter(indexFName);
                    streamWriter.Write(index);
                    streamWriter.Close();
                }
                catch (Exception e)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "IO", "AcquisitionDataFileIndex: {0}", e.Message);
                    index = -1;
                }
            }
            finally // Always unlock!
            {
                SafeAccess.Unlock();
            }
            return index;
        }

        /// <summary>
        /// Finishes writing data to the storage file, optionally stopping the storage thread.
        /// This is performed normally by the end of an individual measurement. 
        /// </summary>
        public void FinishStorage(bool stopThread)
        {
            // The handle is null when the thread never ran or has already cleaned up, so no stop
            // is sent then. The caller blocks, polling every 500 ms, until a running conversion
            // has finished.
            if (stopThread && storageThreadHandles[2] != null)
            {
                storageThreadHandles[2].Set();
                while (storageThread.IsAlive)
                    Thread.Sleep(500);
                storageThread = null;
            }
            // Resetting to 255 makes ActualStatusString and AcquisitionState report offline.
            this.ActualStatus = 255;
            this.ActualRawDataFile = String.Empty;
        }

        #endregion


        #region User defined parameter

        /// <summary>
        /// Benutzerdefinierte Schlüssel-Wert-Paare dieser Gruppe
        /// </summary>
        public UserDefinedKeyValues UserDefinedKeyValues
        {
            get
            {
                if (!HasValue("userDefinedKeyValues"))
                {
                    // default ist eine leere Liste
                    UserDefinedKeyValues userDefinedKeyValues = new UserDefinedKeyValues();
                    base.UpdateWithoutUndo("userDefinedKeyValues", userDefinedKeyValues);
                    return userDefinedKeyValues;
                }
                else
                {
                    return (UserDefinedKeyValues)base.GetValue("userDefinedKeyValues");
                }
            }
        }


        /// <summary>
        /// Projekt User Parameter in diese Gruppe hinzufügen
        /// </summary>
        public bool AddProjectParameters()
        {
            try
            {
                ProjectConfiguration p = Configuration.ProjectConfiguration;
                if (p == null) return false;

                p.UpdateDataBoundParameterValues();

                // hole key value collection
                UserDefinedKeyValues userDefinedKeyValues = this.UserDefinedKeyValues;

                // schreibe alle User Parameter im das Storage Group
                foreach (ProjectParameter para in p.Parameters)
                {
                    UserDefinedKeyValuePair kvp = new UserDefinedKeyValuePair();
                    kvp.UserDefinedKey = para.ParameterName;
                    kvp.UserDefinedValue = para.ParameterValue;
                    userDefinedKeyValues.AddChild(kvp);
                }
                return true;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::AddProjectParameters: {0}", e.Message);
                return false;
            }
        }

        /// <summary>
        /// Projekt User Parameter aus diese Gruppe enfernen
        /// </summary>
        public bool RemoveProjectParameters()
        {
            try
            {
                if (!HasValue("userDefinedKeyValues"))
                    return true;
                RemoveValue("userDefinedKeyValues");
                return true;
            }
            catch (Exception e)
            {
                IpeTrace.Trace(IpeTrace.Severity.Info, IpeTrace.Filter.Warning, "ACQUISITION", "StorageGroup::RemoveProjectParameters: {0}", e.Message);
                return false;
            }
        }

        #endregion

        #region Shortcut properties

        /// <summary>
        /// Returns the corresponding storage trigger node. 
        /// </summary>
        public StorageTrigger StorageTrigger
        {
            get
            {
                foreach (IParamObject node in ChildList)
                {
                    if (node is StorageTrigger)
                        return node as StorageTrigger;
                }
                return null;
            }
        }
        /// <summary>
        /// Provides a shortcut to the storage group's array node.
        /// </summary>
        /// <returns>The requested storage array.</returns>
        public StorageArray StorageArray
        {
            get
            {
                foreach (IParamObject node in ChildList)
                {
                    if (node is StorageArray)
                        return node as StorageArray;
                }
                return null;
            }
        }

        #endregion
        #region Parameter

        /// <summary>
        /// Der Speicherort fuer die Messdaten
        /// </summary>
        public string DestinationPath
        {
            get
            {
                return (string)base.GetValue(PARAMETER_DESTINATION_PATH, ApplicationSettings.GetUserDataDirectory("StorageData"));
            }

            set
            {
                if (!ConvertTool.IsPathValid(value))
                {
                    throw (new ParameterValueInvalidException(Properties.Resources.DIRECTORY_INVALID));
                }

                // The trailing separator is what lets file names be built by plain concatenation.
                if (!value.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    value += Path.DirectorySeparatorChar;

                base.SetOrAddRecordableValue(PARAMETER_DESTINATION_PATH, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }
        /// <summary>
        /// Identifier for the file format used to save acquired data. 
        /// </summary>
        public string StorageFormatId
        {
            get
            {
                return (string)base.GetValue(PARAMETER_STORAGE_FORMAT_ID, "IPEMOTION");
            }

            set
            {
                // The internal format needs no exporter, so only external formats are checked.
                if (value != "IPEMOTION")
                {
                    DataIOManager dataIOManager = new CALVETIX.IPEmotion.DataIO.DataIOManager();
                    if (!dataIOManager.IsExportSupported(value))
                        throw (new ParameterValueInvalidException(Properties.Resources.STORAGE_EXPORT_FORMAT_NOT_SUPPORTED));
                }

                SetConfigurationStatusInfo(null);
                base.SetOrAddRecordableValue(PARAMETER_STORAGE_FORMAT_ID, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Identifier for the file format used to save acquired data. 
        /// </summary>
        public string StorageFormatName
        {
            get
            {
                return GetStorageFormatTypeNameFromId(StorageFormatId);
            }

            set
            {
                StorageFormatId = GetStorageFormatIdFromTypeName(value);
            }
        }
        /// <summary>
        /// Der Präfix des Datafile
        /// </summary>
        public string FilePrefix
        {
            get
            {
                return (string)base.GetValue(PARAMETER_FILE_PREFIX, String.Empty);
            }

            set
            {
                // illegale Zeichen testen
                Char[] illegalChars = Path.GetInvalidFileNameChars();
                // The prefix becomes part of file names, so characters that are invalid in file
                // names are rejected.
                if (value.IndexOfAny(illegalChars) >= 0)
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_CHARACTER_IN_PREFIX);

                base.SetOrAddRecordableValue(PARAMETER_FILE_PREFIX, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Indicates the mode of storage for this specific storage group.  
        /// Variants are: StorageOneFile, StorageToFiles and StorageTrigger.
        /// </summary>
        public StorageMode StorageMode
        {
            get
            {
                return (StorageMode)base.GetValue(PARAMETER_STORAGE_MODE, StorageMode.STORAGE_MODE_ONE_FILE);
            }

            set
            {
                base.SetOrAddRecordableValue(PARAMETER_STORAGE_MODE, (ushort)value);
                // This requires an existing StorageTrigger child, because the property returns
                // null when there is none.
                this.StorageTrigger.Active = value == StorageMode.STORAGE_MODE_TRIGGER;

                FireNodeChange(ConfigurationActions.ConfiguredRtInit);
            }
        }

        /// <summary>
        /// Indicates the storage mode for this specific storage group.
        /// It is used for XML serialization and returns text.
        /// </summary>
        public string StorageModeName
        {
            get
            {
                switch (StorageMode)
                {
                    case StorageMode.STORAGE_MODE_ONE_FILE:
                        return Properties.Resources.STORAGE_MODE_ONE_FILE;
                    case StorageMode.STORAGE_MODE_NEW_FILE_EACH:
                        return Properties.Resources.STORAGE_MODE_NEW_FILE_EACH;
                    case StorageMode.STORAGE_MODE_TRIGGER:
                        return Properties.Resources.STORAGE_MODE_TRIGGER;
                    default:
                        return String.Empty;
                }
            }
            set
            {
                StorageMode storageMode;
                // Names that match no localized mode are ignored, and the mode stays as it is.
                if (String.Compare(value, Properties.Resources.STORAGE_MODE_ONE_FILE) == 0)
                {
                    storageMode = StorageMode.STORAGE_MODE_ONE_FILE;
                }
                else if (String.Compare(value, Properties.Resources.STORAGE_MODE_NEW_FILE_EACH) == 0)
                {
                    storageMode = StorageMode.STORAGE_MODE_NEW_FILE_EACH;
                }
                else if (String.Compare(value, Properties.Resources.STORAGE_MODE_TRIGGER) == 0)
                {
                    storageMode = StorageMode.STORAGE_MODE_TRIGGER;
                }
                else
                    return;

                StorageMode = storageMode;
            }
        }

        /// <summary>
        /// Pretrigger active (Different from 0) / inactive (0) for this specific storage group.
        /// </summary>
        public bool PreTriggerStatus
        {
            get
            {
                return this.StorageTrigger.PreTriggerStatus;
            }

            set
            {
                this.StorageTrigger.PreTriggerStatus = value;
            }
        }

        /// <summary>
        /// Duration in 100ns ticks of pretrigger data recording for this specific storage group.
        /// </summary>
        public long PreTriggerDuration
        {
            get
            {
                return this.StorageTrigger.PreTriggerDuration;
            }

            set
            {
                this.StorageTrigger.PreTriggerDuration = value;
            }
        }
        public string PreTriggerDurationValueWithUnit
        {
            get
            {
                // The duration is stored in 100 ns ticks. Example: 50,000,000 ticks /
                // TicksPerSecond gives 5.0 s.
                ValueWithUnit time = new ValueWithUnit((double)this.StorageTrigger.PreTriggerDuration / TimeSpan.TicksPerSecond, PhysicalDimensionTypes.Time);
                return time.ToString();
            }
            set
            {
                try
                {
                    ValueWithUnit time = new ValueWithUnit(value, PhysicalDimensionTypes.Time);
                    // Example: 0.5 s times TicksPerSecond gives 5,000,000 ticks. The fraction is
                    // truncated by the cast.
                    this.StorageTrigger.PreTriggerDuration = (long)(TimeSpan.TicksPerSecond * time.Value);

                }
                catch (ApplicationException e)
                {
                    throw (new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT));
                }
            }
        }



        /// <summary>
        /// Posttrigger active (different from 0) / inactive (0) for this specific storage group.
        /// </summary>
        public bool PostTriggerStatus
        {
            get
            {
                return this.StorageTrigger.PostTriggerStatus;
            }

            set
            {
                this.StorageTrigger.PostTriggerStatus = value;
            }
        }

        /// <summary>
        /// Duration in 100ns ticks of posttrigger data capture for this specific storage group.
        /// </summary>
        public long PostTriggerDuration
        {
            get
            {
                return this.StorageTrigger.PostTriggerDuration;
            }

            set
            {
                this.StorageTrigger.PostTriggerDuration = value;
            }
        }
        /// <summary>
        /// TimeSpan object representing the post trigger duration.
        /// </summary>
        public string PostTriggerDurationValueWithUnit
        {
            get
            {
                ValueWithUnit time = new ValueWithUnit((double)this.StorageTrigger.PostTriggerDuration / TimeSpan.TicksPerSecond, PhysicalDimensionTypes.Time);
                return time.ToString();
            }
            set
            {
                try
                {
                    ValueWithUnit time = new ValueWithUnit(value, PhysicalDimensionTypes.Time);
                    // 10000000.0 is the number of ticks per second. Example: 2.5 s gives
                    // 25,000,000 ticks.
                    this.StorageTrigger.PostTriggerDuration = (long)(10000000.0 * time.Value);
                }
                catch (ApplicationException e)
                {
                    throw (new ParameterValueInvalidException(Properties.Resources.INVALID_FORMAT));
                }
            }
        }


        /// <summary>
        /// Startrigger active (different from 0) / inactive (0) for this specific storage group.
        /// </summary>
        public bool StartTriggerStatus
        {
            get
            {
                return this.StorageTrigger.StartTriggerStatus;
            }

            set
            {
                this.StorageTrigger.StartTriggerStatus = value;
            }
        }

        /// <summary>
        /// Start condition description.
        /// </summary>
        public string StartTriggerCondition
        {
            get
            {
                return this.StorageTrigger.StartTriggerCondition;
            }

            set
            {
                this.StorageTrigger.StartTriggerCondition = value;
            }
        }

        /// <summary>
        /// End condition (different from 0) / running (0).
        /// </summary>
        public bool StopTriggerStatus
        {
            get
            {
                return this.StorageTrigger.StopTriggerStatus;
            }

            set
            {
                this.StorageTrigger.StopTriggerStatus = value;
            }
        }

        /// <summary>
        /// Stop condition description.
        /// </summary>
        public string StopTriggerCondition
        {
            get
            {
                return this.StorageTrigger.StopTriggerCondition;
            }

            set
            {
                this.StorageTrigger.StopTriggerCondition = value;
            }
        }

        public string GetTriggerPreview()
        {
            if (StorageMode != StorageMode.STORAGE_MODE_TRIGGER)
                return "Permanent";

            String triggerPreview = String.Empty;
            // "Pre" counts only together with an active start trigger. Example: pre, start and
            // stop active give "PreStartStop". With no flags set, "Permanent" is returned.
            if (this.PreTriggerStatus && this.StartTriggerStatus)
                triggerPreview += "Pre";
            if (this.PostTriggerStatus)
                triggerPreview += "Post";
            if (this.StartTriggerStatus)
                triggerPreview += "Start";
            if (this.StopTriggerStatus)
                triggerPreview += "Stop";

            if (String.IsNullOrEmpty(triggerPreview))
                return "Permanent";
            else
                return triggerPreview;
            
        }

        /// <summary>
        /// Returns the storage group's corresponding marker node, or null if not found
        /// </summary>
        public ChannelMarker Marker
        {
            get
            {
                foreach (AcquisitionNode node in childList)
                {
                    if (node is ChannelMarker)
                        return (ChannelMarker)node;
                }

                return null;
            }
        }

        public static string CheckMarkerName(string newName)
        {
            if (String.IsNullOrEmpty(newName))
            {
                return Properties.Resources.NAME_EMPTY;
            }
            if (newName.Contains("\""))
            {
                return String.Format(Properties.Resources.FORBIDDEN_CHARACTER, "\"");
            }

            return String.Empty;
        }

        /// <summary>
        /// Creates the storage group's corresponding marker node.
        /// </summary>
        void CreateMarker()
        {
            string resourceFile = ApplicationSettings.TemplatePath + @"Marker.xml";
            // Without the template file no marker is created. Marker then stays null, and
            // SetMarkerValue does nothing.
            if (!File.Exists(resourceFile))
                return;

            XmlModelReader reader = new XmlModelReader(resourceFile, AcquisitionConfiguration.ModelVersion);
            ChannelMarker marker = (ChannelMarker)reader.Read(AcquisitionConfiguration.Factory);
            marker.InitId(documentIdServer);
            marker.Parent = this;
            marker.Name = Properties.Resources.MARKER;
            base.AddChild(marker);
        }

        /// <summary>
        /// Indicates whether the storage group manages a marker channel. 
        /// </summary>
        public bool MarkerStatus
        {
            get
            {
                return (bool)base.GetValue(PARAMETER_MARKER_STATUS, false);
            }

            set
            {
                // Setting the current value again does nothing and records nothing.
                if (value == MarkerStatus)
                    return;

                if (value && Marker == null)
                {
                    // avoid recording of marker creation
                    bool isRecording = ScriptRecorder.RecorderActive;
                    try
                    {
                        // Creating the marker is not recorded as a separate step. The recorder
                        // state is restored in finally even if creation throws.
                        ScriptRecorder.RecorderActive = false;
                        CreateMarker();
                    }
                    finally
                    {
                        ScriptRecorder.RecorderActive = isRecording;
                    }
                }

                base.SetOrAddRecordableValue(PARAMETER_MARKER_STATUS, value);
                FireNodeChange(ConfigurationActions.Configured);
            }
        }

        /// <summary>
        /// Marker channel name
        /// </summary>
        public string MarkerName
        {
            get
            {
                ChannelMarker marker = this.Marker;
                if (marker == null)
                    return String.Empty;
                else
                    return marker.Name;
            }

            set
            {
                if (value == MarkerName)
                    return;

                string markerNameInvalid = CheckMarkerName(value);
                if (!String.IsNullOrEmpty(markerNameInvalid))
                {
                    throw new ParameterValueInvalidException(markerNameInvalid);
                }

                if (Marker == null)
                {
                    CreateMarker();
                }

                Marker.SetOrAddValue("name", value);

                FireNodeChange(ConfigurationActions.Configured);

                // record change
                base.RecordSetValue("MarkerName", value);
            }
        }

        /// <summary>
        /// Set marker channel value at specific timestamp.
        /// </summary>
        /// <param name="markerFileTime">Markerfiletime</param>
        /// <param name="valueString">String representation of marker value</param>
        public void SetMarkerValue(long markerFileTime, string valueString)
        {
            ChannelMarker marker = this.Marker;
            if (marker == null)
                return;

            // The value is sent as UTF-16 with a terminating zero. Example: "ab" gives 6 bytes.
            // The length is cast to ushort.
            byte[] buffer = Encoding.Unicode.GetBytes(valueString + "\0");
            marker.SetMarkerValue(markerFileTime, (ushort)buffer.Length, buffer);

            // record change
            object[] parameter = { valueString };
            RecordCommand("SetMarkerValue", parameter);
        }

        /// <summary>
        /// Returns the storage group's corresponding status channel, or null if 
        /// it is not found.
        /// </summary>
        public Channel StatusChannel
        {
            get
            {
                foreach (AcquisitionNode node in childList)
                {
                    if (node is ChannelVariableStatus)
                        return node as Channel;
                }
                return null;
            }
        }

        /// <summary>
        /// Identifies the script that will run at the end of the measurement.
        /// </summary>
        public string Script
        {
            get
            {
                return (string)base.GetValue(PARAMETER_SCRIPT, String.Empty);
            }

            set
            {
                if (value == Script)
                    return;

                bool valueSet = false;
                // A path to an existing file loads that file's content as the script. Only
                // extensions containing "vbs" or "py" (compared in lower case) are accepted. Any
                // other value must name a script that is already loaded, or be empty. Otherwise
                // nothing is stored, but events and status are still refreshed.
                if (File.Exists(value))
                {
                    // load script file
                    string extension = Path.GetExtension(value).ToLower();
                    if (extension.Contains("vbs") || extension.Contains("py"))
                    {
                        string temp = Configuration.ApplicationData.LoadScript(value);
                        base.SetOrAddValue(PARAMETER_SCRIPT, temp);
                        // The stored value is the loaded script, while the path is what gets
                        // recorded.
                        base.RecordSetValue(PARAMETER_SCRIPT, value);
                        valueSet = true;
                    }
                }
                else
                {
                    // check if script with given name is loaded
                    List<String> scriptList = Configuration.ApplicationData.GetLoadedScripts();
                    if (scriptList.Contains(value) || value == String.Empty)
                    {
                        base.SetOrAddRecordableValue(PARAMETER_SCRIPT, value);
                        valueSet = true;
                    }
                }

                bool isRecording = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    if (valueSet)
                        FireNodeChange(ConfigurationActions.Configured);

                    RegisterEvents();
                    SetStatus();
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecording;
                }
            }
        }

        /// <summary>
        /// Indicates whether automatic channel administration is active.
        /// </summary>
        public bool AutoAdministration
        {
            get
            {
                return (bool)base.GetValue(PARAMETER_AUTO_ADMINSTRATION, false);
            }

            set
            {
                if (AutoAdministration == value)
                    return;

                base.SetOrAddRecordableValue(PARAMETER_AUTO_ADMINSTRATION, value);
                bool isRecording = ScriptRecorder.RecorderActive;
                try
                {
                    ScriptRecorder.RecorderActive = false;
                    FireNodeChange(ConfigurationActions.Configured);
                    InitAutoAdministration(value);
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecording;
                }
            }
        }

        public void InitAutoAdministration(bool active)
        {
            if (active)
            {
                this.AddAllChannels();
                // The handler is removed first, so repeated activation never subscribes twice.
                // Removing with a new delegate instance works because delegates compare by target
                // and method.
                Configuration.ConfigurationChanged -= new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
                Configuration.ConfigurationChanged += new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
            }
            else
                Configuration.ConfigurationChanged -= new AcquisitionConfigurationChangedEventHandler(Configuration_ConfigurationChanged);
        }
        
        #endregion

        #region Constructors
        /// <summary>
        /// Standard-Konstruktor
        /// </summary>
        public StorageGroup()
        {
        }
        public StorageGroup(IDServer idServer) : base(idServer)
        {
        }

        /// <summary>
        /// A pseudo constructor for the storage group. 
        /// Included is a storage array.
        /// </summary>
        public void Initialize()
        {
            this.AddWithoutUndo(new StorageArray());
        }

        #endregion

        #region IClipboardSupport Members

        public override GroupType GetGroup()
        {
            return GroupType.StorageGroup;
        }

        public override bool CanPaste(GroupType group)
        {
            if ((group == GroupType.Channel) ||
                (group == GroupType.ChannelLink) ||
                (group == GroupType.StorageGroup)
                )
            {
                return true;
            }
            return false;
        }

        public override void EditPaste(IpeMotionNode sourceNode, int insertIndex)
        {
            GroupType groupType = sourceNode.GetGroup();

            switch (groupType)
            {
                case GroupType.Channel:
                    {
                        // hole channel aus global array
                        Channel pasteChannelSource = (Channel)sourceNode;
                        Channel channel = (Channel)Configuration.GetChannelByIdAndName(pasteChannelSource.ID, pasteChannelSource.Name, null);
                        if (channel != null && channel.IsGlobal)
                        {
                            AddChannel(channel);
                            Selected = true;
                        }
                        break;
                    }
                case GroupType.ChannelLink:
                    {
                        // hole channel aus global array
                        MalChannelLink channelLinkSource = (MalChannelLink)sourceNode;
                        Channel channel = (Channel)Configuration.GetChannelByIdAndName(channelLinkSource.ChannelId, channelLinkSource.ChannelName, null);
                        if (channel != null && channel.IsGlobal)
                        {
                            AddChannel(channel);
                            Selected = true;
                        }
                        break;
                    }
                case GroupType.StorageGroup:
                    {
                        StorageGroup storageGroupSource = (StorageGroup)sourceNode;

                        // The marker is created before the base paste, so the source's marker
                        // status lands on an existing marker.
                        if (storageGroupSource.MarkerStatus && this.Marker == null)                        
                            CreateMarker();                        

                        // Script and AutoAdministration go through their setters, so status checks
                        // and event subscriptions are updated as well.
                        this.Script = storageGroupSource.Script;
                        this.AutoAdministration = storageGroupSource.AutoAdministration;
                        base.EditPaste(sourceNode, -1);
                        // The storages are rebuilt from the source's channels by ID and name. Only
                        // global channels are taken, and each keeps the source's compression.
                        this.RemoveAllStorages();

                        foreach (Storage storageSrc in storageGroupSource.StorageArray)
                        {
                            // hole channel aus global array
                            Channel channel = (Channel)Configuration.GetChannelByIdAndName(storageSrc.ChannelId, storageSrc.ChannelName, null);
                            if (channel != null && channel.IsGlobal)
                            {
                                Storage newStorage = AddChannel(channel);
                                if (newStorage != null)
                                    newStorage.Compression = storageSrc.Compression;
                            }
                        }
                        //fire node changed 
                        FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                        //set  stati
                        this.SetStatus();
                        break;
                    }
            }
        }

        public override bool CanDelete()
        {
            return true;
        }

        public override void EditDelete()
        {
            StorageConfiguration storageConfiguration = parent as StorageConfiguration;
            if (storageConfiguration == null)
                return;

            storageConfiguration.DeleteStorageGroup(this);
        }
        #endregion
        #region AcquisitionNode Members

        protected override void ResolveBrokenLink(IpeMotionNode node, object extraInfo)
        {
            Channel channel = node as Channel;
            if (node == null)
                return;

            // Struktur ist der Kanal ein globaler Kanal
            if (channel != null && channel.IsGlobal)
            {
                BrokenStorageExtraInfo info = extraInfo as BrokenStorageExtraInfo;
                if (info != null)
                {
                    Storage newStorage = AddChannel(channel, info.Index);
                    if (newStorage != null)
                        newStorage.Compression = info.Compression;
                }
            }
        }


        /// <summary>
        /// Returns the node type; in this case, this is a storage group. 
        /// </summary>
        /// <returns>Type of storage group acquisition node.</returns>
        public override AcquisitionNodeType AcquisitionNodeType
        {
            get
            {
                return AcquisitionNodeType.NODE_TYPE_STORAGE_GROUP;
            }
        }

        /// <summary>
        /// Returns the storage group's group name.
        /// </summary>
        /// <returns>"Storage".</returns>
        public override AcquisitionNodeGroups AcquisitionNodeGroup
        {
            get
            {
                return AcquisitionNodeGroups.Storage;
            }
        }

        /// <summary>
        /// Returns the default name of this storage group.
        /// </summary>
        /// <returns>Default name.</returns>
        public override string DefaultName
        {
            get
            {
                return Properties.Resources.STORAGE_GROUP;
            }
        }

        /// <summary>
        /// Sets the acquisition node name
        /// </summary>
        /// <returns>Sets the new acquisition node name.</returns>
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                if (value == base.Name)
                    return;

                // illegale Zeichen testen
                Char[] illegalChars = Path.GetInvalidFileNameChars();
                if (value.IndexOfAny(illegalChars) >= 0)
                    throw new ParameterValueInvalidException(Properties.Resources.INVALID_CHARACTER_IN_PREFIX);

                // Renaming the status channel must not appear as a separate recorded step, so
                // recording is paused here and restored in finally.
                bool isRecording = ScriptRecorder.RecorderActive;
                ScriptRecorder.RecorderActive = false;
                try
                {
                    string oldName = base.Name;
                    string newName = value;

                    Channel statusChannel = this.StatusChannel;

                    // The status channel follows the group name only while it still has the
                    // default pattern or is empty. Example: default "Status", "Status-G1" becomes
                    // "Status-G2" when G1 is renamed to G2. A name the user chose is kept.
                    string likeName1 = statusChannel.DefaultName + '-' + oldName;
                    string likeName2 = statusChannel.DefaultName + '-' + newName;
                    if (statusChannel.Name == likeName1 || statusChannel.Name == String.Empty)
                        statusChannel.Name = likeName2;
                }
                finally
                {
                    ScriptRecorder.RecorderActive = isRecording;
                }

                base.Name = value; 
            }//set
        }//Name

        /// <summary>
        /// Returns the number of channels in this storage (including the status).
        /// </summary>
        /// <returns>The number of channels.</returns>
        public int ChannelCount
        {
            get
            {
                return StorageArray.StorageList.Count;
            }
        }


        /// <summary>
        /// Returns the parent configuration node, if the given node is connected to the higher
        /// level and exists. If not, it returns Null. 
        /// </summary>
        /// <returns>The storage configuration the storage group belongs to or null if not belonging to storage configuration.</returns>
        public StorageConfiguration StorageConfiguration
        {
            get
            {
                AcquisitionNode n = (AcquisitionNode)parent;
                while (n != null && n.AcquisitionNodeType != AcquisitionNodeType.NODE_TYPE_STORAGE_CONFIGURATION)
                    n = (AcquisitionNode)n.Parent;
                return n as StorageConfiguration;
            }
        }

        /// <summary>
        /// This method returns the image index to show the storage group. Used to populate the Setup tree
        /// control.
        /// </summary>
        /// <returns>The image index of the storage group. Actually, this is set to 3.</returns>
        public override int ShownInSetupTree()
        {
            // Storage Group 
            return 3;
        }

        /// <summary>
        /// This method returns the size of the storage array. This is the number of storage
        /// channels that are contained in this sotrage group. Used to populate the Setup tree
        /// control.
        /// </summary>
        /// <returns>The number of children (channels) in the storage array.</returns>
        public override int SetupTreeChildNodeCount()
        {
            return StorageArray.StorageList.Count;
        }
        
        /// <summary>
        /// Checks whether the parameters given are valid or not. This applies to 
        /// all startTriggerCondition and stopTriggerCondition fields and within the loop over all 
        /// storages the field formula. If one occurs as unvalid the routine returns unvalid. 
        /// If the routine terminates normally the method returns valid. 
        /// </summary>
        /// <returns>True if only valid parameters are included.</returns>
        public override bool Valid
        {
            get
            {
                // Bug 14776
                if (StorageMode == StorageMode.STORAGE_MODE_TRIGGER)
                {
                    if (this.StartTriggerStatus)                    
                        if (!this.StorageTrigger.StartTrigger.Valid) // includes syntax error
                            return false;
                    if (this.StopTriggerStatus)
                        if (!this.StorageTrigger.StopTrigger.Valid) // includes syntax error
                            return false;
                }
                return base.Valid;
            }
        }

        public override bool ValidWithoutWarning
        {
            get
            {
                if (StorageMode == StorageMode.STORAGE_MODE_TRIGGER)
                {
                    if (this.StartTriggerStatus)
                        if (!this.StorageTrigger.StartTrigger.ValidWithoutWarning) // includes syntax error
                            return false;
                    if (this.StopTriggerStatus)
                        if (!this.StorageTrigger.StopTrigger.ValidWithoutWarning) // includes syntax error
                            return false;
                }
                return base.ValidWithoutWarning;
            }
        }

        /// <summary>
        /// Remove the channels which has been deleted, because this storage group
        /// contains a copy of all remaining channels.
        /// The callers are the class NoxConfiguration and NoxProject.
        /// The command is coded into the configuration file with command REMOVE
        /// The channels must be references with channelNumber. For this reason, all
        /// channels whith higher channel numbers as deleted must be reduced by 1. 
        /// The callers are the class NoxConfiguration and NoxProject.
        /// The command is codes into the configuration file with command CONSOLIDATE
        /// Dieser Algorithmus ist wichtig für von verschiedenen Modulen gültige Kanäle.
        /// </summary>
        public override void Optimize()
        {
            // The loop runs backwards, so RemoveAt does not shift entries that have not been
            // visited yet.
            int next = StorageArray.StorageList.Count - 1;
            for (int i = next; i >= 0; i--)
            {
                Storage storage = StorageArray.StorageList[i] as Storage;
                // Kann nur ein Storage sein.
                if (storage == null)
                    StorageArray.StorageList.RemoveAt(i);
                else
                {
                    // entfernt alle Kanäle, welche nicht mehr existieren oder nicht AKTIV sind.
                    if (storage.Channel == null || !storage.Channel.Active)
                        StorageArray.StorageList.RemoveAt(i);
                }
            }//for

            // falls die storage group kein trigger hat, so sollte die eventuell aktivierten Trigger
            // deaktiviert werden.
            if (this.StorageMode != StorageMode.STORAGE_MODE_TRIGGER)
            {
                // Without trigger mode, leftover start and stop trigger flags are cleared, so
                // Valid and the cross references ignore them.
                if (this.StorageTrigger.StartTriggerStatus)
                    this.StorageTrigger.StartTriggerStatus = false;
                if (this.StorageTrigger.StopTriggerStatus)
                    this.StorageTrigger.StopTriggerStatus = false;
            }
        }

        /// <summary>
        /// Fills the given argument list with global channels incl the status
        /// </summary>
        public override void GetGlobalChannels(IList list)
        {
            foreach (AcquisitionNode node in childList)
            {
                if (node is ChannelVariableStatus)
                {
                    list.Add(node as Channel);
                    // Only the first status channel is reported.
                    return;
                }
            }
        }
        #endregion
        #region Private methods

        /// <summary>
        /// Returns the index of the storage group checked whether the given channel is included.
        /// </summary>
        /// <param name="channel">The channel to the included status to.</param>
        /// <returns>if included the actual index otherwise -1.</returns>
        private int IsChannelIncluded(AcquisitionNode channel)
        {
            int index = -1;
            for (int i = 0; i < this.StorageArray.StorageList.Count; ++i)
            {
                Storage st = (Storage)this.StorageArray.StorageList[i];
                // Return codes: -2 means a storage with the same channel ID exists (checked
                // first). -3 means same name and same reference. An index of 0 or more points to a
                // same-name storage with a different reference, and the last such one wins. -1
                // means no match at all.
                if (st.ChannelId == channel.ID)
                    return -2;
                else if (st.ChannelName == channel.Name)
                {
                    if (st.Reference == channel.Reference)
                        return -3;
                    else
                        index = i;
                }
            }
            return index;
        }
        #endregion
        #region Private Helpers

        /// <summary>
        /// Statische Methode um einen konstanten Wert für StorageFormatId zu erzeugen
        /// (wird im Speicher (ipc) selber nur als string repräsentiert)
        /// </summary>
        /// <returns></returns>
        public static string[] GetAvailbaleStorageFormats()
        {
            List<string> formatNames = new List<string>();

            DataIOManager ioMan = new DataIOManager();

            string[] exportFormatIds = ioMan.GetSupportedExportFormats();

            // Internes Format hinzufügen
            formatNames.Add(Properties.Resources.STORAGE_FORMAT_INTERNAL);

            for (int i = 0; i < exportFormatIds.Length; ++i)
            {
                if (!ioMan.IsSpecialFormat(exportFormatIds[i]) && exportFormatIds[i] != "IPEMOTION")
                {
                    string typeName = ioMan.GetExportTypeName(exportFormatIds[i]);
                    formatNames.Add(typeName);
                }
            }
            return formatNames.ToArray();
        }

        /// <summary>
        /// Statische Methode um Storageformat von einem Format ID auf typ string umzurechnen
        /// </summary>
        /// <param name="formatId"></param>
        /// <returns></returns>
        public static string GetStorageFormatTypeNameFromId(string formatId)
        {
            if (formatId == "IPEMOTION")
                return Properties.Resources.STORAGE_FORMAT_INTERNAL;

            DataIOManager ioMan = new DataIOManager();
            return ioMan.GetExportTypeName(formatId);
        }

        /// <summary>
        /// Statische Methode um Storageformat von einem Format type string auf 
        /// Format ID umzurechnen
        /// </summary>
        /// <param name="formatType"></param>
        /// <returns></returns>
        public static string GetStorageFormatIdFromTypeName(string formatType)
        {
            if (formatType == Properties.Resources.STORAGE_FORMAT_INTERNAL)
                return "IPEMOTION";

            DataIOManager ioMan = new DataIOManager();
            string[] exportFormatIds = ioMan.GetSupportedExportFormats();

            for (int i = 0; i < exportFormatIds.Length; ++i)
            {
                if (ioMan.GetExportTypeName(exportFormatIds[i]) == formatType)
                    return exportFormatIds[i];
            }
            // nicht gefunden
            return String.Empty;
        }

        /// <summary>
        /// Statische Methode um zu prüfen, ob das Format für Import verfügbar ist
        /// </summary>
        /// <param name="formatId">Format-Id des Formates</param>
        /// <returns>true wenn Import-fähig</returns>
        public static Boolean IsImportSupportedForStorageFormatId(string formatId)
        {
            DataIOManager ioMan = new DataIOManager();
            return ioMan.IsImportSupported(formatId);
        }

        #endregion

        #region Init after load

        public override void InitAfterLoad()
        {
            // Falls noch kein Statuskanal existiert -> neu erzeugen
            if (this.StatusChannel == null)
            {
                // MusterDefinition zusammensetzen ( = Musterändern)
                ChannelVariableStatus newStatusChannel = new ChannelVariableStatus();
                newStatusChannel.SetOrAddValue("name", Properties.Resources.STATUS + '-' + this.Name);
                newStatusChannel.SetOrAddValue(PARAMETER_ACTIVE, true);
                newStatusChannel.SetOrAddValue("cyclic", false);
                newStatusChannel.SetOrAddValue("sampleRate", 1000.0);
                newStatusChannel.SetOrAddValue("dataDirection", DataDirection.INPUT);
                newStatusChannel.SetOrAddValue("dataType", (int)DataType.U_INT16);
                newStatusChannel.SetOrAddValue("digitaAfterDecimal", 0);
                newStatusChannel.SetOrAddValue("displayMin", 0.0);
                newStatusChannel.SetOrAddValue("displayMax", 1.0);
                newStatusChannel.SetOrAddValue("noValueValue", "FF");
                
                newStatusChannel.Parent = this;

                newStatusChannel.InitId(this.documentIdServer);
                // The new status channel goes to child position 2. Insert throws when the group
                // has fewer than two children.
                this.childList.Insert(2, newStatusChannel);
            }
            if (this.StorageFormatId != "IPEMOTION")
            {
                // CheckId for export
                DataIOManager ioManager = new DataIOManager();
                if (!ioManager.IsExportSupported(StorageFormatId))
                {
                    SetConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.STORAGE_EXPORT_FORMAT_NOT_SUPPORTED, this));
                }
                else
                    SetConfigurationStatusInfo(null);
            }
            else
                SetConfigurationStatusInfo(null);



            this.RegisterEvents();
            this.SetStatus();

            base.InitAfterLoad();

            if (this.AutoAdministration)
                Configuration.ConfigurationChanged += Configuration_ConfigurationChanged;
        }

        /// <summary>
        /// Delegate whether the needed script checking the condition script is existing.
        /// Because the interface to the calcultation is independent from Acquisition,
        /// there is no need that Acquisition knows any further.
        /// </summary>
        public void SetStatus()
        {
            ConfigurationStatusInfo statusInfo = null;
            // A missing script is flagged only while the executor reports a valid script
            // configuration.
            if (this.Script != String.Empty &&
                !((IProgramExecutor)Configuration.ApplicationData).ScriptExists(this.Script) &&
                ((IProgramExecutor)Configuration.ApplicationData).IsScriptConfigValid)
            {
                // Verweist auf nicht existierendes Script
                statusInfo = new ConfigurationStatusInfo(StatusType.STATUS_WARNING, Name, Properties.Resources.LIMIT_INVALID_SCRIPT, this);
            }
            SetConfigurationStatusInfo(statusInfo);
        }

        #endregion //InitAfterLoad

        #region sync to calculation

        /// <summary>
        /// Register for events we are interested in
        /// </summary>        
        private void RegisterEvents()
        {
            if (Configuration.ApplicationData != null)
            {
                // Unsubscribe on the event with each load of the configuration 
                Configuration.ApplicationData.ScriptChanged -= this.OnScriptConfigChanged;
                Configuration.ApplicationData.ScriptChanged += this.OnScriptConfigChanged;
            }
        }

        /// <summary>
        /// React on changes in ScriptConfig (could affect this junction, messages is self sended)
        /// </summary>
        private void OnScriptConfigChanged(ScriptActionType type, ScriptChangedEventData data)
        {
            // Validieren im CASE ADD
            if (type == ScriptActionType.ScriptChanged)
            {
                this.SetStatus();
            }
            else if (type == ScriptActionType.NameChanged)
            {
                // renaming verknüpfter Objekte
                if (data.oldName == this.Script)
                {
                    this.Script = data.newName;
                }
            }
        }

        /// <summary>
        /// Remove the in RegisterEvents registered event (Called by Configuration)
        /// </summary>
        internal void UnRegisterEvents()
        {
            Configuration.ApplicationData.ScriptChanged -= this.OnScriptConfigChanged;
            if (this.AutoAdministration)
                Configuration.ConfigurationChanged -= Configuration_ConfigurationChanged;
        }
        /// <summary>
        /// Eventhandler for the ConfigurationChangedEventHandler of the configuration.
        /// Add all channels on new configuration.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Configuration_ConfigurationChanged(object sender, AcquisitionConfigurationChangedEventArgs e)
        {
            // Ignore the own Updates
            if (e.AffectedGroups == AcquisitionNodeGroups.All && e.ExecutedActions == ConfigurationActions.All)
                return;


            // on loading new configuration
            if ((e.ExecutedActions & ConfigurationActions.Created) != 0)
            {
                // The handler unsubscribes while it adds channels, so the change events raised by
                // AddAllChannels do not come back into it. It subscribes again even after an
                // exception.
                Configuration.ConfigurationChanged -= Configuration_ConfigurationChanged;
                try
                {
                    AddAllChannels();
                }
                catch (Exception ex)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Debug, IpeTrace.Filter.Warning, "CONFIGURATION", "AddAllChannels: {0}", ex.ToString());
                }
                Configuration.ConfigurationChanged += Configuration_ConfigurationChanged;
            }
        }


        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The mapping is static and built on first use, so it is shared by all groups.
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>();
                    commands.Add("name", "Name");
                    commands.Add("comment", "Description");
                    commands.Add(PARAMETER_ACTIVE, "Active");
                    commands.Add(PARAMETER_DESTINATION_PATH, "DestinationPath");
                    commands.Add(PARAMETER_FILE_PREFIX, "FilePrefix");
                    commands.Add(PARAMETER_STORAGE_MODE, "StorageMode");
                    commands.Add(PARAMETER_STORAGE_FORMAT_ID, "StorageFormat");
                    commands.Add(PARAMETER_MARKER_STATUS, "MarkerStatus");
                    commands.Add("MarkerName", "MarkerName");
                    commands.Add(PARAMETER_SCRIPT, "ScriptName");
                    commands.Add(PARAMETER_AUTO_ADMINSTRATION, "AutoAdministration");

                    commandListInited = true;
                }
                return commands;
            }
        }
        private static Dictionary<String, string> commands;
        private static Boolean commandListInited = false;

        #endregion

        #region IMacroRecording Members

        /// <summary>
        /// Hierarchical translation to VBScript code.
        /// </summary>
        /// <returns>The hierarchy code in VBScript.</returns>
        public override string HierarchieToScriptCode()
        {
            string s = String.Empty;
            IParamObject parent = base.Parent;
            if (parent != null)
            {
                // The child index becomes the Item index in the generated VBScript path.
                int nIndex = Parent.GetChildIndex(this);
                ScriptLanguage scriptLanguage = ScriptRecorder.Language;
                // VBScript
                if (scriptLanguage == ScriptLanguage.VBScript)
                {
                    s = ((IMacroRecording)parent).HierarchieToScriptCode();
                    if (s.Length > 0)
                        s = s + ".StorageGroups.Item(" + nIndex + ")";
                }
            }
            return s;
        }


        /// <summary>
        /// Converts executed commands to corresponding VBScript code.
        /// This procedure is called by IpeTrace class.
        /// </summary>
        /// <param name="command">Recorded command.</param>
        /// <param name="parameter">Array of command parameters.</param>
        /// <param name="hier">Hierarchie for VBScript code.</param>
        /// <returns>VBScript code.</returns>
        [ToBeDone("XY", "XY", "Implementierung unvollständig!")]
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            string vbScript = String.Empty;

            switch (command)
            {
                case "AddChannel":
                    vbScript = "Call " + hier + ".AddStorage(" + ((Channel)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
                case "AddAllChannels":
                    vbScript = "Call " + hier + ".AddAllChannels()";
                    break;
                case "RemoveStorage":
                    vbScript = "Call " + hier + ".RemoveStorage(" + ((Storage)parameter[0]).HierarchieToScriptCode() + ")";
                    break;
                case "RemoveAllStorages":
                    vbScript = "Call " + hier + ".RemoveAllStorages()";
                    break;
                case "SetMarkerValue":
                    // The value is inserted between quotes as it is, with no escaping.
                    vbScript = "Call " + hier + ".SetMarkerValue(\"" + parameter[0] + "\")";
                    break;
            }
            return vbScript;
        }
        #endregion

        #region CALVETIX.Shared.IMacroRecording Members

        /// <summary>
        /// Selects the storage group's node.
        /// </summary>
        /// <remarks>This method performs the same action as editing the Property "Configuration" in the "Mode" propertygrid.</remarks>
        /// <returns>"2" if execution was successfull, else "-1"</returns>
        public override int SelectNode()
        {


            // den ausgewählten Knoten in Analysebaum anzeigen
            if (this.Configuration == null)
                return -1;

            this.Configuration.UnselectInAcquisitionTree();

            Selected = true;
            FireNodeChange(ConfigurationActions.StatusChanged);
            return 2;
        }

        #endregion 

        #region Crossreference List
        public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
        {
            //Betroffene Channels in Speichergruppen ermitteln
            foreach (ChannelCrossReference channelCrossReference in channelCrossReferenceList)
            {		
                foreach (Storage storage in StorageArray.StorageList)
			    {
				    if (storage.ChannelId == channelCrossReference.SourceChannel.ID)
                    {
                        CrossReference crossRef = new CrossReference();
                        crossRef.TargetNode = this;
                        crossRef.Type = Properties.Resources.STORAGE_GROUP;
                        crossRef.Task = Properties.Resources.STORAGE_CONFIGURATION;
                        crossRef.AdditionalInformation = storage.StorageRateString;
                        channelCrossReference.AddCrossReference(crossRef);
                        break;
                    }			
                }

                if (StorageMode == StorageMode.STORAGE_MODE_TRIGGER)
                {
                    //Betroffene Channels in StartTrigger ermitteln
                    if (this.StorageTrigger.StartTriggerStatus)
                    {
                        if (this.StorageTrigger.StartTrigger.IsChannelIncluded(channelCrossReference.SourceChannel))
                        {
                            CrossReference crossRef = new CrossReference();
                            crossRef.TargetNode = this;
                            crossRef.Type = Properties.Resources.STORAGE_GROUP;
                            crossRef.Task = Properties.Resources.STARTTRIGGER;
                            crossRef.AdditionalInformation = this.StorageTrigger.StartTrigger.Formula;
                            channelCrossReference.AddCrossReference(crossRef);
                        }
                    }

                    //Betroffene Channels in StopTrigger ermitteln
                    if (this.StorageTrigger.StopTriggerStatus)
                    {
                        if (this.StorageTrigger.StopTrigger.IsChannelIncluded(channelCrossReference.SourceChannel))
                        {
                            CrossReference crossRef = new CrossReference();
                            crossRef.TargetNode = this;
                            crossRef.Type = Properties.Resources.STORAGE_GROUP;
                            crossRef.Task = Properties.Resources.STOPTRIGGER;
                            crossRef.AdditionalInformation = this.StorageTrigger.StopTrigger.Formula;
                            channelCrossReference.AddCrossReference(crossRef);
                        }
                    }
                }
            }	        
        }
        #endregion
        #region Public non-parameter methods
        /// <summary>
        /// Adds a channel to the storage group. The channel is actually
        /// added only if it is neither the marker nor the status channel
        /// of the given channel.
        /// </summary>
        /// <param name="channel">The channel to add.</param>
        /// <param name="insertIndex">Index to insert the external channel, -1 up to end.</param>
        /// <returns>
        /// the new created Storage.
        /// </returns>
        public Storage AddChannel(Channel channel, int insertIndex = -1)
        {
            int index = IsChannelIncluded(channel);
            // A duplicate ID returns the existing storage instead of failing. The same name with
            // the same reference only adds a status message and returns null.
            if (index < -1)
            {
                if (index == -2)
                {
                    // foreach does not allow index access
                    foreach (Storage st in this.StorageArray.StorageList)
                    {
                        if (st.ChannelId == channel.ID)
                        {
                            return st; // it's not an error
                        }
                    }
                }
                else
                {
                    // channel names are equal but layout is different -> no error!
                    // navigator handles the same with dialog
                    AddConfigurationStatusInfo(new ConfigurationStatusInfo(Name, Properties.Resources.CHANNEL_NAMES_EQUAL_IN_STORAGE_GROUP, this));
                }
                return null;
            }

            // The licence limit counts channels across all storage groups of the configuration,
            // not only this one.
            if (this.StorageConfiguration.GetCountOfChannelsInStorageGroups() 
                >= IPEmotionLicense.MaxChannels)
            {
                throw (new UserOperationInvalidException(Properties.Resources.MAX_CHANNEL_COUNT_IN_STORAGE_GROUPS_REACHED));
            }

            // Erzeuge neues Storage, aus der Referenz des Channels (Maximal Delta-Kompressionsformular)
            Storage newStorage = new Storage(channel, documentIdServer, index >= 0);
            // A same-name storage with a different reference is kept. It only gets one more
            // reference, and the new storage is flagged by the third constructor argument.
            if (index >= 0)
            {
                Storage st = (Storage)this.StorageArray.StorageList[index];
                st.AddReference();
            }
            StorageArray.AddStorage(newStorage, insertIndex);
            // record change
            object[] parameter = { channel };
            RecordCommand("AddChannel", parameter);
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);

            return newStorage;
        }

        /// <summary>
        /// Remove this storage from the storage group.
        /// </summary>
        /// <param name="oldStorage">The storage to remove.</param>
        public void RemoveStorage(Storage oldStorage)
        {
            // Listeners get the delete notice while the storage is still in the array.
            oldStorage.FireNodeChange(ConfigurationActions.Deleted);

            // record change
            object[] parameter = { oldStorage };
            RecordCommand("RemoveStorage", parameter);

            StorageArray.RemoveChild(oldStorage);
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);
        }

        /// <summary>
        /// Add all channels narrowing the types. Include the status channel
        /// and the marker channel. The method can only be used if the Storage Group
        /// is stored at a configuration node.
        /// </summary>
        public bool AddAllChannels()
        {
            AcquisitionConfiguration configuration = Configuration;
            if (configuration == null) return false;

            bool result = true;
            try
            {
                // Change notifications stay suspended while all channels are added, and are
                // resumed in finally even when the licence limit throws halfway through.
                configuration.SuspendConfigurationChange();
                // The count is read once and then kept locally, one step per added channel.
                int count = this.StorageConfiguration.GetCountOfChannelsInStorageGroups();
                IList channels = configuration.GlobalChannelArray;
                foreach (Channel channel in channels)
                {
                    // Channels with ID -1 are never stored.
                    if (channel.ID == -1)
                        continue;
                    int index = IsChannelIncluded(channel);
                    if (index < -1)
                    {
                        if (index != -2)
                        {
                            // channel names are equal but layout is different -> no error!
                            // navigator handles the same with dialog
                            SetConfigurationStatusInfo(new ConfigurationStatusInfo(Name, Properties.Resources.CHANNEL_NAMES_EQUAL_IN_STORAGE_GROUP, this));
                            result = false;
                        }
                        continue;
                    }
                    if (count >= IPEmotionLicense.MaxChannels)
                    {
                        throw (new UserOperationInvalidException(Properties.Resources.MAX_CHANNEL_COUNT_IN_STORAGE_GROUPS_REACHED));
                    }


                    // Erzeuge neues Storage, aus der Referenz des Channels (Maximal Delta-Kompressionsformular)
                    Storage st = new Storage(channel, documentIdServer, index >= 0);
                    StorageArray.AddStorage(st, -1);
                    if (index >= 0)
                    {
                        Storage ss = (Storage)this.StorageArray.StorageList[index];
                        ss.AddReference();
                    }
                    ++count;
                    FireNodeChange(ConfigurationActions.ConfiguredRtInit);
                }

                // record change
                object[] parameter = {};
                RecordCommand("AddAllChannels", parameter);
            }
            finally
            {
                configuration.ResumeConfigurationChange();
            }
            return result;
        }

        public void RemoveAllStorages()
        {
            StorageArray.ClearChildList();
            FireNodeChange(ConfigurationActions.ConfiguredRtInit);

            // record change
            RecordCommand("RemoveAllStorages", null);
        }

        /// <summary>
        /// Returns all global available channels NOT included in this storage group.
        /// </summary>
        public IList GetAvailableChannels()
        {
            IList channelList = new ChannelList();
            AcquisitionConfiguration c = Configuration;
            if (c == null)
                return channelList;
            IList channels = c.GlobalChannelArray;
            foreach (Channel channel in channels)
            {
                // Only channels that match by ID are left out. A same-name channel with a
                // different reference is still offered.
                if (IsChannelIncluded(channel) != -2)
                {
                    channelList.Add(channel);
                }
            }
            return channelList;
        }
        #endregion

        public StorageGroupState AcquisitionState
        {
            get
            {
                ushort status = this.ActualStatus;

                if (status > 1)
                    return StorageGroupState.Offline;
                else if(status == 1)
                    return StorageGroupState.Storing;

                return StorageGroupState.Waiting;
            }
        }
    }
}
