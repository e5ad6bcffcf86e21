using System.Windows.Forms;

namespace Braletra.Six2Eight.Helper
{
    /// <summary>
    /// Miscellaneous general purpose methods
    /// </summary>
    public class HelpersMisc
    {
        #region Public Methods

        /// <summary>
        /// Euventhandler for selecting a tab
        /// </summary>
        /// <param name="sender">Caller</param>
        /// <param name="e">Eventargs</param>
        public static void OnTabSelecting(object sender, TabControlCancelEventArgs e)
        {
            // Selecting a disabled page is cancelled and explained. Senders other than a
            // TabControl are ignored.
            if (sender is System.Windows.Forms.TabControl && !((System.Windows.Forms.TabControl)(sender)).TabPages[e.TabPageIndex].Enabled)
            {
                e.Cancel = true;

                MessageBox.Show(Program._mainForm, Localization.Resources.FunctionAvailableOnlyWith6to8, Localization.Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Gets the number of channels depending on the running mode
        /// </summary>
        /// <returns></returns>
        public static int GetChannelCount()
        {
            RunningMode mode = Program.GetRunningMode();
            // Both 6to8 modes expose 8 channels; every other mode, including Undefined, exposes
            // 12.
            if (mode == RunningMode.Mode6to8AS || mode == RunningMode.Mode6to8)
            {
                return 8;
            }
            return 12;
        }

        /// <summary>
        /// Gets the hw channel for the channel index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetChannelNumberbyIndex(int index)
        {
            // In Mode6to8AS, indices 6 and 7 map to channels 4 and 5, and 10 and 11 map to 6 and
            // 7. E.g. index 10 gives 6. Other indices pass through.
            int index_diff = 0;
            switch (Program.GetRunningMode())
            {
                case RunningMode.Mode6to8AS:
                    switch(index)
                    {
                        case 6:
                        case 7 :
                            index_diff = 2;
                            break;
                        case 10:
                        case 11:
                            index_diff = 4;
                            break;
                    }
                    return index - index_diff;

                default:
                    return index;
            }
        }

        /// <summary>
        /// Gets the channel index by the hw channel number
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        public static int GetChannelIndexByNumber(int channel) 
        {
            // Inverse of GetChannelNumberbyIndex for channels 4 to 7: 4 gives 6, 5 gives 7, 6
            // gives 10, 7 gives 11. All other channels, and every channel in other modes, pass
            // through.
            switch(Program.GetRunningMode())
            {
                case RunningMode.Mode6to8AS :
                switch (channel)
                {   
                    case 4:
                    case 5 :
                        return channel + 2;
                    case 6:
                    case 7:
                        return channel + 4; 
                }
                break;
            }
            return channel;
        }

        #endregion Public Methods
    }
}
