/*
 * Starts the GUI. A named mutex detects another running copy, and the user may choose to stop
 * there. Otherwise an update check runs, the main form runs until it is closed, and both
 * singletons are then torn down.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace GalveRen
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool createdNew;

            // createdNew is false when another process already owns this name.
            Mutex mutex = new Mutex(true, "GalveRen", out createdNew);
            if (!createdNew)
            {
                if (MessageBox.Show("GalveRen is already running. Do you want to run the program again?", "GalveRen",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return;
                }
            }

            UpdateManager.Instance.CheckNow();
            
            Application.Run(GUI.frmMain.Instance);
            DeviceManager.Destroy();
            UpdateManager.Destroy();
            // Keeps the mutex reachable until the form closes, so garbage collection cannot free
            // it earlier.
            GC.KeepAlive(mutex);
        }
    }
}
