using System;
using System.Windows.Forms;

namespace Braletra.Six2Eight
{
	/// <summary>
	/// Shows the start-up picture on the thread that creates it (Program.Main) until the main
	/// window has been built. Close(int) has the shape of a SignalEnd, so frmMain's constructor
	/// closes the picture when its UI is ready.
	/// </summary>
	public class SplashScreen
	{
		private frmSplash _splash;

		public SplashScreen(frmSplash splash)
		{
			_splash = splash;
		}

		public void Show()
		{
			_splash.Show();
			// Main keeps the thread busy until the message loop runs, so paint now.
			_splash.Refresh();
		}

		/// <summary>
		/// Hides the picture, e.g. while a question is shown.
		/// </summary>
		public void Hide()
		{
			_splash.Hide();
		}

		public void ShowAgain()
		{
			this.Show();
		}

		/// <summary>
		/// Closes the picture for good; the result code is not used.
		/// </summary>
		public void Close(int result)
		{
			if (_splash.IsDisposed)
			{
				return;
			}
			if (_splash.InvokeRequired)
			{
				_splash.BeginInvoke(new Action<int>(this.Close), result);
				return;
			}
			_splash.Close();
			_splash.Dispose();
		}
	}
}
