/*
 * Kinds of editor control a table column can use.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public enum ColumnControlType
    {
        Edit,
        DropDown,
        CheckBox,
        IntegerEdit,
        CanIdEdit,
        IpEdit,
        DropEdit,
    }
}
