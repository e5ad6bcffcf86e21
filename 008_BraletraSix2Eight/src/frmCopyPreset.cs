/*
 * Extends the preset selection dialog with source and target combos. Each combo is filled with the
 * four preset names from the resources, or the number when a name is missing. The form returns the
 * two indices together with the part selection kept by frmPresetSelection.
 */
using System;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Asks which preset is copied to which one and which parts of it (see frmPresetSelection).
	/// </summary>
	public class frmCopyPreset : frmPresetSelection
	{
		private System.Windows.Forms.Label lblSource;
		private System.Windows.Forms.ComboBox cmbSource;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.ComboBox cmbTarget;

		public frmCopyPreset()
		{
			InitializeComponent();

			for (int index = 0; index < 4; index++)
			{
				string presetName = Resources.ResourceManager.GetString("Preset" + (index + 1).ToString()) ?? (index + 1).ToString();
				cmbSource.Items.Add(presetName);
				cmbTarget.Items.Add(presetName);
			}
			// The current preset is the natural source; the next one the target.
			int current = Math.Max((int)Program.GetCurrentPreset(), 0);
			// Math.Max turns a negative current preset into 0, and the target wraps around, so a
			// current preset of 3 gives a target of 0.
			cmbSource.SelectedIndex = current;
			cmbTarget.SelectedIndex = (current + 1) % 4;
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
			// _selection belongs to frmPresetSelection; this form only passes it out.
			return _selection;
		}

		#region " Windows Form Designer generated code "

		private void InitializeComponent()
		{
			this.lblSource = new System.Windows.Forms.Label();
			this.cmbSource = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.cmbTarget = new System.Windows.Forms.ComboBox();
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
			//frmCopyPreset
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lblSource);
			this.Controls.Add(this.cmbSource);
			this.Controls.Add(this.lblTarget);
			this.Controls.Add(this.cmbTarget);
			this.Name = "frmCopyPreset";
			this.Text = Resources.ResourceManager.GetString("btnCopyPresets") ?? "Copy presets";
			InitializeSelection(45, 4);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
