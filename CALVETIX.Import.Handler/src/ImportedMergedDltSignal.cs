/*
 * Builds a DLT signal for merged results: it copies a source signal and, when that signal sits in
 * a DLT message, gives the copy its own message object with the same fields and parent.
 */
using System;

namespace CALVETIX.Import.Handler {
  public class ImportedMergedDltSignal : ImportedDltSignal {

    public ImportedMergedDltSignal(ImportedDltSignal sig) : base(sig) {
      //create new message
      if(sig.Parent is ImportedDltMessage msg) {
        var newMsg = new ImportedDltMessage {
          Parent = msg.Parent,
          Name = msg.Name,
          MessageInfo = msg.MessageInfo,
          NumberOfArguments = msg.NumberOfArguments,
          ApplicationId = msg.ApplicationId,
          ContextId = msg.ContextId,
          MessageId = msg.MessageId,
          Length = msg.Length,
          SourceFileName = msg.SourceFileName,
          LineNumber = msg.LineNumber
        };
        // Assigning Parent also re-caches the protocol from the new message's parent, which is the
        // source message's parent.
        Parent = newMsg;
      }
    }

    public override void CompareSignalProperties(ImportedSignalBase sig) {
      base.CompareSignalProperties(sig);
    }
  }
}
