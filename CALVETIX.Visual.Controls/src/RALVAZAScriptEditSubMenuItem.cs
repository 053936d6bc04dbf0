namespace CALVETIX.Visual.Controls
{
    using System.Collections.Generic;

    /// <summary>
    /// RALVAZA Default sub item for menu tree
    /// </summary>
    public class RALVAZAScriptEditSubMenuItem : RALVAZAScriptEditMenuItem, IScriptEditSubMenuItem
    {
        /// <summary>
        /// Gets the sub items
        /// </summary>
        public IList<IScriptEditMenuItem> SubItems { get; } = new List<IScriptEditMenuItem>();
    }
}
