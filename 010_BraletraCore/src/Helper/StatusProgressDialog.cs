using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Braletra.Core.Helper
{
    /// <summary>
    /// Small status window for a short device operation (e.g. a preset change). It runs on its own
    /// UI thread, so it is shown and closed even while the caller's thread waits; it advances by
    /// itself, shows the done text and closes. endEvent is always set when it ends.
    /// </summary>
    public class StatusProgressDialog
    {
        #region Constants

        /// <summary>
        /// time per progress step in milliseconds
        /// </summary>
        private const int StepInterval = 150;

        /// <summary>
        /// time the done text stays visible in milliseconds
        /// </summary>
        private const int DoneInterval = 300;

        #endregion Constants

        private readonly int _maxProgress;
        private readonly string _statusText;
        private readonly string _doneText;
        private readonly EventWaitHandle _endEvent;
        private readonly Rectangle _ownerBounds;

        public StatusProgressDialog(int maxProgress, string statusText, ref EventWaitHandle endEvent, Form owner, string doneText)
        {
            _maxProgress = Math.Max(1, maxProgress);
            _statusText = statusText ?? string.Empty;
            _doneText = doneText ?? string.Empty;
            _endEvent = endEvent;

            if (owner != null && !owner.IsDisposed)
                _ownerBounds = owner.Bounds;
        }

        /// <summary>
        /// shows the dialog on its own thread and returns at once
        /// </summary>
        public void Show()
        {
            Thread dialogThread = new Thread(RunDialog);
            dialogThread.IsBackground = true;
            dialogThread.SetApartmentState(ApartmentState.STA);
            dialogThread.Start();

            // The end does not wait for the dialog's message loop: under Mono a second thread's
            // loop is held up while the caller's thread runs a message filter and waits here.
            Thread endThread = new Thread(() =>
            {
                Thread.Sleep(_maxProgress * StepInterval + DoneInterval);
                if (_endEvent != null)
                    _endEvent.Set();
            });
            endThread.IsBackground = true;
            endThread.Start();
        }

        private void RunDialog()
        {
            try
            {
                using (Form dialog = CreateDialog())
                {
                    Application.Run(dialog);
                }
            }
            catch (Exception)
            {
                // no display or the window failed: the waiting caller must still go on
            }
            finally
            {
                if (_endEvent != null)
                    _endEvent.Set();
            }
        }

        private Form CreateDialog()
        {
            Form dialog = new Form();
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.ControlBox = false;
            dialog.ShowInTaskbar = false;
            dialog.TopMost = true;
            dialog.Text = _statusText;
            dialog.ClientSize = new Size(300, 90);

            Label label = new Label();
            label.Text = _statusText;
            label.SetBounds(10, 10, 280, 20);

            ProgressBar progress = new ProgressBar();
            progress.Maximum = _maxProgress;
            progress.SetBounds(10, 35, 280, 20);

            Button done = new Button();
            done.Text = _doneText;
            done.Enabled = false;
            done.SetBounds(110, 60, 80, 24);
            done.Click += (sender, e) => dialog.Close();

            dialog.Controls.Add(label);
            dialog.Controls.Add(progress);
            dialog.Controls.Add(done);

            if (!_ownerBounds.IsEmpty)
            {
                dialog.StartPosition = FormStartPosition.Manual;
                dialog.Location = new Point(_ownerBounds.X + (_ownerBounds.Width - dialog.Width) / 2,
                    _ownerBounds.Y + (_ownerBounds.Height - dialog.Height) / 2);
            }
            else
                dialog.StartPosition = FormStartPosition.CenterScreen;

            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = StepInterval;
            timer.Tick += (sender, e) =>
            {
                if (progress.Value < progress.Maximum)
                {
                    progress.Value++;
                    if (progress.Value == progress.Maximum)
                    {
                        label.Text = _doneText;
                        done.Enabled = true;
                        timer.Interval = DoneInterval;
                    }
                }
                else
                {
                    timer.Stop();
                    dialog.Close();
                }
            };
            dialog.FormClosed += (sender, e) => timer.Dispose();
            timer.Start();

            return dialog;
        }
    }
}
