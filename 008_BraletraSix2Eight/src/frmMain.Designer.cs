namespace Braletra.Six2Eight
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cmbLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.lblBraletraOne = new System.Windows.Forms.Label();
            this.grpBoxNormalInput = new System.Windows.Forms.GroupBox();
            this.btnDeviceInformation = new System.Windows.Forms.Button();
            this.panelChGroup3 = new System.Windows.Forms.Panel();
            this.lblCh12 = new System.Windows.Forms.Label();
            this.lblCh11 = new System.Windows.Forms.Label();
            this.panelChGroup2 = new System.Windows.Forms.Panel();
            this.lblHeaderRear = new System.Windows.Forms.Label();
            this.panelChGroup1 = new System.Windows.Forms.Panel();
            this.lblHeaderFront = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnFactoryDefaults = new System.Windows.Forms.Button();
            this.btnChart = new System.Windows.Forms.Button();
            this.btnCopyPresets = new System.Windows.Forms.Button();
            this.btnPresent4 = new System.Windows.Forms.Button();
            this.btnPresent3 = new System.Windows.Forms.Button();
            this.btnPresent2 = new System.Windows.Forms.Button();
            this.btnPresent1 = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.btnInformation = new System.Windows.Forms.Button();
            this.btnOut = new System.Windows.Forms.Button();
            this.btnGraphicEQ = new System.Windows.Forms.Button();
            this.btnInputAdjusting = new System.Windows.Forms.Button();
            this.btnPdfTutorial = new System.Windows.Forms.Button();
            this.btnVideoTutorial = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.status1 = new System.Windows.Forms.StatusStrip();
            this.ConnectionStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.Copyright = new System.Windows.Forms.ToolStripStatusLabel();
            this.sendStatus = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.grpBoxNormalInput.SuspendLayout();
            this.panelChGroup3.SuspendLayout();
            this.panelChGroup2.SuspendLayout();
            this.panelChGroup1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.status1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel1.Controls.Add(this.cmbLanguage);
            this.splitContainer1.Panel1.Controls.Add(this.lblLanguage);
            this.splitContainer1.Panel1.Controls.Add(this.lblBraletraOne);
            this.splitContainer1.Panel1.Controls.Add(this.grpBoxNormalInput);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // cmbLanguage
            // 
            this.cmbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.SelectedValueChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // lblBraletraOne
            // 
            resources.ApplyResources(this.lblBraletraOne, "lblBraletraOne");
            this.lblBraletraOne.Name = "lblBraletraOne";
            // 
            // grpBoxNormalInput
            // 
            resources.ApplyResources(this.grpBoxNormalInput, "grpBoxNormalInput");
            this.grpBoxNormalInput.Controls.Add(this.btnDeviceInformation);
            this.grpBoxNormalInput.Controls.Add(this.panelChGroup3);
            this.grpBoxNormalInput.Controls.Add(this.panelChGroup2);
            this.grpBoxNormalInput.Controls.Add(this.panelChGroup1);
            this.grpBoxNormalInput.Controls.Add(this.btnSave);
            this.grpBoxNormalInput.Controls.Add(this.btnLoad);
            this.grpBoxNormalInput.Controls.Add(this.btnFactoryDefaults);
            this.grpBoxNormalInput.Controls.Add(this.btnChart);
            this.grpBoxNormalInput.Controls.Add(this.btnCopyPresets);
            this.grpBoxNormalInput.Controls.Add(this.btnPresent4);
            this.grpBoxNormalInput.Controls.Add(this.btnPresent3);
            this.grpBoxNormalInput.Controls.Add(this.btnPresent2);
            this.grpBoxNormalInput.Controls.Add(this.btnPresent1);
            this.grpBoxNormalInput.Name = "grpBoxNormalInput";
            this.grpBoxNormalInput.TabStop = false;
            // 
            // btnDeviceInformation
            // 
            resources.ApplyResources(this.btnDeviceInformation, "btnDeviceInformation");
            this.btnDeviceInformation.ForeColor = System.Drawing.Color.DarkGreen;
            this.btnDeviceInformation.Name = "btnDeviceInformation";
            this.btnDeviceInformation.UseVisualStyleBackColor = true;
            this.btnDeviceInformation.Click += new System.EventHandler(this.btnDeviceInformation_Click);
            // 
            // panelChGroup3
            // 
            this.panelChGroup3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChGroup3.Controls.Add(this.lblCh12);
            this.panelChGroup3.Controls.Add(this.lblCh11);
            resources.ApplyResources(this.panelChGroup3, "panelChGroup3");
            this.panelChGroup3.Name = "panelChGroup3";
            // 
            // lblCh12
            // 
            resources.ApplyResources(this.lblCh12, "lblCh12");
            this.lblCh12.Name = "lblCh12";
            // 
            // lblCh11
            // 
            resources.ApplyResources(this.lblCh11, "lblCh11");
            this.lblCh11.Name = "lblCh11";
            // 
            // panelChGroup2
            // 
            this.panelChGroup2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChGroup2.Controls.Add(this.lblHeaderRear);
            resources.ApplyResources(this.panelChGroup2, "panelChGroup2");
            this.panelChGroup2.Name = "panelChGroup2";
            // 
            // lblHeaderRear
            // 
            resources.ApplyResources(this.lblHeaderRear, "lblHeaderRear");
            this.lblHeaderRear.Name = "lblHeaderRear";
            // 
            // panelChGroup1
            // 
            this.panelChGroup1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelChGroup1.Controls.Add(this.lblHeaderFront);
            resources.ApplyResources(this.panelChGroup1, "panelChGroup1");
            this.panelChGroup1.Name = "panelChGroup1";
            // 
            // lblHeaderFront
            // 
            this.lblHeaderFront.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.lblHeaderFront, "lblHeaderFront");
            this.lblHeaderFront.Name = "lblHeaderFront";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            resources.ApplyResources(this.btnLoad, "btnLoad");
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.UseVisualStyleBackColor = true;
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnFactoryDefaults
            // 
            resources.ApplyResources(this.btnFactoryDefaults, "btnFactoryDefaults");
            this.btnFactoryDefaults.Name = "btnFactoryDefaults";
            this.btnFactoryDefaults.UseVisualStyleBackColor = true;
            this.btnFactoryDefaults.Click += new System.EventHandler(this.btnFactoryDefaults_Click);
            // 
            // btnChart
            // 
            resources.ApplyResources(this.btnChart, "btnChart");
            this.btnChart.ForeColor = System.Drawing.Color.DarkGreen;
            this.btnChart.Name = "btnChart";
            this.btnChart.UseVisualStyleBackColor = true;
            this.btnChart.Click += new System.EventHandler(this.btnChart_Click);
            // 
            // btnCopyPresets
            // 
            resources.ApplyResources(this.btnCopyPresets, "btnCopyPresets");
            this.btnCopyPresets.Name = "btnCopyPresets";
            this.btnCopyPresets.UseVisualStyleBackColor = true;
            this.btnCopyPresets.Click += new System.EventHandler(this.btnCopyPresets_Click);
            // 
            // btnPresent4
            // 
            resources.ApplyResources(this.btnPresent4, "btnPresent4");
            this.btnPresent4.Name = "btnPresent4";
            this.btnPresent4.UseVisualStyleBackColor = true;
            this.btnPresent4.Click += new System.EventHandler(this.btnPresent4_Click);
            // 
            // btnPresent3
            // 
            resources.ApplyResources(this.btnPresent3, "btnPresent3");
            this.btnPresent3.Name = "btnPresent3";
            this.btnPresent3.UseVisualStyleBackColor = true;
            this.btnPresent3.Click += new System.EventHandler(this.btnPresent3_Click);
            // 
            // btnPresent2
            // 
            resources.ApplyResources(this.btnPresent2, "btnPresent2");
            this.btnPresent2.Name = "btnPresent2";
            this.btnPresent2.UseVisualStyleBackColor = true;
            this.btnPresent2.Click += new System.EventHandler(this.btnPresent2_Click);
            // 
            // btnPresent1
            // 
            resources.ApplyResources(this.btnPresent1, "btnPresent1");
            this.btnPresent1.Name = "btnPresent1";
            this.btnPresent1.UseVisualStyleBackColor = true;
            this.btnPresent1.Click += new System.EventHandler(this.btnPresent1_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.btnInformation);
            this.splitContainer2.Panel2.Controls.Add(this.btnOut);
            this.splitContainer2.Panel2.Controls.Add(this.btnGraphicEQ);
            this.splitContainer2.Panel2.Controls.Add(this.btnInputAdjusting);
            this.splitContainer2.Panel2.Controls.Add(this.btnPdfTutorial);
            this.splitContainer2.Panel2.Controls.Add(this.btnVideoTutorial);
            this.splitContainer2.Panel2.Controls.Add(this.btnBack);
            // 
            // btnInformation
            // 
            resources.ApplyResources(this.btnInformation, "btnInformation");
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.UseVisualStyleBackColor = true;
            this.btnInformation.Click += new System.EventHandler(this.btnInformation_Click);
            // 
            // btnOut
            // 
            resources.ApplyResources(this.btnOut, "btnOut");
            this.btnOut.Name = "btnOut";
            this.btnOut.UseVisualStyleBackColor = true;
            this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
            // 
            // btnGraphicEQ
            // 
            resources.ApplyResources(this.btnGraphicEQ, "btnGraphicEQ");
            this.btnGraphicEQ.Name = "btnGraphicEQ";
            this.btnGraphicEQ.UseVisualStyleBackColor = true;
            this.btnGraphicEQ.Click += new System.EventHandler(this.btnGraphicEQ_Click);
            // 
            // btnInputAdjusting
            // 
            resources.ApplyResources(this.btnInputAdjusting, "btnInputAdjusting");
            this.btnInputAdjusting.Name = "btnInputAdjusting";
            this.btnInputAdjusting.UseVisualStyleBackColor = true;
            this.btnInputAdjusting.Click += new System.EventHandler(this.btnInputAdjusting_Click);
            // 
            // btnPdfTutorial
            // 
            resources.ApplyResources(this.btnPdfTutorial, "btnPdfTutorial");
            this.btnPdfTutorial.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnPdfTutorial.Name = "btnPdfTutorial";
            this.btnPdfTutorial.UseVisualStyleBackColor = true;
            this.btnPdfTutorial.Click += new System.EventHandler(this.btnPdfTutorial_Click);
            // 
            // btnVideoTutorial
            // 
            resources.ApplyResources(this.btnVideoTutorial, "btnVideoTutorial");
            this.btnVideoTutorial.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.btnVideoTutorial.Name = "btnVideoTutorial";
            this.btnVideoTutorial.UseVisualStyleBackColor = true;
            this.btnVideoTutorial.Click += new System.EventHandler(this.btnVideoTutorial_Click);
            // 
            // btnBack
            // 
            resources.ApplyResources(this.btnBack, "btnBack");
            this.btnBack.Name = "btnBack";
            this.btnBack.UseMnemonic = false;
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // status1
            // 
            this.status1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.status1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConnectionStatus,
            this.Copyright,
            this.sendStatus});
            resources.ApplyResources(this.status1, "status1");
            this.status1.Name = "status1";
            this.status1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.status1.ShowItemToolTips = true;
            // 
            // ConnectionStatus
            // 
            resources.ApplyResources(this.ConnectionStatus, "ConnectionStatus");
            this.ConnectionStatus.AutoToolTip = true;
            this.ConnectionStatus.ForeColor = System.Drawing.Color.Red;
            this.ConnectionStatus.Name = "ConnectionStatus";
            // 
            // Copyright
            // 
            this.Copyright.AutoToolTip = true;
            resources.ApplyResources(this.Copyright, "Copyright");
            this.Copyright.Name = "Copyright";
            this.Copyright.Spring = true;
            // 
            // sendStatus
            // 
            resources.ApplyResources(this.sendStatus, "sendStatus");
            this.sendStatus.AutoToolTip = true;
            this.sendStatus.Name = "sendStatus";
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.status1);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.TransparencyKey = System.Drawing.Color.Pink;
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.grpBoxNormalInput.ResumeLayout(false);
            this.panelChGroup3.ResumeLayout(false);
            this.panelChGroup2.ResumeLayout(false);
            this.panelChGroup1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.status1.ResumeLayout(false);
            this.status1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lblBraletraOne;
        private System.Windows.Forms.GroupBox grpBoxNormalInput;
        private System.Windows.Forms.Button btnPresent2;
        private System.Windows.Forms.Button btnPresent1;
        private System.Windows.Forms.StatusStrip status1;
        private System.Windows.Forms.ToolStripStatusLabel ConnectionStatus;
        private System.Windows.Forms.ToolStripStatusLabel Copyright;
        private System.Windows.Forms.ToolStripStatusLabel sendStatus;
        private System.Windows.Forms.Button btnPresent4;
        private System.Windows.Forms.Button btnPresent3;
        private System.Windows.Forms.Button btnCopyPresets;
        private System.Windows.Forms.Button btnChart;
        private System.Windows.Forms.Button btnFactoryDefaults;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.ComboBox cmbLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnVideoTutorial;
        private System.Windows.Forms.Panel panelChGroup3;
        private System.Windows.Forms.Label lblCh11;
        private System.Windows.Forms.Panel panelChGroup2;
        private System.Windows.Forms.Label lblHeaderRear;
        private System.Windows.Forms.Panel panelChGroup1;
        private System.Windows.Forms.Label lblHeaderFront;
        private System.Windows.Forms.Label lblCh12;
        private System.Windows.Forms.Button btnPdfTutorial;
        private System.Windows.Forms.Button btnInputAdjusting;
        private System.Windows.Forms.Button btnOut;
        private System.Windows.Forms.Button btnGraphicEQ;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnInformation;
        private System.Windows.Forms.Button btnDeviceInformation;
    }
}
