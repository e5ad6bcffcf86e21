/*
 * Parameterless callback signature for channel membership change notices.
 */
namespace Braletra.Six2Eight.UserControls
{
	public delegate void ChannelMemberShipChanged();
}
