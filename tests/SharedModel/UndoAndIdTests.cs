/*
 * Checks the undo manager and the ID server. A stub receiver keeps updated values in a dictionary,
 * so undo and redo of two recorded updates can be seen as one step. An update to the same value is
 * not recorded. IDs count up from their start.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Base.UndoRedo;
using CALVETIX.Shared.Model;
using Xunit;

namespace CALVETIX.Tests.SharedModel
{
    public class UndoAndIdTests
    {
        /// <summary>
        /// Only UpdateWithoutUndo has an effect, writing into Values. The other callbacks do
        /// nothing because these tests use update commands only.
        /// </summary>
        class Receiver : IReceiver
        {
            public readonly Dictionary<object, object> Values = new Dictionary<object, object>();
            public void AddWithoutUndo(object child) { }
            public void InsertWithoutUndo(int index, object child) { }
            public void DelWithoutUndo(object child) { }
            public void UpdateWithoutUndo(object key, object objValue) { Values[key] = objValue; }
            public void RemoveWithoutUndo(object key, object objValue) { }
            public void NotifyUndoRedo(ICommand command) { }
        }

        [Fact]
        public void RecordedChangesUndoAndRedoAsOneStep()
        {
            var receiver = new Receiver();
            receiver.Values["a"] = 1;
            receiver.Values["b"] = 2;
            var undo = new UndoManager();
            // Commands made between StartRecord and StopRecord go onto the undo stack as one entry
            // named "edit".
            undo.StartRecord();
            undo.Do(new UpdateCommand(receiver, "a", 1, 10));
            undo.Do(new UpdateCommand(receiver, "b", 2, 20));
            undo.StopRecord("edit");
            Assert.Equal(1, undo.GetUndoStackCount());

            // One Undo restores both old values, in either key.
            undo.Undo();
            Assert.Equal(1, receiver.Values["a"]);
            Assert.Equal(2, receiver.Values["b"]);
            Assert.True(undo.IsRedoable);

            undo.Redo();
            Assert.Equal(10, receiver.Values["a"]);
            Assert.Equal(20, receiver.Values["b"]);
            // After Redo the single step is back on the undo side, so nothing is left to redo.
            Assert.False(undo.IsRedoable);
        }

        [Fact]
        public void UnchangedValueIsNotRecorded()
        {
            var undo = new UndoManager();
            // Old and new value are both 5, so nothing is pushed and there is nothing to undo.
            undo.Do(new UpdateCommand(new Receiver(), "a", 5, 5));
            Assert.False(undo.IsUndoable);
        }

        [Fact]
        public void IdServerHandsOutIdsFromItsStart()
        {
            var ids = new IDServer();
            // A new server starts at 1. SetStartId makes the next ID exactly 100. A server started
            // at INVALID_ID hands out only INVALID_ID.
            Assert.Equal(1, ids.GetNextId());
            Assert.Equal(2, ids.GetNextId());
            ids.SetStartId(100);
            Assert.Equal(100, ids.GetNextId());
            Assert.Equal(IDServer.INVALID_ID, new IDServer(IDServer.INVALID_ID).GetNextId());
        }
    }
}
