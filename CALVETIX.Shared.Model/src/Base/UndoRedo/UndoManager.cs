namespace CALVETIX.Shared.Base.UndoRedo
{
  public delegate void UndoRedoStatesChangedEventHandler(object sender, UndoEventArgs e);

	///<summary>
 ///A stack based undo/ redo implementation
 ///the executed command is stored to the undo stack
 ///the undo command is stored to the redo stack
 ///with this, the user will be able to step over the defined uno deep backwards/ forwards
 ///the maximum number of redo/ undo actions should be in the range of 20 - 100
 ///</summary> 
  public class UndoManager {
    private const int DEFAULT_STACK_SIZE = 1000;
    private const int DEFAULT_STEP_COUNT = 100;
    private readonly int maxUndoStepCount;
    private int          recordCounter = 0;
    protected UndoStack  undoStack;
    protected UndoStack  redoStack;
    //privates
    private readonly UndoStack privateCommandUndoStack;
    private readonly UndoStack privateCommandRedoStack;
    private bool undoRedoInProgress = false;

    public event UndoRedoStatesChangedEventHandler UndoRedoStatesChanged;

    public UndoManager()
      : this (DEFAULT_STEP_COUNT)
    {
    }
    public UndoManager (int maxUndoStep) {
      this.maxUndoStepCount = maxUndoStep;
      // DEFAULT_STACK_SIZE is only initial capacity; the depth limit is maxUndoStepCount.
      this.undoStack          = new UndoStack(DEFAULT_STACK_SIZE);
      this.redoStack          = new UndoStack(DEFAULT_STACK_SIZE);
      this.privateCommandRedoStack  = new UndoStack(DEFAULT_STACK_SIZE);
      this.privateCommandUndoStack  = new UndoStack(DEFAULT_STACK_SIZE);
      // No handler can be attached yet during construction, so this never fires.
      if (UndoRedoStatesChanged != null) UndoRedoStatesChanged(this, new UndoEventArgs(this.IsUndoable, this.IsRedoable));
    }
    /// <summary>
    /// start to gather commands to a command collection
    /// finish with calling StopRecord ()
    /// </summary>
    public void StartRecord () {
     // Only the outermost StartRecord trims the oldest entry to keep room for the group; single Do
     // calls do not trim.
     if (recordCounter == 0 && undoStack.Count >= maxUndoStepCount) undoStack.Reduce ();
     recordCounter++;
     // The current stacks are saved and replaced by empty ones, so commands done while recording
     // collect apart and nested recordings stack up.
     UndoStack savedUndoStack = this.undoStack;
     UndoStack savedRedoStack = this.redoStack;
     this.undoStack = new UndoStack  (2000);
     this.redoStack = new UndoStack  (2000);
     this.privateCommandUndoStack.Push (savedUndoStack);
     this.privateCommandRedoStack.Push (savedRedoStack);
   }
   public void StopRecord () {
     this.StopRecord(null);
   }
    /// <summary>
    /// finish the gathering of commands to a command collection 
    /// and put into undo stack
    /// </summary>
    public void StopRecord (object optTag) {
      UndoStack commandUndoStack = this.undoStack;
      // An unmatched StopRecord returns here without touching the counter.
      if (this.privateCommandUndoStack.Count == 0 || this.privateCommandRedoStack.Count == 0) return;
      this.undoStack = (UndoStack)this.privateCommandUndoStack.Pop();
      this.redoStack = (UndoStack)this.privateCommandRedoStack.Pop();
      // An empty recording leaves the restored stacks as they were, including the redo stack.
      if (commandUndoStack.Count > 0)
      {
          // ToArray yields newest first, so the group's Do runs the recorded inverses newest
          // first, which is the correct undo order.
          object[] foundCmds = commandUndoStack.ToArray();
          ICommand[] commandList = new ICommand[foundCmds.Length];
          int i = 0;
          foreach (ICommand foundCommand in foundCmds)
          {
              commandList[i] = foundCommand;
              i++;
          }
          // One command is pushed as is, and only two or more are wrapped in a collection carrying
          // the tag.
          if (commandList.Length > 1)
          {
              CommandCollection commandListCol = new CommandCollection(commandList, optTag);
              this.undoStack.Push (commandListCol);
          }
          else if(commandList.Length==1) this.undoStack.Push (commandList [0]);
          // A new recorded edit makes the previous redo history invalid.
          this.redoStack.Clear(); 
      }
      this.recordCounter--;
    }
    /// <summary>
    /// do the command's Do method and add it to the Undo stack
    /// </summary>
    /// <param name="command"></param>
    public void Do(ICommand command)
    {
        bool canUndo = this.IsUndoable;
        bool canRedo = this.IsRedoable;

        // attention: since the mal allows to write the same value several
        // times the following statement is needed in order to avoid to throw
        // away a user set value because some internal mal actions were performed (s. CheckMALValue())
        // moreover: if one writes a value to a signal and switches the preview on, in that case
        // a MalUpdated is performed which fires a UpdateCommand (s. CMalNodeChecked.Update())
        // that means: since the user wants to set a value back, the update command has to be performed
        // that is because the Signal.Do(UpdateCommand) method will be called and the preview question is open
        // so, we do not want to filter such update commands!!!
        if (command is UpdateCommand && ((UpdateCommand)command).ValuesEqual) 
        {
            return;
        }

        // While an undo or redo replays, nested Do calls are executed but not recorded, so replay
        // does not add history.
        if (!this.undoRedoInProgress)
        {
            // The inverse is stored, so undoing only replays it.
            this.undoStack.Push(command.GetInverse());
            this.redoStack.Clear();
        }
        command.Do();
        
        if (canUndo != this.IsUndoable || canRedo != this.IsRedoable) 
            if (UndoRedoStatesChanged != null) UndoRedoStatesChanged(this, new UndoEventArgs(this.IsUndoable, this.IsRedoable));
    }
    /// <summary>
    /// undo top most undo action
    /// </summary>
    public void Undo () {
      if (undoStack.Count > 0) {
        bool canUndo = this.IsUndoable;
        bool canRedo = this.IsRedoable;
        ICommand cmd = (ICommand)undoStack.Pop();
        this.redoStack.Push(cmd.GetInverse());
        // The flag is reset in finally so a failing command does not leave recording switched off.
        this.undoRedoInProgress = true;
        try {
            cmd.UndoRedo ();
        } finally {
            this.undoRedoInProgress = false;
        }
        if (canUndo != this.IsUndoable || canRedo != this.IsRedoable) 
            if (UndoRedoStatesChanged != null) UndoRedoStatesChanged(this, new UndoEventArgs(this.IsUndoable, this.IsRedoable));
      }
    }
    /// <summary>
    /// redo top most redo action
    /// </summary>
    public void Redo () {
      if (redoStack.Count > 0) {
        bool canUndo = this.IsUndoable;
        bool canRedo = this.IsRedoable;
        ICommand cmd = (ICommand)redoStack.Pop();
        this.undoStack.Push(cmd.GetInverse());
        this.undoRedoInProgress = true;
        try {
            cmd.UndoRedo ();
        } finally {
            this.undoRedoInProgress = false;
        }
        if (canUndo != this.IsUndoable || canRedo != this.IsRedoable) 
            if (UndoRedoStatesChanged != null) UndoRedoStatesChanged(this, new UndoEventArgs(this.IsUndoable, this.IsRedoable));
      }
    }
    public bool IsRedoable {
      get {
        if (redoStack.Count > 0)
          return true;
        return false;
      }
    }
    public bool IsUndoable {
      get {
        if (undoStack.Count > 0)
          return true;
        return false;
      }
    }
    /// <summary>
    /// Also drops any open recording's saved stacks, but the record counter is not reset.
    /// </summary>
    public void Clear () {
        undoStack.Clear();
        redoStack.Clear ();
        privateCommandRedoStack.Clear();
        privateCommandUndoStack.Clear();
        if (UndoRedoStatesChanged != null) UndoRedoStatesChanged(this, new UndoEventArgs(this.IsUndoable, this.IsRedoable));
    }
    /// <summary>
    /// used in changed source management - replace the last command source objset
    /// with the impl. changed mal node model
    /// </summary>
    public object GetLastUndoStackObject () {
      ICommand last = this.undoStack.Pop () as ICommand;
      if (last != null) return last.GetInverse();
      return last;
    }
    public int GetUndoStackCount()
    {
        return this.undoStack.Count;

    }
  }
}
