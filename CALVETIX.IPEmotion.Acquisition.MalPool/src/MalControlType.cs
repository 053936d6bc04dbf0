/*
 * Enumerates control kinds as int codes set by declaration order, so inserting or reordering
 * members shifts every later code.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Order sets the numeric codes, UNDEFINED = 0 through CAN_ID_EDIT = 17.
    /// </summary>
    public enum MalControlType
    {
        UNDEFINED,
        LABEL,
        GROUP,
        TEXT_EDIT,
        INTEGER_EDIT,
        IP_EDIT,
        CHECK_BOX,
        DROP_DOWN,
        COMBO_EDIT,
        DROP_EDIT,
        RADIO_GROUP,
        DESCRIPTION,
        INFO,
        BUTTON,
        FILE_EDIT,
        PICTURE_EDIT,
        PASSWORD_EDIT,
        CAN_ID_EDIT,
        /// <summary>
        /// By declaration order, COLOR takes 18 and CHANNEL takes 19.
        /// </summary>
        COLOR,
        CHANNEL,
    }
}
