using System;

namespace CALVETIX.Shared.Base.UndoRedo
{
	/// <summary>
	/// collection of commands
  /// this is usefull if a cmd. sequence should get undone/ und re done as one action
	/// </summary>
  public class CommandCollection : Command
  {
    private ICommand[] commandList;
    protected object description;

    public CommandCollection(ICommand[] commandList, object description) : base (null)
    {
      this.commandList = commandList;
      this.description = description;
    }
    /// <summary>
    /// executes the add i.e. 'Do' command encapsulating action
    /// </summary>
    public override void Do ()
    {
      foreach (ICommand command in commandList)
        command.Do();
    }
    /// <summary>
    /// Calls each child's UndoRedo rather than this one's base version, which would dereference the
    /// null receiver.
    /// </summary>
    public override void UndoRedo ()
    {
      foreach (ICommand command in commandList)
        command.UndoRedo();
    }

    public override ICommand GetInverse()
    {
      ICommand[] commandInversList;
      // Inverses are stored in reverse order so the last action is undone first, e.g. [A, B, C]
      // gives [C⁻¹, B⁻¹, A⁻¹].
      commandInversList= new Command[commandList.Length];
      for (int i = 0; i < commandInversList.Length; i++)
        commandInversList [commandInversList.Length - 1 -i] = commandList [i].GetInverse ();
      // The description is kept, so undo and redo of a group show the same text.
      return new CommandCollection(commandInversList, this.description);
    }
    /// <summary>
    /// gets/sets the description - usually a string
    /// </summary>
    public virtual object Description
    {
        get { return description; }
        set { description = value; }
    }
    /// <summary>
    /// the source object wich was used to create this command object
    /// </summary>
    /// <returns>source object</returns>
    public override object GetSourceObject () {
        // A group has no single source object, so callers must expect null.
        return null;
    }

    public override CommandActionType GetActionType() {
        return CommandActionType.Collection;
    }
    public override string ToString() {
        return String.Format ("CommandCollection[{0}] // {1}", commandList.Length, Description);
        
    }
  }
}
