/*
 * Callback signature that takes a sender control and a control kind and returns a control.
 */
using Braletra.Core.CustomControls;

namespace Braletra.Six2Eight.UserControls
{
	public delegate CustomUserControl CallChildWindowDelegate (CustomUserControl sender, CustomUserControls control);
}
