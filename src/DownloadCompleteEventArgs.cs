/*
 * Carries a download's outcome to event handlers: whether it succeeded, the file name and an error
 * text, all set once in the constructor.
 */
using System;
using System.ComponentModel;	// AsyncCompletedEventArgs, BackgroundWorker 

namespace GalveRen
{
    public class DownloadCompleteEventArgs : EventArgs
    {
        public bool Successful { get; private set; }
        public string Filename { get; private set; }
        public string Error { get; private set; }

        public DownloadCompleteEventArgs(bool success, string filename, string err)
        {
            Successful = success;
            Filename = filename;
            Error = err;
        }
    }
}
