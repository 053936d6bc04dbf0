/*
 * Declares the delegate type for handlers that receive a sender and a text message.
 */
namespace CALVETIX.IPEmotion.DataPool
{
	public delegate void TrafficAsciiEventHandler(object sender, string message);
}
