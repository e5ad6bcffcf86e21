/*
 * Shows ten filters for each of the two channels of one channel pair, with left filters in the top
 * row, right filters in the bottom row and a coupling button per filter between them. Filter
 * values live in Program._dataSettingsOverview for the current preset; PopulateData reads the
 * controls into it, DePopulateData loads the controls from it and recouples every filter whose
 * left and right data are equal. Edits reach DataChanged through a callback, which stores the
 * value, sends it unless _initializing is set, refreshes the characteristic calculator and mirrors
 * left edits into a coupled right filter. ModifyCombination switches a filter between coupled and
 * separate.
 */
using Braletra.Six2Eight.DataExchangeHelper;
using System.Drawing;
using System.Windows.Forms;
using randz.CustomControls;
using Braletra.Core.CustomControls;
using Braletra.Core.UserControls.Base;
using Braletra.Six2Eight.Localization;
using Braletra.Core.DataStructs.Base;

namespace Braletra.Six2Eight.UserControls
{
	public partial class ParaEQ : CustomUserControl
	{
		#region Data members
		/// <summary>
		/// Sizes the three arrays and every loop; it matches the ten 10% columns after the 20-pixel
		/// label column in the designer layout.
		/// </summary>
		private const int _filterCount = 10;

		private TableLayoutPanel tableLayoutPanel;
		
        /// <summary>
        /// Row 0 of the table; index i sits in column i + 1.
        /// </summary>
        private SingleParaEQ[] _leftChannel;
		/// <summary>
		/// Row 2 of the table, same column scheme as the left channel.
		/// </summary>
		private SingleParaEQ[] _rightChannel;

		/// <summary>
		/// Row 1 of the table; each button carries its filter index and routes clicks to
		/// IndexedButtonClicked.
		/// </summary>
		private CustomIndexedButton[] _equalButtons;
		/// <summary>
		/// Index into ChannelPairSelection of the pair this control edits.
		/// </summary>
		private int _channelIndex;

		/// <summary>
		/// True during construction and DePopulateData; DataChanged then still stores values but
		/// sends nothing to DataExchanger.
		/// </summary>
		public bool _initializing { get; private set; }
		#endregion

		public ParaEQ(int channelIndex)
		{
			// Set before any child is built, so callbacks raised while controls are created or
			// filled send no data.
			_initializing = true;

			this._channelIndex = channelIndex;
			_leftChannel = new SingleParaEQ[_filterCount];
			_rightChannel = new SingleParaEQ[_filterCount];
			_equalButtons = new CustomIndexedButton[_filterCount];

			InitializeComponent();
			CreateChildComponents();

			_initializing = false;
		}

		#region Internal Interface
		public override void PopulateData()
		{
			for (int i = 0; i < _filterCount; i++)
			{
				// The left control writes straight into the stored left slot through the ref
				// argument.
				_leftChannel[i].GetData(ref Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[i]);
				// A coupled right filter is not read from its own control; the stored right slot
				// becomes a copy of the left one instead.
				if (_rightChannel[i].UsesLeftChannel())
				{
					Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[i].Copy(
					Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[i]);
				}
				else
				{
					_rightChannel[i].GetData(ref Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[i]);
				}
			}
		}

		public override void DePopulateData()
		{
			_initializing = true;

			for (int i = 0; i < _filterCount; i++)
			{
				// Uncouple first so the SetData calls below fill each control on its own before
				// coupling is decided again.
				_leftChannel[i].SetRightChannelControl(null);
				_rightChannel[i].SetCombinedFlag(false);

				_leftChannel[i].SetData(Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[i]);
				_rightChannel[i].SetData(Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[i]);

				if (Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[i].IsEqual(
					Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[i]))
				{
					// Equal stored data couples the filter silently with direction Left, so no
					// dialog is shown while loading.
					ModifyCombination(i, true, (int)Enums.PresetPairChannel.Left);
				}
				else
				{
					_rightChannel[i].SetCombinedFlag(false);
					_rightChannel[i].SetData(Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[i]);
				}
			}

			_initializing = false;
		}

		public override void LocalizeControls()
		{
			base.LocalizeControls();

			for (int i = 0; i < _equalButtons.Length; i++)
			{
				// The button names the action it offers: coupled filters show LeftUnEqualRight
				// (decouple), separate ones LeftEqualRight.
				if (_rightChannel[i].UsesLeftChannel())
				{
					_equalButtons[i].Text = Resources.LeftUnEqualRight;
				}
				else
				{
					_equalButtons[i].Text = Resources.LeftEqualRight;
				}
			}
		} 
		#endregion

