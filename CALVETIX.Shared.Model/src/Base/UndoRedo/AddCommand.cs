namespace CALVETIX.Shared.Base.UndoRedo
{
  /// <summary>
  /// Records adding an object; its inverse deletes the same object without an index, so undo does
  /// not restore a position.
  /// </summary>
  public class AddCommand : Command {
    /// <summary>
    /// a new found object
    /// </summary>
    private object obj;
    public AddCommand(IReceiver receiver, object obj) : base(receiver) {
      this.obj = obj;
    }
    public override ICommand GetInverse() {
      return new DelCommand(receiver, obj);
    }
    public override void Do() {
      // Goes through the receiver's no-undo path so replaying does not record a new command.
      receiver.AddWithoutUndo(obj);
    }
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public override object GetSourceObject () {
        return this.obj;
    }
    public override CommandActionType GetActionType() {
        return CommandActionType.Create;
    }
    public override string ToString() {
            return "AddCommand(" + obj + ")";
        }
  }
}
