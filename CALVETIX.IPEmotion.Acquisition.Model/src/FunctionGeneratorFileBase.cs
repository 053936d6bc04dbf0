/*
 * Base for function generators whose signal comes from a file. It fixes the signal type to File
 * and leaves preparing the acquisition file to subclasses. Through firstInitOrNewFile it tracks
 * whether that file needs preparing again. The flag starts true and is set again when the output
 * channel id changes while a configuration exists, or when the output channel reports a change
 * other than a status change.
 */
using System;

using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Project.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.License;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public abstract class FunctionGeneratorFileBase : FunctionGenerator
  {
    #region CONSTRUCTOR

    protected FunctionGeneratorFileBase()
    {
    }

    #endregion

    #region ABSTRACT

    public abstract void PrepareAcquisitionFile();

    #endregion

    #region VIRTUALS

    public override void InitAfterLoad()
    {
      SetStatusMessages(null);
      base.InitAfterLoad();
    }

    public override FunctionGeneratorSignalType SignalType
    {
      get { return FunctionGeneratorSignalType.File; }
    }

    public override string SignalTypeString
    {
      get { return Properties.Resources.FGEN_FILE; }
    }
    #endregion

    #region EVENTS TRIGGERING / WORKER METHODS

    
    protected override void OnOutputChannelChanged(object sender, AcquisitionNodeChangedEventArgs e)
    {
      base.OnOutputChannelChanged(sender, e);

      // A change carrying StatusChanged does not set the flag, so status-only updates are not
      // treated as a new file.
      if ((e.ExecutedActions & (ConfigurationActions.StatusChanged)) != ConfigurationActions.StatusChanged)
        firstInitOrNewFile = true;
    }

    #endregion

    #region PROTECTED VARIABLES

    protected bool firstInitOrNewFile = true;
    protected String binaryFileName = String.Empty;

    #endregion

    #region WRAPPED COMMON MAPL ACQUISITION FUNCTION CLASS PARAMETERS

    public override int OutputChannelId
    {
      get
      {
        return base.OutputChannelId;
      }
      set
      {
        if (value == OutputChannelId)
          return;

        base.OutputChannelId = value;

        // Without a configuration the new id is still stored, but the flag is left as it is.
        if (Configuration == null)
          return;

        firstInitOrNewFile = true;
      }
    }

    #endregion
  }
}
