using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.IPEmotion.ImportPluginInterface;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.DataPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
	/// <summary>
	/// IPEmotion6 Acquisition Configuration
	/// Definition of object SignalGeneratorFile - Derivative from FunctionGenerator_
	/// </summary>
	public class FunctionGeneratorFile : FunctionGeneratorFileBase, IFunctionGeneratorFile
	{
		#region Public Parameters

		/// <summary>
		/// Path of the data signal file
		/// </summary>
		public const string PARAMETER_SIGNAL_FILE_PATH = "signalParameterFilePath";

		/// <summary>
		/// Id of the file input format
		/// </summary>
		public const string PARAMETER_FILE_FILTER = "fileFilter";

		/// <summary>
		/// Name of the signal in the file
		/// </summary>
		public const string PARAMETER_SIGNAL_NAME = "signalParameterName";

		/// <summary>
		/// Group of the signal in the file if available
		/// </summary>
		public const string PARAMETER_SIGNAL_DATA_GROUP = "signalParameterDataGroup";

		/// <summary>
		/// Index of the signal in the file
		/// </summary>
		public const string PARAMETER_SIGNAL_INDEX = "signalParameterIndex";
		#endregion

		/// <summary>
		/// Lazily built cache for KnownProperties; it is static, so every instance shares the one
		/// map built on first access.
		/// </summary>
		private static Dictionary<string, string> commands;

		#region Construction and Destruction

		/// <summary>
		/// Constructor
		/// </summary>
		public FunctionGeneratorFile()
		{
		}
		#endregion

		/// <summary>
		/// The supported import formats for the function generator file.
		/// </summary>
		public static string[] SupportedImports = {"IPEMOTION", "DIA", "TDM", "CSV", "MDF4", "CRAW"};

		/// <summary>
		/// standard chanel list text for first numeric channel
		/// </summary>
		public static string FirstNumericChannelText = Resources.FUNCTION_GENERATOR_FILE_FIRST_NUM_CHANNEL;

		/// <summary>
		/// File path to input signal data.
		/// </summary>
		public string SignalFilePath
		{
			get
			{
                return (string)GetValue(PARAMETER_SIGNAL_FILE_PATH, string.Empty);
			}
			set
			{
				if (value == SignalFilePath)
				{
					return;
				}
                // Only existing files or an empty path are accepted; any other path is silently
                // ignored, leaving the previous value in place.
                if (File.Exists(value) || value == string.Empty)
                {
                    SetOrAddValue(PARAMETER_SIGNAL_FILE_PATH, value);
                    // The filter id is recorded alongside the path so a replayed script sets both
                    // together through SetSignalFile.
                    object[] param = new object[] { FileFilterId, value};
                    RecordCommand("SetSignalFilePath", param);
                    // Forces PrepareAcquisitionFile to rebuild the binary stream from the new file
                    // on its next run.
                    firstInitOrNewFile = true;
                    SetStatusMessages();
                    FireNodeChange(ConfigurationActions.Configured);    // The node behind the reassignment will also configured
                }
			}
		}

		/// <summary>
		/// Acquisition File Format ID
		/// </summary>
		public string FileFilterId
		{
			get
			{
				return (string)GetValue(PARAMETER_FILE_FILTER);
			}
			set
			{
				if (value == FileFilterId)
				{
					return;
				}
	            // Empty is allowed and means "detect the format from the file"; any id not in
	            // SupportedImports is rejected before it is stored.
	            if (value != string.Empty && !SupportedImports.Any((importId) => importId == value))
	            {
	                throw new ParameterValueInvalidException(Resources.FGEN_FILE_FILTER_ID_NOT_SUPPORTED);
	            }
				SetOrAddValue(PARAMETER_FILE_FILTER, value);
			}
		}

		/// <summary>
		/// Signal index in file
		/// </summary>
		public int SignalIndex
		{
			get
			{
                return (int)GetValue(PARAMETER_SIGNAL_INDEX, 0);
			}
			set
			{
				if (value == SignalIndex)
				{
					return;
				}
                // Negative indices are clamped to 0, the first numeric channel, instead of being
                // rejected.
                if (value < 0)
                {
                    value = 0;
                }
				// Unlike the file path, the index is stored through the recordable setter, so it
				// is scripted under its KnownProperties name.
				SetOrAddRecordableValue(PARAMETER_SIGNAL_INDEX, value);

				//trigger new file reading
				firstInitOrNewFile = true;
				SetStatusMessages();
				// Uses ConfiguredRtInit rather than Configured so the runtime is initialised again
				// with the newly selected channel.
				FireNodeChange(ConfigurationActions.ConfiguredRtInit);
			}
		}

		#region Implementation of AcquisitionNode

		/// <summary>
		/// Define whether the corresponding class is visible in the configuration tree and if it's is a configuration
		/// node for paste actions.
		/// -1: Not shown in tree
		///  0: shown as configuration
		/// 25: shown as sub node
		/// 50: shown as group node
		/// </summary>
		public override int ShownInSetupTree()
		{
			if (!Settings.VariableConfiguration)
			{
				return -1;
			}
			return 25;
		}
		/// <summary>
		/// Provide the data stream from binary file or previously imported file to acquisition
		/// </summary>
        public override void PrepareAcquisitionFile()
		{
            // The file is rebuilt only when the configuration has no status worse than debug info
            // and the source or channel changed since the last successful write.
            if ((ConfigurationStatusType <= StatusType.STATUS_INFORMATION) && firstInitOrNewFile)
            {
                DataPool.DataPool dp = null;
                try
                {

                    // The process id and node id make the name unique per running instance and
                    // generator, so instances never share a stream file.
                    binaryFileName = string.Format("FGen_{0}_{1}.iff", Process.GetCurrentProcess().Id, id);
                    String AppDataDir = ApplicationSettings.GetUserDataDirectory("RawData");
                    binaryFileName = AppDataDir + binaryFileName;
                    // WriteBinaryData opens with FileMode.CreateNew, which fails if the file
                    // exists, so any stale file has to be removed first.
                    File.Delete(binaryFileName);

                    //read signal file and write as binary data
                    if (!String.IsNullOrEmpty(ExistingSignalFile))
                    {
                        dp = ImportDataFiles(ExistingSignalFile, FileFilterId, SupportedImports);
                        DataObject sigObj = dp.GetNumericDataObject(SignalIndex);
                        BinaryFileWriter.WriteBinaryData(binaryFileName, sigObj, OutputChannel);
                        // The flag is cleared only after a successful write; on any failure the
                        // next call tries again.
                        firstInitOrNewFile = false;
                    }
                }
                catch (Exception ex)
                {
                    IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Error, @"IO", "FGen->InitAcquisition: {0}", ex.ToString());
                    try
                    {
                        // A half-written stream is removed so acquisition never replays truncated
                        // data; a failure to delete is ignored.
                        File.Delete(binaryFileName);
                    }
                    catch
                    {
                    }
                }
                finally
                {
                    // Runs on success and failure alike, so the status reflects whether the
                    // imported pool holds the selected channel.
                    SetStatusMessages(dp);
                    if (dp != null)
                    {
                        dp.Reset();
                    }
                }
            }
            else
            {
                // Source Data Object is not valid (File path no longer exists) clean up last configured binary file. Otherwise a data breakdown will occur.
                if (string.IsNullOrEmpty(ExistingSignalFile) && File.Exists(binaryFileName))
                {
                    // When the source file is gone, the old stream is deleted so acquisition does
                    // not keep replaying data that no longer matches the configuration.
                    File.Delete(binaryFileName);
                }
            }
		}

		/// <summary>
		/// Import an input file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fileFormatId"></param>
		/// <param name="fGensFormatIds"></param>
        public static DataPool.DataPool ImportDataFiles(string fileName, string fileFormatId, string[] fGensFormatIds)
        {
            DataPool.DataPool Dp = new DataPool.DataPool();
            DataIOManager dataIOManager = new DataIOManager();
            string[] names = dataIOManager.GetSupportedImportFormats();

            // If filter is not given, use the file extension to find the input format.
            if (fileFormatId == String.Empty)
            {
                // Picks the first importer whose primary extension matches the file and which is
                // also allowed for function generators; if none matches, fileFormatId stays empty.
                foreach (string formatID in names)
                {
                    string extension = Path.GetExtension(fileName);
                    if ((extension != null) && extension.Equals(dataIOManager.GetImportFileExtensions(formatID)[0], StringComparison.OrdinalIgnoreCase)
                         && fGensFormatIds.Contains(formatID))
                    {
                        fileFormatId = formatID;
                        break;
                    }
                }
            }
            // Otherwise check whether the input format is supported by the importers.
            else
            {
                if (!dataIOManager.GetSupportedImportFormats().Any(formatID => fileFormatId == formatID))
                {
                    // An explicit format id unknown to the importers aborts the import.
                    throw new Exception();
                }
            }

            IImportPlugin plugin = dataIOManager.GetImporter(fileFormatId);
            if (plugin == null)
            {
                // An unknown or empty format yields an empty pool instead of an exception, so
                // callers must handle a missing numeric object.
                return Dp; // Input formate is not available.
            }

            plugin.Import(fileName, Dp, false, false, "Default", true);
            return Dp;
        }

        /// <summary>
        /// Set the file filter id to the given value.
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="filenName"></param>
        public void SetFileFilterName(string filterName, string filenName)
        {
            string formatId = string.Empty;

            DataIOManager dataIOManager = new DataIOManager();
            string[] names = dataIOManager.GetSupportedImportFormats();
            // All supported formats means: Don't use a filter and try to find it automatically.
            if (filterName.Equals(Resources.ALL_SUPPORTED_FORMATS, StringComparison.OrdinalIgnoreCase))
            {
                // Keeps the importer with the highest rating for this file; when the ratings are
                // equal the earlier one wins, and a rating of 0 never selects a format.
                uint ratingLevel = 0;
                foreach (string name in names)
                {
					uint curratingLevel = dataIOManager.GetImportRatingLevel(name, filenName);
					if (curratingLevel > ratingLevel)
                    {
                        formatId = name;
						ratingLevel = curratingLevel;
                    }
                }
                // Falls back to the primary extension only when no importer rated the file above
                // 0.
                if (String.IsNullOrEmpty(formatId))
                {
                    // Finds the suitable import format by file extension.
                    foreach (string formatID in names.Where(importFormatId => Path.GetExtension(filenName).Equals(dataIOManager.GetImportFileExtensions(importFormatId)[0],
											StringComparison.OrdinalIgnoreCase)))
                    {
                        formatId = formatID;
                        break;
                    }
                }
            }
            else
            {
                formatId = dataIOManager.GetImportFormatIdOfTypeName(filterName);
            }

            // Passes through FileFilterId's check, so a detected format outside SupportedImports
            // throws at this point.
            FileFilterId = formatId;
        }

		#endregion

	    #region status messages

	    /// <summary>
        /// Update the status message list.
        /// </summary>
        /// <param name="invalidObject">object witch has invalidate the last status update.</param>
        /// <returns></returns>
        protected override System.Collections.Generic.List<ConfigurationStatusInfo> UpdateStatusMessages(object invalidObject)
        {
            var result = base.UpdateStatusMessages(invalidObject);
		    // A missing file is reported in two ways: a path that is set but can no longer be
		    // resolved, or no path at all.
		    if (String.IsNullOrEmpty(ExistingSignalFile))
		    {
                result.Add(SignalFilePath != string.Empty ?
					new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.FGEN_FILE_NOT_FOUND, this)
                    : new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.FGEN_NO_FILE_SELECTED, this));
		    }
            // DataObject not found
            else if (invalidObject is DataPool.DataPool && (invalidObject as DataPool.DataPool).GetNumericDataObject(SignalIndex) == null)
            {
                result.Add(new ConfigurationStatusInfo(StatusType.STATUS_ERROR, Name, Resources.FGEN_FILE_EMPTY, this));
            }

            return result;
        }

	    #endregion

        #region SCR file specific methods

        public string ExistingSignalFile
        {
            get
            {
                // Resolves the configured path, falling back to a copy in the "StorageData"
                // location if the original cannot be found; the result is empty when neither
                // exists.
                return ExternalFile.GetFallbackFile(SignalFilePath, "StorageData");
            }
        }

        public override void GetExternalFiles(List<ExternalFile> fileNameList)
        {
            base.GetExternalFiles(fileNameList);
            if (!String.IsNullOrEmpty(ExistingSignalFile))
            {
                fileNameList.Add(new ExternalFile(ExistingSignalFile, "StorageData"));
            }
        }
        #endregion

        public string SignalName
        {
            get
            {
                return (string)GetValue(PARAMETER_SIGNAL_NAME, string.Empty);
            }
            set
            {
                if (value == SignalName)
                {
                    return;
                }

                SetOrAddValue(PARAMETER_SIGNAL_NAME, value);
                firstInitOrNewFile = true;
            }
        }

        public string SignalDataGroup
        {
            get
            {
                return (string)GetValue(PARAMETER_SIGNAL_DATA_GROUP, string.Empty);
            }
            set
            {
                if (value == SignalDataGroup)
                {
                    return;
                }

                SetOrAddValue(PARAMETER_SIGNAL_DATA_GROUP, value);
                firstInitOrNewFile = true;
            }
        }

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands != null)
                    return commands;

                commands = new Dictionary<string, string>(base.KnownProperties);
                commands.Add(PARAMETER_SIGNAL_FILE_PATH, "");
                commands.Add(PARAMETER_FILE_FILTER, "");
                commands.Add(PARAMETER_SIGNAL_NAME, "");
                commands.Add(PARAMETER_SIGNAL_DATA_GROUP, "");
                // Only the index maps to a script property name; the other parameters are stored
                // but not recorded as property sets.
                commands.Add(PARAMETER_SIGNAL_INDEX, "SignalIndexInFile");
                return commands;
            }
        }
        /// <summary>
        /// Builds the script code path of this node.
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;

            IParamObject parent = Parent;
            if (parent != null)
            {
                int myIndex = parent.GetChildIndex(this);

                ScriptLanguage lang = ScriptRecorder.Language;
                if (lang == ScriptLanguage.VBScript)
                {
                    code = parent.HierarchieToScriptCode();
                    if (code.Length > 0)
                    {
                        // The script path exists only for VBScript and only below a parent that
                        // has a path of its own; otherwise the result is empty and nothing is
                        // scripted.
                        code += ".FileFunctionGenerators.Item(" + myIndex + ")";
                    }
                }
            }
            return code;
        }

        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            switch (command)
            {
                case "SetSignalFilePath":
                    // Argument order matches RecordCommand in SignalFilePath: the filter id first,
                    // then the path.
                    return "Call " + hier + ".SetSignalFile(" + ValueToVBScriptCode("", parameter[0]) + ", " + ValueToVBScriptCode("", parameter[1]) + ")";
            }
            return string.Empty;
        }

        /// <summary>
        /// This Text will be used in the Fx File Chanel Selector.
        /// </summary>
        public string DataGroupAndChannelName
        {
            get
            {
                if (string.IsNullOrEmpty(SignalFilePath))
                {
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(SignalName))
                {
                    // With a file set but no signal name, the first numeric channel is the one
                    // used, since SignalIndex defaults to 0.
                    return FirstNumericChannelText;
                }
                else
                {
                    if (string.IsNullOrEmpty(SignalDataGroup))
                    {
                        return SignalName;
                    }

                    return string.Format("{0}({1})", SignalName, SignalDataGroup);
                }
            }
        }
	}
}
