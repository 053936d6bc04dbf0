using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System.Globalization;
using CALVETIX.IPEmotion.Base.Properties;

namespace CALVETIX.IPEmotion.Base
{

  #region Settings Class

  /// <summary>
  /// Prodvides the functionality for user customizable settings.
  /// </summary>
  public class Settings : ApplicationSettings
  {
    #region Name definitions
    public const string WORKSPACE_EXTENSION = ".iwf";
    public const string XML_FILE_MAL = "MAL.xml";
    public const string XML_FILE_UIP = "UIP.xml";
    public const string NODE_NAME_RAW_DATA_DIRECTORY    = "RawData";
    public const string NODE_NAME_RAW_DATA_BACKUP_DIRECTORY = "RawDataBackup";
    public const string NODE_NAME_STORAGE_DATA_DIRECTORY   = "StorageData";
    public const string NODE_NAME_ACQDATA_DIRECTORY     = "AcquisitionDataBase";
    /// <summary>
    /// Groupe name for acquisition and signal scaling settings.
    /// </summary>
    public const string NODE_NAME_ACQUISITION           = "Acquisition";
    /// <summary>
    /// Node name for time synchronisation mode.
    /// </summary>
    public const string NODE_NAME_TIME_SYNC_MODE        = "TimeSyncMode";
    /// <summary>
    /// Node name for no value timeout.
    /// </summary>
    public const string NODE_NAME_NO_VALUE_TIMEOUT      = "NoValueTimeout";
    /// <summary>
    /// Node name for traffic generator "Use existing IFF file".
    /// </summary>
    public const string NODE_NAME_TRAFFIC_GENERATOR_USE_EXISTING_IFF  = "useExistingIff";
    /// <summary>
    /// Node name for time synchronisation rate.
    /// </summary>
    public const string NODE_NAME_TIME_SYNC_RATE        = "TimeSyncRate";
    /// <summary>
    /// Node name for mode flags.
    /// </summary>
    public const string NODE_NAME_MODE_FLAGS            = "ModeFlags";
    /// <summary>
    /// Node name for process priority.
    /// </summary>
    public const string NODE_NAME_PROCESS_PRIORITY      = "ProcessPriority";
    /// <summary>
    /// Node name for thread priority.
    /// </summary>
    public const string NODE_NAME_THREAD_PRIORITY       = "ThreadPriority";
    /// <summary>
    /// Node name for data timeout.
    /// </summary>
    public const string NODE_NAME_DATA_TIMEOUT          = "DataTimeout";
    /// <summary>
    /// Node name for replay speed.
    /// </summary>
    public const string NODE_NAME_REPLAY_SPEED          = "ReplaySpeed";
    /// <summary>
    /// Node name for replay factor.
    /// </summary>
    public const string NODE_NAME_REPLAY_FACTOR         = "ReplayFactor";
    /// <summary>
    /// Node name for Rainflow Algorithm.
    /// </summary>
    public const string NODE_NAME_RAINFLOW_ALGORITHM    = "RainflowAlgorithm";
    /// <summary>
    /// Group name for storage settings.
    /// </summary>
    public const string NODE_NAME_STORAGE = "Storage";
    /// <summary>
    /// Node name for maximum storage file size.
    /// </summary>
    public const string NODE_NAME_MAX_FILE_SIZE = "MaxFileSize";
    /// <summary>
    /// Node name for error free measurement chain at init.
    /// </summary>
    public const string NodeNameErrorFreeAtInit = "ErrorFreeAtInit";
    /// <summary>
    /// Node name for message duration.
    /// </summary>
    public const string NODE_NAME_MESSAGE_DURATION = "MessageDuration";
    /// <summary>
    /// Node name for the usage of the sensor serial number as sensor name.
    /// </summary>
    public const string NODE_NAME_USE_SERIAL_NUMBER_AS_SENSOR_NAME = "UseSerialNumberAsSensorName";
    /// <summary>
    /// Node name for script directory.
    /// </summary>
    public const string NODE_NAME_SCRIPTING_DIRECTORY = "Scripting";

    public const string NODE_NAME_REPORTING_LAYOUT_DIRECTORY = "Reports";

    public const string NODE_NAME_CUSTOM_DIRECTORY = "Custom";

    private const string GROUP_NAME_COMMON_SETTINGS = "CommonSettings";
    private const string NODE_NAME_USE_STANDARD_DIALOGS = "useStandardDialogs";
    private const string NODE_NAME_LOAD_LAST_CONFIGURATION_ON_START = "LoadLastConfigurationOnStart";
    private const string NODE_NAME_INCLUDE_EXTERNAL_FILES_IN_CONFIGURATION = "IncludeExternalFilesInConfiguration";
    private const string NODE_NAME_INCLUDE_OPTIONS_IN_CONFIGURATION = "IncludeOptionsInConfiguration";
    private const string NODE_NAME_HARDWARE_DETECTION_ON_START = "hardwareDetectionOnStart";
    private const string NODE_NAME_USE_HARDWARE_DETECTION_ACTION = "useHardwareDetectionAction";
    private const string NODE_NAME_HARDWARE_DETECTION_ACTION = "hardwareDetectionAction";
    private const string NODE_NAME_DETECT_WITH_PREFERRED_UNIT = "detectWithPreferredUnit";
    private const string NODE_NAME_AUTO_TEDS_SYNC = "autoTedsSync";
    private const string NODE_NAME_COM_TIMEOUT = "comTimeout";

    public const string NODE_NAME_CONFIGURATION_MODE = "ConfigurationMode";
    public const string NODE_NAME_EXPERT_MODE = "expertMode";
    public const string NODE_NAME_EXPERT_MODE_SETTINGS = "expertModeSettings";
    public const string NODE_NAME_AUTO_ADMINISTRATION = "autoAdministration";
    public const string NODE_NAME_CONFIGURATION_BACKUP = "ConfigurationBackup";
    public const string NODE_NAME_UNDO_BUFFER_SIZE = "undoBufferSize";
    private const string NODE_NAME_PLUGIN_URL = "urlPlugIn";
    private const string NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION = "NodeNamePatternConfiguration";
    private const string NODE_NAME_DISPLAY_RANGE_FROM_LOW_HIGH = "displayRangeFromLowHigh";

    private const string GROUP_NAME_REFERENCE_SETTINGS = "ReferenceSettings";
    public const string NODE_NAME_SEPARATOR = "separator";
    public const string NODE_NAME_START_INDEX = "startIndex";
    public const string NODE_NAME_END_INDEX  = "endIndex";
    public const string NODE_NAME_USE_REF_TYPE_NAME = "useRefTypeName";

    private const string GROUP_NAME_IMPORT_SETTINGS = "ImportSettings";
    private const string NODE_NAME_IGNORE_VERBAL_TABLE = "ignoreVerbalTable";
    private const string NODE_NAME_ALLOW_DAQ_LIST_OVERFLOW = "allowDaqListOverflow";
    private const string NODE_NAME_DISABLE_IMPORTER_CACHING = "disableImporterCaching";
    private const string NODE_NAME_CHARACTERISTICS_HANDLING = "characteristicsHandling";
    private const string NODE_NAME_J1939_HANDLING = "j1939Handling";
    private const string NODE_NAME_MAX_POLLING_LIST_COUNT = "maxPollingListCount";
    private const string NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS = "alwaysSplitArraySignals";
    private const string NODE_NAME_IGNORE_BIT_MASK = "ignoreBitMask";

    private const string GROUP_NAME_VIEW_SETTINGS = "ViewSettings";
    private const string NODE_NAME_HUD_TRANSPARENCY = "HudTransparency";
    private const string NODE_NAME_SKIN = "Skin";
    private const string NODE_NAME_ICON_LIST = "IconList";
    public const string NODE_NAME_STANDARD_LAYOUT = "StandardLayout";
    public const string GLOBAL_FONT_SIZE = "GlobalFontSize";
    public const string NODE_NAME_TOOL_TIP_DELAY = "ToolTipDelay";
    public const string NODE_NAME_XYDIAGRAM_BUFFER_SIZE = "XyDiagramBufferSize";
    public const string NODE_NAME_ALPHANUMERICDISPLAY_REFRESH_RATE = "AlphaNumericDisplayRefreshRate";
    public const string NODE_NAME_PERFORMANCE_OPTIMIZATION = "PerformanceOptimization";
    public const string NODE_NAME_HIDE_INACTIVE_CHANNELS = "HideInactiveChannels";
    public const string NODE_NAME_INSTRUMENT_REFRESH_RATE = "InstrumentRefreshRate";
    public const string NODE_NAME_USE_DISPLAY_NAMES = "UseDisplayNames";
    public const string NODE_NAME_ABSOLUTE_TIME_FORMAT_STRING = "AbsoluteTimeDisplayFormatString";
    public const string NODE_NAME_TIME_SPAN_FORMAT_STRING = "TimeSpanDisplayFormatString";
    public const string NODE_NAME_CREATE_INSTRUMENTS_ON_FIRST_VISIBILITY = "CreateInstrumentsAfterFirstVisibility";
    public const string NODE_NAME_HISTORYBUFFER_DEPTH_FACTOR = "HistoryBufferDepthFactor";
    public const string NODE_NAME_HISTORYBUFFER_RESOLUTION_FACTOR = "HistoryBufferResolutionFactor";
    public const string NODE_NAME_AUTO_FILTER_CONDITION = "AutoFilterCondition";
    public const string NODE_NAME_UI_MODE = "UIMode";

