/*
 * Keeps base sensors in an in-memory list, each owning a list of specific sensors, and implements
 * ISensorDatabase over it. Lookups match base sensors by name, manufacturer and, in the helpers,
 * type id and type name, then match specific sensors by serial number. The add and insert paths
 * run through ValidateSerialNumber, which finds the matching base sensor and moves a clashing
 * serial to the next free number. Removing a base's last specific sensor removes the base as well,
 * and ReplaceSensor removes and then reinserts at the same position. Saving to file throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;


namespace CALVETIX.Visual.Dialogs
{
  class SensorDatabaseList : ISensorDatabase
  {
    /// <summary>
    /// Positions in this list are the indexes used by RemoveSensor(int, int), InsertSensor and the
    /// indexer.
    /// </summary>
    List<IBaseSensor> sensors = new List<IBaseSensor>();

    public SensorDatabaseList()
    {
      
    }

    public List<IBaseSensor> SensorList
    {
      get { return sensors; }
    }

    #region ISensorDatabase Member

    /// <summary>
    /// Always returns true. If a matching base has no specific sensors yet, a default specific
    /// entry is added first and the serial is checked again so the new sensor cannot clash with it.
    /// Without a match, a new base entry is built from the sensor and holds it as its only specific
    /// sensor.
    /// </summary>
    public bool AddSensor(ref ISpecificSensor newSpecSensor)
    {
      IBaseSensor baseSensorSpec;
      newSpecSensor = ValidateSerialNumber(newSpecSensor, out baseSensorSpec);
      if (baseSensorSpec != null)
      {
        if (baseSensorSpec.SpecificSensors == null || baseSensorSpec.SpecificSensors.Count < 1)
        {
          SpecificSensorDataBaseEntry newSensor3 = new SpecificSensorDataBaseEntry(baseSensorSpec);
          baseSensorSpec.AddSpecificSensor(newSensor3);
          SetNextFreeSerialNumber(baseSensorSpec, ref newSpecSensor);
        }
        baseSensorSpec.AddSpecificSensor(newSpecSensor);
      }
      else
      {
        SensorDataBaseEntry newSpecificSensor = new SensorDataBaseEntry(newSpecSensor);
        newSpecificSensor.AddSpecificSensor(newSpecSensor);
        sensors.Add(newSpecificSensor);
      }

      return true;
    }

    public bool AddOrReplaceSensor(ISpecificSensor newSpecSensor)
    {
      string serialNumber;

      String sensorName = newSpecSensor.SensorName;
      String manufacturer = newSpecSensor.Manufacturer;

      // Matches on name and manufacturer only, unlike FindMatchingBaseSensor, which also compares
      // type id and type name.
      IBaseSensor foundSensorType = sensors.Find(delegate(IBaseSensor o) { return o.SensorName.Equals(sensorName) && o.Manufacturer.Equals(manufacturer); });
      if (foundSensorType == null)
      {
        // An unknown sensor adds its own BaseSensor; the specific sensor is attached only when it
        // carries a serial number.
        sensors.Add(newSpecSensor.BaseSensor);
        if(!String.IsNullOrEmpty(newSpecSensor.SensorSerialNumber))
          newSpecSensor.BaseSensor.SpecificSensors.Add(newSpecSensor);
        return true;
      }

      serialNumber = newSpecSensor.SensorSerialNumber;

      // An empty serial updates only the base settings. Each specific sensor's settings are first
      // copied against a copy of the old base, then re-applied by index after the base transfer.
      if (String.IsNullOrEmpty(newSpecSensor.SensorSerialNumber))
      {
        List<ISpecificSensor> instanceSettings = new List<ISpecificSensor>();
        IBaseSensor baseSensorCopy = new SensorDataBaseEntry(foundSensorType);
        
        for (int i = 0; i < foundSensorType.SpecificSensors.Count; i++)
          instanceSettings.Add(new SpecificSensorDataBaseEntry(baseSensorCopy, foundSensorType.SpecificSensors[i]));

        foundSensorType.TransferBaseSensorSettings(newSpecSensor);

        for (int i = 0; i < foundSensorType.SpecificSensors.Count; i++)
          foundSensorType.SpecificSensors[i].TransferSpecificSensorSettings(instanceSettings[i]);

        return true;
      }

      // A matching serial updates that specific sensor in place; an unknown serial is appended as
      // a new specific sensor.
      ISpecificSensor foundSensor = foundSensorType.SpecificSensors.Find(delegate(ISpecificSensor o) { return o.SensorSerialNumber.Equals(serialNumber); });
      if (foundSensor != null)
      {
        if (foundSensorType.SpecificSensors.Count < 2)
        {
          //--> Change existing Base-Sensor too with the given information
          foundSensorType.TransferBaseSensorSettings(newSpecSensor);
        }

        foundSensor.TransferSpecificSensorSettings(newSpecSensor);
      }
      else
        foundSensorType.SpecificSensors.Add(newSpecSensor);

      return true;
    }


    /// <summary>
    /// Returns false only when no base matches. A base match without a serial match yields subindex
    /// -1, which removes the whole base sensor.
    /// </summary>
    public bool RemoveSensor(ISpecificSensor entry)
    {
      int i, j;
      if (!FindSensorInSensorDataBase(entry, out i, out j))
        return false;

      return RemoveSensor(i, j);
    }

    public void SaveUserSensorsToFile(string fileName)
    {
      throw new NotSupportedException();
    }

    public void SaveTedsSensorsToFile(string fileName)
    {
      throw new NotSupportedException();
    }

    #endregion

    #region SensorDatabase private Methods

    /// <summary>
    /// Each time a trimmed serial equals an existing one, the serial is incremented and the scan
    /// restarts from the first entry. Example: existing "0" and "1", new "0" becomes "1", then "2".
    /// A non-numeric clash becomes "0" and is rechecked. With no list, only a blank serial is set
    /// to "0".
    /// </summary>
    private static void SetNextFreeSerialNumber(IBaseSensor baseSensorSpec, ref ISpecificSensor newSpecSensor)
    {
      int index = 0;
      if (baseSensorSpec.SpecificSensors == null)
      {
        if (String.IsNullOrEmpty(newSpecSensor.SensorSerialNumber.Trim()))
          newSpecSensor.SensorSerialNumber = "0";
        return;
      }


      while (index < baseSensorSpec.SpecificSensors.Count)
      {
        if (baseSensorSpec.SpecificSensors[index].SensorSerialNumber.Trim().Equals(newSpecSensor.SensorSerialNumber.Trim()))
        {
          try
          {
            newSpecSensor.SensorSerialNumber = (Convert.ToInt32(newSpecSensor.SensorSerialNumber.Trim()) + 1).ToString();
          }
          catch (FormatException)
          {
            newSpecSensor.SensorSerialNumber = "0";
          }
          // Set to -1 so the increment below restarts the scan at 0, catching clashes with entries
          // already passed.
          index = -1;
        }
        index++;
      }
    }


    /// <summary>
    /// A negative index returns false. A negative subindex removes the whole base sensor; otherwise
    /// the specific sensor is removed, and the base too if it was the last one.
    /// </summary>
    internal bool RemoveSensor(int index, int subindex)
    {
      if (index >= 0)
      {
        if (subindex >= 0)
        {
          sensors[index].SpecificSensors.RemoveAt(subindex);

          //if last item than remove base sensor also
          if (sensors[index].SpecificSensors.Count < 1)
            sensors.RemoveAt(index);
        }
        else
          sensors.RemoveAt(index);

        return true;
      }
      return false;
    }

    /// <summary>
    /// Returns the same instance with its serial possibly renumbered. baseSensorSpec is null when
    /// no base sensor matches, and no renumbering happens then.
    /// </summary>
    private ISpecificSensor ValidateSerialNumber(ISpecificSensor newSpecSensor, out IBaseSensor baseSensorSpec)
    {
      baseSensorSpec = FindMatchingBaseSensor(newSpecSensor);

      if (baseSensorSpec != null)
      {
        //-> base sensor found
        if (newSpecSensor.LinearizationValues == null)
          newSpecSensor.LinearizationValues = newSpecSensor.LinearizationValues;

        if (newSpecSensor.PolynomCoefficients == null)
          newSpecSensor.PolynomCoefficients = newSpecSensor.PolynomCoefficients;

        SetNextFreeSerialNumber(baseSensorSpec, ref newSpecSensor);

      }
      return newSpecSensor;
    }

    /// <summary>
    /// Follows AddSensor, but a new base entry goes in at the given position. A sensor without a
    /// serial number inserts a copy of its BaseSensor with no specific sensor attached.
    /// </summary>
    private bool InsertSensor(int index, ref ISpecificSensor newSpecSensor)
    {
      IBaseSensor baseSensorSpec;
      newSpecSensor = ValidateSerialNumber(newSpecSensor, out baseSensorSpec);

      if (baseSensorSpec != null)
      {
        if (baseSensorSpec.SpecificSensors == null || baseSensorSpec.SpecificSensors.Count < 1)
        {
          SpecificSensorDataBaseEntry newSensor3 = new SpecificSensorDataBaseEntry(baseSensorSpec);
          baseSensorSpec.AddSpecificSensor(newSensor3);
          SetNextFreeSerialNumber(baseSensorSpec, ref newSpecSensor);
        }
        baseSensorSpec.AddSpecificSensor(newSpecSensor);
      }
      else
      {
        if (string.IsNullOrEmpty(newSpecSensor.SensorSerialNumber))
        {
          SensorDataBaseEntry newSpecificSensor1 = new SensorDataBaseEntry(newSpecSensor.BaseSensor);
          sensors.Insert(index, newSpecificSensor1);
        }
        else
        {
          SensorDataBaseEntry newSpecificSensor = new SensorDataBaseEntry(newSpecSensor);
          newSpecificSensor.AddSpecificSensor(newSpecSensor);
          sensors.Insert(index, newSpecificSensor);
        }
      }
      return true;
    }

    /// <summary>
    /// Locates the entry, removes it under the RemoveSensor(int, int) rules, and reinserts the new
    /// sensor at the base's old index. InsertSensor validates the serial again.
    /// </summary>
    internal bool ReplaceSensor(SensorDatabaseEnrty entry, ref ISpecificSensor newSpecSensor)
    {
      int i, j;
      if (!FindSensorInSensorDataBase(entry, out i, out j))
        return false;

      if (!RemoveSensor(i, j))
        return false;

      IBaseSensor baseSensorSpec;
      newSpecSensor = ValidateSerialNumber(newSpecSensor, out baseSensorSpec);
      return InsertSensor(i, ref newSpecSensor);
    }

    internal bool RemoveSensor(SensorDatabaseEnrty entry)
    {
      int i, j;
      if (!FindSensorInSensorDataBase(entry, out i, out j))
        return false;

      return RemoveSensor(i, j);
    }

    /// <summary>
    /// Takes the first base matching all four fields and then the first specific sensor with an
    /// equal serial number. It returns true as soon as a base matches, even if subindex stays -1.
    /// </summary>
    private bool FindSensorInSensorDataBase(ISpecificSensorSpec entry, out int index, out int subindex)
    {
      index = -1;
      subindex = -1;

      for (int i = 0; i < sensors.Count; i++)
      {
        IBaseSensor sensor = sensors[i];
        if (sensor.SensorName.Equals(entry.SensorName) &&
            sensor.Manufacturer.Equals(entry.Manufacturer) &&
            sensor.SensorTypeId == entry.SensorTypeId &&
            sensor.SensorTypeName.Equals(entry.SensorTypeName))
        {
          index = i;
          if (sensor.SpecificSensors != null && sensor.SpecificSensors.Count > 0)
          {
            for (int j = 0; j < sensor.SpecificSensors.Count; j++)
            {
              if (sensor.SpecificSensors[j].SensorSerialNumber.Equals(entry.SensorSerialNumber))
              {
                subindex = j;
                break;
              }
            }
          }
          break;
        }
      }
      return index >= 0;
    }
    #endregion

    #region CALVETIX.Shared.SensorDatabase.ISensorDatabase Member


    public int Count
    {
      get { return sensors.Count; }
    }

    public IBaseSensor this[int index]
    {
      get
      {
        return sensors[index];
      }
    }

    #endregion

    #region IEnumerable Member

    /// <summary>
    /// Appends without any match or duplicate check.
    /// </summary>
    public void Add(IBaseSensor sensor)
    {
      sensors.Add(sensor);
    }

    public IEnumerator GetEnumerator()
    {
      return sensors.GetEnumerator();
    }

    #endregion

    /// <summary>
    /// Returns the first base sensor equal on name, type id, type name and manufacturer, or null.
    /// </summary>
    private IBaseSensor FindMatchingBaseSensor(ISensorSpec specificSensor)
    {
      foreach (IBaseSensor tmpSensorType in sensors)
      {
        if (tmpSensorType.SensorName.Equals(specificSensor.SensorName) &&
             tmpSensorType.SensorTypeId == specificSensor.SensorTypeId &&
             tmpSensorType.SensorTypeName.Equals(specificSensor.SensorTypeName) &&
             tmpSensorType.Manufacturer.Equals(specificSensor.Manufacturer))
          return tmpSensorType;
      }
      return null;
    }
  }
}
