/*
 * Two callbacks with the same signature, each receiving a ValueSet.
 */
using Braletra.Core.CustomControls;

namespace Braletra.Six2Eight.UserControls
{
	public delegate void ChangeValue(ValueSet vSet);

	public delegate void ChangeValueBig(ValueSet vSet);
}
