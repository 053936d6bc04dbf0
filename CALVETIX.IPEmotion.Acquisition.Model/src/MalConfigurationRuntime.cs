/*
 * Runtime side of the configuration node. It checks a loaded setup's model version against the
 * installed driver and forwards detect, init, reset, sync, acquisition, offset, exit, check,
 * cross-reference, support-file and license calls to the driver's extension object. It also
 * supplies the property table and the VBScript text used when commands are recorded. InitAfterLoad
 * runs CheckVersion before the base load, then stamps the driver's version. Each forwarding method
 * tests malNodeExtension against one interface generation and traces any exception instead of
 * rethrowing it. HierarchieToScriptCode gives the object path that CommandToVBScriptCode puts in
 * front of each recorded call.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public partial class MalConfiguration
  {
    #region MAL-Extension

    public override void InitAfterLoad()
    {
      // The check must run before the base load with the file's version; afterwards the stored
      // version is overwritten with the driver's, so a later save carries the installed version.
      CheckVersion(GetAttribute("versionModel", string.Empty).ToString());
      base.InitAfterLoad();
      // Without a connection the version read from the file stays in the attribute unchanged.
      if (MalConnection != null)
      {
        SetAttribute("versionModel", MalConnection.VersionModel);
      }
    }

    /// <summary>
    /// Compares the stored model version with the driver's: a newer major, minor or private part
    /// throws, or only logs when newer files are allowed. An older part logs and stops. Equal
    /// strings, a configuration without systems, or an unparsable version skip the check.
    /// </summary>
    private void CheckVersion(string versionModel)
    {
      // With no connection there is no driver version to compare against, so any stored version is
      // accepted.
      if (MalConnection == null)
      {
        return;
      }

      // The comparison uses the connection's VersionModelCheck, while the exception text and the
      // stamp in InitAfterLoad use VersionModel; these are two separate connection properties.
      string versionModelFromMAL = MalConnection.VersionModelCheck;
      // String.Compare with no options is case-sensitive and culture-sensitive, so only an exact
      // textual match skips the parsing below.
      if (String.Compare(versionModel, versionModelFromMAL) == 0)
      {
        return;
      }
      else if (MalSystemArray.Count < 1)
      {
        // A configuration with no systems is not checked, so any version difference is accepted
        // for it.
        return;
      }
      #region MOD_2018-10-04_458681_Acquisition_version_check
      // Parsing is reached only after the cheaper checks have passed; if either string does not
      // parse, the check ends without a message or exception.
      MalVersion malVersion = new MalVersion(versionModel);
      if (!malVersion.Valid)
      {
        return;
      }

      MalVersion malVersionMAL = new MalVersion(versionModelFromMAL);
      if (!malVersionMAL.Valid)
      {
        return;
      }

      // Compare Version:
      // V1.4.0
      // V1.2.0
      //   +..
      //     ^-> check
      if (malVersion.VersionMajor > malVersionMAL.VersionMajor)
      { // not forward compatible
        // The exception is built in both branches: it is thrown when newer files are refused, and
        // otherwise only supplies the minimum-version text for the log message. Its arguments are
        // the driver caption, the driver's model version and the file's version.
        IncompatibleMalVersionException ex = new IncompatibleMalVersionException (
          MalConnection.MalDescription.Caption, MalConnection.VersionModel, versionModel);

        // A global setting decides whether a newer file stops the load or is only reported. When
        // it is allowed, execution continues past this block, so the minor and private parts are
        // still compared and may add further messages.
        if (CALVETIX.IPEmotion.Base.Settings.AllowFilesOfNewerVersions == true)
        {
          LogMessageHandler.AddMessage (MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
            String.Format("{0}\r\n{1}", ex.GetMinimumRequiredVersionInfoLocal(), Properties.Resources.NEWER_VERSION),
            ApplicationSettings.ApplicationName, new Guid("10BA5C9A-9124-447D-B182-AEA04A7E82B6"));
        }
        else
        {
          // Leaves InitAfterLoad, or ImportSystemFromIsf, which passes this exception type through
          // unchanged.
          throw ex;
        }
      }

      // V 1.2.0
      // V 1.4.0
      //    +..
      //     ^-> check
      if (malVersion.VersionMajor < malVersionMAL.VersionMajor)
      {  // forward compatible
        LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
          String.Format(Properties.Resources.PLUGIN_OLDER_VERSION, malVersion.DisplayName), this.Name, new Guid("748FFC22-8DFB-43C3-A8DC-1F94B9CBDEED"));
        // An older major part ends the check, so the minor and private parts of an older file are
        // never compared.
        return;
      }
      // V1.2.0
      // V1.4.0
      //  +.
      //   ^-> check
      if (malVersion.VersionMinor > malVersionMAL.VersionMinor)
      { // not forward compatible
        // Reached when the major parts are equal, or when the file's major part is newer and newer
        // files are allowed. Example: file 1.4.0 against driver 1.2.0 has equal majors, and 4 > 2
        // lands here.
        IncompatibleMalVersionException ex = new IncompatibleMalVersionException(
          MalConnection.MalDescription.Caption, MalConnection.VersionModel, versionModel);

        if (CALVETIX.IPEmotion.Base.Settings.AllowFilesOfNewerVersions == true)
        {
          LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
            String.Format("{0}\r\n{1}", ex.GetMinimumRequiredVersionInfoLocal(), Properties.Resources.NEWER_VERSION),
            ApplicationSettings.ApplicationName, new Guid("10BA5C9A-9124-447D-B182-AEA04A7E82B6"));
        }
        else
        {
          throw ex;
        }
      }
      // V 1.4.0
      // V 1.2.0
      //   +.
      //    ^-> check
      if (malVersion.VersionMinor < malVersionMAL.VersionMinor)
      {  // forward compatible
        LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
          String.Format(Properties.Resources.PLUGIN_OLDER_VERSION, malVersion.DisplayName), this.Name, new Guid("748FFC22-8DFB-43C3-A8DC-1F94B9CBDEED"));
        // Example: file 1.2.0 against driver 1.4.0 has equal majors, and 2 < 4 logs the
        // older-version message and stops here.
        return;
      }

      // V1.2.0
      // V1.2.1
      //    ^-> check
      if (malVersion.VersionPrivate > malVersionMAL.VersionPrivate)
      { // not forward compatible
        // Reached only when the major and minor parts are equal, or a newer part was allowed. A
        // newer private part is treated like a newer major or minor part.
        IncompatibleMalVersionException ex = new IncompatibleMalVersionException(
          MalConnection.MalDescription.Caption, MalConnection.VersionModel, versionModel);

        if (CALVETIX.IPEmotion.Base.Settings.AllowFilesOfNewerVersions == true)
        {
          LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
            String.Format("{0}\r\n{1}", ex.GetMinimumRequiredVersionInfoLocal(), Properties.Resources.NEWER_VERSION),
            ApplicationSettings.ApplicationName, new Guid("10BA5C9A-9124-447D-B182-AEA04A7E82B6"));
        }
        else
        {
          throw ex;
        }
      }
      // V1.2.1
      // V1.2.0  no warning, (private)
      if (malVersion.VersionPrivate < malVersionMAL.VersionPrivate
          && malVersionMAL.VersionPrivate < 99)
      {  // forward compatible
        // A driver private part of 99 or more suppresses this message. Example: file private 3
        // against driver 5 logs it; against driver 99 nothing is logged. No return follows, since
        // this is the last comparison.
        LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, DateTime.Now, MessageType.Error,
          String.Format(Properties.Resources.PLUGIN_OLDER_VERSION, malVersion.DisplayName), this.Name, new Guid("748FFC22-8DFB-43C3-A8DC-1F94B9CBDEED"));
      }
      #endregion MOD_2018-10-04_458681_Acquisition_version_check
    }

    #region PreDetectHardware
    /// <summary>
    /// Each lifecycle hook below calls the driver extension only if it implements the interface
    /// version that declares the hook. Extension exceptions are traced and swallowed so the
    /// lifecycle goes on for the other configurations.
    /// </summary>
    public void PreDetectHardware()
    {
      // Only this hook requires the V2 interface. The post-detect, init, reset, sync and
      // acquisition hooks need only the base IMalConfigurationExtension, so an extension that
      // implements just the base interface receives those but not this one.
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV2))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV2)malNodeExtension).PreDetectHardware();
      }
      catch (Exception e)
      {
        // The full exception text, including its stack trace, goes to the trace under the
        // ACQUISITION category, tagged with this configuration's name.
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreDetectHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreDetectHardware

    #region PostDetectHardware
    /// <summary>
    /// Gated on the base interface, unlike PreDetectHardware, so this can run for an extension that
    /// never received the pre-detect call.
    /// </summary>
    public void PostDetectHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostDetectHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostDetectHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostDetectHardware

    #region PreInitHardware
    /// <summary>
    /// The pre and post calls are independent; nothing here checks that a post hook follows its pre
    /// hook or that the hooks run in any order.
    /// </summary>
    public void PreInitHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PreInitHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreInitHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreInitHardware

    #region PostInitHardware
    /// <summary>
    /// A failure inside PreInitHardware does not prevent this call, because each hook swallows and
    /// traces its own exception.
    /// </summary>
    public void PostInitHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostInitHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostInitHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostInitHardware

    #region PreResetardware
    /// <summary>
    /// The is-test before the cast makes an extension of the wrong type a silent no-op rather than
    /// an invalid cast.
    /// </summary>
    public void PreResetHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PreResetHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreResetHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreResetHardware

    #region PostResetHardware
    public void PostResetHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostResetHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostResetHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostResetHardware

    #region PreSyncHardware
    /// <summary>
    /// Uses the same base-interface gate and trace pattern as the init and reset hooks.
    /// </summary>
    public void PreSyncHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PreSyncHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreSyncHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreSyncHardware

    #region PostSyncHardware
    public void PostSyncHardware()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostSyncHardware();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostSyncHardware-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostSyncHardware

    #region CheckConfiguration

    public override void CheckConfiguration()
    {
      // The base check runs first and runs whatever the extension is; exceptions from it are not
      // caught here, unlike the extension's.
      base.CheckConfiguration();

      // Requires V4, the same generation that BuildChannelCrossReference needs.
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV4))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV4)malNodeExtension).CheckConfiguration();
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: CheckConfiguration-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion CheckConfiguration

    #region CallExtensionFunction

    /// <summary>
    /// Generic form of the hooks: calls the function only when the extension is a T1. The function
    /// name is used only in the trace text.
    /// </summary>
    public void CallExtensionFunction<T1, T2>(Action<T1, T2> function, T2 arg1, string functionName) where T1 : class
    {
      // Both the is-test and the as-cast use T1, so the function never receives a null extension
      // from this method. Example: T1 = IMalConfigurationExtensionV5 with a lambda that calls
      // PreRunOffsetAdjust behaves like PreRunOffsetAdjust below, apart from the trace text.
      if (malNodeExtension == null
        || !(malNodeExtension is T1))
      {
        return;
      }

      try
      {
        // The extension is passed as the function's first argument, and arg1 is forwarded
        // unchanged as the second.
        function((malNodeExtension as T1), arg1);
      }
      catch (Exception e)
      {
        // The caller's functionName takes the place of the fixed hook name that the other methods
        // write into the trace.
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: {0}-{1}: {2}", functionName, this.Name, e.ToString());
      }
    }
    #endregion CallExtensionFunction

    #region PreExitConfiguration
    /// <summary>
    /// Both exit hooks require the V3 interface.
    /// </summary>
    public void PreExitConfiguration()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV3))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV3)malNodeExtension).PreExitConfiguration();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreExitConfiguration-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreExitConfiguration

    #region PostExitConfiguration
    public void PostExitConfiguration()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV3))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV3)malNodeExtension).PostExitConfiguration();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostExitConfiguration-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostExitConfiguration

    #region PreStartAcquisition
    /// <summary>
    /// Start and stop acquisition hooks use the base interface, like the hardware hooks.
    /// </summary>
    public void PreStartAcquisition()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PreStartAcquisition();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreStartAcquistion-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreStartAcquisition

    #region PostStartAcquisition
    public void PostStartAcquisition()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostStartAcquisition();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostStartAcquisition-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostStartAcquisition

    #region PreStopAcquisition
    public void PreStopAcquisition()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PreStopAcquisition();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreStopAcquistion-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreStopAcquisition

    #region PostStopAcquisition
    public void PostStopAcquisition()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtension))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtension)malNodeExtension).PostStopAcquisition();
      }
      catch (Exception e)
      {
        IpeTrace.Trace (IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostStopAcquisition-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostStopAcquisition

    #region PreRunOffsetAdjust
    /// <summary>
    /// The offset-adjust hooks require V5. The channel list is passed as given, without being
    /// filtered by configuration.
    /// </summary>
    public void PreRunOffsetAdjust(IList<IMalChannelOffsetAdjustExtension> channels)
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV5))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV5)malNodeExtension).PreRunOffsetAdjust(channels);
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PreRunOffsetAdjust-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PreRunOffsetAdjust

    #region PostOffsetAdjust
    public void PostRunOffsetAdjust(IList<IMalChannelOffsetAdjustExtension> channels)
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV5))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV5)malNodeExtension).PostRunOffsetAdjust(channels);
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PostRunOffsetAdjust-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PostOffsetAdjust

    #region BuildChannelCrossReference
    public override void BuildChannelCrossReference(List<ChannelCrossReference> channelCrossReferenceList)
    {
      // The base implementation runs on the same list first, before the extension sees any entry.
      base.BuildChannelCrossReference(channelCrossReferenceList);

      // Without a V4 extension, only the base contribution to the cross references remains.
      if (malNodeExtension == null 
        || !(malNodeExtension is IMalConfigurationExtensionV4))
      {
        return;
      }

      try
      {
        foreach (ChannelCrossReference channelCrossReference in
          channelCrossReferenceList)
        {
          // Only references whose source channel belongs to this configuration go to this
          // extension. One failing reference stops the rest, since the catch encloses the whole
          // loop.
          if (channelCrossReference.SourceChannel.MalConfiguration == this)
          {
            ((IMalConfigurationExtensionV4)malNodeExtension).BuildCrossReference(channelCrossReference.SourceChannel,
              channelCrossReference);
          }
        }
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: BuildChannelCrossReference-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion BuildChannelCrossReference

    #region PrepareSupportFile

    /// <summary>
    /// Requires the V6 interface.
    /// </summary>
    public void PrepareSupportFile ()
    {
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV6))
      {
        return;
      }

      try
      {
        ((IMalConfigurationExtensionV6)malNodeExtension).PrepareSupportFile();
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: PrepareSupportFile-{0}: {1}", this.Name, e.ToString());
      }
    }
    #endregion PrepareSupportFile

    #region AssignLicenseKeys

    /// <summary>
    /// Returns null when there is no suitable extension or it throws, so null cannot tell failure
    /// from an extension's own null result.
    /// </summary>
    public string AssignLicenseKeys (List<string> licenseKeyList)
    {
      // Requires the V7 interface.
      if (malNodeExtension == null
        || !(malNodeExtension is IMalConfigurationExtensionV7))
      {
        return null;
      }

      try
      {
        // Both the key list and the extension's result pass through unchanged.
        return ((IMalConfigurationExtensionV7)malNodeExtension).AssignLicenseKeys (licenseKeyList);
      }
      catch (Exception e)
      {
        IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.UserMessage, "ACQUISITION", "MalConfiguration: AssignLicenseKeys-{0}: {1}", this.Name, e.ToString());
      }

      return null;
    }
    #endregion AssignLicenseKeys

    #region CommandList
    /// <summary>
    /// Built once and shared by all instances, from the base properties of the first instance that
    /// asks.
    /// </summary>
    static Dictionary<string, string> commands;
    /// <summary>
    /// The flag, not a null test on commands, marks the table as built. It is set only after all
    /// entries have been added.
    /// </summary>
    static bool commandListInited = false;
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // The copy constructor gives a separate dictionary, so the entries added below do not
          // change the one returned by the base.
          commands = new Dictionary<string, string>(base.KnownProperties);
          // Indexer assignment overwrites a key the base may already have, where Add would throw
          // on a duplicate.
          commands["name"] = string.Empty;
          commands[PARAMETER_SAMPLE_RATE] = string.Empty;
          commandListInited = true;
        }
        // Every instance returns the same dictionary object, so a change made through one
        // configuration is visible through all of them.
        return commands;
      }
    }
    #endregion CommandList

    #region RecordCommand
    #region HierarchieToScriptCode
    public override string HierarchieToScriptCode()
    {
      string hierarchieResult = string.Empty;
      // A configuration with no parent has no script path and yields an empty string.
      IParamObject parentLocal = Parent;
      if (parentLocal != null)
      {
        int index = parentLocal.GetChildIndex(this);
        switch (ScriptRecorder.Language)
        {
          case ScriptLanguage.VBScript:
            hierarchieResult = parentLocal.HierarchieToScriptCode();
            // Example: a parent path "Ws.Hw" with index 2 gives "Ws.Hw.MalConfigurations.Item(2)".
            if (hierarchieResult.Length > 0)
            {
              // Appends a zero-based child index. Only VBScript has a path; other languages, and a
              // parent without a path, give an empty string.
              hierarchieResult += ".MalConfigurations.Item(" + index + ')';
            }
            break;
          default:
            break;
        }
      }
      return hierarchieResult;
    }

    public override string MalNodeHierarchieToScriptCode()
    {
      // For this class, the MAL-node form of the path is the same as the plain hierarchy path.
      return HierarchieToScriptCode();
    }
    #endregion HierarchieToScriptCode
    #region CommandToVBScriptCode
    /// <summary>
    /// Turns one recorded command into a single VBScript line, with hier as the object path in
    /// front of the call. Each case casts parameter[0] to the type its recording site passes: a
    /// template for AddSystem, a system for DeleteSubSystem, and a string for ImportSystemFromIsf.
    /// </summary>
    [ToBeDone("DEV", "DEV", "DeleteSystem aktivieren wenn in COM-Schnittstelle vorhanden.")]
    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      // Unknown commands give an empty string.
      string resultCode = string.Empty;
      switch (command)
      {
        case "AddSystem":
          // Example: hier "P" and a template whose type name is "X" give Set x = P.AddSystem("X"),
          // which replays through the AddSystem(string) overload.
          resultCode = "Set x = " + hier + ".AddSystem(\"" + ((MalTemplate)parameter[0]).TypeName
            + "\")";
          break;
        case "DeleteSubSystem":
          // The argument is the system's own script path, written unquoted so it evaluates to the
          // object.
          resultCode = "Call " + hier + ".DeleteSystem(" + ((MalSystem)parameter[0]).HierarchieToScriptCode() + ")";
          break;
        #region MOD_2021-08-04_ipe532_20210721_General_subsystem_for_workspaces
        case "ImportSystemFromIsf":
          // The file path is inserted without escaping; a quote in it breaks the script line.
          resultCode = "Set x = " + hier + ".ImportSystemFromIsf(\"" + (string)parameter[0] + "\")";
          break;
        #endregion
        default:
          break;
      }

      return resultCode;
    }
    #endregion CommandToVBScriptCode
    #endregion RecordCommand
    #endregion MAL-Extension
  }
}
