/*
 * Extends the keyed parameter table with an ordered, untyped child list that subclasses such as
 * CustomKeyValues build on. AddChild appends, and RemoveChild drops the first equal entry.
 * ReadObject and the ChildList setter replace the stored references instead of copying them.
 */
using System;
using System.Collections;

namespace CALVETIX.IPEmotion.Model
{
  public class ValueObjectEx : ValueObject
  {
    protected ArrayList childList;

    public ValueObjectEx()
    {
      childList = new ArrayList();
    }

    public ArrayList ChildList
    {
      get { return childList; }
      set { childList = value; }
    }

    /// <summary>
    /// AddChild
    /// </summary>
    /// <returns>void</returns>

    public void AddChild(Object child)
    {
      childList.Add(child);
    }

    /// <summary>
    /// RemoveChild
    /// </summary>
    /// <returns>void</returns>

    public void RemoveChild(Object child)
    {
      childList.Remove(child);
    }

    /// <summary>
    /// ReadObject
    /// </summary>
    /// <returns>void</returns>

    public void ReadObject(Hashtable parameterList, ArrayList childrenList)
    {
      paramList = parameterList;
      childList = childrenList;
    }

    /// <summary>
    /// Empty hook that subclasses may override.
    /// </summary>
    public virtual void AdaptFromValueObject()
    {
    }
  }
}
