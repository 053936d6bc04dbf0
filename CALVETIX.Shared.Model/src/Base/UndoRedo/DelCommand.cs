/*
 * Records removal of an object from the receiver; Do calls DelWithoutUndo, and the inverse puts
 * the object back.
 */
namespace CALVETIX.Shared.Base.UndoRedo
{
  public class DelCommand : Command
  {
    private object obj;
    /// <summary>
    /// A value of -1 means no position is known, so the inverse is an AddCommand; otherwise it is
    /// an InsertCommand at this index, e.g. index 3 gives InsertCommand(receiver, obj, 3).
    /// </summary>
    private int index;

    public DelCommand(IReceiver receiver, object toDelObj) : this (receiver, toDelObj, -1) {
    }
    public DelCommand (IReceiver receiver, object toDelObj, int index) : base(receiver) {
      this.obj = toDelObj;
      this.index = index;
    }
    public override void Do ()
    {
      receiver.DelWithoutUndo(obj);
    }
    public override ICommand GetInverse() {
      return index > -1 ? new InsertCommand(receiver, obj, index) : new AddCommand(receiver, obj);
    }
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public override object GetSourceObject () {
      return this.obj;
    }
    public override CommandActionType GetActionType() {
      return CommandActionType.Delete;
    }
    public override string ToString() {
      return "DelCommand(" + index + ", " + obj + ")";
    }
  }
}
