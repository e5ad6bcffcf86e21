using System.Linq;

namespace Braletra.Six2Eight.Helper
{
    /// <summary>
    /// Wrapper class for extracting the commands from an given command line
    /// </summary>
    public class CmdLineHelper
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether [run automated].
        /// </summary>
        /// <value><c>true</c> if [run automated]; otherwise, <c>false</c>.</value>
        public bool RunAutomated { get; private set; }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public RunningMode Mode { get; private set; }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdLineHelper" /> class.
        /// </summary>
        /// <param name="cmdline">The command line passed to the application.</param>
        public CmdLineHelper(string[] cmdline)
        {
            Mode = RunningMode.Undefined;
            // Matching is case-insensitive and by substring, so any argument containing the word
            // counts, e.g. "-RunAutomated" or "/runautomated=1".
            RunAutomated = cmdline.Where(x => x.ToUpper().Contains("RUNAUTOMATED")).FirstOrDefault() != null;
            // Only the first argument containing RUNNINGMODE is used; its value is the text after
            // the first colon, e.g. "RunningMode:Mode6to8".
            string strRunningMode = cmdline.Where(x => x.ToUpper().Contains("RUNNINGMODE")).FirstOrDefault();
            if (!string.IsNullOrEmpty(strRunningMode))
            {
                string[] split = strRunningMode.Split(':');
                // Without a colon Mode stays Undefined.
                if (split.Length > 1)
                {
                    RunningMode mode;
                    // TryParse here is case-sensitive, and a numeric string also parses.
                    if (System.Enum.TryParse(split[1], out mode))
                    {
                        Mode = mode;
                    }
                    else
                    {
                        Mode = RunningMode.Undefined;
                    }
                }
            }
        }

        #endregion Public Methods
    }
}
