using System.Threading;
using Braletra.Core.Helper.Delegates;

namespace Braletra.Six2Eight
{
    /// <summary>
    /// Base of the transfers that run on their own thread (all presets, firmware, EQ on/off).
    /// SendDataAsynchron stores the callbacks and starts SendSpecificData; the subclass reports
    /// status text and progress through UpdateStatusText and UpdateStatusProgress and ends with
    /// _signalEnd (0 ok, 1 failed, 2 corrupt data). The callbacks run on the worker thread.
    /// </summary>
    public abstract class DataExchangeBase
    {
        #region Members
        protected SendStatusMessage _statusMessageUpdater;
        protected SendProgress _sendProgressStatusUpdater;
        protected SendMaxProgressValue _sendMaxProgressValueUpdater;
        protected SignalEnd _signalEnd;
        protected Thread _sendingThread;
        /// <summary>
        /// True: only the current preset is sent (file load, preset copy).
        /// </summary>
        protected bool _sendOnlyCurrent = false;

        private SendMaxProgressValue _callerMaxProgressUpdater;
        private int _progress = 0;
        /// <summary>
        /// The last maximum announced through _sendMaxProgressValueUpdater; 0 = none yet.
        /// </summary>
        private int _maxProgress = 0;
        #endregion

        #region Public Methods
        /// <summary>
        /// Starts SendSpecificData on a new foreground thread and returns at once. signalEnd must
        /// not be null.
        /// </summary>
        public void SendDataAsynchron(SendStatusMessage statusMessage,
            SendProgress sendProgress,
            SendMaxProgressValue maxValueDefinition,
            SignalEnd signalEnd,
            bool sendOnlyCurrent = false)
        {
            _statusMessageUpdater = statusMessage;
            _sendProgressStatusUpdater = sendProgress;
            _callerMaxProgressUpdater = maxValueDefinition;
            // The maximum goes through AnnounceMaxProgress, which remembers it for the clamp.
            _sendMaxProgressValueUpdater = (maxValueDefinition != null) ? new SendMaxProgressValue(AnnounceMaxProgress) : null;
            _signalEnd = signalEnd;
            _sendOnlyCurrent = sendOnlyCurrent;

            _progress = 0;
            _maxProgress = 0;

            _sendingThread = new Thread(SendSpecificData);
            _sendingThread.Start();
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// The transfer itself, running on _sendingThread.
        /// </summary>
        protected abstract void SendSpecificData();

        protected void UpdateStatusText(string text)
        {
            if (_statusMessageUpdater != null)
                _statusMessageUpdater(text);
        }

        /// <summary>
        /// One step forward, whether the step succeeded or not.
        /// </summary>
        protected void UpdateStatusProgress(bool valid)
        {
            SetProgress(_progress + 1);
        }

        /// <summary>
        /// Absolute position.
        /// </summary>
        protected void UpdateStatusProgress(int position)
        {
            SetProgress(position);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Never reports more than the announced maximum: the push makes more steps than it
        /// announces and the firmware transfer ends one step past the file length.
        /// </summary>
        private void SetProgress(int position)
        {
            _progress = position;
            if (_maxProgress > 0 && _progress > _maxProgress)
            {
                _progress = _maxProgress;
            }

            if (_sendProgressStatusUpdater != null)
                _sendProgressStatusUpdater(_progress);
        }

        private void AnnounceMaxProgress(int max)
        {
            _maxProgress = max;
            _callerMaxProgressUpdater(max);
        }
        #endregion
    }
}
