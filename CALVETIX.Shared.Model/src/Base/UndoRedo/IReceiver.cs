namespace CALVETIX.Shared.Base.UndoRedo {
  /// <summary>
  /// A receiver object is the object a command will be executed on
  /// </summary>
  public interface IReceiver {
    void AddWithoutUndo (object child);
    void InsertWithoutUndo (int index, object child);
    void DelWithoutUndo (object child);
    void UpdateWithoutUndo (object key, object objValue);
    void RemoveWithoutUndo (object key, object objValue);
    void NotifyUndoRedo (ICommand command);
  }
}
