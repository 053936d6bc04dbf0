/*
 * Tests the error-handling helpers one by one: the error handler's collection keyed by context tag
 * and its log lines, a user exception's message, the time-ordered status list, the filtered trace
 * file and the message log. The trace and message-log tests call static Init methods, so each of
 * them sets its own file up. The xUnit collection attribute keeps these tests from running in
 * parallel with other tests in the same collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.ErrorHandling
{
    [Collection("ApplicationSettings")]
    public class ErrorHandlingTests
    {
        /// <summary>
        /// Carries the tag that the handler groups errors by, and the log flags for that one error.
        /// </summary>
        private class Context : IErrorContext
        {
            public string Tag { get; set; }
            public LogfileFlags Flags { get; set; }
        }

        /// <summary>
        /// Collects written lines in memory, so the test can check exactly what reached the log.
        /// </summary>
        private class Logfile : ILogfileWriter
        {
            public readonly List<string> Lines = new List<string>();
            public void WriteLine(string line) { Lines.Add(line); }
        }

        [Fact]
        public void ErrorsAreCollectedQueriedAndRemovedByContext()
        {
            Logfile log = new Logfile();
            // The asserts expect exactly one log line, from the one error whose context carries
            // write flags; neither the handler's own Disable flags nor the Disable context write
            // anything.
            ErrorHandler handler = new ErrorHandler(log, LogfileFlags.Disable, new MessageBuilder());
            var missing = new ExtendedApplicationException(ErrorCode.KeyNotExists).AddInfo(AddInfoKey.VALUE, "Rate").AddInfo(AddInfoKey.PARENT, "Channel");
            var other = new ExtendedApplicationException(ErrorCode.FileNotFound);
            var flags = LogfileFlags.WriteMessage | LogfileFlags.WriteWithTag | LogfileFlags.WriteCode;
            handler.Add(missing, new Context { Tag = "Import", Flags = flags });
            handler.Add(other, new Context { Tag = "Import", Flags = LogfileFlags.Disable });
            // Added without a context, so it does not count toward "Import" and, after removal by
            // tag, is left as the only entry at index 0.
            handler.Add(other);

            Assert.Equal(2, handler.GetInfosByContext("Import").Count);
            Assert.Equal("[Import] Key Rate does not exist in Channel. (Code=KeyNotExists, " + (int)ErrorCode.KeyNotExists + ")", Assert.Single(log.Lines));

            handler.Remove(missing);
            Assert.Single(handler.GetInfosByContext("Import"));
            handler.Remove("Import");
            // Once no error carries the tag, the query returns null rather than an empty list.
            Assert.Null(handler.GetInfosByContext("Import"));
            Assert.Same(other, handler[0]);
        }

        [Fact]
        public void UserMessageShowsModuleTextAndTip()
        {
            var e = new ExtendedUserApplicationException { ErrorModul = "Import", ErrorText = "File is empty.", TipText = "Choose another file." };
            Assert.Equal("Import: File is empty. Choose another file.", e.UserMessage);
        }

        [Fact]
        public void StatusListKeepsNewestFirstAndRemovesByIdAndType()
        {
            var list = new ObjectStatusInfoList();
            DateTime now = DateTime.Now;
            // Ordered by time stamp, the newer entry goes first; AddStatus then appends the
            // configuration status after both.
            list.AddStatusMessageByTime(new HardwareStatusInfo(StatusType.STATUS_WARNING, "A", "old", 1, now.AddMinutes(-1)));
            list.AddStatusMessageByTime(new HardwareStatusInfo(StatusType.STATUS_INFORMATION, "B", "new", 2, now));
            list.AddStatus(new ConfigurationStatusInfo("C", "config"));

            Assert.Equal(new[] { "new", "old", "config" }, list.ConvertAll(s => s.StateInformation));
            Assert.True(list.ContainsInformation());
            // Removes the information entry, id 2, and leaves the warning and the configuration
            // status.
            list.RemoveInformations();
            Assert.False(list.ContainsStatus(2));
            Assert.False(list.RemoveStatus(2));
            Assert.True(list.RemoveConfigurationStatus());
            Assert.False(list.RemoveConfigurationStatus());
            Assert.True(list.RemoveStatus(1));
            Assert.Empty(list);
        }

        [Fact]
        public void TraceLineIsWrittenOnlyWhenItsFilterIsOn()
        {
            string file = Path.GetTempFileName();
            IpeTrace.Init(file, (uint)(IpeTrace.Filter.Error | IpeTrace.Filter.Base));
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "IO", "written {0}", 1);
            IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Warning, "IO", "filtered {0}", 2);
            // Points tracing at a new file with every filter off before the first file is read.
            IpeTrace.Init(Path.GetTempFileName(), 0);

            string trace = File.ReadAllText(file);
            Assert.Contains("Error [Base] IO: written 1", trace);
            Assert.DoesNotContain("filtered", trace);
        }

        [Fact]
        public void MessageReachesTheMessageLogWhichKeepsOldFiles()
        {
            string file = Path.GetTempFileName();
            LogMessageHandler.Init(file, 10, 2);
            LogMessageHandler.AddMessage(DateTime.Now, MessageType.Warning, "first", "Test");
            LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, DateTime.Now, MessageType.Error, "trace only", "Test");
            LogMessageHandler.AddMessage(DateTime.Now, MessageType.Error, "second", "Test");

            // The first message is expected in the file with the suffix ".1", and the current file
            // must end with the second, so the log rolled over between the two.
            Assert.Contains("Warning\tTest\tfirst", File.ReadAllText(file + ".1"));
            Assert.EndsWith("Error\tTest\tsecond" + Environment.NewLine, File.ReadAllText(file));
        }
    }
}
