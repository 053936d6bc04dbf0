using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent the special task of the database object</para>
    /// </summary>
    public class MalPropertySpecialTask : MalPropertyEnum
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalPropertySpecialTask()
        {
            MalValueList ValueList = this.ValueList;
            if (ValueList == null)
            {
                ValueList = new MalValueList();
                this.AddChild(ValueList);
            }

            // One entry is added for every SpecialTask member, stored as an int and captioned with
            // its task name.
            Array specialTasks = Enum.GetValues(typeof(SpecialTask));
            foreach (SpecialTask specialTask in specialTasks)
            {
                 ValueList.ChildList.Add(new MalValue((int)specialTask, specialTask.GetTaskName()));
            }
        }

        /// <summary>
        /// Gets the MalPropertyType of the MalPropertySpecialTask
        /// </summary>
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }


        /// <summary>
        /// Enum values are converted to ints before the string comparison, because the list stores ints.
        /// </summary>
        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return String.Empty;
            }

            if (value is SpecialTask)
            {
                value = (int)(SpecialTask)value;
            }

            foreach (MalValue mi in this.ValueList)
            {
                if (value.ToString() == mi.Value.ToString())
                    return mi.Caption;
            }
            return String.Empty;
        }


        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
}
