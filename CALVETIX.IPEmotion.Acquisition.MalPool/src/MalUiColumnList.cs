using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// class defines the UI-Configuration-List-node of MAL
    /// </summary>
    public class MalUiColumnList : MalPoolObject
    {
    }
}
