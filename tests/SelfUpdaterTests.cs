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

            var versions = new Versions();
            versions.availableVersions.Add(new VersionsInfo("2.1.0.0")
            {
                URL = new Uri(Path.Combine(_dir, "setup.exe")).AbsoluteUri,
                NewsURL = new Uri(Path.Combine(_dir, "news.zip")).AbsoluteUri,
                minOSVersion = new OSVersion(1, 0)
            });
            string versionsFile = Path.Combine(_dir, "versions.xml");
            versions.SaveToFile(versionsFile);
            _versionsUrl = new Uri(versionsFile).AbsoluteUri;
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
            for (int i = 0; i < 100 && !updater.DownloadComplete(); i++)
                Thread.Sleep(100);
            Assert.True(updater.DownloadComplete());
            Assert.Equal("setup of 2.1", File.ReadAllText(setup));
        }

        [Fact]
        public void SameVersion_IsNotOffered()
        {
            Assert.False(new SelfUpdater("2.1.0.0", _versionsUrl).NeedUpdate());
        }
    }
}
