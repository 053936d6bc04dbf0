/*
 * Declares the delegate type for handlers that take a sender and plain event arguments once
 * content has changed.
 */
using System;

namespace CALVETIX.IPEmotion.DataPool
{
	public delegate void ContentChangedEventHandler(object sender, EventArgs e);
}
