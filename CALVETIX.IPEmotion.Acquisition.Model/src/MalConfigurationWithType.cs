/*
 * Basic identity of the configuration node: its constructors, its fixed node type and group, its
 * paste rule, its driver connection and its system count. Setting MalConnection links the node to
 * a driver by assigning that driver's main template, which CanAddSystem and the import code
 * consult later.
 */
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  public partial class MalConfiguration : MalNode, IMalConfigurationEx
  {
    #region default
    public MalConfiguration()
    {
    }

    public MalConfiguration(IDServer idServer)
      : base(idServer)
    {
    }

    public override AcquisitionNodeType AcquisitionNodeType
    {
      get
      {
        return AcquisitionNodeType.NODE_TYPE_MAL_CONFIGURATION;
      }
    }

    public override AcquisitionNodeGroups AcquisitionNodeGroup
    {
      get { return AcquisitionNodeGroups.MalConfiguration; }
    }

    public override bool CanPaste (GroupType group)
    {
      // Anything the base accepts is accepted; a MalNode group is accepted as well.
      if (base.CanPaste (group))
      {
        return true;
      }

      // Project groups can be pasted here in addition to what the base allows.
      return group == GroupType.MalNode ? true : false;
    }


    #endregion default

    #region MalConnection
    public MalConnection MalConnection
    {
      get
      {
        return malConnection;
      }
      set
      {
        // The template is reassigned only when the connection actually changes; setting null keeps
        // the old template.
        if (malConnection != value)
        {
          malConnection = value;
          // Only a new non-null connection triggers template assignment.
          if (malConnection != null)
          {
            // A connection without a description fails here.
            AssignMalTemplate(malConnection.MalDescription.MainTemplate);
          }
        }
      }
    }

    private MalConnection malConnection = null;
    #endregion MalConnection
    #region MalSystem
    #region AddSystem
    public int SystemCount
    {
      get
      {
        // Counts direct children; CanAddSystem compares this same count with the template's
        // maximum.
        return childList.Count;
      }
    }

    #endregion AddSystem
    #endregion MalSystem
  }
}
