/*
 * A module node that holds signals as its children. AddSignal, RemoveSignal and InsertSignalAt go
 * through the base node's child methods. Add and Remove change childList directly and bypass
 * AddChild and RemoveChild.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class SignalList : MalModule, ISignalList
    {
        public SignalList()
            : base()
        {
        }

        public SignalList(IDServer idServer)
            : this()
        {
            // After the default constructor, the node takes its id from the IDServer.
            id = idServer.GetNextId();
        }

        public void AddSignal(Signal signal)
        {
            AddChild(signal);
        }

        public void RemoveSignal(Signal signal)
        {
            RemoveChild(signal);
        }

        public void Add(Signal signal)
        {
            // Appends directly to childList, without going through AddChild.
            childList.Add(signal);
        }

        public void Remove(Signal signal)
        {
            childList.Remove(signal);
        }

        public void InsertSignalAt(Signal signal, int pos)
        {
            InsertChildAt(pos, signal);
        }
    }
}
