using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml.Serialization;

namespace GalveRen
{
    /// <summary>
    /// What the update server offers: its update.xml, read from the UpdateUrl setting.
    /// </summary>
    public class UpdateInfo
    {
        public string Version;
        public string Message;
        /// <summary>
        /// The installer's address, relative to the update information's.
        /// </summary>
        public string Installer;
    }

    /// <summary>
    /// Downloads an installer to the temporary folder, reporting progress.
    /// </summary>
    public class UpdateClient
    {
        public event EventHandler<DownloadProgressChangedEventArgs> Progress;
        public event EventHandler<DownloadCompleteEventArgs> DownloadComplete;

        public bool Downloading { get; private set; }

        public void Download(Uri address)
        {
            string filename = Path.Combine(Path.GetTempPath(), Path.GetFileName(address.LocalPath));
            WebClient client = new WebClient();
            client.DownloadProgressChanged += (sender, e) =>
            {
                if (Progress != null) Progress(this, e);
            };
            client.DownloadFileCompleted += (sender, e) =>
            {
                Downloading = false;
                client.Dispose();
                bool success = e.Error == null && !e.Cancelled;
                if (DownloadComplete != null)
                    DownloadComplete(this, new DownloadCompleteEventArgs(success, filename, success ? "" : (e.Error != null ? e.Error.Message : "Download cancelled")));
            };
            Downloading = true;
            client.DownloadFileAsync(address, filename);
        }
    }

    /// <summary>
    /// Asks the update server whether a newer version of the program exists, and fetches it.
    /// </summary>
    public class UpdateManager
    {
        private static UpdateManager instance;

        public static UpdateManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new UpdateManager();
                return instance;
            }
        }

        public static void Destroy()
        {
            instance = null;
        }

        private UpdateManager()
        {
            UpdateClient = new UpdateClient();
            // Subscribed before any page, so a page's handler already sees the error.
            UpdateClient.DownloadComplete += download_complete;
            ErrorMessage = "";
        }

        /// <summary>
        /// Raised when a check ends, on the thread that made it.
        /// </summary>
        public event EventHandler CheckComplete;

        public UpdateClient UpdateClient { get; private set; }
        public UpdateInfo UpdateInfo { get; private set; }
        public bool Checking { get; private set; }
        /// <summary>
        /// Empty when the last check or download went well.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public bool UpdateIsAvailable
        {
            get
            {
                return UpdateInfo != null &&
                    new Version(UpdateInfo.Version) > typeof(UpdateManager).Assembly.GetName().Version;
            }
        }

        public void CheckNow()
        {
            Checking = true;
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    using (WebClient client = new WebClient())
                    using (StringReader reader = new StringReader(client.DownloadString(Properties.Settings.Default.UpdateUrl)))
                    {
                        UpdateInfo = (UpdateInfo)new XmlSerializer(typeof(UpdateInfo)).Deserialize(reader);
                    }
                    ErrorMessage = "";
                }
                catch (Exception e)
                {
                    UpdateInfo = null;
                    ErrorMessage = "Checking for updates failed: " + e.Message;
                }
                Checking = false;
                if (CheckComplete != null) CheckComplete(this, EventArgs.Empty);
            });
        }

        public void DownloadUpdate()
        {
            ErrorMessage = "";
            UpdateClient.Download(new Uri(new Uri(Properties.Settings.Default.UpdateUrl), UpdateInfo.Installer));
        }

        private void download_complete(object sender, DownloadCompleteEventArgs e)
        {
            if (!e.Successful)
                ErrorMessage = "Downloading the update failed: " + e.Error;
        }
    }
}
