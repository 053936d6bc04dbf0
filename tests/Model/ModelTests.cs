/*
 * Checks the configuration tree model and its storage. The tree tests cover undo of a value
 * change, the refusal to set a missing key or add an existing one, and null handling in the
 * undo-aware set. The file tests write a tree holding values of several types to XML and read it
 * back, and they check the reader's version and document checks. The log tests cover the message
 * database and its size limit. TestNode gives the root its own undo manager, and a child's change
 * lands in that manager, as the undo test shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.Model
{
    /// <summary>A node of a configuration tree; the root holds the undo manager, as a configuration does.</summary>
    public class TestNode : IpeMotionNode
    {
        /// <summary>
        /// Set only on the root in these tests and null on every other node.
        /// </summary>
        private UndoManager undoManager;

        public TestNode() { }

        /// <summary>
        /// Nodes of one tree take their IDs from one shared server, and the file tests compare the
        /// IDs read back against the ones handed out.
        /// </summary>
        public TestNode(IDServer idServer) : base(idServer) { }

        public override UndoManager UndoManager
        {
            // Falls back to the base property when no manager was set, which the undo test relies
            // on when it undoes a child's change through the root.
            get { return undoManager ?? base.UndoManager; }
            set { undoManager = value; }
        }
    }

    public class ConfigurationTreeTests
    {
        [Fact]
        public void ChangedParameterIsUndone()
        {
            IDServer idServer = new IDServer();
            TestNode root = new TestNode(idServer) { UndoManager = new UndoManager() };
            TestNode channel = new TestNode(idServer);
            root.AddChild(channel);
            channel.AddValue("rate", 100);
            channel.SetValue("rate", 200);

            // One Undo reverts only the SetValue from 100 to 200: the child stays attached and
            // keeps its added key, now holding 100 again.
            root.UndoManager.Undo();

            Assert.Same(root, channel.Parent);
            Assert.Equal(100, channel.GetValue("rate"));
        }

        [Fact]
        public void SetOfMissingAndAddOfExistingKeyAreRefused()
        {
            TestNode node = new TestNode(new IDServer());
            // SetOrAddValue adds a key that is missing, and the enum key is read back under its
            // string name.
            node.SetOrAddValue(ParamObject.Key.name, "a");

            Assert.Equal("a", node.GetValue("name"));
            // SetValue only changes an existing key and AddValue only adds a new one, and each
            // refusal is an ExtendedApplicationException that carries its error code.
            Assert.Equal(ErrorCode.KeyNotExists, Assert.Throws<ExtendedApplicationException>(() => node.SetValue("rate", 1)).Code);
            Assert.Equal(ErrorCode.KeyAlreadyExists, Assert.Throws<ExtendedApplicationException>(() => node.AddValue("name", "b")).Code);
        }

        [Fact]
        public void UndoAwareSetReplacesAStoredNullAndStoresANull()
        {
            ValueObject values = new ValueObject();
            // A null is stored first, so the undo-aware overload must replace a stored null and
            // then store a null, reporting true each time.
            values.SetOrAddValue("unit", null);

            Assert.True(values.SetOrAddValue("unit", "V", new UndoManager()));
            Assert.True(values.SetOrAddValue("unit", null, new UndoManager()));
            Assert.Null(values.GetValue("unit"));
        }
    }

    public class ModelFileTests : IDisposable
    {
        /// <summary>
        /// The version the reader accepts, and Save(Version + 1) writes a file one above it.
        /// </summary>
        private const int Version = 0x060200;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own file, which Dispose
        /// deletes.
        /// </summary>
        private readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        private readonly IPEmotionFactory factory = new IPEmotionFactory();

        public ModelFileTests()
        {
            // Registers the namespaces of the test node and of the model list types with their
            // assemblies, so the reader's factory can create both kinds of object.
            factory.AddPrefix(typeof(TestNode).Namespace, typeof(TestNode).Assembly);
            factory.AddPrefix(typeof(ParamObjectList).Namespace, typeof(ParamObjectList).Assembly);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        /// <summary>
        /// Builds a root with values of several types (a string with spaces, double, long, bool,
        /// UTC time, enum, byte array and custom key values), an attribute, and a child with a
        /// grandchild. It writes the tree at the given version and returns it for comparison.
        /// </summary>
        private TestNode Save(int version)
        {
            IDServer idServer = new IDServer();
            TestNode root = new TestNode(idServer);
            root.SetOrAddValue("name", " Config 1 ");
            root.SetOrAddValue("rate", 0.1);
            root.SetOrAddValue("count", 7L);
            root.SetOrAddValue("active", true);
            root.SetOrAddValue("created", new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc));
            root.SetOrAddValue("group", GroupType.Channel);
            root.SetOrAddValue("data", new byte[] { 1, 2, 255 });
            CustomKeyValues custom = new CustomKeyValues();
            custom.SetCustomValue("unit", "V");
            root.SetOrAddValue("custom", custom);
            root.SetAttribute("versionModel", "1.2");
            TestNode child = new TestNode(idServer);
            child.SetOrAddValue("name", "Channel");
            root.AddChild(child);
            child.AddChild(new TestNode(idServer));
            using (XmlModelWriter writer = new XmlModelWriter(file, DocumentType.AcquisitionConfiguration, version))
            {
                writer.Write(root);
                // Close runs inside the using block, but the empty-string test writes without it,
                // so disposal alone also finishes the file.
                writer.Close();
            }
            return root;
        }

        [Fact]
        public void SavedTreeIsReadBack()
        {
            TestNode saved = Save(Version);

            XmlModelReader reader = new XmlModelReader(file, Version);
            TestNode read = (TestNode)reader.Read(factory);

            // Compare skips the byte array and the custom values, which are then checked one by
            // one.
            Assert.True(read.Compare(saved, new[] { "data", "custom" }));
            Assert.Equal(new byte[] { 1, 2, 255 }, read.GetValue("data"));
            Assert.Equal("V", ((CustomKeyValues)read.GetValue("custom")).GetCustomValue("unit"));
            Assert.Equal("1.2", read.GetAttribute("versionModel"));
            // IDs survive the round trip, the child gets its parent back, and MaxID equals the
            // grandchild's ID, the last one handed out by the shared server.
            Assert.Equal(((TestNode)saved.ChildList[0]).ID, ((TestNode)read.ChildList[0]).ID);
            Assert.Same(read, ((TestNode)read.ChildList[0]).Parent);
            Assert.Equal(DocumentType.AcquisitionConfiguration, reader.DocType);
            Assert.Equal(((TestNode)((TestNode)saved.ChildList[0]).ChildList[0]).ID, reader.MaxID);
        }

        [Fact]
        public void FileOfNewerVersionIsRefused()
        {
            // A file one version above the reader's is refused with a message, while
            // CreateCompatibleModelReader reads it and reports the file's own version.
            Save(Version + 1);

            ApplicationException refused = Assert.Throws<ApplicationException>(() => new XmlModelReader(file, Version).Read(factory));
            XmlModelReader compatible = XmlModelReader.CreateCompatibleModelReader(file);

            Assert.Equal("IPEmotion configuration file is from a newer version.", refused.Message);
            Assert.IsType<TestNode>(compatible.Read(factory));
            Assert.Equal(Version + 1, compatible.Version);
        }

        [Fact]
        public void OtherXmlIsNoConfigurationFile()
        {
            // This is well-formed XML with another root element, so the compatible factory returns
            // null and a direct read throws.
            File.WriteAllText(file, "<Settings version=\"1\"/>");

            Assert.Null(XmlModelReader.CreateCompatibleModelReader(file));
            Assert.Equal("File is not an IPEmotion configuration file.",
                         Assert.Throws<ApplicationException>(() => new XmlModelReader(file, Version).Read(factory)).Message);
        }

        [Fact]
        public void EmptyStringOfAConfigurationFileIsReadBackEmpty()
        {
            TestNode root = new TestNode(new IDServer());
            // An empty string must come back as an empty string and not as null.
            root.SetOrAddValue("comment", string.Empty);
            using (XmlModelWriter writer = new XmlModelWriter(file, DocumentType.AcquisitionConfiguration, Version))
                writer.Write(root);

            TestNode read = (TestNode)new XmlModelReader(file, Version).Read(factory);

            Assert.Equal(string.Empty, read.GetValue("comment"));
        }
    }

    [Collection("ApplicationSettings")]
    public class LogDatabaseTests
    {
        [Fact]
        public void MessagesAreStoredReadAndShrunkToTheLimit()
        {
            DateTime start = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Insert, read and shrink all work on one shared database, so the test clears it both
            // before and after.
            LogDatabaseHandler.Delete();
            LogDatabaseHandler.Insert(Enumerable.Range(0, 5).Select(i => new LogMessage(start.AddMinutes(i), MessageType.Warning, "text" + i, "source")).ToList());
            List<LogMessage> messages = new List<LogMessage>();
            // ReadAll fills the given list, and the asserts show oldest first, with the fifth
            // message at index 4.
            LogDatabaseHandler.ReadAll(messages);

            // FifoHandlerCount shrinks the stored messages in place, and the second read sees the
            // result.
            LogDatabaseHandler.FifoHandlerCount(2);
            List<LogMessage> kept = new List<LogMessage>();
            LogDatabaseHandler.ReadAll(kept);
            LogDatabaseHandler.Delete();

            Assert.Equal(5, messages.Count);
            Assert.Equal(start.AddMinutes(4), messages[4].Time);
            Assert.Equal(MessageType.Warning, messages[4].Type);
            Assert.Equal("source", messages[4].Source);
            // The third newest message gives the limit; the older ones go.
            Assert.Equal(new[] { "text2", "text3", "text4" }, kept.Select(m => m.Text));
        }

        [Fact]
        public void MessageWithoutSourceIsReadWithTheMessagesAfterIt()
        {
            DateTime start = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            LogDatabaseHandler.Delete();
            // The null source is stored and must neither drop nor reorder the message that follows
            // it.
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
