/*
 * Records a keyed value change from an old value to a new one. Do writes the new value through
 * UpdateWithoutUndo, and the inverse is an UpdateCommand with the two values swapped, so undoing
 * writes the old value back.
 */
using System;
namespace CALVETIX.Shared.Base.UndoRedo
{
  public class UpdateCommand : Command, IMalPropertyCommand {
    private object key;
    private object oldValue;
    private object newValue;
    private object _parentObject;
    public UpdateCommand (IReceiver receiver, object key, object oldValue, object newValue) 
    : base (receiver) {
      this.key = key;
      this.oldValue = oldValue;
      this.newValue = newValue;
    }
    public UpdateCommand (IReceiver receiver, object key, object oldValue, object newValue, object parentObject) :
    this (receiver, key, oldValue, newValue) {
      this._parentObject = parentObject;
    }
    public override ICommand GetInverse () {
      return new UpdateCommand(receiver, key, newValue, oldValue, _parentObject);
    }
    /// <summary>
    /// the two values are equal
    /// </summary>
    public bool ValuesEqual {
      // The undo manager drops any update for which this is true. When newValue is set, the check
      // uses newValue's Equals; when newValue is null, the values count as equal only if oldValue
      // is null too. For example, null and null gives true, while an old value of 5 and a new
      // value of null gives false.
      get {
        if (this.newValue != null) return this.newValue.Equals (this.oldValue);
        return this.oldValue == null;
      }
    }
    public override void Do () {
      receiver.UpdateWithoutUndo(key, newValue);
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
      return "UpdateCommand(" + key + ", " + newValue + ")";
    }
    #region IMalPropertyCommand member
    public object GetParentObject () {
      return this._parentObject;
    }
    public object GetKey () {
      return key;
    }
    public object GetValue () {
      return newValue;
    }
    #endregion
  }
}
