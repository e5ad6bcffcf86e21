using System;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight
{
	/// <summary>
	/// Asks for the device model when the command line names none. The list holds the models the
	/// main window has a header for (and SerialCom can identify); OK with a selection returns OK,
	/// GetDeviceSelection then gives the chosen RunningMode.
	/// </summary>
	public class frmDeviceTypeSelection : System.Windows.Forms.Form
	{
		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox lstDevices;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Same order as the list entries.
		/// </summary>
		private readonly RunningMode[] _modes = new RunningMode[]
		{
			RunningMode.Mode8to12AS,
			RunningMode.Mode6to8AS,
			RunningMode.Mode8to12Pro,
			RunningMode.ModePIC8
		};

		public frmDeviceTypeSelection()
		{
			InitializeComponent();

			// The model names are the main window's header texts, on one line.
			string[] names = new string[]
			{
				Resources.BraletraOne_8to12AS,
				Resources.BraletraOne_6to8AS,
				Resources.BraletraOne_8to12PRO,
				Resources.BraletraOne_PIC8
			};
			for (int i = 0; i < names.Length; i++)
			{
				this.lstDevices.Items.Add(names[i].Replace("\r\n", " ").Replace("\n", " "));
			}
			this.lstDevices.SelectedIndex = 0;
			this.btnCancel.Text = Resources.Cancel;
		}

		/// <summary>
		/// The chosen model, or Undefined when nothing is selected.
		/// </summary>
		public RunningMode GetDeviceSelection()
		{
			if (this.lstDevices.SelectedIndex < 0)
			{
				return RunningMode.Undefined;
			}
			return _modes[this.lstDevices.SelectedIndex];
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
			this.lstDevices = new System.Windows.Forms.ListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lstDevices
			//
			this.lstDevices.Location = new System.Drawing.Point(12, 12);
			this.lstDevices.Name = "lstDevices";
			this.lstDevices.Size = new System.Drawing.Size(260, 95);
			this.lstDevices.TabIndex = 0;
			this.lstDevices.DoubleClick += new System.EventHandler(this.btnOK_Click);
			//
			//btnOK
			//
			this.btnOK.Location = new System.Drawing.Point(52, 120);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 29);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnCancel
			//
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(155, 120);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 29);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			//frmDeviceTypeSelection
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 161);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lstDevices);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDeviceTypeSelection";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Rensazo";
			this.ResumeLayout(false);
		}
		#endregion

		#region " Form events "

		/// <summary>
		/// Without a selection the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.lstDevices.SelectedIndex < 0)
			{
				return;
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		#endregion
	}
}
