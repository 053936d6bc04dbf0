using System;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Marks a property whose changes the script recorder records, under the given script property name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ScriptRecordableAttribute : Attribute
    {
        public ScriptRecordableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
