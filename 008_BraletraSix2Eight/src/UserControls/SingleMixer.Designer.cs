namespace Braletra.Six2Eight.UserControls
{
    partial class SingleMixer
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.chkActivateTrigger = new System.Windows.Forms.CheckBox();
            this.scrollThreshold = new System.Windows.Forms.VScrollBar();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.lblThreshold = new System.Windows.Forms.Label();
            this.tablePanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblIn = new randz.CustomControls.VerticalLabel();
            this.lblOut = new System.Windows.Forms.Label();
            this.customLine4 = new Braletra.Core.CustomControls.CustomLine();
            this.customLine3 = new Braletra.Core.CustomControls.CustomLine();
            this.customLine2 = new Braletra.Core.CustomControls.CustomLine();
            this.customLine1 = new Braletra.Core.CustomControls.CustomLine();
            this.mixerSignalTriggerSettings = new MixerSignalTriggerSettings();
            this.mixerRoutingSettings = new MixerRoutingSettings();
            this.mixerPresetSettingsxtox = new MixerPresetSettingsxtox();
            this.SuspendLayout();
            // 
            // btnPrev
            // 
            this.btnPrev.Location = new System.Drawing.Point(3, 12);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(90, 39);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "button1";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(974, 12);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(90, 39);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "button1";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(0, 57);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(830, 43);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Ein paar beschreibende Worte, was der Mixer hier tut und wie dieser eingestellt werden sollte...\r\n";
            // 
            // chkActivateTrigger
            // 
            this.chkActivateTrigger.AutoSize = true;
            this.chkActivateTrigger.Location = new System.Drawing.Point(883, 227);
            this.chkActivateTrigger.Name = "chkActivateTrigger";
            this.chkActivateTrigger.Size = new System.Drawing.Size(80, 17);
            this.chkActivateTrigger.TabIndex = 2;
            this.chkActivateTrigger.Text = "checkBox1";
            this.chkActivateTrigger.UseVisualStyleBackColor = true;
            this.chkActivateTrigger.CheckedChanged += new System.EventHandler(this.chkActivateTrigger_CheckedChanged);
            // 
            // scrollThreshold
            // 
            this.scrollThreshold.Location = new System.Drawing.Point(847, 244);
            this.scrollThreshold.Maximum = 149;
            this.scrollThreshold.Name = "scrollThreshold";
            this.scrollThreshold.Size = new System.Drawing.Size(22, 154);
            this.scrollThreshold.TabIndex = 7;
            this.scrollThreshold.ValueChanged += new System.EventHandler(this.scrollThreshold_ValueChanged);
            // 
            // lblMax
            // 
            this.lblMax.Location = new System.Drawing.Point(847, 227);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(26, 17);
            this.lblMax.TabIndex = 9;
            this.lblMax.Text = "max";
            // 
            // lblMin
            // 
            this.lblMin.Location = new System.Drawing.Point(847, 404);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(25, 17);
            this.lblMin.TabIndex = 10;
            this.lblMin.Text = "min";
            // 
            // lblThreshold
            // 
            this.lblThreshold.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblThreshold.Location = new System.Drawing.Point(882, 268);
            this.lblThreshold.Name = "lblThreshold";
            this.lblThreshold.Size = new System.Drawing.Size(207, 111);
            this.lblThreshold.TabIndex = 8;
            this.lblThreshold.Text = "label1";
            // 
            // tablePanel1
            // 
            this.tablePanel1.ColumnCount = 9;
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15.78947F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.52632F));
            this.tablePanel1.Location = new System.Drawing.Point(121, 111);
            this.tablePanel1.Name = "tablePanel1";
            this.tablePanel1.RowCount = 12;
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.20408F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.163265F));
            this.tablePanel1.Size = new System.Drawing.Size(709, 441);
            this.tablePanel1.TabIndex = 3;
            this.tablePanel1.TabStop = true;
            // 
            // lblIn
            // 
            this.lblIn.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIn.Location = new System.Drawing.Point(100, 360);
            this.lblIn.Name = "lblIn";
            this.lblIn.RenderingMode = System.Drawing.Text.TextRenderingHint.SystemDefault;
            this.lblIn.Size = new System.Drawing.Size(24, 27);
            this.lblIn.TabIndex = 16;
            this.lblIn.Text = "IN";
            this.lblIn.TextDrawMode = randz.CustomControls.DrawMode.System;
            this.lblIn.TransparentBackground = false;
            // 
            // lblOut
            // 
            this.lblOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOut.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblOut.Location = new System.Drawing.Point(483, 102);
            this.lblOut.Name = "lblOut";
            this.lblOut.Size = new System.Drawing.Size(80, 23);
            this.lblOut.TabIndex = 19;
            this.lblOut.Text = "OUT";
            this.lblOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // customLine4
            // 
            this.customLine4.LineColor = System.Drawing.Color.Black;
            this.customLine4.Location = new System.Drawing.Point(560, 113);
            this.customLine4.Name = "customLine4";
            this.customLine4.Size = new System.Drawing.Size(220, 2);
            this.customLine4.TabIndex = 20;
            this.customLine4.Text = "customLine4";
            // 
            // customLine3
            // 
            this.customLine3.LineColor = System.Drawing.Color.Black;
            this.customLine3.Location = new System.Drawing.Point(257, 113);
            this.customLine3.Name = "customLine3";
            this.customLine3.Size = new System.Drawing.Size(220, 2);
            this.customLine3.TabIndex = 18;
            this.customLine3.Text = "customLine3";
            // 
            // customLine2
            // 
            this.customLine2.LineColor = System.Drawing.Color.Black;
            this.customLine2.Location = new System.Drawing.Point(113, 195);
            this.customLine2.Name = "customLine2";
            this.customLine2.Size = new System.Drawing.Size(2, 150);
            this.customLine2.TabIndex = 17;
            this.customLine2.Text = "customLine2";
            // 
            // customLine1
            // 
            this.customLine1.LineColor = System.Drawing.Color.Black;
            this.customLine1.Location = new System.Drawing.Point(113, 402);
            this.customLine1.Name = "customLine1";
            this.customLine1.Size = new System.Drawing.Size(2, 150);
            this.customLine1.TabIndex = 15;
            this.customLine1.Text = "customLine1";
            // 
            // mixerSignalTriggerSettings
            // 
            this.mixerSignalTriggerSettings.Location = new System.Drawing.Point(872, 359);
            this.mixerSignalTriggerSettings.Name = "mixerSignalTriggerSettings";
            this.mixerSignalTriggerSettings.Size = new System.Drawing.Size(202, 100);
            this.mixerSignalTriggerSettings.TabIndex = 14;
            // 
            // mixerRoutingSettings
            // 
            this.mixerRoutingSettings.Location = new System.Drawing.Point(850, 227);
            this.mixerRoutingSettings.Name = "mixerRoutingSettings";
            this.mixerRoutingSettings.Size = new System.Drawing.Size(214, 126);
            this.mixerRoutingSettings.TabIndex = 13;
            // 
            // mixerPresetSettingsxtox
            // 
            this.mixerPresetSettingsxtox.Location = new System.Drawing.Point(850, 98);
            this.mixerPresetSettingsxtox.Name = "mixerPresetSettingsxtox";
            this.mixerPresetSettingsxtox.Size = new System.Drawing.Size(214, 126);
            this.mixerPresetSettingsxtox.TabIndex = 12;
            // 
            // SingleMixer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.customLine4);
            this.Controls.Add(this.lblOut);
            this.Controls.Add(this.customLine3);
            this.Controls.Add(this.customLine2);
            this.Controls.Add(this.lblIn);
            this.Controls.Add(this.customLine1);
            this.Controls.Add(this.mixerSignalTriggerSettings);
            this.Controls.Add(this.mixerRoutingSettings);
            this.Controls.Add(this.mixerPresetSettingsxtox);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.lblThreshold);
            this.Controls.Add(this.scrollThreshold);
            this.Controls.Add(this.chkActivateTrigger);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.tablePanel1);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Name = "SingleMixer";
            this.Size = new System.Drawing.Size(1090, 559);
            this.Load += new System.EventHandler(this.SingleMixer_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.CheckBox chkActivateTrigger;
        private System.Windows.Forms.VScrollBar scrollThreshold;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblMin;
        private MixerPresetSettingsxtox mixerPresetSettingsxtox;
        private MixerRoutingSettings mixerRoutingSettings;
        private System.Windows.Forms.Label lblThreshold;
        private MixerSignalTriggerSettings mixerSignalTriggerSettings;
        private System.Windows.Forms.TableLayoutPanel tablePanel1;
        private Braletra.Core.CustomControls.CustomLine customLine1;
        private randz.CustomControls.VerticalLabel lblIn;
        private Braletra.Core.CustomControls.CustomLine customLine2;
        private Braletra.Core.CustomControls.CustomLine customLine3;
        private System.Windows.Forms.Label lblOut;
        private Braletra.Core.CustomControls.CustomLine customLine4;
    }
}
