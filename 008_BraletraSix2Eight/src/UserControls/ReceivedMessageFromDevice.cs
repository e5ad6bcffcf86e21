/*
 * Callback signature carrying the text of a message received from a device.
 */
namespace Braletra.Six2Eight.UserControls
{
	public delegate void ReceivedMessageFromDevice (string text);
}
