using System;
using System.IO;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Shows an RTF file. As news viewer (newsViewer true) it has one OK button; otherwise it shows
	/// the news of an available update and asks whether to install it: Yes or No is the dialog
	/// result.
	/// </summary>
	public class frmInformation : System.Windows.Forms.Form
	{
		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox rtbInformation;
		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnOK;

		/// <param name="rtfFile">The RTF file to show.</param>
		/// <param name="newsViewer">true: news viewer (OK); false: update question (Yes/No).</param>
		/// <param name="caption">Window title; null takes Information or Question.</param>
		public frmInformation(string rtfFile, bool newsViewer, string caption)
		{
			InitializeComponent();

			try
			{
				this.rtbInformation.LoadFile(rtfFile, RichTextBoxStreamType.RichText);
			}
			catch (Exception ex)
			{
				Program.Log.ErrorFormat("Unable to show the information file {0}: {1}", rtfFile, ex.Message);
				this.rtbInformation.Text = rtfFile;
			}

			this.btnOK.Visible = newsViewer;
			this.btnYes.Visible = !newsViewer;
			this.btnNo.Visible = !newsViewer;
			this.lblQuestion.Visible = !newsViewer;
			if (newsViewer)
			{
				this.AcceptButton = this.btnOK;
				this.CancelButton = this.btnOK;
				this.Text = caption ?? Resources.Information;
			}
			else
			{
				this.AcceptButton = this.btnYes;
				this.CancelButton = this.btnNo;
				this.lblQuestion.Text = Resources.AskForUpdate;
				this.Text = caption ?? Resources.Question;
			}
		}

		/// <summary>
		///Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region " Windows Form Designer generated code "

		/// <summary>
		///This call is required by the Windows Form Designer.
		/// </summary>
		private void InitializeComponent()
		{
			this.rtbInformation = new System.Windows.Forms.RichTextBox();
			this.lblQuestion = new System.Windows.Forms.Label();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			//rtbInformation (last in the tab order, so Enter reaches the buttons)
			//
			this.rtbInformation.Location = new System.Drawing.Point(12, 12);
			this.rtbInformation.Name = "rtbInformation";
			this.rtbInformation.ReadOnly = true;
			this.rtbInformation.Size = new System.Drawing.Size(576, 290);
			this.rtbInformation.TabIndex = 5;
			this.rtbInformation.Text = "";
			//
			//lblQuestion
			//
			this.lblQuestion.Location = new System.Drawing.Point(12, 308);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(576, 20);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "lblQuestion";
			//
			//btnYes
			//
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(206, 334);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(85, 29);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "&Yes";
			this.btnYes.UseVisualStyleBackColor = true;
			//
			//btnNo
			//
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(309, 334);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(85, 29);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "&No";
			this.btnNo.UseVisualStyleBackColor = true;
			//
			//btnOK
			//
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(258, 334);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(85, 29);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&Ok";
			this.btnOK.UseVisualStyleBackColor = true;
			//
			//frmInformation
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 375);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.lblQuestion);
			this.Controls.Add(this.rtbInformation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInformation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmInformation";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
