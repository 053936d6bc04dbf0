/*
 * Builds the display record for one property of an object being synchronized during an import: its
 * key, display name, the values before and after, and the importer object it belongs to. The
 * owning synchronizing object creates the record, and callers read it back through the properties
 * here. Apply and ReadOnly are the only state that can change after construction. GetValueAsString
 * turns both stored values into text according to the display format fixed at construction. For
 * the "Keep signal" property, that text also depends on the owning object's missing-signal
 * handling.
 */
using System;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class SynchronizingProperty
    {
        /// <summary>
        /// The synchronizing object that owns this property; ObjectId, ObjectType, Name,
        /// ImporterObject and the "Keep signal" formatting all read through it.
        /// </summary>
        private readonly SynchronizingObject obj;
        /// <summary>
        /// Key of the property; owners such as ResetProperty switch on this exact string, and
        /// GetValueAsString compares it with "Keep signal".
        /// </summary>
        private readonly string property;
        /// <summary>
        /// Text shown for the property, kept apart from the key in property.
        /// </summary>
        private readonly string propertyName;
        private readonly object oldValue;
        /// <summary>
        /// Starts true, so a property is applied unless a caller clears it.
        /// </summary>
        private bool apply = true;
        private readonly object newValue;
        private readonly PropertyValueDisplayFormat displayFormat;

        public SynchronizingProperty(SynchronizingObject o, string p, string propName, PropertyValueDisplayFormat format, object oldVal, object newVal)
        {
            obj = o;
            property = p;
            propertyName = propName;
            displayFormat = format;
            oldValue = oldVal;
            newValue = newVal;
        }

        /// <summary>
        /// Walks up the ParentObject chain and prepends each ancestor's name, so an object "Sig"
        /// under "Msg" under "Layer" yields "&lt;ObjectType&gt;: Layer | Msg | Sig", where
        /// ObjectType is the object's own type, not the root's.
        /// </summary>
        public string ObjectId
        {
            get
            {
                string caption = obj.Name;

                SynchronizingObject parent = obj.ParentObject;
                while (parent != null)
                {
                    caption = parent.Name + " | " + caption;
                    parent = parent.ParentObject;
                }
                return obj.ObjectType + ": " + caption;
            }
        }
        public string Property
        {
            get
            {
                return property;
            }
        }
        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            set
            {
            }
        }
        // The value before synchronizing
        public object OldValue
        {
            get
            {
                return oldValue;
            }
        }
        public string OldValueString
        {
            get
            {
                return GetValueAsString(oldValue);
            }
            set
            {
            }
        }
        // The value after synchronizing
        public object NewValue
        {
            get
            {
                return newValue;
            }
        }
        public string NewValueString
        {
            get
            {
                return GetValueAsString(newValue);
            }
            set
            {
            }
        }

        public string ObjectType
        {
            get
            {
                return obj.ObjectType;
            }
            set
            {
            }
        }

        public SynchronizingObject Object
        {
            get
            {
                return obj;
            }
        }

        public string Name
        {
            get
            {
                return obj.Name;
            }
        }

        /// <summary>
        /// If value is true, the value of the importer object is updated when synchronizing. If false, the synchronization for this property is cancelled.
        /// </summary>
        public bool Apply
        {
            get
            {
                return apply;
            }
            set
            {
                apply = value;
            }
        }

        /// <summary>
        /// Besides being exposed, this flag chooses the wording of the "Keep signal" value when the
        /// owner is a SynchronizingMissingDaqList.
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// The importer-side object the owner wraps; ResetProperty implementations cast it to write
        /// OldValue back.
        /// </summary>
        public INamedObject ImporterObject
        {
            get
            {
                return obj.Object;
            }
        }

        /// <summary>
        /// A null value gives an empty string before the format is checked. Every other value is
        /// cast or converted to the type the format expects.
        /// </summary>
        private string GetValueAsString(object value)
        {
            if (value == null) return string.Empty;

            switch (displayFormat)
            {
                // Decimal bytes joined by ", ", so {1, 2, 255} gives "1, 2, 255"; an empty array
                // gives an empty string.
                case PropertyValueDisplayFormat.ByteArray:
                    byte[] bytes = (byte[])value;
                    string literal = string.Empty;
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        literal += (i > 0 ? ", " : string.Empty) + bytes[i];
                    }
                    return literal;
                case PropertyValueDisplayFormat.UInt16Array:
                    ushort[] values = (ushort[])value;
                    string literal1 = string.Empty;
                    for (int i = 0; i < values.Length; i++)
                    {
                        literal1 += (i > 0 ? ", " : string.Empty) + values[i];
                    }
                    return literal1;
                // Two uppercase hex digits per byte with no separator, so {1, 171} gives "01AB".
                case PropertyValueDisplayFormat.HexByteArray:
                    byte[] bytesHex = (byte[])value;
                    string result = string.Empty;
                    foreach (byte b in bytesHex)
                    {
                        result += string.Format("{0:X2}", b);
                    }
                    return result;
                // Zero-padded uppercase hex: 255 formats as "000000FF" here and as sixteen digits
                // under Hex64.
                case PropertyValueDisplayFormat.Hex32:
                    return string.Format("{0:X8}", value);
                case PropertyValueDisplayFormat.Hex64:
                    return string.Format("{0:X16}", value);
                case PropertyValueDisplayFormat.Boolean:
                    // A missing DAQ list uses KeepSignals when ReadOnly is set and
                    // RemoveMissingSignals otherwise. Any other owner is cast to
                    // SynchronizingMissingSignal and supplies its own handling. A handling value
                    // outside the three cases falls through to the plain On/Off text.
                    MissingSignalHandling msh;
                    if (this.Property.Equals("Keep signal"))
                    {
                        if (this.obj is SynchronizingMissingDaqList)
                        {
                            msh = this.ReadOnly ? MissingSignalHandling.KeepSignals : MissingSignalHandling.RemoveMissingSignals;
                        }
                        else
                        {
                            msh = ((SynchronizingMissingSignal)this.obj).MissingSignalHandling;
                        }
                        switch (msh)
                        {
                            case MissingSignalHandling.DisableMissingSignals:
                                return (bool)value ? Resources.PROPERTY_VALUE_STRING_DISABLE : Resources.PROPERTY_VALUE_STRING_DONT_DISABLE;
                            case MissingSignalHandling.KeepSignals:
                                return (bool)value ? Resources.PROPERTY_VALUE_STRING_KEEP : Resources.PROPERTY_VALUE_STRING_REMOVE;
                            case MissingSignalHandling.RemoveMissingSignals:
                                // Under RemoveMissingSignals the meaning of true is inverted, so true shows as
                                // remove and false as keep.
                                return (bool)value ? Resources.PROPERTY_VALUE_STRING_REMOVE : Resources.PROPERTY_VALUE_STRING_KEEP;
                        }
                    }
                    return (bool)value ? Resources.PROPERTY_VALUE_STRING_ON : Resources.PROPERTY_VALUE_STRING_OFF;
                // The value is inverted before display: 10 becomes 1000 / 10 = 100 shown as a
                // frequency, and 0 gives an infinite double rather than an exception.
                case PropertyValueDisplayFormat.SamplePeriod:
                    double sr = Convert.ToDouble(value);
                    ValueWithUnit vwu = new ValueWithUnit(1000 / sr, PhysicalDimensionTypes.Frequency);
                    return vwu.ToString();
                case PropertyValueDisplayFormat.Frequency:
                    ValueWithUnit vwu2 = new ValueWithUnit(Convert.ToDouble(value), PhysicalDimensionTypes.Frequency);
                    return vwu2.ToString();
                // Divides by 1000 before showing it as a time, so 250 becomes 0.25.
                case PropertyValueDisplayFormat.TimeMs:
                    ValueWithUnit vwu3 = new ValueWithUnit(Convert.ToDouble(value) / 1000.0, PhysicalDimensionTypes.Time);
                    return vwu3.ToString();
                case PropertyValueDisplayFormat.BaudRate:
                    ValueWithUnit vwu4 = new ValueWithUnit(Convert.ToDouble(value), PhysicalDimensionTypes.BaudeRate);
                    return vwu4.ToString();
                case PropertyValueDisplayFormat.Ip4Number:
                    return string.Format("{0}.{1}.{2}.{3}", ((uint)value & 0xff000000) >> 24, ((uint)value & 0x00ff0000) >> 16, ((uint)value & 0x0000ff00) >> 8, ((uint)value & 0x000000ff));
                default:
                    // Enums are matched by full type name; only ByteOrder and DaqTimestampUnit get
                    // custom text, and other enums or unlisted members use ToString.
                    Type valueType = value.GetType();
                    if (valueType.IsEnum)
                    {
                        switch (valueType.FullName)
                        {
                            case "CALVETIX.Shared.Types.ByteOrder":
                                switch ((ByteOrder)value)
                                {
                                    case ByteOrder.INTEL:
                                        return "Intel";
                                    case ByteOrder.MOTOROLA:
                                    // Both Motorola variants show the same text, so the display
                                    // does not tell them apart.
                                    case ByteOrder.MOTOROLA_FORW:
                                        return "Motorola";
                                    default:
                                        return value.ToString();
                                }
                            case "CALVETIX.Shared.Types.DataType":
                                return value.ToString();
                            case "CALVETIX.Shared.Types.DaqType":
                                return value.ToString();
                            case "CALVETIX.Shared.Types.DaqTimestampUnit":
                                switch ((DaqTimestampUnit)value)
                                {
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1NS:
                                        return "1ns";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_10NS:
                                        return "10ns";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_100NS:
                                        return "100ns";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1US:
                                        return "1µs";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_10US:
                                        return "10µs";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_100US:
                                        return "100µs";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1MS:
                                        return "1ms";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_10MS:
                                        return "10ms";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_100MS:
                                        return "100ms";
                                    case DaqTimestampUnit.DAQ_TIMESTAMP_UNIT_1S:
                                        return "1s";
                                    default:
                                        return value.ToString();
                                }
                        }
                    }
                    return value.ToString();
            }
        }
    }
}
