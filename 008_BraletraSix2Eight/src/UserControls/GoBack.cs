/*
 * Callback signature that receives the control asking to go back.
 */
using Braletra.Six2Eight.UserControls;

namespace Braletra.Six2Eight.UserControls
{
	public delegate void GoBackDelegate (CustomUserControl sender);
}
