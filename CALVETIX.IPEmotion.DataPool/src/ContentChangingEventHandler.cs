/*
 * Declares the delegate type for handlers that take a sender and plain event arguments while
 * content is changing.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
    public delegate void ContentChangingEventHandler(object sender, EventArgs e);
}
