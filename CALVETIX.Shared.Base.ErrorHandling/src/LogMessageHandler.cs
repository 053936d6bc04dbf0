using System;
using System.IO;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// The message log: messages for the user, written to the message log file that Init names.
    /// A file grown past maxSize is kept as file.1 ... file.maxFiles, the oldest dropped.
    /// </summary>
    public static class LogMessageHandler
    {
        private static readonly object sync = new object();
        private static string logFile;
        private static long maxSize;
        private static int maxFiles;

        public static void Init(string fileName, long maxFileSize, int maxFileCount)
        {
            lock (sync)
            {
                logFile = fileName;
                maxSize = maxFileSize;
                maxFiles = maxFileCount;
            }
        }

        public static void AddMessage(DateTime time, MessageType type, string text, string source)
        {
            AddMessage(MsgSink.MsgSinkOutputWindow, new LogMessage(time, type, text, source));
        }

        public static void AddMessage(MsgSink sink, DateTime time, MessageType type, string text, string source)
        {
            AddMessage(sink, new LogMessage(time, type, text, source));
        }

        public static void AddMessage(MsgSink sink, DateTime time, MessageType type, string text, string source, Guid id)
        {
            AddMessage(sink, new LogMessage(time, type, text, source) { Id = id });
        }

        public static void AddMessage(MsgSink sink, LogMessage message)
        {
            if ((sink & MsgSink.MsgSinkTrace) != 0)
            {
                IpeTrace.Trace(IpeTrace.Severity.MESSAGE, IpeTrace.Filter.UserMessage, message.Source, "{0}: {1}", message.Type, message.Text);
            }

            if ((sink & MsgSink.MsgSinkOutputWindow) == 0)
            {
                return;
            }

            lock (sync)
            {
                if (string.IsNullOrEmpty(logFile))
                {
                    return;
                }

                RollOver(logFile, maxSize, maxFiles);
                File.AppendAllText(logFile, string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}{4}",
                    message.Time, message.Type, message.Source, message.Text, Environment.NewLine));
            }
        }

        /// <summary>Keeps a file grown past maxSize as file.1 ... file.maxFiles, the oldest dropped.</summary>
        internal static void RollOver(string file, long maxSize, int maxFiles)
        {
            if (File.Exists(file) && new FileInfo(file).Length > maxSize)
            {
                for (int i = maxFiles; i > 0; i--)
                {
                    string older = file + "." + i;
                    string newer = i > 1 ? file + "." + (i - 1) : file;
                    if (File.Exists(older))
                    {
                        File.Delete(older);
                    }
                    if (File.Exists(newer))
                    {
                        File.Move(newer, older);
                    }
                }
            }
        }
    }
}
