/*
 * Holds a manufacturer, name and serial-number triple that is set once in the constructor and
 * exposed through read-only properties.
 */
using CALVETIX.Shared;
using CALVETIX.Visual.Controls;
using DevExpress.XtraEditors;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.SensorDatabase;
using DevExpress.XtraGrid;
using System.Runtime.Serialization.Formatters.Soap;
using CALVETIX.Shared.Base;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Dialogs
{
  internal class SensorDatabaseSelection
  {
    private readonly string manufacturer, name, serialnumber;

    /// <summary>
    /// Values are stored as given, with no null or empty checks.
    /// </summary>
    public SensorDatabaseSelection(string man, string nam, string ser)
    {
      manufacturer = man;
      name = nam;
      serialnumber = ser;
    }

    public string Manufacturer
    {
      get
      {
        return manufacturer;
      }
    }

    public string Name
    {
      get
      {
        return name;
      }
    }

    public string Serialnumber
    {
      get
      {
        return serialnumber;
      }
    }
  }
}
