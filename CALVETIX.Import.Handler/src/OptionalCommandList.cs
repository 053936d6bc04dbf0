/*
 * Wraps a byte array and renders it as one unbroken lowercase hex string with two digits per byte.
 * A null or empty array gives an empty string.
 */
namespace CALVETIX.Import.Handler
{
  public class OptionalCommandList
  {
    readonly byte[] optionalCommandList;

    public OptionalCommandList(byte[] cmds)
    {
      optionalCommandList = cmds;
    }

    public override string ToString()
    {
      if (optionalCommandList == null || optionalCommandList.Length == 0)
      {
        return string.Empty;
      }
      else
      {
        // The x2 format pads each byte to two digits, so bytes 0x0A,0xFF give "0aff".
        string tpString = string.Format("{0:x2}", optionalCommandList[0]);
        for (int i = 1; i < optionalCommandList.Length; i++)
        {
          tpString += string.Format("{0:x2}", optionalCommandList[i]);
        }
        return tpString;
      }
    }
  }
}
