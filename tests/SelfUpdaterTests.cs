using System;
using System.IO;
using System.Threading;
using Braletra.Core.SelfUpdater;
using Xunit;

namespace Braletra.Tests
{
    public class SelfUpdaterTests : IDisposable
    {
        private readonly string _dir;
        private readonly string _versionsUrl;

        public SelfUpdaterTests()
        {
            // the versions, news and setup files are served from this machine as file:// URLs
            _dir = Path.Combine(Path.GetTempPath(), "updtest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, "news.zip"), "news of 2.1");
            File.WriteAllText(Path.Combine(_dir, "setup.exe"), "setup of 2.1");

            _versionsUrl = VersionsUrl("versions.xml", Offer("2.1.0.0", "setup.exe"));
        }

        /// <summary>
        /// Every offer points at the same news file; only the setup file differs.
        /// </summary>
        private VersionsInfo Offer(string version, string setup)
        {
            return new VersionsInfo(version)
            {
                URL = new Uri(Path.Combine(_dir, setup)).AbsoluteUri,
                NewsURL = new Uri(Path.Combine(_dir, "news.zip")).AbsoluteUri,
                minOSVersion = new OSVersion(1, 0)
            };
        }

        /// <summary>
        /// Tests pass their own file name so they don't overwrite the default versions.xml.
        /// </summary>
        private string VersionsUrl(string name, params VersionsInfo[] offers)
        {
            var versions = new Versions();
            versions.availableVersions.AddRange(offers);
            string versionsFile = Path.Combine(_dir, name);
            versions.SaveToFile(versionsFile);
            return new Uri(versionsFile).AbsoluteUri;
        }

        private static void WaitForDownload(SelfUpdater updater)
        {
            // Polls up to 100 times at 100 ms, so about ten seconds, before the assertion fails.
            for (int i = 0; i < 100 && !updater.DownloadComplete(); i++)
                Thread.Sleep(100);
            Assert.True(updater.DownloadComplete());
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void NewerVersion_IsOffered_NewsAndSetupAreDownloaded()
        {
            var updater = new SelfUpdater("2.0.5.0", _versionsUrl);

            Assert.True(updater.NeedUpdate());

            string news;
            Assert.True(updater.DownloadNews(out news));
            Assert.Equal("news of 2.1", File.ReadAllText(news));

            string setup;
            Assert.True(updater.DownloadUpdateWithProgress(out setup, (s, e) => { }));
            WaitForDownload(updater);
            Assert.False(updater.DownloadFailed());
            Assert.Equal("setup of 2.1", File.ReadAllText(setup));
        }

        [Fact]
        public void TheNewestOfSeveralVersionsForTheOsIsDownloaded()
        {
            File.WriteAllText(Path.Combine(_dir, "setup22.exe"), "setup of 2.2");
            // The 2.2 offer is listed first, and only its setup file contains "setup of 2.2", so
            // the assertion shows which offer was downloaded.
            var updater = new SelfUpdater("2.0.5.0", VersionsUrl("two.xml", Offer("2.2.0.0", "setup22.exe"), Offer("2.1.0.0", "setup.exe")));

            Assert.True(updater.NeedUpdate());
            string setup;
            Assert.True(updater.DownloadUpdateWithProgress(out setup, (s, e) => { }));
            WaitForDownload(updater);
            Assert.Equal("setup of 2.2", File.ReadAllText(setup));
        }

        [Fact]
        public void AFailedDownloadIsNotReportedAsAFinishedUpdate()
        {
            // missing.exe is never written, so the download must end as complete but also failed.
            var updater = new SelfUpdater("2.0.5.0", VersionsUrl("missing.xml", Offer("2.1.0.0", "missing.exe")));

            Assert.True(updater.NeedUpdate());
            string setup;
            updater.DownloadUpdateWithProgress(out setup, (s, e) => { });
            WaitForDownload(updater);
            Assert.True(updater.DownloadFailed());
        }

        [Fact]
        public void SameVersion_IsNotOffered()
        {
            Assert.False(new SelfUpdater("2.1.0.0", _versionsUrl).NeedUpdate());
        }
    }
}
