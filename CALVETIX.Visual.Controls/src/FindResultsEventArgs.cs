using System;
using System.Collections.Generic;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The matches of a find all (null when the results are cleared).
    /// </summary>
    public class FindResultsEventArgs : EventArgs
    {
        public FindResultsEventArgs(RALVAZAScriptEditFindReplace findReplace, List<CharacterRange> findAllResults)
        {
            FindReplace = findReplace;
            FindAllResults = findAllResults;
        }

        public RALVAZAScriptEditFindReplace FindReplace { get; private set; }

        public List<CharacterRange> FindAllResults { get; private set; }
    }
}
