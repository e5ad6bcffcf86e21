/*
 * Computes, for each of 12 channel indices, a response curve in dB at 110 fixed frequency points
 * by adding up the magnitude responses of the biquad sections that belong to that channel under
 * the current preset. The public Refresh methods only check the preset and enqueue an entry
 * carrying this calculator. A thread started in the constructor dequeues entries and runs
 * ExecuteCalculation on each. The Execution methods first update the coefficient sets, then
 * recompute absorptions, writing each value under a lock on the absorption array, and notify the
 * registered handler once per finished channel. No refresh has any effect until SetPreset has been
 * given a defined preset.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Braletra.Core.DataStructs.Base;
using Braletra.Core.Helper;
using Braletra.Six2Eight.DataExchangeHelper;
using Braletra.Six2Eight.Helper;
using Braletra.Six2Eight.Interfaces;

namespace Braletra.Six2Eight.ChartCalculation
{
	public class ChartCalculator 
	{
		/// <summary>
		/// Holds 207 EQ sets at indices 0 to 206, followed by 120 Filter sets at indices 207 to
		/// 326.
		/// </summary>
		const int _filterCount = 327;
		/// <summary>
		/// Static so that GetFrequenceCount can return it without an instance.
		/// </summary>
		static int _frequenceCount = 110;
		private FilterCoefficients[] _filterCoefficients;
		/// <summary>
		/// Indexed by 0-based channel index (0 to 11) and frequency point; the array itself is the
		/// lock taken for every Absorption write.
		/// </summary>
		private Frequence2Absorption[,] _absorption;
		/// <summary>
		/// While this is Undefined, every refresh request logs a fatal message and enqueues
		/// nothing.
		/// </summary>
		private PresetDefinition _preset = PresetDefinition.Undefined;
		private ChannelHasChanged _channelDataChanged = null;
		private ConcurrentQueue<ChartCalculationQueueEntryBase> _calculationQueue;
		private Thread _calculationThread;
		/// <summary>
		/// StopCalculation sets this flag and the worker clears it when it exits, which is the
		/// signal StopCalculation waits for.
		/// </summary>
		private volatile bool _stopThread = false;

		public delegate void ChannelHasChanged(int channelNumber);

		public ChartCalculator ()
		{
			_filterCoefficients = new FilterCoefficients[_filterCount];
			_absorption = new Frequence2Absorption[12, _frequenceCount];
			_calculationQueue = new ConcurrentQueue<ChartCalculationQueueEntryBase>();

			for(int i = 0; i < _filterCount; i++)
				_filterCoefficients [i] = new FilterCoefficients ();
			// The grid has four bands: x=0..17 gives 10 to 95 in steps of 5, x=18..53 gives 100 to
			// 975 in steps of 25, x=54..89 gives 1000 to 9750 in steps of 250, and x=90..109 gives
			// 10000 to 19500 in steps of 500. Example: x=20 gives (20-18)*25+100=150.
			int stepWidth = 0;
			int start = 0;
			int startVal = 0;
			for (int chan = 0; chan < 12; chan++)
			{
				for (int x = 0; x < _frequenceCount; x++) 
				{
					if (x < 18) 
					{
						stepWidth = 5;
						start = 10;
						startVal = 0;
					}
					if (x >= 18 && x < 54) 
					{
						stepWidth = 25;
						start = 100;
						startVal = 18;
					}
					if (x >= 54 && x < 90) 
					{
						stepWidth = 250;
						start = 1000;
						startVal = 54;
					}
					if (x >= 90 && x < 110) 
					{
						stepWidth = 500;
						start = 10000;
						startVal = 90;
					}

					_absorption [chan, x] = new Frequence2Absorption ((x - startVal) * stepWidth + start);
				}
			}
			
			// The thread is not marked as background, so it keeps running until StopCalculation is
			// called.
			_calculationThread = new Thread(CalculationWorker);
			_calculationThread.Start();
		}

		public void SetPreset(PresetDefinition preset)
		{
			SetPreset(preset, false);
		}

		/// <summary>
		/// An unchanged preset is skipped unless forced, and Undefined is ignored, so the previous
		/// preset stays in place.
		/// </summary>
		public void SetPreset(PresetDefinition preset, bool forceRecalculation)
		{
			if ((_preset != preset || forceRecalculation) && preset != PresetDefinition.Undefined)
			{
				_preset = preset;
				RefreshAllFilters();
			}
		}

		/// <summary>
		/// Blocks the caller, polling every 200 ms, until the worker resets the flag on exit or
		/// has already ended.
		/// </summary>
		public void StopCalculation()
		{
			_stopThread = true;
			while (_stopThread && _calculationThread.IsAlive)
			{
				Thread.Sleep(200);
			}
		}

		/// <summary>
		/// Unregistering does nothing when no handler is set.
		/// </summary>
		public void RegisterDataChangedHandler(ChannelHasChanged handler, bool unregister)
		{
			if (unregister)
			{
				if (_channelDataChanged != null)
					_channelDataChanged -= handler;
			}
			else
				_channelDataChanged += handler;
		}

		public static int GetFrequenceCount()
		{
			return _frequenceCount;
		}
		/// <summary>
		/// filterNumber is 1-based within its type and is mapped into the shared array: EQ 1 goes
		/// to index 0 and Filter 1 goes to index 207, so Filter 5 gives 5+207-1=211.
		/// </summary>
		public void ReCalculateCoefficients(int filterNumber, FILTERTYPE filtertype)
		{
			int additionalFilters = 0;
			if (filtertype == FILTERTYPE.Filter)
				additionalFilters = 207;
			FilterHelper fh = new FilterHelper(_preset, filterNumber, filtertype);
			BiQuadCalculator biQCalc = new BiQuadCalculator(Program.LogBiQ, DataExchanger.GetSampleFrequence());
			DataSingleBiQuad data = fh.GetData ();
			Program.LogChart.DebugFormat (
				"Calculating Coefficients for filter number {6}: type={0}, enabled={1}, frequence={2}, slewRate={3}, q={4}, gain={5}", 
				data.filterType.ToString (), data.enabled.ToString (), data.iFrequence.ToString (), 
				data.slewRate.ToString (), data.dQ.ToString (), data.fGain.ToString (), filterNumber.ToString ());
			// A disabled section gets all-zero coefficients, which makes its magnitude 0 in
			// CalculateAbsorption, so it adds nothing to the sum.
			if (data.enabled)
			{
				_filterCoefficients [filterNumber + additionalFilters - 1].SetValuesFromArray (
					biQCalc.CalculateCoefficients (
						FilterHelper.ConvertFilterTypes (data.filterType, data.slewRate),
						data.fGain,
						data.iFrequence,
						data.dQ)
				);
			}
			else
				_filterCoefficients [filterNumber + additionalFilters - 1].SetDisabledValues ();
		}

		public void RefreshAllFilters()
		{
			if (_preset == PresetDefinition.Undefined)
			{
				Program.LogChart.Fatal ("RefreshAllFilters(): Preset has not been set which makes the calculation of the chart diagram impossible!");
				return;
			}
			Program.LogChart.DebugFormat ("Adding new queue entry for Calculation for all filters at {0}", DateTime.Now.ToString ());
			_calculationQueue.Enqueue (new ChartCalculationQueueEntryAllFilters (this));
			
		}

		/// <summary>
		/// Coefficients for all 327 sections are recalculated before any absorption, because each
		/// channel's sum reads every section in that channel.
		/// </summary>
		public void RefreshAllFiltersExecution()
		{
			Program.LogChart.InfoFormat ("Start of Calculation for all filters at {0}", DateTime.Now.ToString ());
			for (int i = 1; i <= 207; i++)
				ReCalculateCoefficients (i, FILTERTYPE.EQ);
			for (int i = 1; i <= 120; i++)
				ReCalculateCoefficients (i, FILTERTYPE.Filter);

			double absorptionLocal = 0;
			for(int chan = 0; chan < 12; chan++)
			{
				for(int i = 0; i < _frequenceCount; i++)
				{	
					// The slow calculation runs outside the lock; only the assignment is locked.
					absorptionLocal = CalculateAbsorption (chan, _absorption [chan, i].Frequence);
					lock (_absorption) {
						_absorption [chan, i].Absorption = absorptionLocal;
					}
				}
				DataChanged (chan);
			}
			Program.LogChart.InfoFormat ("End of Calculation for all filters at {0}", DateTime.Now.ToString ());
		}
		/// <summary>
		/// Here channelNumber is a 0-based channel index, used directly on the absorption array.
		/// </summary>
		public void RefreshChannel4GainChange(int channelNumber)
		{
			if (_preset == PresetDefinition.Undefined)
			{
				Program.LogChart.Fatal ("RefreshChannel4GainChange(): Preset has not been set which makes the calculation of the chart diagram impossible!");
				return;
			}
			Program.LogChart.DebugFormat ("Adding new queue entry for gain change calcluation for channel {0}", channelNumber);
			_calculationQueue.Enqueue (new ChartCalculationQueueEntryGainChange (this, channelNumber));
		}

		/// <summary>
		/// Only absorptions are recomputed, since the gain level enters in CalculateAbsorption and
		/// not in the coefficients.
		/// </summary>
		public void RefreshChannel4GainChangeExecution(int channelNumber)
		{
			Program.LogChart.InfoFormat ("Starting calculation for gain change on channel {0}", channelNumber);
			double absorptionLocal = 0;
			for (int i = 0; i < _frequenceCount; i++) 
			{
				absorptionLocal = CalculateAbsorption (channelNumber, _absorption [channelNumber, i].Frequence);
				lock (_absorption) {
					_absorption [channelNumber, i].Absorption = absorptionLocal;
				}
			}
			DataChanged (channelNumber);
		}

		public void RefreshSingleFilter(int filterNumber, FILTERTYPE filtertype)
		{
			if (_preset == PresetDefinition.Undefined)
			{
				Program.LogChart.Fatal ("RefreshChannel4GainChange(): Preset has not been set which makes the calculation of the chart diagram impossible!");
				return;
			}
			Program.LogChart.DebugFormat ("Enqueing refreshing single filter for component {0}", filterNumber.ToString ());
			_calculationQueue.Enqueue (new ChartCalculationQueueEntryFilterChange (this, filterNumber, filtertype));
		}
		public void RefreshSingleFilterExecution(int filterNumber, FILTERTYPE filtertype)
		{
			Program.LogChart.InfoFormat ("Refreshing single filter for component {0}", filterNumber.ToString ());
			ReCalculateCoefficients (filterNumber, filtertype);
			double absorptionLocal = 0;

			// An EQ input component can affect all 12 channels, so every channel is recomputed.
			if (filtertype == FILTERTYPE.EQ && FilterHelper.IsEQInput (filterNumber))
			{
				absorptionLocal = 0;
				for (int chan = 0; chan < 12; chan++) 
				{
					for (int i = 0; i < _frequenceCount; i++) 
					{
						absorptionLocal = CalculateAbsorption (chan, _absorption [chan, i].Frequence);
						lock (_absorption) 
						{
							_absorption [chan, i].Absorption = absorptionLocal;
						}
					}
					DataChanged (chan);
				}
				return;
			}
			// The returned channels are 1-based numbers, hence the i - 1 below.
			int[] channels = FilterHelper.GetChannelNumberbyComponentNumber (filterNumber, filtertype, _preset);
			foreach (int i in channels) 
			{
				for(int j = 0; j < _frequenceCount; j++)
				{
					absorptionLocal = CalculateAbsorption (i - 1, _absorption [i - 1, j].Frequence);
					lock (_absorption) {
						_absorption [i - 1, j].Absorption = absorptionLocal;
					}
				}
				DataChanged (i - 1);
			}
		}

		/// <summary>
		/// Converts the channel number to an index, and index selects the frequency point 0 to 109.
		/// The returned object is shared, so its Absorption can change while a calculation runs.
		/// </summary>
		public Frequence2Absorption GetFilterAbsorption(int channelNumber, int index)
		{
			return _absorption[HelpersMisc.GetChannelIndexByNumber (channelNumber), index];
		}

		private void CalculationWorker() 
		{
			bool clearAll = false;
			try
			{
				while (!_stopThread)
				{
					// When the queue is empty, the worker sleeps 200 ms before checking again.
					if (_calculationQueue.Count > 0)
					{ 
						// When more than 50 entries are waiting, the dequeued entry is not
						// executed. Instead the queue is emptied and a single full refresh is
						// enqueued through Program._charCalculator. Example: with 60 entries
						// queued, all 60 are dropped and replaced by one all-filters entry.
						if (_calculationQueue.Count > 50)
						{
							clearAll = true;
						}
						ChartCalculationQueueEntryBase item = null;
						if (_calculationQueue.TryDequeue(out item))
						{ 
							if (!clearAll)
							{
								// A failed calculation is logged and the worker goes on with the
								// next entry.
								try
								{
									item.ExecuteCalculation();
								}
								catch (Exception e)
								{
									Program.LogChart.ErrorFormat("Failed during chart calculation with error {0}", e.Message);
								}
							}
							else
							{
								ClearAllEntries();
							}
						}

						if (clearAll)
						{
							clearAll = false;
							Program._charCalculator.RefreshAllFilters();
						}
					}
					else
						Thread.Sleep(200);
				}
			}
			catch (Exception e)
			{
				// Any exception outside a calculation ends the worker, and later queue entries are
				// never processed.
				Program.LogChart.ErrorFormat("Failed during chart calculation with error {0}", e.Message);
			}
			// Reached after both a normal exit and an exception, releasing the wait loop in
			// StopCalculation.
			_stopThread = false;
		}

		/// <summary>
		/// Entries that other threads enqueue while the queue is draining may also be removed.
		/// </summary>
		private void ClearAllEntries()
		{
			ChartCalculationQueueEntryBase item = null;
			while (_calculationQueue.Count > 0)
			{
				_calculationQueue.TryDequeue(out item);
			}
		}

		/// <summary>
		/// Takes a 0-based index and passes the handler the channel number from HelpersMisc; the
		/// handler runs on the thread doing the calculation.
		/// </summary>
		private void DataChanged(int channelNumber)
		{
			// The UI thread may unregister the last handler at any time, so one copy is tested and
			// called.
			ChannelHasChanged handler = _channelDataChanged;
			if (handler != null)
				handler (HelpersMisc.GetChannelNumberbyIndex (channelNumber));
		}

		/// <summary>
		/// For each of the 327 components that IsComponentNumberInChannel places in this channel
		/// (both passed 1-based), evaluates H = (B0 + B1 z^-1 + B2 z^-2) / (1 - A1 z^-1 - A2 z^-2)
		/// at z^-1 = e^(j w0), converts its magnitude to dB and adds it. Adding dB values matches
		/// multiplying the magnitudes of cascaded sections.
		/// </summary>
		private double CalculateAbsorption(int channelNumber, int frequence)
		{
			if (_preset == PresetDefinition.Undefined)
			{
				Program.LogChart.Fatal ("Preset has not been set which makes the calculation of the chart diagram impossible!");
				return 0;
			}
			Program.LogChart.InfoFormat ("Calculating Absorption for preset {2}, channel {0} and frequence {1}", 
				channelNumber.ToString (), frequence.ToString (), _preset.ToString ());
			double absorptionSum = 0;
			FilterCoefficients p = null;
			for (int i = 0; i < _filterCount; i++) 
			{
				if (FilterHelper.IsComponentNumberInChannel (i + 1, channelNumber + 1, _preset))
				{
					double localAbsorption = 0;
					p = _filterCoefficients [i];				
					// w0 is the negative normalized angular frequency, so Rz + jLz is z^-1 and Rn
					// + jLn is its square. Example: a frequence of 1000 with a sample frequence of
					// 48000 gives w0 ≈ -0.1309.
					double w0 = -2 * Math.PI * ((double)frequence / DataExchanger.GetSampleFrequence ());
					double w1 = 2 * w0;
					double Rz = Math.Cos (w0);
					double Rn = Math.Cos (w1);
					double Lz = Math.Sin (w0);
					double Ln = Math.Sin (w1);
					double zaehlerR = p.B0 + p.B1 * Rz + p.B2 * Rn;
					double nennerR = 1 - p.A1 * Rz - p.A2 * Rn;
					double zaehlerI = p.B1 * Lz + p.B2 * Ln;
					double nennerI = -p.A1 * Lz - p.A2 * Ln;
					// Complex division: (a + jb)/(c + jd) = ((ac + bd) + j(bc - ad)) / (c² + d²),
					// where the numerator is a + jb and the denominator is c + jd.
					double fractionR = (zaehlerR * nennerR + zaehlerI * nennerI) / (Math.Pow (nennerR, 2) + Math.Pow (nennerI, 2));
					double fractionI = (zaehlerI * nennerR - zaehlerR * nennerI) / (Math.Pow (nennerR, 2) + Math.Pow (nennerI, 2));
					double Hn = Math.Sqrt (Math.Pow (fractionR, 2) + Math.Pow (fractionI, 2));
					// A zero magnitude would give negative infinity in dB, so it is skipped;
					// disabled sections are the case where this happens.
					if (Hn != 0) {
						// Example: Hn=2 gives about +6.02 and Hn=0.5 gives about -6.02.
						localAbsorption = 20.0 * Math.Log10 (Hn);
						absorptionSum += localAbsorption;
					} else
						localAbsorption = 0;
					Program.LogChart.DebugFormat (
						"Calculation details: A1={0} A2={1} B0={2} B1={3} B2={4} w0={5} w1={6} Rz={7} Rn={8} Lz={9} Ln={10} fractionR={11} fractionI={12} Hn={13} absorptionLocal={14} absorptionSum={15}", 
						p.A1.ToString (), p.A2.ToString (), p.B0.ToString (), p.B1.ToString (), p.B2.ToString (), w0.ToString (), w1.ToString (), 
						zaehlerR.ToString (), nennerR.ToString (), zaehlerI.ToString (), nennerI.ToString (), fractionR.ToString (), 
						fractionI.ToString (), Hn.ToString (), localAbsorption.ToString (), absorptionSum.ToString ());
				}
			}
			// Half the channel's gain level for the preset is subtracted, so a level of 12 lowers
			// every point by 6.
			absorptionSum -= Program._dataSettingsOverview [(int)_preset].gainLevel.GetValue (channelNumber) / 2.0;

			// A fixed 6.0 is added to every point only in Mode8to12AS.
			if (Program.GetRunningMode () == RunningMode.Mode8to12AS)
				absorptionSum += 6.0;

			return absorptionSum;
		}
	}
}
