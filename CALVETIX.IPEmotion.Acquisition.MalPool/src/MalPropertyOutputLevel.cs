using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I represent the PortLevel of a SAB version</para>
    /// </summary>
    public class MalPropertyOutputLevel : MalPropertyInt32
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MalPropertyOutputLevel()
        {
            // Offers only the values 1 to 3, each captioned with its own number.
            MalValueList ValueList = this.ValueList;
            if (ValueList == null)
            {
                ValueList = new MalValueList();
                this.AddChild(ValueList);
            }

            for (int i = 1; i <= 3; ++i)
            {
                 ValueList.ChildList.Add(new MalValue(i, i.ToString()));
            }
        }


        /// <summary>
        /// <para>Gets the MalPropertyType of the MAL property.</para>
        /// </summary>
        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }

        /// <summary>
        /// Compares by string form, so a boxed 2 and "2" both match; a value not in the list gives
        /// an empty string.
        /// </summary>
        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return String.Empty;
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
