using System;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Property semantics attribute for a string property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicString : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicString(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new property object is built on each call, so a class never shares its instance
            // with another class.
            return new MalPropertyString();
        }
    }

    /// <summary>
    /// Property semantics attribute for a string property with special content which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicStringEx : MalPropertyAttribute
    {
        int minChar;
        int maxChar;

        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicStringEx(MalPropertyTarget propertyTarget, Int32 minChar, Int32 maxChar)
            : base(propertyTarget)
        {
            // Both limits are taken from the attribute declaration and passed on as given to the
            // string property.
            this.minChar = minChar;
            this.maxChar = maxChar;
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new string property is built with the declared character limits on each call.
            return new MalPropertyString(minChar, maxChar);
        }
    }

    /// <summary>
    /// Property semantics attribute for a boolean property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicBoolean : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicBoolean(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new boolean property is built on each call.
            return new MalPropertyBoolean();
        }
    }

    /// <summary>
    /// Property semantics attribute for an uint8 property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicUInt8 : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicUInt8(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new uint8 property is built on each call.
            return new MalPropertyUInt8();
        }
    }

    /// <summary>
    /// Property semantics attribute for an uint16 property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicUInt16 : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicUInt16(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new uint16 property is built on each call.
            return new MalPropertyUInt16();
        }
    }

    /// <summary>
    /// Property semantics attribute for an int32 property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicInt32 : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicInt32(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new int32 property is built on each call.
            return new MalPropertyInt32();
        }
    }

    /// <summary>
    /// Property semantics attribute for an uint32 property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicUInt32 : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicUInt32(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new uint32 property is built on each call.
            return new MalPropertyUInt32();
        }
    }

    /// <summary>
    /// Property semantics attribute for a double property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicDouble : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicDouble(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new double property is built on each call.
            return new MalPropertyDouble();
        }
    }

    /// <summary>
    /// Property semantics attribute for a floating point property with unit which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicValueWithUnit : MalPropertyAttribute
    {
        private readonly PhysicalDimensionTypes unitType;

        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicValueWithUnit(MalPropertyTarget propertyTarget, PhysicalDimensionTypes unitType)
            : base(propertyTarget)
        {
            // The physical dimension is fixed at the declaration and decides which units the
            // created property uses.
            this.unitType = unitType;
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // Each created property receives the same unit type.
            return new MalPropertyValueWithUnit(unitType);
        }
    }

    /// <summary>
    /// Property semantics attribute for an enumeration property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicEnum : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicEnum(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new enumeration property is built on each call. The allowed values are not given
            // here.
            return new MalPropertyEnum();
        }
    }

    /// <summary>
    /// Property semantics attribute for a bitmap picture property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicPicture : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicPicture(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new picture property is built on each call.
            return new MalPropertyPicture();
        }
    }

    /// <summary>
    /// Property semantics attribute for a digits property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicDigits : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicDigits(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new digits property is built on each call.
            return new MalPropertyDigits();
        }
    }

    /// <summary>
    /// Property semantics attribute for an input property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicInput : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicInput(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new input property is built on each call.
            return new MalPropertyInput();
        }
    }

    /// <summary>
    /// Property semantics attribute for an output property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicOutput : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicOutput(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new output property is built on each call.
            return new MalPropertyOutput();
        }
    }

    /// <summary>
    /// Property semantics attribute for a data type property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicDataType : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicDataType(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new data type property is built on each call.
            return new MalPropertyDataType();
        }
    }

    /// <summary>
    /// Property semantics attribute for a sensor mode property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicSensorMode : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicSensorMode(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new sensor mode property is built on each call.
            return new MalPropertySensorMode();
        }
    }

    /// <summary>
    /// Property semantics attribute for a sensor minimum property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicSensorMin : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicSensorMin(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new sensor minimum property is built on each call.
            return new MalPropertySensorMin();
        }
    }

    /// <summary>
    /// Property semantics attribute for a sensor maximum property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicSensorMax : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicSensorMax(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new sensor maximum property is built on each call.
            return new MalPropertySensorMax();
        }
    }

    /// <summary>
    /// Property semantics attribute for a sensor unit property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicSensorUnit : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicSensorUnit(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new sensor unit property is built on each call.
            return new MalPropertySensorUnit();
        }
    }

    /// <summary>
    /// Property semantics attribute for a version property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicVersion : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicVersion(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new version property is built on each call.
            return new MalPropertyVersion();
        }
    }

    /// <summary>
    /// Property semantics attribute for a no value value property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicNoValueValue : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicNoValueValue(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new no value value property is built on each call.
            return new MalPropertyNoValueValue();
        }
    }

    /// <summary>
    /// Property semantics attribute for a transformation mode property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicTransformationMode : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicTransformationMode(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new transformation mode property is built on each call.
            return new MalPropertyTransformationMode();
        }
    }

    /// <summary>
    /// Property semantics attribute for a caption property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicCaption : MalPropertyAttribute
    {
        // name of property for which caption shall be defined in xml mal
        private readonly String propertyName;

        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicCaption(MalPropertyTarget propertyTarget, String propName)
            : base(propertyTarget)
        {
            // This names the other property whose caption is defined, not the property carrying
            // this attribute.
            this.propertyName = propName;
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // The caption property is tied to the named property passed at declaration.
            return new MalPropertyCaption(propertyName);
        }
    }

    /// <summary>
    /// Property semantics attribute for an output level property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicOutputLevel : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicOutputLevel(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new output level property is built on each call.
            return new MalPropertyOutputLevel();
        }
    }

    /// <summary>
    /// Property semantics attribute for a special task property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicSpecialTask : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicSpecialTask(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new special task property is built on each call.
            return new MalPropertySpecialTask();
        }
    }

    /// <summary>
    /// Property semantics attribute for an offset adjust property which shall be made available in xml as public parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
    public class MalPropertyPublicOffsetAdjustGroup : MalPropertyAttribute
    {
        /// <summary>
        /// constructor
        /// </summary>
        public MalPropertyPublicOffsetAdjustGroup(MalPropertyTarget propertyTarget)
            : base(propertyTarget)
        {
        }

        /// <summary>
        /// Creates an instance of the adequate mal property object.
        /// </summary>
        override public MalProperty CreateProperty()
        {
            // A new offset adjust group property is built on each call.
            return new MalPropertyOffsetAdjustGroup();
        }
    }
}
