using System;
using System.IO;

namespace CALVETIX.Shared.Base.ErrorHandling
{
    /// <summary>
    /// The program's trace file. Init opens it; each Trace line is written when its filter bit is
    /// set in the mask (TraceSettings/categoryFilter of the settings file, hexadecimal).
    /// </summary>
    public static class IpeTrace
    {
        /// <summary>How serious a traced event is; written into the line.</summary>
        public enum Severity
        {
            Error,
            Warning,
            Info,
            Debug,
            Exception,
            SUCCESS,
            MESSAGE,
            Normal,
            Detail,
            Event
        }

        /// <summary>
        /// What a line is about; one bit each, selected by the mask given to Init (the default
        /// mask 3 writes errors and warnings). Append new meanings with the next free bit.
        /// </summary>
        [Flags]
        public enum Filter : uint
        {
            Error = 0x1,
            Warning = 0x2,
            Release = 0x4,
            Base = 0x8,
            CONFIGURATION = 0x10,
            OutputWindow = 0x20,
            Communication = 0x40,
            UserMessage = 0x80,
            DEBUG = 0x100,
            Test = 0x200,
            All = 0xFFFFFFFF
        }

        private static readonly object sync = new object();
        private static StreamWriter writer;
        private static uint filterMask;

        /// <summary>Opens (replaces) the trace file at path; mask selects the filters written.</summary>
        public static void Init(string path, uint mask)
        {
            lock (sync)
            {
                if (writer != null)
                {
                    writer.Dispose();
                }
                filterMask = mask;
                writer = new StreamWriter(path, false) { AutoFlush = true };
            }
        }

        /// <summary>Traces a plain message that has no category.</summary>
        public static void Trace(Severity severity, Filter filter, string message)
        {
            Trace(severity, filter, string.Empty, "{0}", message);
        }

        public static void Trace(Severity severity, Filter filter, string category, string format, params object[] args)
        {
            lock (sync)
            {
                if (writer == null || ((uint)filter & filterMask) == 0)
                {
                    return;
                }
                string text = args != null && args.Length > 0 ? string.Format(format, args) : format;
                writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}: {4}", DateTime.Now, severity, filter, category, text);
            }
        }
    }
}
