/*
 * Holds the acquisition workspace's core state: the acquisition, online view and project parameter
 * documents, the MAL setup, the sensor database, the TEDS parser, event delegates, and the import
 * signatures for RtKernel.dll and mpr.dll. The sensor database is built lazily from a base XML
 * file plus TEDS and user sensor files, and it is wrapped with a favorites list. The sensor-list
 * methods return only the sensors that every selected channel supports. The constructor creates a
 * per-process named cancel event. Init must then run before the document properties are used,
 * because it creates the three documents around one shared undo manager. InitMalSetup may run
 * before Init; otherwise Init creates an empty MalSetup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CALVETIX.GarleVia.Wrapper;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.IPEmotion.ViewBase.Model;
using CALVETIX.IPEmotion.ViewOnline.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition {
	public partial class AcquisitionWorkspace : IAcquisitionWorkspace, IScopeWorkspace, ITrafficAnalyzerWorkspace, ITrafficGeneratorWorkspace, IMacroRecording {
		#region Constants

		/// <summary>
		/// Debug mode for remote communication. No operations
		/// are available, only operation message from kernel
		/// is updated.
		/// </summary>
		private const uint KernelInitFlagDebugMode = 0x01;
		
		/// <summary>
		/// Control hardware is registered on driver level.
		/// </summary>
		private const uint KernelInitFlagControl = 0x02;

		/// <summary>
		/// Climate chamber hardware is registered on driver level.
		/// </summary>
		private const uint KernelInitFlagClimate = 0x04;

		/// <summary>
		/// Traffic hardware is registered on driver level.
		/// </summary>
		private const uint KernelInitFlagTraffic = 0x08;

        /// <summary>
        /// Router is registered on driver level.
        /// </summary>
        private const uint KernelInitFlagRouter = 0x10;
		
		private const uint ErrorInMeasurementChain = 0x80004006;

		private const uint OperationCanceled = 0x6001000A;				// Error code for severe error "Operation canceled"

		/// <summary>
		/// The base XML is read from the user Database folder, or from the application Database
		/// folder if there is no user copy. The TEDS (.xmt) and user (.xmu) sensor files are read
		/// from and saved to the user folder only.
		/// </summary>
		private const string SensorDatabaseName = "IPESensorDatabase.xml";

		private const string TedsSensorDatabaseName = "IPESensorDatabase.xmt";
		private const string UserSensorDatabaseName = "IPESensorDatabase.xmu";

		/// <summary>
		/// Windows resource-type value for a disk share, as carried in the network resource
		/// structure that WNetAddConnection2A takes.
		/// </summary>
		private const int RESOURCETYPE_DISK = 0x00000001;

		#endregion

		#region RtKernel imports

		/// <summary>
		/// The kernel keeps the passed delegates as native function pointers. The managed delegate
		/// objects must stay referenced for as long as callbacks can arrive, or the kernel would
		/// call into collected code.
		/// </summary>
		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtInitCallbacks(HardwareChangeCallbackHandler pHardwareChangeCallbackHandler,
			MessageCallbackHandler pMessageCallbackHandler, LimitCallbackHandler pLimitCallbackHandler,
			HardwareStatusCallbackHandler pHardwareStatusHandler, 
			OutputDataCallbackHandler pOutputDataHandler);

		/// <summary>
		/// initFlags is a bitwise OR of the KernelInitFlag constants above, e.g. Control plus
		/// Traffic gives 0x0A. Like the other kernel calls, it returns a uint status and writes any
		/// text into errorMessage, up to maxErrorMessageLength characters.
		/// </summary>
		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtInitDriver(string xmlSettingsFile, uint initFlags, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtInitRemoteClient(string xmlSettingsFile, uint debugMode, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		/// <summary>
		/// TCP variant of the remote client init: the peer address travels as a 32-bit integer, and
		/// commands, events and online data use three separate ports.
		/// </summary>
		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtInitRemoteClientTCP(string xmlSettingsFile, uint ipAddress, ushort usPortCmd, ushort usPortEvent, ushort usPortOnline, uint debugMode, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll")]
		protected static extern uint RtExitDriver([MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtDetectHardware(string fileName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtUpdateConfiguration(uint reason, string fileName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtInitHardware(string fileName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtResetHardware(string fileName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtSyncHardware(string fileName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);
		
		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtExitConfiguration([MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll")]
		protected static extern uint RtSetHardwareMode(ushort mode, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		[DllImport("RtKernel.dll")]
		protected static extern uint RtSetAcquisitionMode(ushort mode, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder errorMessage, ushort maxErrorMessageLength);

		/// <summary>
		/// Fills operationMessage with the kernel's current operation text, within the given
		/// length.
		/// </summary>
		[DllImport("RtKernel.dll")]
		protected static extern uint RtGetCurrentOperation([MarshalAs(UnmanagedType.LPTStr)] StringBuilder operationMessage, ushort maxOperationMessageLength);

		/// <summary>
		/// The kernel returns a handle through channelOutputHandle; that same handle is what
		/// RtRemoveChannelOutput takes to stop the output.
		/// </summary>
		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtAddChannelOutput(ref int channelOutputHandle, uint channelId, ushort dataSize, byte[] data, double frequency);

		[DllImport("RtKernel.dll", CharSet = CharSet.Unicode)]
		protected static extern uint RtRemoveChannelOutput(int channelOutputHandle);
		#endregion

		#region mpr.dll

		/// <summary>
		/// ANSI entry point: the resolved remote name is written into remoteName, and
		/// remoteNameSize goes in as the buffer size.
		/// </summary>
		[DllImport("mpr.dll", EntryPoint = "WNetGetConnectionA")]
		private static extern int WNetGetConnectionA(string localName, [MarshalAs(UnmanagedType.LPStr)] StringBuilder remoteName, ref uint remoteNameSize);
		[DllImport("mpr.dll", EntryPoint = "WNetAddConnection2A")]
        private static extern int WNetAddConnection2A(ref structNetResource pstNetRes, string psPassword, string psUsername, int piFlags);
		#endregion

		/// <summary>
		/// Shared text buffer for kernel error messages. Its capacity of 500 matches the maximum
		/// length the finalizer passes to RtExitDriver. Each call that uses it overwrites the
		/// previous text.
		/// </summary>
		private StringBuilder errorMessage = new StringBuilder(500);
		/// <summary>
		/// Starts undefined until a mode is set by code outside this part of the class.
		/// </summary>
		private AcquisitionMode acquisitionMode = AcquisitionMode.ACQUISITION_MODE_UNDEFINED;

		private AcquisitionDocument acquisitionDocument;
		private MalSetup malSetup;
		private int onlineDataMmfSize = 0;
		private readonly MemoryMappedFile onlineDataMmf = new MemoryMappedFile();
		private OnlineViewDocument onlineViewDocument;
		private ProjectParameterDocument projectParameterDocument;
		private ISensorDatabaseWithFavorites sensorDatabase;
		private TedsParser tedsParser;

		private ObjectPool objectPool;

		/// <summary>
		/// The finalizer calls RtExitDriver only while this flag is true.
		/// </summary>
		private bool initDriver;

		private bool isInRtKernel = true;
		
		private RemoteMode ipemotionRtConnectionMode;
		private bool ipemotionRtConnected;
		
		private Dictionary<string, Channel> channelNameMap = new Dictionary<string, Channel>();

		/// <summary>
		/// Named manual-reset event, created in the constructor with the process id in its name.
		/// Once set, it stays signaled until it is reset explicitly.
		/// </summary>
		private EventWaitHandle cancelOperationHandle;

		/// <summary>
		/// Created empty by the constructor, so it is never null after construction.
		/// </summary>
		private List<IScope> scopeList;
		private List<ITrafficAnalyzer> trafficAnalyzerList;
		
		#region Events

		/// <summary>
		/// Raised for progress change during long term operation.
		/// </summary>
		private OperationProgressEventHandler operationProgressEvent;

		/// <summary>
		/// Raised after acquisition mode changed to online, offline or idle.
		/// </summary>
		private AcquisitionModeChangeEventHandler acquisitionModeChangedEvent;

		/// <summary>
		/// Raised after acquisition mode started to online, to offline or idle.
		/// </summary>
		private AcquisitionModeChangeEventHandler acquisitionModeChangedStartEvent;

		/// <summary>
		/// Raised after acquisition configuration has changed and been applied to the measurement chain.
		/// </summary>
		private AcquisitionConfigurationChangedEventHandler acquisitionConfigurationChangedEvent;

		/// <summary>
		/// Raised for a change of the channels status.
		/// </summary>
		private ConfigurationStatusChangedEventHandler channelStatusChangedEvent;

		/// <summary>
		/// Raised if hardware changed.
		/// </summary>
		private static HardwareChangeEventHandler hardwareChangeEvent;

		/// <summary>
		/// Raised if operation has been finished on a channel.
		/// </summary>
		private OperationFinishedEventHandler operationFinishedEvent;

		/// <summary>
		/// Raised after project configuration changed.
		/// </summary>
		private ProjectConfigurationChangedEventHandler projectConfigurationChangedEvent;

		/// <summary>
		/// Raised after view configuration changed.
		/// </summary>
		private ViewConfigurationChangedEventHandler viewConfigurationChangedEvent;

		/// <summary>
		/// Paired before/after delegates for the initialize, start acquisition, sync hardware, stop
		/// acquisition and detect hardware operations.
		/// </summary>
		private OperationPreInitialize operationPreInitializeEvent;
		private OperationPostInitialize operationPostInitializeEvent;
		private OperationPreStartAcquisition operationPreStartAcquisitionEvent;
		private OperationPostStartAcquisition operationPostStartAcquisitionEvent;
		private OperationPreSyncHardware operationPreSyncHardwareEvent;
		private OperationPostSyncHardware operationPostSyncHardwareEvent;
		private OperationPreStopAcquisition operationPreStopAcquisitionEvent;
		private OperationPostStopAcquisition operationPostStopAcquisitionEvent;
		private OperationPreDetectHardware operationPreDetectHardwareEvent;
		private OperationPostDetectHardware operationPostDetectHardwareEvent;
		#endregion

		#region Commands
		/// <summary>
		/// Static, so it is shared by every workspace instance; it stays null until the list is
		/// built and the flag below is set.
		/// </summary>
		protected static Dictionary<string, string> acquisitionWorkspaceCommands = null;
		protected static bool acquisitionWorkspaceCommandListInited = false;
		#endregion

		#region Kernel Cancel callback

		/// <summary>
		/// The constructor assigns each new instance here, so after several constructions this
		/// refers to the most recent one.
		/// </summary>
		private static AcquisitionWorkspace kernelWorkspace = null;

		#endregion

		#region Properties

		public ProjectParameterDocument ProjectParameterDocument {
			get { return projectParameterDocument; }
		}

		public AcquisitionDocument AcquisitionDocument {
			get { return acquisitionDocument; }
		}

		public MalSetup MalSetup {
			get { return malSetup; }
		}

		public OnlineViewDocument OnlineViewDocument {
			get { return onlineViewDocument; }
		}

		/// <summary>
		/// The three document fields are null until Init runs, so reading these file-name
		/// properties before then throws NullReferenceException.
		/// </summary>
		public string CurrentAcquisitionFileName {
			get { return acquisitionDocument.FileName; }
		}

		public string CurrentOnlineViewFileName {
			get { return onlineViewDocument.FileName; }
		}

		public string CurrentProjectParameterFileName {
			get { return projectParameterDocument.FileName; }
		}

		/// <summary>
		/// Builds the database on first access and caches it. If no base, TEDS or user file could
		/// be loaded, it returns null and tries again on the next access.
		/// </summary>
		public ISensorDatabaseWithFavorites SensorDatabase {
			get {
				if (sensorDatabase != null)
					return sensorDatabase;

				// Paths are formed by plain string concatenation, so the directory strings are
				// expected to end with a separator.
				var userPath = ApplicationSettings.GetUserDataDirectory("Database");
				var baseFile = userPath + AcquisitionWorkspace.SensorDatabaseName;
				if (!File.Exists(baseFile)) {
					var appPath = ApplicationSettings.GetApplicationDataDirectory("Database");
					baseFile = appPath + AcquisitionWorkspace.SensorDatabaseName;
				}

				// Read base sensordatabase file
				SensorDatabaseXML sensordDatabaseXML = null;
				// Only XmlException is caught here; any other exception escapes the getter and
				// leaves the cache empty. After a failed base read, sensordDatabaseXML stays null
				// and a later custom file starts from an empty database.
				if (File.Exists(baseFile)) {
					try {
						sensordDatabaseXML = new SensorDatabaseXML(baseFile);
					} 
					catch (System.Xml.XmlException ex) {
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "Reading sensordatabase file {0} failed: {1}", baseFile, ex.Message);
						LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, ex.Message, "Sensordatabase");
					}
				}

				// Read TEDS custom sensordatabase file
				var customFile = userPath + AcquisitionWorkspace.TedsSensorDatabaseName;
				// TEDS sensors are merged into the same object as the base sensors; if there is no
				// base, an empty database is created to hold them.
				if (File.Exists(customFile)) {
					try {
						if (sensordDatabaseXML == null)
							sensordDatabaseXML = new SensorDatabaseXML();
						sensordDatabaseXML.ReadUserSensorsFromFile(customFile);
					} 
					catch (System.Xml.XmlException ex) {
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "Reading TEDS sensordatabase file {0} failed: {1}", customFile, ex.Message);
						LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, ex.Message, "Sensordatabase");
					}
				}

				// The user sensor file is read after the TEDS file, into the same database.
				customFile = userPath + AcquisitionWorkspace.UserSensorDatabaseName;
				if (File.Exists(customFile)) {
					try {
						if (sensordDatabaseXML == null)
							sensordDatabaseXML = new SensorDatabaseXML();
						sensordDatabaseXML.ReadUserSensorsFromFile(customFile);
					} 
					catch (System.Xml.XmlException ex) {
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "Reading user sensordatabase file {0} failed: {1}", customFile, ex.Message);
						LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, ex.Message, "Sensordatabase");
					}
				}

				// Read favorite file
				if (sensordDatabaseXML != null) {
					// Favorites are attached only when at least one sensor source was loaded.
					var favoritesFile = userPath + "IPESensorDatabase.fav";
					var favorites = new SensorDatabaseXMLFavorites(favoritesFile);
					sensorDatabase = new SensorDatabaseWithFavoriteList(sensordDatabaseXML, favorites);
				}
				return sensorDatabase;
			}
		}

		/// <summary>
		/// Does nothing if the database was never loaded. Any exception during the save is
		/// swallowed, so a failed write leaves no trace.
		/// </summary>
		public void SaveTedsSensorDatabase() {
			if (sensorDatabase == null)
				return;

			try {
				var userPath = ApplicationSettings.GetUserDataDirectory("Database");
				var customFile = userPath + AcquisitionWorkspace.TedsSensorDatabaseName;
				sensorDatabase.SaveTedsSensorsToFile(customFile);
			}
			catch (Exception) {
				// nothing to do at this place
			}
		}

		/// <summary>
		/// Counterpart of SaveTedsSensorDatabase for the .xmu user file, with the same null check
		/// and silent failure.
		/// </summary>
		public void SaveUserSensorDatabase() {
			if (sensorDatabase == null)
				return;

			try {
				var userPath = ApplicationSettings.GetUserDataDirectory("Database");
				var customFile = userPath + AcquisitionWorkspace.UserSensorDatabaseName;
				sensorDatabase.SaveUserSensorsToFile(customFile);
			} 
			catch (Exception) {
				// nothing to do at this place
			}
		}

		/// <summary>
		/// Created on first access from the application Database folder, then reused.
		/// </summary>
		public ITedsParser TedsParser {
			get {
				if (tedsParser != null)
					return tedsParser;

				var appPath = ApplicationSettings.GetApplicationDataDirectory("Database");
				tedsParser = new TedsParser(appPath);
				return tedsParser;
			}
		}

		/// <summary>
		/// Returns the intersection of the sensors supported by all given channels, in database
		/// order. The first channel seeds the list, and each later channel removes what it does not
		/// support. Example: A supports s1, s2, s3; B supports s2, s3; C supports s3; the result is
		/// [s3]. An empty channel list or a null database gives an empty list.
		/// </summary>
		public List<ISensorSpec> GetBaseSensorList(IList channelList) {
			var sensorList = new List<ISensorSpec>();
			if (channelList.Count < 1) {
				return sensorList;
			}

            ISensorDatabase database = SensorDatabase;
			if (database == null) {
				return sensorList;
			}

			// Every list entry is cast to Channel, so any other element type throws
			// InvalidCastException.
			var channel = (Channel)channelList[0];
			foreach (IBaseSensor obj in database.SensorList) {
				if (channel.IsSensorSupported(obj))
					sensorList.Add(obj);
			}
			for (int i = 1; i < channelList.Count; i++) {
				channel = (Channel)channelList[i];
				// Runs backwards so that RemoveAt does not shift a not-yet-checked entry into the
				// index just visited.
				for (int j = sensorList.Count - 1; j >= 0; j--) {
					ISensorSpec obj = sensorList[j];
					if (!channel.IsSensorSupported(obj))
						sensorList.RemoveAt(j);
				}
			}
			return sensorList;
		}

		/// <summary>
		/// Same intersection as GetBaseSensorList, but it is seeded from the favorites list instead
		/// of the full sensor list.
		/// </summary>
		public List<ISensorSpec> GetFavoriteBaseSensorList(IList channelList) {
			var sensorList = new List<ISensorSpec>();
			if (channelList.Count < 1) {
				return sensorList;
			}

			ISensorDatabaseWithFavorites database = SensorDatabase;
			if (database == null) {
				return sensorList;
			}

			var channel = (Channel)channelList[0];
			foreach (ISensorSpec obj in database.FavoriteSensorList) {
				if (channel.IsSensorSupported(obj))
					sensorList.Add(obj);
			}
			for (int i = 1; i < channelList.Count; i++) {
				channel = (Channel)channelList[i];
				for (int j = sensorList.Count - 1; j >= 0; j--) {
					ISensorSpec obj = sensorList[j];
					if (!channel.IsSensorSupported(obj))
						sensorList.RemoveAt(j);
				}
			}
			return sensorList;
		}

		/// <summary>
		/// Loads the MAL setup from Settings.MalFileName. If the file is missing or reading it
		/// throws, an empty MalSetup is used instead, so malSetup is never null afterwards. The
		/// activateNewMals and usePath arguments are passed unchanged to SyncWithDatabase.
		/// </summary>
		public void InitMalSetup(bool activateNewMals, bool usePath = false)
		{
			if (File.Exists(Settings.MalFileName))
			{
				try
				{
					var reader = new XmlModelReader(Settings.MalFileName, 1);
					malSetup = (MalSetup)reader.Read(MalPoolObject.Factory);
				}
				catch (Exception ex)
				{
					IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "IO", "ReadMalFile: {0}", ex.ToString());
					malSetup = new MalSetup();
				}
			}
			else {
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "IO", "MalSetup not existing");
				malSetup = new MalSetup();
			}

			// Runs after either branch, so the class list is built from whatever setup was loaded
			// or created.
			MalNode.BuildMalClassList(malSetup.ClassList, MalPropertyTarget.All);
			malSetup.SyncWithDatabase(activateNewMals, usePath);	// add and set MALs from new database entries
		}
		#endregion

		#region Constructors

		/// <summary>
		/// If a handle with this name already exists, EventWaitHandle opens it rather than creating
		/// a new one. Two workspaces in the same process therefore share one cancel event.
		/// </summary>
		public AcquisitionWorkspace() {
			this.scopeList = new List<IScope>();

			string cancelEventName = string.Format("Event_Cancel_{0}", Process.GetCurrentProcess().Id);
			this.cancelOperationHandle = new EventWaitHandle(false, EventResetMode.ManualReset, cancelEventName);
			kernelWorkspace = this;
		}

		/// <summary>
		/// Releases the kernel driver only if initDriver was set, using the shared error buffer.
		/// </summary>
		~AcquisitionWorkspace() {
			if (initDriver)
				RtExitDriver(errorMessage, 500);
		}
		#endregion

		/// <summary>
		/// Creates the three documents around one undo manager, sets the formula decimal separator,
		/// loads user operations and registers the configuration handler. It returns true when the
		/// MAL setup's DebugMode is non-zero.
		/// </summary>
		public bool Init(UndoManager undoManager) {
			if (malSetup == null)
				malSetup = new MalSetup();

			#region AcquisitionDocument, OnlineViewDocument & ProjectParameterDocument
			acquisitionDocument = new AcquisitionDocument();
			// Only the acquisition document is given a back-reference to this workspace; the other
			// two receive only the undo manager.
			acquisitionDocument.SetWorkspaceData(this, undoManager);

			onlineViewDocument = new OnlineViewDocument();
			onlineViewDocument.UndoManager = undoManager;

			projectParameterDocument = new ProjectParameterDocument();
			projectParameterDocument.UndoManager = undoManager;
			#endregion Model

			#region Set Current Directory in debug mode
			// If RtKernel.dll exists in the preferred subfolder, that folder becomes the
			// process-wide current directory. This changes how every later relative path resolves.
			var workDir = ApplicationSettings.ApplicationPath + ApplicationSettings.PreferredSubFolder + Path.DirectorySeparatorChar;
			if (File.Exists(workDir + "RtKernel.dll")) {
				Directory.SetCurrentDirectory(workDir);
			}
			#endregion Set Current Directory in debug mode

			// Initialize Formula Scripting
			var decimalSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
			// Only the first character of the culture's separator is used, e.g. ',' under a German
			// culture and '.' under an English one.
			FormulaWorkspace.SetDecimalSeparator(decimalSeparator);

			#region User Operations & Shared Libraries

			// Each *.xml file in the user's Custom/UserOperation folder is loaded. A failure is
			// traced with the file name and does not stop the remaining files.
			workDir = ApplicationSettings.GetUserDataSubDirectory("Custom", "UserOperation");
			if (Directory.Exists(workDir)) {
				var files = Directory.GetFiles(workDir, "*.xml");
				foreach (string fileName in files) {
					string message = String.Empty;
					FormulaWorkspace.ReadUserFunctions(fileName, "dll", true, true, ref message);
					if (!String.IsNullOrEmpty(message))
						IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "SYSTEM", "InitUserOperations-{0}: {1}", fileName, message);
				}
			}
			#endregion User Operations & Shared Libraries

			// Keeps the online view's copy of the acquisition configuration current; see
			// OnAcquisitionConfigurationChanged.
			RegisterConfigurationChanged(this.OnAcquisitionConfigurationChanged);

			RawDataBackupDirectoryController.Init(ApplicationSettings.GetUserDataDirectory("RawDataBackup"));

			// The result reflects whatever MAL setup is present: one loaded earlier by
			// InitMalSetup, or the empty one created above.
			return malSetup.DebugMode != 0u;
		}

		/// <summary>
		/// Acts only when all node groups changed and an online view configuration exists; partial
		/// changes leave that view untouched.
		/// </summary>
		private void OnAcquisitionConfigurationChanged(object sender, AcquisitionConfigurationChangedEventArgs e) {
			if (e.AffectedGroups == AcquisitionNodeGroups.All && OnlineViewConfiguration != null)
				OnlineViewConfiguration.AcquisitionConfiguration = this.AcquisitionConfiguration;
		}

		/// <summary>
		/// Looks for the climate module first in the culture subfolder, then in the application
		/// folder, and returns false if neither has it.
		/// </summary>
		public bool InitClimate()
		{
			var workDir = ApplicationSettings.ApplicationPath + ApplicationSettings.ApplicationCulture + Path.DirectorySeparatorChar;
			if (!File.Exists(workDir + "CALVETIX.GarleVia.Climate.iao"))
			{
				workDir = ApplicationSettings.ApplicationPath;
				if (!File.Exists(workDir + "CALVETIX.GarleVia.Climate.iao"))
					return false;
			}

			try
			{
				String message = String.Empty;
				string climateModuleFilePath = workDir + "CALVETIX.GarleVia.Climate.iao";
				String fileName = FormulaWorkspace.ReadUserFunctions(climateModuleFilePath, "dll", true, true, ref message);

				if (!String.IsNullOrEmpty(message))
					IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "SYSTEM", "InitClimate-{0}: {1}", fileName, message);

				// Success means ReadUserFunctions returned a non-empty file name. An error message
				// alone is traced and does not decide the result; exceptions are traced and yield
				// false.
				return !String.IsNullOrEmpty(fileName);
			}
			catch (Exception e)
			{
				IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "SYSTEM", "InitClimate-Exception: {0}", e.ToString());
			}

			return false;
		}
	}
}
