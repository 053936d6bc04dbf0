namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Shared.Base.ErrorHandling;

    /// <summary>
    /// This interface allows to add a scope channel or scope with specialized trigger to the workspace.
    /// </summary>
    public interface IScopeWorkspace
    {
        /// <summary>
        /// Creates a scope channel.
        /// </summary>
        /// <returns>a IScopeChannel</returns>
        IScopeChannel CreateScopeChannel();

        /// <summary>
        /// Adds a scope with specialized trigger.
        /// </summary>
        /// <param name="trigger">Trigger instance</param>
        /// <returns>a IScope</returns>
        IScope AddScope(out ITrigger trigger);

        /// <summary>
        /// Removes a scope
        /// </summary>
        /// <param name="scopeToRemove">a IScope</param>
        void RemoveScope(IScope scopeToRemove);
    }
}
