using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.WPFUserControls;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Asks which parts of a preset file are loaded into the current preset. The parts are chosen
	/// in the hosted WPF CopyPresetSelection, whose DataContext is the PresetCopySelection returned
	/// by GetCopySelection; its OKClick and CancelClick commands close this dialog with OK or
	/// Cancel. The mixer starts unticked, as a load without this dialog never takes the mixer.
	/// Where WPF cannot be loaded the dialog still works with the default selection.
	/// </summary>
	public class frmLoadPreset : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlSelection;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private PresetCopySelection _selection;

		public frmLoadPreset()
		{
			InitializeComponent();

			_selection = new PresetCopySelection();
			_selection.MixerSettings = false;
			_selection.OKClick = new Telerik.Windows.Controls.DelegateCommand(this.OnOKClick);
			_selection.CancelClick = new Telerik.Windows.Controls.DelegateCommand(this.OnCancelClick);

			try
			{
				AddSelectionControl();
			}
			catch (Exception ex)
			{
				// Thrown when the method is compiled, i.e. where WPF is missing (Mono).
				Program.Log.ErrorFormat("The load selection cannot be shown: {0}", ex.Message);
			}
		}

		public PresetCopySelection GetCopySelection()
		{
			return _selection;
		}

		/// <summary>
		/// Hosts the WPF selection control. WPF types are named only in this method, so the form
		/// loads where WPF is missing.
		/// </summary>
		private void AddSelectionControl()
		{
			CopyPresetSelection selectionControl = new CopyPresetSelection();
			selectionControl.DataContext = _selection;
			selectionControl.PresetSectionData = _selection;

			System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost();
			host.Dock = DockStyle.Fill;
			host.Child = selectionControl;
			pnlSelection.Controls.Add(host);
		}

		private void OnOKClick(object parameter)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancelClick(object parameter)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			_selection.OKClick.Execute(null);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			_selection.CancelClick.Execute(null);
		}

		#region " Windows Form Designer generated code "

		private void InitializeComponent()
		{
			this.pnlSelection = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//pnlSelection
			//
			this.pnlSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlSelection.Location = new System.Drawing.Point(12, 12);
			this.pnlSelection.Name = "pnlSelection";
			this.pnlSelection.Size = new System.Drawing.Size(460, 200);
			this.pnlSelection.TabIndex = 0;
			//
			//btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(312, 222);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 29);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnCancel
			//
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.Location = new System.Drawing.Point(395, 222);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 29);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = Resources.ResourceManager.GetString("Cancel") ?? "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//frmLoadPreset
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(484, 263);
			this.Controls.Add(this.pnlSelection);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "frmLoadPreset";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Resources.ResourceManager.GetString("btnLoad") ?? "Load";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
