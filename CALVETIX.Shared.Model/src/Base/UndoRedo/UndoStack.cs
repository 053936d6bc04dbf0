using System.Collections;
namespace CALVETIX.Shared.Base.UndoRedo
{
	/// <summary>
	/// A simple private stack implementation
  /// the undo manager uses 2 stack instances - the undo stack and a redo stack
	/// </summary>
  public class UndoStack : IEnumerable {
    private readonly ArrayList stack;
    public UndoStack (int maxDeep) {
      this.stack = new ArrayList (maxDeep);
    }
    public object Pop () {
        // Throws on an empty stack, so callers must check Count first.
        object last = stack[0];
        stack.RemoveAt (0);
        return last;
    }
    public void Push (object obj) {
        stack.Insert (0, obj);
    }
    /// <summary>
    /// reduces the current stack by its oldest element
    /// </summary>
    public void Reduce () {
        // Removes the oldest entry; throws when the stack is empty.
        stack.RemoveAt(stack.Count - 1); // remove last element
    }
    // some properties
    public int Count {
        get { return this.stack.Count; }
    }
    public void Clear () {
        this.stack.Clear();
    }
    public object[] ToArray() {
        return this.stack.ToArray();
    }
    #region IEnumerable member
    public IEnumerator GetEnumerator () {
      return this.stack.GetEnumerator();
	}
    #endregion
	}
}
