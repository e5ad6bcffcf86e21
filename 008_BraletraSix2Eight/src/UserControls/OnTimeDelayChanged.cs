/*
 * Callback signature carrying a new int value and the index it applies to.
 */
namespace Braletra.Six2Eight.UserControls
{
	public delegate void OnTimeDelayChanged(int newValue, int index);
}
