/*
 * Callback signature carrying a single boolean validity flag.
 */
namespace Braletra.Six2Eight.UserControls
{
	public delegate void UpdateStatusProgress(bool valid);
}
