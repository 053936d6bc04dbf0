/*
 * Lets a user edit the properties decoded from a TEDS sensor data blob, then writes those edits
 * back into the same blob bit by bit. Init parses the blob into a TedsChannel, which holds the
 * parsed sensor (TedsSensor) and an editable copy of its values (TedsProperties). It also presets
 * calibration dates, rescales bridge output ranges and hands the channel to the embedded
 * TEDSProperties control. GetModifiedTedsData compares each editable value with the parsed sensor.
 * For every difference it asks the sensor field for its start bit, bit count and encoding, and
 * patches the blob through ReplaceValue. The Changed helpers decide which groups count as changed,
 * and some throw ApplicationException for a degenerate range. AutoSetCalibrationDateNow and
 * StandardCalibrationDuration are read only in Init, so they must be set before Init is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using CALVETIX.Acquisition.Model;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using System.Diagnostics.CodeAnalysis;

namespace CALVETIX.Visual.Dialogs
{
    public partial class TEDSPropertiesEdit : DevExpress.XtraEditors.XtraUserControl, IToolTipController, ISkinAdaption
    {
        /// <summary>
        /// Returns the original TEDS data blob or the modified data blob in case any property was changed in the dialog.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="ApplicationException"></exception>
        [Description("Returns the original TEDS data blob or the modified data blob in case any property was changed in the dialog.")]
        public byte[] GetModifiedTedsData()
        {
            //
            // Check and save modifications to the TEDS data blob
            //
            bool modified = (tedsChannel.TedsProperties.CalibrationDate != tedsChannel.TedsSensor.CalibrationDate) ||
                (tedsChannel.TedsProperties.CalibrationExpirationDate != tedsChannel.TedsSensor.CalibrationExpirationDate);
            // Counts as modified whenever the sensor's stored initials are null or empty, even if
            // the dialog value is empty too, so such a sensor always gets its initials field
            // written. Otherwise it is an exact, case-sensitive string comparison.
            bool calibrationInitialsModified = (string.IsNullOrEmpty(tedsChannel.TedsSensor.CalibrationInitials) || !tedsChannel.TedsSensor.CalibrationInitials.Equals(tedsChannel.TedsProperties.CalibrationInitials));
            // For template 36 with a custom user-defined thermocouple type, the physical maximum
            // is overwritten on both the parsed sensor and the dialog copy before any comparison.
            // Because both sides then hold the same value, the maximum alone cannot make
            // PhysicalRangeChanged report a change here, and any range written later uses this
            // maximum.
            if (tedsChannel.TedsSensor.TemplateID == 36 && tedsChannel.TedsSensor.ThermocoupleType == ThermocoupleType.CustomUserDefined)
            {
                // fix #50176
                tedsChannel.TedsSensor.SensorPhysicalRange.MaxValue.Value = 1773;
                tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue.Value = 1773;
            }
            // Physical range and physical unit are judged together, regardless of AllEditable,
            // like the calibration fields. The combined flag decides whether min and max are
            // rewritten; the unit itself is checked again separately further down.
            // PhysicalRangeChanged may throw ApplicationException, which leaves this method
            // uncaught.
            bool physicalRangeChanged = PhysicalRangeChanged() ||
                (!tedsChannel.TedsProperties.SensorPhysicalUnit.Equals(tedsChannel.TedsSensor.SensorPhysicalUnit));
            modified |= physicalRangeChanged || calibrationInitialsModified;
            // The identity fields (manufacturer, name, serial number) only count when AllEditable
            // is set. With AllEditable false, edits to them neither mark the blob modified nor get
            // written below.
            if (AllEditable)
            {
                modified |= !tedsChannel.TedsProperties.Manufacturer.Equals(tedsChannel.TedsSensor.Manufacturer);
                modified |= !tedsChannel.TedsProperties.SensorName.Equals(tedsChannel.TedsSensor.SensorName);
                modified |= !tedsChannel.TedsProperties.SensorSerialNumber.Equals(tedsChannel.TedsSensor.SensorSerialNumber);
            }

            // Each group from here to the channel name is evaluated only under AllEditable. With
            // AllEditable false their flags stay false and their write blocks further down are
            // skipped.
            bool sensorRangeChanged = false;
            if (AllEditable)
            {
                // A different output unit counts as a change together with the range ends.
                // SensorRangeChanged may throw ApplicationException for an empty or collapsing
                // range.
                sensorRangeChanged = SensorRangeChanged() || !tedsChannel.TedsProperties.SensorOutputUnit.Equals(tedsChannel.TedsSensor.SensorOutputUnit);
                modified |= sensorRangeChanged;
            }

            bool excitationRangeChanged = false;
            if (AllEditable)
            {
                // Covers supply min and max, reference supply, maximum current and excitation
                // type. Inconsistent entries are reported as no change rather than rejected.
                excitationRangeChanged = ExcitationRangeChanged();
                modified |= excitationRangeChanged;
            }

            bool resistenceChanged = false;
            if (AllEditable)
            {
                // A resistance change only counts when the sensor exposes an InputResistance
                // field; without one there is nowhere to write it, so the comparison is skipped.
                var resistanceProp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.InputResistance);
                resistenceChanged = resistanceProp != null && !tedsChannel.TedsProperties.Resistance.Equals(tedsChannel.TedsSensor.Resistance);
                modified |= resistenceChanged;
            }

            bool sensitivityChanged = false;
            if (AllEditable)
            {
                // Same rule as resistance: without a SensorSensitivity field an edited sensitivity
                // is ignored.
                var sensitivityProp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSensitivity);
                sensitivityChanged = sensitivityProp != null && !tedsChannel.TedsProperties.Sensitivity.Equals(tedsChannel.TedsSensor.Sensitivity);
                modified |= sensitivityChanged;
            }
            bool dmsPropertiesChanged = false;
            if (AllEditable)
            {
                // Bridge type and, for template 35, bridge, lateral strain and k factors, as
                // decided in DmsPropertiesChanged.
                dmsPropertiesChanged = DmsPropertiesChanged();
                modified |= dmsPropertiesChanged;
            }

            bool thermocouplePropertiesChanged = false;
            if (AllEditable)
            {
                // Thermocouple type or cold junction compensation differing from the parsed
                // sensor.
                thermocouplePropertiesChanged = ThermocouplePropertiesChanged();
                modified |= thermocouplePropertiesChanged;
            }

            bool userPropertiesChanged = false;
            if (AllEditable)
            {
                // check if a (known) user property got modified
                if (tedsChannel.TedsProperties.UserProperties != null)
                {
                    // A user property can set the flag only if its key is listed in
                    // userPropertyDescriptions, is not mapped to Invalid, and the sensor has that
                    // field in EditableTedsProperties. Any other user property is ignored even if
                    // its value differs. The write loop further down repeats this filter, so the
                    // two must be kept in step.
                    foreach (var key in tedsChannel.TedsProperties.UserProperties.Keys)
                    {
                        var propertyValue = tedsChannel.TedsProperties.UserProperties[key];
                        if (userPropertyDescriptions.ContainsKey(key))
                        {
                            TedsEditableProperty editablePropertyKey = userPropertyDescriptions[key];
                            if (editablePropertyKey == TedsEditableProperty.Invalid)
                                continue;
                            if (!tedsChannel.TedsSensor.EditableTedsProperties.ContainsKey(editablePropertyKey))
                                continue;
                            // Plain string comparison, so text that means the same number but is
                            // written differently still counts as a change.
                            if (!propertyValue.Equals(tedsChannel.TedsSensor.UserProperties[key]))
                                userPropertiesChanged = true;
                        }
                    }
                }

                modified |= userPropertiesChanged;
            }
            bool pointNumberNameChanged = false;
            if (AllEditable)
            {
                var pointName = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ChannelName);
                // All three must be non-null: the sensor needs a ChannelName field, and both the
                // old and the new name must exist. A name set to null is not treated as a change.
                pointNumberNameChanged = pointName != null && tedsChannel.TedsProperties.ChannelName != null && tedsChannel.TedsSensor.ChannelName != null && !tedsChannel.TedsProperties.ChannelName.Equals(tedsChannel.TedsSensor.ChannelName);
                modified |= pointNumberNameChanged;
            }

            // Nothing differed, so the original array is returned without any bit work.
            if (!modified)
                return TedsData;

            // data refers to the same array as TedsData, which is the array passed to Init. Each
            // ReplaceValue call therefore edits that array in place; only the channel-name resize
            // further down switches data to a new array.
            var data = TedsData;
            // Tracks whether any field was actually written. A detected change can still produce
            // no write, for example a calibration day count outside the field's range; in that
            // case TedsData is returned.
            bool replacedValues = false;


            if (AllEditable)
            {
                // manufacturer
                if (!tedsChannel.TedsProperties.Manufacturer.Equals(tedsChannel.TedsSensor.Manufacturer))
                {
                    // Finds the numeric manufacturer code whose name equals the chosen
                    // manufacturer. First throws InvalidOperationException if no name in
                    // ManufacturerNames matches.
                    int index = TedsParser.ManufacturerNames.Keys.First(
                        o => TedsParser.ManufacturerNames[o].Equals(tedsChannel.TedsProperties.Manufacturer));
                    // The manufacturer code occupies bits 0 to 13. In ReplaceValue, startBit 0 and
                    // bitCount 14 give idx 0 and two bytes. Byte 0 is replaced entirely, and only
                    // the low 6 bits of byte 1 are replaced, keeping its top 2 bits.
                    ReplaceValue(0, 14, (ulong)index, ref data);
                    replacedValues = true;
                }

                // sensor name
                if (!tedsChannel.TedsProperties.SensorName.Equals(tedsChannel.TedsSensor.SensorName))
                {
                    int modelNumber;
                    char letter;
                    int version;
                    // Splits the displayed sensor name into model number, model letter and version
                    // number, which are packed into one field below.
                    TEDSProperties.SensorName2ModelLetterNumber(tedsChannel.TedsProperties.SensorName, out modelNumber, out letter, out version);

                    //construct value
                    int index = 0;
                    // Finds the letter's position in Char5Array. If the letter is absent the loop
                    // runs to the end and index equals the array length.
                    for(int i = 0; i < EditableTedsProperty.Char5Array.Length; i++)
                        if (EditableTedsProperty.Char5Array[i] == letter)
                        {
                            break;
                        }
                        else
                        {
                            index++;
                        }
                    // Packs the three parts: model number in bits 0 to 14, letter index in bits 15
                    // to 19, version from bit 20 on. Example: model 123, letter index 2, version 1
                    // gives 123 | 65536 | 1048576 = 1114235.
                    var value = modelNumber | (index << 15) | (version << 20);
                    // The packed value fills 26 bits starting at bit 14. ReplaceValue computes idx
                    // 1, startOffset 6 and four bytes. It keeps the low 6 bits of byte 1, puts the
                    // value's low 2 bits into that byte's top 2 bits, and fills bytes 2 to 4 with
                    // the next 24 bits.
                    ReplaceValue(14, 26, (ulong)value, ref data);
                    replacedValues = true;
                }

                // sensor serial number
                if (!tedsChannel.TedsProperties.SensorSerialNumber.Equals(tedsChannel.TedsSensor.SensorSerialNumber))
                {
                    // The serial number text must be a decimal integer, or int.Parse throws
                    // FormatException. It is stored as 24 bits from bit 40, so ReplaceValue
                    // replaces bytes 5, 6 and 7 whole.
                    int value = int.Parse(tedsChannel.TedsProperties.SensorSerialNumber);
                    ReplaceValue(40, 24, (ulong)value, ref data);
                    replacedValues = true;
                }
            }

            // calibration date
            if (tedsChannel.TedsProperties.CalibrationDate != tedsChannel.TedsSensor.CalibrationDate)
            {
                // The calibration date is stored as a day count from the fixed base date on this
                // line. Taking whole Days drops any time of day.
                TimeSpan ts = tedsChannel.TedsProperties.CalibrationDate - new DateTime(1998, 01, 01);
                int value = ts.Days;
                IEditableTedsProperty etp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.Calendar);
                int bitCount = (int)etp.BitCount;
                // Written only when the day count fits the field, from 0 up to 2^bitCount - 1.
                // Example: a 16-bit field takes 0 to 65535 days. A date before the base date or
                // too far after it leaves the field unchanged, without an error.
                if (value >= 0 && value < (1 << bitCount))
                {
                    ReplaceValue((int)etp.StartBit, (int)etp.BitCount, (ulong)value, ref data);
                    replacedValues = true;
                }
            }

            // calibration expiration date
            TimeSpan duration = tedsChannel.TedsProperties.CalibrationExpirationDate - tedsChannel.TedsProperties.CalibrationDate;
            // The blob stores the period between calibration and expiration in days, not the
            // expiration date itself. Only a change of that difference triggers a write, so moving
            // both dates by the same amount leaves the period field as it was.
            TimeSpan oldDuration = tedsChannel.TedsSensor.CalibrationExpirationDate - tedsChannel.TedsSensor.CalibrationDate;
            if (oldDuration != duration)
            {
                int value = duration.Days;
                IEditableTedsProperty etp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationPeriod);
                int bitCount = (int)etp.BitCount;
                // The accepted range is 1 to 2^bitCount - 2, so zero and the all-ones value are
                // never written. Example: a 12-bit field accepts 1 to 4094 days. Init clamps
                // preset durations to the same upper bound.
                if (value > 0 && value < ((1 << bitCount) - 1))
                {
                    ReplaceValue((int)etp.StartBit, (int)etp.BitCount, (ulong)value, ref data);
                    replacedValues = true;
                }
            }

            // calibration initials
            if (calibrationInitialsModified)
            {
                IEditableTedsProperty etp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationInitials);
                // GetAsUInt64 turns the text into the field's bit pattern. Because the comparison
                // above is case-sensitive, lowercase initials that otherwise match the stored ones
                // still cause a write.
                var value = etp.GetAsUInt64(tedsChannel.TedsProperties.CalibrationInitials.ToUpper()); // force in all cases uppercase...
                ReplaceValue((int)etp.StartBit, (int)etp.BitCount, value, ref data);
                replacedValues = true;
            }

            // resistance
            if (resistenceChanged)
            {
                var etp = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.InputResistance);
                // The InputResistance field supplies the encoding from the double value, as well
                // as the start bit and width.
                var value = etp.GetAsUInt64(tedsChannel.TedsProperties.Resistance);
                ReplaceValue((int)etp.StartBit, (int)etp.BitCount, value, ref data);
                replacedValues = true;
            }

            if (userPropertiesChanged)
            {
                // Repeats the filtering of the detection loop and also skips empty values.
                // Clearing a user property in the dialog therefore writes nothing for that key.
                foreach (var key in tedsChannel.TedsProperties.UserProperties.Keys)
                {
                    if (!userPropertyDescriptions.ContainsKey(key))
                        continue;

                    TedsEditableProperty editablePropertyKey = userPropertyDescriptions[key];
                    if (editablePropertyKey == TedsEditableProperty.Invalid)
                        continue;
                    if (!tedsChannel.TedsSensor.EditableTedsProperties.ContainsKey(editablePropertyKey))
                        continue;

                    var propertyValue = tedsChannel.TedsProperties.UserProperties[key];
                    if (string.IsNullOrEmpty(propertyValue))
                        continue;
                    if (propertyValue.Equals(tedsChannel.TedsSensor.UserProperties[key]))
                        continue;
                    ulong value = 0;
                    var etp = tedsChannel.TedsSensor.GetEditableProperty(editablePropertyKey);
                    // Enumerated properties map fixed strings to codes. Each inner switch reads
                    // its value again by a fixed display key; that key equals the current key
                    // because each of these properties has exactly one name in
                    // userPropertyDescriptions.
                    switch (editablePropertyKey)
                    {
                        case TedsEditableProperty.CouplingACDC:
                            switch (tedsChannel.TedsProperties.UserProperties["AC or DC Coupling"])
                            {
                                case "DC": break;
                                case "AC": value = 1; break;
                                default:
                                    // This continue belongs to the foreach loop, so unrecognised
                                    // text skips the write for this key. DC maps to 0 and AC to 1.
                                    continue;
                            }

                            break;

                        case TedsEditableProperty.SensorPolarity:
                            switch (tedsChannel.TedsProperties.UserProperties["Polarity (Sign)"])
                            {
                                case "Positive": break;
                                case "Negative": value = 1; break;
                                default:
                                    // Positive maps to 0 and Negative to 1; any other text skips
                                    // this key.
                                    continue;
                            }
                            break;

                        case TedsEditableProperty.SensitivityDirection:
                            switch (tedsChannel.TedsProperties.UserProperties["Sensitivity direction (x,y,z)"])
                            {
                                case "x": break;
                                case "y": value = 1; break;
                                case "z": value = 2; break;
                                default:
                                    // x, y and z map to 0, 1 and 2; any other text skips this key.
                                    continue;
                            }
                            break;

                        default:
                            // Numeric properties are parsed as a value with unit and converted
                            // into the field's own unit before encoding. A value entered in
                            // another unit of the same kind is therefore converted first.
                            var valueWithUnit = new ValueWithUnit(propertyValue);
                            value = etp.GetAsUInt64(valueWithUnit.ValueAs(etp.Unit));
                            break;
                    }

                    ReplaceValue((int)etp.StartBit, (int)etp.BitCount, value, ref data);
                    replacedValues = true;
                }
            }


            // physicalRangeChanged mixed unit and range together, so this flag isolates the unit
            // change.
            var physicalUnitChanged = (!tedsChannel.TedsProperties.SensorPhysicalUnit.Equals(tedsChannel.TedsSensor.SensorPhysicalUnit));
            var sensorUnitProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.PhysicalMeasurementUnit);
            if (sensorUnitProperty != null)
            {
                if (physicalUnitChanged)
                {
                    // All three conditions must hold: the unit field starts after bit 64, is at
                    // least one bit wide, and the sensor offers more than one supported unit. The
                    // width check also keeps ReplaceValue away from a zero-width field, where it
                    // would allocate zero bytes and then index d[0].
                    if (
                        (sensorUnitProperty.StartBit > 64) //there should be some space left in the data-stream, otherwise its an old manufactured sensor
                        && (sensorUnitProperty.BitCount > 0) /* support for UINT0 */
                        && (tedsChannel.TedsSensor.SupportedTedsUnits.Count > 1) /* #50356 check if Editable at all, as soon one unique physical unit is defined no modification allowed */
                    ) 
                    {
                        // If no supported unit equals the chosen unit, the value stays 0 and 0 is
                        // written.
                        ulong tedsUnitValue = 0;
                        //Search the internal unit matching to the given one;
                        foreach (var key in tedsChannel.TedsSensor.SupportedTedsUnits.Keys)
                        {
                            if (tedsChannel.TedsSensor.SupportedTedsUnits[key].Equals(tedsChannel.TedsProperties.SensorPhysicalUnit))
                            {
                                tedsUnitValue = key;
                                break;
                            }
                        }

                        //store the unit value
                        ReplaceValue((int)sensorUnitProperty.StartBit, (int)sensorUnitProperty.BitCount, tedsUnitValue, ref data);

                        replacedValues = true;
                    }
                }
            }

            // Min and max are both rewritten whenever either end or the unit changed. Each is
            // first converted into the chosen physical unit.
            if (physicalRangeChanged)
            {
                double physicalRangeStartValue = (tedsChannel.TedsProperties.SensorPhysicalRange.MinValue.ValueAs(tedsChannel.TedsProperties.SensorPhysicalUnit));
                IEditableTedsProperty sensorMinProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorPhysicalMin);
                double physicalRangeEndValue = (tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue.ValueAs(tedsChannel.TedsProperties.SensorPhysicalUnit));
                IEditableTedsProperty sensorMaxProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorPhysicalMax);

                // set minimum
                ulong value = sensorMinProperty.GetAsUInt64(physicalRangeStartValue);
                ReplaceValue((int)sensorMinProperty.StartBit, (int)sensorMinProperty.BitCount, value, ref data);

                // set maximum
                value = sensorMaxProperty.GetAsUInt64(physicalRangeEndValue);
                ReplaceValue((int)sensorMaxProperty.StartBit, (int)sensorMaxProperty.BitCount, value, ref data);

                replacedValues = true;
            }
            // Reached only under AllEditable. Both output range ends are converted into the chosen
            // output unit and rewritten together.
            if (sensorRangeChanged)
            {
                double sensorRangeStart = tedsChannel.TedsProperties.SensorOutputRange.MinValue.ValueAs(tedsChannel.TedsProperties.SensorOutputUnit);
                IEditableTedsProperty minProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMin);
                double sensorRangeEnd = tedsChannel.TedsProperties.SensorOutputRange.MaxValue.ValueAs(tedsChannel.TedsProperties.SensorOutputUnit);
                IEditableTedsProperty maxProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);

                // set minimum
                ulong value = minProperty.GetAsUInt64(sensorRangeStart);
                ReplaceValue((int)minProperty.StartBit, (int)minProperty.BitCount, value, ref data);

                // set maximum
                value = maxProperty.GetAsUInt64(sensorRangeEnd);
                ReplaceValue((int)maxProperty.StartBit, (int)maxProperty.BitCount, value, ref data);

                replacedValues = true;
            }
            // Writes every supply-related field the sensor has: min and max supply, reference
            // supply, maximum current and excitation type. All of them are written even if only
            // one changed, and missing min, max, current or type fields are skipped one by one.
            if (excitationRangeChanged)
            {
                // Supply min and max use the raw Value without unit conversion, unlike the ranges
                // above.
                var sensorSupplyStart = tedsChannel.TedsProperties.SensorSupply.MinValue.Value;
                var sensorSupplyStartProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMin);
                ulong value;
                if (sensorSupplyStartProperty != null)
                {
                    value = sensorSupplyStartProperty.GetAsUInt64(sensorSupplyStart);
                    ReplaceValue((int)sensorSupplyStartProperty.StartBit, (int)sensorSupplyStartProperty.BitCount, value, ref data);
                }

                var sensorSupplyEnd = tedsChannel.TedsProperties.SensorSupply.MaxValue.Value;
                var sensorSupplyEndProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMax);
                if (sensorSupplyEndProperty != null)
                {
                    value = sensorSupplyEndProperty.GetAsUInt64(sensorSupplyEnd);
                    ReplaceValue((int)sensorSupplyEndProperty.StartBit, (int)sensorSupplyEndProperty.BitCount, value, ref data);
                }

                // The reference supply is written only when the sensor specifies one.
                if (tedsChannel.TedsSensor.ReferenceSensorSupplySpecified)
                {
                    var sensorSupplyReference = tedsChannel.TedsProperties.ReferenceSensorSupply.Value;
                    var sensorSupplyReferenceProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ReferenceSensorSupply);
                    value = sensorSupplyReferenceProperty.GetAsUInt64(sensorSupplyReference);
                    ReplaceValue((int)sensorSupplyReferenceProperty.StartBit, (int)sensorSupplyReferenceProperty.BitCount, value, ref data);
                }

                // The maximum current is written when the dialog holds a value and the sensor has
                // the field.
                if ((tedsChannel.TedsProperties.SensorSupplyCurrentMax) != null)
                {

                    var maxCurrent = tedsChannel.TedsProperties.SensorSupplyCurrentMax.Value;
                    var maxCurrentProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyCurrentMax);
                    if (maxCurrentProperty != null)
                    {
                        value = maxCurrentProperty.GetAsUInt64(maxCurrent);
                        ReplaceValue((int)maxCurrentProperty.StartBit, (int)maxCurrentProperty.BitCount, value, ref data);
                    }
                }

                // Excitation type codes are DC 0, BipolarDC 1 and ACrms 2; any other type is
                // written as 0, like DC.
                var referenceSupplyType = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorExcitationType);
                if (referenceSupplyType != null)
                {
                    switch (tedsChannel.TedsProperties.ExcitationType)
                    {
                        case TedsSensorExcitationType.DC:
                            value = 0;
                            break;

                        case TedsSensorExcitationType.BipolarDC:
                            value = 1;
                            break;

                        case TedsSensorExcitationType.ACrms:
                            value = 2;
                            break;

                        default:
                            value = 0;
                            break;
                    }
                    ReplaceValue((int)referenceSupplyType.StartBit, (int)referenceSupplyType.BitCount, value, ref data);
                }

                replacedValues = true;
            }

            if (dmsPropertiesChanged)
            {
                // SetDMSProperties reports whether it wrote anything. An unlisted bridge type on a
                // sensor without strain factor fields leaves replacedValues unchanged.
                replacedValues |= SetDMSProperties(ref data);
            }
            if (thermocouplePropertiesChanged)
            {
                // The thermocouple writer always writes the type field, so the flag is set
                // unconditionally.
                SetThermocoupleProperties(ref data);
                replacedValues = true;
            }

            if (sensitivityChanged)
            {
                var sensitivityProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSensitivity);
                var sensitivity = tedsChannel.TedsProperties.Sensitivity;
                // The SensorSensitivity field was confirmed present when sensitivityChanged was
                // computed, so it is used here without a check.
                ulong value = sensitivityProperty.GetAsUInt64(sensitivity);
                ReplaceValue((int)sensitivityProperty.StartBit, (int)sensitivityProperty.BitCount, value, ref data);
                replacedValues = true;
            }


            // The channel name is stored as a length field followed by one 16-bit code unit per
            // character. A different length therefore changes the blob size.
            if (pointNumberNameChanged)
            {
                var pointNameProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ChannelName);
                int newLength = tedsChannel.TedsProperties.ChannelName.Length;
                int oldLength = tedsChannel.TedsSensor.ChannelName.Length;
                
                ulong value;
                // Starts at the length field; it is moved past that field below to reach the first
                // character.
                int bitPosition = (int)pointNameProperty.StartBit;
                if (oldLength != newLength)
                {
                    // Each character takes 2 bytes. Example: an old name of 3 characters and a new
                    // one of 5 give diffLength 4 and a blob 4 bytes longer.
                    int diffLength = (newLength - oldLength) * 2;
                    int newTedsLength = data.Length + diffLength;
                    var resizedTedsData = new byte[newTedsLength];
                    // The bit position just after the length field, where the characters begin.
                    // All bytes before it are copied, plus the partly used byte when that position
                    // is not byte-aligned.
                    var startOfNameProperty = ((int)pointNameProperty.StartBit + (int)pointNameProperty.BitCount);
                    var startOfNameByteProperty = startOfNameProperty / 8;
                    for (var i = 0; i < startOfNameByteProperty; i++)
                        resizedTedsData[i] = data[i];
                    if ((startOfNameProperty % 8) > 0)
                        resizedTedsData[startOfNameByteProperty] = data[startOfNameByteProperty];
                    // The bit position where the old name ends. The bytes from there to the end of
                    // the blob are counted and copied to the end of the new array, shifted by
                    // diffLength, so data after the name keeps its relative place.
                    var endName = startOfNameProperty + oldLength * 16;
                    var numEndBytes = (data.Length * 8 - (endName))/8;
                    if (newLength != 0)
                        for (var i = newTedsLength - numEndBytes; i < newTedsLength; i++)
                            resizedTedsData[i] = data[i-diffLength];
                    else
                        for (var i = newTedsLength + 1 - numEndBytes; i < newTedsLength; i++)
                            resizedTedsData[i] = data[i - diffLength];

                    // From here on data is a new array, so TedsData and the caller's array no
                    // longer receive the writes.
                    data = resizedTedsData;
                    value = (ulong)newLength;
                    // Sets the length field to the new character count. When the length is
                    // unchanged this field is left alone.
                    ReplaceValue((int)pointNameProperty.StartBit, (int)pointNameProperty.BitCount, value, ref data);
                }
                //Get to the start of the Point Name
                bitPosition += (int) pointNameProperty.BitCount;
                // Writes each character as its 16-bit UTF-16 code unit, low byte first. Example:
                // 'A' is written as 65 in the 16 bits at bitPosition.
                for (var i = 0; i < newLength; i++)
                {
                    ushort c = tedsChannel.TedsProperties.ChannelName[i];
                    value = c;
                    ReplaceValue(bitPosition, 16, value, ref data);
                    bitPosition += 16;
                }
                replacedValues = true;
            }

            // Returns data when at least one field was written, otherwise TedsData.
            return replacedValues ? data : TedsData;
        }

        /// <summary>
        /// Writes the bridge type and bridge factor codes for the chosen BridgeType. It then writes
        /// the lateral strain and k factors if the sensor has those fields, and returns whether any
        /// field was written.
        /// </summary>
        private bool SetDMSProperties(ref byte[] data)
        {
            bool changed = false;

            // The Bridge field is used without a null check. This method only runs after
            // DmsPropertiesChanged returned true, which requires that field to exist.
            IEditableTedsProperty bridgeTypeProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.Bridge);
            IEditableTedsProperty bridgeFactorProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.BridgeFactor);
            
            // Bridge type code and bridge factor code per bridge: Unknown 0 and 0x00,
            // QuarterBridge120Ohm 1 and 0x03, QuarterBridge 1 and 0x01, HalfBridge1x1 2 and 0x07,
            // HalfBridge 2 and 0x05, FullBridge 2 and 0x06. A BridgeType not listed writes neither
            // field.
            switch (tedsChannel.TedsProperties.BridgeType)
            {
                case BridgeType.Unknown:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 0, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x00, ref data);
                    changed = true;
                    break;
                case BridgeType.QuarterBridge120Ohm:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 1, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x03, ref data);
                    changed = true;
                    break;
                case BridgeType.QuarterBridge:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 1, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x01, ref data);
                    changed = true;
                    break;
                case BridgeType.HalfBridge1x1:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 2, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x07, ref data);
                    changed = true;
                    break;
                case BridgeType.HalfBridge:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 2, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x05, ref data);
                    changed = true;
                    break;
                case BridgeType.FullBridge:
                    ReplaceValue((int)bridgeTypeProperty.StartBit, (int)bridgeTypeProperty.BitCount, 2, ref data);
                    if (bridgeFactorProperty != null)
                        ReplaceValue((int)bridgeFactorProperty.StartBit, (int)bridgeFactorProperty.BitCount, 0x06, ref data);
                    changed = true;
                    break;
            }

            // The lateral strain and k factors are written whenever their fields exist, even if
            // only the bridge type differed.
            IEditableTedsProperty lateralStrainProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.GageLateralStrainFactor);
            if (lateralStrainProperty != null)
            {
                ulong value = lateralStrainProperty.GetAsUInt64(tedsChannel.TedsProperties.LateralStrainFactor);
                ReplaceValue((int)lateralStrainProperty.StartBit, (int)lateralStrainProperty.BitCount, value, ref data);
                changed = true;
            }

            IEditableTedsProperty kFactorProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.GageKFactor);
            if (kFactorProperty != null)
            {
                var value = kFactorProperty.GetAsUInt64(tedsChannel.TedsProperties.KFactor);
                ReplaceValue((int)kFactorProperty.StartBit, (int)kFactorProperty.BitCount, value, ref data);
                changed = true;
            }

            return changed;
        }

        /// <summary>
        /// Writes only the thermocouple type code. The type field exists here because
        /// ThermocouplePropertiesChanged returns true only when it does.
        /// </summary>
        private void SetThermocoupleProperties(ref byte[] data)
        {

            var thermocoupleTypeProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ThermocoupleType);
            ulong thermocoupleType;
            // Codes run from B as 0x00 to T as 0x07 in the listed order; CustomUserDefined is 0x09
            // and any other type 0x08.
            switch (tedsChannel.TedsProperties.ThermocoupleType)
            {
                case ThermocoupleType.B:
                    thermocoupleType = 0x00;
                    break;

                case ThermocoupleType.E:
                    thermocoupleType = 0x01;
                    break;

                case ThermocoupleType.J:
                    thermocoupleType = 0x02;
                    break;

                case ThermocoupleType.K:
                    thermocoupleType = 0x03;
                    break;

                case ThermocoupleType.N:
                    thermocoupleType = 0x04;
                    break;

                case ThermocoupleType.R:
                    thermocoupleType = 0x05;
                    break;

                case ThermocoupleType.S:
                    thermocoupleType = 0x06;
                    break;

                case ThermocoupleType.T:
                    thermocoupleType = 0x07;
                    break;

                case ThermocoupleType.CustomUserDefined:
                    thermocoupleType = 0x09;
                    break;

                default:
                    thermocoupleType = 0x08;
                    break;
            }
            ReplaceValue((int)thermocoupleTypeProperty.StartBit, (int)thermocoupleTypeProperty.BitCount, thermocoupleType, ref data);
        }

        /// <summary>
        /// Returns true when the physical range should be written. Returns false when either field
        /// is missing or a value cannot be encoded. Throws ApplicationException when both ends
        /// encode to the same raw value, or when the range has zero magnitude. Otherwise it applies
        /// a relative tolerance.
        /// </summary>
        private bool PhysicalRangeChanged()
        {
            // check the limit bounds of the sensor min/max properties
            double physicalRangeStartValue = tedsChannel.TedsProperties.SensorPhysicalRange.MinValue.ValueAs(tedsChannel.TedsProperties.SensorPhysicalUnit);
            IEditableTedsProperty sensorMinProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorPhysicalMin);
            double physicalRangeEndValue = tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue.ValueAs(tedsChannel.TedsProperties.SensorPhysicalUnit);
            IEditableTedsProperty sensorMaxProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorPhysicalMax);

            // Without both min and max fields the range cannot be written, so it is reported as
            // unchanged.
            if (sensorMinProperty == null || sensorMaxProperty == null)
            {
                return false;
            }

            // IsValidValue rejects values the field cannot hold. Such an entry is treated as no
            // change, and the stored range stays.
            if (!sensorMinProperty.IsValidValue(physicalRangeStartValue))
            {
                return false;
            }

            if (!sensorMaxProperty.IsValidValue(physicalRangeEndValue))
            {
                return false;
            }

            // Comparing encoded values also catches ranges that collapse to one raw value after
            // encoding, not only exactly equal doubles.
            var vStart = sensorMinProperty.GetAsUInt64(physicalRangeStartValue);
            var vEnd = sensorMaxProperty.GetAsUInt64(physicalRangeEndValue);
            if (vStart == vEnd)
            {
                throw new ApplicationException(string.Format("The physical range [{0} … {1}] is invalid.", tedsChannel.TedsProperties.SensorPhysicalRange.MinValue, tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue));
            }

            //for if start of physical range or end of physical range differ only small within np.Math:abs(physicalRangeEndValue * 0.000001) do not store modified value in TEDS
            bool canigoreRangeChange = false;
            // The differences use the raw Value of each end, without unit conversion, against the
            // parsed sensor's range.
            double diffMin = Math.Abs(tedsChannel.TedsProperties.SensorPhysicalRange.MinValue.Value - tedsChannel.TedsSensor.SensorPhysicalRange.MinValue.Value);
            double diffMax = Math.Abs(tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue.Value - tedsChannel.TedsSensor.SensorPhysicalRange.MaxValue.Value);
            // The larger absolute end of the new range scales both differences, which makes the
            // tolerance relative.
            double maxRangeValue = Math.Max(Math.Abs(tedsChannel.TedsProperties.SensorPhysicalRange.MinValue.Value), Math.Abs(tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue.Value));
            //
            // 1e-06 for different start to small, as value with °C differs a little
            //
            double percentageDiffMin = (diffMin) / maxRangeValue;
            double percentageDiffMax = (diffMax) / maxRangeValue;
            if ((maxRangeValue == 0) || double.IsNaN(percentageDiffMin) || double.IsNaN(percentageDiffMax) || double.IsInfinity(percentageDiffMin) || double.IsInfinity(percentageDiffMax))
            {
                throw new ApplicationException(string.Format("The physical range [{0} … {1}] is invalid.", tedsChannel.TedsProperties.SensorPhysicalRange.MinValue, tedsChannel.TedsProperties.SensorPhysicalRange.MaxValue));
            }
  
            // Both ends within one part per million count as unchanged. Example: 0 to 100 edited
            // to 0 to 100.00005 gives 0.00005 / 100.00005, about 5e-7, so no change. 0 to 100.001
            // gives about 1e-5 and counts.
            if (percentageDiffMin <= 0.000001 && percentageDiffMax <= 0.000001)
                canigoreRangeChange = true;


            return !canigoreRangeChange && !(vStart == vEnd);
        }

        /// <summary>
        /// Returns whether the output range should be written, using the same relative tolerance as
        /// the physical range. Returns false when either output field is missing. Throws
        /// ApplicationException when the range has zero magnitude or both ends encode alike.
        /// </summary>
        private bool SensorRangeChanged()
        {
            IEditableTedsProperty sensorMinProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMin);
            IEditableTedsProperty sensorMaxProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);

            if (sensorMinProperty == null || sensorMaxProperty == null)
            {
                return false;
            }

            double diffStart = Math.Abs(tedsChannel.TedsProperties.SensorOutputRange.MinValue.Value - tedsChannel.TedsSensor.SensorOutputRange.MinValue.Value);
            double diffEnd = Math.Abs(tedsChannel.TedsProperties.SensorOutputRange.MaxValue.Value - tedsChannel.TedsSensor.SensorOutputRange.MaxValue.Value);

            double maxRangeValue = Math.Max(Math.Abs(tedsChannel.TedsProperties.SensorOutputRange.MinValue.Value), Math.Abs(tedsChannel.TedsProperties.SensorOutputRange.MaxValue.Value));
            double percentageDiffStart = diffStart / maxRangeValue;
            double percentageDiffEnd = diffEnd / maxRangeValue;
            // Example: a new range of 0 to 0 gives maxRangeValue 0, so the exception fires before
            // any encoding.
            if ((maxRangeValue == 0) || double.IsNaN(percentageDiffStart) || double.IsNaN(percentageDiffEnd) || double.IsInfinity(percentageDiffStart) || double.IsInfinity(percentageDiffEnd))
            {
                throw new ApplicationException(string.Format("The sensor range [{0} … {1}] is invalid.", tedsChannel.TedsProperties.SensorOutputRange.MinValue, tedsChannel.TedsProperties.SensorOutputRange.MaxValue));
            }
            bool canigoreRangeChange = !(percentageDiffStart > 0.000001 || percentageDiffEnd > 0.000001);
            if(canigoreRangeChange)
                return false;

            // prevent Dividing by zero exception
            if ((sensorMinProperty.Unit.Equals("V/V")) || (sensorMaxProperty.Unit.Equals("V/V")))
            {
                // A zero reference supply leaves a V/V range unwritable, so it is reported as
                // unchanged instead of being encoded.
                if (tedsChannel.TedsProperties.ReferenceSensorSupply.Value == 0)
                    return false;
            }

            var vStart = sensorMinProperty.GetAsUInt64(tedsChannel.TedsProperties.SensorOutputRange.MinValue.ValueAs(tedsChannel.TedsProperties.SensorOutputUnit));
            var vEnd = sensorMaxProperty.GetAsUInt64(tedsChannel.TedsProperties.SensorOutputRange.MaxValue.ValueAs(tedsChannel.TedsProperties.SensorOutputUnit));

            // Unlike PhysicalRangeChanged, this check runs only after the tolerance test. A
            // degenerate range that matches the stored one within tolerance therefore returns
            // false instead of throwing.
            if (vStart == vEnd)
            {
                throw new ApplicationException(string.Format("The sensor range [{0} … {1}] is invalid.", tedsChannel.TedsProperties.SensorOutputRange.MinValue, tedsChannel.TedsProperties.SensorOutputRange.MaxValue));
            }

            return vStart != vEnd;
        }

        /// <summary>
        /// Returns whether any supply field should be written. Inconsistent entries (min above max,
        /// reference outside min to max, negative maximum current) count as no change, so nothing
        /// supply-related is written. A differing excitation type returns true at once; otherwise
        /// any difference above 1e-6 in absolute terms counts.
        /// </summary>
        private bool ExcitationRangeChanged()
        {
            // check that min <= max
            if (tedsChannel.TedsProperties.SensorSupply.MinValue.Value > tedsChannel.TedsProperties.SensorSupply.MaxValue.Value)
                return false;
            // check that referecence supply ist within the interval of min/max (#15336, #15528)
            if (tedsChannel.TedsSensor.ReferenceSensorSupplySpecified)
                if ((tedsChannel.TedsProperties.SensorSupply.MinValue.Value > tedsChannel.TedsProperties.ReferenceSensorSupply.Value)
                    || (tedsChannel.TedsProperties.SensorSupply.MaxValue.Value < tedsChannel.TedsProperties.ReferenceSensorSupply.Value))
                    return false;

            IEditableTedsProperty sensorSupplyStartProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMin);
            IEditableTedsProperty sensorSupplyEndProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMax);
            IEditableTedsProperty sensorSupplyReferenceProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ReferenceSensorSupply);

            // The group is skipped only when the sensor has none of the min, max or reference
            // supply fields.
            if ((sensorSupplyStartProperty == null) && (sensorSupplyEndProperty == null) && (sensorSupplyReferenceProperty == null))
                return false;

            // first check maximum current, maybe the maximum current settings changed and should be stored within TEDS
            double diffCurrent = 0.0;
            IEditableTedsProperty maxCurrentProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyCurrentMax);
            if (maxCurrentProperty != null)
            {
                if (tedsChannel.TedsProperties.SensorSupplyCurrentMax.Value < 0)
                    return false;

                diffCurrent = Math.Abs(tedsChannel.TedsProperties.SensorSupplyCurrentMax.Value - tedsChannel.TedsSensor.SensorSupplyCurrentMax.Value);
            }

            IEditableTedsProperty exitationTypeProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorExcitationType);
            if (exitationTypeProperty != null)
            {
                // A differing excitation type returns true before any numeric comparison, but only
                // when the sensor has an excitation type field.
                if (tedsChannel.TedsSensor.ExcitationType != tedsChannel.TedsProperties.ExcitationType) 
                {
                    return true;
                }
            }
            
            double diffStart = Math.Abs(tedsChannel.TedsProperties.SensorSupply.MinValue.Value - tedsChannel.TedsSensor.SensorSupply.MinValue.Value);
            double diffEnd = Math.Abs(tedsChannel.TedsProperties.SensorSupply.MaxValue.Value - tedsChannel.TedsSensor.SensorSupply.MaxValue.Value);
            
            double diffReference = 0.0;
            // The reference supply takes part only when the sensor specifies one.
            if(tedsChannel.TedsSensor.ReferenceSensorSupplySpecified)
            {
                diffReference = Math.Abs(tedsChannel.TedsProperties.ReferenceSensorSupply.Value - tedsChannel.TedsSensor.ReferenceSensorSupply.Value);
            }
            // An absolute tolerance, unlike the relative one used for ranges. Example: a supply
            // max of 10 changed to 10.0000005 differs by 5e-7 and is ignored.
            bool ret = ((diffStart > 0.000001) || (diffEnd > 0.000001) || (diffReference > 0.000001) || (diffCurrent > 0.000001));

            return ret;
        }

        /// <summary>
        /// Only sensors with a Bridge field qualify. The bridge type is compared for every such
        /// sensor; the bridge, lateral strain and k factors only for template 35, by exact double
        /// comparison.
        /// </summary>
        private bool DmsPropertiesChanged()
        {
            if (tedsChannel.TedsSensor == null)
                return false;

            var bridgeTypeProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.Bridge);

            if (bridgeTypeProperty == null)
                return false;

            if (tedsChannel.TedsSensor.BridgeType != tedsChannel.TedsProperties.BridgeType)
                return true;

            if (tedsChannel.TedsSensor.TemplateID == 35)
            {
                if (tedsChannel.TedsSensor.BridgeFactor != tedsChannel.TedsProperties.BridgeFactor)
                    return true;

                if (tedsChannel.TedsSensor.LateralStrainFactor != tedsChannel.TedsProperties.LateralStrainFactor)
                    return true;

                if (tedsChannel.TedsSensor.KFactor != tedsChannel.TedsProperties.KFactor)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Requires a ThermocoupleType field; after that, a differing type or cold junction
        /// compensation counts as a change.
        /// </summary>
        private bool ThermocouplePropertiesChanged()
        {
            if (tedsChannel.TedsSensor == null)
                return false;

            var thermocoupleType = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ThermocoupleType);

            if (thermocoupleType == null)
                return false;

            if (tedsChannel.TedsSensor.ThermocoupleType != tedsChannel.TedsProperties.ThermocoupleType)
                return true;

            if (tedsChannel.TedsSensor.ColdJunctionCompensation != tedsChannel.TedsProperties.ColdJunctionCompensation)
                return true;

            return false;
        }

        #region helper


        /// <summary>
        /// Overwrites bitCount bits of data, starting at absolute bit startBit, with the low bits
        /// of newValue, lowest bit first within a byte and lower bytes first. Neighbouring bits are
        /// kept. bitCount must be at least 1, and all touched bytes must lie inside data, or an
        /// IndexOutOfRangeException follows.
        /// </summary>
        private void ReplaceValue(int startBit, int bitCount, ulong newValue, ref byte[] data)
        {
            int idx = startBit / 8;
            int startOffset = startBit % 8; // usually 0
            // The byte count is the field's whole bytes plus one or two more for leftover bits and
            // the start offset. Example: startBit 14 and bitCount 26 give idx 1, offset 6 and
            // bitsAtEnd 2. Since 6 + 2 = 8 is not above 8, one byte is added and bytes is 4.
            int bytes = bitCount / 8;
            int bitsAtEnd = bitCount % 8;
            if ((startOffset + bitsAtEnd) > 8)
                bytes += 2;
            else if ((startOffset + bitsAtEnd) > 0)
                bytes += 1;

            // Works on a copy of the affected bytes and writes them back at the end.
            byte[] d = new byte[bytes];
            for (int i = 0; i < bytes; ++i)
                d[i] = data[idx + i];

            ulong mask = (bitCount < 64) ? (((1ul << bitCount) - 1)) : ulong.MaxValue;
            // Clearing step: b marks the field's bits in the first byte. For offset 6 it is 0xC0,
            // so the low 6 bits of that byte survive.
            byte b = (byte)(mask << startOffset);
            d[0] &= (byte)~b;

            if (bytes > 1)
            {
                // The middle bytes lie wholly inside the field and are cleared.
                for (int i = 1; i < (bytes - 1); ++i)
                    d[i] &= 0;

                // Mask of the field's bits in the last byte: the mask shifted right by the bits
                // already covered. For the 26-bit example this is mask >> 18 = 0xFF, so the last
                // byte is fully cleared. For bitCount 14 at offset 0 it is 0x3F, keeping the top 2
                // bits of byte 1.
                b = (byte)(mask >> (((8 * (bytes - 1)) - startOffset)));
                d[bytes - 1] &= (byte)~b;

            }
            // Setting step: the value is aligned to the offset, then fed out one byte at a time in
            // the same order.
            ulong v = newValue << startOffset;

            b = (byte)(mask << startOffset);
            // Only the field's bits in the first byte are taken from the value.
            d[0] |= (byte)(v & b);

            if (bytes > 1)
            {
                v >>= 8;
                for (int i = 1; i < (bytes - 1); ++i)
                {
                    // The middle bytes take whole value bytes with no masking.
                    d[i] = (byte)v;
                    v >>= 8;
                }

                b = (byte)(mask >> ((8 * (bytes - 1)) - startOffset));
                // The last byte takes only the field's bits, so bits of newValue above bitCount do
                // not spill past the field here.
                d[bytes - 1] |= (byte)(v & b);
            }

            // Copies the patched bytes back into the caller's array.
            for (int i = 0; i < bytes; ++i)
                data[idx + i] = d[i];
        }
        #endregion




        /// <summary>
        /// The blob passed to Init, returned as is when no edit applies.
        /// </summary>
        private byte[] TedsData { get; set; }
        /// <summary>
        /// Holds the parsed sensor and the editable copy; it is null until Init runs.
        /// </summary>
        private TedsChannel tedsChannel { get; set; }
        /// <summary>
        /// Maps user-property display names to the TEDS fields they are stored in. Keys mapped to
        /// Invalid are recognised but never written, and two names map to ResponseTime.
        /// GetModifiedTedsData checks and writes only keys listed here.
        /// </summary>
        private readonly Dictionary<string, TedsEditableProperty> userPropertyDescriptions = new Dictionary<string, TedsEditableProperty>
        {
            {"AC or DC Coupling", TedsEditableProperty.CouplingACDC},
            {"Transducer Response Time", TedsEditableProperty.ResponseTime},
            {"Response Time", TedsEditableProperty.ResponseTime},
            {"High pass cut-off frequency (F hp)", TedsEditableProperty.CutoffFrequencyHighPass},
            {"Transducer weight", TedsEditableProperty.Weight},
            {"Sensitivity direction (x,y,z)", TedsEditableProperty.SensitivityDirection},
            {"Stiffness of transducer", TedsEditableProperty.Stiffness},
            {"Mass below gage", TedsEditableProperty.GageMassBelowGage},
            {"Polarity (Sign)", TedsEditableProperty.SensorPolarity},
            {"Reference frequency (F ref)", TedsEditableProperty.ReferenceFrequency},
            {"Reference temperature (T ref)", TedsEditableProperty.ReferenceTemperature},
            {"Measurement location ID", TedsEditableProperty.Invalid},
            {"Low pass cut-off frequency (F lp)", TedsEditableProperty.CutoffFrequencyLowPass},
            {"Resonance frequency (F res)", TedsEditableProperty.ResonanceFrequency},
            {"Quality factor @ F res (Q)", TedsEditableProperty.QualityFactor},
            {"Amplitude slope (a)", TedsEditableProperty.AmplitudeSlope},
            {"Temperature coefficient (b)", TedsEditableProperty.TemperatureCoefficient},
            {"Transverse Sensitivity", TedsEditableProperty.GageTransverseSensitivity},
            {"Gage bridge offset", TedsEditableProperty.GageOffset},
            {"Young's Modulus", TedsEditableProperty.GageYoungsModulus},
            {"Area of each gage element", TedsEditableProperty.GageArea}
        };
        #region Hidden Properties

        /// <summary>
        /// Gets the IContainer that contains the Component.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new IContainer Container => base.Container;


        /// <summary>
        /// Gets or sets the site of the <see cref="T:System.ComponentModel.Component"/>.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override ISite Site { get => base.Site; set => base.Site = value; }

        protected override Size DefaultMinimumSize => new Size(100, 100);

        /// <summary>
        /// This and the following members in the region re-expose base members unchanged, but with
        /// Browsable(false) and EditorBrowsable(Never). That hides them from the designer property
        /// grid and from IntelliSense; they behave as the base class does.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription { get => base.AccessibleDefaultActionDescription; set => base.AccessibleDefaultActionDescription = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleDescription { get => base.AccessibleDescription; set => base.AccessibleDescription = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleName { get => base.AccessibleName; set => base.AccessibleName = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole { get => base.AccessibleRole; set => base.AccessibleRole = value; }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override bool AllowDrop { get => base.AllowDrop; set => base.AllowDrop = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset { get => base.AutoScrollOffset; set => base.AutoScrollOffset = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Color BackColor { get => base.BackColor; set => base.BackColor = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Image BackgroundImage { get => base.BackgroundImage; set => base.BackgroundImage = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout { get => base.BackgroundImageLayout; set => base.BackgroundImageLayout = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override BindingContext BindingContext { get => base.BindingContext; set => base.BindingContext = value; }


        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool CanFocus => base.CanFocus;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool CanSelect => base.CanSelect;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool Capture { get => base.Capture; set => base.Capture = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool CausesValidation { get => base.CausesValidation; set => base.CausesValidation = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Rectangle ClientRectangle => base.ClientRectangle;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Size ClientSize { get => base.ClientSize; set => base.ClientSize = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string CompanyName => base.CompanyName;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool ContainsFocus => base.ContainsFocus;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu { get => base.ContextMenu; set => base.ContextMenu = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set => base.ContextMenuStrip = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Control.ControlCollection Controls => base.Controls;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool Created => base.Created;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Cursor Cursor { get => base.Cursor; set => base.Cursor = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new ControlBindingsCollection DataBindings => base.DataBindings;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle => base.DisplayRectangle;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool Disposing => base.Disposing;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Font Font { get => base.Font; set => base.Font = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new IntPtr Handle => base.Handle;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool HasChildren => base.HasChildren;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new ImeMode ImeMode { get => base.ImeMode; set => base.ImeMode = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool IsAccessible { get => base.IsAccessible; set => base.IsAccessible = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool IsDisposed => base.IsDisposed;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool IsHandleCreated => base.IsHandleCreated;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool IsMirrored => base.IsMirrored;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine => base.LayoutEngine;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string Name { get => base.Name; set => base.Name = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new System.Windows.Forms.Padding Padding { get => base.Padding; set => base.Padding = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Size PreferredSize => base.PreferredSize;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string ProductName => base.ProductName;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new string ProductVersion => base.ProductVersion;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool RecreatingHandle => base.RecreatingHandle;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Region Region { get => base.Region; set => base.Region = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft { get => base.RightToLeft; set => base.RightToLeft = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new object Tag { get => base.Tag; set => base.Tag = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new Control TopLevelControl => base.TopLevelControl;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new bool UseWaitCursor { get => base.UseWaitCursor; set => base.UseWaitCursor = value; }


        /// <summary>
        /// Unlike its neighbours, Visible carries no hiding attributes, so it stays shown in the
        /// designer and IntelliSense.
        /// </summary>
        new public bool Visible { get => base.Visible; set => base.Visible = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override bool AutoSize { get => base.AutoSize; set => base.AutoSize = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode { get => base.AutoSizeMode; set => base.AutoSizeMode = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate { get => base.AutoValidate; set => base.AutoValidate = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new BorderStyle BorderStyle { get => base.BorderStyle; set => base.BorderStyle = value; }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public new DevExpress.Utils.AppearanceObject Appearance => base.Appearance;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        [ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel => base.LookAndFeel;
        #endregion
        #region user accessible properties

        /// <summary>
        /// Forwarded to the embedded TEDSProperties control, which the designer code sets to 30.
        /// </summary>
        public int CalibrationWarningDays
        {
            get => tedsProperties.CalibrationWarningDays;
            set => tedsProperties.CalibrationWarningDays = value;
        }

        /// <summary>
        /// Determines whether end-users can modify the View's cell values.
        /// </summary>
		[DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
		[Description("Determines whether end-users can modify the View's cell values.")]
        public bool Editable
        {
            get => tedsProperties.Editable;
            set => tedsProperties.Editable = value;
        }

        /// <summary>
        /// Determines whether end-users can modify the calibration date values.
        /// </summary>
		[DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
		[Description("Determines whether end-users can modify the calibration date values.")]
        public bool CalibrationDateEditable
        {
            get => tedsProperties.CalibrationDateEditable;
            set => tedsProperties.CalibrationDateEditable = value;
        }

        /// <summary>
        /// Specifies the calibration duration that is automatically applied when TEDS data is written.
        /// When set to zero the original calibration duration will not be changed.
        /// </summary>
        [DefaultValue(0), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        [Description("Specifies the calibration duration that is automatically applied when TEDS data is written. When set to zero the original calibration duration will not be changed.")]
        public int StandardCalibrationDuration { get; set; }

        /// <summary>
        /// Determines whether the calibration date will be set to the actual system date when writing
        /// the TEDS data.
        /// </summary>
        [DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        [Description("Determines whether the calibration date will be set to the actual system date when writing the TEDS data.")]
        public bool AutoSetCalibrationDateNow { get; set; }

        /// <summary>
        /// Determines whether end-users can modify the physical range values.
        /// </summary>
		[DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
		[Description("Determines whether end-users can modify the physical range values.")]
        public bool PhysicalRangeEditable
        {
            get => tedsProperties.PhysicalRangeEditable;
            set => tedsProperties.PhysicalRangeEditable = value;
        }

        /// <summary>
        /// Determines whether end-users can modify all variable values.
        /// </summary>
		[DefaultValue(false), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
		[Description("Determines whether end-users can modify all variable values.")]
        public bool AllEditable
        {
            get => tedsProperties.AllEditable;
            set => tedsProperties.AllEditable = value;
        }
        #endregion

        /// <summary>
        /// Set by Init from the parsed sensor; it is 0 when no sensor could be parsed.
        /// </summary>
        public uint TemplateId { get; private set; }
        /// <summary>
        /// Looked up again from TemplateId on each read.
        /// </summary>
        public string TemplateName => TEDSProperties.TemplateId2TemplateName(0, TemplateId);

        public TEDSPropertiesEdit()
        {
            // Creates the embedded TEDSProperties control. Init must still be called to load a
            // blob.
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the widget with the pre-read TEDS data blob.
        /// </summary>
        /// <param name="tedsData">The pre-read TEDS data blob</param>
        /// <param name="databasePath">The full path to the sensor database (e.g. imctedsdb.cfg)</param>
        public void Init(byte[] tedsData, string databasePath)
        {
            // Keeps the caller's array itself; GetModifiedTedsData returns it or edits it in
            // place.
            TedsData = tedsData;
            tedsChannel = new TedsChannel(tedsData, databasePath);
            // Calibration dates are preset only when a sensor was parsed and either today's date
            // or a standard duration is requested. Otherwise the dialog copy keeps the dates read
            // from the blob.
            if (tedsChannel.TedsSensor != null && (AutoSetCalibrationDateNow || StandardCalibrationDuration > 0))
            {
                // we only modify dates, thats why the last date remains valid.
                tedsProperties.OldCalibrationDate = tedsChannel.TedsSensor.CalibrationDate;
                // The sensor's original dates go to the embedded control before the editable copy
                // is changed.
                tedsProperties.OldCalibrationExpirationDate = tedsChannel.TedsSensor.CalibrationExpirationDate;

                // The default duration is the sensor's existing period, which is kept when
                // StandardCalibrationDuration is 0.
                var calibrationDuration = tedsChannel.TedsSensor.CalibrationExpirationDate - tedsChannel.TedsSensor.CalibrationDate;

                if (AutoSetCalibrationDateNow)
                {
                    // Today's date cut to midnight, matching the whole-day encoding of the
                    // calibration date field.
                    DateTime newDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    tedsChannel.TedsProperties.CalibrationDate = newDateTime;
                }

                // Example: StandardCalibrationDuration 365 replaces the existing period with 365
                // days.
                if (StandardCalibrationDuration > 0)
                    calibrationDuration = new TimeSpan(StandardCalibrationDuration, 0, 0, 0);
                // #37125 cal date due value limit to max bit values of editable property
                var dueDateProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationPeriod);
                // Clamps the preset duration to one below the field's all-ones value. Example: a
                // 12-bit field caps it at 4094 days.
                var maxValue = ((1 << (int)dueDateProperty.BitCount) - 2);
                if (calibrationDuration.Days > maxValue)
                    calibrationDuration = new TimeSpan(maxValue, 0, 0, 0);
                // The expiration date is derived from the calibration date, new or old, plus the
                // duration. GetModifiedTedsData then sees the period difference and writes it.
                tedsChannel.TedsProperties.CalibrationExpirationDate = tedsChannel.TedsProperties.CalibrationDate + calibrationDuration;
            }
            else
            {
                // no change of CalDUE nor CalDATE will occur
                tedsProperties.OldCalibrationDate = null;
                tedsProperties.OldCalibrationExpirationDate = DateTime.Now; // never in future
            }

            if (AllEditable && tedsChannel.TedsProperties != null)
            {
                // For half-bridge and strain gauge bridge sensors the output range is divided by
                // the reference supply. Example: 0 to 0.01 with a reference of 5 becomes 0 to
                // 0.002. The new range takes the unit type of the old minimum.
                if (tedsChannel.TedsProperties.SensorTypeId == SensorType.HalfBridge
                    || tedsChannel.TedsProperties.SensorTypeId == SensorType.StrainGaugeBridge)
                {
                    var refSupply = tedsChannel.TedsProperties.ReferenceSensorSupply.Value;
                    var oldSensorOutputRange = tedsChannel.TedsProperties.SensorOutputRange;
                    tedsChannel.TedsProperties.SensorOutputRange = new RangeWithUnit(oldSensorOutputRange.MinValue.Value/refSupply, oldSensorOutputRange.MaxValue.Value/refSupply, oldSensorOutputRange.MinValue.UnitType, 0, oldSensorOutputRange.IsSymetric);
                }
            }

            // Loads the channel into the embedded control through ScalingChannelSettings, with the
            // full double range as limits.
            tedsProperties.Init(new ScalingChannelSettings(tedsChannel), double.MinValue, double.MaxValue, true);

            TemplateId = tedsChannel.TedsSensor != null ? tedsChannel.TedsSensor.TemplateID : 0;
        }

        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get => tedsProperties.MenuManager; set => tedsProperties.MenuManager = value; }

        /// <summary>
        /// Sets the background to the skin's translated control color. It then passes the skin to
        /// each direct child whose type implements ISkinAdaption, found by interface name.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            Color facadeWindowBackColor = currentSkin.TranslateColor(SystemColors.Control);
            BackColor = facadeWindowBackColor;
            foreach (Control c in Controls)
            {
                if (c.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)c).AdaptToSkin(currentSkin);
            }
        }

        /// <summary>
        /// Passes the controller to each direct child implementing IToolTipController; this control
        /// keeps no reference to it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control c in Controls)
            {
                if (c.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)c).InitToolTipController(controller);
            }
        }

        /// <summary>
        /// Adapter that presents a parsed TEDS blob as a channel to the scaling and sensor
        /// interfaces used by the embedded control. Only identity, unit, range limits, resistance,
        /// thermocouple and channel-name values come from the blob. Acquisition, linearization,
        /// bridge and supply members return fixed zero, null, false or empty values, and their
        /// setters ignore input.
        /// </summary>
        public class TedsChannel : IScalingCalculatorChannel, IScalableChannel, IScalableChannelSettings, IGeneralChannelSettings, IFreeScalingSettings, IScalingSettings, IChannelLinearization, IChannelVerbalTable, IDMSChannel, ISensorChannelWithSupplyVoltage, IDMSChannelSettings, IDMSSensorProperties, ISensorChannel, ISensorChannelSettings, ISensorDatabaseChannel, ISensorDatabaseChannelSettings, ITedsSensorChannel, ITedsSensorChannelSettings
        {
            private byte[] TedsData { get; set; }

            public IEditableTedsSensor TedsSensor { get; private set; }

            public TedsChannel(byte[] tedsData, string databasePath)
            {
                // A blob that is null or shorter than 8 bytes leaves TedsSensor, TedsProperties
                // and the other parsed members at their defaults, without an exception.
                if (tedsData == null || tedsData.Length < 8)
                    return;

                var parser = new TedsParser(databasePath);
                // Range handed to the parser alongside the blob as its default.
                var defaultRange = new RangeWithUnit(-10, 10, "V");
                TedsSensor = parser.GetSensorDescriptionFromTedsData((ushort)tedsData.Length, tedsData, defaultRange);
                TedsId = TedsSensor.TedsId;
                TedsData = tedsData;
                var baseEntry = new SensorDataBaseEntry(TedsSensor);
                // The editable copy starts from a database entry built from the parsed sensor.
                // Identity, calibration, excitation, sensitivity and channel-name values are then
                // overridden with the parsed ones, and GetModifiedTedsData later compares this
                // copy with TedsSensor.
                TedsProperties = new SpecificSensorDataBaseEntry(baseEntry)
                {
                    TedsId = TedsSensor.TedsId,
                    SensorSerialNumber = TedsSensor.SensorSerialNumber,
                    CalibrationDate = TedsSensor.CalibrationDate,
                    CalibrationExpirationDate = TedsSensor.CalibrationExpirationDate,
                    CalibrationInitials = TedsSensor.CalibrationInitials,
                    ExcitationType = TedsSensor.ExcitationType,
                    SensorRangeFixed = TedsSensor.SensorRangeFixed,
                    Sensitivity = TedsSensor.Sensitivity,
                    ChannelName = TedsSensor.ChannelName
                };
                PhysicalUnit = TedsSensor.SensorPhysicalUnit;
                var rangeProperty = TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMin);
                // The range limits come from the output min and max fields' own limits, or are
                // unbounded when a field is missing.
                SensorRangeMinValue = rangeProperty != null ? rangeProperty.MinValue : double.MinValue;
                rangeProperty = TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);
                SensorRangeMaxValue = rangeProperty != null ? rangeProperty.MaxValue : double.MaxValue;
                SensorRangeUnit = TedsSensor.SensorOutputUnit;
                Resistance = TedsSensor.Resistance;
                ThermocoupleType = TedsSensor.ThermocoupleType;
                ColdJunctionCompensation = TedsSensor.ColdJunctionCompensation;
                // ChannelName stays null when the blob has no channel name or an empty one.
                if (!string.IsNullOrEmpty(TedsSensor.ChannelName))
                    ChannelName = TedsSensor.ChannelName;
            }

            /// <summary>
            /// The channel cannot acquire data; AcquireValues below always returns null.
            /// </summary>
            public bool CanAcquireData => false;

            public double SampleRate => 1;

            public PhysicalDimensionTypes PhysicalUnits => PhysicalDimensionTypes.Undefined;

            public List<ISensorRange> MeasurementRanges => null;

            public bool SupportsPolynomCoefficients => false;

            public bool SupportsMultipointLinearization => false;

            public bool SupportsVerbalTable => false;

            public bool SupportsIntegerVerbalTable => false;

            public string ChannelName { get; set; }

            public string ChannelReference { get; set; }

            public double[] AcquireValues(int dataCount, string deviceMode, double sensorRangeMin, double sensorRangeMax)
            {
                return null;
            }

            public double FreeSensorMin => 0;

            public double FreeSensorMax => 0;

            public double[] PolynomCoefficients { get => null; set { } }

            public double[,] LinearizationValues { get => null; set { } }

            public IVTabRangeEntry[] VerbalTable { get => null; set { } }

            public string DefaultText { get => null; set { } }

            public double ScalingFactor => 0;

            public double ScalingOffset => 0;

            public bool SupportsDMS => false;

            public double[] ResistanceValues => null;

            public double MaxCurrent => 0;

            public List<IDMSMaterial> DefaultDMSMaterials => null;

            public bool SupportsShuntCheck => false;

            public BridgeType[] BridgeTypes => null;

            public IShuntCheckMeasurementResult AcquireShuntCheckValues()
            {
                return null;
            }

            public double DMSSupply => 0;

            public bool DMSSupplySymetric => true;

            public double ShuntcheckResistance { get => 0; set { } }

            public double Tolerance { get => 0; set { } }

            public double QuaterBridgeCompletionResistance => 0;

            public double Resistance { get; private set; }

            public double KFactor => 0;

            public double EpsilonMax => 0;

            /// <summary>
            /// The bridge and strain members here are fixed. The bridge values edited in the dialog
            /// live on TedsProperties instead.
            /// </summary>
            public BridgeType BridgeType => BridgeType.Unknown;

            public double BridgeFactor => 0;

            public double LateralStrainFactor => 0;

            public ThermocoupleType ThermocoupleType { get; private set; }

            public bool ColdJunctionCompensation { get; private set; }

            public string DeviceMode => string.Empty;

            public double SensorRangeMinValue { get; private set; }

            public double SensorRangeMaxValue { get; private set; }

            public string SensorRangeUnit { get; private set; }

            public PhysicalDimensionTypes SensorRangeUnitType => PhysicalDimensionTypes.Voltage;

            public string PhysicalUnit { get; private set; }

            public bool SupportsSensor => false;

            public double[] SensorSupplyValues => null;

            public double[] GetSensorSupplyValues(SensorMode mode, double resistance)
            {
                return null;
            }

            public double SensorSensitivity => 0;

            public double SensorSupply => 0;

            public bool SensorSupplySymetric => false;

            public double SensorPhysicalMax => 0;

            public double SensorPhysicalMin => 0;

            public bool SensorIsRatiometric => false;

            public double SensorSensitivityPhysicalReferenceValue => 1;

            public bool UnipolarSensorSupplySymetric => false;

            public string SensorName => string.Empty;

            public string SensorSerialNumber => string.Empty;

            public bool SupportsTedsSensor => true;

            public ulong TedsId { get; private set; }

            /// <summary>
            /// The editable sensor spec created in the constructor; GetModifiedTedsData reads the
            /// dialog's edits from it.
            /// </summary>
            public ISpecificTedsSensorSpec TedsProperties { get; private set; }
        }
    }
}
