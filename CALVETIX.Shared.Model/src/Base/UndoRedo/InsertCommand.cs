/*
 * Records insertion of an object at a position in the receiver via InsertWithoutUndo; its inverse
 * is a DelCommand.
 */
namespace CALVETIX.Shared.Base.UndoRedo
{
  public class InsertCommand : Command
  {
    private object obj;
    private int index;
    
    public InsertCommand(IReceiver receiver, object obj, int index) : base(receiver)
    {
      this.obj  = obj;
      this.index = index;
    }
    public override ICommand GetInverse() {
      // A DelCommand that keeps the index inverts back to an InsertCommand at the same place; with
      // -1 it would invert to an AddCommand instead.
      return index > -1 ? new DelCommand(receiver, obj, index) : new DelCommand(receiver, obj);
    }
    public override void Do()
    {
      receiver.InsertWithoutUndo(index, obj);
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
        return "InsertCommand(" + index + ", " + obj + ")";
    }
  }
}
