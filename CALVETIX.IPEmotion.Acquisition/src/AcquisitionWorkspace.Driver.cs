/*
 * Sets up the MAL connection model and starts, stops and switches the native runtime kernel for
 * the workspace. The two setup methods each build a fresh MalSetup with one MalConnection whose
 * MAL description is loaded from a directory: one finds that directory through the registry, the
 * other is given it directly. InitDriver holds the SafeAccess lock while BuildRtSettingsFile
 * writes the kernel settings XML, which may also map a network drive. That method's returned
 * remote mode then decides whether the kernel starts over a pipe, over TCP or locally, with
 * license-based init flags and a local fallback when a remote start fails. Kernel calls report
 * failure as a nonzero code or an exception, and the calling method turns either into a runtime
 * exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.IO;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.License;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition
{
  public partial class AcquisitionWorkspace : IAcquisitionWorkspace, IScopeWorkspace, ITrafficAnalyzerWorkspace, ITrafficGeneratorWorkspace, IMacroRecording
  {

    #region ThirdParty Setup

    /// <summary>
    /// Replaces malSetup with a new setup whose single connection node is marked active and
    /// selected. If the registry key or the value named by plugInVersion is missing, the method
    /// returns silently, and the connection keeps no name, description or file. plugInId needs at
    /// least four characters, because its first four are used to compute the description password
    /// and Substring throws on a shorter id.
    /// </summary>
    public void InitThirdPartySetup(string plugInId, string pluginMalDefinition, string plugInVersion)
    {
      // create mal setup object
      malSetup = new MalSetup();

      // build class list for third party mal (device driver not yet implemented)
      MalNode.BuildMalClassList(malSetup.ClassList, MalPropertyTarget.Internal);

      // create connection node
      MalConnection malConnection = new MalConnection { TypeId = plugInId, Active = true, PreferredVersion = plugInVersion, Selected = true };
      // The node is added before the description is looked up, so it stays in the setup even when
      // the lookup below fails.
      malSetup.AddChild(malConnection);

      // load mal description file
      RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"Software\CALVETIX\IPEmotion\MAL\" + plugInId + @"\" + pluginMalDefinition);
      // The local-machine key path is built from plugInId and pluginMalDefinition, and the value
      // read from it is named by plugInVersion.
      if (registryKey == null)
      {
        return;
      }

      object registryValue = registryKey.GetValue(plugInVersion);
      if (registryValue == null)
      {
        return;
      }

      string mal = registryValue.ToString();
      // The unlocalized registry path is kept apart because LoadMalDescription is passed both the
      // directory actually read and this original registry path.
      string registryValueString = mal;

      // use culture specific MAL file if present
      if (!string.IsNullOrEmpty(ApplicationSettings.ApplicationCulture))
      {
        // The preferred subfolder is appended to the registry path as-is, with no separator
        // inserted. For example, "base\" with subfolder "sub" gives "base\sub\".
        string localMal = mal + ApplicationSettings.PreferredSubFolder + Path.DirectorySeparatorChar;
        if (Directory.Exists(localMal))
        {
          // The localized folder is used only when it exists and holds a MAL.IMD or MAL.IMZ file.
          // An empty folder falls back to the registry path.
          if (File.Exists(localMal + "MAL.IMD") || File.Exists(localMal + "MAL.IMZ"))
          {
            mal = localMal;
          }
        }
      }

      MalDescription malDesc;
      // On success the connection takes its caption, version, watchdog timeout and acquisition
      // file from the loaded description. On failure the node keeps only the values set when it
      // was created.
      if (malSetup.LoadMalDescription(new DirectoryInfo(mal), registryValueString, CALVETIX.IPEmotion.Acquisition.MalPool.MalDescription.CalcPasswordFromCode(plugInId.Substring(0, 4)), malSetup.UiTabList, true, out malDesc, true))
      {
        malConnection.Name = malDesc.Caption;
        malConnection.MalDescription = malDesc;
        // save path name always in lower case letters !
        if (malDesc.AcquisitionFile != string.Empty)
        {
          // The acquisition file name is joined to the description's directory. When the
          // description names no acquisition file, the connection gets an empty path instead of
          // the bare directory.
          malConnection.FileWithPathName = malDesc.FullPathName + malDesc.AcquisitionFile;
        }
        else
        {
          malConnection.FileWithPathName = string.Empty;
        }
        malConnection.Version = malDesc.Version;
        malConnection.WatchdogTimeout = malDesc.WatchdogTimeout;
        malConnection.UpdateOptionSettings();
      }
    }


    /// <summary>
    /// Works like InitThirdPartySetup, but loads the description straight from pathName, which is
    /// both the directory and the reference path. There is no registry lookup, no localized
    /// subfolder and no preferred version. Returns false when the description cannot be loaded,
    /// leaving an unnamed connection node in the new setup. plugInId must have at least four
    /// characters.
    /// </summary>
    public bool InitMalTesterSetup(string pathName, string plugInId)
    {
      //create mal setup object
      malSetup = new MalSetup();

      //build class list for third party mal (device driver not yet implemented)
      MalNode.BuildMalClassList(malSetup.ClassList, MalPropertyTarget.Internal);

      // create connection node
      MalConnection malConnection = new MalConnection() { TypeId = plugInId, Active = true, Selected = true };
      malSetup.AddChild(malConnection);

      // load mal description file
      MalDescription malDesc;
      if (malSetup.LoadMalDescription(new DirectoryInfo(pathName), pathName, MalDescription.CalcPasswordFromCode(plugInId.Substring(0, 4)), malSetup.UiTabList, true, out malDesc, true))
      {
        malConnection.Name = malDesc.Caption;
        malConnection.MalDescription = malDesc;
        // save path name always in lower case letters !
        if (malDesc.AcquisitionFile != string.Empty)
        {
          malConnection.FileWithPathName = malDesc.FullPathName + malDesc.AcquisitionFile;
        }
        else
        {
          malConnection.FileWithPathName = string.Empty;
        }
        malConnection.Version = malDesc.Version;
        malConnection.WatchdogTimeout = malDesc.WatchdogTimeout;
        malConnection.UpdateOptionSettings();
        return true;
      }

      return false;
    }
    #endregion


    #region InitDriver

    /// <summary>
    /// Starts the kernel in three steps: write the settings file, register the five callback
    /// handlers, then initialize. Any nonzero kernel result, or any exception, ends in
    /// ThrowRtRuntimeException from the finally block. In every case the lock is released and the
    /// process working directory is restored first.
    /// </summary>
    public void InitDriver()
    {
      uint retval = 0;
      string currentDirectory = Directory.GetCurrentDirectory();

      try
      {
        //04.08 ipemotion kernel is accessible from web and windows schedule with several users in parallel
        if (!SafeAccess.Lock(5000))
        {
          // A lock that times out after 5000 ms is only traced, and initialization goes on without
          // it. The finally block still calls Unlock.
          IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Communication, "IO", "RtSettings-Lock");
        }

        string filename = ApplicationSettings.ApplicationDataPath + "RtSettings.xml";
        // Besides writing the file, this returns the remote mode that is actually usable. It falls
        // back to NoRemote when the network connection could not be made, so the switch below then
        // takes the local default branch.
        RemoteMode remoteMode = BuildRtSettingsFile(filename);

        // While the kernel starts, the working directory is the preferred subfolder if
        // RtKernel.dll exists there. The finally block restores the previous directory.
        if (File.Exists(ApplicationSettings.ApplicationPath + ApplicationSettings.PreferredSubFolder + Path.DirectorySeparatorChar + "RtKernel.dll"))
        {
          Directory.SetCurrentDirectory(ApplicationSettings.ApplicationPath + ApplicationSettings.PreferredSubFolder + Path.DirectorySeparatorChar);
        }

        // Callbacks must be registered before any init call. If registration fails, no init is
        // tried, and the nonzero code makes the finally block throw.
        retval = RtInitCallbacks(hardwareChangeCallbackHandler, messageCallbackHandler, limitCallbackHandler, hardwareStatusCallbackHandler, outputDataCallbackHandler);
        if (retval == 0)
        {
          //initialize kernel
          uint initFlags = 0;

          // The init flags are OR-combined bits. For example, debug mode plus the message trace
          // license gives 1 | 8 = 9.
          if (malSetup.DebugMode != 0)
          {
            initFlags |= 1;
          }

          // enable full functionality of the runtime kernel (necessary)
          if (IPEmotionLicense.InstrumentationAndControl)
          {
            initFlags |= 2;
          }
          if (IPEmotionLicense.Control)
          {
            initFlags |= KernelInitFlagRouter;
          }
          if (IPEmotionLicense.Climate)
          {
            // The climate license alone is not enough: bit 4 is set only when a refpropPath entry
            // is configured and not empty.
            string refpropPath = ApplicationSettings.GetEntry("Climate", "refpropPath", string.Empty);
            if (!string.IsNullOrEmpty(refpropPath))
            {
              initFlags |= 4;
            }
          }
          if (IPEmotionLicense.MessageTrace)
          {
            initFlags |= 8;
          }
          switch (remoteMode)
          {
            // If the pipe client fails, the error is logged and the raw data path is set back to
            // the local user directory. BuildRtSettingsFile may have pointed it at the network
            // drive, and the kernel is then started locally instead.
            case RemoteMode.PipeRemote:
              retval = RtInitRemoteClient(filename, initFlags, errorMessage, 500);
              if (retval != 0)
              {
                LogMessageHandler.AddMessage(MsgSink.All, DateTime.Now, MessageType.Error, Properties.Resources.REMOTE_CONNECTION_ERROR, ApplicationSettings.ApplicationName, new Guid("13DBA88F-7528-4440-B4EE-050585E5635D"));
                // try local runtime mode
                StorageGroup.rawDataPath = ApplicationSettings.GetUserDataDirectory("RawData");
                retval = RtInitDriver(filename, initFlags, errorMessage, 500);
              }
              break;
            case RemoteMode.IpRemote:
              ipemotionRtConnectionMode = RemoteMode.IpRemote;
              string ipAddress = ApplicationSettings.GetEntry("RemoteSettings", "IPAddress", "192.168.236.1");
              // GetAddressBytes returns the octets in network order, and BitConverter reads them
              // in machine byte order. On a little-endian machine, bytes 1, 2, 3, 4 become
              // 0x04030201.
              uint ipAddressLong = BitConverter.ToUInt32(IPAddress.Parse(ipAddress).GetAddressBytes(), 0);
              // A port setting that is not numeric or does not fit in 16 bits makes Convert throw.
              // The catch below then turns that into an init failure.
              ushort cmdPort = Convert.ToUInt16(ApplicationSettings.GetEntry("RemoteSettings", "IPPortCmd", "1234"));
              ushort eventPort = Convert.ToUInt16(ApplicationSettings.GetEntry("RemoteSettings", "IPPortEvent", "1235"));
              ushort onlinePort = Convert.ToUInt16(ApplicationSettings.GetEntry("RemoteSettings", "IPPortOnline", "1236"));

              retval = RtInitRemoteClientTCP(filename, ipAddressLong, cmdPort, eventPort, onlinePort, initFlags, errorMessage, 500);
              if (retval != 0)
              {
                LogMessageHandler.AddMessage(MsgSink.All, DateTime.Now, MessageType.Error, Properties.Resources.REMOTE_CONNECTION_ERROR, ApplicationSettings.ApplicationName, new Guid("13DBA88F-7528-4440-B4EE-050585E5635D"));
                // try local runtime mode
                retval = RtInitDriver(filename, initFlags, errorMessage, 500);
              }
              else
              {
                // The connected flag is set only when the TCP client itself started, not when the
                // local fallback is used.
                ipemotionRtConnected = true;
              }
              break;
            default:
              retval = RtInitDriver(filename, initFlags, errorMessage, 500);
              break;
          }
          initDriver = true;
        }
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "InitDriver: {0} ({1})", ex.ToString(), ex.StackTrace);
        // Any exception is recorded as a nonzero failure code so that the finally block raises the
        // runtime exception.
        retval = 0x80004005;
      }
      finally
      {
        // so ipemotion kernel can be accssed from serveral processes
        SafeAccess.Unlock();

        Directory.SetCurrentDirectory(currentDirectory);
        // The configuration is flagged for kernel re-initialization whether or not the start
        // succeeded.
        if (AcquisitionConfiguration != null)
        {
          AcquisitionConfiguration.RtInitNeeded = true;
        }
        if (retval != 0)
        {
          IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "InitDriver: 0x{0:X}", retval);
          ThrowRtRuntimeException(Properties.Resources.ERROR_INIT_ACQUISITION_KERNEL);
        }
      }
    }


    /// <summary>
    /// Builds the kernel settings document on top of the loaded Settings.MalFileName XML. It
    /// appends sections for directories, language, acquisition, storage, remote settings (when a
    /// valid mode is configured) and climate (when licensed), then saves the result to fileName.
    /// The remote section also connects the network drive, and a failed connection downgrades the
    /// returned mode to NoRemote. Load, parse and save errors are not caught here, except on the
    /// first save attempt, so they reach InitDriver's catch.
    /// </summary>
    private RemoteMode BuildRtSettingsFile(string fileName)
    {
      XmlDocument doc = new XmlDocument();
      doc.Load(Settings.MalFileName);
      // If the loaded document has no root element with this name, root is null and the first
      // AppendChild throws.
      XmlNode root = doc.SelectSingleNode("IPEmotionXmlFile");

      // directories
      XmlNode directories = doc.CreateNode(XmlNodeType.Element, "Directories", null);
      XmlNode node = doc.CreateNode(XmlNodeType.Element, "RawData", null);
      node.InnerText = ApplicationSettings.GetUserDataDirectory("RawData");
      // This sets the shared raw data path to the local directory. A successful pipe connection
      // further down replaces it with the network drive.
      StorageGroup.rawDataPath = node.InnerText;
      directories.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "Trace", null);
      node.InnerText = ApplicationSettings.GetApplicationDataDirectory("Trace");
      directories.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "Custom", null);
      node.InnerText = ApplicationSettings.GetUserDataDirectory("Custom");
      directories.AppendChild(node);
      root.AppendChild(directories);

      // language setting !
      XmlNode language = doc.CreateNode(XmlNodeType.Element, "LanguageSettings", null);
      node = doc.CreateNode(XmlNodeType.Element, "culture", null);
      node.InnerText = ApplicationSettings.ApplicationCulture;
      language.AppendChild(node);
      root.AppendChild(language);

      // acquisition settings !
      XmlNode acqSettings = doc.CreateNode(XmlNodeType.Element, "Acquisition", null);
      node = doc.CreateNode(XmlNodeType.Element, "TimeSyncMode", null);
      node.InnerText = ApplicationSettings.GetEntry("Acquisition", "TimeSyncMode", "0");
      acqSettings.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "NoValueTimeout", null);
      node.InnerText = ApplicationSettings.GetEntry("Acquisition", "NoValueTimeout", "0");
      acqSettings.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "TimeSyncRate", null);
      node.InnerText = ApplicationSettings.GetEntry("Acquisition", "TimeSyncRate", "1000");
      acqSettings.AppendChild(node);
      node = doc.CreateNode(XmlNodeType.Element, "ModeFlags", null);
      // ModeFlags is written as "1" only when error-free measurement chains are required at init,
      // and as "0" otherwise.
      if (Settings.ErrorFreeMeasurementChainAtInit == true)
      {
        node.InnerText = "1";
      }
      else
      {
        node.InnerText = "0";
      }
      acqSettings.AppendChild(node);

      // optional, process priority of ipemotion kernel  
      if (ApplicationSettings.HaseEntry("Acquisition", "ProcessPriority"))
      { 
          // Each optional acquisition entry is written only when the application settings contain
          // it. Otherwise the element is left out and the settings file carries no value for it.
          node = doc.CreateNode(XmlNodeType.Element, "ProcessPriority", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "ProcessPriority", "0");
          acqSettings.AppendChild(node);
      }

      // optional, thread priority of ipemotion kernel  
      if (ApplicationSettings.HaseEntry("Acquisition", "ThreadPriority"))
      { 
          node = doc.CreateNode(XmlNodeType.Element, "ThreadPriority", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "ThreadPriority", "0");
          acqSettings.AppendChild(node);
      }

      // optional, timeout for data processing of historian in ipemotion kernel
      if (ApplicationSettings.HaseEntry("Acquisition", "DataTimeout"))
      { 
          node = doc.CreateNode(XmlNodeType.Element, "DataTimeout", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "DataTimeout", "3000");
          acqSettings.AppendChild(node);
      }

      // optional, replay speed of ipemotion kernel
      if (ApplicationSettings.HaseEntry("Acquisition", "ReplaySpeed"))
      {
          node = doc.CreateNode(XmlNodeType.Element, "ReplaySpeed", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "ReplaySpeed", "1.0");
          acqSettings.AppendChild(node);
      }
      // optional, replay speed factor of ipemotion kernel
      if (ApplicationSettings.HaseEntry("Acquisition", "ReplayFactor"))
      {
          node = doc.CreateNode(XmlNodeType.Element, "ReplayFactor", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "ReplayFactor", "1.0");
          acqSettings.AppendChild(node);
      }
      // optional, load setting for rainflow algorithm
      if (ApplicationSettings.HaseEntry("Acquisition", "RainflowAlgorithm"))
      {
          node = doc.CreateNode(XmlNodeType.Element, "RainflowAlgorithm", null);
          node.InnerText = ApplicationSettings.GetEntry("Acquisition", "RainflowAlgorithm", "0");
          acqSettings.AppendChild(node);
      }
      root.AppendChild(acqSettings);

      // storage settings !
      XmlNode storageSettings = doc.CreateNode(XmlNodeType.Element, "Storage", null);
      //file size in bytes !
      node = doc.CreateNode(XmlNodeType.Element, "MaxFileSize", null);
      node.InnerText = ApplicationSettings.GetEntry("Storage", "MaxFileSize", "104857600"); 
      storageSettings.AppendChild(node);
      root.AppendChild(storageSettings);

      // remote settings !
      RemoteMode remoteMode = RemoteMode.NoRemote;
      // Remote settings are used only when the group exists and its RemoteMode text parses as a
      // RemoteMode name. An unparsable value means no RemoteSettings section is written.
      bool hasRemoteSettings = ApplicationSettings.HasGroup("RemoteSettings");
      if (hasRemoteSettings == true)
      {
        // get remote mode !
        string remoteModeString = ApplicationSettings.GetEntry("RemoteSettings", "RemoteMode", "PipeRemote");
        if (Enum.TryParse(remoteModeString, out remoteMode) == false)
        {
          hasRemoteSettings = false;
        }
      }

      if (hasRemoteSettings == true)
      {
        string server = ApplicationSettings.GetEntry("RemoteSettings", "ServerName", string.Empty);
        XmlNode remoteSettings = doc.CreateNode(XmlNodeType.Element, "RemoteSettings", null);
        node = doc.CreateNode(XmlNodeType.Element, "ServerName", null);
        node.InnerText = server;
        remoteSettings.AppendChild(node);
        node = doc.CreateNode(XmlNodeType.Element, "NetworkDrive", null);
        string networkDrive = ApplicationSettings.GetEntry("RemoteSettings", "NetworkDrive", string.Empty);
        node.InnerText = networkDrive;
        remoteSettings.AppendChild(node);
        // This node is the last one assigned before the switch, so node.InnerText below is the
        // connect timeout in milliseconds. Assigning node again in between would change the
        // timeout passed to the connect calls.
        node = doc.CreateNode(XmlNodeType.Element, "ConnectTimeout", null);
        node.InnerText = ApplicationSettings.GetEntry("RemoteSettings", "ConnectTimeout", "10000");
        remoteSettings.AppendChild(node);
        root.AppendChild(remoteSettings);
        // try to log on the network ...
        switch (remoteMode)
        {
          case RemoteMode.PipeRemote:
            // The remote name is a UNC share built from the server and share settings. For
            // example, server "srv" with RemoteName "data" gives \\srv\data.
            string remoteNamePipe = @"\\" + server + @"\" + ApplicationSettings.GetEntry("RemoteSettings", "RemoteName", string.Empty);
            // A non-numeric timeout makes Convert.ToUInt32 throw, and that exception propagates to
            // InitDriver.
            bool remoteConnected = RemoteConnect(networkDrive, remoteNamePipe, Convert.ToUInt32(node.InnerText));
            if (remoteConnected == true)
            {
              //PipeRemote: initialize path variable for reading raw data (acquisition kernel) and for reading and writing xml files
              StorageGroup.rawDataPath = networkDrive + "RawData" + Path.DirectorySeparatorChar;
            }
            else
            {
              // On failure the mode drops to NoRemote, so InitDriver goes straight to a local
              // start. The raw data path stays local.
              remoteMode = RemoteMode.NoRemote;
              LogMessageHandler.AddMessage(MsgSink.All, DateTime.Now, MessageType.Error, Properties.Resources.REMOTE_CONNECTION_ERROR, ApplicationSettings.ApplicationName, new Guid("13DBA88F-7528-4440-B4EE-050585E5635D"));
            }
            break;
          case RemoteMode.IpRemote:
            string ipAddress = ApplicationSettings.GetEntry("RemoteSettings", "IPAddress", string.Empty);
            string remoteNameIp = @"\\" + server + @"\" + ApplicationSettings.GetEntry("RemoteSettings", "RemoteName", string.Empty);
            // The drive mapping is attempted only when the configured IP address answers a ping. A
            // failed ping logs an error and disables remote mode.
            if (NetworkHelper.PingAddress(ipAddress) == true)
            {
              remoteConnected = RemoteConnectTCP(networkDrive, remoteNameIp, Convert.ToUInt32(node.InnerText));
              if (remoteConnected == false)
              {
                // A failed drive check here disables remote mode without adding a log message.
                remoteMode = RemoteMode.NoRemote;
              }
            }
            else
            {
              remoteMode = RemoteMode.NoRemote;
              LogMessageHandler.AddMessage(MsgSink.All, DateTime.Now, MessageType.Error, Properties.Resources.REMOTE_CONNECTION_ERROR, ApplicationSettings.ApplicationName, new Guid("13DBA88F-7528-4440-B4EE-050585E5635D"));
            }
            break;
          default:
            // RemoteMode.NoRemote
            break;
        }
      }

      // climate !
      if (IPEmotionLicense.Climate)
      {
        // The climate section is written whenever the license is present, even with an empty path.
        // InitDriver sets its climate init flag only for a non-empty path.
        XmlNode remoteSettings = doc.CreateNode(XmlNodeType.Element, "Climate", null);
        node = doc.CreateNode(XmlNodeType.Element, "refpropPath", null);
        node.InnerText = ApplicationSettings.GetEntry("Climate", "refpropPath", string.Empty);
        remoteSettings.AppendChild(node);
        root.AppendChild(remoteSettings);
      }

      // Saving is retried once after deleting any existing file. If the second save fails too, its
      // exception propagates to InitDriver.
      try
      {
        //super save !
        doc.Save(fileName);
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "SaveRtSettings: {0}", ex.ToString());
        if (File.Exists(fileName) == true)
        {
          File.Delete(fileName);
        }
        //try ones again to handle ... Workaround for invalid antivirus-handling
        doc.Save(fileName);
      }
      return remoteMode;
    }

    /// <summary>
    /// Maps driveName to remoteName and returns true once the mapping exists. If the drive is
    /// already mapped to exactly remoteName, the existing mapping is reused. Otherwise adding the
    /// connection is retried about once a second until connectTimeout milliseconds have passed. Any
    /// exception is traced and gives false.
    /// </summary>
    private bool RemoteConnect(string driveName, string remoteName, uint connectTimeout)
    {
      try
      {
        // A trailing separator is removed, so "Z:\" becomes "Z:" for the local-name lookup and the
        // mapping.
        if (driveName.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
          driveName = driveName.Remove(driveName.Length - 1);
        }
        //Check if drive, path is already defined ......
        uint guiCnt = 1000;
        StringBuilder strBuff = new StringBuilder(1000);
        // A zero result means the local name is already connected, and the buffer then holds its
        // remote name.
        int ret = WNetGetConnectionA(driveName, strBuff, ref guiCnt);

        if (ret == 0)
        {
          // The comparison is case-sensitive, so a mapping that differs only in case is treated as
          // a different target and mapped again.
          if (string.Compare(strBuff.ToString(), remoteName) == 0)
          {
            // already connected !!!!!
            return true;
          }
          IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "RemoteConnect-Get: {0}", strBuff); 
        }
        // ..... then redefine.
        // get timeout .......
        DateTime startTime = DateTime.Now;
        structNetResource stRes = new structNetResource();
        stRes.iType = 1;
        stRes.sRemoteName = remoteName;
        stRes.sLocalName = driveName;
        stRes.sComment = string.Empty;
        stRes.sProvider = null;
        // The credentials are read from the remote settings group. Empty defaults are passed when
        // none are configured.
        string username = ApplicationSettings.GetEntry("RemoteSettings", "UserName", string.Empty);
        string password = ApplicationSettings.GetEntry("RemoteSettings", "UserPassword", string.Empty);
        int resultCode = 0;
        TimeSpan diffTime;
        do
        {
          //if drive not defined, define drive and path
          int iRet = WNetAddConnection2A(ref stRes, password, username, 4);
          // Each attempt calls WNetAddConnection2A. Success returns at once, and there is no sleep
          // after a successful call.
          if (iRet == 0)
          {
            return true;
          }

          // Only a change in the error code is traced, so a repeated identical failure is logged
          // once.
          if (iRet != resultCode)
          {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "RemoteConnect-Add: {0}", iRet);
            resultCode = iRet;
          }

          // wait 1 second before next try !
          Thread.Sleep(1000);
          // The do-while makes at least one attempt even with a zero timeout. For example, a 10000
          // ms timeout gives roughly ten attempts, fewer if the calls themselves take time.
          diffTime = DateTime.Now - startTime;
        } while (diffTime.TotalMilliseconds < connectTimeout);
        return false;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "RemoteConnect: {0}", ex.ToString());
        return false;
      }
    }

    /// <summary>
    /// Removes a trailing separator from driveName and asks whether that drive is already mapped to
    /// remoteName, returning true on an exact match. An exception during these steps is traced and
    /// gives false.
    /// </summary>
    private bool RemoteConnectTCP(string driveName, string remoteName, uint connectTimeout)
    {
      bool retVal;

      try
      {
        if (driveName.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
          driveName = driveName.Remove(driveName.Length - 1);
        }
        uint guiCnt = 1000;
        StringBuilder strBuff = new StringBuilder(1000);
        int ret = WNetGetConnectionA(driveName, strBuff, ref guiCnt);
        if (ret == 0)
        {
          if (string.Compare(strBuff.ToString(), remoteName) == 0)
          {
            return true;
          }
          IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "RemoteConnect-Get: {0}", strBuff);
        }

        structNetResource stRes = new structNetResource();
        stRes.iType = 1;
        stRes.sRemoteName = remoteName;
        stRes.sLocalName = driveName;
        stRes.sComment = string.Empty;
        stRes.sProvider = null;
        string username = ApplicationSettings.GetEntry("RemoteSettings", "UserName", string.Empty);
        string password = ApplicationSettings.GetEntry("RemoteSettings", "UserPassword", string.Empty);
        retVal = true;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "RemoteConnectTCP: {0}", ex.ToString());
        retVal = false;
      }
      return retVal;
    }

    #endregion


    #region ExitDriver

    /// <summary>
    /// Releases the configuration first and then shuts down the kernel. If ExitConfiguration
    /// throws, the kernel exit call is skipped and initDriver keeps its value.
    /// </summary>
    public void ExitDriver()
    {
      uint retval = 0;
      try
      {
        ExitConfiguration();
        retval = RtExitDriver(errorMessage, 500);
        // The flag is cleared even when the kernel returns a nonzero code. That code still raises
        // the exit exception below.
        initDriver = false;
      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "ExitDriver: {0} ({1})", ex.ToString(), ex.StackTrace);
        retval = 0x80004005;
      }
      finally
      {
        if (retval != 0)
        {
          ThrowRtRuntimeException(Properties.Resources.ERROR_EXIT_ACQUISITION_KERNEL);
        }
      }
    }
    #endregion


    #region Runtime Simulation

    /// <summary>
    /// Passes 1 to the kernel when enable is true and 0 when it is false. A nonzero kernel result
    /// or an exception is raised as a kernel access error.
    /// </summary>
    public void SetSimulationMode(bool enable)
    {
      uint retval = 0;

      try
      {

        ushort enableValue = enable ? (ushort)1 : (ushort)0;
        retval = RtSetHardwareMode(enableValue, errorMessage, 500);

      }
      catch (Exception ex)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Communication, "SYSTEM", "SetSimulationMode: {0} ({1})", ex.ToString(), ex.StackTrace);
        retval = 0x80004005;
      }
      finally
      {
        if (retval != 0)
        {
          ThrowRtRuntimeException(Properties.Resources.ERROR_RT_KERNEL_ACCESS);
        }
      }
    }

    #endregion

  }
}
