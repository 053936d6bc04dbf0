/*
 * Variant of MessageCanDb whose editor also shows the CAN mask; stored values, validation, paste
 * and script recording are all inherited unchanged.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using CALVETIX.IPEmotion.Model;
  using CALVETIX.Shared.Base;
  using CALVETIX.Shared.Base.ErrorHandling;
  using CALVETIX.Shared.Model;

  public class MessageCanDbMasked : MessageCanDb
  {
    private static IpeMotionNodePropertySet propertySetMessageCanDb;

    public MessageCanDbMasked()
      : base()
    {
    }

    public MessageCanDbMasked(IDServer idServer)
      : base(idServer)
    {
    }

    /// <summary>
    /// Uses the same lazy static caching as the base class but in its own field, so masked and
    /// unmasked messages never share a set. The list matches the base list with a CanMaskString
    /// drop-down inserted after the identifier, and the set keeps the name MessageCanDb.
    /// </summary>
    public override IpeMotionNodePropertySet GetPropertySet()
    {
      if (propertySetMessageCanDb == null)
      {
        IpeMotionNodePropertySet newSet = new IpeMotionNodePropertySet("MessageCanDb");

        IpeMotionNodePropertyGroup messageGroup = new IpeMotionNodePropertyGroup(Properties.Resources.GROUP_MESSAGE, Properties.Resources.GROUP_MESSAGE);
        messageGroup.AddNode(new IpeMotionNodePropertySetable("CanIdentifier", "CanIdentifier", Properties.Resources.PROPERTY_CAN_ID, Properties.Resources.PROPERTY_DESCRIPTION_CAN_ID, ControlType.Label));

        messageGroup.AddNode(new IpeMotionNodePropertySetable("CanMaskString", "CanMaskString", Properties.Resources.PROPERTY_CAN_MASK, Properties.Resources.PROPERTY_DESCRIPTION_CAN_MASK, ControlType.DropDown));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Dlc", Properties.Resources.PROPERTY_DLC, Properties.Resources.PROPERTY_DESCRIPTION_DLC));
        messageGroup.AddNode(new IpeMotionNodeProperty("IsFd", "IsFd", Properties.Resources.PROPERTY_CAN_FD, Properties.Resources.PROPERTY_DESCRIPTION_CAN_FD, ControlType.CheckBox));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Sender", "Sender", Properties.Resources.PROPERTY_SENDER, Properties.Resources.PROPERTY_DESCRIPTION_SENDER));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("Cyclic", "Cyclic", Properties.Resources.PROPERTY_CYCLIC, Properties.Resources.PROPERTY_DESCRIPTION_MESSAGE_CYCLIC, ControlType.CheckBox));
        messageGroup.AddNode(new IpeMotionNodePropertySetable("CycleTime", "CycleTimeUi", Properties.Resources.PROPERTY_CYCLE_TIME, Properties.Resources.PROPERTY_DESCRIPTION_CYCLE_TIME));

        newSet.AddGroup(messageGroup);

        newSet.Init();

        propertySetMessageCanDb = newSet;
      }

      return propertySetMessageCanDb;
    }

    /// <summary>
    /// Despite its name it passes the mask through as a number; writes go through CanMask, which
    /// ignores an unchanged value.
    /// </summary>
    public uint CanMaskString
    {
      get { return this.CanMask; }
      set
      {
        this.CanMask = value;
      }
    }
  }
}
