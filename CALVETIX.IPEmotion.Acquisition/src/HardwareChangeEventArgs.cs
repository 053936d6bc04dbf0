/*
 * Carries a hardware change notification as three values fixed at construction and read-only
 * afterwards: a mode, an object ID and a description, with no meaning given to the mode here.
 */
using System;

namespace CALVETIX.IPEmotion.Acquisition
{
    // -------------------------------------------------------------------------
    // HardwareChangeEventArgs
    // -------------------------------------------------------------------------
    //
    public class HardwareChangeEventArgs : EventArgs
    {
        readonly uint mode = 0;
        readonly uint objectId = 0;
        readonly string description = null;

        public HardwareChangeEventArgs(uint mod, uint id, string des)
        {
            mode = mod;
            objectId = id;
            description = des;
        }

        public uint Mode
        {
            get { return mode; }
        }

        public uint ObjectId
        {
            get { return objectId; }
        }

        public string Description
        {
            get { return description; }
        }
    }
}
