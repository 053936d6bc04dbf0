/*
 * Declares a vector of byte array elements, with indexed access and the name of its value store
 * file.
 */
namespace CALVETIX.IPEmotion.DataPool
{
    public interface IBlockVector : IVector, IDataObject
    {
        byte[] this[int index] { get; }
        string ValueStoreFile { get; }
    }
}
