/*
 * Modal dialog that edits the mixer off delay of one preset. On load it shows the value stored in
 * Program._dataSettingsOverview. OK accepts only 0 to 60, writes the value back, sends the mixer
 * threshold settings to the device when DataExchanger is initialized, and closes. Cancel closes
 * without changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Braletra.Six2Eight.Localization;
using System.Windows.Forms;

namespace Braletra.Six2Eight
{
	public class frmOffDelay : System.Windows.Forms.Form
	{
		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblDescription;
		private Braletra.Core.CustomControls.CustomNumericTextBox txtDelay;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblCurrentValue;
		/// <summary>
		/// Used as the index into Program._dataSettingsOverview, so it must map to one of its four
		/// entries.
		/// </summary>
		private PresetDefinition m_currentPreset = PresetDefinition.Undefined;

		public frmOffDelay ( PresetDefinition preset )
		{
			m_currentPreset = preset;

			InitializeComponent();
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
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDelay = new Braletra.Core.CustomControls.CustomNumericTextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblCurrentValue = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			//lblDescription
			//
			this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Bold);
			this.lblDescription.Location = new System.Drawing.Point(12, 9);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(233, 76);
			this.lblDescription.TabIndex = 0;
			this.lblDescription.Text = "Please enter the value for the off delay. Possible values are 0-60 steps (0-30 seconds).";
			//
			//txtDelay
			//
			this.txtDelay.Location = new System.Drawing.Point(141, 117);
			this.txtDelay.Name = "txtDelay";
			this.txtDelay.Size = new System.Drawing.Size(21, 20);
			this.txtDelay.TabIndex = 1;
			this.txtDelay.Text = "60";
			this.txtDelay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			//btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(31, 165);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 29);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(141, 165);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 29);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "button1";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//lblCurrentValue
			//
			this.lblCurrentValue.AutoSize = true;
			this.lblCurrentValue.Location = new System.Drawing.Point(15, 120);
			this.lblCurrentValue.Name = "lblCurrentValue";
			this.lblCurrentValue.Size = new System.Drawing.Size(35, 13);
			this.lblCurrentValue.TabIndex = 4;
			this.lblCurrentValue.Text = "label1";
			//
			//frmOffDelay
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(257, 206);
			this.ControlBox = false;
			this.Controls.Add(this.lblCurrentValue);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDelay);
			this.Controls.Add(this.lblDescription);
			this.Name = "frmOffDelay";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmOffDelay";
			this.Load += new System.EventHandler(this.frmOffDelay_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region " Form events "

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Empty text leaves the dialog open with nothing stored; an out-of-range value shows an
		/// error and puts focus back on the box.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int nDelayValue = 0;

			// Value must be in range from 0 to 60
			if ( txtDelay.Text != "" )
			{
				nDelayValue = int.Parse(txtDelay.Text);

				if ( ( nDelayValue < 0 ) || ( nDelayValue > 60 ) )
				{
					MessageBox.Show(this, Resources.OffDelaySettingsInvalid, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
					txtDelay.Focus();
					return;
				}

				// The stored value is sent to the device only when a connection exists; offline
				// edits stay in memory.
				Program._dataSettingsOverview[(int) m_currentPreset].mixer.Delay = int.Parse(txtDelay.Text);

                if (DataExchanger.IsInitialized())
                {
                    DataExchanger.SendMixerThresholdSettings(this.m_currentPreset);
                }

                Close();
			}
		}

		/// <summary>
		/// The localized texts and the current delay are filled in on Load, after
		/// InitializeComponent, so they replace the designer's placeholders.
		/// </summary>
		private void frmOffDelay_Load(object sender, System.EventArgs e)
		{
            this.Text = Resources.OffDelayTitle;
            lblDescription.Text = Resources.OffDelayDescription;
            btnCancel.Text = Resources.Cancel;
            txtDelay.Text = Program._dataSettingsOverview[(int)m_currentPreset].mixer.Delay.ToString();
            lblCurrentValue.Text = Resources.OffDelayCurrentValue; 
		}

		#endregion

	}
}
