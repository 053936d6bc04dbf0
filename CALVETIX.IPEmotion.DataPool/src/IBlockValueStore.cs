/*
 * Declares a store of byte array elements that can give any element as an Image and can report
 * whether it can create a writable, insertable copy.
 */
using System;
using System.Collections;
using System.Drawing;

namespace CALVETIX.IPEmotion.DataPool
{
    public interface IBlockValueStore : IValueStore<byte[]>, IDisposable, IEnumerable
    {
        Image GetImage(int index);
        bool CanCreateWritableInsertableCopy { get; }
        IBlockValueStore CreateWritableInsertableCopy();
    }
}
