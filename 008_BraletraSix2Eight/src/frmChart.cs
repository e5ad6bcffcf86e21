using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Braletra.Six2Eight.ChartCalculation;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Localization;

namespace Braletra.Six2Eight.Modal_Forms
{
	/// <summary>
	/// Shows the calculated frequency response of every output channel, in dB over a logarithmic
	/// 10 Hz to 20 kHz axis, from Program._charCalculator. While shown it is registered with the
	/// calculator and redraws a channel whenever the calculator reports it changed. frmMain creates
	/// it once and shows it again from a new thread each time, so every ShowDialog gives up the
	/// window handle on the thread that made it.
	/// The curves are drawn with GDI+ here: Mono's Charting.Chart paints nothing but its
	/// PrePaint/PostPaint events.
	/// </summary>
	public class frmChart : System.Windows.Forms.Form
	{
		#region Private members

		private const int _minFrequence = 10;
		private const int _maxFrequence = 20000;
		private const int _marginLeft = 50;
		private const int _marginTop = 20;
		private const int _marginBottom = 30;
		private const int _legendWidth = 90;

		private static readonly Color[] _channelColors =
		{
			Color.Red, Color.Blue, Color.Green, Color.Orange, Color.Purple, Color.Brown,
			Color.DeepPink, Color.Teal, Color.Olive, Color.Navy, Color.DarkGray, Color.Black
		};

		/// <summary>
		/// Grid frequences of each channel, as the calculator holds them. Rows are channel numbers.
		/// </summary>
		private int[][] _frequences;

		/// <summary>
		/// dB values of each channel at the grid frequences.
		/// </summary>
		private double[][] _absorptions;

		private ChartCalculator.ChannelHasChanged _channelChangedHandler;

		#endregion Private members

		public frmChart()
		{
			_channelChangedHandler = new ChartCalculator.ChannelHasChanged(this.ChannelHasChanged);

			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new System.Drawing.Size(900, 500);
			this.MinimumSize = new System.Drawing.Size(400, 250);
			this.DoubleBuffered = true;
			this.ResizeRedraw = true;
			this.Name = "frmChart";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources.ResourceManager.GetString("btnChart") ?? "Chart";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the chart modally with the current curves and follows the calculator until the
		/// window is closed. The handle is destroyed before returning, on the thread that created
		/// it, so the next call from another thread creates a new one.
		/// </summary>
		public new DialogResult ShowDialog()
		{
			Program._charCalculator.RegisterDataChangedHandler(_channelChangedHandler, false);
			try
			{
				for (int channel = 0; channel < HelpersMisc.GetChannelCount(); channel++)
				{
					ReadChannel(channel);
				}

				return base.ShowDialog();
			}
			finally
			{
				Program._charCalculator.RegisterDataChangedHandler(_channelChangedHandler, true);
				this.DestroyHandle();
			}
		}

		/// <summary>
		/// Called by the calculator's worker thread; the channel is redrawn on the UI thread. A
		/// window that is closing may lose its handle in between: the change is then dropped, as
		/// an exception here would end the calculator's worker.
		/// </summary>
		private void ChannelHasChanged(int channelNumber)
		{
			try
			{
				if (this.IsHandleCreated && !this.IsDisposed)
				{
					this.BeginInvoke(new Action<int>(this.RedrawChannel), channelNumber);
				}
			}
			catch (InvalidOperationException ex)
			{
				Program.LogChart.DebugFormat("Chart window closed while channel {0} changed: {1}", channelNumber, ex.Message);
			}
		}

		private void RedrawChannel(int channelNumber)
		{
			if (channelNumber < HelpersMisc.GetChannelCount())
			{
				ReadChannel(channelNumber);
				this.Invalidate();
			}
		}

		/// <summary>
		/// Copies the calculator's current values of one channel (0-based channel number as the
		/// calculator reports it).
		/// </summary>
		private void ReadChannel(int channelNumber)
		{
			int count = ChartCalculator.GetFrequenceCount();
			if (_frequences == null)
			{
				_frequences = new int[12][];
				_absorptions = new double[12][];
			}

			int[] frequences = new int[count];
			double[] absorptions = new double[count];
			for (int index = 0; index < count; index++)
			{
				Frequence2Absorption value = Program._charCalculator.GetFilterAbsorption(channelNumber, index);
				frequences[index] = value.Frequence;
				absorptions[index] = value.Absorption;
			}

			_frequences[channelNumber] = frequences;
			_absorptions[channelNumber] = absorptions;
		}

		#region Drawing

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_absorptions == null)
			{
				return;
			}

