using System;
using System.Windows.Forms;

namespace Braletra.Six2Eight
{
	/// <summary>
	/// Progress dialog of the data-exchange workers. SetMessageText, SetProgress,
	/// SetMaxProgressLevel and HandleEndSignal are handed to a worker as delegates and run on the
	/// worker thread; they only store the state and post an update to the UI thread. ShowIt stays
	/// modal until the end signal and returns OK for 0, No for 1 and Retry for 2. An end signal
	/// that arrives before ShowIt is kept, so ShowIt then returns at once.
	/// </summary>
	public class frmStatus : System.Windows.Forms.Form
	{
		/// <summary>
		///Required Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Timer timerClose;

		private readonly object _lock = new object();
		private Form _owner;
		private string _doneText;
		private string _messageText = string.Empty;
		private int _progress = 0;
		private int _maxProgress = 100;
		/// <summary>
		/// -1 until the worker signals its end.
		/// </summary>
		private int _endSignal = -1;
		private bool _closing = false;

		public frmStatus(Form owner, string doneText)
		{
			_owner = owner;
			_doneText = doneText;

			InitializeComponent();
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
			this.components = new System.ComponentModel.Container();
			this.lblMessage = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.timerClose = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			//
			//lblMessage
			//
			this.lblMessage.Location = new System.Drawing.Point(12, 9);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(376, 40);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "";
			//
			//progressBar
			//
			this.progressBar.Location = new System.Drawing.Point(12, 56);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(376, 23);
			this.progressBar.TabIndex = 1;
			//
			//timerClose
			//
			this.timerClose.Interval = 500;
			this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
			//
			//frmStatus
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(400, 91);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmStatus";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "";
			this.ResumeLayout(false);
		}
		#endregion

		#region Worker callbacks

		public void SetMessageText(string text)
		{
			lock (_lock)
			{
				_messageText = text;
			}
			PostStateUpdate();
		}

		/// <summary>
		/// Absolute position. The push announces fewer steps than it makes, so the shown value is
		/// clamped to the maximum.
		/// </summary>
		public void SetProgress(int progress)
		{
			lock (_lock)
			{
				_progress = progress;
			}
			PostStateUpdate();
		}

		public void SetMaxProgressLevel(int maxProgress)
		{
			lock (_lock)
			{
				_maxProgress = maxProgress;
			}
			PostStateUpdate();
		}

		/// <summary>
		/// 0 done, 1 failed, 2 corrupt data received.
		/// </summary>
		public void HandleEndSignal(int result)
		{
			lock (_lock)
			{
				_endSignal = result;
			}
			PostStateUpdate();
		}

		#endregion

		/// <summary>
		/// Shows the dialog modal until the worker's end signal and maps the signal to the result.
		/// </summary>
		public DialogResult ShowIt()
		{
			lock (_lock)
			{
				if (_endSignal != -1)
				{
					return GetResult(_endSignal);
				}
			}

			this.ShowDialog(_owner);

			lock (_lock)
			{
				return GetResult(_endSignal);
			}
		}

		private static DialogResult GetResult(int endSignal)
		{
			switch (endSignal)
			{
				case 0:
					return DialogResult.OK;
				case 2:
					return DialogResult.Retry;
				default:
					return DialogResult.No;
			}
		}

		/// <summary>
		/// Runs on the worker thread. Before the window exists nothing is posted; OnShown then
		/// shows the stored state.
		/// </summary>
		private void PostStateUpdate()
		{
			if (!this.IsHandleCreated)
			{
				return;
			}
			try
			{
				this.BeginInvoke(new MethodInvoker(this.ShowState));
			}
			catch (InvalidOperationException)
			{
				// The window has been closed meanwhile.
			}
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ShowState();
		}

		/// <summary>
		/// UI thread: shows the stored text and progress; after the end signal the done text is
		/// shown for a moment before the dialog closes.
		/// </summary>
		private void ShowState()
		{
			string messageText;
			int progress;
			int maxProgress;
			int endSignal;

			lock (_lock)
			{
				messageText = _messageText;
				progress = _progress;
				maxProgress = _maxProgress;
				endSignal = _endSignal;
			}

			if (_closing || this.IsDisposed)
			{
				return;
			}

			this.progressBar.Maximum = maxProgress;
			this.progressBar.Value = Math.Max(this.progressBar.Minimum, Math.Min(progress, maxProgress));
			this.lblMessage.Text = messageText;

			if (endSignal != -1)
			{
				_closing = true;
				if (endSignal == 0)
				{
					this.progressBar.Value = maxProgress;
					this.lblMessage.Text = _doneText;
				}
				this.timerClose.Start();
			}
		}

		private void timerClose_Tick(object sender, EventArgs e)
		{
			this.timerClose.Stop();
			this.Close();
		}
	}
}
