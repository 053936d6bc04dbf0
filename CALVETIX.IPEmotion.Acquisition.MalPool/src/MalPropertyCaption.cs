using System;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;


namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// I am defined from a property of type <see cref="CALVETIX.IPEmotion.Acquisition.MalPool.MalProperty"/>.
    /// <para>I allow the renaming of the respective definition. I derive from the MalPropertyString class.</para>
    /// <para>I represent the 'caption'-string to describe node id.</para>
    /// </summary>
    public class MalPropertyCaption : MalPropertyString
    { 
        /// <summary>  
        /// Name of the current parameter.
        /// </summary>  
        public const String PARAMETER_PROPERTY_NAME = "propertyName";


        /// <summary>
        /// Constructor
        /// </summary>
        public MalPropertyCaption()
        {
        }

        public MalPropertyCaption(String propName)
        {
            this.PropertyName = propName;
        }


        /// <summary>
        /// Gets or sets the PropertyName of the MalPropertyCaption.
        /// </summary>
        public String PropertyName
        {
            get { return GetValue(PARAMETER_PROPERTY_NAME, String.Empty); }
            set { this.ChangeValue(PARAMETER_PROPERTY_NAME, value); }
        }

        /// <summary>
        /// The caption is cloned only when the node's template has a property named PropertyName;
        /// otherwise null. A node without a template throws here.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
 	        // --- admit property only if its node has a property with the same name ---
            if (malNode.MalTemplate.FindProperty(this.PropertyName) == null)
            {
                return null;
            }
            return base.CreateHarmonizeClone(malNode);
        }

        /// <summary>
        /// Harmonizes only when the template has the property named PropertyName.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            // --- admit property only if its node has a property with the same name ---
            if (malNode.MalTemplate.FindProperty(this.PropertyName) == null)
            {
                return false;
            }
            return base.Harmonize(malMember, malNode);
        }
    }
}
