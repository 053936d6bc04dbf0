/*
 * An ExtendedApplicationException always created with ErrorCode.UserException, with or without an
 * inner exception. It carries module, error and tip texts, and UserMessage turns them into a
 * formatted message.
 */
using System;


namespace CALVETIX.Shared.Base.ErrorHandling
{    
  public class ExtendedUserApplicationException: ExtendedApplicationException
  {
    //--------------------------------------------------------------------------
    // Constructor
    //--------------------------------------------------------------------------
    public ExtendedUserApplicationException(): base(ErrorCode.UserException)
    {
    }
    
    //--------------------------------------------------------------------------
    // Constructor
    //--------------------------------------------------------------------------    
    public ExtendedUserApplicationException(Exception innerException): base(ErrorCode.UserException, innerException)
    {
    }

    //--------------------------------------------------------------------------
    // UserMessage
    //--------------------------------------------------------------------------
    public string UserMessage 
    {
      get 
      {   
        // Each read clears errorInfo before adding the three values, so the message reflects the
        // current property values, including any set after an earlier read.
        errorInfo.ClearErrorInfos();
        // Values that were never set are passed on as null.
        errorInfo.AddInfo(AddInfoKey.ErrorModul, this.ErrorModul);
        errorInfo.AddInfo(AddInfoKey.ErrorText, this.ErrorText);
        errorInfo.AddInfo(AddInfoKey.TipText, this.TipText);        
        // messageBuilder is a static field shared by every exception. It is handed this exception,
        // which now holds the errorInfo just filled.
        return ExtendedApplicationException.messageBuilder.FormatMessage(this);
      }
    }

    //--------------------------------------------------------------------------
    // ErrorModul
    //--------------------------------------------------------------------------
    public string ErrorModul { get; set; }

    //--------------------------------------------------------------------------
    // ErrorText
    //--------------------------------------------------------------------------
    public string ErrorText { get; set; }

    //--------------------------------------------------------------------------
    // TipText
    //--------------------------------------------------------------------------
    public string TipText { get; set; }
  }
}
