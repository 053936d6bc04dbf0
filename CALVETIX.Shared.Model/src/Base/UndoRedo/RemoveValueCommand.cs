/*
 * Records removal of a keyed value from the receiver through RemoveWithoutUndo and mirrors
 * AddValueCommand: each is the other's inverse, carrying key, value and parent across unchanged.
 * Like the other property commands it reports Configure and exposes its data through
 * IMalPropertyCommand.
 */
namespace CALVETIX.Shared.Base.UndoRedo
{
  public class RemoveValueCommand : Command, IMalPropertyCommand {
    private object key;
    private object value;
    /// <summary>
    /// Null unless the four-argument constructor is used; GetParentObject returns it as is.
    /// </summary>
    private object _parentObject;
    public RemoveValueCommand(IReceiver receiver, object key, object value) : base(receiver) {
      this.key   = key;
      this.value = value;
    }
    public RemoveValueCommand (IReceiver receiver, object key, object value, object parentObject) : 
    this (receiver, key, value) {
        _parentObject = parentObject;
    }
    public override ICommand GetInverse() {
      return new AddValueCommand(receiver, key, value, this._parentObject);
    }
    public override void Do () {
      receiver.RemoveWithoutUndo(key, value);
    }
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public override object GetSourceObject () {
      // The key, not the value, is reported as the source object.
      return this.key;
    }
    public override CommandActionType GetActionType() {
      return CommandActionType.Configure;
    }
    public override string ToString() {
      return "RemoveValueCommand(" + key + ", " + value + ")";
    }
    #region IMalPropertyCommand member
    public object GetParentObject () {
      return this._parentObject;
    }
    public object GetKey () {
      return key;
    }
    public object GetValue () {
      return value;
    }
    #endregion
  }
}
