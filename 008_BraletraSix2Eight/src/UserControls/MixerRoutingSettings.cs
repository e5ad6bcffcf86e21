/*
 * Packs a pair check box and two output combos into the low five bits of an integer routing word,
 * and unpacks them again. SetData stores the whole word in _routing and spreads its bits over the
 * controls. GetData starts from _routing with those five bits cleared and ORs the control states
 * back in. Every control change runs the shared DataHasChanged, which refreshes _routing, calls
 * the handler and then raises the program-wide membership event.
 */
using System;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;
using static Braletra.Six2Eight.UserControls.SingleMixer;

namespace Braletra.Six2Eight.UserControls
{
    /// <summary>
    /// Edits the routing word of the main mixer. Bit 0 joins the Ch11/Ch12 pair, bits 1-2 index
    /// the cmbOutput_11_values list and bits 3-4 the cmbOutput_12_values list; higher bits are
    /// kept as they were set.
    /// </summary>
    public class MixerRoutingSettings : UserControl
    {
        private GroupBox grpBoxRouting;
        private CheckBox chkRoutingPair;
        private Label lblOutput11;
        private Label lblOutput12;
        private ComboBox cmbOutput_11;
        private ComboBox cmbOutput_12;

        private MixerSignalDataChanged _dataChangedHandler;
        /// <summary>
        /// Holds the word last set or produced; bits above 4 are only copied through.
        /// </summary>
        private int _routing;
        /// <summary>
        /// While true, control changes are not reported (SetData and localizing).
        /// </summary>
        private bool _initializing;

        public MixerRoutingSettings()
        {
            _initializing = true;
            InitializeComponent();
            // The items come from semicolon-separated resource strings, and their count limits the
            // indices SetData can select.
            cmbOutput_11.Items.AddRange(Resources.cmbOutput_11_values.Split(';'));
            cmbOutput_12.Items.AddRange(Resources.cmbOutput_12_values.Split(';'));
            _initializing = false;
        }

        public void LocalizeControls()
        {
            // The helper may rebuild the lists, which clears the selection, so it is restored from
            // the routing word.
            _initializing = true;
            int routing = GetData();
            LocalizationHelper.LocalizeControls(this);
            string text = Resources.ResourceManager.GetString("chkRoutingPair");
            if (!string.IsNullOrEmpty(text))
            {
                chkRoutingPair.Text = text;
            }
            // The flag is cleared first because SetData sets and clears it itself, so the restore
            // raises no change report.
            _initializing = false;
            SetData(routing);
        }

        internal void SetDataChangedHandler(MixerSignalDataChanged handler)
        {
            _dataChangedHandler = handler;
        }

        /// <summary>
        /// An index beyond a list (or no list) leaves that combo without selection; GetData then
        /// reads it as 0.
        /// </summary>
        public void SetData(int routing)
        {
            _initializing = true;
            _routing = routing;
            chkRoutingPair.Checked = (routing & 0x01) == 0x01;
            // Example: 0x2D ticks the check box, gives index11 = (0x2D & 0x06) >> 1 = 2 and
            // index12 = (0x2D & 0x18) >> 3 = 1, and leaves 0x20 for GetData to keep.
            int index11 = (routing & 0x06) >> 1;
            int index12 = (routing & 0x18) >> 3;
            cmbOutput_11.SelectedIndex = index11 < cmbOutput_11.Items.Count ? index11 : -1;
            cmbOutput_12.SelectedIndex = index12 < cmbOutput_12.Items.Count ? index12 : -1;
            _initializing = false;
        }

        public int GetData()
        {
            // For 0x2D this gives 0x20; the steps below add 0x01, 2 << 1 and 1 << 3, which
            // rebuilds 0x2D.
            int routing = _routing & ~0x1F;
            if (chkRoutingPair.Checked)
            {
                routing |= 0x01;
            }
            // Two bits per output means only indices 0 to 3 fit; a higher index keeps just its low
            // two bits.
            routing |= (Math.Max(cmbOutput_11.SelectedIndex, 0) & 0x03) << 1;
            routing |= (Math.Max(cmbOutput_12.SelectedIndex, 0) & 0x03) << 3;
            return routing;
        }