    public const string GROUP_NAME_DATA_SETTINGS = "DataSettings";
    private const string NODE_NAME_MERGE_DATA_FILES_ON_IMPORT = "MergeDataFilesOnImport";
    private const string NODE_NAME_CONTINUOUS_TIME_CHANNEL_AT_MERGE = "ContinuousTimeChannelAtMerge";
    public const string NODE_NAME_TIME_CHANNEL_RETURN_VALUE_FORMAT_ABSOLUT = "TimeChannelFormatIsAbsolut";
    public const string NODE_NAME_SHARED_TIME_CHANNEL_FOR_SAMPLERATE = "SharedTimeChannelForSampleRate";
    public const string NODE_NAME_TIME_ZONE_DISPLAY_TYPE = "TimeZoneDisplayType";

    public const string NODE_NAME_OPERATION_FFT_PROCESS_PARALLEL = "OperationFftProcessParallel";

    public const string GROUP_NAME_ANALYSIS_SETTINGS = "AnalysisSettings";
    public const string NODE_NAME_DIAGRAM_CURVE_QUALITY = "DiagramCurveQuality";
    public const string NODE_NAME_USE_EXTENDED_CURSOR_VALUES_DISPLAY = "UseExtendedCursorValuesDisplay";
    public const string NODE_NAME_SELECTED_PLOT_HIGHLIGHT_TYPE = "SelectedPlotHighlightType";

    public const string GROUP_NAME_MAP_SETTINGS = "MapSettings";
    public const string NODE_NAME_MAP_SELECTED_PROVIDER_KEY = "SelectedProviderKey";
    public const string NODE_NAME_MAP_IMAGERY_SOURCE = "ImagerySource";
    public const string NODE_NAME_MAP_DEFAULT_TILES_CACHE_STORAGE_LIMIT = "DefaultTilesCacheStorageLimit";
    public const string NODE_NAME_MAP_USER_DEFINED_TILES_CACHE_UNIQUE_ID = "UserDefinedTilesCacheUniqueId";
    public const string NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER = "TilesProxyTcpPortNumber";

    public const string GROUP_NAME_CHART_SETTINGS = "ChartSettings";
    public const string NODE_NAME_CHART_RENDERING_DEVICE = "RenderingDevice";
    public const string NODE_NAME_CHART_FONTNAME = "OverrideFont";

    // Legacy node names -- Used to support old style settings.
    private const string LEGACY_NODE_NAME_ENABLE_MAP_TILES_CACHE = "EnableMapTilesCache";
    private const string LEGACY_NODE_NAME_MAP_TILES_CACHE_STORAGE_LIMIT = "MapTilesCacheStorageLimit";
    private const string LEGACY_NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER = "MapTilesProxyTcpPortNumber";

    private const string GROUP_NAME_REPORTING_SETTINGS = "ReportingSettings";
    public const string NODE_NAME_REPORTING_VISUAL_OFFSET = "ReportingVisualOffset";

    public const string GROUP_NAME_REMOTE_SETTINGS = "RemoteSettings";
    public const string NODE_NAME_REMOTE_MODE = "RemoteMode";
    public const string NODE_NAME_SERVER_NAME = "ServerName";
    public const string NODE_NAME_NETWORK_DRIVE = "NetworkDrive";
    public const string NODE_NAME_USER_NAME = "UserName";
    public const string NODE_NAME_USER_PASSWORD = "UserPassword";
    public const string NODE_NAME_REMOTE_NAME = "RemoteName";
    public const string NODE_NAME_CONNECT_TIMEOUT = "ConnectTimeout";
    public const string NODE_NAME_IP_ADDRESS = "IPAddress";
    public const string NODE_NAME_IP_PORT_CMD = "IPPortCmd";
    public const string NODE_NAME_IP_PORT_EVENT = "IPPortEvent";
    public const string NODE_NAME_IP_PORT_ONLINE = "IPPortOnline";

    public const string GROUP_NAME_CLIMATE = "Climate";
    public const string NODE_NAME_REFPROP_PATH = "refpropPath";

    public const string GROUP_NAME_UNIT_SETTINGS = "UnitSettings";
    public const string GLOBAL_USER_UNITS = "UserUnits";

    private const string GROUP_NAME_APP_EXPORT_SETTINGS = "AppExportSettings";
    private const string NODE_NAME_INCLUDE_ONLINE_VIEW = "includeOnlineView";
    private const string NODE_NAME_APP_VERSION = "appVersion";
    private const string NODE_NAME_ENCRYPT_FILE = "encyrptFile";
    private const string NODE_NAME_ENCRYPT_FILE_PASSWORD = "encyrptFilePassword";
    private const string NODE_NAME_WLAN_SSID = "wlanSsid";

    private const string GROUP_NAME_LICENSE_SETTINGS = "LicenseSettings";
    private const string NODE_NAME_LICENSE_BORROW_DAYS = "borrowDays";
    private const string NODE_NAME_LICENSE_SERVER_NAME = "serverName";
    private const string NODE_NAME_LICENSE_SERVER_KEY = "serverKey";

    private const string GROUP_NAME_SUPPORT_SETTINGS = "SupportSettings";
    private const string NODE_NAME_PC_INFORMATION = "pcInformation";
    private const string NODE_NAME_DATA_POOL = "dataPool";
    private const string NODE_NAME_SCREENSHOT = "screenshot";

    public const string NODE_NAME_USER_BUTTONS_VERSION = "userButtonsVersion";

    #endregion

    #region Property settings
    /// <summary>
    /// Default size for storage files.
    /// </summary>
    public const int splitFileSizeDefault = 100 * 1024 * 1024;
    /// <summary>
    /// Allowed minimum size for storage files.
    /// </summary>
    public const int splitFileSizeMin = 1 * 1024 * 1024;
    /// <summary>
    /// Allowed maximum size for storage files for 32 bit application.
    /// </summary>
    private const long splitFileSizeMax32 = (long)1 * 1024 * 1024 * 1024;
    /// <summary>
    /// Allowed maximum size for storage files for 64 bit application.
    /// </summary>
    private const long splitFileSizeMax64 = (long)64 * 1024 * 1024 * 1024;
    /// <summary>
    /// Default value for no value timeout.
    /// </summary>
    public const double noValueTimeoutDefault = 0.0;
    /// <summary>
    /// Minimum value for no value timeout.
    /// </summary>
    public const double noValueTimeoutMin = 0.0;
    /// <summary>
    /// Maximum value for no value timeout.
    /// </summary>
    public const double noValueTimeoutMax = 5.0;
    /// <summary>
    /// Minimum value for message duration.
    /// </summary>
    public const double messageDurationMin = 0.0;

    /// <summary>
    /// Gets or sets the standard layout file name.
    /// </summary>
    public static string StandardLayout
    {
      get
      {
        // The getter returns an empty string when the settings file has no standard layout entry.
        // The fallback to the A4 landscape layout applies only when an entry exists.
        string layout = string.Empty;
        if (HaseEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_STANDARD_LAYOUT))
        {
          // This is the built-in A4 landscape layout. It is used as the default value for the
          // stored entry and as the last fallback when the resolved path does not exist.
          string standardLayout = LayoutHelper.GetLayout(IPELayoutKind.A4_LANDSCAPE);
          if (File.Exists(standardLayout))
          {
            layout = GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_STANDARD_LAYOUT, standardLayout);
            // Entries in the old layout format may hold a full path. They are rewritten to a bare
            // file name with the new extension, but only when a layout with the same base name,
            // compared case-insensitively, is found among the loaded layouts.
            if (Path.GetExtension(layout) == LayoutHelper.LayoutExtensionOld)
            {
              if (Path.GetDirectoryName(layout) != string.Empty)
              {
                // convert paths from old format to the new one that only refers the layout file name
                string layoutFileName = Path.GetFileNameWithoutExtension(layout);
                foreach (string s in LayoutHelper.LoadIpeLayouts())
                {
                  if (Path.GetFileNameWithoutExtension(s).Equals(layoutFileName, StringComparison.InvariantCultureIgnoreCase))
                  {
                    // From here on, layout is a file name without a directory, so the lookup below
                    // searches the template and user report directories for it.
                    layoutFileName += LayoutHelper.LayoutExtensionNew;
                    layout = layoutFileName;
                    break;
                  }
                }
              }
            }
          }
          else
          {
            // When the built-in layout file is missing, the stored entry is read with an empty
            // default, and no old-format conversion takes place.
            layout = GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_STANDARD_LAYOUT, string.Empty);
          }

