using System.Collections;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// class defines the MAL-UITAB
    /// </summary>
    public class MalUiTab : MalPoolObjectWithType
    {
        #region constants

        /// <summary>
        /// string for parameter caption
        /// </summary>
        public const string PARAMETER_CAPTION = "caption";
        /// <summary>
        /// string for parameter description
        /// </summary>
        public const string PARAMETER_DESCRIPTION = "description";
        /// <summary>
        /// string for parameter tabIndex
        /// </summary>
        public const string PARAMETER_TAB_INDEX = "tabIndex";

        /// <summary>
        /// Version of the model upon which this class is based
        /// </summary>
        public const int ModelVersion = 1;

        #endregion
        #region member data

        private int globalTabDialogIndex = -1;
        private MalDescription malDescription;

        #endregion
        #region properties

        /// <summary>
        /// local tab dialog index property
        /// </summary>
        public int LocalTabDialogIndex
        {
            get { return GetValue(PARAMETER_TAB_INDEX, int.MaxValue); }
            set { ChangeValue(PARAMETER_TAB_INDEX, value); }
        }

        /// <summary>
        /// global tab dialog index property
        /// </summary>
        public int GlobalTabDialogIndex
        {
            get { return globalTabDialogIndex; }
            set { globalTabDialogIndex = value; }
        }

        /// <summary>
        /// caption property
        /// </summary>
        public string Caption
        {
            get { return GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

        /// <summary>
        /// description property
        /// </summary>
        public string Description
        {
            get { return GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

        /// <summary>
        /// ui control list property
        /// </summary>
        public IList UiControlList
        {
            get
            {
                foreach (ParamObject pObj in ChildList)
                {
                    MalUiControlList malUiControlList = pObj as MalUiControlList;
                    if (malUiControlList != null)
                    {
                        return malUiControlList.ChildList;
                    }
                }

                MalUiControlList newMalUiControlList = new MalUiControlList();
                AddChild(newMalUiControlList);
                return newMalUiControlList.ChildList;
            }
        }

        /// <summary>
        /// Property giving the defined Ui condition
        /// </summary>
        public MalUiCondition UiCondition
        {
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
        /// MAL Description
        /// </summary>
        public MalDescription MalDescription
        {
            get { return malDescription; }
            set { malDescription = value; }
        }

        #endregion
        #region public methods

        /// <summary>
        /// This function is called when TypeId has changed
        /// </summary>
        /// <param name="oldTypeId"> Former type id </param>
        /// <param name="newTypeId"> New type id </param>
        protected override void TypeIdChanged(string oldTypeId, string newTypeId)
        {
            if (malDescription == null)
            {
                return;
            }

            // renew corresponding link type
            foreach (MalTemplate template in malDescription.TemplateList)
            {
                if (template.UiLinkList != null)
                {
                    foreach (MalUiTabLink link in template.UiLinkList)
                    {
                        if (string.Compare(oldTypeId, link.TypeId, true) == 0)
                        {
                            link.TypeId = newTypeId;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function is called when TypeName has changed
        /// </summary>
        /// <param name="oldTypeName"> Former type name </param>
        /// <param name="newTypeName"> New type name </param>
        protected override void TypeNameChanged(string oldTypeName, string newTypeName)
        {
            if (malDescription == null)
            {
                return;
            }

            // renew corresponding link type
            foreach (MalTemplate template in malDescription.TemplateList)
            {
                if (template.UiLinkList != null)
                {
                    foreach (MalUiTabLink link in template.UiLinkList)
                    {
                        if (string.Compare(oldTypeName, link.TypeName) == 0)
                        {
                            link.TypeName = newTypeName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method return the next free location at Y
        /// </summary>
        /// <param name="controlToAdd">Ui control to dertermine the next free location</param>
        /// <returns>The position of the next free location</returns>
        public int GetNextLocationY(MalUiControl controlToAdd)
        {
            int nextLocationY = 6; // ui edit offset

            if (UiControlList == null)
            {
                return nextLocationY;
            }

            MalControlType type = controlToAdd.ControlType;

            if (type == MalControlType.LABEL)
            {
                foreach (object uiObject in UiControlList)
                {
                    MalUiControlDynamic malUiControlDynamic = uiObject as MalUiControlDynamic;
                    // must be a dynamic control (to avoid buttons etc.)
                    if (malUiControlDynamic != null && malUiControlDynamic.ControlType == MalControlType.LABEL)
                    {
                        // look for next free location
                        nextLocationY = System.Math.Max(nextLocationY, malUiControlDynamic.LocationY + malUiControlDynamic.SizeY + 6);
                    }
                }
            }
            else
            {
                foreach (object uiObject in UiControlList)
                {
                    MalUiControlDynamic malUiControlDynamic = uiObject as MalUiControlDynamic;
                    // must be a dynamic control (to avoid buttons etc.)
                    if (malUiControlDynamic != null &&
                        malUiControlDynamic.ControlType != MalControlType.LABEL &&
                        malUiControlDynamic.ControlType != MalControlType.GROUP)
                    {
                        // look for next free location
                        nextLocationY = System.Math.Max(nextLocationY, malUiControlDynamic.LocationY + malUiControlDynamic.SizeY + 6);
                    }
                }
            }
            return nextLocationY;
        }

        /// <summary>
        /// This method add a control to this webtab
        /// </summary>
        /// <param name="newControl"> control to add</param>
        /// <returns>true if adding succeeded, otherwise false</returns>
        public bool AddControl(MalUiControl newControl)
        {
            if (UiControlList == null)
            {
                AddChild(new MalUiControlList());
            }

            UiControlList.Add(newControl);
            SetModified();

            return true;
        }

        /// <summary>
        /// This method move a control up in this webtab (decrease index)
        /// </summary>
        /// <param name="controlToMove"> control to move</param>
        /// <returns>true if moving succeeded, otherwise false</returns>
        public bool MoveUpControl(MalUiControl controlToMove)
        {
            if (UiControlList == null)
            {
                return false;
            }

            // find index of controlToMove
            for (int i = 1; i < UiControlList.Count; i++) // start with second control
            {
                MalUiControl uiControl = (MalUiControl)UiControlList[i];

                // compare references of control objects
                if (uiControl == controlToMove)
                {
                    // move
                    UiControlList.RemoveAt(i);
                    UiControlList.Insert(i - 1, controlToMove);
                    SetModified();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This method move a control down in this webtab (increase index)
        /// </summary>
        /// <param name="controlToMove"> control to move</param>
        /// <returns>true if moving succeeded, otherwise false</returns>
        public bool MoveDownControl(MalUiControl controlToMove)
        {
            if (UiControlList == null)
            {
                return false;
            }

            // find index of controlToMove
            for (int i = 0; i < UiControlList.Count - 1; i++) // skip the last control
            {
                MalUiControl uiControl = (MalUiControl)UiControlList[i];

                // compare references of control objects
                if (uiControl == controlToMove)
                {
                    // move
                    UiControlList.RemoveAt(i);
                    UiControlList.Insert(i + 1, controlToMove);
                    SetModified();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This method remove a control to this webtab
        /// </summary>
        /// <param name="control"> control to remove</param>
        /// <returns>true if removing succeeded, otherwise false</returns>
        public bool RemoveControl(MalUiControl control)
        {
            if (UiControlList == null)
            {
                return false;
            }

            UiControlList.Remove(control);
            SetModified();
            return true;
        }


        /// <summary>
        /// Property giving the defined condition
        /// </summary>
        public string ConditionInfo
        {
            get
            {
                if (UiCondition == null)
                {
                    return bool.TrueString;
                }
                return UiCondition.ToString();
            }
        }

        /// <summary>
        /// Check validity of tab
        /// </summary>
        /// <returns> True if tab is valid </returns>
        public override bool Validate()
        {
            bool result = true;

            // base validation
            if (!base.Validate())
            {
                result = false;
            }

            if (UiControlList != null)
            {
                var activeControls = new Dictionary<string, MalUiControl>();
                var activeParameters = new Dictionary<string, MalUiControl>();

                int index = 0;
                foreach (MalUiControl control in UiControlList)
                {
                    // no empty names
                    if (control.Name == string.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.CONTROL_NAME_INVALID, index.ToString());
                        result = false;
                    }
                    // ui controls of a tab must have different names
                    else if (activeControls.ContainsKey(control.Name))
                    {
                        AddValidationError(MalPoolValidationErrorType.CONTROL_NAME_MULTIPLE, index.ToString()).SourceName = control.Name;
                        result = false;
                    }
                    else
                    {
                        activeControls.Add(control.Name, control);
                    }

                    // description must be valid
                    if (control.Caption == string.Empty)
                    {
                        AddValidationError(MalPoolValidationErrorType.CONTROL_CAPTION_INVALID, index.ToString());
                        result = false;
                    }

                    // some controls also have a parameter
                    if (control.HasMember())
                    {
                        // read-only controls have no parameters
                        if (!control.ReadOnly)
                        {
                            // parameter must be valid
                            if (control.MemberName == string.Empty)
                            {
                                AddValidationError(MalPoolValidationErrorType.CONTROL_PARAMETER_INVALID, index.ToString());
                                result = false;
                            }
                                // ui controls of a tab must use different parameters
                            else if (activeParameters.ContainsKey(control.MemberName))
                            {
                                AddValidationError(MalPoolValidationErrorType.CONTROL_PARAMETER_MULTIPLE,
                                                   index.ToString()).SourceName = control.MemberName;
                                result = false;
                            }
                            else
                            {
                                // descriptions and info have a member reference only to get their own value
                                if (control.ControlType != MalControlType.DESCRIPTION &&
                                    control.ControlType != MalControlType.INFO)
                                {
                                    activeParameters.Add(control.MemberName, control);
                                }
                            }
                        }
                    }
                    index++;
                }
            }

            return result;
        }

        /// <summary>
        /// Saves the tab at given path.
        /// </summary>
        /// <param name="newPathName">The pathname in which the Tab definition file is stored. </param>
        /// <returns> True if storing succeeded.</returns>
        public bool Save(string newPathName)
        {
            if(!newPathName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                 newPathName += Path.DirectorySeparatorChar;

            XmlModelWriter modelWriter = new XmlModelWriter(newPathName + TypeName + ".IUT", DocumentType.MalUiTab, ModelVersion);
            modelWriter.Write(this);
            modelWriter.Close();
            return true;
        }

        #endregion
    }
}
