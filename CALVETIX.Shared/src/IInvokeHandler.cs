using System;

namespace CALVETIX.Shared
{
    /// <summary>
    /// Tiny interface to support InvokeRequired / Invoke Pattern in subclasses of
    /// CALVETIX.Shared.Base.AbstractDocument.
    /// </summary>
    public interface IInvokeHandler
    {
        // ------------
        // Properties .
        // ------------

        /// <summary>
        /// Indicates whether the caller must call an Invoke method when calling a method
        /// <see cref="System.Windows.Forms.Control.Invoke(Delegate)"/>.
        /// </summary>
        bool InvokeRequired
        {
            // Implementations return true when the caller is off the owning thread; callers then
            // route the call through Invoke instead of running it directly.
            get;
        }

        // ------------
        // Methods .   .
        // ------------

        /// <summary>
        /// Executes the specified delegate on the thread that owns the control's underlying
        /// window handle.
        /// </summary>
        /// <param name="d">A delegate that contains a method to be called in the
        /// control's thread context.</param>
        /// <param name="parameter">An array of objects to pass as arguments to the
        /// specified method. This parameter can be null.</param>
        /// <returns>An System.Object that contains the return value from the delegate
        /// being invoked, or null if the delegate has no return value.</returns>
        object Invoke(Delegate d, object[] parameter);

    } //.. End Of Interface InvokeHandler

    // ##################################################################################
} //.. End Of Namespace
