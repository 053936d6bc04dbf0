using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Model.Plugins;

// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control.
    /// </summary>
    public class PluginUiControl : PluginObject
    {
        /// <summary>
        /// The ui control caption.
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        /// <summary>
        /// The ui control description.
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";
        /// <summary>
        /// Indicates wether the UI control is hideable or not.
        /// </summary>
        public const string PARAMETER_HIDEABLE = "hideable";

        /// <summary>
        /// Indicates wether the control is read only or not.
        /// </summary>
        public const string PARAMETER_READ_ONLY = "readOnly";

        #region members
        /// <summary>
        /// The ui control type.
        /// </summary>
        protected PluginControlType controlType;

        /// <summary>
        /// The name of the associated member.
        /// </summary>
        private string memberName;

        /// <summary>
        /// The actually associated member.
        /// </summary>
        private PluginMember _currentMember;
        #endregion

        #region properties
        /// <summary>
        /// The ui control type
        /// </summary>
        public PluginControlType ControlType
        {
            get { return controlType; }
        }

        /// <summary>
        /// The ui control caption.
        /// </summary>
        public string Caption
        {
            // The stored value is cast directly, so a non-string value under this key throws
            // InvalidCastException.
            get { return (String)GetValue(PARAMETER_CAPTION, String.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// The ui control description.
        /// </summary>
        public string Description
        {
            get { return (String)GetValue(PARAMETER_DESCRIPTION, String.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }            
        }

        /// <summary>
        /// Indicates wether the UI control is hideable or not.
        /// </summary>
        public bool Hideable
        {
            // The unboxing cast requires a stored bool; a string such as "true" would throw.
            get { return (bool)GetValue(PARAMETER_HIDEABLE, false); }
            set { ChangeValue(PARAMETER_HIDEABLE, value); }
        }    

        /// <summary>
        /// Indicates wether the control is read only or not.
        /// </summary>
        public bool ReadOnly
        {
            get { return (bool)GetValue(PARAMETER_READ_ONLY, false); }
            set { ChangeValue(PARAMETER_READ_ONLY, value); }
        }

        /// <summary>
        /// The name of the associated member.
        /// </summary>
        public virtual string MemberName
        {
            get { return memberName; }
            set { memberName = value; }
        }

        /// <summary>
        /// The actually associated member.
        /// </summary>
        public PluginMember ActualMember
        {
            get
            {
                return _currentMember;
            }
            set
            {
                _currentMember = value;
            }
        }

        /// <summary>
        /// Returns or sets the plugin ui condition element.
        /// </summary>
        public PluginUiCondition UiCondition
        {
            get
            {
                // look for condition, if no one is defined simply return 'true'
                foreach (var childObject in ChildList)
                {
                    if (childObject is PluginUiCondition)
                    {
                        // Only the first condition child is used; any further ones are ignored.
                        return (PluginUiCondition)childObject;
                    }
                }

                // no ui condition found, therefor add a new one
                var uiCondition = new PluginUiCondition();
                // The getter mutates the child list, so reading UiCondition never returns null and
                // adds a condition on first access without calling SetModified.
                childList.Add(uiCondition);
                return uiCondition;
            }
            set
            {
                // first remove potential existing ui condition
                if (UiCondition != null)
                {
                    // The getter never returns null, so this check always passes; the earlier
                    // getter call may itself have added the condition being removed here.
                    childList.Remove(UiCondition);
                }

                // add new ui condition
                childList.Add(value);

                // Marked modified only after the new condition is in place.
                SetModified();
            }
        }

        /// <summary>
        /// Returns a plugin ui condition by specification.
        /// </summary>
        /// <returns>The actual plugin ui condition.</returns>
        public string ConditionInfo
        {
            get
            {
                if (UiCondition == null)
                {
                    // Unreachable while the getter creates a condition on demand.
                    return true.ToString();
                }
                else
                {
                    return UiCondition.ToString();
                }
            }
        }

        /// <summary>
        /// List of default values for this UI control, can be empty
        /// </summary>
        public List<object> DefaultValueList { get; set; }
        #endregion

        #region methods
        /// <summary>
        /// Returns true if the control is an ipmember control.
        /// </summary>
        /// <returns>True if it's an ipmember control, otherwiese false.</returns>
        public virtual bool HasMember()
        {
            // Relies on enum ordering: every control type declared at or after TEXT_EDIT counts as
            // member-bound, so reordering PluginControlType changes this result.
            return (int)controlType >= (int)PluginControlType.TEXT_EDIT;
        }

        /// <summary>
        /// Determines whether the specified ui control is suitable for HUDs
        /// </summary>
        /// <returns>Returns <c>true</c> if the specified control is suitable for HUDs; otherwise, <c>false</c>.</returns>
        public virtual bool IsSuitableForHud()
        {
            // Controls that carry no editable value are excluded from HUD use.
            return controlType != PluginControlType.BUTTON && controlType != PluginControlType.PICTURE_EDIT && controlType != PluginControlType.DESCRIPTION;
        }
        #endregion

        #region constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControl()
            :base()
        {
            // no ui control type
            controlType = PluginControlType.UNDEFINED;
            _currentMember = null;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="hideable">Indicates wether the control is hideable or not.</param>
        public PluginUiControl(bool hideable)
            :base()
        {
            // no ui control type
            controlType = PluginControlType.UNDEFINED;
            _currentMember = null;

            // hidable
            Hideable = hideable;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The ui control type.</param>
        /// <param name="member">The name of the related ip member.</param>
        /// <param name="hideable">Indicates wether the control is hideable or not.</param>
        public PluginUiControl(PluginControlType type, string member, bool hideable)
            :base()
        {
            // set ui control type
            controlType = type;

            // set member
            memberName = member;
            _currentMember = null;

            // hidable
            Hideable = hideable;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The ui control type.</param>
        /// <param name="member">The name of the related ip member.</param>
        /// <param name="caption">The ui control caption.</param>
        public PluginUiControl(PluginControlType type, string member, string caption)
            :base()
        {
            // set ui control type
            controlType = type;

            // set member
            memberName = member;
            // Caption goes through ChangeValue, so it is stored as a parameter rather than in a
            // field like the member name.
            Caption = caption;
            _currentMember = null;
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="type">The ui control type.</param>
        /// <param name="member">The name of the related ip member.</param>
        /// <param name="caption">The ui control caption.</param>
        /// <param name="hideable">Indicates wether the control is hideable or not.</param>
        public PluginUiControl(PluginControlType type, string member, string caption, bool hideable)
            :base()
        {
            // set ui control type
            controlType = type;

            // set member
            memberName = member;
            Caption = caption;
            _currentMember = null;

            // hidable
            Hideable = hideable;
        }
        #endregion
    }
}
