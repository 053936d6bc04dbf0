using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// Expert mode flags for extended visibility settings
  /// </summary>
  [Flags]
  public enum ExpertModeFlags : uint
  {
    /// <summary>Nothing (reversed/not used)</summary>
    Nothing = 0x00000000,
    /// <summary>Protocol Configuration</summary>
    ProtocolConfiguration = 0x00000001,
    /// <summary>Variable Configuration</summary>
    VariableConfiguration = 0x00000002,
    /// <summary>[removed] Extended Protocol Visibility Settings</summary>
    NoMoreUsed = 0x00010000,
    /// <summary>Additional Popups (e.g. Delete channel)</summary>
    AdditionalPopups = 0x00020000,
    /// <summary>Protocol channel configuration</summary>
    ProtocolChannelConfiguration = 0x00040000,
    /// <summary>Show extended tabs, e.g. variable list view</summary>
    ExtendedTabs = 0x00080000,
    /// <summary>Show jobs in the device configuration</summary>
    JobConfiguration = 0x00100000,
    /// <summary>Allow files with an FFV higher than the current version 
    /// to be opened without warning (only valid if also expert mode is set)</summary>
    AllowFilesOfNewerVersions = 0x00200000,
  }
  ///<summary>
  /// Specifier for different export modes
  /// using by export in MDM Player, MDM Parser and Compact Player
  ///</summary>
  public enum ExportModes
  {
    /// <summary>
    /// Members have no explicit values, so they number 0, 1 and 2 in declaration order. Inserting
    /// or reordering a member changes what any stored or cast number refers to.
    /// </summary>
    DifferentFiles,
    SingleFile,
    SingleFilePageByPage,
  };
  /// <summary>
  /// Variable to select plot export file type
  /// </summary>
  public enum ImageFormatTypes
  {
    /// <summary>
    /// Implicit values run from 0 for BMP to 6 for WMF in this order. Adding a format anywhere but
    /// after WMF shifts the value of every format behind it.
    /// </summary>
    BMP,
    EMF,
    GIF,
    JPEG,
    PNG,
    TIFF,
    WMF
  }
  /// <summary>
  /// Variable for jpeg compression mode for GSFormatWrapper
  /// see ImageFormatTypes 
  /// </summary>
  public enum JPEGImageQuality
  {
    /// <summary>
    /// Values are explicit and rise with quality from 0 to 4, so reordering members keeps them. An
    /// int cast from outside 0..4 gives a value with no named member.
    /// </summary>
    Lowest = 0,
    Low = 1,
    Medium = 2,
    High = 3,
    Highest = 4,
  }
  /// <summary>
  /// This defines the possible layout settings of the written document.
  /// </summary>
  public enum IPELayoutKind
  {
    /// <summary>
    /// ISO 216: A4 landscape
    /// </summary>
    A4_LANDSCAPE,
    /// <summary>
    /// ISO 216: A4 portrait
    /// </summary>
    A4_PORTRAIT,
    /// <summary>
    /// North American: Letter landscape
    /// </summary>
    LETTER_LANDSCAPE,
    /// <summary>
    /// North American: Letter portrait
    /// </summary>
    LETTER_PORTRAIT,
  }

  /// <summary>
  /// Represents the possible imagery sources.
  /// </summary>
  [Flags]
  public enum MapImagerySource
  {
    /// <summary>
    /// No source selected => no map.
    /// </summary>
    None = 0x0,
    /// <summary>
    /// Web server as source.
    /// </summary>
    WebServer = 0x1, 
    /// <summary>
    /// Default cache as source.
    /// </summary>
    DefaultCache = 0x10000,
    /// <summary>
    /// Use default cache or web server as source.
    /// </summary>
    DefaultCacheWithWebServer = 0x10001, 
    /// <summary>
    /// Use user defined cache as source.
    /// </summary>
    UserDefinedCache = 0x20000,
    /// <summary>
    /// Use user defined cache or web server as source.
    /// </summary>
    UserDefinedCacheWithWebServer = 0x20001,
  }

  /// <summary>
  /// statechange event handler
  /// </summary>
  public delegate void OperationProgressEventHandler(object sender, OperationProgressEventArgs e);
  /// <summary>
  /// OperationProgress Statemachine event handler
  /// </summary>
  public enum OperationProgressStates
  {
    /// <summary>Operation state initial</summary>
    OPERATION_UNDEFINED = 0x00,  
    /// <summary>Operation state started</summary>
    OPERATION_STARTED = 0x01,  
    /// <summary>Operation state running</summary>
    OPERATION_RUNNING = 0x02,  
    /// <summary>Operation state suspended</summary>
    OPERATION_SUSPEND = 0x03,  
    /// <summary>Operation state resumed</summary>
    OPERATION_RESUME = 0x04,  
    /// <summary>Operation state finished</summary>
    OPERATION_FINISHED = 0x05  
  }

  /// <summary>
  /// Possible display types of time stamps
  /// </summary>
  public enum TimeZoneDisplayType
  {
    /// <summary>Coordinated universal time</summary>
    Utc = 0,
    /// <summary>Local time</summary>
    Local = 1,
    /// <summary>Time of the source</summary>
    Source = 2,
  }
}
