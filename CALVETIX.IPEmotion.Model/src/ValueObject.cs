/*
 * Stores an object's parameters in a Hashtable keyed by arbitrary objects. Enum keys are turned
 * into their names, so an enum member and its name string address the same entry. Reads and plain
 * writes use the table directly, while the SetOrAddValue overload that takes an UndoManager sends
 * changes through update or add commands. The IReceiver members write to the table without
 * recording undo steps, and child-list operations throw.
 */
using System;
using System.Collections;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.IPEmotion.Base;


namespace CALVETIX.IPEmotion.Model
{
  public class ValueObject : IReceiver
  {
    protected Hashtable paramList;

    public ValueObject()
      : base()
    {
      paramList = new Hashtable();
    }

    /// <summary>
    /// HasValue
    /// </summary>
    /// <returns>bool</returns>

    public bool HasValue(Object key)
    {
      // Example: the enum member Mode.Fast becomes the key "Fast", so it matches a value stored
      // under the string "Fast".
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      return paramList.ContainsKey(key);
    }

    /// <summary>
    /// Get Value
    /// </summary>
    /// <returns>Object</returns>

    public Object GetValue(Object key)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      return paramList[key];
    }

    /// <summary>
    /// Get Value
    /// </summary>
    /// <returns>Object</returns>

    public Object GetValue(Object key, Object defaultValue)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      // HasValue is checked instead of testing the lookup for null, so a stored null comes back as
      // null and is not replaced by defaultValue.
      if (HasValue(key) == false)
        return defaultValue;

      return paramList[key];
    }

    /// <summary>
    /// SetOrAddValue
    /// </summary>
    /// <returns>bool</returns>

    public bool SetOrAddValue(Object key, Object value)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      // The indexer adds a missing key or overwrites an existing one, so the result is always
      // true.
      paramList[key] = value;
      return true;
    }

    /// <summary>
    /// SetOrAddValue
    /// </summary>
    /// <returns>bool</returns>

    public bool SetOrAddValue(Object key, Object value, UndoManager undoManager)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      if (paramList.Contains(key) == true)
      {
        // Values are compared by ToString, so an unchanged value (for example 5 and "5") records
        // no undo step and returns false; a null value equals only a stored null.
        if (value?.ToString() == paramList[key]?.ToString())
          return false;

        // With an undo manager, the old and new values go into a command passed to Do instead of
        // being written here; without one, the table is written directly.
        if (undoManager != null)
        {
          ICommand cmd = new UpdateCommand(this, key, paramList[key], value);
          undoManager.Do(cmd);
        }
        else
        {
          paramList[key] = value;
        }
      }
      else
      {
        if (undoManager != null)
        {
          // A new key becomes an add command rather than an update, because there is no old value
          // to record.
          ICommand cmd = new AddValueCommand(this, key, value);
          undoManager.Do(cmd);
        }
        else
        {
          paramList[key] = value;
        }
      }

      return true;
    }

    /// <summary>
    /// RemoveValue
    /// </summary>
    /// <returns>void</returns>

    public void RemoveValue(Object key)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      if (ParamList.Contains(key) == false)
        return;

      paramList.Remove(key);
    }

    public Hashtable ParamList
    {
      get { return paramList; }
    }

    public void WriteObject(out Hashtable parameterList)
    {
      // The caller receives the live table, not a copy, so its changes show up in this object.
      parameterList = paramList;
    }

    public void ReadObject(Hashtable parameterList)
    {
      // Replaces the table reference with the caller's, so later changes through either side
      // affect both.
      paramList = parameterList;
    }

    // IReceiver members
    public void UpdateWithoutUndo(Object key, Object objValue)
    {
      if (key.GetType().IsEnum == true)
        key = key.ToString();

      paramList[key] = objValue;
    }

    public void RemoveWithoutUndo(Object key, Object objValue)
    {
      paramList.Remove(key);
    }

    /// <summary>
    /// AddWithoutUndo
    /// </summary>
    /// <returns>void</returns>
    public void AddWithoutUndo(Object child)
    {
      // All three child operations throw NotAvailableException, because this class keeps only
      // keyed values.
      throw new NotAvailableException(this, "AddWithoutUndo");
    }

    /// <summary>
    /// DelWithoutUndo
    /// </summary>
    /// <returns>void</returns>

    public void DelWithoutUndo(Object child)
    {
      throw new NotAvailableException(this, "DelWithoutUndo");
    }

    /// <summary>
    /// InsertWithoutUndo
    /// </summary>
    /// <returns>void</returns>

    public void InsertWithoutUndo(int index, Object child)
    {
      throw new NotAvailableException(this, "InsertWithoutUndo");
    }
    public void NotifyUndoRedo(ICommand command)
    {
    }
  }
}
