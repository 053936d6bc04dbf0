/*
 * Stores a window size and a splitter position, with no checks on either; the Serializable
 * attribute lets formatters that honour it write both private fields.
 */
using System;
using System.Drawing;

namespace CALVETIX.Visual.Dialogs
{
    [Serializable]
    public class SensorDatabaseMainFormLayout
    {
        private Size size;
        private int splitterPos;

        public Size WindowSize { get { return size; } set { size = value; } }

        public int SplitterPos { get { return splitterPos; } set { splitterPos = value; } }
    }
}
