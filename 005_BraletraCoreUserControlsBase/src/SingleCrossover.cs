/*
 * A user control that edits one crossover filter stage and copies it to and from a
 * DataSingleBiQuad. Its controls unlock in a chain: Enable unlocks the type combo, a type unlocks
 * the slope combo and shows a picture, a slope unlocks the subtype combo with Butterworth
 * preselected, and a subtype unlocks the frequency box and, for variable Q only, the Q box.
 * Clearing any step sets the next combo to -1, and that change fires the next handler, so the
 * clearing runs down the chain. GetData and SetData cast combo indices to enum values, so the item
 * order in each combo must match its enum's numbers.
 */
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Braletra.Core.UserControls.Base
{
    public partial class SingleCrossover : UserControl
    {
        /// <summary>
        /// Bit flags, one bit per field, so several fields can be combined with |.
        /// </summary>
        private enum Fieldmask
        {
            None = 0,
            Gain = 1 << 0,
            FC   = 1 << 1,
            BW   = 1 << 2,
            Q    = 1 << 3
        }

        public SingleCrossover()
        {
            InitializeComponent();
            // Only the Enable checkbox is usable until it is checked.
            this.DeactivateAll();
        }
        #region Accessors
        /// <summary>
        /// Fills the caller's struct in place; when Enable is unchecked the enabled, type, Q,
        /// frequency and slope fields are reset instead of read.
        /// </summary>
        public void GetData(ref DataSingleBiQuad data)
        {
            if(this.chkEnable.Checked)
            {
                data.enabled = true;
                // With nothing selected, SelectedIndex is -1, and that number is cast to the enum
                // as it is.
                data.filterType = (DataSingleBiQuad.FilterType)this.cmbType.SelectedIndex;
                data.qSelection = (DataSingleBiQuad.QSelection)this.cmbSubType.SelectedIndex;

                // These two choices take Q from the text box; unparsable text such as "abc" gives
                // a Q of 0.
                if (data.qSelection == DataSingleBiQuad.QSelection.Undefined ||
                    data.qSelection == DataSingleBiQuad.QSelection.VariableQ)
                {
                    double Q = 0;

                    if (!double.TryParse(this.txtQ.Text, out Q))
                    {
                        data.dQ = 0;
                    }
                    else
                    {
                        data.dQ = (float)Q;
                    }
                }
                else
                {
                    // Preset subtypes ignore the text box and take their fixed Q from
                    // BiQuadCalculator.
                    data.dQ = BiQuadCalculator.GetQFactor(data.qSelection);
                }
                // Empty or non-integer text like "12.5" leaves a frequency of 0.
                if (!int.TryParse(this.txtFC.Text, out data.iFrequence))
                {
                    data.iFrequence = 0;
                }
                data.slewRate = (DataSingleBiQuad.SlewRate)cmbSlewRate.SelectedIndex;
            }
            else
            {
                data.enabled = false;
                data.filterType = DataSingleBiQuad.FilterType.None;
                data.dQ = 0;
                data.iFrequence = 0;
                data.slewRate = DataSingleBiQuad.SlewRate.SRUndefined;
            }
        }
        /// <summary>
        /// Order matters: checking Enable (if it changes) clears the type and the chain below it,
        /// each combo is then set, and the Q text is written last so the stored Q replaces the
        /// value the subtype handler just wrote.
        /// </summary>
        public void SetData(DataSingleBiQuad data)
        {
            if (data.enabled)
            {
                this.chkEnable.Checked = true;
                this.cmbSlewRate.SelectedIndex = (int)data.slewRate;
                this.cmbType.SelectedIndex = (int)data.filterType;
                this.cmbSubType.SelectedIndex = (int)data.qSelection;
                this.txtQ.Text = data.dQ.ToString("0.000");
                this.txtFC.Text = data.iFrequence.ToString();
            }
            else
            {
                // Unchecking clears the type, and through the handlers the rest of the chain.
                this.chkEnable.Checked = false;
            }
        }
        #endregion
        #region Helper_Functions
        /// <summary>
        /// Defaults are a 200 Hz frequency and a Q of 1.000 with no subtype.
        /// </summary>
        private void ResetControls()
        {
            this.cmbSubType.SelectedIndex = -1;
            this.txtFC.Text = "200";
            this.txtQ.Text = (1).ToString("0.000");
        }
        private void DeactivateAll()
        {
            this.cmbType.Enabled = false;
            this.cmbSlewRate.Enabled = false;
            this.cmbSubType.Enabled = false;
            this.txtFC.Enabled = false;
            this.txtQ.Enabled = false;
        }
        /// <summary>
        /// Maps a filter type to the resource key of its picture; any other type gives an empty
        /// string.
        /// </summary>
        private string GetImageResourceName(DataSingleBiQuad.FilterType filterType)
        {
            string ret = "";
            switch (filterType)
            {
                case DataSingleBiQuad.FilterType.HighPass:
                    ret = "HighPass";
                    break;
                case DataSingleBiQuad.FilterType.LowPass:
                    ret = "LowPass";
                    break;
                case DataSingleBiQuad.FilterType.BandPass:
                    ret = "BandPass";
                    break;
            }
            return ret;
        }
        #endregion
        #region EventHandler
        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkEnable.Checked)
            {
                this.cmbType.Enabled = true;
            }
            else
            {
                this.cmbType.Enabled = false;
            }
            // Reset in both branches so that, when the index changes, the type handler clears the
            // slope and the controls below it.
            this.cmbType.SelectedIndex = -1;
        }
        private void txtFC_LostFocus(object sender, EventArgs e)
        {
            ValidateFCInput(sender);
        }
        private void txtQ_LostFocus(object sender, EventArgs e)
        {
            ValidateQInput(sender);
        }
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = this.cmbType.SelectedIndex;

            // Each resource lookup makes a new bitmap, so the shown one is released first.
            if (this.pictureBox1.Image != null)
                this.pictureBox1.Image.Dispose();
            if (i != -1)
            {
                this.cmbSlewRate.Enabled = true;
                // The combo index is read as a FilterType to pick the picture.
                this.pictureBox1.Image = (Image)Resource.ResourceManager.GetObject(GetImageResourceName((DataSingleBiQuad.FilterType)i));
            }
            else
            {
                this.cmbSlewRate.Enabled = false;
                this.cmbSlewRate.SelectedIndex = -1;
                this.pictureBox1.Image = null;
            }
            
        }
        private void cmbSubType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = this.cmbSubType.SelectedIndex;
            // Any selection unlocks the frequency box; the Undefined case below locks it again.
            if (i != -1)
            {
                this.txtFC.Enabled = true;
            }
            switch ((DataSingleBiQuad.QSelection)i)
            {
                case DataSingleBiQuad.QSelection.Undefined:
                    this.txtFC.Enabled = false;
                    this.txtQ.Enabled = false;
                    break;
                case DataSingleBiQuad.QSelection.Linkwitz:
                case DataSingleBiQuad.QSelection.Bessel:
                case DataSingleBiQuad.QSelection.Butterworth:
                case DataSingleBiQuad.QSelection.Tschebyscheff:
                    // Presets show their fixed Q in the box but keep it read-only.
                    this.txtQ.Text = BiQuadCalculator.GetQFactor((DataSingleBiQuad.QSelection)i).ToString("0.000");
                    this.txtQ.Enabled = false;
                    break;
                case DataSingleBiQuad.QSelection.VariableQ:
                    // Variable Q starts from the calculator's value and lets the user edit it.
                    this.txtQ.Text = BiQuadCalculator.GetQFactor((DataSingleBiQuad.QSelection)i).ToString("0.000");
                    this.txtQ.Enabled= true;
                    break;
            }
        }
        private void cmbSlewRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.cmbSlewRate.SelectedIndex != -1)
            {
                this.cmbSubType.Enabled = true;
                // Preselecting Butterworth fires the subtype handler, which unlocks the frequency
                // box and fills in the Q.
                this.cmbSubType.SelectedIndex = (int)DataSingleBiQuad.QSelection.Butterworth;
            }
            else
            {
                this.cmbSubType.Enabled = false;
                this.cmbSubType.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Accepts whole numbers from 1 up to 20000 inclusive. Empty text returns false with no message.
        /// On error, focus returns to the box.
        /// </summary>
        private bool ValidateFCInput(object sender)
        {
            int fc = 0;
            bool hasError = false;
            TextBox tbInput = (TextBox)sender;
            string result = tbInput.Text;

            if (result == "")
                return false;

            try
            {
                // Text like "abc" or "12.5" throws FormatException, and a value beyond the int
                // range throws OverflowException; both are treated as errors.
                fc = Convert.ToInt32(result);
            }
            catch (FormatException)
            {
                hasError = true;
            }
            catch (OverflowException)
            {
                hasError = true;
            }

            // For example "0" or "25000" is rejected, while "1" and "20000" pass.
            if (hasError || fc <= 0 || fc > 20000)
            {
                MessageBox.Show(Resource.ResourceManager.GetString("InvalidFrequence"), Resource.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbInput.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts a number from 0.5 to 1.5 inclusive; otherwise it shows a message and returns
        /// focus to the box, keeping the text as typed.
        /// </summary>
        private void ValidateQInput(object sender)
        {
            double qFactor = 0;
            bool hasError = false;
            TextBox tbInput = (TextBox)sender;
            string result = tbInput.Text;

            if (result == "")
                result = "0";

            try
            {
                // Parses with the current culture, as ToString("0.000") formats with it, so text
                // written by the control reads back in the same form.
                qFactor = Convert.ToDouble(result);
            }
            catch (FormatException)
            {
                hasError = true;
            }
            catch (OverflowException)
            {
                hasError = true;
            }

            // For example "0.707" passes, while "0.4" or "2" brings up the message.
            if (hasError || qFactor < 0.5 || qFactor > 1.5)
            {
                MessageBox.Show(Resource.ResourceManager.GetString("InvalidQSmall"), Resource.ResourceManager.GetString("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                tbInput.Focus();
            }
        }
        #endregion
    }
}
