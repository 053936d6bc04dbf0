/*
 * System node that reads itself from a file and lists project properties. It holds a settable
 * init-needed flag and data timeout, and exports itself to a target file.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    public interface IMalSystem : IMalNode
    {
        void ReadFromFile(string file);

        IProjectPropertyList ProjectPropertyList
        {
            get;
        }

        bool InitNeeded
        {
            get;
            set;
        }

        uint DataTimeout
        {
            get;
            set;
        }

        /// <summary>
        /// complete and protect are two independent flags passed with the target file name.
        /// </summary>
        void ExportSystem(string targetFileName, 
                              bool   complete, 
                              bool   protect);
    }
}
