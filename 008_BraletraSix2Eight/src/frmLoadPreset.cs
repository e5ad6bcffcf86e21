using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Asks which parts of a preset file are loaded into the current preset (see
	/// frmPresetSelection). The mixer starts unticked, as a load without this dialog never takes
	/// the mixer.
	/// </summary>
	public class frmLoadPreset : frmPresetSelection
	{
		public frmLoadPreset()
		{
			_selection.MixerSettings = false;

			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "frmLoadPreset";
			this.Text = Resources.ResourceManager.GetString("btnLoad") ?? "Load";
			InitializeSelection(12, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public PresetCopySelection GetCopySelection()
		{
			return _selection;
		}
	}
}