		#region Private Implementation
		private void CreateChildComponents()
		{
			tableLayoutPanel.Controls.Add(CreateVerticalLabel(Resources.Left), 0, 0);
			tableLayoutPanel.Controls.Add(CreateVerticalLabel(Resources.Right), 0, 2);

			for (int i = 0; i < _filterCount; i++)
			{
				// left channel
				SingleParaEQ leftFilter = new SingleParaEQ(new SingleParaEQ.DataHasChangedOnExpertFilter(DataChanged), _channelIndex, 0, i);
				tableLayoutPanel.Controls.Add(leftFilter, i + 1, 0);
				_leftChannel[i] = leftFilter;

				// right channel
				SingleParaEQ rightFilter = new SingleParaEQ(new SingleParaEQ.DataHasChangedOnExpertFilter(DataChanged), _channelIndex, 1, i);
				tableLayoutPanel.Controls.Add(rightFilter, i + 1, 2);
				_rightChannel[i] = rightFilter;
				// Right filters start coupled, matching the LeftUnEqualRight text given to each
				// button.
				rightFilter.SetCombinedFlag(true);

				CustomIndexedButton button = new CustomIndexedButton(i, new ButtonClicked(IndexedButtonClicked));
				button.Text = Resources.LeftUnEqualRight;
				// Shrinks the button font to 80% of its default size, keeping the style.
				button.Font = new Font(button.Font.FontFamily, button.Font.Size * 0.8f, button.Font.Style);
				_equalButtons[i] = button;
				tableLayoutPanel.Controls.Add(button, i + 1, 1);
				button.Anchor = AnchorStyles.None;
			}
		}

		private void DataChanged(int channelPair, int pairIndex, int index)
		{
			SingleParaEQ[] aChannel = null;
			// Only pairIndex 0 (left) and 1 (right) select a row of controls.
			switch (pairIndex)
			{
				case 0:
					aChannel = _leftChannel;
					break;
				case 1:
					aChannel = _rightChannel;
					break;
			}
			#region Data
			// Uses the channelPair argument, not _channelIndex, to pick the stored slot.
			aChannel[index].GetData(
				ref Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[channelPair].PairChannels[pairIndex].filterList[index]);

			// send data
			if (!_initializing)
			{
				DataExchanger.SendSingleFilter(_presetDefinition, channelPair, pairIndex, index);
			}

			Program._charCalculator.RefreshSingleFilter(
				FilterHelper.GetComponentNumber4Filter(channelPair, pairIndex, index), FILTERTYPE.Filter);

			// A left change is mirrored into a coupled right filter: stored copy, control update,
			// send and recalculation for pair index 1.
			if ((pairIndex == 0) && _rightChannel[index].UsesLeftChannel())
			{
				Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[channelPair].PairChannels[1].filterList[index].Copy(
				Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[channelPair].PairChannels[pairIndex].filterList[index]);

				_rightChannel[index].SetData(
					Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[channelPair].PairChannels[1].filterList[index]);

				if (!_initializing) { DataExchanger.SendSingleFilter(_presetDefinition, channelPair, 1, index); }
				Program._charCalculator.RefreshSingleFilter(FilterHelper.GetComponentNumber4Filter(channelPair, 1, index), FILTERTYPE.Filter);
			}
			#endregion
		}

		private void IndexedButtonClicked(int index)
		{
			// Index -1 means all filters: the user is asked once and that answer is forced on all
			// ten.
			if (index != -1) // single mods
			{
				ModifyCombination(index);
			}
			else // all Mods
			{
				int direction = GetChannelForCombination();

				for (int i = 0; i < _filterCount; i++)
				{
					ModifyCombination(i, true, direction);
				}
			}
		}

		// runs full routine
		private void ModifyCombination(int index)
		{
			ModifyCombination(index, false, 0);
		}

