/*
 * Maps string names to string values on DictionaryBase, casting each stored value to string when
 * read.
 */
using System.Collections;


namespace CALVETIX.Shared.Base.ErrorHandling
{
  internal class ErrorInfoDictionary: DictionaryBase
  {      
    public string this[string name]
    { 
      get
      {
        return ((string)(Dictionary[name]));
      }
      
      set
      {
        Dictionary[name] = value;
      }
    }    
  }
}
