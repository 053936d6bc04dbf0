/*
 * An entry held by IOdt, made of a number, address, address extension, size and offset. All of
 * these are single bytes except the uint address.
 */
namespace CALVETIX.Acquisition.Model
{
    public interface IOdtEntry : Shared.Model.IParamObject
    {
        byte EntryNumber { get; set; }
        uint Address { get; set; }
        byte AddressExt { get; set; }
        byte Size { get; set; }
        byte Offset { get; set; }
    }
}
