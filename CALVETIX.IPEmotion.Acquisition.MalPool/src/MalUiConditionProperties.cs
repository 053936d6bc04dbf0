using System;
using System.Globalization;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    #region abstract propery attribute
    /// <summary>
    /// Attribute for accessing the mal conditions member data with reflection
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    public class MalUiConditionPropertyAttribute : Attribute
    {
        /// <summary>
        /// Create a value for the member data
        /// </summary>
        /// <param name="valueAsString">The vale as string value</param>
        /// <returns>The created object for the value. Null if value cannot be created</returns>
        public virtual object CreateValue(string valueAsString)
        {
            // The base attribute produces no value and returns an empty type string; the
            // subclasses supply the conversion.
            return null;
        }

        /// <summary>
        /// Return the defined value type of the property value
        /// </summary>
        /// <returns>String describing the value type</returns>
        public virtual string GetValueType()
        {
            return string.Empty;
        }
    }
    #endregion

    #region boolean property attribute
    /// <summary>
    /// Attribute for accessing the mal conditions member data with reflection
    /// </summary>
    public class MalUiConditionPropertyBooleanAttribute : MalUiConditionPropertyAttribute
    {
        /// <summary>
        /// Create a value for the member data
        /// </summary>
        /// <param name="valueAsString">The vale as string value</param>
        /// <returns>The created object for the value. Null if value cannot be created</returns>
        public override object CreateValue(string valueAsString)
        {
            bool retVal;
            // Returns null for text that Boolean.TryParse rejects, and for null input, so callers
            // must check for null before unboxing.
            if (Boolean.TryParse(valueAsString, out retVal))
            {
                return retVal;
            }

            return null;
        }

        /// <summary>
        /// Return the defined value type of the property value
        /// </summary>
        /// <returns>String describing the value type</returns>
        public override string GetValueType()
        {
            return "bool";
        }
    }
    #endregion

    #region double property attribute
    /// <summary>
    /// Attribute for accessing the mal conditions member data with reflection
    /// </summary>
    public class MalUiConditionPropertyDoubleAttribute : MalUiConditionPropertyAttribute
    {
        /// <summary>
        /// Create a value for the member data
        /// </summary>
        /// <param name="valueAsString">The vale as string value</param>
        /// <returns>The created object for the value. Null if value cannot be created</returns>
        public override object CreateValue(string valueAsString)
        {
            double retVal;
            // Double.TryParse uses the invariant culture, so the decimal separator is a point.
            // Unparsable input returns null.
            if (Double.TryParse(valueAsString, NumberStyles.Float, CultureInfo.InvariantCulture, out retVal))
            {
                return retVal;
            }

            return null;
        }
        
        /// <summary>
        /// Return the defined value type of the property value
        /// </summary>
        /// <returns>String describing the value type</returns>
        public override string GetValueType()
        {
            return "double";
        }
    }
    #endregion
    #region enum property attribute
    /// <summary>
    /// Attribute for accessing the mal conditions member data with reflection
    /// </summary>
    public class MalUiConditionPropertyEnumAttribute : MalUiConditionPropertyAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="enumType">The enum type to create</param>
        public MalUiConditionPropertyEnumAttribute(Type enumType)
        {
            // The type is not checked when stored. A type that is not an enum makes CreateValue
            // throw.
            EnumType = enumType;
        }

        /// <summary>
        /// Get the defined enum type
        /// </summary>
        public Type EnumType { get; set; }

        /// <summary>
        /// Create a value for the member data
        /// </summary>
        /// <param name="valueAsString">The vale as string value</param>
        /// <returns>The created object for the value. Null if value cannot be created</returns>
        public override object CreateValue(string valueAsString)
        {
            // Unlike the other attributes, this throws on unknown or empty names instead of
            // returning null. The match is case-sensitive because ignoreCase is false.
            return Enum.Parse(EnumType,valueAsString, false);
        }

        /// <summary>
        /// Return the defined value type of the property value
        /// </summary>
        /// <returns>String describing the value type</returns>
        public override string GetValueType()
        {
            // The full type name is returned, including its namespace.
            return EnumType.ToString();
        }
    }
    #endregion
}
