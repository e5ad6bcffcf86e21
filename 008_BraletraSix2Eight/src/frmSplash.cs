using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
	/// <summary>
	/// Start-up picture shown while the program initializes. During an update download it also
	/// shows the download progress (client_DownloadProgressChanged). Shown, hidden and closed by
	/// SplashScreen.
	/// </summary>
	public class frmSplash : System.Windows.Forms.Form
	{
		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.PictureBox picLogo;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.ProgressBar progressDownload;

		public frmSplash()
		{
			InitializeComponent();

			// Without a start picture the text alone identifies the program.
			this.picLogo.Image = Resources.ResourceManager.GetObject("StartPicture") as System.Drawing.Image;
			this.lblText.Text = string.Format("{0} {1}", Application.ProductName, Application.ProductVersion);
		}

		/// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region " Windows Form Designer generated code "

		/// <summary>
		///This call is required by the Windows Form Designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.picLogo = new System.Windows.Forms.PictureBox();
			this.lblText = new System.Windows.Forms.Label();
			this.progressDownload = new System.Windows.Forms.ProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			//
			//picLogo
			//
			this.picLogo.Location = new System.Drawing.Point(0, 0);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(500, 362);
			this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picLogo.TabIndex = 0;
			this.picLogo.TabStop = false;
			//
			//lblText
			//
			this.lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold);
			this.lblText.Location = new System.Drawing.Point(12, 368);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(476, 20);
			this.lblText.TabIndex = 1;
			this.lblText.Text = "lblText";
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			//progressDownload
			//
			this.progressDownload.Location = new System.Drawing.Point(12, 394);
			this.progressDownload.Name = "progressDownload";
			this.progressDownload.Size = new System.Drawing.Size(476, 18);
			this.progressDownload.TabIndex = 2;
			this.progressDownload.Visible = false;
			//
			//frmSplash
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(500, 420);
			this.ControlBox = false;
			this.Controls.Add(this.progressDownload);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.picLogo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmSplash";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmSplash";
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Progress handler of the update download (WebClient.DownloadProgressChanged); may be
		/// raised on another thread.
		/// </summary>
		public void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new DownloadProgressChangedEventHandler(client_DownloadProgressChanged), sender, e);
				return;
			}

			this.progressDownload.Visible = true;
			this.progressDownload.Value = Math.Max(0, Math.Min(e.ProgressPercentage, 100));
			this.lblText.Text = string.Format("{0} / {1} KB", e.BytesReceived / 1024, e.TotalBytesToReceive / 1024);
			this.Refresh();
		}
	}
}
