using System;
using System.Runtime.InteropServices;			// DllImport
using System.Text;
using System.Windows.Forms;
using System.Threading;							// AutoResetEvent

using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.Management;

namespace GalveRen
{
    /// <summary>
    /// Raised by DeviceChange when a matching recorder arrives; Connection is the device path that
    /// the ExpressBootloader constructor accepts.
    /// </summary>
    public class ExpressDeviceArgs : EventArgs
    {
        public string Name { get; private set; }
        public string Connection { get; private set; }
        public ExpressDeviceArgs(string name, string connection)
        {
            this.Name = name;
            this.Connection = connection;
        }
    }
    public delegate void ExpressDeviceEvent(ExpressDeviceArgs e);

    /// <summary>
    /// Keeps the program's recorder connections: the Express on its serial port (always present,
    /// connected when a recorder is plugged in) and the ExpressBootloader while one is plugged
    /// in. frmMain hands it every WM_DEVICECHANGE.
    /// </summary>
    class DeviceManager : IDisposable
    {
        private static DeviceManager instance;

        public static DeviceManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new DeviceManager();
                return instance;
            }
        }

        public static void Destroy()
        {
            if (instance != null)
                instance.Dispose();
            instance = null;
        }

        public Express Express { get; private set; }
        public ExpressBootloader ExpressBootloader { get; private set; }

        /// <summary>
        /// Raised after a device change has been handled, on the thread that handled it.
        /// </summary>
        public event EventHandler DeviceChanged;

        private DeviceManager()
        {
            Express = new Express();
            ExpressBootloader.AvailableDevice += bootloader_available;
            connect_express();
            string[] bootloaders = ExpressBootloader.GetDevices();
            if (bootloaders != null && bootloaders.Length > 0)
                bootloader_available(new ExpressDeviceArgs("Express", bootloaders[0]));
        }

        private void connect_express()
        {
            if (Express.Connected)
                return;
            foreach (string port in Express.FindExpressPorts())
            {
                try
                {
                    Express.Connect(port);
                    return;
                }
                catch { }
            }
        }

        private void bootloader_available(ExpressDeviceArgs e)
        {
            if (ExpressBootloader != null)
                return;
            try
            {
                ExpressBootloader = new ExpressBootloader(e.Connection);
            }
            catch { }
        }

        public void DeviceChange(Message m)
        {
            ExpressBootloader.DeviceChange(m);
            if (ExpressBootloader != null)
            {
                // CheckRemoval closes a bootloader whose device has gone.
                ExpressBootloader.CheckRemoval();
                if (!ExpressBootloader.Connected)
                    ExpressBootloader = null;
            }

            Express.CheckPortRemoval();
            connect_express();

            if (DeviceChanged != null)
                DeviceChanged(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            ExpressBootloader.AvailableDevice -= bootloader_available;
            Express.Dispose();
            if (ExpressBootloader != null)
                ExpressBootloader.Dispose();
        }
    }

    /// <summary>
    /// Percentage from Reprogram stays within 0 to 100; a failure is reported with 100 and the
    /// error text.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public int Percentage { get; private set; }

        public ProgressEventArgs(string msg, int percent)
        {
            Message = msg;
            Percentage = percent;
        }
    }

    /// <summary>
    /// Talks to a recorder over HID reports. Static members track which matching devices are
    /// plugged in; each instance owns one open device and its read loop.
    /// </summary>
    class ExpressBootloader : IDisposable
    {
        public const int WM_DEVICECHANGE = NativeWindowMessages.WM_DEVICECHANGE;

        /// <summary>
        /// Get list of device connection strings (can be passed
        /// directly to constructor)
        /// </summary>
        public static string[] GetDevices()
        {
            // get list of all connected devices
            String[] devList = new string[32];              // maximum of 32 connected devices
            initHidGuid();

            // Up to 32 paths are looked for; a failed lookup returns null rather than an empty
            // array.
            if (!devMan.FindDeviceFromGuid(hidGuid, ref devList))
            {
                return null;
            }

            // The list is rebuilt from scratch so paths of unplugged devices do not linger.
            devices.Clear();

            foreach (String dev in devList)
            {
                if (checkHidDevice(dev))
                {
                    devices.Add(dev, "Express");
                }
            }

            string[] ret = new string[devices.Count];
            devices.Keys.CopyTo(ret, 0);

            return ret;
        }

        private static bool checkHidDevice(string hidPath)
        {
            SafeFileHandle hidHandle;
            bool ret = false;
            // Open the device with no access to the device
            // I know you're supposed to use GENERIC_READ|GENERIC_WRITE
            // but this way allows us to open mouse devices as well
            // as keyboards or other keyboard devices
            // SHARE_READ|SHARE_WRITE because if the device
            // has already been successfully opened exclusively
            // by another process we still want to be able to get the
            // information from it.


            hidHandle = FileIO.NativeMethods.CreateFile(
                hidPath,
                0,
                NativeFileIO.FileShare.FILE_SHARE_READ | NativeFileIO.FileShare.FILE_SHARE_WRITE,
                IntPtr.Zero, // no SECURITY_ATTRIBUTES structure
                NativeFileIO.CreationDisposition.OPEN_EXISTING, // No special create flags
                NativeFileIO.CreateFileAttributes.NONE,
                IntPtr.Zero); // No template file
            // Make sure we got a valid handle
            if (!hidHandle.IsInvalid)
            {
                // Set the Size to the number of bytes in the structure
                myHID.DeviceAttributes.Size = Marshal.SizeOf(myHID.DeviceAttributes);
                // The next call will get the device's attributes and
                // fill in the structure
                if (Hid.NativeMethods.HidD_GetAttributes(
                    hidHandle,
                    ref myHID.DeviceAttributes))
                {
                    // Only the recorder's vendor and product ids count; any other HID device is
                    // rejected.
                    if (myHID.DeviceAttributes.VendorID == BOOTLOADER_VID &&
                        myHID.DeviceAttributes.ProductID == BOOTLOADER_PID)
                    {
                        ret = true;
                    }
                }
            }

            // Closed on every path, including when the open failed, so no probe handle outlives
            // the check.
            hidHandle.Close();
            return ret;
        }
        public static event ExpressDeviceEvent AvailableDevice;

        private static void initHidGuid()
        {
            // The class GUID is fetched once and reused by later calls.
            if (hidGuid == Guid.Empty)
            {
                Hid.NativeMethods.HidD_GetHidGuid(ref hidGuid);
            }
        }

        // all the USB events come to the form.window for
        // the managed app. If your program will process those
        // events from somewhere other than the form window's WndProc
        // method, you'll need to forward WM_DEVICECHANGE events to
        // this method so Windows can send HID-class device notifications
        // to the selected control.

        public static IntPtr RegisterDeviceNotification(IntPtr hWin)
        {
            IntPtr hNotify = IntPtr.Zero;
            initHidGuid();
            devMan.RegisterForDeviceNotifications(hWin, hidGuid, ref hNotify);
            return hNotify;
        }
        public static void UnregisterDeviceNotification(IntPtr hNotify)
        {
            DeviceManagement.NativeMethods.UnregisterDeviceNotification(hNotify);
        }
        public static void DeviceChange(Message m)
        {
            // Trap WM_DEVICECHANGE for Arrival and Removal events

            if (m.LParam == IntPtr.Zero)
            {
                // Messages without a broadcast header carry no path to look at.
                return;
            }

            string path = getDeviceMessagePath(m);

            bool arrival = false;
            // DBT_DEVICEARRIVAL - A device or piece of media
            // has been inserted and is now available.
            if (m.WParam.ToInt32() == NativeWindowMessages.DBT_DEVICEREMOVECOMPLETE)
            {
                // Removal is not checked against the vendor and product ids, since a removed
                // device can no longer be opened; unknown paths are simply not found below.
                arrival = false;
            }
            else if (m.WParam.ToInt32() == NativeWindowMessages.DBT_DEVICEARRIVAL)
            {
                // Now find out if it's one of the devices in
                // this program's device class.
                if (checkHidDevice(path))
                {
                    arrival = true;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (arrival)
            {
                // A repeated arrival for a known path is ignored, so the event fires once per
                // plug-in. Handlers run on the thread that delivered the message.
                if (!devices.ContainsKey(path))
                {
                    devices.Add(path, "Express");

                    if (AvailableDevice != null)
                    {
                        AvailableDevice(new ExpressDeviceArgs("Express", path));
                    }
                }
            }
            else
            {
                if (devices.ContainsKey(path))
                {
                    // CheckRemoval relies on this entry disappearing to close an open connection.
                    devices.Remove(path);
                }
            }
        }
        
        private static string getDeviceMessagePath(Message m)
        {
            // The WParam value identifies what Is occurring.
            // The LParam value points to a DEV_BROADCAST_HDR 
            // structure.

            DeviceManagement.DEV_BROADCAST_DEVICEINTERFACE_1 devBroadcastDeviceInterface = new DeviceManagement.DEV_BROADCAST_DEVICEINTERFACE_1();
            DeviceManagement.DEV_BROADCAST_HDR devBroadcastHeader = new DeviceManagement.DEV_BROADCAST_HDR();

            Marshal.PtrToStructure(m.LParam, devBroadcastHeader);

            // The dbch_devicetype parameter indicates whether the event relates to a device interface or a
            // device handle. If dbch_devicetype is DBT_DEVTYP_DEVICEINTERFACE, you can access the event-specific
            // information in the event buffer by using the DEV_BROADCAST_DEVICEINTERFACE_1 structure.

            if (devBroadcastHeader.dbch_devicetype == DeviceManagement.NativeMethods.DBT_DEVTYP_DEVICEINTERFACE)
            {
                // Store the length of the device name
                int devPathLength = (devBroadcastHeader.dbch_size - 32) / 2;
                // Allocate and intialize the memory
                devBroadcastDeviceInterface.dbcc_name = new char[devPathLength + 1];
                // The name length is (dbch_size - 32) / 2 characters; a dbch_size of 132 gives 50.
                // One extra slot is allocated, and the string takes only the first devPathLength
                // characters.
                Marshal.PtrToStructure(m.LParam, devBroadcastDeviceInterface);

                // Build a string containing the device path
                string path = new string(devBroadcastDeviceInterface.dbcc_name, 0, devPathLength);
                return path;
            }
            // Any other notification type yields an empty path.
            return string.Empty;
        }
        #region "Devices"

        private static DeviceManagement devMan = new DeviceManagement();
        private static Hid myHID = new Hid();
        private static Guid hidGuid = Guid.Empty;

        private string devfile;
        private static Dictionary<string, string> devices = new Dictionary<string, string>();
        #endregion

        #region "Private variables"
        private const int BOOTLOADER_VID = 8743;
        private const int BOOTLOADER_PID = 61443;

        // constants
        private const int HEADER_SIZE = 4;
        /// <summary>
        /// Sectors 63 up to but not including 512 are programmed; sector 63 is 32 bytes long, every
        /// later one 512.
        /// </summary>
        private const int SECTOR_START = 63;
        private const int SECTOR_END = 512;
        private const int SECTOR_1_SIZE = 32;
        private const int SECTOR_SIZE = 512;
        private const int BIN_FILE_LENGTH = 229926;
        private const byte FILL_VAL = 0xFF;
        /// <summary>
        /// Bytes per memory block; with the three-byte command header a block is 61 bytes and must
        /// fit in a report minus its two framing bytes.
        /// </summary>
        private const int HEX_BLOCK_SIZE = 58;


        /// <summary>
        /// hidLock guards the handle, stream and read state; rx_lock guards only the last reply.
        /// </summary>
        private object hidLock = new object();
        private SafeFileHandle hidHandle;
        private FileStream hidData;
        private IAsyncResult hidReadResult = null;
        private IntPtr devNotifyHandle = IntPtr.Zero;
        private byte[] rxbuf = null;
        private ManualResetEvent rx_event = null;
        private object rx_lock = new object();
        private byte[] rx_buffer = null;
        public EventHandler<ProgressEventArgs> Progress;

        #endregion
        #region "Functions"
        public ExpressBootloader(string connection)
        {
            devfile = connection;

            Hid.NativeMethods.HidD_GetHidGuid(ref hidGuid);

            // Opening may throw, so an instance exists only if the device could be opened.
            connect();
        }
        public void Dispose()
        {
            if (rx_event != null)
            {
                rx_event.Close();
            }

            disconnect();
        }
        private void connect()
        {
            // hidLock is still held when the read loop starts below; the lock is reentrant, so the
            // lock taken in hidReadReady on the same thread does not deadlock.
            lock (hidLock)
            {
                hidHandle = FileIO.NativeMethods.CreateFile(
                    devfile,
                    NativeFileIO.FileAccess.GENERIC_READ | NativeFileIO.FileAccess.GENERIC_WRITE,
                    NativeFileIO.FileShare.FILE_SHARE_READ  | NativeFileIO.FileShare.FILE_SHARE_WRITE,
                    IntPtr.Zero, // no SECURITY_ATTRIBUTES structure
                    NativeFileIO.CreationDisposition.OPEN_EXISTING, // No special create flags
                    NativeFileIO.CreateFileAttributes.FILE_FLAG_OVERLAPPED, // Open in asynchronous(overlapped) mode
                    IntPtr.Zero); // No template file
                if (hidHandle.IsInvalid)
                {
                    throw new Exception("Cannot use HID device, it may be in use");
                }

                // Get a myHID.Capabilities structure
                myHID.Capabilities = myHID.GetDeviceCapabilities(hidHandle);

                if (myHID.Capabilities.InputReportByteLength > 0)
                {
                    // rxbuf is one input report long, so every read and every outgoing report has
                    // exactly this size.
                    rxbuf = new byte[myHID.Capabilities.InputReportByteLength];
                    hidData = new FileStream(
                        hidHandle, // file handle
                        FileAccess.ReadWrite,
                        myHID.Capabilities.InputReportByteLength,
                        true); // Open in asynchronous(overlapped) mode

                    // A reconnect keeps the event it already has, so no handle is left unclosed.
                    if (rx_event == null) rx_event = new ManualResetEvent(false);
                }
                else
                {
                    throw new Exception("HID Device has no input report");
                }

                // start asynchronous receive
                hidReadReady(null);
            }
        }
        public bool Connected
        {
            get
            {
                lock (hidLock)
                {
                    // False after disconnect, which sets hidData to null.
                    return (hidData != null && hidData.CanWrite);
                }
            }
        }
        private void disconnect()
        {
            lock (hidLock)
            {
                if (hidData != null)
                {
                    hidData.Close();
                    hidData.Dispose();
                    hidData = null;
                }

                if (hidHandle != null)
                {
                    hidHandle.Close();
                    hidHandle.Dispose();
                    hidHandle = null;
                }
            }

            lock (hidLock)
            {
                // Clearing the pending read makes the read callback return without starting
                // another read.
                if (hidReadResult != null)
                {
                    hidReadResult = null;
                }
            }
        }
        public void CheckRemoval()
        {
            // devices is filled by GetDevices and DeviceChange; once the path is gone the
            // connection is closed.
            if (!devices.ContainsKey(devfile))
            {
                disconnect();
            }
        }
        public void Send(string txt)
        {
            Send(ASCIIEncoding.ASCII.GetBytes(txt));
        }
        public void Send(byte[] data)
        {
            // Empty data sends nothing, not even an empty report.
            if (data.Length == 0)
            {
                return;
            }

            lock (hidLock)
            {
                if (hidData == null || !hidData.CanWrite)
                {
                    return;
                }
            }

            // maximum write of "txrxbuf.Length - 2"
            // (buffer - HID report length byte - byte count length byte)
            List<byte> txVals = new List<byte>(data);

            int len;
            byte [] txrxbuf;

            while (txVals.Count > 0)
            {
                // The lock is taken per report, not per message, so reports from another caller
                // may be interleaved between chunks.
                lock (hidLock)
                {
                    len = txVals.Count;
                    // Each report carries at most rxbuf.Length - 2 payload bytes: with a 64-byte
                    // report, 130 bytes go out as 62, 62 and 6.
                    if (len > (rxbuf.Length - 2))
                    {
                        len = (rxbuf.Length - 2);
                    }

                    txrxbuf = new byte[rxbuf.Length];
                    // Convert.ToByte throws OverflowException above 255, so a report cannot carry
                    // more than 255 payload bytes.
                    txrxbuf[1] = Convert.ToByte(len);
                    txVals.CopyTo(0, txrxbuf, 2, len);

                    // Send a report to the device.
                    if (!sendReport(txrxbuf))
                    {
                        // A failed write closes the connection and drops the rest of the message
                        // without telling the caller.
                        disconnect();
                        break;
                    }
                    txVals.RemoveRange(0, len);
                }
            }
        }
        private bool sendReport(byte[] data)
        {
            // Only full-size reports are written.
            if (data.Length != rxbuf.Length)
            {
                return false;
            }

            // Byte 0 is always overwritten with report id 0, whatever the caller put there.
            data[0] = 0; // status/report
            try
            {
                hidData.Write(data, 0, data.Length);
                return true;

            }
            catch { }
            // Any write exception is reported as false.
            return false;
        }

        private void hidReadReady(IAsyncResult readResult)
        {
            // A null result only starts the loop, as connect does.
            if (readResult != null)
            {
                int numBytesRead = 0;

                lock (hidLock)
                {
                    // Null after disconnect, so a read completing on a closed stream is ignored
                    // and no new read is started.
                    if (hidReadResult == null)
                    {
                        return;
                    }

                    try
                    {
                        numBytesRead = hidData.EndRead(readResult);
                    }
                    catch
                    {
                        // A failed EndRead counts as zero bytes and the reply is dropped.
                        numBytesRead = 0;
                    }
                }

                // A reply must have report id 0 and a non-zero count in byte 1; the payload starts
                // at byte 2.
                if (numBytesRead > 2 && rxbuf[0] == 0 && rxbuf[1] > 0)
                {
                    // our expected response
                    byte[] txrx = new byte[rxbuf[1]];
                    // Copied out before the next BeginRead reuses rxbuf.
                    Array.Copy(rxbuf, 2, txrx, 0, txrx.Length);
                    process_rx(txrx);
                }
            }

            lock (hidLock)
            {
                // Starting a new read only while connected ends the loop after disconnect.
                if (Connected)
                {
                    try
                    {
                        hidReadResult = hidData.BeginRead(
                            rxbuf, // buffer
                            0, // byte offset
                            rxbuf.Length, // maximum number of bytes
                            new AsyncCallback(hidReadReady), // callback
                            null);
                    }
                    catch (IOException)
                    {
                        disconnect();
                        return;
                    }
                }
            }
        }
        private void process_rx(byte[] rx)
        {
            lock (rx_lock)
            {
                // Only the latest reply is kept; a later one overwrites an unread earlier one.
                rx_buffer = rx;
            }
            rx_event.Set();
        }
        private bool Command(byte[] tx, out byte[] rx, int timeout=500)
        {
            rx = null;

            try
            {
                // Reset before sending so a reply to an earlier command cannot satisfy this wait
                // and a fast reply to this one is not missed. After Dispose the event is closed
                // and this throws ObjectDisposedException.
                rx_event.Reset();
            }
            catch (ObjectDisposedException)
            {
                disconnect();
                throw;
            }

            Send(tx);

            // The default wait is 500 ms; false means no reply in time, and rx stays null.
            if (rx_event.WaitOne(timeout))
            {
                lock (rx_lock)
                {
                    rx = rx_buffer;
                }
                return true;
            }
            return false;            
        }
        private void status(string message, int percentage)
        {
            if (Progress != null)
            {
                Progress(this, new ProgressEventArgs(message, percentage));
            }
        }
        /// <summary>
        /// Byte offset of a sector in the firmware file: sector 63 at 4, right after the header;
        /// sector 64 at 36; sector 65 at 548; sector 512 at 229412. Below 63 the result is -1.
        /// </summary>
        private int sector_start(int sector)
        {
            if (sector < SECTOR_START)
            {
                return -1;
            }
            else if (sector == SECTOR_START)
            {
                return HEADER_SIZE;
            }
            return HEADER_SIZE + SECTOR_1_SIZE + (((sector - SECTOR_START) - 1) * SECTOR_SIZE);
        }
        private byte[] send_memory_block(ushort offset, byte[] data)
        {
            List<byte> ret = new List<byte>();
            // Block layout: command byte, offset high byte, offset low byte, then the data.
            ret.Add(100);
            ret.Add((byte)(offset >> 8));
            ret.Add((byte)(offset & 0xFF));
            ret.AddRange(data);

            return ret.ToArray();
        }
        private void program_sector(ushort sector, int address, byte[] data)
        {
            byte[] tx;
            CRC16 crc = new CRC16();

            // select sector
            if (!select_sector(sector))
            {
                throw new Exception("Failed to set sector number " + sector);
            }

            // offset is a ushort; sector data is at most 512 bytes here, so it does not wrap.
            ushort offset = 0;

            // send data
            while (offset < data.Length)
            {
                // A 512-byte sector goes out as eight 58-byte blocks and one of 48; sector 63's 32
                // bytes go as one block.
                int step = Math.Min(HEX_BLOCK_SIZE, (data.Length - offset));

                byte[] val = new byte[step];
                Array.Copy(data, offset, val, 0, val.Length);

                // update CRC
                crc.Update(val);

                // send data
                if (!Command(send_memory_block(offset, val), out tx))
                {
                    throw new Exception("Failed to send block " + sector + ", " + offset);
                }

                offset += (ushort)(val.Length);
            }

            byte[] fill = new byte[] { FILL_VAL }; // unused values
            // The CRC always covers 512 bytes, padding short sectors with 0xFF, so sector 63 is
            // checked as 32 data bytes plus 480 fill bytes. Only the real data is sent.
            while (offset < SECTOR_SIZE)
            {
                crc.Update(fill);
                offset++;
            }

            // The device checks the CRC before writing and again after; any failure throws so
            // Reprogram retries the whole sector from select.
            if (!confirm_block(sector, crc.Value))
            {
                throw new Exception("Confirm block failed " + sector);
            }

            if (!write_block(sector))
            {
                throw new Exception("Failed to write sector " + sector);
            }

            if (!verify_block(sector, crc.Value))
            {
                throw new Exception("Verify block failed " + sector);
            }
        }

        public bool Reprogram(byte[] binfile)
        {
            // The first four bytes are the HEADER_SIZE header and must read "ABBL"; sector 63 data
            // starts right after them.
            if (binfile[0] != (byte)'A' ||
                binfile[1] != (byte)'B' ||
                binfile[2] != (byte)'B' ||
                binfile[3] != (byte)'L')
            {
                status("Invalid firmware file", 0);
                return false;
            }

            // check CRC
            CRC16 crc = new CRC16();
            crc.Update(binfile, 0, binfile.Length - 2);

            // extract checksum from last two bytes, and compare
            int chksum = binfile[binfile.Length - 1] << 8 | binfile[binfile.Length - 2];
            // The checksum is stored low byte first: trailing bytes 0x34, 0x12 give 0x1234. It
            // covers everything except those two bytes.
            if (chksum != crc.Value)
            {
                status("Invalid firmware file", 0);
                return false;
            }

            int retry = 0;
            ushort sector = SECTOR_START;
            while (sector < SECTOR_END)
            {
                // get start of this sector
                int index = sector_start(sector);

                // calculate length of sector, accounting for sector 1 being a different length
                int next_sector = sector_start(sector + 1);
                // 32 for sector 63, 512 for every later one. A final partial sector is never sent:
                // the loop stops once a whole sector would run past the file.
                int length = next_sector - index;

                // if we have exceed file length, exit early, required if the firmware .bin file
                // is not of a fixed length
                if (next_sector > binfile.Length) { break; }

                // copy data for this sector
                byte[] txrx = new byte[length];
                Array.Copy(binfile, index, txrx, 0, txrx.Length);

                // trying downloading this block
                status("Sector " + sector.ToString(), 100 * index / binfile.Length);
                // Progress is the sector's start offset as a share of the file, so it stays below
                // 100 until the end; sector 64 of a 229926-byte file reports 0.
                try
                {
                    if (!Connected)
                    {
                        // A lost connection is reopened here; if that throws, the catch below
                        // retries the same sector.
                        connect();
                    }

                    program_sector(sector, index, txrx);

                    sector++;
                    // The retry count is per sector and restarts after each success.
                    retry = 0;
                }
                catch (Exception e)
                {
                    // Sector 63 gets up to 20 one-second retries, every other sector up to 10 at
                    // 100 ms; past that the error text is reported with 100 and programming stops.
                    if (sector == SECTOR_START && retry < 20)
                    {
                        // reconnecting to device after sector 63 can take forever
                        Thread.Sleep(1000);
                    }
                    else if (retry < 10)
                    {
                        Thread.Sleep(100);
                    }
                    else
                    {
                        status(e.Message, 100);
                        return false;
                    }
                    retry++;
                }
            }

            status("Programming complete.", 100);

            return true;
        }

        private bool command_success(byte[] tx)
        {
            byte[] rx;
            if (Command(tx, out rx))
            {
                // A reply shorter than two bytes counts as failure; byte 1 equal to 1 means
                // success.
                if (rx.Length >= 2)
                {
                    return (rx[1] == 1); // success
                }
            }

            return false;
        }
        private bool select_sector(ushort sector)
        {
            // Sector numbers and CRCs go out high byte first.
            byte[] tx = new byte[] { 110, (byte)(sector >> 8), (byte)(sector & 0xFF) }; // select sector
            return command_success(tx);
        }
        private bool confirm_block(ushort sector, ushort crc)
        {
            byte[] tx = new byte[] { 99, (byte)(sector >> 8), (byte)(sector & 0xFF), (byte)(crc >> 8), (byte)(crc & 0xFF) }; // confirm block
            return command_success(tx);
        }
        private bool write_block(ushort sector)
        {
            byte[] tx = new byte[] { 119, // write block
                                (byte)(sector >> 8), (byte)(sector & 0xFF) };
            return command_success(tx);
        }
        private bool verify_block(ushort sector, ushort crc)
        {
            byte[] tx = new byte[] { 107, // verify block
                                (byte)(sector >> 8), (byte)(sector & 0xFF), (byte)(crc >> 8), (byte)(crc & 0xFF) };
            return command_success(tx);
        }

        public void StartApplication()
        {
            // Sent as a single report with no reply awaited.
            Send("r"); // reset and start main application
        }
        #endregion
    }
}