        /// <summary>
        /// The handler stores the new word in the preset first; then the mute buttons, the Main
        /// tab captions and the mixer labels follow it through the membership event.
        /// </summary>
        private void DataHasChanged(object sender, EventArgs e)
        {
            if (_initializing)
            {
                return;
            }

            // _routing is updated before the handler runs, so a handler that calls GetData reads
            // the new word.
            _routing = GetData();
            if (_dataChangedHandler != null)
            {
                _dataChangedHandler();
            }
            Program.ChannelMemberShipChangedEvent();
        }

        private void InitializeComponent()
        {
            this.grpBoxRouting = new System.Windows.Forms.GroupBox();
            this.chkRoutingPair = new System.Windows.Forms.CheckBox();
            this.lblOutput11 = new System.Windows.Forms.Label();
            this.cmbOutput_11 = new System.Windows.Forms.ComboBox();
            this.lblOutput12 = new System.Windows.Forms.Label();
            this.cmbOutput_12 = new System.Windows.Forms.ComboBox();
            this.grpBoxRouting.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxRouting
            // 
            this.grpBoxRouting.Controls.Add(this.chkRoutingPair);
            this.grpBoxRouting.Controls.Add(this.lblOutput11);
            this.grpBoxRouting.Controls.Add(this.cmbOutput_11);
            this.grpBoxRouting.Controls.Add(this.lblOutput12);
            this.grpBoxRouting.Controls.Add(this.cmbOutput_12);
            this.grpBoxRouting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBoxRouting.Name = "grpBoxRouting";
            this.grpBoxRouting.TabIndex = 0;
            this.grpBoxRouting.TabStop = false;
            this.grpBoxRouting.Text = "Routing";
            // 
            // chkRoutingPair
            // 
            this.chkRoutingPair.Location = new System.Drawing.Point(8, 18);
            this.chkRoutingPair.Name = "chkRoutingPair";
            this.chkRoutingPair.Size = new System.Drawing.Size(198, 20);
            this.chkRoutingPair.TabIndex = 0;
            this.chkRoutingPair.Text = "Ch11/Ch12 as pair";
            this.chkRoutingPair.CheckedChanged += new System.EventHandler(this.DataHasChanged);
            // 
            // lblOutput11
            // 
            this.lblOutput11.Location = new System.Drawing.Point(8, 45);
            this.lblOutput11.Name = "lblOutput11";
            this.lblOutput11.Size = new System.Drawing.Size(60, 21);
            this.lblOutput11.Text = "Ch11";
            this.lblOutput11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbOutput_11
            // 
            this.cmbOutput_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutput_11.Location = new System.Drawing.Point(70, 45);
            this.cmbOutput_11.Name = "cmbOutput_11";
            this.cmbOutput_11.Size = new System.Drawing.Size(136, 21);
            this.cmbOutput_11.TabIndex = 1;
            this.cmbOutput_11.SelectedIndexChanged += new System.EventHandler(this.DataHasChanged);
            // 
            // lblOutput12
            // 
            this.lblOutput12.Location = new System.Drawing.Point(8, 80);
            this.lblOutput12.Name = "lblOutput12";
            this.lblOutput12.Size = new System.Drawing.Size(60, 21);
            this.lblOutput12.Text = "Ch12";
            this.lblOutput12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbOutput_12
            // 
            this.cmbOutput_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOutput_12.Location = new System.Drawing.Point(70, 80);
            this.cmbOutput_12.Name = "cmbOutput_12";
            this.cmbOutput_12.Size = new System.Drawing.Size(136, 21);
            this.cmbOutput_12.TabIndex = 2;
            this.cmbOutput_12.SelectedIndexChanged += new System.EventHandler(this.DataHasChanged);
            // 
            // MixerRoutingSettings
            // 
            this.Controls.Add(this.grpBoxRouting);
            this.Name = "MixerRoutingSettings";
            this.Size = new System.Drawing.Size(214, 126);
            this.grpBoxRouting.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
