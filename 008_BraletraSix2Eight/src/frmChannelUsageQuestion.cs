/*
 * Modal question form that asks which channel's data to keep when channels are combined, and
 * reports the choice through DialogResult. The constructor replaces the designer's placeholder
 * texts with localized strings. After a warning is confirmed, the button labelled from the
 * RightChannel resource (btn2App) returns Yes and the LeftChannel one (btn2Amp) returns No. Cancel
 * returns Cancel.
 */
using System;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
	public class frmChannelUsageQuestion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn2Amp;
		private System.Windows.Forms.Button btn2App;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblDirection;
		private System.Windows.Forms.Button btnOffline;

		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmChannelUsageQuestion ()
		{
			InitializeComponent();

			this.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Question");

			lblDescription.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("CombineChannels");
			lblDirection.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("WhichChannel");
			btn2Amp.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("LeftChannel");
			btn2App.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("RightChannel");
			btnOffline.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Cancel");
		}

		/// <summary>
		/// Answering No to the warning leaves the form open with no result, so the user can choose
		/// again.
		/// </summary>
		private void btn2App_Click(object sender, System.EventArgs e)
		{
			string sCaption = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Question");
			string sMessage = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("DataWillBeOverriddenOnLeft");

			if (MessageBox.Show (this, sMessage, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.Yes;
				Close();
			}
		}
		
		/// <summary>
		/// Same flow as btn2App_Click, but a confirmed choice returns DialogResult.No with its own
		/// warning text.
		/// </summary>
		private void btn2Amp_Click(object sender, System.EventArgs e)
		{
			string sCaption = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Question");
			string sMessage = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("DataWillBeOverriddenOnRight");

			if (MessageBox.Show (this, sMessage, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
			{
				this.DialogResult = DialogResult.No;
				Close();
			}
		}

		/// <summary>
		/// Setting DialogResult already closes a modal form; Close does the same when it is shown
		/// modelessly.
		/// </summary>
		private void btnOffline_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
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
			this.btn2Amp = new System.Windows.Forms.Button();
			this.btn2App = new System.Windows.Forms.Button();
			this.lblDescription = new System.Windows.Forms.Label();
			this.lblDirection = new System.Windows.Forms.Label();
			this.btnOffline = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//btn2Amp
			//
			this.btn2Amp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn2Amp.Location = new System.Drawing.Point(30, 144);
			this.btn2Amp.Name = "btn2Amp";
			this.btn2Amp.Size = new System.Drawing.Size(116, 48);
			this.btn2Amp.TabIndex = 0;
			this.btn2Amp.Text = "button1";
			this.btn2Amp.UseVisualStyleBackColor = true;
			this.btn2Amp.Click += new System.EventHandler(this.btn2Amp_Click);
			//
			//btn2App
			//
			this.btn2App.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn2App.Location = new System.Drawing.Point(164, 144);
			this.btn2App.Name = "btn2App";
			this.btn2App.Size = new System.Drawing.Size(116, 48);
			this.btn2App.TabIndex = 1;
			this.btn2App.Text = "button2";
			this.btn2App.UseVisualStyleBackColor = true;
			this.btn2App.Click += new System.EventHandler(this.btn2App_Click);
			//
			//lblDescription
			//
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDescription.Location = new System.Drawing.Point(69, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(289, 94);
			this.lblDescription.TabIndex = 2;
			this.lblDescription.Text = "An amplifier has been detected. Please select the direction of the data copy process below.";
			this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//lblDirection
			//
			this.lblDirection.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDirection.Location = new System.Drawing.Point(1, 120);
			this.lblDirection.Name = "lblDirection";
			this.lblDirection.Size = new System.Drawing.Size(426, 21);
			this.lblDirection.TabIndex = 3;
			this.lblDirection.Text = "direction";
			this.lblDirection.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			//
			//btnOffline
			//
			this.btnOffline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOffline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOffline.Location = new System.Drawing.Point(298, 144);
			this.btnOffline.Name = "btnOffline";
			this.btnOffline.Size = new System.Drawing.Size(116, 48);
			this.btnOffline.TabIndex = 4;
			this.btnOffline.Text = "button2";
			this.btnOffline.UseVisualStyleBackColor = true;
			this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
			//
			//frmSyncDirectionQuestion
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(427, 204);
			this.Controls.Add(this.btnOffline);
			this.Controls.Add(this.lblDirection);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btn2App);
			this.Controls.Add(this.btn2Amp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmSyncDirectionQuestion";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
