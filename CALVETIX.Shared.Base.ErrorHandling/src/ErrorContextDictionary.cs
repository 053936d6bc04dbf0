/*
 * Stores lists of entries keyed by context-tag strings, on top of DictionaryBase. The indexer
 * casts each stored value to ArrayList, while Keys, Values and Remove pass straight through to the
 * inner Dictionary.
 */
using System.Collections;


namespace CALVETIX.Shared.Base.ErrorHandling
{
  //--------------------------------------------------------------------------
  // ErrorContextDictionary
  //--------------------------------------------------------------------------
  internal class ErrorContextDictionary : DictionaryBase
  {
    //--------------------------------------------------------------------------
    // ErrorContextDictionary Konstruktor
    //--------------------------------------------------------------------------
    internal ErrorContextDictionary() : base()
    {
    }

    //--------------------------------------------------------------------------
    // Item 
    //--------------------------------------------------------------------------
    internal ArrayList this[string contextTag]
    {
      get
      {
        // A tag with no entry gives null here, since the inner dictionary returns null and the
        // cast keeps it null.
        return ((ArrayList)(Dictionary[contextTag]));
      }

      set
      {
        // Assigning to a tag that is already present replaces its list rather than adding a second
        // one.
        Dictionary[contextTag] = value;
      }
    }

    //--------------------------------------------------------------------------
    // Entries
    //--------------------------------------------------------------------------
    internal ICollection Keys
    {
      get { return Dictionary.Keys; }
    }

    //--------------------------------------------------------------------------
    // Item list
    //--------------------------------------------------------------------------
    internal ICollection Values
    {
      get { return Dictionary.Values; }
    }

    //--------------------------------------------------------------------------
    // Remove 
    //--------------------------------------------------------------------------
    internal void Remove(string contextTag)
    {
      // Removing a tag that is not present does nothing.
      Dictionary.Remove(contextTag);
    }
  }
}