          // A bare file name is resolved against the template directory first and the user's
          // report directory second. The template wins when both contain the file.
          if ((Path.GetDirectoryName(layout) == string.Empty))
          {
            string filePath = SessionSettings.GetUserDataDirectory(NODE_NAME_REPORTING_LAYOUT_DIRECTORY) + layout;
            string filePathTemplate = ApplicationSettings.GetTemplateDataDirectory("Template") + layout;
            if (File.Exists(filePathTemplate))
            {
              layout = filePathTemplate;
            }
            else if (File.Exists(filePath))
            {
              layout = filePath;
            }

          }
          // Any value that still does not name an existing file, including an empty string, falls
          // back to the built-in layout path.
          if (!File.Exists(layout))
          {
            layout = standardLayout;
          }
        }

        return layout;
      }
      set
      {
        var possibleLayout = value;
        // Values that do not name an existing file are ignored without any message, so the stored
        // entry keeps its previous value.
        if (File.Exists(possibleLayout))
        {
          // The comparison is against the resolved getter value, so setting the layout the getter
          // already resolves to writes nothing and raises no layout change.
          if (value != StandardLayout)
          {
            // Layouts recognised by LayoutHelper are stored by file name only, so the getter
            // resolves them through the template or report directories. Other files keep their
            // full path.
            if (LayoutHelper.IsIpeLayout(possibleLayout))
            {
              possibleLayout = Path.GetFileName(possibleLayout);
            }

            MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_STANDARD_LAYOUT, possibleLayout);
            // Listeners are told through LayoutHelper, not through SettingsChanged. This setter
            // also never sets modified.
            LayoutHelper.FireStandardLayoutChanged(null, possibleLayout, true);
          }
        }
      }
    }

    #endregion

    #region Event definition
    /// <summary>
    /// Reports change of a setting entry.
    /// <param name="sender">Instance of the setting group.</param>
    /// <param name="e">SettingsChanged event arguments.</param>
    /// </summary>
    /// <remarks>
    /// Makes sense during live time only.
    /// Settings classes sending this event message may be instances of this base class as well as instances of derived classes.
    /// </remarks>
    public static event SettingsChangedEventHandler SettingsChanged;
    #endregion

    #region Opening and closing
    /// <summary>
    /// Open the settings.
    /// </summary>
    public static void Open()
    {
      // Open the settings file.
      Init();

      // Calculate model version.
      modelVersion = ProductVersionMajor << 16 | ProductVersionMinor << 8;

      // Update expert mode
      UpdateExpertMode();
    }
    /// <summary>
    /// Close the settings.
    /// </summary>
    public static void Close()
    {
      // Close the settings file.
      Exit();
    }
    #endregion

    #region Basic versioning
    /// <summary>
    /// Application model version.
    /// </summary>
    private static int modelVersion;

    /// <summary>
    /// Application model version
    /// </summary>
    public static int ModelVersion
    {
      get { return modelVersion; }
    }

    /// <summary>
    /// Offset between calendar year and model major version.
    /// </summary>
    /// <remarks>
    /// Beginning with model version R6 (the former V06), IPEmotion marketing uses calendar year instead of model number (v06);
    /// the latter remains unchanged (v06).
    /// </remarks>
    public static int YearOffset
    {
      // Derived from two base-class values. The offset is ProductVersionYear minus
      // ProductVersionMajor, so adding it to a major version gives the marketed year.
      get { return ProductVersionYear - ProductVersionMajor; }
    }

    public static string GetVersionString(int modelVersionNumber)
    {
      // Bits 16..23 of the model version hold the major number and bits 8..15 the minor, matching
      // how Open builds it as major << 16 | minor << 8.
      int major = (modelVersionNumber & 0xFF0000) >> 16;
      // From major 5 on, the string is a calendar-year form instead of "Vmm.nn". Example: 0x060200
      // gives major 6 and minor 2, so the result is "2016 R3", because the year is major + 2010
      // and the R number is minor + 1.
      if (major >= 5) // Model 5 are ambiguous 
      {
        // Map version to calendar year;
        return string.Format("{0:D2} R{1}", (major) + 2010, ((modelVersionNumber & 0x00FF00) >> 8) + 1);
      }
      else
      {
        // Below major 5 the old form is kept. Example: 0x040300 gives "V04.03".
        return string.Format("V{0:D2}.{1:D2}", major, (modelVersionNumber & 0x00FF00) >> 8);
      }
    }

    #endregion

    /// <summary>
    /// Gets the complete path name of the MAL file
    /// </summary>
    public static string MalFileName
    {
      get 
      { 
        return ApplicationDataPath + XML_FILE_MAL;
      }
    }

    #region General settings
    /// <summary>
    /// Gets or sets the HUD Transparency
    /// </summary>
    public static double HudTransparency
    {
      get
      {
        // The value is parsed with the invariant culture so that a decimal point is read the same
        // way on every locale.
        return Convert.ToDouble(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HUD_TRANSPARENCY, "15"), CultureInfo.InvariantCulture);
      }
      set
      {
        // Comparing with the stored value avoids needless writes and keeps modified unchanged on a
        // no-op set. This property raises no SettingsChanged event.
        if (HudTransparency != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HUD_TRANSPARENCY, value);
          modified = true;
        }
      }
    }
    #endregion      

    #region View Settings
    /// <summary>
    /// Gets the time of values to be kept in the ring buffer of the XYDiagram type displays.
    /// </summary>
    public static TimeSpan RingBufferDelay
    {
      get
      {
        // This is parsed with the current culture and no fallback, so a malformed entry throws
        // instead of returning the default of one hour.
        return TimeSpan.Parse(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_XYDIAGRAM_BUFFER_SIZE, "01:00:00"));
      }
    }

    /// <summary>
    /// Gets the refresh rate for the alphanumerical displays.
    /// </summary>
    public static int AlphaNumericDisplayRefreshRate
    {
      get
      {
        int rate = 2;
        // TryParse leaves the variable at 0 on failure, which the clamp below raises to 1, not to
        // the default of 2. The result is always in the range 1..10.
        int.TryParse(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_ALPHANUMERICDISPLAY_REFRESH_RATE, "2"), out rate);
        if (rate < 1)
        {
          rate = 1;
        }
        if (rate > 10)
        {
          rate = 10;
        }
        return rate;
      }
    }

    /// <summary>
    /// Gets the refresh rate for the instruments.
    /// </summary>
    public static int InstrumentRefreshRate
    {
      get
      {
        int rate = 10;
        // As with the alphanumeric rate, an unparsable entry becomes 0 and is clamped to 1, not to
        // 10. The result is always in the range 1..10.
        int.TryParse(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_INSTRUMENT_REFRESH_RATE, "10"), out rate);
        if (rate < 1)
        {
          rate = 1;
        }
        if (rate > 10)
        {
          rate = 10;
        }
        return rate;
      }
    }

    /// <summary>
    /// Gets or sets the mode of performance optimization used (false: No false, true: High optimization).
    /// </summary>
    public static bool PerformanceOptimization
    {
      get
      {
        // Any positive stored value counts as enabled. The setter writes 5 or 0, so values 1..4
        // left by other writers still read as true.
        int optimization = Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_PERFORMANCE_OPTIMIZATION, "0"));
        if (optimization > 0)
        {
          return true;
        }
        return false;
      }
      set
      {
        if (PerformanceOptimization != value)
        {
          // Writing 5 rather than 1 keeps the stored value compatible with the integer scale the
          // getter accepts. Only > 0 matters when reading.
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_PERFORMANCE_OPTIMIZATION, value ? 5 : 0);

          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_PERFORMANCE_OPTIMIZATION);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the mode of hiding inactive channels.
    /// </summary>
    public static bool HideInactiveChannels
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HIDE_INACTIVE_CHANNELS, false.ToString()));
      }
      set
      {
        if (HideInactiveChannels != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HIDE_INACTIVE_CHANNELS, value);

          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HIDE_INACTIVE_CHANNELS);

          modified = true;
        }
      }
    } 
    #endregion

    #region Common settings
    /// <summary>
    /// Gets or sets the display of user readable channel names.
    /// </summary>
    public static bool UseDisplayNames
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_USE_DISPLAY_NAMES, bool.TrueString));
      }
      set
      {
        if (UseDisplayNames != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_USE_DISPLAY_NAMES, value);

          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_USE_DISPLAY_NAMES);

          modified = true;
        }
      }
    } 
    #endregion

    #region Common Settings
    /// <summary>
    /// Gets or sets the standard dialogs setting.
    /// </summary>
    public static bool UseStandardDialogs
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_USE_STANDARD_DIALOGS, bool.TrueString));
      }
      set
      {
        if (UseStandardDialogs != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_USE_STANDARD_DIALOGS, value);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the "Load last configuration on start" setting.
    /// </summary>
    public static bool LoadLastConfigurationOnStart
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_LOAD_LAST_CONFIGURATION_ON_START, bool.FalseString));
      }
      set
      {
        if (LoadLastConfigurationOnStart != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_LOAD_LAST_CONFIGURATION_ON_START, value);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the "Include external files in configurations" setting.
    /// </summary>
    public static bool IncludeExternalFilesInConfiguration
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_EXTERNAL_FILES_IN_CONFIGURATION, bool.FalseString));
      }
      set
      {
        if (IncludeExternalFilesInConfiguration != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_EXTERNAL_FILES_IN_CONFIGURATION, value);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the "Include options in configurations" setting.
    /// </summary>
    public static bool IncludeOptionsInConfiguration
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_OPTIONS_IN_CONFIGURATION, bool.FalseString));
      }
      set
      {
        if (IncludeOptionsInConfiguration != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_OPTIONS_IN_CONFIGURATION, value);

          modified = true;
        }
      }
    } 
    #endregion

    #region Common hardware detection settings
    /// <summary>
    /// Gets or sets the hardware detection on start setting.
    /// </summary>
    public static bool HardwareDetectionOnStart
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_HARDWARE_DETECTION_ON_START, bool.TrueString));
      }
      set
      {
        if (HardwareDetectionOnStart != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_HARDWARE_DETECTION_ON_START, value);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the "Use hardware detection action" setting.
    /// </summary>
    public static bool UseHardwareDetectionAction
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_USE_HARDWARE_DETECTION_ACTION, bool.FalseString));
      }
      set
      {
        if (UseHardwareDetectionAction != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_USE_HARDWARE_DETECTION_ACTION, value);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the hardware detection action setting.
    /// </summary>
    public static int HardwareDetectionAction
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_HARDWARE_DETECTION_ACTION, 0.ToString()));
      }
      set
      {
        if (HardwareDetectionAction != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_HARDWARE_DETECTION_ACTION, value);

          modified = true;
        }
      }
    } 
    #endregion

    #region Expert mode properties
    /// <summary>
    /// Gets or sets the expert mode.
    /// </summary>
    public static bool ExpertMode
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE, bool.FalseString));
      }
      set
      {
        if (ExpertMode != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE, value);

          // The cached expert flags must be refreshed before SettingsChanged is raised, so
          // listeners that read them already see the new state.
          UpdateExpertMode();

          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the settings for the expert mode tabs.
    /// </summary>
    public static ExpertModeFlags ExpertModeSettings
    {
      get
      {
        // The default bit set applies to the expert mode tabs when no entry exists. It is stored
        // and read as an unsigned integer.
        return (ExpertModeFlags)Convert.ToUInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE_SETTINGS, 196607.ToString()));
      }
      set
      {
        if (ExpertModeSettings != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE_SETTINGS, (uint)value);

          // The flag cache is refreshed before notifying, for the same reason as in ExpertMode.
          UpdateExpertMode();

          // The event is raised under the expert mode node name, not the settings node, so
          // listeners watching expert mode also react to a change of the tab flags.
          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_EXPERT_MODE);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Updates the internal expert mode flags based on the current settings in the settings file.
    /// </summary>
    private static void UpdateExpertMode()
    {
      // Each cached flag is true only when expert mode is on and its bit is set. With expert mode
      // off, every flag reads false whatever the stored bit set is.
      if (ExpertMode)
      {
        ExpertModeFlags settings = ExpertModeSettings;
        ProtocolConfiguration = (settings & ExpertModeFlags.ProtocolConfiguration) != 0;
        VariableConfiguration = (settings & ExpertModeFlags.VariableConfiguration) != 0;
        AdditionalPopups = (settings & ExpertModeFlags.AdditionalPopups) != 0;
        ProtocolChannelConfiguration = (settings & ExpertModeFlags.ProtocolChannelConfiguration) != 0;
        ExtendedTabs = (settings & ExpertModeFlags.ExtendedTabs) != 0;
        JobConfiguration = (settings & ExpertModeFlags.JobConfiguration) != 0;
        AllowFilesOfNewerVersions = (settings & ExpertModeFlags.AllowFilesOfNewerVersions) != 0;
      }
      else
      {
        ProtocolConfiguration = false;
        VariableConfiguration = false;
        AdditionalPopups = false;
        ProtocolChannelConfiguration = false;
        ExtendedTabs = false;
        JobConfiguration = false;
        AllowFilesOfNewerVersions = false;
      }

      // This flag is read from the file no matter whether expert mode is on. It is only refreshed
      // here, that is, on Open and on expert mode changes.
      DisplayRangeFromLowHigh = Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_DISPLAY_RANGE_FROM_LOW_HIGH, bool.FalseString));
    }

    /// <summary>
    /// Gets or sets the expert mode extended tabs.
    /// </summary>
    public static bool ExtendedTabs
    {
      // This is a cache filled by UpdateExpertMode. Assigning it directly is neither persisted nor
      // announced.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the expert mode protocol configuration.
    /// </summary>
    public static bool ProtocolConfiguration
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the expert mode variable configuration.
    /// </summary>
    public static bool VariableConfiguration
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the expert mode additional popups.
    /// </summary>
    public static bool AdditionalPopups
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the expert mode protocol channel configuration.
    /// </summary>
    public static bool ProtocolChannelConfiguration
    {
      get;
      set;
  }

    /// <summary>
    /// Gets or sets the expert mode job configuration.
    /// </summary>
    public static bool JobConfiguration
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the expert mode allow files of newer versions.
    /// </summary>
    public static bool AllowFilesOfNewerVersions
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets whether the display range is taken from the low and high values.
    /// </summary>
    public static bool DisplayRangeFromLowHigh
    {
      get;
      set;
    }

    #endregion

    #region Other settings
    /// <summary>
    /// Gets the path of the MAL database.
    /// </summary>
    public static string MalDatabasePath
    {
      get
      {
        return GetEntry(GROUP_NAME_COMMON_SETTINGS, 
                        "malDatabasePath",
                        ApplicationPath + "MAL" + Path.DirectorySeparatorChar);
      }
    }

    /// <summary>
    /// Gets the maximum file size of the storage files.
    /// </summary>
    public static long SplitFileSizeMax
    {
      get
      {
        // application can run in 32 and 64 bit mode => 
        // therefore check the machine type before setting the maximum file size
        bool result;
        Assembly myAssembly = Assembly.GetExecutingAssembly();
        // The storage size limit depends on the bitness of the executing assembly's image: 64 GiB
        // for Amd64, and 1 GiB for every other result, including an unknown one.
        if (HotlineSupport.MachineType(myAssembly.Location, out result) == ProcessorArchitecture.Amd64)
        {
          return splitFileSizeMax64;
        }
        else
        {
          return splitFileSizeMax32;
        }
      }
    }

    /// <summary>
    /// Gets or sets the maximum file size of the storage files.
    /// </summary>
    public static long SplitFileSize
    {
      get
      {
        // The value is read from the storage group. This getter does not clamp, so a hand-edited
        // entry outside the limits is returned as is.
        return Convert.ToInt64(GetEntry(NODE_NAME_STORAGE, NODE_NAME_MAX_FILE_SIZE, splitFileSizeDefault.ToString()));
      }
      set
      {
        // The no-change check uses the raw value before clamping. A value that clamps to the
        // current size therefore still writes it again and raises the event.
        if (SplitFileSize != value)
        {
          // The value is clamped to 1 MiB .. SplitFileSizeMax. Example: 512 KiB is stored as
          // 1048576, and 2 GiB on a 32-bit image is stored as 1073741824.
          if (value < splitFileSizeMin)
          {
            value = splitFileSizeMin;
          }
          else if (value > SplitFileSizeMax)
          {
            value = SplitFileSizeMax;
          }

          MakeEntry(NODE_NAME_STORAGE, NODE_NAME_MAX_FILE_SIZE, value.ToString());

          // The event uses the common settings group name while the entry itself lives in the
          // storage group. Listeners must match on that group/tag pair.
          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_MAX_FILE_SIZE);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the "No Value Timeout" setting.
    /// </summary>
    public static double NoValueTimeout
    {
      get
      {
        return Convert.ToDouble(GetEntry(NODE_NAME_ACQUISITION, NODE_NAME_NO_VALUE_TIMEOUT, noValueTimeoutDefault.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
      }
      set
      {
        if (NoValueTimeout != value)
        {
          // The value is clamped to 0..5. Example: -1 is stored as 0 and 7.5 is stored as 5. It is
          // written with the invariant culture so the getter parses it back the same way.
          if (value < noValueTimeoutMin)
          {
            value = noValueTimeoutMin;
          }
          else if (value > noValueTimeoutMax)
          {
            value = noValueTimeoutMax;
          }

          MakeEntry(NODE_NAME_ACQUISITION, NODE_NAME_NO_VALUE_TIMEOUT, value.ToString(CultureInfo.InvariantCulture));

          FireSettingsChanged(NODE_NAME_ACQUISITION, NODE_NAME_NO_VALUE_TIMEOUT);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the message duration setting.
    /// </summary>
    public static double MessageDuration
    {
      get
      {
        // The default of "5.0" is parsed with the invariant culture. The setter writes the double
        // through MakeEntry directly, not as an invariant-culture string, and messageDurationMin
        // is not applied here.
        return Convert.ToDouble(GetEntry(NODE_NAME_ACQUISITION, NODE_NAME_MESSAGE_DURATION, "5.0"), CultureInfo.InvariantCulture);
      }
      set
      {
        if (MessageDuration != value)
        {
          MakeEntry(NODE_NAME_ACQUISITION, NODE_NAME_MESSAGE_DURATION, value);

          FireSettingsChanged(NODE_NAME_ACQUISITION, NODE_NAME_MESSAGE_DURATION);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets the "Use existing traffic generator file Iff" setting.
    /// </summary>
    public static bool UseExistingTrafficGeneratorFileIff
    {
      get
      {
        return Convert.ToBoolean(GetEntry(NODE_NAME_ACQUISITION, NODE_NAME_TRAFFIC_GENERATOR_USE_EXISTING_IFF, bool.FalseString));
      }
    }

    /// <summary>
    /// Gets the "Use serial number as sensor name" setting.
    /// </summary>
    public static bool UseSerialNumberAsSensorName
    {
      get
      {
        return Convert.ToBoolean(GetEntry(NODE_NAME_ACQUISITION, NODE_NAME_USE_SERIAL_NUMBER_AS_SENSOR_NAME, bool.FalseString));
      }
    }

    /// <summary>
    /// Gets or sets the "Auto Administration" setting.
    /// </summary>
    public static bool AutoAdministration
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_ADMINISTRATION, bool.TrueString));
      }
      set
      {
        if (AutoAdministration != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_ADMINISTRATION, value);

          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_ADMINISTRATION);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the configuration backup setting.
    /// </summary>
    public static int ConfigurationBackup
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_BACKUP, "10"));
      }
      set
      {
        if (ConfigurationBackup != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_BACKUP, value);

          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_BACKUP);

          modified = true;
        }
      }
    }

    public static string PlugInUrl
    {
      get
      {
        // An empty or missing entry falls back to the URL supplied by Support. That fallback is
        // not written back.
        string url = GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_PLUGIN_URL, string.Empty);
        if (string.IsNullOrEmpty(url))
        {
          url = Support.GetPluginUrl();
        }
        return url;
      }
    }

    /// <summary>
    /// Gets or sets the value whether to detect hardware with the preferred unit.
    /// </summary>
    public static bool DetectWithPreferredUnit 
    {
      get
      { 
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_DETECT_WITH_PREFERRED_UNIT, bool.FalseString));
      }
      set
      {
        if (DetectWithPreferredUnit != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_DETECT_WITH_PREFERRED_UNIT, value);
          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_DETECT_WITH_PREFERRED_UNIT);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the value whether an automatic TEDS synchronization will be carried out when starting a measurement.
    /// </summary>
    public static bool AutoTedsSync
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_TEDS_SYNC, bool.TrueString));
      }
      set
      {
        if (AutoTedsSync != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_TEDS_SYNC, value);
          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_TEDS_SYNC);
          modified = true;
        }
      }
    }
    #endregion

    #region Import settings
    /// <summary>
    /// Gets or sets whether verbal tables in data files are ignored.
    /// </summary>
    public static bool IgnoreVerbalTable
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_VERBAL_TABLE, bool.FalseString));
      }
      set
      {
        if (IgnoreVerbalTable != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_VERBAL_TABLE, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_VERBAL_TABLE);
          modified = true;
        }
      }
    }

    /// <summary>
    ///  Gets or sets the allow DAQ list overflow.
    /// </summary>
    public static bool AllowDaqListOverflow
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALLOW_DAQ_LIST_OVERFLOW, bool.FalseString));
      }
      set
      {
        if (AllowDaqListOverflow != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALLOW_DAQ_LIST_OVERFLOW, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALLOW_DAQ_LIST_OVERFLOW);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the maximum polling list count.
    /// </summary>
    public static int MaxPollingListCount
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_MAX_POLLING_LIST_COUNT, 1.ToString()));
      }
      set
      {
        if (MaxPollingListCount != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_MAX_POLLING_LIST_COUNT, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_MAX_POLLING_LIST_COUNT);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the mode of array signal handling (false: Arrays are displayed as they are. true: Arrays are always split, even if they should not be.).
    /// </summary>
    public static bool AlwaysSplitArraySignals
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS, bool.FalseString));
      }
      set
      {
        if (AlwaysSplitArraySignals != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the bit mask mode of array signal handling (false: Bit masks are displayed as they are. true: Bit masks are always ignores, even if they should not be.).
    /// </summary>
    public static bool IgnoreBitMask
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_BIT_MASK, bool.FalseString));
      }
      set
      {
        if (IgnoreBitMask != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_BIT_MASK, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_BIT_MASK);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the importer caching.
    /// </summary>
    public static bool DisableImporterCaching
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_DISABLE_IMPORTER_CACHING, bool.FalseString));
      }
      set
      {
        if (DisableImporterCaching != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_DISABLE_IMPORTER_CACHING, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_DISABLE_IMPORTER_CACHING);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the skin of the application.
    /// </summary>
    public static string ApplicationSkin
    {
      get
      {
        // Checking for the entry first means a missing skin returns the built-in default without
        // consulting GetEntry.
        if (HaseEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_SKIN))
        {
          return GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_SKIN, "QUANONIA");
        }
        else
        {
          return "QUANONIA";
        }
      }
      set
      {
        if (ApplicationSkin != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_SKIN, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets the Hud skin of the application.
    /// </summary>
    public static string HudSkin
    {
      get
      {
        // Skins are matched on their exact, case-sensitive name. When no registered skin matches,
        // including when none are registered, a fixed HUD skin name is returned.
        foreach (BaseSkin baseSkin in baseSkinList)
        {
          if (ApplicationSkin.Equals(baseSkin.Name))
          {
            return baseSkin.HudSkin;
          }
        }
        return "HUD-Blue";
      }
    }

    /// <summary>
    /// Gets or sets the icon list of the application.
    /// </summary>
    public static int ApplicationIconList
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_ICON_LIST, 1.ToString()));
      }
      set
      {
        if (ApplicationIconList != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_ICON_LIST, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// This list is filled only through AddBaseSkin and is never cleared. Adding the same name
    /// twice keeps both entries, and lookups take the first match.
    /// </summary>
    private static List<BaseSkin> baseSkinList = new List<BaseSkin>();

    /// <summary>
    /// Add a new Base Skin.
    /// </summary>
    public static void AddBaseSkin(string name, string caption, string hudSkin)
    {
      BaseSkin baseSkin = new BaseSkin();
      baseSkin.Name = name;
      baseSkin.Caption = caption;
      baseSkin.HudSkin = hudSkin;

      baseSkinList.Add(baseSkin);
    }

    /// <summary>
    /// Gets the list of available base skins.
    /// </summary>
    public static List<BaseSkin> AvaialableBaseSkins
    {
      get
      {
        // The live list is returned, so callers can change the registered skins directly.
        return baseSkinList;
      }
    }

    /// <summary>
    /// Gets the skin name from skin caption.
    /// </summary>
    /// <param name="caption">The caption.</param>
    /// <returns>Skin name</returns>
    public static string GetSkinNameFromCaption(string caption)
    {
      foreach (BaseSkin baseSkin in baseSkinList)
      {
        // caption must not be null, because Equals is called on it. An unknown caption returns an
        // empty string.
        if (caption.Equals(baseSkin.Caption))
        {
          return baseSkin.Name;
        }
      }

      return string.Empty;
    }

    public static int FontSize
    {
      get
      {
        try
        {
          // A stored value that cannot be converted falls back to 9 points instead of throwing.
          return Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, GLOBAL_FONT_SIZE, "9"));
        }
        catch
        {
          return 9;
        }
      }
      set
      {
        if (FontSize != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, GLOBAL_FONT_SIZE, value);
          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, GLOBAL_FONT_SIZE);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the configuration_mode of the application.
    /// </summary>
    public static int ConfigurationMode
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_MODE, 0.ToString()));
      }
      set
      {
        if (ConfigurationMode != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_MODE, value);
          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_CONFIGURATION_MODE);
          modified = true;
        }
      }
    }
    #endregion

    #region Undo settings
    /// <summary>
    /// Gets or sets the undo buffer size.
    /// </summary>
    public static int UndoBufferSize
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_UNDO_BUFFER_SIZE, 100.ToString()));
      }
      set
      {
        if (UndoBufferSize != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_UNDO_BUFFER_SIZE, value);
          modified = true;
        }
      }
    }
    #endregion

    #region Reference settings
    /// <summary>
    /// Gets or sets the separator setting for reference names.
    /// </summary>
    public static string ReferenceSeparator
    {
      get
      {
        return GetEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_SEPARATOR, "/");
      }
      set
      {
        if (ReferenceSeparator != value)
        {
          MakeEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_SEPARATOR, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the value which indexing to start at for reference names fields.
    /// </summary>
    public static int ReferenceStartIndex
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_START_INDEX, 1.ToString()));
      }
      set
      {
        if (ReferenceStartIndex != value)
        {
          MakeEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_START_INDEX, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the value which indexing to end at for reference names fields.
    /// </summary>
    public static int ReferenceEndIndex
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_END_INDEX, 4.ToString()));
      }
      set
      {
        if (ReferenceEndIndex != value)
        {
          MakeEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_END_INDEX, value);
          modified = true;
        }
      }
    }
    /// <summary>
    /// Gets or sets the value, whether reference host name shall be used.
    /// </summary>
    public static bool UseRefTypeName
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_REFERENCE_SETTINGS, NODE_NAME_USE_REF_TYPE_NAME, bool.TrueString));
      }
    }
    #endregion

    #region Data setting
    /// <summary>
    /// Gets or sets the value whether data files shall be merged on import
    /// </summary>
    public static bool MergeDataFilesOnImport
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_MERGE_DATA_FILES_ON_IMPORT, bool.FalseString));
      }
      set
      {
        if (MergeDataFilesOnImport != value)
        {
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_MERGE_DATA_FILES_ON_IMPORT, value);
          modified = true;
        }
      }
    }

    public static bool ContinuousTimeChannelAtMergeDataFiles
    {
      get
      {
        // This is true only when both merging on import and a continuous time channel are enabled.
        // It is derived and has no entry of its own.
        return ContinuousTimeChannel && MergeDataFilesOnImport;
      }
    }

    /// <summary>
    /// Gets or sets the value whether the time channel shall be continuous (no break) at merge of data files.
    /// </summary>
    public static bool ContinuousTimeChannel
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_CONTINUOUS_TIME_CHANNEL_AT_MERGE, bool.FalseString));
      }
      set
      {
        if (ContinuousTimeChannel != value)
        {
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_CONTINUOUS_TIME_CHANNEL_AT_MERGE, value);
          modified = true;
        }
      }
    }
    /// <summary>
    /// Gets or sets the value whether the time value returned as absolut FileTime or relativ to TimeStart
    /// </summary>
    public static bool TimeChannelIsAbsolut
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_CHANNEL_RETURN_VALUE_FORMAT_ABSOLUT, bool.FalseString));
      }
      set
      {
        if (TimeChannelIsAbsolut != value)
        {
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_CHANNEL_RETURN_VALUE_FORMAT_ABSOLUT, value);
          FireSettingsChanged(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_CHANNEL_RETURN_VALUE_FORMAT_ABSOLUT);
          modified = true;
        }
      }
    }

    public static bool OperationFftProcessParallel
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_OPERATION_FFT_PROCESS_PARALLEL, bool.TrueString));
      }
      set
      {
        if (OperationFftProcessParallel != value)
        {
          // This setter writes the entry but neither raises SettingsChanged nor sets modified.
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_OPERATION_FFT_PROCESS_PARALLEL, value);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value whether instruments are created on the first visibility.
    /// </summary>
    public static bool CreateInstrumentsOnFirstVisibility
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_CREATE_INSTRUMENTS_ON_FIRST_VISIBILITY, bool.FalseString));
      }
      set
      {
        if (CreateInstrumentsOnFirstVisibility != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_CREATE_INSTRUMENTS_ON_FIRST_VISIBILITY, value);
          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_CREATE_INSTRUMENTS_ON_FIRST_VISIBILITY);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the collecting buffer depth factor used for archiving.
    /// </summary>
    /// <remarks>This setting is evaluated during online view only.</remarks>
    public static int HistoryBufferDepthFactor
    {
      get
      {
        // Out-of-range stored values are clamped on read to 1..50. The setter stores values
        // unclamped, so a stored 0 reads as 1.
        int value = Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_DEPTH_FACTOR, 10.ToString()));
        if (value < 1)
        {
          value = 1;
        }
        if (value > 50)
        {
          value = 50;
        }
        return value;
      }
      set
      {
        if (HistoryBufferDepthFactor != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_DEPTH_FACTOR, value);

          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_DEPTH_FACTOR);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the collecting buffer resolution factor used for archiving.
    /// </summary>
    /// <remarks>This setting is evaluated during online view only.</remarks>
    public static int HistoryBufferResolutionFactor
    {
      get
      {
        // Clamped on read to 1..10, in the same way as the depth factor.
        int value = Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_RESOLUTION_FACTOR, 1.ToString()));
        if (value < 1)
        {
          value = 1;
        }
        if (value > 10)
        {
          value = 10;
        }
        return value;
      }
      set
      {
        if (HistoryBufferResolutionFactor != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_RESOLUTION_FACTOR, value);

          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_HISTORYBUFFER_RESOLUTION_FACTOR);

          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets a value whether the auto filter is enabled on system startup.
    /// </summary>
    public static int AutoFilterCondition
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_AUTO_FILTER_CONDITION, 0.ToString()));
      }
      set
      {
        if (AutoFilterCondition != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_AUTO_FILTER_CONDITION, value);
          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_AUTO_FILTER_CONDITION);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets a value which determines the user interface mode.
    /// false: Professional
    /// true:  HCAP
    /// </summary>
    public static bool UiMode
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_UI_MODE, bool.FalseString));
      }
      set
      {
        if (UiMode != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_UI_MODE, value);
          FireSettingsChanged(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_UI_MODE);
          modified = true;
        }
      }
    }
    #endregion

    /// <summary>
    /// Get or set the value, how to handle the characteristics.
    /// </summary>
    public static int CharacteristicsUsage
    {
      get 
      { 
        return Convert.ToInt32(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_CHARACTERISTICS_HANDLING, 0.ToString()));
      }
      set 
      {
        if (CharacteristicsUsage != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_CHARACTERISTICS_HANDLING, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_CHARACTERISTICS_HANDLING);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Get or set the value, how to handle the J1939 protocol additional information.
    /// </summary>
    public static int J1939Handling
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_J1939_HANDLING, 1.ToString()));
      }
      set
      {
        if (J1939Handling != value)
        {
          MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_J1939_HANDLING, value);
          FireSettingsChanged(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_J1939_HANDLING);
          modified = true;
        }
      }
    }

    #region Other methods and internal data.
    public static string AbsoluteTimeDisplayFormatString
    {
      get 
      {
        return GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_ABSOLUTE_TIME_FORMAT_STRING, "G");
      }
    }

    /// <summary>
    /// Gets or sets the type of representation of the displayed time.
    /// </summary>
    /// <remarks>The setting has no impact while scaling a time axis.</remarks>
    public static bool SharedTimeComponentView
    {
      get
      {
        var result = Convert.ToBoolean(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_SHARED_TIME_CHANNEL_FOR_SAMPLERATE, bool.FalseString));

        return result;
      }
      set
      {
        if (SharedTimeComponentView != value)
        {
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_SHARED_TIME_CHANNEL_FOR_SAMPLERATE, value);
          FireSettingsChanged(GROUP_NAME_DATA_SETTINGS, NODE_NAME_SHARED_TIME_CHANNEL_FOR_SAMPLERATE);
          modified = true;
        }
      }
    }

    public static int AnalysisDiagramCurveQuality
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_DIAGRAM_CURVE_QUALITY, 100.ToString()));
      }
      set
      {
        if (AnalysisDiagramCurveQuality != value)
        {
          MakeEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_DIAGRAM_CURVE_QUALITY, value);
          FireSettingsChanged(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_DIAGRAM_CURVE_QUALITY);
          modified = true;
        }
      }
    }

    public static bool UseExtendedCursorValuesDisplay
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_USE_EXTENDED_CURSOR_VALUES_DISPLAY, bool.TrueString));
      }
      set
      {
        if (UseExtendedCursorValuesDisplay != value)
        {
          MakeEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_USE_EXTENDED_CURSOR_VALUES_DISPLAY, value);
          FireSettingsChanged(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_USE_EXTENDED_CURSOR_VALUES_DISPLAY);
          modified = true;
        }
      }
    }

    public static SelectedPlotHighLightType SelectedPlotHighlightType
    {
      get
      {
        // The value is stored as an unsigned integer and cast without checking against the enum's
        // defined values.
        return (SelectedPlotHighLightType)Convert.ToUInt32(GetEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_SELECTED_PLOT_HIGHLIGHT_TYPE, 1u.ToString()));
      }
      set
      {
        if (SelectedPlotHighlightType != value)
        {
          MakeEntry(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_SELECTED_PLOT_HIGHLIGHT_TYPE, (uint)value);
          FireSettingsChanged(GROUP_NAME_ANALYSIS_SETTINGS, NODE_NAME_SELECTED_PLOT_HIGHLIGHT_TYPE);
          modified = true;
        }
      }
    }

    public static TimeZoneDisplayType TimeZoneDisplayType
    {
      get 
      { 
        return (TimeZoneDisplayType)Convert.ToUInt32(GetEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_ZONE_DISPLAY_TYPE, 1u.ToString()));
      }
      set 
      { 
        if (TimeZoneDisplayType != value)
        {
          MakeEntry(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_ZONE_DISPLAY_TYPE, (uint)value);
          FireSettingsChanged(GROUP_NAME_DATA_SETTINGS, NODE_NAME_TIME_ZONE_DISPLAY_TYPE);
          modified = true;
        }
      }
    }

    public static int ToolTipDelay
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_TOOL_TIP_DELAY, 2.ToString()));
      }
      set
      {
        if (ToolTipDelay != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_TOOL_TIP_DELAY, value);
          modified = true;
        }
      }
    }

    public static bool ErrorFreeMeasurementChainAtInit
    {
      get
      {
        return Convert.ToBoolean(GetEntry(NODE_NAME_ACQUISITION, NodeNameErrorFreeAtInit, bool.FalseString));
      }
      set
      {
        if (ErrorFreeMeasurementChainAtInit != value)
        {
          MakeEntry(NODE_NAME_ACQUISITION, NodeNameErrorFreeAtInit, value);
          FireSettingsChanged(NODE_NAME_ACQUISITION, NodeNameErrorFreeAtInit);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the communication timeout.
    /// </summary>
    public static int ComTimeout
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_COM_TIMEOUT, 0.ToString()));
      }
      set
      {
        if (ComTimeout != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_COM_TIMEOUT, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the include online view for app export setting.
    /// </summary>
    public static bool AppExportIncludeOnlineView
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_INCLUDE_ONLINE_VIEW, bool.TrueString));
      }
      set
      {
        if (AppExportIncludeOnlineView != value)
        {
          MakeEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_INCLUDE_ONLINE_VIEW, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the AppVersion for app export setting.
    /// </summary>
    public static uint AppExportAppVersion
    {
      get
      {
        // The default is uint.MaxValue when no app version has been chosen.
        return Convert.ToUInt32(GetEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_APP_VERSION, uint.MaxValue.ToString()));
      }
      set
      {
        if (AppExportAppVersion != value)
        {
          MakeEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_APP_VERSION, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the encrypt File for app export setting.
    /// </summary>
    public static bool AppExportEncryptFile
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_ENCRYPT_FILE, bool.FalseString));
      }
      set
      {
        if (AppExportEncryptFile != value)
        {
          MakeEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_ENCRYPT_FILE, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the encrypt file password for app export setting.
    /// </summary>
    public static string AppExportEncryptFilePassword
    {
      get
      {
        return GetEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_ENCRYPT_FILE_PASSWORD, string.Empty);
      }
      set
      {
        if (AppExportEncryptFilePassword != value)
        {
          MakeEntry(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_ENCRYPT_FILE_PASSWORD, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the list of SSIDs for app export setting.
    /// </summary>
    public static List<string> AppExportSsidList
    {
      get
      {
        return GetEntries(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_WLAN_SSID);
      }
      set
      {
        // Values are copied into an object list because MakeEntries takes objects. Assigning null
        // throws in the loop. This setter does not set modified.
        List<object> list = new List<object>();
        foreach (var entry in value)
        {
          list.Add(entry);
        }
        MakeEntries(GROUP_NAME_APP_EXPORT_SETTINGS, NODE_NAME_WLAN_SSID, list);
      }
    }

    /// <summary>
    /// Gets the number of days to borrow a client access.
    /// </summary>
    public static int LicenseBorrowDays
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_LICENSE_SETTINGS, NODE_NAME_LICENSE_BORROW_DAYS, 365.ToString()));
      }
    }

    /// <summary>
    /// Gets or sets the license server name.
    /// </summary>
    public static string LicenseServerName
    {
      get
      {
        return GetEntry(GROUP_NAME_LICENSE_SETTINGS, NODE_NAME_LICENSE_SERVER_NAME, string.Empty);
      }
      set
      {
        // This is written unconditionally, even when unchanged, and it does not set modified.
        MakeEntry(GROUP_NAME_LICENSE_SETTINGS, NODE_NAME_LICENSE_SERVER_NAME, value);
      }
    }

    /// <summary>
    /// Gets or sets the list of license keys.
    /// </summary>
    public static List<string> LicenseKeyList
    {
      get
      {
        return GetEntries(GROUP_NAME_LICENSE_SETTINGS, NODE_NAME_LICENSE_SERVER_KEY);
      }
      set
      {
        // The copy is made for the same reason as for the SSID list. Assigning null throws, and
        // modified is not set.
        List<object> list = new List<object>();
        foreach (var entry in value)
        {
          list.Add(entry);
        }
        MakeEntries(GROUP_NAME_LICENSE_SETTINGS, NODE_NAME_LICENSE_SERVER_KEY, list);
      }
    }

    /// <summary>
    /// Selected Map Provider
    /// </summary>
    public static string MapSelectedProviderKey
    {
      get
      {
        return GetEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_SELECTED_PROVIDER_KEY, "default");
      }
      set
      {
        if (MapSelectedProviderKey != value)
        {
          // The map setters announce changes but never set modified.
          MakeEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_SELECTED_PROVIDER_KEY, value);

          FireSettingsChanged(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_SELECTED_PROVIDER_KEY);
        }
      }
    }

    /// <summary>
    /// Use web server or not
    /// </summary>
    public static MapImagerySource MapImagerySource
    {
      get
      {
        string value = null;

        // Read settings
        if ((value = GetEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_IMAGERY_SOURCE, null)) != null)
        {
          return (MapImagerySource)Convert.ToUInt32(value);
        }
        else if ((value = GetEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_ENABLE_MAP_TILES_CACHE, null)) != null)
        {
          // Old setting, just as fallback.
          return MapImagerySource.DefaultCacheWithWebServer;
        }

        return MapImagerySource.DefaultCacheWithWebServer;
      }
      set
      {
        if (MapImagerySource != value)
        {
          // Delete legacy settings
          DeleteEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_ENABLE_MAP_TILES_CACHE);

          MakeEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_IMAGERY_SOURCE, (uint)value);

          FireSettingsChanged(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_IMAGERY_SOURCE);
        }
      }
    }

    /// <summary>
    /// Map tiles cache size limit in megabytes 
    /// </summary>
    public static int MapDefaultTilesCacheStorageLimit
    {
      get
      {
        string value = null;

        // Read settings
        if ((value = GetEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_DEFAULT_TILES_CACHE_STORAGE_LIMIT, null)) != null)
        {
          return Convert.ToInt32(value);
        }
        else if ((value = GetEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_MAP_TILES_CACHE_STORAGE_LIMIT, null)) != null)
        {
          // Old setting, just as fallback.
          return Convert.ToInt32(value);
        }

        return 200;
      }
      set
      {
        if (MapDefaultTilesCacheStorageLimit != value)
        {
          // Delete legacy settings
          DeleteEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_MAP_TILES_CACHE_STORAGE_LIMIT);

          MakeEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_DEFAULT_TILES_CACHE_STORAGE_LIMIT, value);

          FireSettingsChanged(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_DEFAULT_TILES_CACHE_STORAGE_LIMIT);
        }
      }
    }

    public static string MapUserDefinedTilesCacheUniqueId
    {
      get
      {
        return GetEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_USER_DEFINED_TILES_CACHE_UNIQUE_ID, string.Empty);
      }
      set
      {
        if (MapUserDefinedTilesCacheUniqueId != value)
        {
          MakeEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_USER_DEFINED_TILES_CACHE_UNIQUE_ID, value);

          FireSettingsChanged(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_USER_DEFINED_TILES_CACHE_UNIQUE_ID);
        }
      }
    }

    /// <summary>
    /// Map webb server TCP port number
    /// </summary>
    public static int MapTilesProxyTcpPortNumber
    {
      get
      {
        string value = null;

        // Read settings
        if ((value = GetEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER, null)) != null)
        {
          return Convert.ToInt32(value);
        }
        else if ((value = GetEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER, null)) != null)
        {
          // Old setting, just as fallback.
          return Convert.ToInt32(value);
        }

        return 59088;
      }
      set
      {
        if (MapTilesProxyTcpPortNumber != value)
        {
          // Delete legacy settings
          DeleteEntry(GROUP_NAME_VIEW_SETTINGS, LEGACY_NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER);

          MakeEntry(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER, value);

          FireSettingsChanged(GROUP_NAME_MAP_SETTINGS, NODE_NAME_MAP_TILES_PROXY_TCP_PORT_NUMBER);
        }
      }
    }

    /// <summary>
    /// Rendering device for charts.
    /// </summary>
    /// <remarks>
    /// 0: Automatic, 1: ForceGDI, 2: ForceGDIPlus, 3: ForceDirectX, 4: ForceAntiAliasingGDIPlus, 5:ForceAntiAliasingGDI
    /// </remarks>
    public static int ChartRenderingDevice
    {
      get
      {
        string value = null;
        // Read settings
        if ((value = GetEntry(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_RENDERING_DEVICE, null)) != null)
        {
          return Convert.ToInt32(value);
        }
        // The default when no entry exists is 1, not 0 (Automatic).
        return 1;
      }
      set
      {
        if (ChartRenderingDevice != value)
        {
          MakeEntry(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_RENDERING_DEVICE, value);

          FireSettingsChanged(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_RENDERING_DEVICE);
        }
      }
    }

    /// <summary>
    /// Gets or sets charts fonts override.
    /// </summary>
    public static string ChartOverrideFont
    {
      get
      {
        return GetEntry(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_FONTNAME, string.Empty);
      }
      set
      {
        if (ChartOverrideFont != value)
        {
          MakeEntry(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_FONTNAME, value);

          FireSettingsChanged(GROUP_NAME_CHART_SETTINGS, NODE_NAME_CHART_FONTNAME);
        }
      }
    }

    public static string UipFileName
    {
      get
      {
        return ApplicationDataPath + XML_FILE_UIP;
      }
    }

    public static string UipDatabasePath
    {
      get
      {
        return GetEntry(GROUP_NAME_COMMON_SETTINGS,
                      "uipDatabasePath",
                      ApplicationPath + "UIP" + Path.DirectorySeparatorChar);
      }
    }

    /// <summary>
    /// Gets or sets the support.

    /// </summary>
    public static bool SupportFileWithPcInformation
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_PC_INFORMATION, bool.TrueString));
      }
      set
      {
        if (SupportFileWithPcInformation != value)
        {
          MakeEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_PC_INFORMATION, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the support with data pool.

    /// </summary>
    public static bool SupportFileWithDataPool
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_DATA_POOL, bool.FalseString));
      }
      set
      {
        if (SupportFileWithDataPool != value)
        {
          MakeEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_DATA_POOL, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the support  with screenshot.

    /// </summary>
    public static bool SupportFileWithScreenshot
    {
      get
      {
        return Convert.ToBoolean(GetEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_SCREENSHOT, bool.FalseString));
      }
      set
      {
        if (SupportFileWithScreenshot != value)
        {
          MakeEntry(GROUP_NAME_SUPPORT_SETTINGS, NODE_NAME_SCREENSHOT, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Gets or sets the user button version.

    /// </summary>
    public static int UserButtonsVersion
    {
      get
      {
        return Convert.ToInt32(GetEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_USER_BUTTONS_VERSION, 0.ToString()));
      }
      set
      {
        if (UserButtonsVersion != value)
        {
          MakeEntry(GROUP_NAME_VIEW_SETTINGS, NODE_NAME_USER_BUTTONS_VERSION, value);
          modified = true;
        }
      }
    }

    /// <summary>
    /// Write the configuration specific options.
    /// </summary>
    /// <param name="settingsFile">The opened user settings file</param>
    public static void WriteConfigurationOptions(CommonSettings settingsFile)
    {
      // Writes the options that are carried inside a configuration file. ReadConfigurationOptions
      // reads the same keys back, so both lists have to stay in step.
      settingsFile.MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_EXTERNAL_FILES_IN_CONFIGURATION, IncludeExternalFilesInConfiguration.ToString());
      settingsFile.MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_ADMINISTRATION, AutoAdministration.ToString());
      settingsFile.MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION, NodeNamePatternConfiguration);
      settingsFile.MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_VERBAL_TABLE, IgnoreVerbalTable.ToString());
      settingsFile.MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_CHARACTERISTICS_HANDLING, CharacteristicsUsage.ToString());
      settingsFile.MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_J1939_HANDLING, J1939Handling.ToString());
      settingsFile.MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_MAX_POLLING_LIST_COUNT, MaxPollingListCount.ToString());
      settingsFile.MakeEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS, AlwaysSplitArraySignals.ToString());
    }
    /// <summary>
    /// Read the configuration specific options.
    /// </summary>
    /// <param name="settingsFile">The opened user settings file</param>
    public static void ReadConfigurationOptions(CommonSettings settingsFile)
    {
      bool changed = false;
      // Reading a configuration always switches on IncludeOptionsInConfiguration and counts that
      // as a change.
      if (!IncludeOptionsInConfiguration)
      {
        IncludeOptionsInConfiguration = true;
        changed = true;
      }

      bool settingValue = settingsFile.GetBoolEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_INCLUDE_EXTERNAL_FILES_IN_CONFIGURATION, false);
      if (IncludeExternalFilesInConfiguration != settingValue)
      {
        IncludeExternalFilesInConfiguration = settingValue;
        changed = true;
      }

      // Each option goes through its public setter, so the change events fire and modified is set
      // for every value that differs.
      settingValue = settingsFile.GetBoolEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_AUTO_ADMINISTRATION, true);
      if (AutoAdministration != settingValue)
      {
        AutoAdministration = settingValue;
        changed = true;
      }

      // When the configuration lacks this entry the fallback is true, whereas the application-wide
      // default is false, so older configurations turn the option on.
      settingValue = settingsFile.GetBoolEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_IGNORE_VERBAL_TABLE, true);
      if (IgnoreVerbalTable != settingValue)
      {
        IgnoreVerbalTable = settingValue;
        changed = true;
      }

      int intSettingsValue = settingsFile.GetIntEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_CHARACTERISTICS_HANDLING, 0);
      if (CharacteristicsUsage != intSettingsValue)
      {
        CharacteristicsUsage = intSettingsValue;
        changed = true;
      }

      intSettingsValue = settingsFile.GetIntEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_J1939_HANDLING, 1);
      if (J1939Handling != intSettingsValue)
      {
        J1939Handling = intSettingsValue;
        changed = true;
      }

      intSettingsValue = settingsFile.GetIntEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_MAX_POLLING_LIST_COUNT, 1);
      if (MaxPollingListCount != intSettingsValue)
      {
        MaxPollingListCount = intSettingsValue;
        changed = true;
      }

      settingValue = settingsFile.GetBoolEntry(GROUP_NAME_IMPORT_SETTINGS, NODE_NAME_ALWAYS_SPLIT_ARRAY_SIGNALS, false);
      if (AlwaysSplitArraySignals != settingValue)
      {
        AlwaysSplitArraySignals = settingValue;
        changed = true;
      }

      string strSettingValue = settingsFile.GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION, defaultNodeNamePatternConfiguration);
      if (NodeNamePatternConfiguration != strSettingValue)
      {
        NodeNamePatternConfiguration = strSettingValue;
        changed = true;
      }
      // A single information entry is reported when any option differed, not one per option.
      if (changed)
      {
        ObjectStatusHandler.AddConfigurationStatusInfo(new ConfigurationStatusInfo(StatusType.STATUS_INFORMATION, ApplicationName, Resources.OptionsAdapted));
      }
    }

    /// <summary>
    /// Fire a view settings changed event.
    /// </summary>
    /// <param name="groupName">Group name.</param>
    /// <param name="tagName">Tag name.</param>
    public static void FireSettingsChanged(string groupName, string tagName)
    {
      // The handler field is tested before it is invoked. The sender is always null because the
      // class is static.
      if (SettingsChanged != null)
      {
        SettingsChanged(null, new SettingsChangedEventArgs(groupName, tagName));
      }
    }

    #endregion

    #region Reporting settings

    /// <summary>
    /// Gets the offset for visualisation in chart to avoid overlapping.
    /// </summary>
    /// <remarks>In relation to X axis scale.</remarks>
    public static int ReportingVisualOffset
    {
      get 
      {
        try
        {
          int offset = Convert.ToInt32(GetEntry(GROUP_NAME_REPORTING_SETTINGS, NODE_NAME_REPORTING_VISUAL_OFFSET, 1.ToString()));
          // Negative offsets are clamped to 0. An unparsable entry returns 1.
          return (offset < 0) ? 0 : offset;
        }
        catch
        {
          return 1;
        }
      }
    }

    #endregion

    /// <summary>
    /// Gets or sets the name pattern for the configuration.
    /// </summary>
    public static string NodeNamePatternConfiguration
    {
      get
      {
        // The default pattern joins the quoted words Type, Source and Index with hyphens.
        return GetEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION, defaultNodeNamePatternConfiguration);
      }
      set
      {
        if (NodeNamePatternConfiguration != value)
        {
          MakeEntry(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION, value);

          FireSettingsChanged(GROUP_NAME_COMMON_SETTINGS, NODE_NAME_NODE_NAME_PATTERN_CONFIGURATION);

          modified = true;
        }
      }
    }
    /// <summary>
    /// Default value for NodeNamePatternConfiguration.
    /// </summary>
    private const string defaultNodeNamePatternConfiguration = @"""Type""-""Source""-""Index""";
  }
  #endregion // Settings Class
}