		private void ModifyCombination(int index, bool runSilent, int forceDirection)
		{
			// In silent mode an already coupled filter is only relinked to its left control; its
			// data is left as it is.
			bool usesLeftChannel = _rightChannel[index].UsesLeftChannel();

			if (usesLeftChannel && runSilent)
			{
				_leftChannel[index].SetRightChannelControl(_rightChannel[index]);
			}
			else
			{
				DataSingleBiQuad single = new DataSingleBiQuad();

				if (usesLeftChannel)
				{
					#region unequalise channels
					// Decoupling gives the right control the left control's current values, so
					// both start equal but edit separately.
					_rightChannel[index].SetCombinedFlag(false);
					_leftChannel[index].SetRightChannelControl(null);

					_equalButtons[index].Text = Resources.LeftEqualRight;

					_leftChannel[index].GetData(ref single);
					_rightChannel[index].SetData(single);
					#endregion
				}
				else
				{
					int direction = -1;
					bool onL = false;
					bool onR = false;
					bool isEqual = false;

					_leftChannel[index].GetData(ref single);
					DataSingleBiQuad newSingle = new DataSingleBiQuad();
					newSingle.Copy(single);

					onL = single.enabled;

					_rightChannel[index].GetData(ref single);
					onR = single.enabled;

					isEqual = newSingle.IsEqual(single);

					// Both filters enabled with different data and not silent: the user picks
					// which side to keep.
					if (onL && onR && !runSilent && !isEqual)
					{
						#region channels are combined to equal with different on off
						direction = GetChannelForCombination();
						#endregion
					}
					else
					{
						// Order matters: Right overrides Left, and equal data overrides both.
						// Example: left on and right off gives Left; left off and right on gives
						// Right; both off gives Left; both on and equal gives Left.
						if (onL || (!onL && !onR))
						{
							direction = (int)Enums.PresetPairChannel.Left;
						}

						if (onR)
						{
							direction = (int)Enums.PresetPairChannel.Right;
						}

						if (isEqual)
						{
							direction = (int)Enums.PresetPairChannel.Left;
						}
					}

					// A forced direction wins over everything worked out above.
					if (runSilent) { direction = forceDirection; }

					// On Cancel direction is -1; the switch acts only on the Left and Right
					// values.
					switch (direction)
					{
						case (int)Enums.PresetPairChannel.Left:
							#region Copy from left channel
							_rightChannel[index].SetCombinedFlag(true);
							_leftChannel[index].SetRightChannelControl(_rightChannel[index]);

							_equalButtons[index].Text = Resources.LeftUnEqualRight;

							Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[index].Copy(
							Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[index]);

							_rightChannel[index].SetData(Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[index]);

							// Runs the normal left-edit path, which stores, sends, recalculates
							// and mirrors to the coupled right filter.
							DataChanged(_channelIndex, (int)Enums.PresetPairChannel.Left, index);
							#endregion
							break;
						case (int)Enums.PresetPairChannel.Right:
							#region Copy from right channel
							// Takes the right control's values and pushes them into the left
							// control and the stored left slot.
							_rightChannel[index].GetData(ref single);
							_leftChannel[index].SetData(single);

							_rightChannel[index].SetCombinedFlag(true);
							_leftChannel[index].SetRightChannelControl(_rightChannel[index]);

							_equalButtons[index].Text = Resources.LeftUnEqualRight;

							Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[0].filterList[index].Copy(single);

							_rightChannel[index].SetData(Program._dataSettingsOverview[(int)_presetDefinition].Filters.ChannelPairSelection[_channelIndex].PairChannels[1].filterList[index]);

							// Passes Left, not Right, because the left filter now holds the kept
							// values and DataChanged then mirrors them to the right.
							DataChanged(_channelIndex, (int)Enums.PresetPairChannel.Left, index);
							#endregion
							break;
					}
				}
			}
		}

		private int GetChannelForCombination()
		{
			#region get forceDirection
			int direction = -1;

			frmChannelUsageQuestion ask = new frmChannelUsageQuestion();
			// Yes keeps the right channel, No keeps the left; Cancel or any other result gives -1.
			// The dialog is disposed right after its result is read.
			DialogResult result = ask.ShowDialog();
			ask.Dispose();
			switch (result)
			{
				case DialogResult.Yes:
					direction = (int)Enums.PresetPairChannel.Right;
					break;
				case DialogResult.No:
					direction = (int)Enums.PresetPairChannel.Left;
					break;
				case DialogResult.Cancel:
					direction = -1;
					break;
			} 
			#endregion

			return direction;
		}

		private VerticalLabel CreateVerticalLabel(string text)
		{
			VerticalLabel toReturn = new VerticalLabel();
			toReturn.Font = new Font(toReturn.Font, FontStyle.Bold);
			toReturn.Text = text;
			// Draws the text rotated; Anchor None centres the label in its table cell.
			toReturn.TextDrawMode = randz.CustomControls.DrawMode.RotateText;
			toReturn.Anchor = AnchorStyles.None;
			return toReturn;
		}
		#endregion
    }
}
