namespace CALVETIX.Shared.Base.UndoRedo
{
	/// <summary>
  /// an undoable command to be managed by an undo manager
	/// </summary>
  public enum CommandActionType { Create = 0, Delete, Configure, Collection }
  /// <summary>
  /// Do applies the action silently; UndoRedo applies it and notifies the receiver.
  /// </summary>
  public interface ICommand  {
    void Do();
    void UndoRedo();
    ICommand GetInverse();

    // used by MAL for commands - to manage source objects
    object GetSourceObject ();

    CommandActionType GetActionType();
  }
}
