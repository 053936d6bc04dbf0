/*
 * Presents one base sensor, optionally paired with one specific (serial-numbered) sensor, as a
 * single object that implements the combined sensor, linearization, strain-gauge and thermocouple
 * interfaces. Most members pass straight through to the base sensor. Range, scaling, linearization
 * and calibration members use the specific sensor when it applies and fall back to the base sensor
 * otherwise. For ranges that means the specific sensor must also carry a non-empty serial number.
 * Name, manufacturer and favorite changes are reported to the owning SensorDatabaseView, and
 * setting a serial number on an entry without a specific sensor creates one and attaches it to the
 * base sensor.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using DevExpress.XtraEditors;
using System.Collections;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;

namespace CALVETIX.Visual.Dialogs
{
  public class SensorDatabaseEnrty : ISpecificSensorSpec, IChannelLinearization, IDMSSensorProperties, IThermocoulpeSensorProperties
  {
    /// <summary>
    /// Returned by the calibration date getters when no specific sensor is attached;
    /// DateTime(1,1,1) is the same value as DateTime.MinValue.
    /// </summary>
    private static readonly DateTime invalidDate = new DateTime(1, 1, 1);

    /// <summary>
    /// Receives rename and favorite notifications from the SensorName, Manufacturer and IsFavorite
    /// setters.
    /// </summary>
    private readonly SensorDatabaseView sensorDatabase;

    private readonly IBaseSensor sensType;
    /// <summary>
    /// Not readonly because the SensorSerialNumber setter creates it on first use when the entry
    /// was built with the base sensor only.
    /// </summary>
    private ISpecificSensorSpec specificSensorType;

    /// <summary>
    /// Only reported by IsFavorite when the entry has no serial-numbered specific sensor; the
    /// setter updates it before notifying the database.
    /// </summary>
    private bool isFavorite;


    public SensorDatabaseEnrty(IBaseSensor spec, SensorDatabaseView database)
    {
      sensType = spec;
      sensorDatabase = database;
    }

    public SensorDatabaseEnrty(IBaseSensor spec, ISpecificSensorSpec sensor, SensorDatabaseView database)
    {
      sensType = spec;
      specificSensorType = sensor;
      sensorDatabase = database;
    }

    public IBaseSensor BaseSensor
    {
      get { return sensType; }
    }

    public ISpecificSensorSpec SpecificSensor
    {
      get { return specificSensorType; }
    }


    #region ISensorSpec Member

    public string SensorName
    {
      get
      {
        return sensType.SensorName;
      }
      set
      {
        // The view is told before the base sensor changes, with the new name and the unchanged
        // manufacturer; an equal value does nothing, and a null value counts as different.
        if (!sensType.SensorName.Equals(value))
        {
          sensorDatabase.RenameSelectedSensor(value, sensType.Manufacturer);
          sensType.SensorName = value;
        }
      }
    }

    public SensorType SensorTypeId
    {
      get
      {
        return sensType.SensorTypeId;
      }
      set
      {
        sensType.SensorTypeId = value;
      }
    }

    public string SensorTypeName
    {
      get
      {
        return sensType.SensorTypeName;
      }
      set
      {
        sensType.SensorTypeName = value;
      }
    }

    public string Manufacturer
    {
      get
      {
        return sensType.Manufacturer;
      }
      set
      {
        // Mirrors SensorName: the view gets the current name and the new manufacturer before the
        // base sensor is updated.
        if (!sensType.Manufacturer.Equals(value))
        {
          sensorDatabase.RenameSelectedSensor(sensType.SensorName, value);
          sensType.Manufacturer = value;
        }
      }
    }

    public PhysicalDimensionTypes SensorPhysicalType
    {
      get { return sensType.SensorPhysicalRange.PhysicalDimension; }
    }

    public string SensorPhysicalTypeName
    {
      get
      {
        return sensType.SensorPhysicalRange.PhysicalDimensionName;
      }
      // The cast requires the base sensor to be a SensorDataBaseEntry; any other IBaseSensor
      // implementation makes this setter throw InvalidCastException.
      set
      {
        ((SensorDataBaseEntry)sensType).SensorPhysicalTypeName = value;
      }
    }

    public RangeWithUnit SensorPhysicalRange
    {
      get
      {
        // Unit and range are chosen by the same rule: the specific sensor only when it exists and
        // has a non-empty serial number. A specific sensor with serial "" therefore still shows
        // the base range and unit.
        string unit = (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber)
                      ? specificSensorType.SensorPhysicalUnit
                      : sensType.SensorPhysicalUnit);
        RangeWithUnit range = (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber)
                      ? specificSensorType.SensorPhysicalRange
                      : sensType.SensorPhysicalRange);

        // A new RangeWithPreferredUnit is built on each read, pairing the chosen range with the
        // chosen unit string.
        return new RangeWithPreferredUnit(range, unit);

      }
      set
      {
        // Writes go to the same object the getter reads, so a specific sensor without a serial
        // number leaves its own range untouched and the base range changes.
        if (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber))
          specificSensorType.SensorPhysicalRange = value;
        else
          sensType.SensorPhysicalRange = value;
      }
    }

    //Get Unit from IBaseSensor
    public string SensorPhysicalUnit
    {
      get
      {
        return sensType.SensorPhysicalUnit;
      }
    }

    public RangeWithUnit SensorMinMaxUser
    {
      get
      {
        // The range is chosen by the serial-number rule used in SensorPhysicalRange. Min and max
        // unit strings on the result are then replaced by their user unit strings.
        RangeWithUnit rangeClone = new RangeWithUnit((this.specificSensorType != null && !String.IsNullOrEmpty(this.specificSensorType.SensorSerialNumber))
                    ? this.specificSensorType.SensorPhysicalRange
                    : this.sensType.SensorPhysicalRange);

        rangeClone.MinValue.UnitString = rangeClone.MinValue.UserUnitString;
        rangeClone.MaxValue.UnitString = rangeClone.MaxValue.UserUnitString;
        return rangeClone;
      }
    }


    public string SensorOutputTypeName
    {
      get
      {
        return sensType.SensorOutputRange.PhysicalDimensionName;
      }
      // Same cast requirement as SensorPhysicalTypeName.
      set
      {
        ((SensorDataBaseEntry)sensType).SensorOutputTypeName = value;
      }
    }

    public PhysicalDimensionTypes SensorOutputType
    {
      get { return sensType.SensorOutputRange.PhysicalDimension; }
    }

    public RangeWithUnit SensorOutputRange
    {
      get
      {
        // Same specific-versus-base rule as SensorPhysicalRange, but the range is returned as
        // stored, without a preferred-unit wrapper.
        return (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber)
                      ? specificSensorType.SensorOutputRange
                      : sensType.SensorOutputRange);

      }
      set
      {
        if (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber))
          specificSensorType.SensorOutputRange = value;
        else
          sensType.SensorOutputRange = value;
      }
    }

    public string SensorOutputUnit
    {
      get
      {
        // The unit name comes only from the unit type of the base output range's maximum value;
        // the specific sensor's output range is not consulted.
        return (CALVETIX.Shared.Base.UnitConverter.UnitName(sensType.SensorOutputRange.MaxValue.UnitType,0));
      }
    }

    public RangeWithUnit SensorSupply
    {
      get
      {
        return sensType.SensorSupply;
      }
      set
      {

        sensType.SensorSupply = value;
      }
    }

    public ValueWithUnit SensorSupplyCurrentMax
    {
      get
      {
        return sensType.SensorSupplyCurrentMax;
      }
      set
      {
        sensType.SensorSupplyCurrentMax = value;
      }
    }
    public Boolean OutputProportionalToSupply
    {
      get
      {
        return sensType.OutputProportionalToSupply;
      }
      set
      {
        sensType.OutputProportionalToSupply = value;
      }
    }


    public ValueWithUnit ReferenceSensorSupply
    {
      get
      {
        return sensType.ReferenceSensorSupply;
      }
      set
      {
        sensType.ReferenceSensorSupply = value;

        // A null or zero reference supply also switches OutputProportionalToSupply off, so
        // proportional output is never left enabled without a nonzero reference.
        if (value == null || value.Value == 0.0)
          sensType.OutputProportionalToSupply = false;
      }
    }

    public Dictionary<string, string> UserProperties
    {
      get { return sensType.UserProperties; }
    }

    public string UniqueName
    {
      get
      {
        // Unlike the range members, UniqueName and the scaling values use the specific sensor
        // whenever one exists, even if its serial number is empty.
        if (specificSensorType == null)
          return sensType.UniqueName;
        else
          return specificSensorType.UniqueName;
      }
    }

    public double ScalingFactor
    {
      get
      {
        if (specificSensorType == null)
          return sensType.ScalingFactor;
        else
          return specificSensorType.ScalingFactor;

      }
    }
    public double ScalingOffset
    {
      get
      {
        if (specificSensorType == null)
          return sensType.ScalingOffset;
        else
          return specificSensorType.ScalingOffset;

      }
    }
    public Nullable<Boolean> IsFavorite
    {
      get 
      {
        // Null marks a serial-numbered specific sensor, for which no favorite state is kept here;
        // every other entry reports the local flag.
        if (specificSensorType != null && !String.IsNullOrEmpty(specificSensorType.SensorSerialNumber))
          return null;
        else
          return isFavorite; 
      }
      set
      {
        // Null only clears the local flag; the database is not notified.
        if (value == null)
        {
          isFavorite = false;
          return;
        }

        isFavorite = (bool)value;

        // On true, the base sensor is added when there is no specific sensor, and a specific
        // sensor is added only when its serial number is empty. A serial-numbered specific sensor
        // sets the flag but adds nothing.
        if (isFavorite)
        {
          if (specificSensorType != null)
          {
            if (String.IsNullOrEmpty(specificSensorType.SensorSerialNumber))
              sensorDatabase.AddToFavorites(specificSensorType);
          }
          else
            sensorDatabase.AddToFavorites(sensType);
        }
        else
        {
          // Removal has no serial-number check: any attached specific sensor is removed from
          // favorites, otherwise the base sensor.
          if (specificSensorType != null)
            sensorDatabase.RemoveFromFavorites(specificSensorType);
          else
            sensorDatabase.RemoveFromFavorites(sensType);
        }
      }

    }

    public IList<SensorMode> PreferedSensorModes
    {
      get { return sensType.PreferedSensorModes; }
    }

    public string ChannelName
    {
      get
      {
        return sensType.ChannelName;
      }
      set
      {
        sensType.ChannelName = value;
      }
    }

    public List<ISpecificSensor> SpecificSensors
    {
      get { return sensType.SpecificSensors; }
    }

    public void AddSpecificSensor(ISpecificSensor value)
    {
      sensType.AddSpecificSensor(value);
    }
    #endregion

    #region IChannelLinearization Member

    public double[] PolynomCoefficients
    {
      get
      {
        // Linearization members pick the specific sensor whenever it exists, regardless of its
        // serial number.
        return (specificSensorType != null
                  ? specificSensorType.PolynomCoefficients
                  : sensType.PolynomCoefficients);
      }
      set
      {
        if (specificSensorType != null)
          specificSensorType.PolynomCoefficients = value;
        else
          sensType.PolynomCoefficients = value;
      }
    }

    public double[,] LinearizationValues
    {
      get
      {
        return (specificSensorType != null
                  ? specificSensorType.LinearizationValues
                  : sensType.LinearizationValues);
      }
      set
      {
        if (specificSensorType != null)
          specificSensorType.LinearizationValues = value;
        else
          sensType.LinearizationValues = value;
      }
    }

    #endregion

    #region IDMSSensorProperties Member

    /// <summary>
    /// The strain-gauge and thermocouple properties are read-only and always come from the base
    /// sensor.
    /// </summary>
    public double Resistance
    {
      get
      {
        return sensType.Resistance;
      }
    }

    public double KFactor
    {
      get
      {
        return sensType.KFactor;
      }
    }

    public double EpsilonMax
    {
      get
      {
        return sensType.EpsilonMax;
      }
    }

    public BridgeType BridgeType
    {
      get
      {
        return sensType.BridgeType;
      }
    }

    public double BridgeFactor
    {
      get
      {
        return sensType.BridgeFactor;
      }
    }

    public double LateralStrainFactor
    {
      get
      {
        return sensType.LateralStrainFactor;
      }
    }

    #endregion

    #region IThermocoulpeSensorProperties Member

    public ThermocoupleType ThermocoupleType
    {
      get
      {
        return sensType.ThermocoupleType;
      }
    }

    public Boolean ColdJunctionCompensation
    {
      get
      {
        return sensType.ColdJunctionCompensation;
      }
    }

    #endregion

    #region ISpecificSensorSpec Members

    public string SensorSerialNumber
    {
      // An entry without a specific sensor reports an empty serial number.
      get { return specificSensorType != null ? specificSensorType.SensorSerialNumber : string.Empty; }
      set
      {
        // On first assignment a specific sensor is created for the base sensor with placeholder
        // serial "0" and appended directly to its SpecificSensors list. That placeholder is then
        // overwritten with the given value.
        if (specificSensorType == null)
        {
          var newSensorSerial = new SpecificSensorDataBaseEntry(sensType);
          newSensorSerial.SensorSerialNumber = "0";
          sensType.SpecificSensors.Add(newSensorSerial);
          specificSensorType = newSensorSerial;
        }
        else if (IsTeds)
          return;

        specificSensorType.SensorSerialNumber = value;
      }
    }

    public DateTime CalibrationDate
    {
      get { return specificSensorType != null ? specificSensorType.CalibrationDate : invalidDate; }
      set
      {
        // Calibration setters do nothing without a specific sensor, so the getters keep returning
        // invalidDate or an empty string.
        if(specificSensorType!=null)
          specificSensorType.CalibrationDate = value;
      }
    }

    public DateTime CalibrationExpirationDate
    {
      get { return specificSensorType != null ? specificSensorType.CalibrationExpirationDate : invalidDate; }
      set 
      {
        if(specificSensorType!=null)
          specificSensorType.CalibrationExpirationDate = value;
      }
    }

    public string CalibrationInitials
    {
      get { return specificSensorType != null ? specificSensorType.CalibrationInitials : string.Empty; }
      set 
      {
        if(specificSensorType!=null)
          specificSensorType.CalibrationInitials = value;
      }
    }

    public ulong TedsId
    {
      get { return specificSensorType != null ? specificSensorType.TedsId : 0; }
      // Assignments are ignored; the TEDS id is only read from the specific sensor.
      set { }
    }

    public bool IsTeds 
    {
      // Traced case by case: no specific sensor gives false; TedsId 0 gives false; a nonzero
      // TedsId gives true whatever the serial number, because the inner serial-number test cannot
      // then hold.
      get { return !((specificSensorType == null) || (string.IsNullOrEmpty(specificSensorType.SensorSerialNumber) && (specificSensorType.TedsId == 0))) && specificSensorType.TedsId != 0; }
    }
    #endregion
  }

}
