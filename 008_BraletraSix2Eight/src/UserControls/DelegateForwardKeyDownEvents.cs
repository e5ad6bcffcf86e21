/*
 * Callback signature that matches a key-down handler, for passing KeyEventArgs on to another
 * receiver.
 */
using System.Windows.Forms;

namespace Braletra.Six2Eight.UserControls
{
	public delegate void ForwardKeyDownEvents(object sender, KeyEventArgs e);
}
