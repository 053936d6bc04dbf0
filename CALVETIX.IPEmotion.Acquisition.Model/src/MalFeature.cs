/*
 * Marks a feature node of type NODE_TYPE_MAL_FEATURE whose writable fields are decided by its
 * template. A field is read-only only when the template lists it and flags it. Its known-property
 * list is an unchanged copy of the base list, built on first read and then kept. Script recording
 * passes straight to the base.
 */
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public class MalFeature : MalNode
  {
    /// <summary>
    /// Both fields are static, so all features share one dictionary, which stays null until
    /// KnownProperties is first read.
    /// </summary>
    static Dictionary<string, string> commands;
    static bool commandListInited = false;

    public MalFeature()
      : base()
    {
    }

    public MalFeature(IDServer idServer)
      : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_FEATURE;
      }
    }

    public override bool IsReadOnlyMember(string fieldName)
    {
      // Without a template, or with a field the template does not list, every member can be
      // written.
      if (malTemplate == null)
        return false;

      MalMember member = malTemplate.FindMember(fieldName);
      if (member == null)
        return false;

      // The base class's read-only rule is not consulted here.
      return member.ReadOnly;
    }

    #region KnownProperties, Recording
    public override Dictionary<string, string> KnownProperties
    {
      get
      {
        if (!commandListInited)
        {
          // The dictionary is copied from the base list once and then shared by all features.
          commands = new Dictionary<string, string>(base.KnownProperties);


          commandListInited = true;
        }
        return commands;
      }
    }

    /// <summary>
    /// Feature nodes add no path segment of their own to recorded scripts.
    /// </summary>
    public override string HierarchieToScriptCode()
    {
      return base.HierarchieToScriptCode();
    }

    protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
    {
      return base.CommandToVBScriptCode(command, parameter, hier);
    }
    #endregion KnownProperties, Recording
  }
}
