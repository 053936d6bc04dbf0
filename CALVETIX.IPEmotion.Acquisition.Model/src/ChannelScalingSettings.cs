/*
 * Stores a channel's scaling configuration as named entries in the keyed value store inherited
 * from ValueObject. Every property reads through GetValue with a default and writes through
 * SetOrAddValue. The free, active, passive, strain gauge, sensor database and TEDS property groups
 * are views over many of the same keys, so writing one group changes the others; the groups differ
 * mainly in the default they return when a key is absent. The stored Mode records which group
 * applies: the DMS constructor sets StrainGage and ApplyTedsProperties sets TedsSensor.
 * ApplySensorSupplyProperties and ApplyDmsProperties copy a sensor database spec into the shared
 * keys, and ApplyTedsProperties copies a TEDS spec, halving supply values for ratiometric sensors
 * on symmetric channels.
 */
using System;
using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Has no fields of its own: all state lives in the inherited value store under the PARAMETER_
    /// keys declared below.
    /// </summary>
    public class ChannelScalingSettings : ValueObject, IMalChannelScalingSettings
    {
        /// <summary>
        /// Keys of the value store. One key can back several properties. For example, sensorMin is
        /// read by FreeSensorMin, ActiveSensorMin, PassiveSensorMin and TedsSensorOutputMin, and
        /// sensorSupply by StgSensorSupply, PassiveSensorSupply,
        /// SensorDatabaseSensorSupplyReference and TedsSensorSupplyReference. Changing a string
        /// changes the key values are stored under, so values stored under the old key would no
        /// longer be found.
        /// </summary>
        public const string PARAMETER_MODE = "mode";
        public const string PARAMETER_SENSOR_MIN = "sensorMin";
        public const string PARAMETER_SENSOR_MAX = "sensorMax";
        public const string PARAMETER_SENSOR_UNIT = "sensorUnit";
        public const string PARAMETER_PHYSICAL_MIN = "physicalMin";
        public const string PARAMETER_PHYSICAL_MAX = "physicalMax";
        public const string PARAMETER_PHYSICAL_UNIT = "physicalUnit";
        public const string PARAMETER_BRIDGE_TYPE = "bridgeType";
        public const string PARAMETER_BRIDGE_FACTOR = "bridgeFactor";
        public const string PARAMETER_LATERAL_STRAIN_FACTOR = "lateralStrainFactor";
        public const string PARAMETER_BRIDGE_RESISTANCE = "bridgeResistance";
        public const string PARAMETER_SHUNT_CHECK_RESISTANCE = "shuntCheckResistance";
        public const string PARAMETER_SENSOR_SUPPLY = "sensorSupply";
        public const string PARAMETER_SENSOR_SUPPLY_SYMMETRIC = "sensorSupplySymmetric";
        public const string PARAMETER_K_FACTOR = "kFactor";
        public const string PARAMETER_EPSILON_MAX = "epsilonMax";
        public const string PARAMETER_SENSITIVITY = "sensitivity";
        public const string PARAMETER_SENSOR_SUPPLY_MIN = "sensorSupplyMin";
        public const string PARAMETER_SENSOR_SUPPLY_MAX = "sensorSupplyMax";
        public const string PARAMETER_SENSOR_SUPPLY_CURRENT_MAX = "sensorSupplyCurrentMax";
        public const string PARAMETER_SENSOR_MANUFACTURER = "sensorManufacturer";
        public const string PARAMETER_SENSOR_CALIBRATION_DATE = "sensorCalibrationDate";
        public const string PARAMETER_SENSOR_CALIBRATION_EXPIRATION_DATE = "sensorCalibrationExpirationDate";
        public const string PARAMETER_SENSOR_TYPE_ID = "sensorTypeId";
        public const string PARAMETER_IS_RATIOMETRIC = "isRatiometric";
        public const string PARAMETER_CUSTOM_PROPERTIES = "customProperties";
        public const string PARAMETER_TEDS_SENSOR_ID = "tedsId";
        public const string PARAMETER_TEDS_SENSOR_NAME = "tedsSensorName";
        public const string PARAMETER_TEDS_SENSOR_SERIAL_NUMBER = "tedsSensorSerialNumber";

        /// <summary>
        /// Leaves the store empty, so every property returns its default until set, and Mode reads
        /// as UNDEFINED.
        /// </summary>
        public ChannelScalingSettings()
        {
        }

        /// <summary>
        /// Strain gauge channels start in StrainGage mode with their bridge data copied from the
        /// DMS channel settings.
        /// </summary>
        public ChannelScalingSettings(ChannelSettingsDms stgSettings)
        {
            Mode = ScalingMode.StrainGage;

            // Goes through the int view so the bridge type is stored as an int, the same form the
            // BridgeType setters produce with their cast; StgBridgeType then reads it back as an
            // enum.
            StgBridgeTypeValue = stgSettings.BridgeType;
            StgBridgeFactor = stgSettings.BridgeFactor;
            StgLateralStrainFactor = stgSettings.LateralStrainFactor;
            StgBridgeResistance = stgSettings.Resistance;
            StgSensorSupply = stgSettings.SensorSupply;
            StgKFactor = stgSettings.KFactor;
            StgEpsilonMax = stgSettings.EpsilonMax;
            StgShuntCheckResistance = stgSettings.ShuntCheckResistance;
        }

        /// <summary>
        /// Starts in TedsSensor mode with values taken from the TEDS spec; ApplyTedsProperties does
        /// all the work, including the supply halving for ratiometric sensors on symmetric
        /// channels.
        /// </summary>
        public ChannelScalingSettings(ISpecificSensorSpec tedsSensor, bool channelMeasuringRangeIsSymetric)
        {
            ApplyTedsProperties(tedsSensor, channelMeasuringRangeIsSymetric);
        }

        public ScalingMode Mode
        {
            // An unset mode reads as ScalingMode.UNDEFINED. Mode is stored as the enum value
            // itself, unlike the bridge type, which is stored as an int.
            get { return (ScalingMode)GetValue(PARAMETER_MODE, ScalingMode.UNDEFINED); }
            set { SetOrAddValue(PARAMETER_MODE, value); }
        }

        /// <summary>
        /// FreeSensorMin and FreeSensorMax share sensorMin and sensorMax with the active, passive
        /// and TEDS output ranges, so setting any one of these views changes all of them.
        /// </summary>
        public double FreeSensorMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MIN, value); }
        }

        public double FreeSensorMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MAX, value); }
        }

        /// <summary>
        /// Unboxes the stored int as a BridgeType. When the key is unset this reads FullBridge,
        /// while StgBridgeTypeValue reads 0 for the same missing key.
        /// </summary>
        public BridgeType StgBridgeType
        {
            get
            {
                return (BridgeType)GetValue(PARAMETER_BRIDGE_TYPE, BridgeType.FullBridge);
            }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, (int)value); }
        }

        public int StgBridgeTypeValue
        {
            get { return (int)GetValue(PARAMETER_BRIDGE_TYPE, 0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, value); }
        }

        /// <summary>
        /// Strain gauge defaults when unset: bridge factor 1.0, lateral strain factor 0.3,
        /// resistance 350, supply 5, k factor 2.05, epsilon max 1000 and shunt check resistance
        /// 100000. The TEDS views of the same keys default to 0 instead.
        /// </summary>
        public double StgBridgeFactor
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_FACTOR, 1.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_FACTOR, value); }
        }

        public double StgLateralStrainFactor
        {
            get { return (double)GetValue(PARAMETER_LATERAL_STRAIN_FACTOR, 0.3); }
            set { SetOrAddValue(PARAMETER_LATERAL_STRAIN_FACTOR, value); }
        }

        public double StgBridgeResistance
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_RESISTANCE, 350.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_RESISTANCE, value); }
        }

        public double StgSensorSupply
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY, 5.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY, value); }
        }

        public double StgKFactor
        {
            get { return (double)GetValue(PARAMETER_K_FACTOR, 2.05); }
            set { SetOrAddValue(PARAMETER_K_FACTOR, value); }
        }

        public double StgEpsilonMax
        {
            get { return (double)GetValue(PARAMETER_EPSILON_MAX, 1000.0); }
            set { SetOrAddValue(PARAMETER_EPSILON_MAX, value); }
        }

        public double StgShuntCheckResistance
        {
            get { return (double)GetValue(PARAMETER_SHUNT_CHECK_RESISTANCE, 100000.0); }
            set { SetOrAddValue(PARAMETER_SHUNT_CHECK_RESISTANCE, value); }
        }

        /// <summary>
        /// Active and passive sensitivity share the sensitivity key and its default of 1000, so
        /// either view sees a value set through the other.
        /// </summary>
        public double ActiveSensorSensitivity
        {
            get { return (double)GetValue(PARAMETER_SENSITIVITY, 1000.0); }
            set { SetOrAddValue(PARAMETER_SENSITIVITY, value); }
        }

        public double ActiveSensorMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MIN, value); }
        }

        public double ActiveSensorMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MAX, value); }
        }

        public double PassiveSensorSensitivity
        {
            get { return (double)GetValue(PARAMETER_SENSITIVITY, 1000.0); }
            set { SetOrAddValue(PARAMETER_SENSITIVITY, value); }
        }

        public double PassiveSensorMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MIN, value); }
        }

        public double PassiveSensorMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MAX, value); }
        }

        /// <summary>
        /// Reads the same sensorSupply key as StgSensorSupply but defaults to 0 instead of 5 when
        /// unset.
        /// </summary>
        public double PassiveSensorSupply
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY, value); }
        }
        /// <summary>
        /// Shares sensorSupplySymmetric with the sensor database and TEDS views; defaults to false.
        /// </summary>
        public bool PassiveSensorSupplySymmetric
        {
            get { return (bool)GetValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, false); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, value); }
        }

        /// <summary>
        /// Sensor database view of the shared supply keys; the reference, min and max all default
        /// to 0, and ApplySensorSupplyProperties fills them.
        /// </summary>
        public double SensorDatabaseSensorSupplyReference
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY, value); }
        }

        public double SensorDatabaseSensorSupplyMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_MIN, value); }
        }

        public double SensorDatabaseSensorSupplyMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_MAX, value); }
        }

        public bool SensorDatabaseSensorSupplySymmetric
        {
            get { return (bool)GetValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, false); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, value); }
        }

        /// <summary>
        /// Same storage and FullBridge default as StgBridgeType; the setter stores the int value.
        /// </summary>
        public BridgeType SensorDatabaseBridgeType
        {
            get
            {
                return (BridgeType)GetValue(PARAMETER_BRIDGE_TYPE, BridgeType.FullBridge);
            }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, (int)value); }
        }

        public int SensorDatabaseBridgeTypeValue
        {
            get { return (int)GetValue(PARAMETER_BRIDGE_TYPE, 0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, value); }
        }

        public double SensorDatabaseBridgeFactor
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_FACTOR, 1.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_FACTOR, value); }
        }

        public double SensorDatabaseLateralStrainFactor
        {
            get { return (double)GetValue(PARAMETER_LATERAL_STRAIN_FACTOR, 0.3); }
            set { SetOrAddValue(PARAMETER_LATERAL_STRAIN_FACTOR, value); }
        }

        public double SensorDatabaseKFactor
        {
            get { return (double)GetValue(PARAMETER_K_FACTOR, 2.05); }
            set { SetOrAddValue(PARAMETER_K_FACTOR, value); }
        }

        public double SensorDatabaseEpsilonMax
        {
            get { return (double)GetValue(PARAMETER_EPSILON_MAX, 1000.0); }
            set { SetOrAddValue(PARAMETER_EPSILON_MAX, value); }
        }

        public double SensorDatabaseBridgeResistance
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_RESISTANCE, 350.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_RESISTANCE, value); }
        }

        /// <summary>
        /// Copies a sensor database spec's supply range into the supply keys. Without
        /// ReferenceSensorSupply, the reference is the midpoint of the range: 5 to 15 gives 10.
        /// With no supply at all, min, max and reference become 0 and symmetric false, which clears
        /// any earlier values. Mode is left unchanged.
        /// </summary>
        public void ApplySensorSupplyProperties(ISensorSpec sensor, bool channelMeasuringRangeIsSymetric)
        {
            if (sensor.SensorSupply != null)
            {
                this.SensorDatabaseSensorSupplyMin = sensor.SensorSupply.MinValue.Value;
                this.SensorDatabaseSensorSupplyMax = sensor.SensorSupply.MaxValue.Value;
                this.SensorDatabaseSensorSupplySymmetric = sensor.SensorSupply.IsSymetric;
                if (sensor.ReferenceSensorSupply != null)
                {
                    this.SensorDatabaseSensorSupplyReference = sensor.ReferenceSensorSupply.Value;
                }
                else
                {
                    this.SensorDatabaseSensorSupplyReference = (sensor.SensorSupply.MinValue.Value + sensor.SensorSupply.MaxValue.Value) / 2.0;
                }
                // This runs after the reference is set, so a computed midpoint is halved too. A
                // sensor whose output is proportional to its supply, on a channel with a symmetric
                // measuring range, is marked symmetric: 5 to 15 with reference 10 becomes 2.5 to
                // 7.5 with reference 5.
                if (sensor.OutputProportionalToSupply)
                {
                    if (channelMeasuringRangeIsSymetric)
                    {
                        this.SensorDatabaseSensorSupplySymmetric = true;
                        this.SensorDatabaseSensorSupplyReference /= 2.0;
                        this.SensorDatabaseSensorSupplyMin /= 2.0;
                        this.SensorDatabaseSensorSupplyMax /= 2.0;
                    }
                }
            }
            else
            {
                this.SensorDatabaseSensorSupplyMin = 0;
                this.SensorDatabaseSensorSupplyMax = 0;
                this.SensorDatabaseSensorSupplySymmetric = false;
                this.SensorDatabaseSensorSupplyReference = 0;
            }
        }

        /// <summary>
        /// Copies the bridge data of a sensor database spec into the strain gauge keys. The Stg
        /// properties read the same keys, so they see these values too. Mode is left unchanged.
        /// </summary>
        public void ApplyDmsProperties(ISensorSpec sensor)
        {
            this.SensorDatabaseBridgeType = sensor.BridgeType;
            this.SensorDatabaseBridgeFactor = sensor.BridgeFactor;
            this.SensorDatabaseLateralStrainFactor = sensor.LateralStrainFactor;
            this.SensorDatabaseKFactor = sensor.KFactor;
            this.SensorDatabaseEpsilonMax = sensor.EpsilonMax;
            this.SensorDatabaseBridgeResistance = sensor.Resistance;
        }

        /// <summary>
        /// Sets Mode to TedsSensor and copies the TEDS spec into the shared keys. Output and
        /// physical ranges and their units are written only when present in the spec. Otherwise the
        /// earlier values under sensorMin, sensorMax, sensorUnit and the physical keys stay.
        /// </summary>
        public void ApplyTedsProperties(ISpecificSensorSpec tedsSensor, bool channelMeasuringRangeIsSymetric)
        {
            this.Mode = ScalingMode.TedsSensor;
            this.TedsSensorManufacturer = tedsSensor.Manufacturer;
            this.TedsId = tedsSensor.TedsId;
            this.TedsSensorBridgeType = tedsSensor.BridgeType;
            this.TedsSensorCalibrationDate = tedsSensor.CalibrationDate;
            this.TedsSensorCalibrationExpirationDate = tedsSensor.CalibrationExpirationDate;
            this.TedsSensorBridgeFactor = tedsSensor.BridgeFactor;
            this.TedsSensorEpsilonMax = tedsSensor.EpsilonMax;
            this.TedsSensorIsRatiometric = tedsSensor.OutputProportionalToSupply;
            this.TedsSensorKFactor = tedsSensor.KFactor;
            this.TedsSensorLateralStrainFactor = tedsSensor.LateralStrainFactor;
            this.TedsSensorName = tedsSensor.SensorName;
            if (tedsSensor.SensorOutputRange != null)
            {
                this.TedsSensorOutputMax = tedsSensor.SensorOutputRange.MaxValue.Value;
                this.TedsSensorOutputMin = tedsSensor.SensorOutputRange.MinValue.Value;
                this.TedsSensorOutputUnit = tedsSensor.SensorOutputUnit;
            }
            if (tedsSensor.SensorPhysicalRange != null)
            {
                // Converts the physical limits with ValueAs into SensorPhysicalUnit, so the stored
                // numbers are expressed in the unit stored beside them.
                this.TedsSensorPhysicalMax = tedsSensor.SensorPhysicalRange.MaxValue.ValueAs(tedsSensor.SensorPhysicalUnit);
                this.TedsSensorPhysicalMin = tedsSensor.SensorPhysicalRange.MinValue.ValueAs(tedsSensor.SensorPhysicalUnit);
                this.TedsSensorPhysicalUnit = tedsSensor.SensorPhysicalUnit;
            }
            this.TedsSensorBridgeResistance = tedsSensor.Resistance;
            this.TedsSensorSerialNumber = tedsSensor.SensorSerialNumber;
            // Supply current max is written only when the spec has one, so an earlier value under
            // sensorSupplyCurrentMax otherwise remains.
            if (tedsSensor.SensorSupplyCurrentMax != null)
            {
                this.TedsSensorSupplyCurrentMax = tedsSensor.SensorSupplyCurrentMax.Value;
            }
            // Chooses the reference supply in this order: the explicit reference, else the upper
            // supply limit, else 0. This differs from the midpoint used by
            // ApplySensorSupplyProperties: a supply of 5 to 10 with no reference yields 10 here
            // but 7.5 there.
            if (tedsSensor.ReferenceSensorSupply != null)
            {
                this.TedsSensorSupplyReference = tedsSensor.ReferenceSensorSupply.Value;
            }
            else if (tedsSensor.SensorSupply != null)
            {
                this.TedsSensorSupplyReference = tedsSensor.SensorSupply.MaxValue.Value;
            }
            else
            {
                this.TedsSensorSupplyReference = 0;
            }
            if (tedsSensor.SensorSupply != null)
            {
                // Widens the stored supply range by 0.001 on each side, so 5 to 10 is stored as
                // 4.999 to 10.001 and both original limits lie strictly inside it.
                this.TedsSensorSupplyMin = tedsSensor.SensorSupply.MinValue.Value - 0.001;
                this.TedsSensorSupplyMax = tedsSensor.SensorSupply.MaxValue.Value + 0.001;
                this.TedsSensorSupplySymmetric = tedsSensor.SensorSupply.IsSymetric;
            }
            else
            {
                this.TedsSensorSupplyMin = 0;
                this.TedsSensorSupplyMax = 0;
                this.TedsSensorSupplySymmetric = false;
            }
            // The SensorDatabase supply properties use the same keys as the TEDS ones, so this
            // block halves the values just written above and must stay after them. Reference 10
            // and range 4.999 to 10.001 become reference 5 and range 2.4995 to 5.0005, with
            // symmetric true.
            if (tedsSensor.OutputProportionalToSupply)
            {
                if (channelMeasuringRangeIsSymetric)
                {
                    this.SensorDatabaseSensorSupplySymmetric = true;
                    this.SensorDatabaseSensorSupplyReference /= 2.0;
                    this.SensorDatabaseSensorSupplyMin /= 2.0;
                    this.SensorDatabaseSensorSupplyMax /= 2.0;
                }
            }
            this.TedsSensorTypeId = tedsSensor.SensorTypeId;
            // Creates a new collection, replacing any earlier custom properties, so keys from a
            // previously applied sensor do not carry over. Each user property of the spec is then
            // copied in.
            this.TedsSensorCustomProperties = new CustomKeyValues();
            foreach (KeyValuePair<string, string> kvp in tedsSensor.UserProperties)
            {
                this.TedsSensorCustomProperties.SetCustomValue(kvp.Key, kvp.Value);
            }
        }

        /// <summary>
        /// TEDS output range shares sensorMin and sensorMax with the free, active and passive
        /// views; only ApplyTedsProperties sets the unit beside it.
        /// </summary>
        public double TedsSensorOutputMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MIN, value); }
        }

        public double TedsSensorOutputMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_MAX, value); }
        }

        /// <summary>
        /// An unset unit reads as an empty string rather than null.
        /// </summary>
        public string TedsSensorOutputUnit
        {
            get { return (string)GetValue(PARAMETER_SENSOR_UNIT, string.Empty); }
            set { SetOrAddValue(PARAMETER_SENSOR_UNIT, value); }
        }

        public double TedsSensorPhysicalMin
        {
            get { return (double)GetValue(PARAMETER_PHYSICAL_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_PHYSICAL_MIN, value); }
        }

        public double TedsSensorPhysicalMax
        {
            get { return (double)GetValue(PARAMETER_PHYSICAL_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_PHYSICAL_MAX, value); }
        }

        public string TedsSensorPhysicalUnit
        {
            get { return (string)GetValue(PARAMETER_PHYSICAL_UNIT, string.Empty); }
            set { SetOrAddValue(PARAMETER_PHYSICAL_UNIT, value); }
        }

        public string TedsSensorManufacturer
        {
            get { return (string)GetValue(PARAMETER_SENSOR_MANUFACTURER, string.Empty); }
            set { SetOrAddValue(PARAMETER_SENSOR_MANUFACTURER, value); }
        }

        public DateTime TedsSensorCalibrationDate
        {
            // When unset, this reads as the current time at each call, not a stored date.
            // TedsSensorCalibrationDateString checks presence with HasValue to tell an unset date
            // apart.
            get { return (DateTime)GetValue(PARAMETER_SENSOR_CALIBRATION_DATE, DateTime.Now); }
            set { SetOrAddValue(PARAMETER_SENSOR_CALIBRATION_DATE, value); }
        }

        public string TedsSensorCalibrationDateString
        {
            get
            {
                // Checks presence first, so an unset date shows as empty rather than today's date.
                if (!HasValue(PARAMETER_SENSOR_CALIBRATION_DATE))
                {
                    return string.Empty;
                }

                // Formatting uses the current culture's short date pattern, so the text differs
                // between machines with different culture settings.
                return ((DateTime)GetValue(PARAMETER_SENSOR_CALIBRATION_DATE)).ToShortDateString();
            }
        }

        public DateTime TedsSensorCalibrationExpirationDate
        {
            // Like the calibration date, an unset expiration reads as the current time on each
            // call, so it never appears already expired.
            get { return (DateTime)GetValue(PARAMETER_SENSOR_CALIBRATION_EXPIRATION_DATE, DateTime.Now); }
            set { SetOrAddValue(PARAMETER_SENSOR_CALIBRATION_EXPIRATION_DATE, value); }
        }

        public SensorType TedsSensorTypeId
        {
            // Defaults to StrainGaugeBridge when no TEDS sensor type has been stored.
            get { return (SensorType)GetValue(PARAMETER_SENSOR_TYPE_ID, SensorType.StrainGaugeBridge); }
            set { SetOrAddValue(PARAMETER_SENSOR_TYPE_ID, value); }
        }

        public double TedsSensorSupplyReference
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY, value); }
        }

        public double TedsSensorSupplyMin
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY_MIN, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_MIN, value); }
        }

        public double TedsSensorSupplyMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_MAX, value); }
        }

        public bool TedsSensorSupplySymmetric
        {
            get { return (bool)GetValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, false); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_SYMMETRIC, value); }
        }

        public double TedsSensorSupplyCurrentMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_SUPPLY_CURRENT_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_SENSOR_SUPPLY_CURRENT_MAX, value); }
        }

        public BridgeType TedsSensorBridgeType
        {
            get
            {
                // Same storage as StgBridgeType, but an unset key reads as Unknown instead of
                // FullBridge.
                return (BridgeType)GetValue(PARAMETER_BRIDGE_TYPE, BridgeType.Unknown);
            }
            set { SetOrAddValue(PARAMETER_BRIDGE_TYPE, (int)value); }
        }

        public double TedsSensorBridgeResistance
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_RESISTANCE, 0.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_RESISTANCE, value); }
        }

        public double TedsSensorBridgeFactor
        {
            get { return (double)GetValue(PARAMETER_BRIDGE_FACTOR, 0.0); }
            set { SetOrAddValue(PARAMETER_BRIDGE_FACTOR, value); }
        }

        public double TedsSensorEpsilonMax
        {
            get { return (double)GetValue(PARAMETER_EPSILON_MAX, 0.0); }
            set { SetOrAddValue(PARAMETER_EPSILON_MAX, value); }
        }

        public double TedsSensorKFactor
        {
            get { return (double)GetValue(PARAMETER_K_FACTOR, 0.0); }
            set { SetOrAddValue(PARAMETER_K_FACTOR, value); }
        }

        public double TedsSensorLateralStrainFactor
        {
            get { return (double)GetValue(PARAMETER_LATERAL_STRAIN_FACTOR, 0.0); }
            set { SetOrAddValue(PARAMETER_LATERAL_STRAIN_FACTOR, value); }
        }

        public bool TedsSensorIsRatiometric
        {
            get { return (bool)GetValue(PARAMETER_IS_RATIOMETRIC, false); }
            set { SetOrAddValue(PARAMETER_IS_RATIOMETRIC, value); }
        }

        public CustomKeyValues TedsSensorCustomProperties
        {
            // Null until ApplyTedsProperties or the setter stores a collection, so callers must
            // handle null before reading custom values.
            get { return (CustomKeyValues)GetValue(PARAMETER_CUSTOM_PROPERTIES, null); }
            set { SetOrAddValue(PARAMETER_CUSTOM_PROPERTIES, value); }
        }

        public ulong TedsId
        {
            // An unset TEDS id reads as 0.
            get { return (ulong)GetValue(PARAMETER_TEDS_SENSOR_ID, 0UL); }
            set { SetOrAddValue(PARAMETER_TEDS_SENSOR_ID, value); }
        }

        public string TedsSensorName
        {
            get { return (string)GetValue(PARAMETER_TEDS_SENSOR_NAME, string.Empty); }
            set { SetOrAddValue(PARAMETER_TEDS_SENSOR_NAME, value); }
        }

        public string TedsSensorSerialNumber
        {
            get { return (string)GetValue(PARAMETER_TEDS_SENSOR_SERIAL_NUMBER, string.Empty); }
            set { SetOrAddValue(PARAMETER_TEDS_SENSOR_SERIAL_NUMBER, value); }
        }
    }
}
