namespace CALVETIX.Shared.Base.UndoRedo
{
	/// <summary>
  /// Encapsulates an action as a command object by its inverse action information
	/// </summary>
	public abstract class Command : ICommand
  {
    protected IReceiver receiver;

    /// <summary>
    /// Performs the action alone, without notifying the receiver.
    /// </summary>
    public abstract void Do ();
    /// <summary>
    /// executes this command and notifies the listeners
    /// </summary>
    public virtual void UndoRedo () {
      this.Do ();
      receiver.NotifyUndoRedo (this);
    }

    public abstract ICommand GetInverse();
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public abstract object GetSourceObject ();

    public abstract CommandActionType GetActionType();

    /// <summary>
    /// The receiver may be null, as CommandCollection passes it; such a command must override any
    /// member that touches it.
    /// </summary>
    protected Command(IReceiver receiver)
		{
      this.receiver = receiver;
    }
	}
}
