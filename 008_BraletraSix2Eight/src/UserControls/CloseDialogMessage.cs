/*
 * Parameterless callback signature for closing a dialog message.
 */
namespace Braletra.Six2Eight.UserControls
{
	public delegate void CloseDialogMessage();
}
