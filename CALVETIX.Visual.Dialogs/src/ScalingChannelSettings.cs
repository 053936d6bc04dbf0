/*
 * Builds an editable copy of a scalable channel's settings for a scaling dialog. The constructor
 * first copies the general, scaling, linearization and verbal table values from the source. It
 * then fills the DMS and sensor groups from the source when it implements the matching interface,
 * and from fixed defaults when it does not. Later steps overwrite earlier ones: the sensor
 * identity comes from the sensor database first, then from TEDS data when the channel reports a
 * nonzero TEDS id. All values sit in plain properties the dialog can edit, while the original
 * channel stays reachable through SourceChannel.
 */
#region

using System;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;

#endregion

namespace CALVETIX.Visual.Dialogs
{
  /// <summary>
  /// Scaling settings an scaling actions
  /// </summary>
  public class ScalingChannelSettings
    : IScalingCalculatorChannelSettings, ISensorChannelSettings
  {
    /// <summary>
    /// Kept only so callers can reach the original channel through SourceChannel; nothing in this
    /// class writes edited values back to it.
    /// </summary>
    private readonly IScalableChannel dataSource;

    private ScalingMode scalingMode;
    public ScalingChannelSettings(IScalableChannel source)
    {
      // Dont use sensorDatabase when getting to a ScalingEditor.
      // This forces the user to select a new sensor again. Also
      // TEDS will not work!!!
      SelectedSensor = null;
      // Reset so that TedsId stays 0 unless the TEDS block below finds a TEDS channel with a
      // nonzero id.
      TedsId = 0;

      dataSource = source;

      // copy IGeneralChannelSettings properties
      DeviceMode = source.DeviceMode;
      SensorRangeMinValue = source.SensorRangeMinValue;
      SensorRangeMaxValue = source.SensorRangeMaxValue;
      SensorRangeUnit = source.SensorRangeUnit;
      SensorRangeUnitType = source.SensorRangeUnitType;
      PhysicalUnit = source.PhysicalUnit;

      // copy IScalingSettings properties
      ScalingFactor = source.ScalingFactor;
      ScalingOffset = source.ScalingOffset;

      // Equal free limits are treated as unset. For example, FreeSensorMin = FreeSensorMax = 0
      // with a sensor range of -10..10 gives free limits of -10..10.
      if (source.FreeSensorMin != source.FreeSensorMax)
      {
        FreeSensorMin = source.FreeSensorMin;
        FreeSensorMax = source.FreeSensorMax;
      }
      else
      {
        FreeSensorMin = source.SensorRangeMinValue;
        FreeSensorMax = source.SensorRangeMaxValue;
      }

      // copy IChannelLinearization properties
      LinearizationValues = source.LinearizationValues;
      PolynomCoefficients = source.PolynomCoefficients;

      // copy IChannelVerbalTable properties
      if (source.VerbalTable != null)
      {
        VerbalTable = source.VerbalTable;
        DefaultText = source.DefaultText;
      }

      // copy IDMSPropertyProvider properties
      if (source is IDMSChannel)
      {
        var dmsChannel = source as IDMSChannel;
        Resistance = dmsChannel.Resistance;
        DMSSupplySymetric = dmsChannel.DMSSupplySymetric;
        DMSSupply = dmsChannel.DMSSupply;
        KFactor = dmsChannel.KFactor;
        EpsilonMax = dmsChannel.EpsilonMax;
        BridgeType = dmsChannel.BridgeType;
        BridgeFactor = dmsChannel.BridgeFactor;
        LateralStrainFactor = dmsChannel.LateralStrainFactor;
        ShuntcheckResistance = dmsChannel.ShuntcheckResistance;
        Tolerance = dmsChannel.Tolerance;
        QuaterBridgeCompletionResistance = dmsChannel.QuaterBridgeCompletionResistance;
      }
      else
      {
        Resistance = 100;
        KFactor = 2.05;
        EpsilonMax = 1000;
        // Unknown (-1) marks that no bridge type has been chosen yet.
        BridgeType = BridgeType.Unknown;
        BridgeFactor = 1;
        LateralStrainFactor = 0.3;
        ShuntcheckResistance = 100000;
        Tolerance = 10;
        QuaterBridgeCompletionResistance = 120;
      }

      // Uses the scaling just copied, not any sensor data. For example, a range of 0..10 with
      // factor 2 and offset 5 gives SensorPhysicalMin 5 and SensorPhysicalMax 25.
      var sensorChannelSettings = source as ISensorChannel;
      if (sensorChannelSettings != null)
      {
        SensorSensitivity = sensorChannelSettings.SensorSensitivity;
        SensorSensitivityPhysicalReferenceValue = sensorChannelSettings.SensorSensitivityPhysicalReferenceValue;
        SensorSupply = sensorChannelSettings.SensorSupply;
        SensorSupplySymetric = sensorChannelSettings.SensorSupplySymetric;
        SensorPhysicalMax = sensorChannelSettings.SensorPhysicalMax;
        SensorPhysicalMin = sensorChannelSettings.SensorPhysicalMin;

        SensorIsRatiometric = sensorChannelSettings.SensorIsRatiometric;
        UnipolarSensorSupplySymetric = sensorChannelSettings.UnipolarSensorSupplySymetric;
      }
      else
      {
        SensorPhysicalMax = SensorRangeMaxValue * ScalingFactor + ScalingOffset;
        SensorPhysicalMin = SensorRangeMinValue * ScalingFactor + ScalingOffset;
        SensorSensitivityPhysicalReferenceValue = 1;
        SensorSensitivity = 1000;
        SensorSupply = 1;
        SensorSupplySymetric = false;
        SensorIsRatiometric = false;
        UnipolarSensorSupplySymetric = false;
      }

      // IScalingCalculatorChannelSettings
      var sensorDatabaseSettings = source as ISensorDatabaseChannel;
      // The database branch passes an empty manufacturer. Because SetSensor also fills the
      // LastSelected values, a database channel gets both its current and its last-selected sensor
      // set; the else branch leaves the LastSelected values null.
      if (sensorDatabaseSettings != null)
        SetSensor(string.Empty, sensorDatabaseSettings.SensorName, sensorDatabaseSettings.SensorSerialNumber);
      else
        ClearSensor();

      var tedsChannel = source as ITedsSensorChannel;
      if (tedsChannel != null)
      {
        TedsId = tedsChannel.TedsId;

        // TedsId 0 means the channel carries no TEDS data, so the sensor-channel and database
        // values set above are kept.
        if (TedsId != 0)
        {
          // These assignments override the sensor values set earlier, and the SetSensor call below
          // replaces any database sensor name, so TEDS data takes precedence whenever it is
          // present.
          SensorSupply = (source as ISensorChannel).SensorSupply;
          SensorSupplySymetric = (source as ISensorChannel).SensorSupplySymetric;
          SensorPhysicalMax = (source as ISensorChannel).SensorPhysicalMax;
          SensorPhysicalMin = (source as ISensorChannel).SensorPhysicalMin;
          SensorIsRatiometric = (source as ISensorChannel).SensorIsRatiometric;

          UnipolarSensorSupplySymetric = false;

          var tedsProp = tedsChannel.TedsProperties;

          TedsProperties = tedsProp;
          SetSensor(tedsProp.Manufacturer, tedsProp.SensorName, tedsProp.SensorSerialNumber);
          CalibrationDate = tedsProp.CalibrationDate;
          CalibrationExpirationDate = tedsProp.CalibrationExpirationDate;
          CalibrationInitials = tedsProp.CalibrationInitials;
        }
      }

      // The mode is carried over only from a source that is itself a scaling calculator settings
      // object; any other source starts with UNDEFINED.
      if (source is IScalingCalculatorChannelSettings)
        SelectedMode = (source as IScalingCalculatorChannelSettings).SelectedMode;
      else
        SelectedMode = ScalingMode.UNDEFINED;
    }

    public IScalableChannel SourceChannel { get { return dataSource; } }

    public ISpecificSensorSpec SelectedSensor { get; set; }

    #region IGeneralChannelSettings

    public string DeviceMode { get; set; }

    public double SensorRangeMinValue { get; set; }

    public double SensorRangeMaxValue { get; set; }

    public string SensorRangeUnit { get; set; }

    public PhysicalDimensionTypes SensorRangeUnitType { get; set; }

    public string PhysicalUnit { get; set; }

    #endregion IGeneralChannelSettings

    #region IScalableChannelSettings

    public double ScalingFactor { get; set; }

    public double ScalingOffset { get; set; }

    public double FreeSensorMin { get; set; }

    public double FreeSensorMax { get; set; }

    public double[,] LinearizationValues { get; set; }

    public double[] PolynomCoefficients { get; set; }

    public Acquisition.Model.IVTabRangeEntry[] VerbalTable { get; set; }

    public string DefaultText { get; set; }

    #endregion IScalableChannelSettings

    #region IDMSPropertyProvider

    public double Resistance { get; set; }

    public double DMSSupply { get; set; }

    public bool DMSSupplySymetric { get; set; }

    public double KFactor { get; set; }

    public double EpsilonMax { get; set; }

    public BridgeType BridgeType { get; set; }

    public double BridgeFactor { get; set; }

    public double LateralStrainFactor { get; set; }

    public double ShuntcheckResistance { get; set; }

    public double Tolerance { get; set; }

    public double QuaterBridgeCompletionResistance { get; set; }

    #endregion IDMSPropertyProvider

    #region ISensorChannelSettings

    public double SensorSensitivity { get; set; }

    public double SensorSupply { get; set; }

    public bool SensorSupplySymetric { get; set; }

    public double SensorPhysicalMax { get; set; }

    public double SensorPhysicalMin { get; set; }

    public bool SensorIsRatiometric { get; set; }

    public double SensorSensitivityPhysicalReferenceValue { get; set; }

    public bool UnipolarSensorSupplySymetric { get; set; }

    #endregion ISensorChannelSettings

    #region ISensorProperties

    public string SensorManufacturer { get; set; }

    public string SensorName { get; set; }

    public string SensorSerialNumber { get; set; }


    /// <summary>
    /// Sets the current sensor identity and the LastSelected values together, so a later
    /// ClearSensor still leaves the last choice available.
    /// </summary>
    internal void SetSensor(string manufacturer, string name, string serialNumber)
    {
      SensorManufacturer = manufacturer;
      SensorName = name;
      SensorSerialNumber = serialNumber;

      LastSelectedSensorManufacturer = manufacturer;
      LastSelectedSensorName = name;
      LastSelectedSensorSerialNumber = serialNumber;
    }

    /// <summary>
    /// Only the current identity is blanked; the LastSelected values are left unchanged.
    /// </summary>
    internal void ClearSensor()
    {
      SensorManufacturer = string.Empty;
      SensorName = string.Empty;
      SensorSerialNumber = string.Empty;
    }

    public string LastSelectedSensorManufacturer { get; set; }

    public string LastSelectedSensorName { get; set; }

    public string LastSelectedSensorSerialNumber { get; set; }

    #endregion ISensorProperties

    #region Teds Properties

    /// <summary>
    /// Unique TEDS hardware ID
    /// </summary>
    public UInt64 TedsId { get; private set; }

    /// <summary>
    /// Calibration date
    /// </summary>
    public DateTime CalibrationDate { get; private set; }

    /// <summary>
    /// Expiration date
    /// </summary>
    public DateTime CalibrationExpirationDate { get; private set; }

    /// <summary>
    /// Calibrator initials
    /// </summary>
    public string CalibrationInitials { get; private set; }

    /// <summary>
    /// TEDS Sensor type
    /// </summary>
    public SensorType SensorTypeId { get; private set; }

    /// <summary>
    /// Assigned only in the constructor's TEDS branch, so it is null for channels without a nonzero
    /// TEDS id. The calibration properties likewise keep their default values in that case, since
    /// their setters are private.
    /// </summary>
    public ISpecificTedsSensorSpec TedsProperties { get; private set; }

    #endregion

    public bool Modified { get; set; }


    #region IScalingCalculatorChannelSettings

    /// <summary>
    /// Plain pass-through to the scalingMode field, with no validation or change tracking.
    /// </summary>
    public ScalingMode SelectedMode
    {
      get
      {
        return scalingMode;
      }
      set
      {
        scalingMode = value;
      }
    }

    #endregion
  }
}
