/*
 * Describes one channel format: stored flags for input, output and input/output direction,
 * notification texts, a fixed-no-value flag, and a child list of MalDataType entries.
 * BuildRuntimeData turns these into property objects for the direction choices and the data type
 * choice. The four property getters therefore return null until BuildRuntimeData has run, and
 * return new objects after each run. Every setter stores its value and then calls SetModified.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalFormatDefinition : MalPoolObject
    {
        #region Properties / Methods

        /// <summary>
        /// Created by BuildRuntimeData and replaced, not updated, on each call.
        /// </summary>
        MalPropertyBoolean  inputProperty;
        MalPropertyBoolean  outputProperty;
        MalPropertyInt32    dataDirectionProperty;
        MalPropertyDataType dataTypeProperty;

        [Browsable(false)]
        [IPEmotionVisible(false)]
        [XmlIgnore]
        public MalPropertyBoolean InputProperty
        {
            get { return inputProperty; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        [XmlIgnore]
        public MalPropertyBoolean OutputProperty
        {
            get { return outputProperty; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        [XmlIgnore]
        public MalPropertyInt32 DataDirectionProperty
        {
            get { return dataDirectionProperty; }
        }

        [Browsable(false)]
        [IPEmotionVisible(false)]
        [XmlIgnore]
        public MalPropertyDataType DataTypeProperty
        {
            get { return dataTypeProperty; }
        }

        #endregion

        #region Parameter Names / Default

        public const string PARAMETER_INPUT = "input";
        public const string PARAMETER_OUTPUT = "output";
        public const string PARAMETER_INPUT_OUTPUT = "inputOutput";
        public const string PARAMETER_DIRECTION_NOTIFICATION = "directionNotification";
        public const string PARAMETER_TYPE_NOTIFICATION = "typeNotification";
        public const string PARAMETER_NO_VALUE_VALUE_FIXED = "noValueValueFixed";

        #endregion

        [DisplayName("Input")]
        [DefaultValue(true)]
        [XmlAttribute(PARAMETER_INPUT)]
        public bool Input
        {
            // Without a stored value a format counts as input; Output and InputOutput default to
            // false.
            get { return GetValue(PARAMETER_INPUT, true); }
            set 
            {
                SetOrAddValue(PARAMETER_INPUT, value);
                SetModified();
            }
        }

        [DisplayName("Output")]
        [DefaultValue(false)]
        [XmlAttribute(PARAMETER_OUTPUT)]
        public bool Output
        {
            get { return GetValue(PARAMETER_OUTPUT, false); }
            set
            {
                SetOrAddValue(PARAMETER_OUTPUT, value);
                SetModified();
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag out of the XML attributes, unlike Input and Output.
        /// </summary>
        [DisplayName("Input/Output")]
        [DefaultValue(false)]
        [XmlIgnoreAttribute()]
        public bool InputOutput
        {
            get { return GetValue(PARAMETER_INPUT_OUTPUT, false); }
            set
            {
                SetOrAddValue(PARAMETER_INPUT_OUTPUT, value);
                SetModified();
            }
        }

        [DisplayName("Direction Notification")]
        [DefaultValue("")]
        [XmlAttribute(PARAMETER_DIRECTION_NOTIFICATION)]
        public string DirectionNotification
        {
            get { return GetValue(PARAMETER_DIRECTION_NOTIFICATION, String.Empty); }
            set
            {
                SetOrAddValue(PARAMETER_DIRECTION_NOTIFICATION, value);
                SetModified();
            }
        }

        [DisplayName("Type Notification")]
        [DefaultValue("")]
        [XmlAttribute(PARAMETER_TYPE_NOTIFICATION)]
        public string TypeNotification
        {
            get { return GetValue(PARAMETER_TYPE_NOTIFICATION, String.Empty); }
            set
            {
                SetOrAddValue(PARAMETER_TYPE_NOTIFICATION, value);
                SetModified();
            }
        }

        [IPEmotionVisible(false)]
        [DisplayName("Value Fixed")]
        [DefaultValue(false)]
        [XmlAttribute(PARAMETER_NO_VALUE_VALUE_FIXED)]
        public bool NoValueValueFixed
        {
            get { return GetValue(PARAMETER_NO_VALUE_VALUE_FIXED, false); }
            set
            {
                SetOrAddValue(PARAMETER_NO_VALUE_VALUE_FIXED, value);
                SetModified();
            }
        }

        /// <summary>
        /// Exposes the child list itself rather than a copy, so entries added through it become the
        /// children that BuildRuntimeData reads.
        /// </summary>
        [IPEmotionVisible(false)]
        [Browsable(false)]
        [XmlElementAttribute(Type = typeof(MalDataType), ElementName = "MalDataType")]
        public IList DataTypeList
        {
            get { return childList; }
        }

        public void BuildRuntimeData()
        {
            inputProperty = new MalPropertyBoolean();
            inputProperty.Name = "Input";
            // The direction choices are editable only when the format allows both Input and
            // Output; e.g. Input true with Output false makes all three direction properties
            // read-only.
            inputProperty.ReadOnly = !Input || !Output;
            inputProperty.Notification = DirectionNotification;

            outputProperty = new MalPropertyBoolean();
            outputProperty.Name = "Output";
            outputProperty.ReadOnly = !Input || !Output;
            outputProperty.Notification = DirectionNotification;

            dataDirectionProperty = new MalPropertyInt32();
            dataDirectionProperty.Name = "DataDirectionValue";
            dataDirectionProperty.ReadOnly = !Input || !Output;
            dataDirectionProperty.Notification = DirectionNotification;

            dataTypeProperty = new MalPropertyDataType();
            dataTypeProperty.Name = "DataTypeValue";

            // Every child is cast to MalDataType, so a child of another type throws here; each
            // child first rebuilds its no-value text, then its type is added as a choice of
            // numeric value and type name.
            foreach (MalDataType malDataType in childList)
            {
                malDataType.BuildRuntimeData();
                dataTypeProperty.ValueList.AddChild(new MalValue((int)malDataType.DataType, MalDataType.GetDataTypeName(malDataType.DataType)));
            }

            // With zero or one type there is nothing to choose, so the data type property is
            // read-only.
            dataTypeProperty.ReadOnly = (dataTypeProperty.ValueList.ChildList.Count <= 1);
            dataTypeProperty.Notification = TypeNotification;
        }
    }
}
