using System;

namespace CALVETIX.Shared
{
    /// <summary>
    /// This is the event handler framework type for allowing classes to
    /// has a document changed during runtime
    /// </summary>
    public delegate void DocumentChangedEventHandler(
        object sender,
        EventArgs e
        );

} //.. End Of Namespace
