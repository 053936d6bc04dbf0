using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I define the representation of a special value within a measurement signal.</para>
    /// <para>Should I equal a value which is covered by one of my enumerators, this enumerator is used.</para>
    /// <para>I am dependent from my counterpart @see MalPropertyDataType.</para>
    /// </summary>
    public class MalPropertyNoValueValue : MalPropertyString
    {
        /// <summary>
        /// Rebuilds the value list from the channel's data type, so only the no-value kinds that
        /// this type supports can be chosen.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalMember malMemberClone = base.CreateHarmonizeClone(malNode);

            // --- change the value list because this depends on the dataType ---
            IMalChannel channel = malNode as IMalChannel;

            if (channel == null)
            {
                return malMemberClone;
            }

            // --- first check the dataType ---
            DataType dataType = channel.DataType;

            // The map is reset to the single data type of this channel; Harmonize then adds
            // further channels' types to it.
            dataTypeMap.Clear();
            dataTypeMap.Add(dataType, dataType);

            // --- now change the value list ---
            MalValueList ValueList = malMemberClone.ValueList;
            if (ValueList == null)
            {
                ValueList = new MalValueList();
                malMemberClone.AddChild(ValueList);
            }
            ValueList.ChildList.Clear();

            // UNKNOWN is skipped and every other kind is added only when the data type supports
            // it.
            Array noValueTypeList = Enum.GetValues(typeof(NoValueType));
            foreach (NoValueType noValueType in noValueTypeList)
            {
                if (noValueType != NoValueType.UNKNOWN)
                {
                    if (dataType.HasNoValueType(noValueType))
                    {
                        ValueList.ChildList.Add(new MalValue(noValueType, noValueType.GetNoValueTypeName()));
                    }
                }
            }

            return malMemberClone;
        }     
     

        /// <summary>
        /// Removes no-value entries the channel's data type cannot hold before the base copy;
        /// non-channel nodes return false.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            IMalChannel malChannel = malNode as IMalChannel;
            if (malChannel == null)
            {
                return false;
            }


            // --- first check the dataType - maybe more than one channel will be harmnonized ---
            if (!dataTypeMap.ContainsKey(malChannel.DataType))
                dataTypeMap.Add(malChannel.DataType, malChannel.DataType);


            // --- change the value list of the channel node ---
            MalValueList ValueList = this.ValueList;
            // Walks backwards so that RemoveAt does not shift entries that have not been checked
            // yet.
            for (int i = ValueList.ChildList.Count - 1; i >= 0; i--)
            {
                NoValueType noValueType = (NoValueType)((MalValue)ValueList.ChildList[i]).Value;
                if (!malChannel.DataType.HasNoValueType(noValueType))
                {
                    ValueList.ChildList.RemoveAt(i);
                }
            }

            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            return true;
        }

     
        public override Object GetCheckedValue(Object value, ref String errorDescription)
        {
            try
            {
                // The value is checked against every collected data type, so it has to be valid
                // for all harmonized channels.
                foreach (DataType dataType in dataTypeMap.Keys)
                {
                    DataTypeExtension.GetNoValueValueAsString(value.ToString(), dataType);
                }
            }
            catch (ApplicationException e)
            {
                // On failure the exception message is passed back in errorDescription.
                errorDescription = e.Message;
                return null;
            }

            return value;
        }

        private readonly Dictionary<DataType, DataType> dataTypeMap = new Dictionary<DataType, DataType>();
    }
}
