using System;
using System.Windows.Forms;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.WPFUserControls;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Base of the dialogs that ask which parts of a preset are taken (frmLoadPreset,
	/// frmCopyPreset). The parts are chosen in the hosted WPF CopyPresetSelection, whose
	/// DataContext is the PresetCopySelection of the dialog; its OKClick and CancelClick commands
	/// close the dialog with OK or Cancel. Where WPF cannot be loaded the dialog still works with
	/// the default selection.
	/// </summary>
	public class frmPresetSelection : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.Panel pnlSelection;
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Button btnCancel;
		protected PresetCopySelection _selection;

		public frmPresetSelection()
		{
			_selection = new PresetCopySelection();
			_selection.OKClick = new Telerik.Windows.Controls.DelegateCommand(this.OnOKClick);
			_selection.CancelClick = new Telerik.Windows.Controls.DelegateCommand(this.OnCancelClick);
		}

		/// <summary>
		/// Lays out the selection panel from top down to the Ok and Cancel buttons, then hosts the
		/// selection control in it.
		/// </summary>
		protected void InitializeSelection(int top, int firstTabIndex)
		{
			this.pnlSelection = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			//
			//pnlSelection
			//
			this.pnlSelection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlSelection.Location = new System.Drawing.Point(12, top);
			this.pnlSelection.Name = "pnlSelection";
			this.pnlSelection.Size = new System.Drawing.Size(460, 200);
			this.pnlSelection.TabIndex = firstTabIndex;
			//
			//btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(312, top + 210);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(77, 29);
			this.btnOK.TabIndex = firstTabIndex + 1;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			//
			//btnCancel
			//
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnCancel.Location = new System.Drawing.Point(395, top + 210);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(77, 29);
			this.btnCancel.TabIndex = firstTabIndex + 2;
			this.btnCancel.Text = Resources.ResourceManager.GetString("Cancel") ?? "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(484, top + 251);
			this.Controls.Add(this.pnlSelection);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			try
			{
				AddSelectionControl();
			}
			catch (Exception ex)
			{
				// Thrown when the method is compiled, i.e. where WPF is missing (Mono).
				Program.Log.ErrorFormat("The preset selection cannot be shown: {0}", ex.Message);
			}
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
	}
}
