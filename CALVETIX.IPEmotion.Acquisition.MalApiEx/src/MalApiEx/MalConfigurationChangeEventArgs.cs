/*
 * Describes a configuration change as a flagged action with a parameter name, a value and the
 * affected nodes. Both constructors fill the same properties, and the setters are private, so the
 * arguments cannot change after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalApiEx
{
    /// <summary>
    /// Each member is a distinct bit, so actions can be combined with bitwise OR, for example Add |
    /// Move gives 0x12.
    /// </summary>
    [Flags]
    public enum MalConfigurationAction : uint
    {
        Configure = 0x00000001,
        Add = 0x00000002,
        Delete = 0x00000004,
        Clear = 0x00000008,
        Move = 0x00000010,
        AdjustToSensorDatabase = 0x00000100,
        AdjustOffset = 0x00000200
    }

    public class MalConfigurationChangeEventArgs : EventArgs
    {
        public MalConfigurationChangeEventArgs(MalConfigurationAction action, string parameter, object value, IList malNodeList)
        {
            Action = action;
            Parameter = parameter;
            Value = value;
            MalNodeList = malNodeList;
        }

        /// <summary>
        /// Wraps the single node in a new one-element list so consumers always read MalNodeList as
        /// an IList; a null node becomes a list holding null.
        /// </summary>
        public MalConfigurationChangeEventArgs(MalConfigurationAction action, string parameter, object value, IMalNode malNode)
        {
            Action = action;
            Parameter = parameter;
            Value = value;
            MalNodeList = new List<IMalNode>();
            MalNodeList.Add(malNode);
        }

        public MalConfigurationAction Action { get; private set; }
        public string Parameter { get; private set; }
        public object Value { get; private set; }
        public IList MalNodeList { get; private set; }
    }
}
