using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalveRen.Tests
{
    /// <summary>
    /// The stand-ins in stubs/, started as the README's start command starts them.
    /// </summary>
    static class Standins
    {
        public static readonly string Root = find_root();
        public static readonly string Devices = Path.Combine(Path.GetTempPath(), "galveren-test-devices-" + Process.GetCurrentProcess().Id);

        static Standins()
        {
            Environment.SetEnvironmentVariable("GALVEREN_DEVICES", Devices);
            Directory.CreateDirectory(Devices);
        }

        private static string find_root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static Process Start(string program, string arguments, string devices = null)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, WorkingDirectory = Root };
            info.EnvironmentVariables["GALVEREN_DEVICES"] = devices ?? Devices;
            return Process.Start(info);
        }

        /// <summary>
        /// The stand-in recorder on /dev/ttyACM5, its state in a file of its own; in another devices
        /// folder the program does not see its bootloader.
        /// </summary>
        public static Process Recorder(string state, string options = "", string devices = null)
        {
            return Start("python3", string.Format("stubs/recorder.py --port 5 --state {0} {1}", state, options), devices);
        }

        public static string RecorderState(string state)
        {
            return File.Exists(state) ? File.ReadAllText(state) : "";
        }

        /// <summary>
        /// Stops a stand-in as Ctrl-C would, so a device unplugs itself.
        /// </summary>
        public static void Stop(Process p)
        {
            if (p == null || p.HasExited) return;
            Process.Start("kill", "-TERM " + p.Id).WaitForExit();
            p.WaitForExit(5000);
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            var sw = Stopwatch.StartNew();
            while (sw.Elapsed.TotalSeconds < seconds)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }
    }

    /// <summary>
    /// The program's main window, running on a UI thread of its own for all tests.
    /// </summary>
    static class Ui
    {
        private static frmMain main;

        public static frmMain Main
        {
            get
            {
                if (main == null)
                {
                    var ready = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        main = frmMain.Instance;
                        main.Shown += (s, e) => ready.Set();
                        Application.Run(main);
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                    ready.WaitOne(30000);
                }
                return main;
            }
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)Main.Invoke(f);
        }

        public static void Run(Action a)
        {
            Main.Invoke(a);
        }

        /// <summary>
        /// A private field of the program's own classes.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// Clicks a menu button and returns the page it shows.
        /// </summary>
        public static Control Menu(string button)
        {
            return Run(() =>
            {
                Field<Button>(Main, button).PerformClick();
                return Field<Panel>(Main, "pnlContent").Controls[0];
            });
        }
    }
}
