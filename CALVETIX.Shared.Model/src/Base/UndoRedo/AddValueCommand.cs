/*
 * Records that a value was set under a key on the receiver, so the undo manager can replay it and
 * build its inverse. Do writes the value through UpdateWithoutUndo. GetInverse yields a
 * RemoveValueCommand with the same key, value and parent, and that command's inverse is again an
 * AddValueCommand, so undo and redo alternate between the two.
 */
namespace CALVETIX.Shared.Base.UndoRedo
{
  public class AddValueCommand : Command, IMalPropertyCommand
  {
     private object key;
     private object value;
    /// <summary>
    /// Stays null when the three-argument constructor is used, and is passed on unchanged to the
    /// inverse.
    /// </summary>
    private object _parentObject;
     
    public AddValueCommand(IReceiver receiver, object key, object value) : base (receiver)
    {
      this.key   = key;
      this.value = value;
    }
    public AddValueCommand (IReceiver receiver, object key, object value, object parentObject) :
    this (receiver, key, value) {
      this._parentObject = parentObject;
    }
    public override ICommand GetInverse()
    {
      return new RemoveValueCommand(receiver, key, value, _parentObject);
    }
    public override void Do()
    {
      receiver.UpdateWithoutUndo(key, value);
    }
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public override object GetSourceObject () {
      return this.key;
    }
    public override CommandActionType GetActionType() {
      return CommandActionType.Configure;
    }
    
    public override string ToString() {
      return "AddValueCommand(" + key + ", " + value + ")";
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
