using System;
using System.Diagnostics;
using System.IO;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// A trace listener writing to a log file of its own, e.g. the log of an import. A file grown
    /// past maxFileSize is kept as file.1 ... file.maxFileCount, the oldest dropped.
    /// </summary>
    public class IpeLogTraceListener : TraceListener
    {
        private readonly string fileName;
        private readonly long maxFileSize;
        private readonly int maxFileCount;

        public IpeLogTraceListener(string fileName, long maxFileSize, int maxFileCount)
        {
            this.fileName = fileName;
            this.maxFileSize = maxFileSize;
            this.maxFileCount = maxFileCount;
        }

        public override void Write(string message)
        {
            LogMessageHandler.RollOver(fileName, maxFileSize, maxFileCount);
            File.AppendAllText(fileName, message);
        }

        public override void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }
    }
}
