/*
 * Synchronization dialog modes: none, editable properties only, or all changes, values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum SyncDialogMode {

        NoDialog,

        EditablePropertiesOnly,

        AllChanges,
    }
}
