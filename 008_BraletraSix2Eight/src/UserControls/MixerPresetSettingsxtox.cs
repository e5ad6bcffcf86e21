/*
 * Lets the user pick, for each of EQ, filter and delay, the preset a mixer draws those settings
 * from, and reports every user change to one handler. The three combos are filled once with four
 * entries. The selected index is cast directly to and from PresetDefinition, so list order and
 * enum values must stay in step. One _initializing flag covers construction, SetData and
 * LocalizeControls, so only selections made by the user reach the handler, which receives the
 * changed kind and the value read back through GetData.
 */
using System;
using System.Windows.Forms;
using Braletra.Six2Eight.DataStructs;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Chooses from which preset a mixer takes its EQ, filter and delay settings. Each combo lists
    /// the four presets in PresetDefinition order, so the selected index is the preset.
    /// </summary>
    public class MixerPresetSettingsxtox : UserControl
    {
        /// <summary>
        /// Reports the changed choice and the preset chosen for it.
        /// </summary>
        public delegate void MixerPresetDataChanged(PresetEnum type, PresetDefinition preset);

        private GroupBox grpBoxPresetSettings;
        private Label lblPresetEQ;
        private Label lblPresetFilter;
        private Label lblPresetDelay;
        private ComboBox cmbPresetEQ;
        private ComboBox cmbPresetFilter;
        private ComboBox cmbPresetDelay;

        /// <summary>
        /// Only one receiver; SetDataChangedHandler overwrites it, and while it is null changes are
        /// dropped.
        /// </summary>
        private MixerPresetDataChanged _dataChangedHandler;
        /// <summary>
        /// While true, control changes are not reported (SetData and localizing).
        /// </summary>
        private bool _initializing;

        public MixerPresetSettingsxtox()
        {
            _initializing = true;
            InitializeComponent();
            foreach (ComboBox cmb in new ComboBox[] { cmbPresetEQ, cmbPresetFilter, cmbPresetDelay })
            {
                // Entries come from the resources Preset1 to Preset4; a missing or empty text
                // falls back to the number, e.g. "3".
                for (int i = 1; i <= 4; i++)
                {
                    string text = Resources.ResourceManager.GetString("Preset" + i.ToString());
                    cmb.Items.Add(string.IsNullOrEmpty(text) ? i.ToString() : text);
                }
            }
            _initializing = false;
        }

        public void LocalizeControls()
        {
            // Optional lists "<combo>_values" may replace the items; the choices are kept.
            _initializing = true;
            // The indices are saved before the helper runs, since it may replace the items.
            int eq = cmbPresetEQ.SelectedIndex;
            int filter = cmbPresetFilter.SelectedIndex;
            int delay = cmbPresetDelay.SelectedIndex;
            LocalizationHelper.LocalizeControls(this);
            // An index that no longer fits the new list clears the selection, e.g. index 3 with a
            // three-item list becomes -1; a saved -1 stays -1.
            cmbPresetEQ.SelectedIndex = eq < cmbPresetEQ.Items.Count ? eq : -1;
            cmbPresetFilter.SelectedIndex = filter < cmbPresetFilter.Items.Count ? filter : -1;
            cmbPresetDelay.SelectedIndex = delay < cmbPresetDelay.Items.Count ? delay : -1;
            _initializing = false;
        }

        public void SetDataChangedHandler(MixerPresetDataChanged handler)
        {
            _dataChangedHandler = handler;
        }

        /// <summary>
        /// Undefined in the settings means "the preset being written", so currentPreset is shown
        /// for it.
        /// </summary>
        public void SetData(MixerPresetSettings settings, PresetDefinition currentPreset)
        {
            _initializing = true;
            // Example: EQ Undefined with a currentPreset of value 2 selects index 2 in
            // cmbPresetEQ, while a stored Filter of value 0 selects index 0.
            cmbPresetEQ.SelectedIndex = (int)(settings.EQ == PresetDefinition.Undefined ? currentPreset : settings.EQ);
            cmbPresetFilter.SelectedIndex = (int)(settings.Filter == PresetDefinition.Undefined ? currentPreset : settings.Filter);
            cmbPresetDelay.SelectedIndex = (int)(settings.Delay == PresetDefinition.Undefined ? currentPreset : settings.Delay);
            _initializing = false;
        }

        /// <summary>
        /// A combo without selection gives Undefined.
        /// </summary>
        public PresetDefinition GetData(PresetEnum type)
        {
            switch (type)
            {
                case PresetEnum.EQ:
                    return (PresetDefinition)cmbPresetEQ.SelectedIndex;
                case PresetEnum.Filter:
                    return (PresetDefinition)cmbPresetFilter.SelectedIndex;
                case PresetEnum.Delay:
                    return (PresetDefinition)cmbPresetDelay.SelectedIndex;
            }
            // Reached only for a PresetEnum value other than the three handled ones.
            return PresetDefinition.Undefined;
        }

        private void DataHasChanged(PresetEnum type)
        {
            if (!_initializing && _dataChangedHandler != null)
            {
                // GetData reads the combo again, so the reported value is the one now shown.
                _dataChangedHandler(type, GetData(type));
            }
        }

        private void cmbPresetEQ_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataHasChanged(PresetEnum.EQ);
        }

        private void cmbPresetFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataHasChanged(PresetEnum.Filter);
        }

        private void cmbPresetDelay_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataHasChanged(PresetEnum.Delay);
        }

        private void InitializeComponent()
        {
            this.grpBoxPresetSettings = new System.Windows.Forms.GroupBox();
            this.lblPresetEQ = new System.Windows.Forms.Label();
            this.cmbPresetEQ = new System.Windows.Forms.ComboBox();
            this.lblPresetFilter = new System.Windows.Forms.Label();
            this.cmbPresetFilter = new System.Windows.Forms.ComboBox();
            this.lblPresetDelay = new System.Windows.Forms.Label();
            this.cmbPresetDelay = new System.Windows.Forms.ComboBox();
            this.grpBoxPresetSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxPresetSettings
            // 
            this.grpBoxPresetSettings.Controls.Add(this.lblPresetEQ);
            this.grpBoxPresetSettings.Controls.Add(this.cmbPresetEQ);
            this.grpBoxPresetSettings.Controls.Add(this.lblPresetFilter);
            this.grpBoxPresetSettings.Controls.Add(this.cmbPresetFilter);
            this.grpBoxPresetSettings.Controls.Add(this.lblPresetDelay);
            this.grpBoxPresetSettings.Controls.Add(this.cmbPresetDelay);
            this.grpBoxPresetSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxPresetSettings.Name = "grpBoxPresetSettings";
            this.grpBoxPresetSettings.TabIndex = 0;
            this.grpBoxPresetSettings.TabStop = false;
            this.grpBoxPresetSettings.Text = "Preset";
            // 
            // lblPresetEQ
            // 
            this.lblPresetEQ.Location = new System.Drawing.Point(8, 20);
            this.lblPresetEQ.Name = "lblPresetEQ";
            this.lblPresetEQ.Size = new System.Drawing.Size(60, 21);
            this.lblPresetEQ.Text = "EQ";
            this.lblPresetEQ.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbPresetEQ
            // 
            this.cmbPresetEQ.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresetEQ.Location = new System.Drawing.Point(70, 20);
            this.cmbPresetEQ.Name = "cmbPresetEQ";
            this.cmbPresetEQ.Size = new System.Drawing.Size(136, 21);
            this.cmbPresetEQ.TabIndex = 0;
            this.cmbPresetEQ.SelectedIndexChanged += new System.EventHandler(this.cmbPresetEQ_SelectedIndexChanged);
            // 
            // lblPresetFilter
            // 
            this.lblPresetFilter.Location = new System.Drawing.Point(8, 54);
            this.lblPresetFilter.Name = "lblPresetFilter";
            this.lblPresetFilter.Size = new System.Drawing.Size(60, 21);
            this.lblPresetFilter.Text = "Filter";
            this.lblPresetFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbPresetFilter
            // 
            this.cmbPresetFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresetFilter.Location = new System.Drawing.Point(70, 54);
            this.cmbPresetFilter.Name = "cmbPresetFilter";
            this.cmbPresetFilter.Size = new System.Drawing.Size(136, 21);
            this.cmbPresetFilter.TabIndex = 1;
            this.cmbPresetFilter.SelectedIndexChanged += new System.EventHandler(this.cmbPresetFilter_SelectedIndexChanged);
            // 
            // lblPresetDelay
            // 
            this.lblPresetDelay.Location = new System.Drawing.Point(8, 88);
            this.lblPresetDelay.Name = "lblPresetDelay";
            this.lblPresetDelay.Size = new System.Drawing.Size(60, 21);
            this.lblPresetDelay.Text = "Delay";
            this.lblPresetDelay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbPresetDelay
            // 
            this.cmbPresetDelay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPresetDelay.Location = new System.Drawing.Point(70, 88);
            this.cmbPresetDelay.Name = "cmbPresetDelay";
            this.cmbPresetDelay.Size = new System.Drawing.Size(136, 21);
            this.cmbPresetDelay.TabIndex = 2;
            this.cmbPresetDelay.SelectedIndexChanged += new System.EventHandler(this.cmbPresetDelay_SelectedIndexChanged);
            // 
            // MixerPresetSettingsxtox
            // 
            this.Controls.Add(this.grpBoxPresetSettings);
            this.Name = "MixerPresetSettingsxtox";
            this.Size = new System.Drawing.Size(214, 126);
            this.grpBoxPresetSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
