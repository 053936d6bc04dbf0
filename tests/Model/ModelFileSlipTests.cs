using System;
using System.Collections.Generic;
using System.IO;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.Model
{
    /// <summary>Values that a configuration file and the message log must give back as they were stored.</summary>
    [Collection("ApplicationSettings")]
    public class ModelFileSlipTests
    {
        [Fact]
        public void EmptyStringOfAConfigurationFileIsReadBackEmpty()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            TestNode root = new TestNode(new IDServer());
            root.SetOrAddValue("comment", string.Empty);
            using (XmlModelWriter writer = new XmlModelWriter(file, DocumentType.AcquisitionConfiguration, 0x060200))
                writer.Write(root);
            IPEmotionFactory factory = new IPEmotionFactory();
            factory.AddPrefix(typeof(TestNode).Namespace, typeof(TestNode).Assembly);

            TestNode read = (TestNode)new XmlModelReader(file, 0x060200).Read(factory);
            File.Delete(file);

            Assert.Equal(string.Empty, read.GetValue("comment"));
        }

        [Fact]
        public void MessageWithoutSourceIsReadWithTheMessagesAfterIt()
        {
            DateTime start = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            LogDatabaseHandler.Delete();
            LogDatabaseHandler.Insert(new List<LogMessage>
            {
                new LogMessage(start, MessageType.Warning, "no source", null),
                new LogMessage(start.AddMinutes(1), MessageType.Warning, "later", "source"),
            });
            List<LogMessage> messages = new List<LogMessage>();
            LogDatabaseHandler.ReadAll(messages);
            LogDatabaseHandler.Delete();

            Assert.Equal(new[] { "no source", "later" }, messages.ConvertAll(m => m.Text));
            Assert.Null(messages[0].Source);
        }
    }
}
