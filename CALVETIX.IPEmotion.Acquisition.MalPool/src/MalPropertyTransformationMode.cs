/*
 * A string property whose harmonized clone receives a value list of four transformation modes,
 * each captioned by TransformationModeExtension.GetModeName. Harmonize only forwards to the base.
 * GetCheckedValue returns its input unchanged, so the list offers choices without restricting
 * input.
 */
using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I describe the type of transformation used in this object of acquisition.</para>
    /// </summary>
    public class MalPropertyTransformationMode : MalPropertyString
    {
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalMember malMemberClone = base.CreateHarmonizeClone(malNode);

            // --- fill the value list with the supported transformation modes ---
            MalValueList ValueList = malMemberClone.ValueList;
            // When the base clone carries no value list, one is created and added as a child of
            // the clone.
            if (ValueList == null)
            {
                ValueList = new MalValueList();
                malMemberClone.AddChild(ValueList);
            }

            // These entries are appended after any entries the clone's list already holds; nothing
            // is cleared first.
            ValueList.ChildList.Add(new MalValue(TransformationMode.None, TransformationModeExtension.GetModeName(TransformationMode.None)));
            ValueList.ChildList.Add(new MalValue(TransformationMode.FreeAssignment, TransformationModeExtension.GetModeName(TransformationMode.FreeAssignment)));
            ValueList.ChildList.Add(new MalValue(TransformationMode.PolynomeApproximation, TransformationModeExtension.GetModeName(TransformationMode.PolynomeApproximation)));
            ValueList.ChildList.Add(new MalValue(TransformationMode.LogrithmicInterpolation, TransformationModeExtension.GetModeName(TransformationMode.LogrithmicInterpolation)));
            

            return malMemberClone;
        }     
     

        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            if (!base.Harmonize(malMember, malNode))
            {
                return false;
            }

            return true;
        }

     
        /// <summary>
        /// No check is made and errorDescription is left unchanged, so a value absent from the
        /// value list passes as well.
        /// </summary>
        public override Object GetCheckedValue(Object value, ref String errorDescription)
        {
            return value;
        }
    }
}
