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
    /// <para>I represent a dataType property</para>
    /// <para>I describe the type of a measured or calculated value</para>
    /// </summary>
    public class MalPropertyDataType : MalPropertyEnum
    {
        /// <summary>
        /// Adds an empty value list only when none exists yet, so the enum lookups below have a
        /// list to walk; it starts with no entries.
        /// </summary>
        public MalPropertyDataType()
        {
            // --- add a static value list
            if (ValueList == null)
            {
                childList.Add(new MalValueList());
            }
        }

        public override MalPropertyType PropertyType
        {
            get { return MalPropertyType.ENUM; }
        }


        /// <summary>
        /// Returns the template's dataType property as a fresh clone with new IDs, or null when the
        /// node has no template or format definition.
        /// </summary>
        public override MalMember CreateHarmonizeClone(IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return null;
            }

            // --- create a clone of the dataType property
            MalFormatDefinition fd = template.FormatDefinition;
            if (fd == null)
            {
                return null;
            }

            return (MalPropertyDataType)fd.DataTypeProperty.Clone(new IDServer());
        }


        /// <summary>
        /// Copies the dataType property of the template's format definition; the passed member is
        /// ignored and false means no template or format definition.
        /// </summary>
        public override bool Harmonize(MalMember malMember, IMalNodeIPEmotion malNode)
        {
            MalTemplate template = malNode.MalTemplate;
            if (template == null)
            {
                return false;
            }

            // --- take the dataType property from the format definition
            MalFormatDefinition fd = template.FormatDefinition;
            if (fd == null)
            {
                return false;
            }

            // --- copy the dataType property
            return base.Harmonize(fd.DataTypeProperty, malNode);
        }


        /// <summary>
        /// Checks <paramref name="value"/> if
        /// <para>- n  is enum and included in value list</para>
        /// </summary>
        /// <param name="value">Data type string to check.</param>
        /// <param name="errorDescription">Gets the error description to say what is wrong.</param>
        /// <returns>Returns a corrected parameter or null if the check was not successful.</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            int dataType;
            if (value is int)
            {
                dataType = (int)value;
            }
            else if (value is string)
            {
                // A caption match returns the stored value without the range check; an unmatched
                // caption is parsed as a number and checked below.
                string valueString = value as string;
                foreach (MalValue mi in this.ValueList)
                {
                    if (valueString == mi.Caption)
                        return mi.Value;
                }
                if (!Int32.TryParse(valueString, out dataType))
                {
                    errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                    return null;
                }
            }
            else if (!Int32.TryParse(value.ToString(), out dataType))
            {
                errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
                return null;
            }


            // --- check if the value is included in the enum list
            if (this.ValueList != null)
            {
                foreach (MalValue mi in this.ValueList)
                {
                    if (dataType == (int)mi.Value)
                        return dataType;
                }

                // --- set the error message
                errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            // --- check the value against the min max
            if (dataType >= this.MinValue && dataType <= this.MaxValue)
            {
                return dataType;
            }

            // --- set the error message
            errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, this.MinValue, this.MaxValue);
            return null;

        }


        public override string GetDisplayValue(object value)
        {
            if (this.ValueList == null)
            {
                return String.Empty;
            }

            // The value must be castable to DataType; a value of another type throws here.
            return MalDataType.GetDataTypeName((DataType)value);
        }

        public override string GetDisplayValue(MalValue value)
        {
            return value.Caption;
        }
    }
}