			Graphics g = e.Graphics;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			Rectangle plot = new Rectangle(_marginLeft, _marginTop,
				this.ClientSize.Width - _marginLeft - _legendWidth, this.ClientSize.Height - _marginTop - _marginBottom);
			if (plot.Width < 10 || plot.Height < 10)
			{
				return;
			}

			int channelCount = HelpersMisc.GetChannelCount();

			// The dB range covers all curves in 10 dB steps, at least -20..+20 and at most down
			// to -60.
			double minDB = -20;
			double maxDB = 20;
			for (int channel = 0; channel < channelCount; channel++)
			{
				if (_absorptions[channel] == null)
				{
					continue;
				}
				foreach (double value in _absorptions[channel])
				{
					if (double.IsNaN(value) || double.IsInfinity(value))
					{
						continue;
					}
					minDB = Math.Min(minDB, Math.Floor(value / 10.0) * 10.0);
					maxDB = Math.Max(maxDB, Math.Ceiling(value / 10.0) * 10.0);
				}
			}
			minDB = Math.Max(minDB, -60);

			using (Pen gridPen = new Pen(Color.LightGray))
			using (Brush textBrush = new SolidBrush(Color.Black))
			{
				// horizontal lines every 10 dB
				for (double db = minDB; db <= maxDB; db += 10)
				{
					float y = DB2Y(db, minDB, maxDB, plot);
					g.DrawLine(gridPen, plot.Left, y, plot.Right, y);
					g.DrawString(db.ToString("0") + " dB", this.Font, textBrush, 2, y - 6);
				}

				// vertical lines at 1, 2 and 5 of each decade
				for (int decade = _minFrequence; decade < _maxFrequence; decade *= 10)
				{
					foreach (int factor in new int[] { 1, 2, 5 })
					{
						int frequence = decade * factor;
						if (frequence > _maxFrequence)
						{
							break;
						}
						float x = Frequence2X(frequence, plot);
						g.DrawLine(gridPen, x, plot.Top, x, plot.Bottom);
						string text = frequence >= 1000 ? (frequence / 1000).ToString() + "k" : frequence.ToString();
						g.DrawString(text, this.Font, textBrush, x - 8, plot.Bottom + 4);
					}
				}
				g.DrawRectangle(Pens.Black, plot);

				g.SetClip(plot);
				for (int channel = 0; channel < channelCount; channel++)
				{
					if (_absorptions[channel] == null)
					{
						continue;
					}
					PointF[] points = new PointF[_absorptions[channel].Length];
					for (int index = 0; index < points.Length; index++)
					{
						points[index] = new PointF(Frequence2X(_frequences[channel][index], plot), DB2Y(_absorptions[channel][index], minDB, maxDB, plot));
					}
					using (Pen curvePen = new Pen(_channelColors[channel % _channelColors.Length], 2))
					{
						g.DrawLines(curvePen, points);
					}
				}
				g.ResetClip();

				// legend
				for (int channel = 0; channel < channelCount; channel++)
				{
					int y = plot.Top + channel * 18;
					using (Brush channelBrush = new SolidBrush(_channelColors[channel % _channelColors.Length]))
					{
						g.FillRectangle(channelBrush, plot.Right + 10, y + 4, 16, 6);
					}
					g.DrawString(string.Format(Resources.ChannelNumberShort, channel + 1), this.Font, textBrush, plot.Right + 30, y);
				}
			}
		}

		private static float Frequence2X(int frequence, Rectangle plot)
		{
			double position = Math.Log10((double)frequence / _minFrequence) / Math.Log10((double)_maxFrequence / _minFrequence);
			return (float)(plot.Left + position * plot.Width);
		}

		private static float DB2Y(double db, double minDB, double maxDB, Rectangle plot)
		{
			return (float)(plot.Bottom - (db - minDB) / (maxDB - minDB) * plot.Height);
		}

		#endregion Drawing
	}
}
