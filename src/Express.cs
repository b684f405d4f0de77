/*
 * Talks to a recorder over a USB virtual serial port. FindExpressPorts reads the Windows registry
 * for COM port names of matching devices. Connect opens one of those ports and checks that the
 * device answers a version query. The device properties other than ProductName then go through
 * Command, which writes a short ASCII command and gathers the reply until the line goes quiet.
 * Getters return null when a command fails, and setters ignore the reply. A closed port object is
 * kept so that Reconnect and CheckPortRemoval can reopen it, while a null port means there is
 * nothing to reopen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace GalveRen
{
    public class Express : IBatDetector, IDisposable
    {
        #region Port Enumeration

        /// <summary>
        /// Find all Anabat Express currently connected to the system by searching USB enumeration data.
        /// </summary>
        public static IList<string> FindExpressPorts()
        {
            // Hex formatting turns the two numbers into "VID_2197" and "PID_0003". The '.' matches
            // whatever separator character sits between them in a registry key name.
            string pattern = string.Format("^VID_{0:X4}.PID_{1:X4}", 0x2197, 0x0003);
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            var result = new List<string>();
            string port;

            // Each child of this key names one USB vendor and product, and each grandchild is one
            // instance of that device.
            var usb_devices = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");
            foreach (var d in usb_devices.GetSubKeyNames())
            {
                if (regex.Match(d).Success)
                {
                    var device = usb_devices.OpenSubKey(d);
                    foreach (var instance in device.GetSubKeyNames())
                    {
                        var k = device.OpenSubKey(instance);
                        // An instance with a "Device Parameters" subkey gives the port name
                        // directly. Otherwise the number is cut out of its LocationInformation
                        // string.
                        if (k.GetSubKeyNames().Contains("Device Parameters"))
                        {
                            var parameters = k.OpenSubKey("Device Parameters");
                            port = (string)parameters.GetValue("PortName");
                            if (!string.IsNullOrEmpty(port))
                                result.Add(port);
                        }
                        else
                        {
                            var loc = (string)k.GetValue("LocationInformation");
                            if (!string.IsNullOrEmpty(loc))
                            {
                                // Takes the four characters after the first '#' and strips leading
                                // zeros. For example, "Port_#0004.Hub_#0001" gives "0004", then
                                // "4", then "COM4". The "####" specifier has no effect on a string
                                // argument. With no '#', IndexOf gives -1, so the cut starts at
                                // index 0.
                                port = loc.Substring(loc.IndexOf('#') + 1, 4).TrimStart(new char[] { '0' });
                                if (port != string.Empty)
                                    result.Add(string.Format("COM{0:####}", port));
                            }
                        }
                    }
                }
            }

            //Confirm port are actually visible by Windows.
            string[] connected_ports = SerialPort.GetPortNames();
            // Only names that SerialPort currently reports are kept, so registry entries for ports
            // that are not present are dropped.
            return result.Where(x => connected_ports.Contains(x)).ToList();
        }

        #endregion Port Enumeration
        
        /// <summary>
        /// RecordMode sends and reads these as integers: Continuous 0, NightOnly 1, Scheduled 2.
        /// </summary>
        public enum Mode
        {
            Continuous = 0,
            NightOnly,
            Scheduled
        }

        /// <summary>
        /// Lock object taken by Connect, Reconnect, Disconnect, Command, the Connected and PortName
        /// properties, and EnterBootloader around use of the port field.
        /// </summary>
        private object sync = new object();

        /// <summary>
        /// Dispose(false) does nothing, because only the disposing branch acts.
        /// </summary>
        ~Express()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The port field is disposed inside the queued callback rather than directly in this
        /// method.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "port")]
        protected virtual void Dispose(bool disposing)
        {            
            // The port is disposed on a thread-pool thread, so the caller does not wait for the
            // close. Errors are swallowed. If the port is null or already closed, nothing is
            // queued.
            if (disposing)
            {
                //Get rid of the serial port in the background, and ignore errors.
                var callback = new WaitCallback(delegate(object param)
                {
                    try
                    {
                        port.Dispose();
                    }
                    catch { }
                    port = null;
                });

                lock (sync)
                {
                    if ((port != null) && (port.IsOpen))
                        ThreadPool.QueueUserWorkItem(callback);
                }
            }
        }

        private SerialPort port;

        /// <summary>
        /// Reuses an existing SerialPort object and only changes its PortName. Success is reported
        /// by returning true; any failure is reported by the exception rethrown below.
        /// </summary>
        public bool Connect(string com_port)
        {
            lock (sync)
            {
                if (port == null)
                    port = new SerialPort();
                port.PortName = com_port;

                //Open the port and query device info to make sure Express is actually there.
                try
                {
                    port.Open();
                    // Reading SoftwareRevision sends "v" through Command over the port just
                    // opened. A null or empty reply counts as "no device here".
                    if (String.IsNullOrEmpty(SoftwareRevision))
                        throw new Exception("Anabat Express device not detected.");
                }
                catch
                {
                    // Setting the field to null makes Connected false and makes the next Connect
                    // build a new SerialPort.
                    port.Dispose();
                    port = null;
                    throw; //Rethrow so user still gets friendlier error info.
                }
            }
            return true;
        }

        /// <summary>
        /// Reopens the same port object under its previous PortName. Returns false if Connect never
        /// succeeded or the port was disposed. It also returns false if Open throws, for example
        /// because the port is already open.
        /// </summary>
        public bool Reconnect()
        {
            lock (sync)
            {
                if (port == null)
                    return false;

                try
                {
                    port.Open();
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Closes the port but keeps the object, so Reconnect and Command can reopen it later.
        /// Close errors are ignored.
        /// </summary>
        public void Disconnect()
        {
            lock (sync)
            {
                try
                {
                    if (port != null && port.IsOpen)
                        port.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Occasionally, Express can lose its connection through the virtual serial port.
        /// CheckPortRemoval() makes sure the connection is still alive and restablishes it if necessary.
        /// </summary>
        public void CheckPortRemoval()
        {
            // Only acts on a port that reports itself open. It forces a close and reopen, and the
            // result of Reconnect is not checked.
            if (Connected)
            {
                Disconnect();
                Reconnect();
            }
        }

        #region Properties

        public bool Connected
        {
            get
            {
                lock (sync)
                {
                    return (port != null) && (port.IsOpen);
                }
            }
        }

        public string PortName
        {
            get
            {
                lock (sync)
                {
                    if (port != null)
                        return port.PortName;
                }
                // An empty string means no port object exists.
                return "";
            }
        }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Sends a command to the Express then allows for the response to be read back.
        /// Manages serial port port opening and error recovery.
        /// </summary>
        /// <param name="tx"></param>
        /// <param name="rx"></param>
        /// <param name="timeout"></param>
        /// <param name="min_quiet_time"></param>
        /// <returns>True if the command was sent and, unless timeout is 0, a response was read back.</returns>
        public bool Command(string tx, out string rx, int timeout=500, int min_quiet_time=50)
        {
            // Set first so the out value is assigned on every early return.
            rx = "";
            // A closed port is reopened lazily here. A port that was never connected makes the
            // command fail.
            if (!Connected && !Reconnect())
                return false;
        
            // Encoding.ASCII turns any non-ASCII character into '?'.
            byte[] tx_bytes = Encoding.ASCII.GetBytes(tx);

            lock (sync)
            {
                //Discard any stale data
                port.DiscardInBuffer();

                try
                {
                    port.Write(tx_bytes, 0, tx_bytes.Length);
                }
                catch (System.IO.IOException)
                {
                    // An IOException is treated as a lost link. Closing the port makes the next
                    // Command try Reconnect.
                    Disconnect();
                    return false;
                }
                catch
                {
                    return false;
                }

                // A timeout of 0 means write only: true is returned and rx stays empty.
                if (timeout == 0)
                    return true;

                //Read device response
                if (!wait_for_data(timeout, ref rx))
                    return false;

                // With the defaults, this waits up to 500 ms for the first byte, then keeps
                // reading until 50 ms pass with nothing new.
                wait_for_quiet(min_quiet_time, ref rx);
            }            

            // A reply made only of '?' characters counts as failure, though rx still holds it.
            // Only '?' is trimmed, so "?" fails but "?\r" leaves "\r" and succeeds.
            if (rx.Trim(new char[] {'?'}).Length < 1)
                return false;
            return true;
        }

        /// <summary>
        /// Polls every 10 ms until bytes arrive or the timeout expires. It appends whatever is
        /// available at that moment to rx.
        /// </summary>
        private bool wait_for_data(int timeout, ref string rx)
        {
            var sw = new Stopwatch();
            sw.Start();

            while ((port.BytesToRead <= 0) && (sw.ElapsedMilliseconds < timeout))
                Thread.Sleep(10);

            if (port.BytesToRead > 0)
            {
                rx += port.ReadExisting();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The stopwatch restarts after every chunk, so a device that keeps sending holds this loop
        /// for as long as it sends.
        /// </summary>
        private void wait_for_quiet(int timeout, ref string rx)
        {
            var sw = new Stopwatch();
            sw.Start();

            while (sw.ElapsedMilliseconds < timeout)
            {
                if (port.BytesToRead > 0)
                {
                    rx += port.ReadExisting();
                    sw.Reset();
                    sw.Start();
                }
                else
                    Thread.Sleep(10);
            }
        }

        #endregion

        #region Device Properties

        public string ProductName { get { return "Express"; } }

        /// <summary>
        /// Sends "i" and trims the reply. If the reply starts with "Serial number:", that
        /// 14-character prefix is removed. The setter sends "I", then the value, then a carriage
        /// return.
        /// </summary>
        public string ID 
        { 
            get
            {
                string value;
                if (!Command("i", out value))
                    return null;
                value = value.Trim();
                if (value.StartsWith("Serial number:"))
                    value = value.Remove(0, 14);
                return value.Trim();
            }
            set
            {
                string value_of_no_interest;
                Command(string.Format("I{0}\r", value), out value_of_no_interest);
            }
        }

        /// <summary>
        /// Connect uses this as its presence check.
        /// </summary>
        public string SoftwareRevision 
        { 
            get 
            {
                string value;
                if (!Command("v", out value))
                    return null;
                return value.Trim();
            }
        }

        public string HardwareRevision 
        { 
            get 
            {
                string value;
                if (!Command("h", out value))
                    return null;
                return value.Trim();
            }
        }

        /// <summary>
        /// Voltage of 4 AA batteries
        /// </summary>
        public decimal? BatteryVoltage 
        { 
            get
            {
                string value;
                if (!Command("p", out value))
                    return null;
                // The reply is divided by 1000, so "5120" becomes 5.120. A non-numeric reply makes
                // decimal.Parse throw out of this getter.
                return decimal.Parse(value) / 1000;                
            }
        }

        public DateTime? RTCTime
        {
            get
            {
                string value;
                if (!Command("t", out value))
                    return null;

                // Expected shape: "T", four hex digits of days, two hex digits each of hours,
                // minutes and seconds, then a carriage return. For example, "T1A2B0C1E2D\r" gives
                // 6699 days, 12 h, 30 min and 45 s.
                if (!value.StartsWith("T") || !value.EndsWith("\r"))
                    return null;

                try
                {
                    // The count starts at noon on 1 January 2000, and the setter subtracts the
                    // same base time.
                    DateTime result = new DateTime(2000, 1, 1, 12, 0, 0);
                    result = result.AddDays(Convert.ToInt32(value.Substring(1, 4), 16));
                    result = result.AddHours(Convert.ToInt32(value.Substring(5, 2), 16));
                    result = result.AddMinutes(Convert.ToInt32(value.Substring(7, 2), 16));
                    result = result.AddSeconds(Convert.ToInt32(value.Substring(9, 2), 16));
                    return result;
                }
                catch { }

                return null;
            }
            set
            {
                if (value == null)
                    return;
                var diff = value.Value.Subtract(new DateTime(2000, 1, 1, 12, 0, 0));
                string response;
                // Sends the days, hours, minutes and seconds since the base time as hex, followed
                // by "00". "G" is sent only when the reply starts with "tt".
                if (Command(string.Format("T{0:X04}{1:X02}{2:X02}{3:X02}00", diff.Days, diff.Hours, diff.Minutes, diff.Seconds), out response) && response.StartsWith("tt"))
                    Command("G", out response);
            }
        }

        public int? Timezone
        {
            get
            {
                string value;
                if (!Command("z", out value))
                    return null;

                try
                {
                    // Reads a sign character followed by three hex digits. For example, "+258"
                    // gives 600 and "-03C" gives -60. Any first character other than '-' gives a
                    // positive value.
                    var result = Convert.ToInt32(value.Substring(1, 3), 16);
                    if (value[0] == '-')
                        return -result;
                    return result;
                }
                catch { }

                return null;
            }
            set
            {
                if (value == null)
                    return;
                int offset_minutes = value.Value;
                string response_of_no_interest;
                // The setter mirrors the getter: 600 is sent as "Z+258".
                Command(string.Format("Z{0}{1:X03}", offset_minutes >= 0 ? "+" : "-", Math.Abs(offset_minutes)), out response_of_no_interest);
            }
        }

        public Mode? RecordMode
        {
            get
            {
                string value;
                if (!Command("m", out value))
                    return null;
                // The reply is parsed as a decimal integer and cast to Mode without checking that
                // it is a defined value.
                return (Mode)Convert.ToInt32(value);
            }
            set
            {
                if (!value.HasValue)
                    return;
                string value_of_no_interest;
                Command(string.Format("M{0}", (int)value.Value), out value_of_no_interest);
            }
        }

        public bool? AutoSensitivity
        {
            get
            {
                string value;
                if (!Command("a", out value))
                    return null;
                // True only when the reply starts with '1'; any other reply gives false.
                return value.StartsWith("1");
            }
            set
            {
                if (value == null)
                    return;
                string value_of_no_interest;
                // Sends "A1" or "A0" followed by a fixed "14".
                Command(string.Format("A{0}14", value.Value ? 1 : 0), out value_of_no_interest);
            }
        }

        public int? Sensitivity
        {
            get
            {
                string value;
                if (!Command("k", out value))
                    return null;
                // The first two characters are read as hex, so "1F" gives 31. The setter sends 31
                // as "K1F".
                return Convert.ToInt32(value.Substring(0, 2), 16);
            }
            set
            {
                if (value == null)
                    return;
                string value_of_no_interest;
                Command(string.Format("K{0:X02}", value), out value_of_no_interest);
            }
        }

        public int? DataDivider
        {
            get
            {
                string value;
                if (!Command("l", out value))
                    return null;
                // Same two-hex-digit format as Sensitivity: "0A" reads as 10, and the setter sends
                // 10 as "L0A".
                return Convert.ToInt32(value.Substring(0, 2), 16);
            }
            set
            {
                if (value == null)
                    return;
                string value_of_no_interest;
                Command(string.Format("L{0:X02}", value), out value_of_no_interest);
            }
        }

        #endregion

        /// <summary>
        /// Writes "b" directly rather than through Command, so no reply is awaited. The port is
        /// then closed. A port object must already exist, which means Connect must have succeeded
        /// first.
        /// </summary>
        public void EnterBootloader()
        {
            lock (sync)
            {
                port.Write("b");
            }
            Disconnect();
        }
    }
}
