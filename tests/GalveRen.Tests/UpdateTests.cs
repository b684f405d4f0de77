/*
 * Each test starts with a fresh UpdateManager and an update URL on a free local port. A version is
 * served through stubs/update-server.sh only when the test asks. check subscribes to CheckComplete
 * before starting the check, confirms Checking is set at once and cleared after the event, and
 * allows ten seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// Checking for and downloading updates through UpdateManager, against the stand-in update
    /// server.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private Process server;
        private int port = Standins.FreePort();

        public UpdateTests()
        {
            // Destroy drops the shared instance, so one test's result and handlers do not leak
            // into the next.
            UpdateManager.Destroy();
            Properties.Settings.Default.UpdateUrl = string.Format("http://127.0.0.1:{0}/update.xml", port);
        }

        public void Dispose()
        {
            if (server != null) server.Kill();
            UpdateManager.Destroy();
        }

        private void serve(string version)
        {
            server = Standins.Start("bash", string.Format("stubs/update-server.sh {0} {1}", port, version));
            // Polling until the update file downloads keeps the check from racing the server's
            // start-up.
            Assert.True(Standins.WaitFor(() =>
            {
                try { new System.Net.WebClient().DownloadString(Properties.Settings.Default.UpdateUrl); return true; }
                catch { return false; }
            }));
        }

        private void check()
        {
            var done = new ManualResetEvent(false);
            UpdateManager.Instance.CheckComplete += (s, e) => done.Set();
            UpdateManager.Instance.CheckNow();
            Assert.True(UpdateManager.Instance.Checking);
            Assert.True(done.WaitOne(10000));
            Assert.False(UpdateManager.Instance.Checking);
        }

        [Fact]
        public void ANewerVersionIsOfferedAndItsInstallerDownloaded()
        {
            serve("1.1.0");
            check();
            Assert.True(UpdateManager.Instance.UpdateIsAvailable);
            Assert.Equal("1.1.0", UpdateManager.Instance.UpdateInfo.Version);
            Assert.Equal("Version 1.1.0 is ready to install.", UpdateManager.Instance.UpdateInfo.Message);
            Assert.Equal("", UpdateManager.Instance.ErrorMessage);

            var done = new ManualResetEvent(false);
            DownloadCompleteEventArgs result = null;
            long progress = 0;
            UpdateManager.Instance.UpdateClient.Progress += (s, e) => progress = e.BytesReceived;
            UpdateManager.Instance.UpdateClient.DownloadComplete += (s, e) => { result = e; done.Set(); };
            UpdateManager.Instance.DownloadUpdate();
            Assert.True(done.WaitOne(10000));
            Assert.True(result.Successful, result.Error);
            // The downloaded file must match the built setup.exe byte for byte, and the last
            // progress report must equal its full length.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Standins.Root, "stubs/build/update/setup.exe")), File.ReadAllBytes(result.Filename));
            Assert.Equal(new FileInfo(result.Filename).Length, progress);
            Assert.False(UpdateManager.Instance.UpdateClient.Downloading);
        }

        [Fact]
        public void TheSameVersionIsNoUpdate()
        {
            serve("1.0.0");
            check();
            Assert.False(UpdateManager.Instance.UpdateIsAvailable);
            Assert.Equal("", UpdateManager.Instance.ErrorMessage);
        }

        [Fact]
        public void AnUnreachableServerIsAnError()
        {
            // No server is started here, so the request to the chosen port fails.
            check();
            Assert.False(UpdateManager.Instance.UpdateIsAvailable);
            Assert.StartsWith("Checking for updates failed", UpdateManager.Instance.ErrorMessage);
        }
    }
}
