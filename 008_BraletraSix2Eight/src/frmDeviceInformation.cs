using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Shows the live device information: hosts the WPF DeviceInformation control, which polls
	/// the device info and, while this window is active, the VU meters. Activating the window
	/// calls the control's UserControl_GotFocus, deactivating or closing it UserControl_LostFocus.
	/// Where WPF cannot be loaded the window stays empty.
	/// </summary>
	public class frmDeviceInformation : System.Windows.Forms.Form
	{
		/// <summary>
		/// The ElementHost, kept as a plain Control: no WPF type may appear in a field here.
		/// Null where WPF is missing.
		/// </summary>
		private System.Windows.Forms.Control _host;

		public frmDeviceInformation()
		{
			InitializeComponent();

			try
			{
				_host = CreateHost();
				this.Controls.Add(_host);
			}
			catch (Exception ex)
			{
				// Thrown when the method is compiled, i.e. where WPF is missing (Mono).
				Program.LogInfo.ErrorFormat("The device information cannot be shown: {0}", ex.Message);
			}
		}

		/// <summary>
		/// WPF types are named only in the methods below, which run only when the host exists.
		/// </summary>
		private System.Windows.Forms.Control CreateHost()
		{
			System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost();
			host.Dock = DockStyle.Fill;
			host.Child = new Braletra.Six2Eight.WPFUserControls.DeviceInformation();
			return host;
		}

		private void SetFocusOnContent(bool focused)
		{
			Braletra.Six2Eight.WPFUserControls.DeviceInformation content = (Braletra.Six2Eight.WPFUserControls.DeviceInformation)((System.Windows.Forms.Integration.ElementHost)_host).Child;
			if (focused)
			{
				content.UserControl_GotFocus();
			}
			else
			{
				content.UserControl_LostFocus();
			}
		}

		private void frmDeviceInformation_Activated(object sender, EventArgs e)
		{
			if (_host != null)
			{
				SetFocusOnContent(true);
			}
		}

		private void frmDeviceInformation_Deactivate(object sender, EventArgs e)
		{
			if (_host != null)
			{
				SetFocusOnContent(false);
			}
		}

		private void frmDeviceInformation_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_host != null)
			{
				SetFocusOnContent(false);
			}
		}

		#region " Windows Form Designer generated code "

		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//frmDeviceInformation
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Name = "frmDeviceInformation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources.ResourceManager.GetString("btnDeviceInformation") ?? "Device information";
			this.Activated += new System.EventHandler(this.frmDeviceInformation_Activated);
			this.Deactivate += new System.EventHandler(this.frmDeviceInformation_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDeviceInformation_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
