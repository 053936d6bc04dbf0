using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Base property semantics attribute for properties which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyAttribute : Attribute
    {
        /// <summary>
        /// Fixed at declaration, so every property created by this attribute shares one target.
        /// </summary>
        private readonly MalPropertyTarget propertyTarget;

        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyAttribute(MalPropertyTarget propertyTarget)
        {
            this.propertyTarget = propertyTarget;
        }

        /// <summary>
        /// The target of the property.
        /// </summary>
        public MalPropertyTarget PropertyTarget
        {
            get { return propertyTarget; }
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        /// <returns>null; derived attributes return their property object.</returns>
        virtual public MalProperty CreateProperty()
        {
            // The base returns null, so callers must skip attributes that do not override this
            // method.
            return null;
        }
    }
}
