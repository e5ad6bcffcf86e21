/*
 * Checks a remote versions list for a newer build and downloads that build and its news file with
 * WebClient. NeedUpdate must run first: it fetches the list to a temp file, parses it with
 * Versions, and stores the chosen download and news URLs in fields that DownloadNews and
 * DownloadUpdateWithProgress then read. The update download is asynchronous, so callers poll
 * DownloadComplete and DownloadFailed, which read static flags in UpdateTransfer that its
 * completion handler sets. Because those flags are static, they are shared by every SelfUpdater
 * instance and describe the most recent asynchronous download.
 */
namespace Braletra.Core.SelfUpdater
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Updater class providing the functionality to check for an update and download it.
    /// Methods:
    /// NeedUpdate // Downloads the versions info file with information about versioning and download URL's
    /// DownloadNews // Downloads the news file of the new version
    /// DownloadUpdateWithProgress // Downloads the actual update
    /// DownloadComplete // Tells if the update download has finished
    /// DownloadFailed // Tells if the finished update download failed
    /// </summary>
    public class SelfUpdater
    {
        /// <summary>
        /// Dotted four-part version of the running application, parsed into a VersionsInfo by
        /// NeedUpdate.
        /// </summary>
        private string m_CurrentVersion;
        private string m_VersionsUrl;
        /// <summary>
        /// Null until NeedUpdate reaches the version check. From then on it holds either an empty
        /// string or the chosen entry's URL, and it is the same for m_newsUrl2Download.
        /// </summary>
        private string m_Url2Download;
        private string m_newsUrl2Download;

        public SelfUpdater(string version, string versionsUrl)
        {
            this.m_CurrentVersion = version;
            this.m_VersionsUrl = versionsUrl;
        }

        /// <summary>
        /// Downloads the versions file and checks if an updated version is online
        /// if there is an update the method returns true and sets the download Url where the update can be found
        /// </summary>
        /// <returns></returns>
        public bool NeedUpdate()
        {
            // An empty string from DownloadFile means the list could not be fetched, so the method
            // returns false without parsing anything.
            var VersionsFile = UpdateTransfer.DownloadFile(this.m_VersionsUrl);
            if (VersionsFile != String.Empty)
            {
                // A malformed current version string or list file throws inside this block, and
                // the empty catch turns any such failure into a false result. The finally deletes
                // the temp file in every case, including after the early return true.
                try
                {
                    var versionToTest = new VersionsInfo(this.m_CurrentVersion);
                    var versionsInfo = new Versions();

                    versionsInfo.LoadFromFile(VersionsFile);
                    if (versionsInfo.NewVersionAvailable(versionToTest, out this.m_Url2Download,
                        out this.m_newsUrl2Download))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    CleanupTempFile(VersionsFile);
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the temporarly downloaded file from the users tem directory
        /// </summary>
        /// <param name="versionsFile"></param>
        private void CleanupTempFile(string versionsFile)
        {
            try
            {
                // Errors while deleting are ignored, so cleanup never changes the result of
                // NeedUpdate.
                if (File.Exists(versionsFile))
                    File.Delete(versionsFile);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Downloads the news file of the new version
        /// </summary>
        /// <returns>FileName of the downloaded file</returns>
        public bool DownloadNews(out string downloadedFile)
        {
            // Uses the news URL that NeedUpdate stored. The downloaded temp file is not deleted
            // here and stays on disk for the caller.
            var NewsFile = UpdateTransfer.DownloadFile(this.m_newsUrl2Download);
            if (NewsFile == String.Empty)
            {
                downloadedFile = String.Empty;
                return false;
            }
            downloadedFile = NewsFile;
            return true;
        }

        /// <summary>
        /// Downloads the new product with event to visualize progress
        /// </summary>
        /// <param name="progressHandler">Eventhandler</param>
        /// <returns></returns>
        public bool DownloadUpdateWithProgress(out string downloadedFile, DownloadProgressChangedEventHandler progressHandler)
        {
            // Returns as soon as the download has started, so the file name is handed out before
            // its content exists. Callers wait until DownloadComplete is true and check
            // DownloadFailed before using the file.
            var fileName = UpdateTransfer.DownloadFileWithProgress(this.m_Url2Download, progressHandler);
            if (fileName == String.Empty)
            {
                downloadedFile = String.Empty;
                return false;
            }
            downloadedFile = fileName;
            return true;
        }

        /// <summary>
        /// Tells if download is already completed
        /// </summary>
        /// <returns></returns>
        public bool DownloadComplete()
        {
            return UpdateTransfer.DownloadComplete();
        }

        /// <summary>
        /// Tells if the completed download failed or was cancelled
        /// </summary>
        public bool DownloadFailed()
        {
            return UpdateTransfer.DownloadFailed();
        }

        /// <summary>
        /// Always returns true
        /// </summary>
        public bool DoUpdate()
        {
            return true;
        }
    }

    /// <summary>
    /// Static helpers that download URLs into temp files. The two flags record the state of the
    /// last asynchronous download and are written only by client_DownloadFileCompleted and by the
    /// reset in DownloadFileWithProgress.
    /// </summary>
    class UpdateTransfer
    {
        private static bool m_DownloadComplete = false;
        private static bool m_DownloadFailed = false;

        public static string DownloadFile(string url)
        {
            WebClient client = new WebClient();
            // Path.GetTempFileName creates an empty file in the user's temp folder, and
            // DownloadFile then overwrites it. On a WebException that file is deleted and an empty
            // string tells callers the download failed.
            string FileName = Path.GetTempFileName();
            try
            {
                client.DownloadFile(url, FileName);
            }
            catch (WebException)
            {
                File.Delete(FileName);
                FileName = String.Empty;
            }
            return FileName;
        }

        /// <summary>
        /// Downloads the specified url, the progressHandler implements the visual representation off
        /// the downloaded percentage
        /// </summary>
        /// <param name="url"></param>
        /// <param name="progressHandler"></param>
        /// <returns></returns>
        public static string DownloadFileWithProgress(string url, DownloadProgressChangedEventHandler progressHandler)
        {
            WebClient client = new WebClient();
            string tempFile = Path.GetTempFileName();
            // The temp file is renamed before the download starts, so for example tmpA1B2.tmp
            // becomes tmpA1B2.tmp.exe and the content is written under that name.
            string FileName = tempFile + ".exe";
            File.Move(tempFile, FileName);
            // This is reset before the asynchronous start so pollers do not see completion left
            // over from an earlier download. m_DownloadFailed keeps its previous value until the
            // completion handler runs.
            m_DownloadComplete = false;
            try
            {
                // Both handlers are attached before DownloadFileAsync is called so that no
                // progress or completion event is missed.
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(progressHandler);
                client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
                client.DownloadFileAsync(new Uri(url), FileName);
            }
            catch (WebException)
            {
                FileName = String.Empty;
            }
            return FileName;
        }
        /// <summary>
        /// Tells if the download is complete
        /// </summary>
        /// <returns></returns>
        public static bool DownloadComplete()
        {
            return m_DownloadComplete;
        }

        /// <summary>
        /// Tells if the completed download ended with an error or was cancelled
        /// </summary>
        public static bool DownloadFailed()
        {
            return m_DownloadFailed;
        }

        /// <summary>
        /// The failure flag is written before the completion flag, so once DownloadComplete reads
        /// true, DownloadFailed already describes this download. An error and a cancellation both
        /// count as failed.
        /// </summary>
        private static void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            m_DownloadFailed = e.Error != null || e.Cancelled;
            m_DownloadComplete = true;
        }
    }
}
