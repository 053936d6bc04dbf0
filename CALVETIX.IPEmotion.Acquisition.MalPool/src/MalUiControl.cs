using System.Collections.Generic;
using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base class of the control defined in MAL.
    /// </summary>
    public class MalUiControl : MalPoolObject
    {
        #region constants

        /// <summary>
        /// string for parameter caption
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        /// <summary>
        /// string for parameter hideable
        /// </summary>
        public const string PARAMETER_HIDEABLE = "hideable";
        /// <summary>
        /// string for parameter readOnly
        /// </summary>
        public const string PARAMETER_READ_ONLY = "readOnly";

        #endregion
        #region members

        /// <summary>
        /// MAL-control type
        /// </summary>
        protected MalControlType controlType;
        /// <summary>
        /// Set only by the constructors or the setter. MalUiControlDynamic overrides MemberName to
        /// read the "member" parameter, so this field is not used by dynamic controls.
        /// </summary>
        private string memberName;
        /// <summary>
        /// Holds the member resolved for this control. The constructors set it to null; it is
        /// filled from outside through ActualMember.
        /// </summary>
        private MalMember actualMember; // store defined member for faster access

        #endregion
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public MalUiControl()
        {
            // The parameterless constructor leaves the type UNDEFINED. Derived classes overwrite
            // controlType in their own constructors, which run after this one.
            controlType = MalControlType.UNDEFINED;
            actualMember = null;
        }

        /// <summary>
        /// Constructor using controlType and hideable.
        /// </summary>
        /// <param name="hideable">Flag if control is hideable.</param>
        public MalUiControl(bool hideable)
        {
            controlType = MalControlType.UNDEFINED;
            actualMember = null;
            // Hideable is stored as a parameter value through ChangeValue, not as a field.
            Hideable = hideable;
        }

        /// <summary>
        /// Constructor using controlType, parameter and hideable.
        /// </summary>
        /// <param name="type">Control type to use.</param>
        /// <param name="member">Name of Member to bind to.</param>
        /// <param name="hideable">Flag if control is hideable.</param>
        public MalUiControl(MalControlType type, string member, bool hideable)
        {
            controlType = type;
            // For a MalUiControlDynamic subclass, the MemberName override does not read this
            // field, so the member passed here is not seen through MemberName.
            memberName = member;
            actualMember = null;
            Hideable = hideable;
        }

        /// <summary>
        /// Constructor using controlType, parameter and caption.
        /// </summary>
        /// <param name="type">Control type to use.</param>
        /// <param name="member">Name of Member to bind to.</param>
        /// <param name="caption">Label text of control.</param>
        public MalUiControl(MalControlType type, string member, string caption)
        {
            controlType = type;
            memberName = member;
            // Caption is written as a parameter value, so an empty caption later fails tab
            // validation with CONTROL_CAPTION_INVALID.
            Caption = caption;
            actualMember = null;
        }

        /// <summary>
        /// Constructor using controlType, parameter and caption.
        /// </summary>
        /// <param name="type">Control type to use.</param>
        /// <param name="member">Name of Member to bind to.</param>
        /// <param name="caption">Label text of control.</param>
        /// <param name="hideable">Flag if control is hideable.</param>
        public MalUiControl(MalControlType type, string member, string caption, bool hideable)
        {
            controlType = type;
            memberName = member;
            Caption = caption;
            actualMember = null;
            Hideable = hideable;
        }

        /// <summary>
        /// Property for accessing the control type of the MAL-control.
        /// </summary>
        public MalControlType ControlType
        {
            get { return controlType; }
        }

        /// <summary>
        /// Properties if control has member name.
        /// </summary>
        /// <returns>True if control has associated parameter.</returns>
        public bool HasMember()
        {
            // This relies on the order of the enum values: every type declared at or after LABEL
            // counts as having a member. Reordering MalControlType changes which controls Validate
            // checks for parameters.
            return (controlType >= MalControlType.LABEL);
        }

        /// <summary>
        /// Control caption.
        /// </summary>
        public string Caption
        {
            get { return GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// Hide property
        /// </summary>
        public bool Hideable
        {
            get { return GetValue(PARAMETER_HIDEABLE, false); }
            set { ChangeValue(PARAMETER_HIDEABLE, value); }
        }

        /// <summary>
        /// Control ReadOnly flag.
        /// </summary>
        public bool ReadOnly
        {
            get { return GetValue(PARAMETER_READ_ONLY, false); }
            set { ChangeValue(PARAMETER_READ_ONLY, value); }
        }

        /// <summary>
        /// Name of associated parameter.
        /// </summary>
        public virtual string MemberName
        {
            get { return memberName; }
            set { memberName = value; }
        }

        /// <summary>
        /// The actual member connected to this ui control, will be created at runtime.
        /// </summary>
        public MalMember ActualMember
        {
            get { return actualMember; }
            set { actualMember = value; }
        }

        /// <summary>
        /// Condition property
        /// </summary>
        public MalUiCondition UiCondition
        {
            // The getter never returns null. If no condition child exists, it adds an empty
            // MalUiCondition to childList and returns it. It does this without calling
            // SetModified, so a plain read can change the child list.
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiCondition malUiCondition = pObj as MalUiCondition;
                    if (malUiCondition != null)
                    {
                        return malUiCondition;
                    }
                }

                MalUiCondition newMalUiCondition = new MalUiCondition();
                childList.Add(newMalUiCondition);
                return newMalUiCondition;
            }

            // Reading UiCondition here creates a condition when none exists. That condition is
            // removed again at once, so after the setter exactly one condition child remains.
            set
            {
                // remove old condition
                if (UiCondition != null)
                {
                    childList.Remove(UiCondition);
                }

                // add new condition
                childList.Add(value);
                SetModified();
            }
        }

        /// <summary>
        /// Property giving the defined condition
        /// </summary>
        public string ConditionInfo
        {
            get
            {
                // UiCondition always returns an object, so the TrueString branch is never taken
                // through this getter.
                if (UiCondition == null)
                {
                    return bool.TrueString;
                }
                return UiCondition.ToString();
            }
        }

        /// <summary>
        /// This property gives access to the default value list of each control
        /// </summary>
        public List<object> DefaultValueList { get; set; }

        /// <summary>
        /// Check if control suitable for display on HMI
        /// </summary>
        /// <returns> true if control can be displayed</returns>
        public bool IsSuitableForHud()
        {
            // Buttons, picture edits and descriptions are excluded from the HMI. Every other
            // control type is treated as suitable.
            return controlType != MalControlType.BUTTON && controlType != MalControlType.PICTURE_EDIT && !(controlType == MalControlType.DESCRIPTION);
        }
    }


    /// <summary>
    /// Base class of one dynamic control (not button or group).
    /// Creates default tags for all dynamic controls of MAL.
    /// </summary>
    public class MalUiControlDynamic : MalUiControl
    {
        #region constants

        /// <summary>
        /// string for parameter description
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";
        /// <summary>
        /// string for parameter member
        /// </summary>
        public const string PARAMETER_MEMBER = "member";
        /// <summary>
        /// string for parameter locationX
        /// </summary>
        public const string PARAMETER_LOCATION_X = "locationX";
        /// <summary>
        /// string for parameter locationY
        /// </summary>
        public const string PARAMETER_LOCATION_Y = "locationY";
        /// <summary>
        /// string for parameter sizeX
        /// </summary>
        public const string PARAMETER_SIZE_X = "sizeX";
        /// <summary>
        /// string for parameter sizeY
        /// </summary>
        public const string PARAMETER_SIZE_Y = "sizeY";
        /// <summary>
        /// string for parameter lineCount
        /// </summary>
        public const string PARAMETER_LINE_COUNT = "lineCount";

        /// <summary>
        /// Defines the default size Y for most of the controls
        /// </summary>
        public const int defaultSizeY = 19;

        #endregion
        #region members

        /// <summary>
        /// controls field default size X
        /// </summary>
        protected int defaultSizeX = 100;

        /// <summary>
        /// controls field default position X
        /// </summary>
        protected int defaultPosX = 150;

        /// <summary>
        /// controls field default line count
        /// </summary>
        public int defaultLineCount = 1;

        #endregion
        #region properties

        /// <summary>
        /// Horizontal position on MAL tab.
        /// </summary>
        public int LocationX
        {
            // Both the X position and the X size fall back to per-subclass defaults set in the
            // constructors. For example, a label with no stored locationX reports 6, and an info
            // control reports 306.
            get { return GetValue(PARAMETER_LOCATION_X, defaultPosX); }
            set { ChangeValue(PARAMETER_LOCATION_X, value); }
        }

        /// <summary>
        /// Vertical position on MAL tab.
        /// </summary>
        public int LocationY
        {
            // A missing locationY defaults to 6. This matches the starting offset used by
            // MalUiTab.GetNextLocationY.
            get { return GetValue(PARAMETER_LOCATION_Y, 6); }
            set { ChangeValue(PARAMETER_LOCATION_Y, value); }
        }

        /// <summary>
        /// Size in horizontal direction
        /// </summary>
        public int SizeX
        {
            get { return GetValue(PARAMETER_SIZE_X, defaultSizeX); }
            set { ChangeValue(PARAMETER_SIZE_X, value); }
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public virtual int SizeY
        {
            // The base height is fixed at 19 and is never stored. The empty setter discards
            // assigned values, so only overriding classes persist sizeY.
            get { return defaultSizeY; }
            set { } // daughter class may chabge SizeY in dependency of LineCount.
        }

        /// <summary>
        /// Control description.
        /// </summary>
        public string Description
        {
            get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        /// <summary>
        /// Number of lines.
        /// </summary>
        public virtual int LineCount
        {
            // When no value is stored, the per-class default is returned. For example, integer
            // edits report 10 and drop-downs report 7.
            get { return GetValue(PARAMETER_LINE_COUNT, defaultLineCount); }
            set { ChangeValue(PARAMETER_LINE_COUNT, value); }
        }

        /// <summary>
        /// Name of associated parameter.
        /// </summary>
        public override string MemberName
        {
            // Dynamic controls keep the bound member as the "member" parameter so that it is
            // serialized. An unset member reads as an empty string, which Validate reports as
            // CONTROL_PARAMETER_INVALID.
            get { return (string)GetValue(PARAMETER_MEMBER, string.Empty); }
            set { ChangeValue(PARAMETER_MEMBER, value); }
        }

        #endregion
    }

    /// <summary>
    /// MAL-label-control
    /// </summary>
    public class MalUiControlLabel : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlLabel()
        {
            controlType = MalControlType.LABEL;

            // Labels sit at the left edge (X 6) and are 138 wide. Input controls default to X 150,
            // so a label and its input share a row.
            defaultSizeX = 138;
            defaultPosX = 6;
        }
    }

    /// <summary>
    /// MAL-group-control
    /// </summary>
    public class MalUiControlGroup : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlGroup()
        {
            controlType = MalControlType.GROUP;

            // A group spans the row from X 6 with width 400. GetNextLocationY ignores groups when
            // placing input controls, so controls can lie inside a group.
            defaultSizeX = 400;
            defaultPosX = 6;
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public override int SizeY
        {
            // Unlike the base class, a group stores its height, so it can be resized to enclose
            // other controls.
            get { return GetValue(PARAMETER_SIZE_Y, defaultSizeY); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }
    }

    /// <summary>
    /// MAL_edit-text_control
    /// </summary>
    public class MalUiControlTextEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlTextEdit()
        {
            controlType = MalControlType.TEXT_EDIT;
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public override int SizeY
        {
            // Height grows with the line count. For example, 1 line gives 3 + 16 = 19, which
            // equals defaultSizeY, and 3 lines give 51.
            get { return 3 + 16 * LineCount; } // base is 3
            set { } // do not save sizeY
        }
    }

    /// <summary>
    /// MAL_edit-integer_control
    /// </summary>
    public class MalUiControlIntegerEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlIntegerEdit()
        {
            controlType = MalControlType.INTEGER_EDIT;
            // Integer edits default to 10. The setter accepts only 1, 10 or 16.
            defaultLineCount = 10;
        }

        /// <summary>
        /// LineCount property
        /// </summary>
        public override int LineCount
        {
            get
            {
                return base.LineCount;
            }

            set
            {
                // Any other value throws ParameterValueInvalidException, and the stored value
                // stays unchanged.
                switch (value)
                {
                    case 1:
                    case 10:
                    case 16:
                        // for nyvram interface sizeY depends on LineCount, so it has not to be saved extra.
                        ChangeValue(PARAMETER_LINE_COUNT, value);
                        break;
                    default:
                        throw new Shared.Base.ErrorHandling.ParameterValueInvalidException(Properties.Resources.VALUE_INVALID_FORMAT);
                }
            }
        }
    }

    /// <summary>
    /// MAL_edit-ip-control
    /// </summary>
    public class MalUiControlIpEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlIpEdit()
        {
            controlType = MalControlType.IP_EDIT;
        }
    }

    /// <summary>
    /// MAL_edit-check_control
    /// </summary>
    public class MalUiControlCheckBox : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlCheckBox()
        {
            controlType = MalControlType.CHECK_BOX;

            // Check boxes are wider than the default 100 and keep the default X of 150.
            defaultSizeX = 150;
        }
    }

    /// <summary>
    /// MAL_edit-drop-control
    /// </summary>
    public class MalUiControlDropDown : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlDropDown()
        {
            controlType = MalControlType.DROP_DOWN;

            // For list controls, the line count defaults to 7.
            defaultLineCount = 7;
        }
    }

    /// <summary>
    /// MAL_edit-combo_control
    /// </summary>
    public class MalUiControlComboEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlComboEdit()
        {
            controlType = MalControlType.COMBO_EDIT;
            defaultLineCount = 7;
        }
    }

    /// <summary>
    /// MAL_edit-drop-control
    /// </summary>
    public class MalUiControlDropEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlDropEdit()
        {
            controlType = MalControlType.DROP_EDIT;

            defaultLineCount = 7;
        }
    }

    /// <summary>
    /// MAL_edit-radio_group_control
    /// </summary>
    public class MalUiControlRadioGroup : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlRadioGroup()
        {
            controlType = MalControlType.RADIO_GROUP;
            defaultLineCount = 3;
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public override int SizeY
        {
            // When no height is stored, it is derived from the line count. For example, the
            // default of 3 lines gives 19 * 3 = 57.
            get { return GetValue(PARAMETER_SIZE_Y, defaultSizeY * LineCount); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }
    }

    /// <summary>
    /// MAL_edit-desc_control
    /// </summary>
    public class MalUiControlDescription : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlDescription()
        {
            controlType = MalControlType.DESCRIPTION;

            // Descriptions use the label geometry (X 6, width 138). Validate does not register
            // their member as a used parameter, so they may share a member with an input control.
            defaultSizeX = 138;
            defaultPosX = 6;
        }
    }

    /// <summary>
    /// MAL_edit-info_control
    /// </summary>
    public class MalUiControlInfo : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlInfo()
        {
            controlType = MalControlType.INFO;

            defaultSizeX = 150; // no caption
            // Info controls sit to the right of the input column, at X 306 = 150 + 150 + 6.
            defaultPosX = 306;
        }

        /// <summary>
        /// LineCount property
        /// </summary>
        public override int LineCount
        {
            get
            {
                return base.LineCount;
            }

            set
            {
                // Only 1 to 3 lines are accepted. Other values throw, and nothing is stored.
                if (value == 1 || value == 2 || value == 3)
                {
                    ChangeValue(PARAMETER_LINE_COUNT, value);
                }
                else
                {
                    throw new Shared.Base.ErrorHandling.ParameterValueInvalidException(Properties.Resources.VALUE_INVALID_FORMAT);
                }
            }
        }
    }

    /// <summary>
    /// MAL_edit-button_control
    /// </summary>
    public class MalUiControlButton : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlButton()
        {
            controlType = MalControlType.BUTTON;

            defaultSizeX = 150; // no caption
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public override int SizeY
        {
            // Height is derived as 18 plus the line count. For example, 1 line gives 19, and 3
            // lines give 21.
            get { return 18 + LineCount; } // base is 18
            set { } // do not save sizeY
        }
    }

    /// <summary>
    /// MAL-edit-file control
    /// </summary>
    public class MalUiControlFileEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlFileEdit()
        {
            controlType = MalControlType.FILE_EDIT;
        }
    }

    /// <summary>
    /// MAL-edit-picture control
    /// </summary>
    public class MalUiControlPictureEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlPictureEdit()
        {
            controlType = MalControlType.PICTURE_EDIT;
        }

        /// <summary>
        /// Size in vertical direction
        /// </summary>
        public override int SizeY
        {
            // Picture edits store their height, with a default of 19.
            get { return GetValue(PARAMETER_SIZE_Y, defaultSizeY); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }
    }

    /// <summary>
    /// MAL-edit-password control
    /// </summary>
    public class MalUiControlPasswordEdit : MalUiControlTextEdit // derived from base text eit!
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlPasswordEdit()
        {
            // This class inherits the text-edit height formula 3 + 16 * LineCount; only the
            // control type differs.
            controlType = MalControlType.PASSWORD_EDIT;
        }
    }

    /// <summary>
    /// MAL-edit-CAN ID control
    /// </summary>
    public class MalUiControlCanIdEdit : MalUiControlDynamic
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalUiControlCanIdEdit()
        {
            controlType = MalControlType.CAN_ID_EDIT;
            // CAN ID edits default to 16, and their setter accepts only 10 or 16.
            defaultLineCount = 16;
        }

        /// <summary>
        /// LineCount property
        /// </summary>
        public override int LineCount
        {
            get
            {
                return base.LineCount;
            }

            set
            {
                // Unlike the integer edit, 1 is not allowed here.
                switch (value)
                {
                    case 10:
                    case 16:
                        // for nyvram interface sizeY depends on LineCount, so it has not to be saved extra.
                        ChangeValue(PARAMETER_LINE_COUNT, value);
                        break;
                    default:
                        throw new Shared.Base.ErrorHandling.ParameterValueInvalidException(Properties.Resources.VALUE_INVALID_FORMAT);
                }
            }
        }
    }
}
