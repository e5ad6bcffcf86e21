/*
 * Opens a terminal dialog to the device. On load it asks DataExchanger for the debug session. If
 * it gets the session it shows the port; otherwise it shows a not-connected line and disables
 * input. Typed text, with CR added if the box is checked, is echoed with "> " and sent raw.
 * Replies arrive on another thread, are moved to the UI thread through BeginInvoke and are shown
 * with "< ". Both directions pass through MakeVisible. _sessionActive records whether Load got the
 * session, so FormClosed releases only a session it obtained.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Raw terminal to the device (Alt+U). While the dialog is open the debug session of the
	/// DataExchanger is active: typed text is written to the port unframed and everything the
	/// device answers is shown, control characters as &lt;XX&gt;. Without a connected device
	/// nothing can be sent.
	/// </summary>
	public class frmTerminal : Form
	{
		#region Members
		private TextBox txtOutput;
		private TextBox txtInput;
		private CheckBox chkAppendCR;
		private Button btnSend;
		private Button btnClose;
		/// <summary>
		/// True while this dialog holds the debug session.
		/// </summary>
		private bool _sessionActive = false;
		#endregion

		#region Constructor
		public frmTerminal()
		{
			InitializeComponent();
		}
		#endregion

		#region Private Methods
		private void InitializeComponent()
		{
			this.txtOutput = new TextBox();
			this.txtInput = new TextBox();
			this.chkAppendCR = new CheckBox();
			this.btnSend = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.txtOutput.Multiline = true;
			this.txtOutput.ReadOnly = true;
			this.txtOutput.ScrollBars = ScrollBars.Vertical;
			this.txtOutput.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtOutput.Location = new Point(12, 12);
			this.txtOutput.Size = new Size(560, 300);
			this.txtOutput.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.TabStop = false;

			this.txtInput.Font = new Font(FontFamily.GenericMonospace, 9F);
			this.txtInput.Location = new Point(12, 322);
			this.txtInput.Size = new Size(340, 22);
			this.txtInput.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtInput.Name = "txtInput";
			this.txtInput.TabIndex = 0;

			this.chkAppendCR.Text = "CR";
			this.chkAppendCR.Checked = true;
			this.chkAppendCR.Location = new Point(360, 322);
			this.chkAppendCR.Size = new Size(50, 24);
			this.chkAppendCR.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.chkAppendCR.Name = "chkAppendCR";
			this.chkAppendCR.TabIndex = 1;

			this.btnSend.Text = "Send";
			this.btnSend.Location = new Point(416, 320);
			this.btnSend.Size = new Size(75, 26);
			this.btnSend.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSend.Name = "btnSend";
			this.btnSend.TabIndex = 2;
			this.btnSend.Click += new EventHandler(btnSend_Click);

			this.btnClose.Text = "Close";
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(497, 320);
			this.btnClose.Size = new Size(75, 26);
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 3;

			this.AcceptButton = this.btnSend;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(584, 358);
			this.Controls.Add(this.txtOutput);
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.chkAppendCR);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Name = "frmTerminal";
			this.Text = "Terminal";
			this.Load += new EventHandler(frmTerminal_Load);
			this.FormClosed += new FormClosedEventHandler(frmTerminal_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Called on the port's receive thread; the text is shown on the UI thread.
		/// </summary>
		private void ReceivedMessageFromDevice(string text)
		{
			// A reply can arrive before the handle exists or after the dialog is disposed.
			// BeginInvoke needs a live handle, so such text is dropped here.
			if (this.IsDisposed || !this.IsHandleCreated)
				return;

			try
			{
				// BeginInvoke queues AppendLine on the UI thread without waiting, so the receive
				// thread never blocks on the form. The hex conversion is still done here on the
				// receiving thread.
				this.BeginInvoke(new Action<string>(AppendLine), "< " + MakeVisible(text));
			}
			catch (InvalidOperationException)
			{
				// the dialog was closed meanwhile
			}
		}

		private void AppendLine(string line)
		{
			txtOutput.AppendText(line + Environment.NewLine);
		}

		/// <summary>
		/// Control characters and bytes the ASCII decoding could not map become &lt;XX&gt;.
		/// </summary>
		private static string MakeVisible(string text)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				// Printable ASCII 0x20 to 0x7E is kept. A carriage return (0x0D) becomes <0D> and
				// DEL (0x7F) becomes <7F>.
				if (c < 0x20 || c >= 0x7F)
					sb.AppendFormat("<{0:X2}>", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		#endregion

		#region Event Handlers
		private void frmTerminal_Load(object sender, EventArgs e)
		{
			// The returned flag decides both the UI state below and whether FormClosed must call
			// DisableDebugSession later.
			_sessionActive = DataExchanger.EnableDebugSession(ReceivedMessageFromDevice);
			if (_sessionActive)
			{
				AppendLine(DataExchanger.GetComPort());
			}
			else
			{
				AppendLine(Resources.NotConnected);
				txtInput.Enabled = false;
				btnSend.Enabled = false;
			}
		}

		private void frmTerminal_FormClosed(object sender, FormClosedEventArgs e)
		{
			// If the session was refused at load, closing the dialog does not call
			// DisableDebugSession.
			if (_sessionActive)
			{
				DataExchanger.DisableDebugSession();
				_sessionActive = false;
			}
		}

		private void btnSend_Click(object sender, EventArgs e)
		{
			string text = txtInput.Text;
			// For example, "ID" with CR checked is sent as three characters and echoed as ">
			// ID<0D>".
			if (chkAppendCR.Checked)
				text += "\r";

			AppendLine("> " + MakeVisible(text));
			DataExchanger.SendRawData(text);
			txtInput.Clear();
			txtInput.Focus();
		}
		#endregion
	}
}
