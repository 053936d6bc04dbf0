using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy data filter
  /// </summary>
  internal class DummyDataFilter : DummySignalList, IDataFilter
  {
    public byte FilterIndex { get; set; }


    public byte FilterMask { get; set; }


    public byte FilterValue { get; set; }
  }
}
