/*
 * Stands in for a LIN protocol during import. It inherits its message handling from
 * DummyCanMsgBasedProtocol, keeps the LIN message lengths, version and schedule table name as
 * plain settable values, and always reports LIN as its protocol type.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy Lin protocol 
  /// </summary>
  internal class DummyLinProtocol : DummyCanMsgBasedProtocol, ILinProtocol
  {
    

    public byte[] MessageLengths
    {
      get;
      set;
    }

    public double Version
    {
      get;
      set;
    }

    public string ScheduleTableName
    {
      get;
      set;
    }

    public override ProtocolTypes ProtocolType
    {
      get
      {
        return ProtocolTypes.LIN;
      }
    }
  }
}
