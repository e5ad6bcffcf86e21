using System;
using System.Drawing;
using System.Windows.Forms;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.WPFUserControls;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Asks which preset is copied to which one and which parts of it. The parts are chosen in the
	/// hosted WPF CopyPresetSelection, whose DataContext is the PresetCopySelection returned by
	/// GetSelectionData; its OKClick and CancelClick commands close this dialog with OK or Cancel.
	/// Where WPF cannot be loaded the dialog still works with the default selection.
	/// </summary>
	public class frmCopyPreset : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.ComboBox cmbSource;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbTarget;
		private System.Windows.Forms.Panel pnlSelection;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private PresetCopySelection _selection;

		public frmCopyPreset()
		{
			InitializeComponent();

			_selection = new PresetCopySelection();
			_selection.OKClick = new Telerik.Windows.Controls.DelegateCommand(this.OnOKClick);
			_selection.CancelClick = new Telerik.Windows.Controls.DelegateCommand(this.OnCancelClick);

			for (int index = 0; index < 4; index++)
			{
				string presetName = Resources.ResourceManager.GetString("Preset" + (index + 1).ToString()) ?? (index + 1).ToString();
				cmbSource.Items.Add(presetName);
				cmbTarget.Items.Add(presetName);
			}
			// The current preset is the natural source; the next one the target.
			int current = Math.Max((int)Program.GetCurrentPreset(), 0);
			cmbSource.SelectedIndex = current;
			cmbTarget.SelectedIndex = (current + 1) % 4;

			try
			{
				AddSelectionControl();
			}
			catch (Exception ex)
			{
				// Thrown when the method is compiled, i.e. where WPF is missing (Mono).
				Program.Log.ErrorFormat("The copy selection cannot be shown: {0}", ex.Message);
			}
		}

		/// <summary>
		/// 0..3
		/// </summary>
		public int GetSourcePreset()
		{
			return cmbSource.SelectedIndex;
		}

		/// <summary>
		/// 0..3
		/// </summary>
		public int GetTargetPreset()
		{
			return cmbTarget.SelectedIndex;
		}

		public PresetCopySelection GetSelectionData()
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
			this.lblSource = new System.Windows.Forms.Label();
			this.cmbSource = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.cmbTarget = new System.Windows.Forms.ComboBox();
			this.pnlSelection = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//lblSource
			//
			this.lblSource.AutoSize = true;
			this.lblSource.Location = new System.Drawing.Point(12, 15);
			this.lblSource.Name = "lblSource";
			this.lblSource.TabIndex = 0;
			this.lblSource.Text = "From";
			//
			//cmbSource
			//
			this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbSource.Location = new System.Drawing.Point(60, 12);
			this.cmbSource.Name = "cmbSource";
			this.cmbSource.Size = new System.Drawing.Size(140, 21);
			this.cmbSource.TabIndex = 1;
			//
			//lblTarget
			//
			this.lblTarget.AutoSize = true;
			this.lblTarget.Location = new System.Drawing.Point(220, 15);
			this.lblTarget.Name = "lblTarget";
			this.lblTarget.TabIndex = 2;
			this.lblTarget.Text = "To";
			//
			//cmbTarget
			//
			this.cmbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTarget.Location = new System.Drawing.Point(260, 12);
			this.cmbTarget.Name = "cmbTarget";
			this.cmbTarget.Size = new System.Drawing.Size(140, 21);
			this.cmbTarget.TabIndex = 3;
			//
			//pnlSelection
			//
			this.pnlSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlSelection.Location = new System.Drawing.Point(12, 45);
			this.pnlSelection.Name = "pnlSelection";
			this.pnlSelection.Size = new System.Drawing.Size(460, 200);
			this.pnlSelection.TabIndex = 4;
			//
			//btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(312, 255);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 29);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnCancel
			//
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.Location = new System.Drawing.Point(395, 255);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 29);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = Resources.ResourceManager.GetString("Cancel") ?? "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//frmCopyPreset
			//
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(484, 296);
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.cmbSource);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.cmbTarget);
			this.Controls.Add(this.pnlSelection);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.Name = "frmCopyPreset";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Resources.ResourceManager.GetString("btnCopyPresets") ?? "Copy presets";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
