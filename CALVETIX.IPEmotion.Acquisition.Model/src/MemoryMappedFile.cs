using System.IO.MemoryMappedFiles;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// The named shared memory block the acquisition kernel writes the online data into; each node
    /// reads its own slice of it.
    /// </summary>
    public class MemoryMappedFile
    {
        private System.IO.MemoryMappedFiles.MemoryMappedFile file;
        private MemoryMappedViewAccessor view;

        public void Open(string name, int size)
        {
            Close();
            file = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateOrOpen(name, System.Math.Max(size, 1));
            view = file.CreateViewAccessor();
        }

        /// <summary>
        /// Copies size bytes from the given position of the block into the start of buffer.
        /// </summary>
        public void Read(byte[] buffer, int position, int size)
        {
            view.ReadArray(position, buffer, 0, size);
        }

        /// <summary>
        /// Copies size bytes from the start of buffer to the given position of the block.
        /// </summary>
        public void Write(byte[] buffer, int position, int size)
        {
            view.WriteArray(position, buffer, 0, size);
        }

        public void Close()
        {
            if (view != null)
                view.Dispose();
            if (file != null)
                file.Dispose();
            view = null;
            file = null;
        }
    }
}
