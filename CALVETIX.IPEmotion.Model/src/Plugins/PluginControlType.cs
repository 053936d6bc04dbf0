namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Control type.
    /// </summary>
    public enum PluginControlType
    {
        ///<summary>
        /// Undefined edit tool type.
        ///</summary>
        UNDEFINED,

        ///<summary>
        /// Edit tool type label.
        ///</summary>
        LABEL,

        ///<summary>
        /// Edit tool type group.
        ///</summary>
        GROUP,

        ///<summary>
        /// Edit tool type text edit.
        ///</summary>
        TEXT_EDIT,

        ///<summary>
        /// Edit tool type integer edit.
        ///</summary>
        INTEGER_EDIT,

        ///<summary>
        /// Edit tool type ip edit.
        ///</summary>
        IP_EDIT,

        ///<summary>
        /// Edit tool type check box.
        ///</summary>
        CHECK_BOX,

        ///<summary>
        /// Edit tool type drop down.
        ///</summary>
        DROP_DOWN,

        ///<summary>
        /// Edit tool type combo edit.
        ///</summary>
        COMBO_EDIT,

        ///<summary>
        /// Edit tool type drop edit.
        ///</summary>
        DROP_EDIT,

        ///<summary>
        /// Edit tool type radio group.
        ///</summary>
        RADIO_GROUP,

        ///<summary>
        /// Edit tool type description.
        ///</summary>
        DESCRIPTION,

        ///<summary>
        /// Edit tool type info.
        ///</summary>
        INFO,

        ///<summary>
        /// Edit tool type button.
        ///</summary>
        BUTTON,

        ///<summary>
        /// Edit tool type file edit.
        ///</summary>
        FILE_EDIT,

        ///<summary>
        /// Edit tool type picture edit.
        ///</summary>
        PICTURE_EDIT,

        ///<summary>
        /// Edit tool type password edit.
        ///</summary>
        PASSWORD_EDIT,

        ///<summary>
        /// Edit tool type CAN id edit.
        ///</summary>
	    CAN_ID_EDIT,

        ///<summary>
        /// Edit tool type color.
        ///</summary>
        COLOR,

        ///<summary>
        /// Edit tool type channel.
        ///</summary>
        CHANNEL
    }
}
