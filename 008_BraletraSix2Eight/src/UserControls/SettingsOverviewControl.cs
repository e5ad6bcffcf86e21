/*
 * Builds the settings overview: three bordered panels of buttons for input, main and output, under
 * a caption and a preset label. Each button sends the user to the Mixer, MainControl or OutControl
 * view through the child-window delegate. Indexed buttons also pre-select a tab on the opened view
 * when it supports ITabPreSelection. The large In, MAIN and Out buttons pass -1, so the target
 * opens without pre-selection. The caption and preset label are refreshed when the control is
 * localized and whenever SetPreset is called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Braletra.Core.CustomControls;
using Braletra.Core.Helper;
using Braletra.Six2Eight.Localization;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Interfaces;

namespace Braletra.Six2Eight.UserControls
{
    public class SettingsOverviewControl : CustomUserControl
    {
        private GetSpecificUserControl _getSpecificUCtrl;

        private IContainer components;
        private System.Windows.Forms.Label lblOSetCaption;
        private System.Windows.Forms.Label lblPresent;
        private System.Windows.Forms.Panel panelIn;
        private Button btnInputAdjusting;

        private System.Windows.Forms.Panel panelDSP;

        private Button btnGraphicEQ;
        private Panel panel1;
        private Button btnOut;
        private CustomIndexedButton btnMixer;
        private CustomIndexedButton btnInDelay;
        private CustomIndexedButton btnInEQ;
        private CustomIndexedButton btnFilter;
        private CustomIndexedButton btnOutEQ;
        private CustomIndexedButton btnPhase;
        private CustomIndexedButton btnDelay;
        private CustomIndexedButton btnGain;
        private CustomIndexedButton btnEQRear;
        private CustomIndexedButton btnEQCh11_12;
        private CustomIndexedButton btnEQFront;

        /// <summary>
        /// InitializeComponent has to run before LocalizeControls, because AdjustControls looks up
        /// the two labels by name in this.Controls.
        /// </summary>
        public SettingsOverviewControl(CallChildWindowDelegate myChildWndDelegate, 
            GetSpecificUserControl specificUCtrl, CustomUserControls callerDialog,
            ForwardKeyDownEvents forwardKeyDownEvents)
        {
            InitializeComponent();

            _childWndDelegate = myChildWndDelegate;
            _getSpecificUCtrl = specificUCtrl;
            _callerDialog = callerDialog;          
            _helpPDFIndex = HelpIndex.SettingsOverview;

            this.LocalizeControls();
        }

        public override void LocalizeControls()
        {
            HeaderLoader.LocalizeLocalControls(this.Controls);
            // The preset enum is shifted to a 1-based number; an enum value of 0 gives the
            // resource key "Preset1".
            AdjustControls((int) _presetDefinition + 1);
        }

        public override void SetPreset(PresetDefinition preset)
        {
            base.SetPreset(preset);

            // Same shift as in LocalizeControls; base.SetPreset must run first so
            // _presetDefinition already holds the new preset.
            int currentPreset = (int) _presetDefinition; currentPreset++;

            AdjustControls(currentPreset);
        }

        public override void Activate()
        {
            btnInputAdjusting.Focus();
        }

        /// <summary>
        /// Both labels are direct children of this control, so the by-name lookup finds them;
        /// renaming either one makes the lookup return null and the Text assignment throw.
        /// </summary>
        private void AdjustControls(int currentPreset)
        {
            System.Windows.Forms.Control captionControl = this.Controls["lblOSetCaption"];
            System.Windows.Forms.Control presentCaptionControl = this.Controls["lblPresent"];

            captionControl.Text = HeaderLoader.GetCaptionText(_presetDefinition);

            string present = Resources.ResourceManager.GetString("Preset" + currentPreset.ToString());
            presentCaptionControl.Text = present;

            // Centers each label horizontally with integer division; a 1097-wide label in the
            // 1100-wide control gets Left = 3 / 2 = 1.
            captionControl.Left = (this.Width - captionControl.Width) /2 ;
            presentCaptionControl.Left = (this.Width - presentCaptionControl.Width) /2 ;
        }

        private void btnBack_Click(object sender, System.EventArgs e)
        {
            // Returns to the view that opened this one, which the constructor stored as
            // _callerDialog.
            _childWndDelegate(this, _callerDialog);
        }

        private void btnOut_Click(object sender, EventArgs e)
        {
            OutChannelButtonClicked(-1);
        }

        private void InChannelButtonClicked(int index)
        {
            ShowNextDialog(CustomUserControls.Mixer, index);
        }

        private void OutChannelButtonClicked(int index)
        {
            ShowNextDialog(CustomUserControls.OutControl, index);
        }

        /// <summary>
        /// Nothing happens when no delegate is set; an index of -1 means "open without choosing a
        /// tab".
        /// </summary>
        private void ShowNextDialog(CustomUserControls nextControl, int index)
        {
            if (_childWndDelegate != null)
            {
                CustomUserControl c = _childWndDelegate(this, nextControl);

                // The type check also covers a null result from the delegate.
                if ((c is ITabPreSelection) && index != -1)
                {
                    (c as ITabPreSelection).PreSelectTab(index);
                }
            }
        }

        private void btnInputAdjusting_Click(object sender, EventArgs e)
        {
            InChannelButtonClicked(-1);
        }

        /// <summary>
        /// Factory defaults are sent only after the user confirms with OK, and always with Preset1.
        /// </summary>
        private void btnFactoryDefaults_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(
                Resources.ResourceManager.GetString("WarningFactoryDefaults"),
                Resources.ResourceManager.GetString("Warning"),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
            {
                Program.Log.Error("Sending factory defaults!!!!");
                DataExchanger.SendFactoryDefaults(PresetDefinition.Preset1);
            }
        }

        private void btnGraphicEQ_Click(object sender, EventArgs e)
        {
            MainButtonClicked(-1);
        }

        private void MainButtonClicked(int index)
        {
            ShowNextDialog(CustomUserControls.MainControl, index);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each indexed button gets its tab index and one of the three navigation methods in its
        /// constructor instead of a Click handler. For example, btnGain carries 2 with
        /// OutChannelButtonClicked, and btnOutEQ and btnFilter both carry 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnGain = new Braletra.Core.CustomControls.CustomIndexedButton(2, new Braletra.Core.CustomControls.ButtonClicked(this.OutChannelButtonClicked));
            this.btnPhase = new Braletra.Core.CustomControls.CustomIndexedButton(3, new Braletra.Core.CustomControls.ButtonClicked(this.OutChannelButtonClicked));
            this.btnDelay = new Braletra.Core.CustomControls.CustomIndexedButton(1, new Braletra.Core.CustomControls.ButtonClicked(this.OutChannelButtonClicked));
            this.btnOutEQ = new Braletra.Core.CustomControls.CustomIndexedButton(0, new Braletra.Core.CustomControls.ButtonClicked(this.OutChannelButtonClicked));
            this.btnFilter = new Braletra.Core.CustomControls.CustomIndexedButton(0, new Braletra.Core.CustomControls.ButtonClicked(this.OutChannelButtonClicked));
            this.btnOut = new System.Windows.Forms.Button();
            this.panelDSP = new System.Windows.Forms.Panel();
            this.btnEQRear = new Braletra.Core.CustomControls.CustomIndexedButton(1, new Braletra.Core.CustomControls.ButtonClicked(this.MainButtonClicked));
            this.btnEQCh11_12 = new Braletra.Core.CustomControls.CustomIndexedButton(2, new Braletra.Core.CustomControls.ButtonClicked(this.MainButtonClicked));
            this.btnEQFront = new Braletra.Core.CustomControls.CustomIndexedButton(0, new Braletra.Core.CustomControls.ButtonClicked(this.MainButtonClicked));
            this.btnGraphicEQ = new System.Windows.Forms.Button();
            this.lblPresent = new System.Windows.Forms.Label();
            this.lblOSetCaption = new System.Windows.Forms.Label();
            this.panelIn = new System.Windows.Forms.Panel();
            this.btnInDelay = new Braletra.Core.CustomControls.CustomIndexedButton(5, new Braletra.Core.CustomControls.ButtonClicked(this.InChannelButtonClicked));
            this.btnInEQ = new Braletra.Core.CustomControls.CustomIndexedButton(4, new Braletra.Core.CustomControls.ButtonClicked(this.InChannelButtonClicked));
            this.btnMixer = new Braletra.Core.CustomControls.CustomIndexedButton(0, new Braletra.Core.CustomControls.ButtonClicked(this.InChannelButtonClicked));
            this.btnInputAdjusting = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panelDSP.SuspendLayout();
            this.panelIn.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnGain
            // 
            this.btnGain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnGain.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnGain.Location = new System.Drawing.Point(49, 333);
            this.btnGain.Name = "btnGain";
            this.btnGain.Size = new System.Drawing.Size(101, 49);
            this.btnGain.TabIndex = 38;
            this.btnGain.Text = "button1";
            this.btnGain.UseVisualStyleBackColor = true;
            // 
            // btnPhase
            // 
            this.btnPhase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnPhase.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnPhase.Location = new System.Drawing.Point(49, 277);
            this.btnPhase.Name = "btnPhase";
            this.btnPhase.Size = new System.Drawing.Size(101, 49);
            this.btnPhase.TabIndex = 37;
            this.btnPhase.Text = "button1";
            this.btnPhase.UseVisualStyleBackColor = true;
            // 
            // btnDelay
            // 
            this.btnDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnDelay.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnDelay.Location = new System.Drawing.Point(49, 221);
            this.btnDelay.Name = "btnDelay";
            this.btnDelay.Size = new System.Drawing.Size(101, 49);
            this.btnDelay.TabIndex = 36;
            this.btnDelay.Text = "button1";
            this.btnDelay.UseVisualStyleBackColor = true;
            // 
            // btnOutEQ
            // 
            this.btnOutEQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnOutEQ.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnOutEQ.Location = new System.Drawing.Point(49, 165);
            this.btnOutEQ.Name = "btnOutEQ";
            this.btnOutEQ.Size = new System.Drawing.Size(101, 49);
            this.btnOutEQ.TabIndex = 35;
            this.btnOutEQ.Text = "button1";
            this.btnOutEQ.UseVisualStyleBackColor = true;
            // 
            // btnFilter
            // 
            this.btnFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnFilter.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnFilter.Location = new System.Drawing.Point(49, 109);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(101, 49);
            this.btnFilter.TabIndex = 34;
            this.btnFilter.Text = "button1";
            this.btnFilter.UseVisualStyleBackColor = true;
            // 
            // btnOut
            // 
            this.btnOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnOut.Location = new System.Drawing.Point(20, 17);
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(158, 62);
            this.btnOut.TabIndex = 28;
            this.btnOut.Text = "&Out";
            this.btnOut.UseVisualStyleBackColor = true;
            this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
            // 
            // panelDSP
            // 
            this.panelDSP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDSP.Controls.Add(this.btnEQRear);
            this.panelDSP.Controls.Add(this.btnEQCh11_12);
            this.panelDSP.Controls.Add(this.btnEQFront);
            this.panelDSP.Controls.Add(this.btnGraphicEQ);
            this.panelDSP.Location = new System.Drawing.Point(444, 150);
            this.panelDSP.Name = "panelDSP";
            this.panelDSP.Size = new System.Drawing.Size(201, 400);
            this.panelDSP.TabIndex = 29;
            // 
            // btnEQRear
            // 
            this.btnEQRear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnEQRear.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnEQRear.Location = new System.Drawing.Point(53, 180);
            this.btnEQRear.Name = "btnEQRear";
            this.btnEQRear.Size = new System.Drawing.Size(101, 49);
            this.btnEQRear.TabIndex = 36;
            this.btnEQRear.Text = "button1";
            this.btnEQRear.UseVisualStyleBackColor = true;
            // 
            // btnEQCh11_12
            // 
            this.btnEQCh11_12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnEQCh11_12.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnEQCh11_12.Location = new System.Drawing.Point(53, 254);
            this.btnEQCh11_12.Name = "btnEQCh11_12";
            this.btnEQCh11_12.Size = new System.Drawing.Size(101, 49);
            this.btnEQCh11_12.TabIndex = 35;
            this.btnEQCh11_12.Text = "button1";
            this.btnEQCh11_12.UseVisualStyleBackColor = true;
            // 
            // btnEQFront
            // 
            this.btnEQFront.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnEQFront.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnEQFront.Location = new System.Drawing.Point(53, 109);
            this.btnEQFront.Name = "btnEQFront";
            this.btnEQFront.Size = new System.Drawing.Size(101, 49);
            this.btnEQFront.TabIndex = 34;
            this.btnEQFront.Text = "button1";
            this.btnEQFront.UseVisualStyleBackColor = true;
            // 
            // btnGraphicEQ
            // 
            this.btnGraphicEQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnGraphicEQ.Location = new System.Drawing.Point(22, 19);
            this.btnGraphicEQ.Name = "btnGraphicEQ";
            this.btnGraphicEQ.Size = new System.Drawing.Size(158, 62);
            this.btnGraphicEQ.TabIndex = 23;
            this.btnGraphicEQ.Text = "&MAIN";
            this.btnGraphicEQ.UseVisualStyleBackColor = true;
            this.btnGraphicEQ.Click += new System.EventHandler(this.btnGraphicEQ_Click);
            // 
            // lblPresent
            // 
            this.lblPresent.Location = new System.Drawing.Point(0, 40);
            this.lblPresent.Name = "lblPresent";
            this.lblPresent.Size = new System.Drawing.Size(1097, 16);
            this.lblPresent.TabIndex = 11;
            this.lblPresent.Text = "(Present 1)";
            this.lblPresent.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblOSetCaption
            // 
            this.lblOSetCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblOSetCaption.Location = new System.Drawing.Point(0, 10);
            this.lblOSetCaption.Name = "lblOSetCaption";
            this.lblOSetCaption.Size = new System.Drawing.Size(1100, 25);
            this.lblOSetCaption.TabIndex = 0;
            this.lblOSetCaption.Text = "Application with normal input";
            this.lblOSetCaption.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.btnGain);
            this.panel1.Controls.Add(this.btnPhase);
            this.panel1.Controls.Add(this.btnDelay);
            this.panel1.Controls.Add(this.btnOutEQ);
            this.panel1.Controls.Add(this.btnFilter);
            this.panel1.Controls.Add(this.btnOut);
            this.panel1.Location = new System.Drawing.Point(721, 150);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(201, 400);
            this.panel1.TabIndex = 30;
            // 
            // panelIn
            // 
            this.panelIn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelIn.Controls.Add(this.btnInDelay);
            this.panelIn.Controls.Add(this.btnInEQ);
            this.panelIn.Controls.Add(this.btnMixer);
            this.panelIn.Controls.Add(this.btnInputAdjusting);
            this.panelIn.Location = new System.Drawing.Point(167, 150);
            this.panelIn.Name = "panelIn";
            this.panelIn.Size = new System.Drawing.Size(201, 400);
            this.panelIn.TabIndex = 28;
            // 
            // btnInDelay
            // 
            this.btnInDelay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnInDelay.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnInDelay.Location = new System.Drawing.Point(49, 254);
            this.btnInDelay.Name = "btnInDelay";
            this.btnInDelay.Size = new System.Drawing.Size(101, 49);
            this.btnInDelay.TabIndex = 21;
            this.btnInDelay.Text = "button1";
            this.btnInDelay.UseVisualStyleBackColor = true;
            // 
            // btnInEQ
            // 
            this.btnInEQ.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnInEQ.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnInEQ.Location = new System.Drawing.Point(49, 180);
            this.btnInEQ.Name = "btnInEQ";
            this.btnInEQ.Size = new System.Drawing.Size(101, 49);
            this.btnInEQ.TabIndex = 20;
            this.btnInEQ.Text = "button1";
            this.btnInEQ.UseVisualStyleBackColor = true;
            // 
            // btnMixer
            // 
            this.btnMixer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnMixer.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnMixer.Location = new System.Drawing.Point(49, 109);
            this.btnMixer.Name = "btnMixer";
            this.btnMixer.Size = new System.Drawing.Size(101, 49);
            this.btnMixer.TabIndex = 19;
            this.btnMixer.Text = "button1";
            this.btnMixer.UseVisualStyleBackColor = true;
            // 
            // btnInputAdjusting
            // 
            this.btnInputAdjusting.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnInputAdjusting.Location = new System.Drawing.Point(21, 19);
            this.btnInputAdjusting.Name = "btnInputAdjusting";
            this.btnInputAdjusting.Size = new System.Drawing.Size(158, 62);
            this.btnInputAdjusting.TabIndex = 15;
            this.btnInputAdjusting.Text = "&In";
            this.btnInputAdjusting.UseVisualStyleBackColor = true;
            this.btnInputAdjusting.Click += new System.EventHandler(this.btnInputAdjusting_Click);
            // 
            // SettingsOverviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelDSP);
            this.Controls.Add(this.lblPresent);
            this.Controls.Add(this.lblOSetCaption);
            this.Controls.Add(this.panelIn);
            this.Name = "SettingsOverviewControl";
            this.Size = new System.Drawing.Size(1100, 669);
            this.panel1.ResumeLayout(false);
            this.panelDSP.ResumeLayout(false);
            this.panelIn.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
