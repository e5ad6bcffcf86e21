/*
 * Callback signature that returns a CustomUserControl for a requested control type.
 */
using Braletra.Core.CustomControls;

namespace Braletra.Six2Eight.UserControls
{
	public delegate CustomUserControl GetSpecificUserControl(CustomUserControls controlType);
}
