/*
 * Modal dialog shown when a connected amplifier is found: it asks whether data goes to the
 * amplifier, to the application, or neither, and lets the user set, change or remove the device
 * PIN. The PIN lives in Program's device password; an empty value means protection is off. Both
 * transfer buttons call CheckPWD, which checks the old PIN and applies any PIN change before the
 * dialog closes. The to-application choice returns Yes, the to-amplifier choice No after a
 * data-loss warning, and offline returns Cancel.
 */
using System;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
	public class frmSyncDirectionQuestion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn2Amp;
		private System.Windows.Forms.Button btn2App;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label lblDirection;
		private System.Windows.Forms.Button btnOffline;
		private System.Windows.Forms.RadioButton radioActivated;
		private System.Windows.Forms.RadioButton radioDeActivated;
		private System.Windows.Forms.Label lblOldPIN;
		private System.Windows.Forms.Label lblNewPIN1;
		private Braletra.Core.CustomControls.CustomNumericTextBox txtOldPIN;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtNewPIN1;
        private Braletra.Core.CustomControls.CustomNumericTextBox txtNewPIN2;
		private System.Windows.Forms.Label lblNewPIN2;
		private System.Windows.Forms.CheckBox chkChangePIN;

		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmSyncDirectionQuestion ()
		{
			InitializeComponent();

			this.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Question");
			// The radio states are set after InitializeComponent, so checking radioActivated fires
			// its handler, which enables the old PIN box when a PIN exists. With no PIN, checking
			// radioDeActivated raises no event, and the designer's disabled state stays.
			if (Program.GetDevicePWD() == string.Empty)
			{
				lblDescription.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ConnectedAmpDetected");
				radioDeActivated.Checked = true; 
				this.chkChangePIN.Enabled = false;
			}
			else
			{
				lblDescription.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ConnectedProtectedAmpDetected");
				radioActivated.Checked = true;
				this.chkChangePIN.Enabled = true;
			}
			
			this.radioActivated.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ActivatePWDProtection");
			this.radioDeActivated.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("DeActivatePWDProtection");
			this.lblOldPIN.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("EnterPIN");
			this.lblNewPIN1.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("EnterNewPIN1");
			this.lblNewPIN2.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("EnterNewPIN2");
			this.chkChangePIN.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ChangePIN");

			lblDirection.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ConnectedAmpDirection");
			btn2Amp.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Button2Amp");
			btn2App.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Button2App");
			btnOffline.Text = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("ButtonOffline");
		}

		/// <summary>
		/// A failed PIN check leaves the dialog open; CheckPWD has already shown the reason.
		/// </summary>
		private void btn2App_Click(object sender, System.EventArgs e)
		{

			if (this.CheckPWD())
			{
				this.DialogResult = DialogResult.Yes;
				Close();
			}
		}

		private void btn2Amp_Click(object sender, System.EventArgs e)
		{
			// CheckPWD applies any PIN change before the warning, so answering No restores the
			// PIN the dialog started with.
			string storedPWD = Program.GetDevicePWD();
			if (this.CheckPWD())
			{
				string sCaption = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Question");
				string sMessage = Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("DataWillBeDeleted");

				if (MessageBox.Show (this, sMessage, sCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					this.DialogResult = DialogResult.No;
					Close();
				}
				else
				{
					Program.SetDevicePWD(storedPWD, false);
				}
			}
		}

		/// <summary>
		/// Returns false, with a message and focus on the faulty box, when the old PIN doesn't
		/// match or a new PIN is invalid. On success it has already written the result to Program:
		/// cleared when protection was switched off, or replaced by the new PIN. Switching
		/// protection off unchecks the change box, so the two never apply together.
		/// </summary>
		private bool CheckPWD()
		{
			// Password can only be changed by the old one
			string storedPWD = Program.GetDevicePWD();		

			// With no stored PIN, anything typed as the old PIN is accepted.
			if ((storedPWD == string.Empty) || ( this.txtOldPIN.Text == storedPWD ) )
			{
				Program.Log.Debug ("Password check of the existing one is ok (or the protection is not actived");

				// Deactivate password protection
				if (this.radioDeActivated.Checked)
				{
					Program.SetDevicePWD(string.Empty, false);
				}
			}
			else
			{
				MessageBox.Show (Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("PINIncorrect"), 
									Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Error"), 
									MessageBoxButtons.OK, 
									MessageBoxIcon.Warning);
				this.txtOldPIN.Focus();
				return false;
			}

			if (this.chkChangePIN.Checked)
			{
				// A new PIN must be exactly four characters: 123 and 12345 both fail here. Only
				// the old PIN box limits its length.
				if ((this.txtNewPIN1.Text == string.Empty) || ( this.txtNewPIN1.Text.Length != 4 ))
				{
					MessageBox.Show (Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("NewPINhasWrongLength"), 
									 Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Error"), 
									 MessageBoxButtons.OK, 
									 MessageBoxIcon.Warning);
					this.txtNewPIN1.Focus();
					return false;
				}

				if (this.txtNewPIN1.Text != this.txtNewPIN2.Text)
				{
					MessageBox.Show (Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("NewPINdoesNOTMatch"), 
									 Braletra.Six2Eight.Localization.Resources.ResourceManager.GetString ("Error"), 
									 MessageBoxButtons.OK, 
									 MessageBoxIcon.Warning);
					this.txtNewPIN2.Focus();
					return false;
				}

				// The new PIN takes effect immediately, even if the user later declines the
				// to-amplifier warning; that handler then restores the saved value.
				Program.SetDevicePWD(this.txtNewPIN1.Text, false);
			}
			
			return true;
		}


		/// <summary>
		/// The designer also sets DialogResult.Cancel on this button.
		/// </summary>
		private void btnOffline_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Also fires when radioDeActivated is chosen, because radioActivated then loses its check;
		/// that is how the else branch runs.
		/// </summary>
		private void radioActivated_CheckedChanged(object sender, System.EventArgs e)
		{
			// Get PIN of the device
			string storedPWD = Program.GetDevicePWD();

			if (this.radioActivated.Checked)
			{
				this.chkChangePIN.Enabled = true; 

				// Turning protection on with no PIN yet requires entering a new one, so the change
				// box is checked and focus moves to the first new PIN box. Checking the box
				// enables the new PIN boxes through its own handler.
				if (storedPWD == string.Empty)
				{
					this.chkChangePIN.Checked = true;

					this.txtNewPIN1.Focus();
				}
				else
				{
					this.txtOldPIN.Enabled = true;
				}
			}
			else
			{
				// A PIN change is part of the protection only, so switching it off drops it.
				this.chkChangePIN.Checked = false;
				this.chkChangePIN.Enabled = false; 

				// The old PIN box is enabled only when a stored PIN exists to verify against.
				if (storedPWD == string.Empty)
				{

					this.txtOldPIN.Enabled = false;
				}
				else
				{
					this.txtOldPIN.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The new PIN boxes are editable only while a PIN change is requested.
		/// </summary>
		private void chkChangePIN_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.chkChangePIN.Checked)
			{
				this.txtNewPIN1.Enabled = true;
				this.txtNewPIN2.Enabled = true;
		    }
			else
			{
				this.txtNewPIN1.Enabled = false;
				this.txtNewPIN2.Enabled = false;
			}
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
			this.radioActivated = new System.Windows.Forms.RadioButton();
			this.radioDeActivated = new System.Windows.Forms.RadioButton();
			this.lblOldPIN = new System.Windows.Forms.Label();
			this.lblNewPIN1 = new System.Windows.Forms.Label();
			this.txtOldPIN = new Braletra.Core.CustomControls.CustomNumericTextBox();
			this.txtNewPIN1 = new Braletra.Core.CustomControls.CustomNumericTextBox();
			this.txtNewPIN2 = new Braletra.Core.CustomControls.CustomNumericTextBox();
			this.lblNewPIN2 = new System.Windows.Forms.Label();
			this.chkChangePIN = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			//btn2Amp
			//
			this.btn2Amp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn2Amp.Location = new System.Drawing.Point(30, 296);
			this.btn2Amp.Name = "btn2Amp";
			this.btn2Amp.Size = new System.Drawing.Size(116, 48);
			this.btn2Amp.TabIndex = 6;
			this.btn2Amp.Text = "button1";
			this.btn2Amp.UseVisualStyleBackColor = true;
			this.btn2Amp.Click += new System.EventHandler(this.btn2Amp_Click);
			//
			//btn2App
			//
			this.btn2App.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btn2App.Location = new System.Drawing.Point(164, 296);
			this.btn2App.Name = "btn2App";
			this.btn2App.Size = new System.Drawing.Size(116, 48);
			this.btn2App.TabIndex = 7;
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
			this.lblDirection.Location = new System.Drawing.Point(1, 272);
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
			this.btnOffline.Location = new System.Drawing.Point(298, 296);
			this.btnOffline.Name = "btnOffline";
			this.btnOffline.Size = new System.Drawing.Size(116, 48);
			this.btnOffline.TabIndex = 8;
			this.btnOffline.Text = "button2";
			this.btnOffline.UseVisualStyleBackColor = true;
			this.btnOffline.Click += new System.EventHandler(this.btnOffline_Click);
			//
			//radioActivated
			//
			this.radioActivated.AutoSize = true;
			this.radioActivated.Location = new System.Drawing.Point(164, 106);
			this.radioActivated.Name = "radioActivated";
			this.radioActivated.Size = new System.Drawing.Size(85, 17);
			this.radioActivated.TabIndex = 0;
			this.radioActivated.TabStop = true;
			this.radioActivated.Text = "radioButton1";
			this.radioActivated.UseVisualStyleBackColor = true;
			this.radioActivated.CheckedChanged += new System.EventHandler(this.radioActivated_CheckedChanged);
			//
			//radioDeActivated
			//
			this.radioDeActivated.AutoSize = true;
			this.radioDeActivated.Location = new System.Drawing.Point(164, 129);
			this.radioDeActivated.Name = "radioDeActivated";
			this.radioDeActivated.Size = new System.Drawing.Size(85, 17);
			this.radioDeActivated.TabIndex = 1;
			this.radioDeActivated.TabStop = true;
			this.radioDeActivated.Text = "radioButton2";
			this.radioDeActivated.UseVisualStyleBackColor = true;
			//
			//lblOldPIN
			//
			this.lblOldPIN.AutoSize = true;
			this.lblOldPIN.Location = new System.Drawing.Point(37, 161);
			this.lblOldPIN.Name = "lblOldPIN";
			this.lblOldPIN.Size = new System.Drawing.Size(35, 13);
			this.lblOldPIN.TabIndex = 7;
			this.lblOldPIN.Text = "label1";
			//
			//lblNewPIN1
			//
			this.lblNewPIN1.AutoSize = true;
			this.lblNewPIN1.Location = new System.Drawing.Point(37, 218);
			this.lblNewPIN1.Name = "lblNewPIN1";
			this.lblNewPIN1.Size = new System.Drawing.Size(35, 13);
			this.lblNewPIN1.TabIndex = 8;
			this.lblNewPIN1.Text = "label1";
			//
			//txtOldPIN
			//
			this.txtOldPIN.Enabled = false;
			this.txtOldPIN.Location = new System.Drawing.Point(164, 161);
			this.txtOldPIN.MaxLength = 4;
			this.txtOldPIN.Name = "txtOldPIN";
			this.txtOldPIN.PasswordChar = '*';
			this.txtOldPIN.Size = new System.Drawing.Size(36, 20);
			this.txtOldPIN.TabIndex = 2;
			this.txtOldPIN.UseSystemPasswordChar = true;
			//
			//txtNewPIN1
			//
			this.txtNewPIN1.Enabled = false;
			this.txtNewPIN1.Location = new System.Drawing.Point(164, 218);
			this.txtNewPIN1.Name = "txtNewPIN1";
			this.txtNewPIN1.PasswordChar = '*';
			this.txtNewPIN1.Size = new System.Drawing.Size(36, 20);
			this.txtNewPIN1.TabIndex = 4;
			this.txtNewPIN1.UseSystemPasswordChar = true;
			//
			//txtNewPIN2
			//
			this.txtNewPIN2.Enabled = false;
			this.txtNewPIN2.Location = new System.Drawing.Point(164, 244);
			this.txtNewPIN2.Name = "txtNewPIN2";
			this.txtNewPIN2.PasswordChar = '*';
			this.txtNewPIN2.Size = new System.Drawing.Size(36, 20);
			this.txtNewPIN2.TabIndex = 5;
			this.txtNewPIN2.UseSystemPasswordChar = true;
			//
			//lblNewPIN2
			//
			this.lblNewPIN2.AutoSize = true;
			this.lblNewPIN2.Location = new System.Drawing.Point(37, 244);
			this.lblNewPIN2.Name = "lblNewPIN2";
			this.lblNewPIN2.Size = new System.Drawing.Size(35, 13);
			this.lblNewPIN2.TabIndex = 12;
			this.lblNewPIN2.Text = "label1";
			//
			//chkChangePIN
			//
			this.chkChangePIN.AutoSize = true;
			this.chkChangePIN.Location = new System.Drawing.Point(164, 195);
			this.chkChangePIN.Name = "chkChangePIN";
			this.chkChangePIN.Size = new System.Drawing.Size(80, 17);
			this.chkChangePIN.TabIndex = 3;
			this.chkChangePIN.Text = "checkBox1";
			this.chkChangePIN.UseVisualStyleBackColor = true;
			this.chkChangePIN.CheckedChanged += new System.EventHandler(this.chkChangePIN_CheckedChanged);
			//
			//frmSyncDirectionQuestion
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(427, 356);
			this.Controls.Add(this.chkChangePIN);
			this.Controls.Add(this.lblNewPIN2);
			this.Controls.Add(this.txtNewPIN2);
			this.Controls.Add(this.txtNewPIN1);
			this.Controls.Add(this.txtOldPIN);
			this.Controls.Add(this.lblNewPIN1);
			this.Controls.Add(this.lblOldPIN);
			this.Controls.Add(this.radioDeActivated);
			this.Controls.Add(this.radioActivated);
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
			this.PerformLayout();
		}
		#endregion
	}
}
