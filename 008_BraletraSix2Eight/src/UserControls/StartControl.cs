/*
 * Shows a start screen that holds one picture box. The constructor builds the box and then calls
 * LocalizeControls. That call replaces the designer image with the resource named "StartPicture",
 * so a localized picture can be shown.
 */
using Braletra.Core.CustomControls;
using Braletra.Six2Eight.Localization;
using System.ComponentModel;
using System.Windows.Forms;

namespace Braletra.Six2Eight.UserControls
{
	/// <summary>
	/// Description of the Start Control.
	/// </summary>
	public class StartControl : CustomUserControl
	{
		/// <summary>
		/// Constructor of the start control.
		/// </summary>
		public StartControl()
		{
			InitializeComponent();
			LocalizeControls();
		}
		
		/// <summary>
		/// Set the picture.
		/// </summary>
		public override void LocalizeControls()
		{                        
			// The "as" cast yields null when the resource is missing or is not an Image, which
			// leaves the picture box empty.
			picLogo.Image = Resources.ResourceManager.GetObject("StartPicture") as System.Drawing.Image;
		}
		
		/// <summary>
		/// Disposing control.
		/// </summary>
		/// <param name="disposing">True if we dispose, false if not yet.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.picLogo = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// picLogo
			// 
			this.picLogo.Image = Resources.StartPicture;
			this.picLogo.Location = new System.Drawing.Point(0, 0);
			this.picLogo.Name = "picLogo";
			this.picLogo.Size = new System.Drawing.Size(745, 540);
			this.picLogo.TabIndex = 0;
			this.picLogo.TabStop = false;
			// 
			// StartControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.picLogo);
			this.Name = "StartControl";
			this.Size = new System.Drawing.Size(748, 540);
			((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
			this.ResumeLayout(false);
		}

        private System.Windows.Forms.PictureBox picLogo;
        private IContainer components;
	}
}
