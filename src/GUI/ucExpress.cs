/*
 * Shows an Express device's details and lets the user change its firmware, clock, timezone,
 * sensitivity, recording mode and data divider, and it runs firmware reprogramming through the
 * device's bootloader. Loading subscribes once to DeviceManager's DeviceChanged event, and every
 * change re-runs load_express. That method fills in the device labels at once and reads the slower
 * settings on a ThreadPool thread, handing each result to a property setter that moves the work to
 * the UI thread. Button groups write changes to the device on pool threads and then read the value
 * back. A non-null bootloader (bl) marks reprogramming as busy, which blocks reloads and unloading
 * until reprogram_complete clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using GalveRen.Properties;

namespace GalveRen.GUI
{
    public class ucExpress : UserControl, IMainContent
    {
        private bool loaded = false;
        /// <summary>
        /// Controls are grouped by screen section so that clear() and the loaders can hide or show
        /// a whole section at once.
        /// </summary>
        private Control[] device_info_controls, firmware_controls, clock_controls, sensitivity_controls, mode_controls, datadiv_controls;
        private HighlightGroup firmware_highlight = new HighlightGroup();
        private HighlightGroup clock_highlight = new HighlightGroup();
        private HighlightGroup timezone_highlight = new HighlightGroup();
        private ButtonGroup<int> sensitivity_buttons = new ButtonGroup<int>();
        private ButtonGroup<Express.Mode> mode_buttons = new ButtonGroup<Express.Mode>();
        private ButtonGroup<int> datadiv_buttons = new ButtonGroup<int>();
        /// <summary>
        /// Maps trackbar positions 0..10 (the designer sets Maximum = 10) to device sensitivity
        /// values. The entries must be ascending for custom_sensitivity_lookup to work, and the
        /// button values 115, 49 and 18 must be entries here.
        /// </summary>
        private readonly int[] custom_sensitivity_levels = new int[] { 11, 18, 26, 35, 49, 63, 89, 115, 155, 205, 255 };
        /// <summary>
        /// Guards new_sensitivity, which both the UI thread and the upload worker in
        /// sensitivity_Changed read and write.
        /// </summary>
        private object sensitivity_sync = new object();
        private Express ex_reprogramming;
        /// <summary>
        /// Non-null only while a reprogram is running. ProgrammingBusy is derived from it.
        /// </summary>
        private ExpressBootloader bl;
        /// <summary>
        /// Firmware image passed to Reprogram. start_programming loads it from Resources.
        /// </summary>
        private byte[] binfile;
        /// <summary>
        /// Holds the most recent progress message so that a failed reprogram can show it in the
        /// error box.
        /// </summary>
        private string reprogram_error = null;
        /// <summary>
        /// -1 means no upload is pending and no worker is running. Any other value is the latest
        /// sensitivity still waiting to be written to the device.
        /// </summary>
        private int new_sensitivity = -1;

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel table;
        private ThemedLabel lblSerialNumber;
        private ThemedLabel lblHardwareVersion;
        private ThemedLabel lblFirmwareTitle;
        private ThemedLabel lblFirmwareVersion;
        private ThemedButton btnFirmware;
        private ThemedLabel lblClockTitle;
        private ThemedLabel lblClock;
        private ThemedButton btnClock;
        private ThemedLabel lblSensitivityTitle;
        private ThemedButton btnSensitivityHigh;
        private ThemedButton btnSensitivityMedium;
        private ThemedButton btnSensitivityLow;
        private ThemedButton btnCreateSchedule;
        private ThemedLabel lblRecordModeTitle;
        private ThemedButton btnModeSchedule;
        private ThemedButton btnModeNight;
        private ThemedButton btnModeContinuous;
        private ThemedLabel lblDeviceType;
        private ThemedLabel lblDataDivTitle;
        private ThemedButton btnDataDiv4;
        private ThemedButton btnDataDiv16;
        private ThemedButton btnDataDiv8;
        private ThemedButton btnDataDiv32;
        private ToolTip toolTip1;
        private ThemedLabel lblTimezoneTitle;
        private TrackBar trackSensitivity;
        private ThemedLabel lblSensitivity;
        private Panel pnlSensitivityButtons;
        private ProgressBar progressProgramming;
        private PictureBox picBootloader;
        private ThemedLabel lblInstructions;
        private ThemedButton btnRecovery;
        private ThemedTextBox txtTimezone;
        private ThemedButton btnTimezone;
        private ThemedButton btnFindTimezone;
        private ThemedLabel lblDeviceTitle;
        private ThemedLabel lblSerialnumberTitle;
        private ThemedLabel lblHardwareTitle;

        public ucExpress()
        {
            InitializeComponent();
            
            // Device info for Express
            device_info_controls = new Control[] { lblDeviceTitle, lblDeviceType, lblSerialnumberTitle, lblSerialNumber, lblHardwareTitle, lblHardwareVersion };
            // Firmware for Express
            firmware_controls = new Control[] { lblFirmwareTitle, lblFirmwareVersion, btnFirmware, progressProgramming };
            // Clock for Express
            clock_controls = new Control[] { lblClockTitle, lblClock, btnClock, lblTimezoneTitle, txtTimezone, btnTimezone, btnFindTimezone };
            // Sensitivity for Express
            sensitivity_controls = new Control[] { lblSensitivityTitle, trackSensitivity, lblSensitivity, pnlSensitivityButtons };
            // Recording mode for Express
            mode_controls = new Control[] { lblRecordModeTitle, btnModeSchedule, btnModeNight, btnModeContinuous, btnCreateSchedule };
            // Data divider (compression ratio) for Express
            datadiv_controls = new Control[] { lblDataDivTitle, btnDataDiv4, btnDataDiv8, btnDataDiv16, btnDataDiv32 };

            // firmware_highlight highlight group will highlight each of the firmware controls
            firmware_highlight.AddRange(new Control[] { lblFirmwareVersion, btnFirmware, progressProgramming });
            // Stretches the highlight from the version label across to the button column, the same
            // way as the clock and timezone rows below.
            firmware_highlight.MinWidth = btnFirmware.Left - lblFirmwareVersion.Left;

            // clock and timezone highlight groups
            clock_highlight.AddRange(new Control[] { lblClock, btnClock });
            timezone_highlight.AddRange(new Control[] { txtTimezone, btnTimezone, btnFindTimezone });

            // Set the minimum width of the clock and timezone highlight to be the difference
            // in lefts of the labels and buttons to make them line up nice.
            clock_highlight.MinWidth = btnClock.Left - lblClock.Left;
            timezone_highlight.MinWidth = btnTimezone.Left - txtTimezone.Left;

            // sensitivity button group
            sensitivity_buttons.Add(btnSensitivityHigh, 115);
            // These values are entries of custom_sensitivity_levels (indexes 7, 4 and 1), so
            // selecting a button lands on an exact trackbar position.
            sensitivity_buttons.Add(btnSensitivityMedium, 49);
            sensitivity_buttons.Add(btnSensitivityLow, 18);
            // Button presses go through sensitivity_Changed, so they use the same coalescing
            // upload as the trackbar.
            sensitivity_buttons.SelectionChanged += new EventHandler(sensitivity_buttons_SelectionChanged);
            // mode button group
            mode_buttons.Add(btnModeSchedule, Express.Mode.Scheduled);
            mode_buttons.Add(btnModeNight, Express.Mode.NightOnly);
            mode_buttons.Add(btnModeContinuous, Express.Mode.Continuous);
            mode_buttons.SelectionChanged += new EventHandler(mode_buttons_SelectionChanged);
            // datadiv button group
            datadiv_buttons.Add(btnDataDiv4, 4);
            datadiv_buttons.Add(btnDataDiv8, 8);
            datadiv_buttons.Add(btnDataDiv16, 16);
            datadiv_buttons.Add(btnDataDiv32, 32);
            datadiv_buttons.SelectionChanged += new EventHandler(datadiv_buttons_SelectionChanged);
        }

        /// <summary>
        /// The loaded flag makes sure the DeviceChanged handler is attached only once, however many
        /// times the view is shown. The display is refreshed on every call.
        /// </summary>
        public void Loading()
        {
            // Called when this view loads to the main window
            // Register for device change event, and load device list
            if (!loaded)
            {
                loaded = true;
                DeviceManager.Instance.DeviceChanged += this.Instance_DeviceChange;
            }
            load_express();
        }

        /// <summary>
        /// Returning false keeps the view in place while a firmware upgrade is writing to the
        /// device.
        /// </summary>
        public bool Unload()
        {
            // Called before this view unloads from main window
            if (ProgrammingBusy) return false;
            return true;
        }

        /// <summary>
        /// Every device connect or disconnect rebuilds the whole display through load_express.
        /// </summary>
        public void Instance_DeviceChange(Object sender, EventArgs e)
        {
            // device list has changed, eg one or more had been connected or disconnected
            // Must call the BeginInvoke, since the DeviceManager may raise this event from a non-UI thread
            this.BeginInvoke(new MethodInvoker(this.load_express));
        }

        #region Begin loading an Express device

        /// <summary>
        /// Each flag clears one section (device info, firmware, settings). The instructions,
        /// recovery button and bootloader picture are always hidden.
        /// </summary>
        private void clear(bool device, bool firmware, bool settings)
        {
            // Clears out the currently displayed information
            lblInstructions.Visible = false;
            btnRecovery.Visible = false;
            picBootloader.Visible = false;
            if (device)
            {
                lblDeviceType.Text = "";
                lblSerialNumber.Text = "";
                lblHardwareVersion.Text = "";
                device_info_controls.ToList().ForEach(x => { x.Visible = false; });
            }
            if (firmware)
            {
                lblFirmwareVersion.Text = "";
                firmware_highlight.Enabled = false;
                firmware_controls.ToList().ForEach(x => { x.Visible = false; });
            }
            if (settings)
            {
                clock_highlight.Enabled = false;
                timezone_highlight.Enabled = false;
                clock_controls.ToList().ForEach(x => { x.Visible = false; });
                sensitivity_controls.ToList().ForEach(x => { x.Visible = false; });
                mode_controls.ToList().ForEach(x => { x.Visible = false; });
                datadiv_controls.ToList().ForEach(x => { x.Visible = false; });
            }
        }

        /// <summary>
        /// There are three outcomes: a connected device gets a full load, a device sitting in its
        /// bootloader goes straight into reprogramming, and otherwise connection instructions are
        /// shown.
        /// </summary>
        private void load_express()
        {
            bool connected = DeviceManager.Instance.Express.Connected;
            // Device-change events raised while the bootloader is in use are ignored, so the
            // programming display is not wiped.
            if (ProgrammingBusy) return;

            if (connected)
            {
                // Load specific details of the express
                Express e = DeviceManager.Instance.Express;
                clear(true, true, true);
                lblDeviceType.Text = e.ProductName;
                lblSerialNumber.Text = e.ID;
                lblHardwareVersion.Text = e.HardwareRevision;
                device_info_controls.ToList().ForEach(x => { x.Visible = true; });

                // Load the firmware and settings (clock, sensitivity, recording mode, data divider)
                // all in arbitrary order in the background
                ThreadPool.QueueUserWorkItem(o =>
                {
                    // These calls run on a pool thread because each one reads from the device.
                    // Each setter posts its own UI update, so the sections can appear in any
                    // order.
                    load_firmware(e);
                    load_clock(e);
                    Sensitivity = e.Sensitivity;
                    // If the device reports no mode, the enum's default value is shown.
                    Mode = e.RecordMode.GetValueOrDefault();
                    DataDiv = e.DataDivider;
                });
            }
            else
            {
                // Check if they're even detectable - if not display some general instructions on
                // how to connect it for configuration
                if (DeviceManager.Instance.ExpressBootloader != null)
                    start_programming(DeviceManager.Instance.ExpressBootloader);
                else
                    general_instructions();
            }
        }

        /// <summary>
        /// Shown when neither a running device nor a bootloader is detected. The serial number
        /// label is reused for the status text.
        /// </summary>
        private void general_instructions()
        {
            // Instruct on general device connection procedure
            clear(true, true, true);
            lblSerialNumber.Text = "No Detector Found";
            lblInstructions.Text = Resources.ExpressConnectInstructions;
            lblInstructions.Visible = true;
            btnRecovery.Visible = true;
            picBootloader.Visible = false;
        }

        /// <summary>
        /// Switches the instructions to the recovery procedure and shows the bootloader picture.
        /// The recovery itself starts when load_express later detects the bootloader.
        /// </summary>
        private void btnRecovery_Click(Object sender, EventArgs e)
        {
            // Display firmware upgrade instructions
            lblInstructions.Text = Resources.ExpressRecoveryInstructions;
            btnRecovery.Visible = false;
            picBootloader.Visible = true;
        }

        /// <summary>
        /// An upgrade is offered only when the bundled version compares greater than the device's
        /// version. For example, bundled "V3C" against device "3B": the V is stripped, '3' equals
        /// '3', then 'C' &gt; 'B' gives 1, so the button is shown.
        /// </summary>
        private void load_firmware(Express e)
        {
            // Loads the firmware revision
            string firmware = e.SoftwareRevision;
            FirmwareVersion = firmware;
            FirmwareUpgradeVisible = !String.IsNullOrEmpty(firmware) &&
                new ExpressFirmwareCompare().Compare(Resources.ExpressFirmwareVersion, firmware) > 0;
        }

        private class ExpressFirmwareCompare : IComparer<string>
        {
            /// <summary>
            /// Compares only the common prefix, one character at a time, so "3C" against "3CP2"
            /// returns 0 and no upgrade is offered. A null argument would throw, which is why
            /// load_firmware checks for empty input first.
            /// </summary>
            public int Compare(string x, string y)
            {
                // Special compare routine that handles leading V
                // and comparing 3C against 3CP2
                if (x.StartsWith("V")) x = x.Substring(1);
                if (y.StartsWith("V")) y = y.Substring(1);

                for (int i = 0; (i < x.Length && i < y.Length); i++)
                {
                    if (x[i] > y[i]) return 1;
                    if (x[i] < y[i]) return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Always posts with BeginInvoke, so the control's handle must already exist. It is called
        /// both from worker threads and from programming_display.
        /// </summary>
        private string FirmwareVersion
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    lblFirmwareTitle.Visible = true;
                    lblFirmwareVersion.Text = value;
                    lblFirmwareVersion.Visible = true;
                }));
            }
        }

        /// <summary>
        /// Runs directly when already on the UI thread, otherwise it is posted. Orange means an
        /// upgrade is available and green means up to date. The button text is reset because
        /// programming_display changes it to "Programming...".
        /// </summary>
        private bool FirmwareUpgradeVisible
        {
            set
            {
                MethodInvoker m = new MethodInvoker(() =>
                {
                    firmware_highlight.Colour = value ? Style.OrangeTintBackground : Style.GreenTintBackground;
                    firmware_highlight.Enabled = true;
                    btnFirmware.Visible = value;
                    btnFirmware.Enabled = true;
                    btnFirmware.Text = "Upgrade Now";
                });
                if (this.InvokeRequired) this.BeginInvoke(m);
                else m();
            }
        }

        /// <summary>
        /// Treats the device RTC as local time in the device's own timezone, stored as minutes east
        /// of UTC. Example: tz = 600 and rtc = 10:00 give a device UTC of 00:00. If UtcNow is
        /// 00:00:45, the 45 s difference is over 30, so the clock is flagged. Nothing is displayed
        /// unless both values were read.
        /// </summary>
        private bool load_clock(Express e)
        {
            // Loads the clock and timezone on the device
            // Return true if the clock is good, false if it needs to be retried
            DateTime? rtc = e.RTCTime;
            int? tz = e.Timezone;
            // Read once so the clock check and the offset lookup both use the same instant.
            DateTime date = DateTime.UtcNow;
            if (!rtc.HasValue || !tz.HasValue) return false;

            RTCTime = rtc.Value;
            
            // Load the timezone
            TimeSpan tzspan = TimeSpan.FromMinutes(tz.Value);
            Timezone = tzspan;

            // Load whether or not the clock is correct (check to the nearest 30s)
            DateTime dt = rtc.Value.Subtract(tzspan);
            ClockIncorrect = Math.Abs(date.Subtract(dt).TotalSeconds) > 30;

            // Load whether or not the timezone is correct
            TimeZoneInfo current_timezone = TimeZoneInfo.Local;
            // GetUtcOffset includes daylight saving, so during DST a device set to its standard
            // offset is flagged as different.
            TimezoneIncorrect = tz.Value != current_timezone.GetUtcOffset(date).TotalMinutes;
            return true;
        }

        /// <summary>
        /// Makes up to five attempts 200 ms apart (about one second) and gives up silently if the
        /// device never answers.
        /// </summary>
        private void reload_clock(Express ex)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                // Load the clock a few times to guard against the device not answering yet
                for (int i = 0; i < 5; i++)
                {
                    if (load_clock(ex))
                        return;
                    Thread.Sleep(200);
                }
            });
        }

        /// <summary>
        /// Shown in 12-hour form, for example "9:15 AM".
        /// </summary>
        private DateTime RTCTime
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    lblClockTitle.Visible = true;
                    lblClock.Text = value.ToString("h:mm tt");
                    lblClock.Visible = true;
                }));
            }
        }

        /// <summary>
        /// Orange with a tooltip when the device clock is off by more than 30 s. Invalidate is
        /// needed because the highlight is drawn in table_Paint.
        /// </summary>
        private bool ClockIncorrect
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    btnClock.Visible = value;
                    toolTip1.SetToolTip(lblClock, value ? "Clock is incorrect." : null);
                    clock_highlight.Colour = value ? Style.OrangeTintBackground : Style.GreenTintBackground;
                    clock_highlight.Enabled = true;
                    table.Invalidate(); // Redraw highlight
                }));
            }
        }
        
        /// <summary>
        /// The device is given local time, which matches the way load_clock subtracts the device's
        /// offset to get UTC. The reload then confirms the new value.
        /// </summary>
        private void btnClock_Click(Object sender, EventArgs e)
        {
            Express ex = DeviceManager.Instance.Express;
            ex.RTCTime = DateTime.Now;
            reload_clock(ex);
        }

        /// <summary>
        /// The regex accepts an optional sign, a 1–2 digit hour and an optional ":mm". "+9:30"
        /// parses group 2 with TimeSpan.Parse to 9h30m, and "-5" becomes 5 hours, which is then
        /// negated. Text that fails to parse, such as "9:75", is caught and returns null, like any
        /// non-matching text.
        /// </summary>
        private TimeSpan? Timezone
        {
            get
            {
                // Parses the timezone box to determine a time zone offset
                Regex regex = new Regex(@"^([+-])?([0-9]{1,2}(\:[0-9]{2})?)$");
                Match m = regex.Match(txtTimezone.Text);
                if (m.Success)
                {
                    try
                    {
                        TimeSpan ts;
                        if (m.Groups[3].Success)    // Match eg +9:30
                            ts = TimeSpan.Parse(m.Groups[2].Value);
                        else    // Match eg +9
                            ts = TimeSpan.FromHours(int.Parse(m.Groups[2].Value));
                        // The sign is applied after parsing, so "-9:30" becomes -9h30m and not
                        // -9h+30m.
                        if (m.Groups[1].Value == "-") ts = -ts;     // add in negative sign
                        return ts;
                    }
                    catch { }
                }
                return null;
            }
            set
            {
                // Formats a time zone as a string (DST is not taken into account here, this simply displays the standard offset
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    lblTimezoneTitle.Visible = true;
                    txtTimezone.Visible = true;
                    TimeSpan val = value.GetValueOrDefault();
                    // Example: -5:30 has TotalHours of -5.5, which gives "-", then Hours -5
                    // becomes "05" and Minutes -30 becomes "30", producing "-05:30". A null value
                    // is shown as "+00:00". Writing the text raises TextChanged, which re-enables
                    // the Set button.
                    txtTimezone.Text = String.Format("{0}{1:d2}:{2:d2}", val.TotalHours < 0 ? "-" : "+", Math.Abs(val.Hours), Math.Abs(val.Minutes));
                    btnFindTimezone.Visible = true;
                }));
            }
        }

        /// <summary>
        /// Orange with a tooltip when the device offset differs from this computer's current UTC
        /// offset.
        /// </summary>
        private bool TimezoneIncorrect
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    toolTip1.SetToolTip(txtTimezone, value ? "Timezone is different to this computer." : null);
                    timezone_highlight.Colour = value ? Style.OrangeTintBackground : Style.GreenTintBackground;
                    timezone_highlight.Enabled = true;
                    table.Invalidate(); // Redraw highlight
                }));
            }
        }

        /// <summary>
        /// The Set button stays enabled only while the text parses through the Timezone getter.
        /// </summary>
        private void txtTimezone_TextChanged(Object sender, EventArgs e)
        {
            // Validate stuff above, enable set timezone button if timezone is viable
            btnTimezone.Enabled = Timezone.HasValue;
        }

        /// <summary>
        /// Any typing reveals the Set button. Whether it is enabled is decided by TextChanged.
        /// </summary>
        private void txtTimezone_KeyPress(Object sender, KeyPressEventArgs e)
        {
            btnTimezone.Visible = true;
        }

        /// <summary>
        /// The offset is sent as whole minutes. The button is disabled and hidden so it cannot be
        /// pressed twice, and it reappears on the next keypress or lookup.
        /// </summary>
        private void btnTimezone_Click(Object sender, EventArgs e)
        {
            TimeSpan? tz = Timezone;
            if (!tz.HasValue) return;

            btnTimezone.Enabled = false;
            Express ex = DeviceManager.Instance.Express;
            ex.Timezone = (int)tz.Value.TotalMinutes;

            // reload the clock a few times to ensure if the timezone changed it's correct
            reload_clock(ex);

            btnTimezone.Visible = false;
        }

        /// <summary>
        /// The lookup runs on a pool thread. The button stays disabled and shows "Loading..." until
        /// find_timezone restores it.
        /// </summary>
        private void btnFindTimezone_Click(Object sender, EventArgs e)
        {
            // Show a map of the world where someone can click and it determines the timezone
            using (frmFindLocation f = new frmFindLocation())
            {
                if (f.ShowDialog() == DialogResult.OK)
                {
                    ThreadPool.QueueUserWorkItem(o => find_timezone(f.Coordinates));
                    btnFindTimezone.Enabled = false;
                    btnFindTimezone.Text = "Loading...";
                }
            }
        }

        /// <summary>
        /// Any failure in the web lookup is swallowed. A null name leaves the textbox unchanged,
        /// but the button is restored and Set is shown either way.
        /// </summary>
        private void find_timezone(frmFindLocation.GlobalCoordinate l)
        {
            TimeSpan tz = default(TimeSpan);
            string name = null;
            try
            {
                // Get timezone info from google maps
                GoogleTimezoneAPI.TimeZoneResponse response = GoogleTimezoneAPI.GetTimezone(l.Latitude, l.Longitude, DateTime.Now);
                tz = response.GetOffset();
                name = response.timeZoneName;
            }
            catch { }
            this.BeginInvoke(new MethodInvoker(() =>
            {
                if (name != null) Timezone = tz;
                btnFindTimezone.Text = "Find Timezone";
                btnFindTimezone.Enabled = true;
                btnTimezone.Visible = true;
            }));
        }

        #endregion

        #region Sensitivity

        #region Custom Sensitivity Values

        // This isn't really necessary, it just gives the trackbar a more logarithmic feel

        /// <summary>
        /// Looks up a custom sensitivity value, returning an index into the list of values
        /// so that higher values of sensitivity are less stepwise
        /// </summary>
        private int custom_sensitivity_lookup(int sensitivity)
        {
            // Returns the first index whose level is at or above the value. Anything above 205
            // maps to the last index. Examples: 50 gives 5 (63), 115 gives 7, and 300 gives 10.
            for (int i = 0; i < custom_sensitivity_levels.Length - 1; i++)
                if (custom_sensitivity_levels[i] >= sensitivity) return i;
            return custom_sensitivity_levels.Length - 1;
        }

        #endregion

        /// <summary>
        /// Sets the sensitivity value in response to the device or within this application
        /// </summary>
        private int? Sensitivity
        {
            // When called on the UI thread this runs synchronously, so the trackbar has already
            // moved by the time the caller continues. A null value clears the button selection but
            // leaves the trackbar where it is.
            set
            {
                MethodInvoker m = new MethodInvoker(() =>
                {
                    if (value.HasValue)
                    {
                        sensitivity_buttons.SelectedValue = value.Value;
                        trackSensitivity.Value = custom_sensitivity_lookup(value.Value);
                    } else
                        sensitivity_buttons.SelectedButton = null;
                    
                    sensitivity_controls.ToList().ForEach(x => { x.Visible = true; });
                });
                if (this.InvokeRequired) this.BeginInvoke(m);
                else m();
            }
        }

        /// <summary>
        /// Called when the sensitivity trackbar is changed
        /// </summary>
        private void sensitivity_Changed(Object sender, EventArgs e)
        {
            // Coalesces quick changes. For example, if the user drags through 26, 35 and 49 while
            // 26 is being written, the worker finds 49 pending, writes it, and exits once nothing
            // newer has arrived. Only one worker runs at a time.
            bool start_thread = false;
            int val = custom_sensitivity_levels[trackSensitivity.Value];
            // Keeps the Low/Medium/High buttons in step with the trackbar position.
            Sensitivity = val;

            // Manage a queue in the background to upload, coalescing values along the way
            // Only want the latest written to the device and uploaded
            lock (sensitivity_sync)
            {
                // A worker is started only when none is running, which is what -1 means.
                start_thread = new_sensitivity < 0;
                new_sensitivity = val;
            }

            if (start_thread)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    int n = 0;
                    while (n >= 0)
                    {
                        // Check for new value
                        lock (sensitivity_sync)
                        {
                            n = new_sensitivity;
                        }
                        if (n < 0) return;

                        DeviceManager.Instance.Express.Sensitivity = n;

                        lock (sensitivity_sync)
                        {
                            // Cleared only if no newer value arrived during the write. Otherwise
                            // the loop goes round and writes the newer one.
                            if (n == new_sensitivity) new_sensitivity = -1;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Called when someone clicks one of the sensitivity buttons (low/medium/high)
        /// </summary>
        private void sensitivity_buttons_SelectionChanged(Object sender, EventArgs e)
        {
            // The setter moves the trackbar first, then sensitivity_Changed reads the trackbar
            // back. Swapping these two lines would upload the old position.
            Sensitivity = sensitivity_buttons.SelectedValue;
            sensitivity_Changed(sender, e);
        }

        /// <summary>
        /// Called when the trackbar is moved, to update the sensitivity label
        /// </summary>
        private void trackSensitivity_ValueChanged(Object sender, EventArgs e)
        {
            // Shows a 1-based position, 1..11.
            lblSensitivity.Text = (trackSensitivity.Value + 1).ToString();
        }

        #endregion

        #region Recording Mode

        /// <summary>
        /// The Create Schedule shortcut is shown only in Scheduled mode.
        /// </summary>
        private Express.Mode Mode
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    mode_buttons.SelectedValue = value;
                    mode_controls.ToList().ForEach(x => { x.Visible = true; });
                    btnCreateSchedule.Visible = (value == Express.Mode.Scheduled);
                }));
            }
        }

        /// <summary>
        /// Writes on a pool thread, then reads the mode back, so the buttons show what the device
        /// actually accepted.
        /// </summary>
        private void mode_buttons_SelectionChanged(Object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                DeviceManager.Instance.Express.RecordMode = mode_buttons.SelectedValue;
                Mode = DeviceManager.Instance.Express.RecordMode.GetValueOrDefault();
            });
        }

        /// <summary>
        /// Move to the schedule tab
        /// </summary>
        private void btnCreateSchedule_Click(Object sender, EventArgs e)
        {
            frmMain.Instance.GotoSchedule();
        }

        #endregion

        #region Data Divider

        /// <summary>
        /// A null value clears the selection so that no divider appears chosen.
        /// </summary>
        private int? DataDiv
        {
            set
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    if (value.HasValue)
                    {
                        datadiv_buttons.SelectedValue = value.Value;
                    }
                    else
                        datadiv_buttons.SelectedButton = null;

                    datadiv_controls.ToList().ForEach(x => { x.Visible = true; });
                }));
            }
        }

        /// <summary>
        /// Same write-then-read-back pattern as the recording mode.
        /// </summary>
        private void datadiv_buttons_SelectionChanged(Object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                DeviceManager.Instance.Express.DataDivider = datadiv_buttons.SelectedValue;
                DataDiv = DeviceManager.Instance.Express.DataDivider;
            });
        }

        #endregion

        #region Redrawing Highlight Borders

        /// <summary>
        /// Highlight borders are drawn on the table's surface, which is why the setters call
        /// table.Invalidate after changing a highlight.
        /// </summary>
        private void table_Paint(Object sender, PaintEventArgs e)
        {
            // Redraw highlight borders
            var highlights = new HighlightGroup[] { firmware_highlight, clock_highlight, timezone_highlight };
            foreach (var h in highlights)
                h.DoHighlight(e.Graphics, table.BackColor);
        }

        #endregion

        #region Firmware Upgrading

        /// <summary>
        /// A running device is first switched into its bootloader. A device already in its
        /// bootloader is reprogrammed directly.
        /// </summary>
        private void btnFirmware_Click(Object sender, EventArgs e)
        {
            // Start upgrading firmware, either from the running device or from its bootloader
            if (DeviceManager.Instance.Express.Connected)
                enter_programming(DeviceManager.Instance.Express);
            else if (DeviceManager.Instance.ExpressBootloader != null)
                start_programming(DeviceManager.Instance.ExpressBootloader);
        }

        /// <summary>
        /// Checked by Unload and load_express to hold the screen steady during an upgrade.
        /// </summary>
        private bool ProgrammingBusy { get { return bl != null; } }

        /// <summary>
        /// Asks the running device to restart into its bootloader. The resulting device change
        /// reaches load_express, which sees the bootloader and calls start_programming. The device
        /// is kept so that reprogram_complete can reconnect it.
        /// </summary>
        private void enter_programming(Express express)
        {
            ex_reprogramming = express;
            ex_reprogramming.EnterBootloader();
            programming_display();
        }

        private void start_programming(ExpressBootloader bootloader)
        {
            binfile = Resources.ExpressFirmware;
            programming_display();
            reprogram_device(bootloader);
        }

        /// <summary>
        /// With no running device (recovery), the device info is cleared and a recovery title is
        /// shown. During an upgrade, the device info stays visible.
        /// </summary>
        private void programming_display()
        {
            // Show reprogramming is going on
            if (ex_reprogramming == null)
            {
                clear(true, false, true);
                lblSerialNumber.Text = "Express Firwmare Recovery";
                lblHardwareVersion.Text = "";
            }
            else
            {
                clear(false, false, true);
            }

            // Shows the version being written and resets the progress bar.
            FirmwareVersion = Resources.ExpressFirmwareVersion;
            firmware_highlight.Colour = Style.OrangeTintBackground;
            firmware_highlight.Enabled = true;
            btnFirmware.Text = "Programming...";
            btnFirmware.Visible = true;
            btnFirmware.Enabled = false;
            progressProgramming.Value = progressProgramming.Minimum;
            progressProgramming.Visible = true;
        }

        /// <summary>
        /// bl is set before the work is queued, so ProgrammingBusy is true at once. Reprogram runs
        /// on a pool thread and its result goes to reprogram_complete.
        /// </summary>
        private void reprogram_device(ExpressBootloader hid_dev)
        {
            bl = hid_dev;
            bl.Progress += bootloader_progress;
            ThreadPool.QueueUserWorkItem(o => reprogram_complete(bl.Reprogram(binfile)));
        }

        /// <summary>
        /// Re-posts itself onto the UI thread when called from the programming thread.
        /// </summary>
        private void bootloader_progress(Object sender, ProgressEventArgs e)
        {
            // Progress from the programming in another thread
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler<ProgressEventArgs>(bootloader_progress), sender, e);
                return;
            }
            reprogram_error = e.Message;
            progressProgramming.Value = e.Percentage;
        }

        /// <summary>
        /// Re-posts itself onto the UI thread. On success the new application is started, on
        /// failure the last progress message is shown. In both cases the bootloader is disposed and
        /// busy is cleared.
        /// </summary>
        private void reprogram_complete(bool success)
        {
            // Reprogramming finished
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => { reprogram_complete(success); }));
                return; 
            }

            if (success)
            {
                bl.StartApplication();
            }
            else
            {
                MessageBox.Show("Upgrading firmware failed.\r\n\r\n" + reprogram_error, "Firmware Upgrade");
            }

            bl.Dispose();
            bl = null;
            if (ex_reprogramming != null)
            {
                // Only on the upgrade path is the original device handle reconnected.
                ex_reprogramming.Reconnect();
                ex_reprogramming = null;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns toolTip1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 4-column, 23-row table. The trackbar's Scroll event drives
        /// sensitivity_Changed and its ValueChanged event updates the number label.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.table = new TableLayoutPanel();
            this.lblFirmwareVersion = new ThemedLabel();
            this.lblFirmwareTitle = new ThemedLabel();
            this.lblClockTitle = new ThemedLabel();
            this.lblClock = new ThemedLabel();
            this.btnFirmware = new ThemedButton();
            this.btnClock = new ThemedButton();
            this.btnDataDiv16 = new ThemedButton();
            this.btnDataDiv32 = new ThemedButton();
            this.btnDataDiv8 = new ThemedButton();
            this.btnDataDiv4 = new ThemedButton();
            this.lblDataDivTitle = new ThemedLabel();
            this.btnModeContinuous = new ThemedButton();
            this.btnModeNight = new ThemedButton();
            this.btnModeSchedule = new ThemedButton();
            this.lblRecordModeTitle = new ThemedLabel();
            this.btnCreateSchedule = new ThemedButton();
            this.lblSensitivityTitle = new ThemedLabel();
            this.lblTimezoneTitle = new ThemedLabel();
            this.lblSensitivity = new ThemedLabel();
            this.trackSensitivity = new TrackBar();
            this.pnlSensitivityButtons = new Panel();
            this.btnSensitivityLow = new ThemedButton();
            this.btnSensitivityMedium = new ThemedButton();
            this.btnSensitivityHigh = new ThemedButton();
            this.progressProgramming = new ProgressBar();
            this.picBootloader = new PictureBox();
            this.lblInstructions = new ThemedLabel();
            this.btnRecovery = new ThemedButton();
            this.txtTimezone = new ThemedTextBox();
            this.btnTimezone = new ThemedButton();
            this.btnFindTimezone = new ThemedButton();
            this.lblHardwareVersion = new ThemedLabel();
            this.lblSerialNumber = new ThemedLabel();
            this.lblDeviceType = new ThemedLabel();
            this.lblHardwareTitle = new ThemedLabel();
            this.lblSerialnumberTitle = new ThemedLabel();
            this.lblDeviceTitle = new ThemedLabel();
            this.toolTip1 = new ToolTip(this.components);
            this.table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackSensitivity)).BeginInit();
            this.pnlSensitivityButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBootloader)).BeginInit();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.AutoSize = true;
            this.table.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.table.ColumnCount = 4;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 160F));
            this.table.Controls.Add(this.lblFirmwareVersion, 1, 8);
            this.table.Controls.Add(this.lblFirmwareTitle, 0, 8);
            this.table.Controls.Add(this.lblClockTitle, 0, 10);
            this.table.Controls.Add(this.lblClock, 1, 10);
            this.table.Controls.Add(this.btnFirmware, 3, 8);
            this.table.Controls.Add(this.btnClock, 3, 10);
            this.table.Controls.Add(this.btnDataDiv16, 1, 21);
            this.table.Controls.Add(this.btnDataDiv32, 2, 21);
            this.table.Controls.Add(this.btnDataDiv8, 2, 20);
            this.table.Controls.Add(this.btnDataDiv4, 1, 20);
            this.table.Controls.Add(this.lblDataDivTitle, 0, 20);
            this.table.Controls.Add(this.btnModeContinuous, 1, 19);
            this.table.Controls.Add(this.btnModeNight, 1, 18);
            this.table.Controls.Add(this.btnModeSchedule, 1, 17);
            this.table.Controls.Add(this.lblRecordModeTitle, 0, 17);
            this.table.Controls.Add(this.btnCreateSchedule, 3, 17);
            this.table.Controls.Add(this.lblSensitivityTitle, 0, 14);
            this.table.Controls.Add(this.lblTimezoneTitle, 0, 11);
            this.table.Controls.Add(this.lblSensitivity, 3, 14);
            this.table.Controls.Add(this.trackSensitivity, 1, 14);
            this.table.Controls.Add(this.pnlSensitivityButtons, 1, 15);
            this.table.Controls.Add(this.progressProgramming, 3, 9);
            this.table.Controls.Add(this.picBootloader, 1, 6);
            this.table.Controls.Add(this.lblInstructions, 1, 4);
            this.table.Controls.Add(this.btnRecovery, 1, 5);
            this.table.Controls.Add(this.txtTimezone, 1, 11);
            this.table.Controls.Add(this.btnTimezone, 3, 11);
            this.table.Controls.Add(this.btnFindTimezone, 1, 12);
            this.table.Controls.Add(this.lblHardwareVersion, 2, 3);
            this.table.Controls.Add(this.lblSerialNumber, 2, 2);
            this.table.Controls.Add(this.lblDeviceType, 2, 1);
            this.table.Controls.Add(this.lblHardwareTitle, 1, 3);
            this.table.Controls.Add(this.lblSerialnumberTitle, 1, 2);
            this.table.Controls.Add(this.lblDeviceTitle, 1, 1);
            this.table.Dock = DockStyle.Fill;
            this.table.Location = new Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 23;
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle());
            this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.table.Size = new Size(580, 1022);
            this.table.TabIndex = 1;
            this.table.Paint += new PaintEventHandler(this.table_Paint);
            // 
            // lblFirmwareVersion
            // 
            this.lblFirmwareVersion.Anchor = AnchorStyles.Left;
            this.lblFirmwareVersion.AutoSize = true;
            this.table.SetColumnSpan(this.lblFirmwareVersion, 2);
            this.lblFirmwareVersion.Font = new Font("Verdana", 12F);
            this.lblFirmwareVersion.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblFirmwareVersion.Location = new Point(183, 485);
            this.lblFirmwareVersion.Margin = new Padding(3, 7, 3, 39);
            this.lblFirmwareVersion.Name = "lblFirmwareVersion";
            this.table.SetRowSpan(this.lblFirmwareVersion, 2);
            this.lblFirmwareVersion.Size = new Size(59, 18);
            this.lblFirmwareVersion.TabIndex = 5;
            this.lblFirmwareVersion.Text = "5504C";
            // 
            // lblFirmwareTitle
            // 
            this.lblFirmwareTitle.Anchor = AnchorStyles.None;
            this.lblFirmwareTitle.AutoSize = true;
            this.lblFirmwareTitle.Font = new Font("Verdana", 12F);
            this.lblFirmwareTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblFirmwareTitle.Location = new Point(49, 485);
            this.lblFirmwareTitle.Margin = new Padding(3, 7, 3, 7);
            this.lblFirmwareTitle.Name = "lblFirmwareTitle";
            this.lblFirmwareTitle.Size = new Size(82, 18);
            this.lblFirmwareTitle.TabIndex = 6;
            this.lblFirmwareTitle.Text = "Firmware";
            // 
            // lblClockTitle
            // 
            this.lblClockTitle.Anchor = AnchorStyles.Top;
            this.lblClockTitle.AutoSize = true;
            this.lblClockTitle.Font = new Font("Verdana", 12F);
            this.lblClockTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblClockTitle.Location = new Point(64, 549);
            this.lblClockTitle.Margin = new Padding(3, 7, 3, 7);
            this.lblClockTitle.Name = "lblClockTitle";
            this.lblClockTitle.Size = new Size(51, 18);
            this.lblClockTitle.TabIndex = 6;
            this.lblClockTitle.Text = "Clock";
            // 
            // lblClock
            // 
            this.lblClock.AutoSize = true;
            this.table.SetColumnSpan(this.lblClock, 2);
            this.lblClock.Font = new Font("Verdana", 12F);
            this.lblClock.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblClock.Location = new Point(183, 549);
            this.lblClock.Margin = new Padding(3, 7, 3, 39);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new Size(75, 18);
            this.lblClock.TabIndex = 5;
            this.lblClock.Text = "9:15 AM";
            // 
            // btnFirmware
            // 
            this.btnFirmware.Anchor = AnchorStyles.Left;
            this.btnFirmware.BackColor = Color.FromArgb(83, 86, 90);
            this.btnFirmware.FlatStyle = FlatStyle.Flat;
            this.btnFirmware.Font = new Font("Verdana", 10F);
            this.btnFirmware.ForeColor = Color.White;
            this.btnFirmware.Location = new Point(420, 480);
            this.btnFirmware.Margin = new Padding(0);
            this.btnFirmware.Name = "btnFirmware";
            this.btnFirmware.Size = new Size(140, 27);
            this.btnFirmware.TabIndex = 7;
            this.btnFirmware.Text = "Upgrade Now";
            this.btnFirmware.UseVisualStyleBackColor = false;
            this.btnFirmware.Click += new EventHandler(this.btnFirmware_Click);
            // 
            // btnClock
            // 
            this.btnClock.BackColor = Color.FromArgb(83, 86, 90);
            this.btnClock.FlatStyle = FlatStyle.Flat;
            this.btnClock.Font = new Font("Verdana", 10F);
            this.btnClock.ForeColor = Color.White;
            this.btnClock.Location = new Point(420, 544);
            this.btnClock.Margin = new Padding(0, 2, 0, 3);
            this.btnClock.Name = "btnClock";
            this.btnClock.Size = new Size(140, 27);
            this.btnClock.TabIndex = 7;
            this.btnClock.Text = "Set Clock";
            this.btnClock.UseVisualStyleBackColor = false;
            this.btnClock.Click += new EventHandler(this.btnClock_Click);
            // 
            // btnDataDiv16
            // 
            this.btnDataDiv16.Anchor = AnchorStyles.Left;
            this.btnDataDiv16.BackColor = Color.FromArgb(83, 86, 90);
            this.btnDataDiv16.FlatStyle = FlatStyle.Flat;
            this.btnDataDiv16.Font = new Font("Verdana", 10F);
            this.btnDataDiv16.ForeColor = Color.White;
            this.btnDataDiv16.Location = new Point(180, 960);
            this.btnDataDiv16.Margin = new Padding(0, 2, 0, 3);
            this.btnDataDiv16.Name = "btnDataDiv16";
            this.btnDataDiv16.Size = new Size(110, 27);
            this.btnDataDiv16.TabIndex = 7;
            this.btnDataDiv16.Text = "16";
            this.btnDataDiv16.UseVisualStyleBackColor = false;
            // 
            // btnDataDiv32
            // 
            this.btnDataDiv32.Anchor = AnchorStyles.Right;
            this.btnDataDiv32.BackColor = Color.FromArgb(83, 86, 90);
            this.btnDataDiv32.FlatStyle = FlatStyle.Flat;
            this.btnDataDiv32.Font = new Font("Verdana", 10F);
            this.btnDataDiv32.ForeColor = Color.White;
            this.btnDataDiv32.Location = new Point(310, 960);
            this.btnDataDiv32.Margin = new Padding(0, 2, 0, 3);
            this.btnDataDiv32.Name = "btnDataDiv32";
            this.btnDataDiv32.Size = new Size(110, 27);
            this.btnDataDiv32.TabIndex = 7;
            this.btnDataDiv32.Text = "32";
            this.btnDataDiv32.UseVisualStyleBackColor = false;
            // 
            // btnDataDiv8
            // 
            this.btnDataDiv8.Anchor = AnchorStyles.Right;
            this.btnDataDiv8.BackColor = Color.FromArgb(83, 86, 90);
            this.btnDataDiv8.FlatStyle = FlatStyle.Flat;
            this.btnDataDiv8.Font = new Font("Verdana", 10F);
            this.btnDataDiv8.ForeColor = Color.White;
            this.btnDataDiv8.Location = new Point(310, 928);
            this.btnDataDiv8.Margin = new Padding(0, 2, 0, 3);
            this.btnDataDiv8.Name = "btnDataDiv8";
            this.btnDataDiv8.Size = new Size(110, 27);
            this.btnDataDiv8.TabIndex = 7;
            this.btnDataDiv8.Text = "8";
            this.btnDataDiv8.UseVisualStyleBackColor = false;
            // 
            // btnDataDiv4
            // 
            this.btnDataDiv4.Anchor = AnchorStyles.Left;
            this.btnDataDiv4.BackColor = Color.FromArgb(83, 86, 90);
            this.btnDataDiv4.FlatStyle = FlatStyle.Flat;
            this.btnDataDiv4.Font = new Font("Verdana", 10F);
            this.btnDataDiv4.ForeColor = Color.White;
            this.btnDataDiv4.Location = new Point(180, 928);
            this.btnDataDiv4.Margin = new Padding(0, 2, 0, 3);
            this.btnDataDiv4.Name = "btnDataDiv4";
            this.btnDataDiv4.Size = new Size(110, 27);
            this.btnDataDiv4.TabIndex = 7;
            this.btnDataDiv4.Text = "4";
            this.btnDataDiv4.UseVisualStyleBackColor = false;
            // 
            // lblDataDivTitle
            // 
            this.lblDataDivTitle.Anchor = AnchorStyles.None;
            this.lblDataDivTitle.AutoSize = true;
            this.lblDataDivTitle.Font = new Font("Verdana", 12F);
            this.lblDataDivTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblDataDivTitle.Location = new Point(31, 933);
            this.lblDataDivTitle.Name = "lblDataDivTitle";
            this.lblDataDivTitle.Size = new Size(118, 18);
            this.lblDataDivTitle.TabIndex = 6;
            this.lblDataDivTitle.Text = "Data Division";
            // 
            // btnModeContinuous
            // 
            this.btnModeContinuous.BackColor = Color.FromArgb(83, 86, 90);
            this.btnModeContinuous.FlatStyle = FlatStyle.Flat;
            this.btnModeContinuous.Font = new Font("Verdana", 10F);
            this.btnModeContinuous.ForeColor = Color.White;
            this.btnModeContinuous.Location = new Point(180, 864);
            this.btnModeContinuous.Margin = new Padding(0, 2, 0, 35);
            this.btnModeContinuous.Name = "btnModeContinuous";
            this.btnModeContinuous.Size = new Size(110, 27);
            this.btnModeContinuous.TabIndex = 7;
            this.btnModeContinuous.Text = "Continuous";
            this.btnModeContinuous.UseVisualStyleBackColor = false;
            // 
            // btnModeNight
            // 
            this.btnModeNight.Anchor = AnchorStyles.Left;
            this.btnModeNight.BackColor = Color.FromArgb(83, 86, 90);
            this.btnModeNight.FlatStyle = FlatStyle.Flat;
            this.btnModeNight.Font = new Font("Verdana", 10F);
            this.btnModeNight.ForeColor = Color.White;
            this.btnModeNight.Location = new Point(180, 832);
            this.btnModeNight.Margin = new Padding(0, 2, 0, 3);
            this.btnModeNight.Name = "btnModeNight";
            this.btnModeNight.Size = new Size(110, 27);
            this.btnModeNight.TabIndex = 7;
            this.btnModeNight.Text = "Night";
            this.btnModeNight.UseVisualStyleBackColor = false;
            // 
            // btnModeSchedule
            // 
            this.btnModeSchedule.Anchor = AnchorStyles.Left;
            this.btnModeSchedule.BackColor = Color.FromArgb(83, 86, 90);
            this.btnModeSchedule.FlatStyle = FlatStyle.Flat;
            this.btnModeSchedule.Font = new Font("Verdana", 10F);
            this.btnModeSchedule.ForeColor = Color.White;
            this.btnModeSchedule.Location = new Point(180, 800);
            this.btnModeSchedule.Margin = new Padding(0, 2, 0, 3);
            this.btnModeSchedule.Name = "btnModeSchedule";
            this.btnModeSchedule.Size = new Size(110, 27);
            this.btnModeSchedule.TabIndex = 7;
            this.btnModeSchedule.Text = "Schedule";
            this.btnModeSchedule.UseVisualStyleBackColor = false;
            // 
            // lblRecordModeTitle
            // 
            this.lblRecordModeTitle.Anchor = AnchorStyles.None;
            this.lblRecordModeTitle.AutoSize = true;
            this.lblRecordModeTitle.Font = new Font("Verdana", 12F);
            this.lblRecordModeTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblRecordModeTitle.Location = new Point(21, 805);
            this.lblRecordModeTitle.Name = "lblRecordModeTitle";
            this.lblRecordModeTitle.Size = new Size(137, 18);
            this.lblRecordModeTitle.TabIndex = 6;
            this.lblRecordModeTitle.Text = "Recording Mode";
            // 
            // btnCreateSchedule
            // 
            this.btnCreateSchedule.Anchor = AnchorStyles.Left;
            this.btnCreateSchedule.BackColor = Color.FromArgb(83, 86, 90);
            this.btnCreateSchedule.FlatStyle = FlatStyle.Flat;
            this.btnCreateSchedule.Font = new Font("Verdana", 10F);
            this.btnCreateSchedule.ForeColor = Color.White;
            this.btnCreateSchedule.Location = new Point(420, 800);
            this.btnCreateSchedule.Margin = new Padding(0);
            this.btnCreateSchedule.Name = "btnCreateSchedule";
            this.btnCreateSchedule.Size = new Size(140, 27);
            this.btnCreateSchedule.TabIndex = 7;
            this.btnCreateSchedule.Text = "Create Schedule";
            this.btnCreateSchedule.UseVisualStyleBackColor = false;
            this.btnCreateSchedule.Click += new EventHandler(this.btnCreateSchedule_Click);
            // 
            // lblSensitivityTitle
            // 
            this.lblSensitivityTitle.Anchor = AnchorStyles.None;
            this.lblSensitivityTitle.AutoSize = true;
            this.lblSensitivityTitle.Font = new Font("Verdana", 12F);
            this.lblSensitivityTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblSensitivityTitle.Location = new Point(43, 709);
            this.lblSensitivityTitle.Name = "lblSensitivityTitle";
            this.lblSensitivityTitle.Size = new Size(94, 18);
            this.lblSensitivityTitle.TabIndex = 6;
            this.lblSensitivityTitle.Text = "Sensitivity";
            // 
            // lblTimezoneTitle
            // 
            this.lblTimezoneTitle.Anchor = AnchorStyles.Top;
            this.lblTimezoneTitle.AutoSize = true;
            this.lblTimezoneTitle.Font = new Font("Verdana", 12F);
            this.lblTimezoneTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblTimezoneTitle.Location = new Point(46, 613);
            this.lblTimezoneTitle.Margin = new Padding(3, 7, 3, 0);
            this.lblTimezoneTitle.Name = "lblTimezoneTitle";
            this.lblTimezoneTitle.Size = new Size(87, 18);
            this.lblTimezoneTitle.TabIndex = 6;
            this.lblTimezoneTitle.Text = "Timezone";
            // 
            // lblSensitivity
            // 
            this.lblSensitivity.Anchor = AnchorStyles.Left;
            this.lblSensitivity.AutoSize = true;
            this.lblSensitivity.Font = new Font("Verdana", 12F);
            this.lblSensitivity.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblSensitivity.Location = new Point(423, 709);
            this.lblSensitivity.Name = "lblSensitivity";
            this.lblSensitivity.Size = new Size(18, 18);
            this.lblSensitivity.TabIndex = 9;
            this.lblSensitivity.Text = "2";
            // 
            // trackSensitivity
            // 
            this.trackSensitivity.Anchor = AnchorStyles.Left;
            this.trackSensitivity.AutoSize = false;
            this.table.SetColumnSpan(this.trackSensitivity, 2);
            this.trackSensitivity.LargeChange = 2;
            this.trackSensitivity.Location = new Point(180, 702);
            this.trackSensitivity.Margin = new Padding(0);
            this.trackSensitivity.Maximum = 10;
            this.trackSensitivity.Name = "trackSensitivity";
            this.trackSensitivity.Size = new Size(240, 32);
            this.trackSensitivity.TabIndex = 8;
            this.trackSensitivity.Value = 1;
            this.trackSensitivity.Scroll += new EventHandler(this.sensitivity_Changed);
            this.trackSensitivity.ValueChanged += new EventHandler(this.trackSensitivity_ValueChanged);
            // 
            // pnlSensitivityButtons
            // 
            this.table.SetColumnSpan(this.pnlSensitivityButtons, 2);
            this.pnlSensitivityButtons.Controls.Add(this.btnSensitivityLow);
            this.pnlSensitivityButtons.Controls.Add(this.btnSensitivityMedium);
            this.pnlSensitivityButtons.Controls.Add(this.btnSensitivityHigh);
            this.pnlSensitivityButtons.Location = new Point(180, 734);
            this.pnlSensitivityButtons.Margin = new Padding(0, 0, 0, 32);
            this.pnlSensitivityButtons.Name = "pnlSensitivityButtons";
            this.pnlSensitivityButtons.Size = new Size(240, 32);
            this.pnlSensitivityButtons.TabIndex = 18;
            // 
            // btnSensitivityLow
            // 
            this.btnSensitivityLow.Anchor = AnchorStyles.Left;
            this.btnSensitivityLow.BackColor = Color.FromArgb(83, 86, 90);
            this.btnSensitivityLow.FlatStyle = FlatStyle.Flat;
            this.btnSensitivityLow.Font = new Font("Verdana", 10F);
            this.btnSensitivityLow.ForeColor = Color.White;
            this.btnSensitivityLow.Location = new Point(0, 2);
            this.btnSensitivityLow.Margin = new Padding(0);
            this.btnSensitivityLow.Name = "btnSensitivityLow";
            this.btnSensitivityLow.Size = new Size(72, 27);
            this.btnSensitivityLow.TabIndex = 7;
            this.btnSensitivityLow.Text = "Low";
            this.btnSensitivityLow.UseVisualStyleBackColor = false;
            // 
            // btnSensitivityMedium
            // 
            this.btnSensitivityMedium.Anchor = AnchorStyles.Left;
            this.btnSensitivityMedium.BackColor = Color.FromArgb(83, 86, 90);
            this.btnSensitivityMedium.FlatStyle = FlatStyle.Flat;
            this.btnSensitivityMedium.Font = new Font("Verdana", 10F);
            this.btnSensitivityMedium.ForeColor = Color.White;
            this.btnSensitivityMedium.Location = new Point(84, 2);
            this.btnSensitivityMedium.Margin = new Padding(0);
            this.btnSensitivityMedium.Name = "btnSensitivityMedium";
            this.btnSensitivityMedium.Size = new Size(72, 27);
            this.btnSensitivityMedium.TabIndex = 7;
            this.btnSensitivityMedium.Text = "Medium";
            this.btnSensitivityMedium.UseVisualStyleBackColor = false;
            // 
            // btnSensitivityHigh
            // 
            this.btnSensitivityHigh.Anchor = AnchorStyles.Left;
            this.btnSensitivityHigh.BackColor = Color.FromArgb(83, 86, 90);
            this.btnSensitivityHigh.FlatStyle = FlatStyle.Flat;
            this.btnSensitivityHigh.Font = new Font("Verdana", 10F);
            this.btnSensitivityHigh.ForeColor = Color.White;
            this.btnSensitivityHigh.Location = new Point(168, 2);
            this.btnSensitivityHigh.Margin = new Padding(0);
            this.btnSensitivityHigh.Name = "btnSensitivityHigh";
            this.btnSensitivityHigh.Size = new Size(72, 27);
            this.btnSensitivityHigh.TabIndex = 7;
            this.btnSensitivityHigh.Text = "High";
            this.btnSensitivityHigh.UseVisualStyleBackColor = false;
            // 
            // progressProgramming
            // 
            this.progressProgramming.Location = new Point(423, 513);
            this.progressProgramming.Name = "progressProgramming";
            this.progressProgramming.Size = new Size(134, 10);
            this.progressProgramming.TabIndex = 19;
            this.progressProgramming.Visible = false;
            // 
            // picBootloader
            // 
            this.table.SetColumnSpan(this.picBootloader, 2);
            this.picBootloader.Image = Resources.Bootloader;
            this.picBootloader.Location = new Point(180, 254);
            this.picBootloader.Margin = new Padding(0, 0, 0, 12);
            this.picBootloader.Name = "picBootloader";
            this.picBootloader.Size = new Size(240, 180);
            this.picBootloader.SizeMode = PictureBoxSizeMode.Zoom;
            this.picBootloader.TabIndex = 20;
            this.picBootloader.TabStop = false;
            // 
            // lblInstructions
            // 
            this.lblInstructions.AutoSize = true;
            this.table.SetColumnSpan(this.lblInstructions, 2);
            this.lblInstructions.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblInstructions.Location = new Point(183, 135);
            this.lblInstructions.Margin = new Padding(3, 7, 3, 39);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new Size(99, 16);
            this.lblInstructions.TabIndex = 21;
            this.lblInstructions.Text = "themedLabel1";
            // 
            // btnRecovery
            // 
            this.btnRecovery.Anchor = AnchorStyles.Left;
            this.btnRecovery.BackColor = Color.FromArgb(83, 86, 90);
            this.table.SetColumnSpan(this.btnRecovery, 2);
            this.btnRecovery.FlatStyle = FlatStyle.Flat;
            this.btnRecovery.Font = new Font("Verdana", 10F);
            this.btnRecovery.ForeColor = Color.White;
            this.btnRecovery.Location = new Point(180, 192);
            this.btnRecovery.Margin = new Padding(0, 2, 0, 35);
            this.btnRecovery.Name = "btnRecovery";
            this.btnRecovery.Size = new Size(240, 27);
            this.btnRecovery.TabIndex = 7;
            this.btnRecovery.Text = "Firmware Recovery";
            this.btnRecovery.UseVisualStyleBackColor = false;
            this.btnRecovery.Click += new EventHandler(this.btnRecovery_Click);
            // 
            // txtTimezone
            // 
            this.txtTimezone.BorderStyle = BorderStyle.FixedSingle;
            this.txtTimezone.Font = new Font("Verdana", 12F);
            this.txtTimezone.ForeColor = Color.FromArgb(83, 86, 90);
            this.txtTimezone.Location = new Point(180, 608);
            this.txtTimezone.Margin = new Padding(0, 2, 0, 3);
            this.txtTimezone.Name = "txtTimezone";
            this.txtTimezone.Size = new Size(110, 27);
            this.txtTimezone.TabIndex = 17;
            this.txtTimezone.TextChanged += new EventHandler(this.txtTimezone_TextChanged);
            this.txtTimezone.KeyPress += new KeyPressEventHandler(this.txtTimezone_KeyPress);
            // 
            // btnTimezone
            // 
            this.btnTimezone.BackColor = Color.FromArgb(83, 86, 90);
            this.btnTimezone.FlatStyle = FlatStyle.Flat;
            this.btnTimezone.Font = new Font("Verdana", 10F);
            this.btnTimezone.ForeColor = Color.White;
            this.btnTimezone.Location = new Point(420, 608);
            this.btnTimezone.Margin = new Padding(0, 2, 0, 3);
            this.btnTimezone.Name = "btnTimezone";
            this.btnTimezone.Size = new Size(140, 27);
            this.btnTimezone.TabIndex = 7;
            this.btnTimezone.Text = "Set Timezone";
            this.btnTimezone.UseVisualStyleBackColor = false;
            this.btnTimezone.Click += new EventHandler(this.btnTimezone_Click);
            // 
            // btnFindTimezone
            // 
            this.btnFindTimezone.BackColor = Color.FromArgb(83, 86, 90);
            this.table.SetColumnSpan(this.btnFindTimezone, 2);
            this.btnFindTimezone.FlatStyle = FlatStyle.Flat;
            this.btnFindTimezone.Font = new Font("Verdana", 10F);
            this.btnFindTimezone.ForeColor = Color.White;
            this.btnFindTimezone.Location = new Point(180, 640);
            this.btnFindTimezone.Margin = new Padding(0, 2, 0, 3);
            this.btnFindTimezone.Name = "btnFindTimezone";
            this.btnFindTimezone.Size = new Size(240, 27);
            this.btnFindTimezone.TabIndex = 22;
            this.btnFindTimezone.Text = "Find Timezone";
            this.btnFindTimezone.UseVisualStyleBackColor = false;
            this.btnFindTimezone.Visible = false;
            this.btnFindTimezone.Click += new EventHandler(this.btnFindTimezone_Click);
            // 
            // lblHardwareVersion
            // 
            this.lblHardwareVersion.AutoSize = true;
            this.table.SetColumnSpan(this.lblHardwareVersion, 2);
            this.lblHardwareVersion.Font = new Font("Verdana", 10F);
            this.lblHardwareVersion.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblHardwareVersion.Location = new Point(303, 103);
            this.lblHardwareVersion.Margin = new Padding(3, 7, 3, 8);
            this.lblHardwareVersion.Name = "lblHardwareVersion";
            this.lblHardwareVersion.Size = new Size(61, 17);
            this.lblHardwareVersion.TabIndex = 5;
            this.lblHardwareVersion.Text = "HW 1.0";
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.table.SetColumnSpan(this.lblSerialNumber, 2);
            this.lblSerialNumber.Font = new Font("Verdana", 10F);
            this.lblSerialNumber.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblSerialNumber.Location = new Point(303, 71);
            this.lblSerialNumber.Margin = new Padding(3, 7, 3, 8);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new Size(82, 17);
            this.lblSerialNumber.TabIndex = 4;
            this.lblSerialNumber.Text = "SN123456";
            // 
            // lblDeviceType
            // 
            this.lblDeviceType.AutoSize = true;
            this.lblDeviceType.Font = new Font("Verdana", 10F);
            this.lblDeviceType.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblDeviceType.Location = new Point(303, 39);
            this.lblDeviceType.Margin = new Padding(3, 7, 3, 8);
            this.lblDeviceType.Name = "lblDeviceType";
            this.lblDeviceType.Size = new Size(65, 17);
            this.lblDeviceType.TabIndex = 6;
            this.lblDeviceType.Text = "Express";
            // 
            // lblHardwareTitle
            // 
            this.lblHardwareTitle.AutoSize = true;
            this.lblHardwareTitle.Font = new Font("Verdana", 10F);
            this.lblHardwareTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblHardwareTitle.Location = new Point(183, 103);
            this.lblHardwareTitle.Margin = new Padding(3, 7, 3, 8);
            this.lblHardwareTitle.Name = "lblHardwareTitle";
            this.lblHardwareTitle.Size = new Size(74, 17);
            this.lblHardwareTitle.TabIndex = 6;
            this.lblHardwareTitle.Text = "Hardware";
            // 
            // lblSerialnumberTitle
            // 
            this.lblSerialnumberTitle.AutoSize = true;
            this.lblSerialnumberTitle.Font = new Font("Verdana", 10F);
            this.lblSerialnumberTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblSerialnumberTitle.Location = new Point(183, 71);
            this.lblSerialnumberTitle.Margin = new Padding(3, 7, 3, 8);
            this.lblSerialnumberTitle.Name = "lblSerialnumberTitle";
            this.lblSerialnumberTitle.Size = new Size(106, 17);
            this.lblSerialnumberTitle.TabIndex = 6;
            this.lblSerialnumberTitle.Text = "Serial Number";
            // 
            // lblDeviceTitle
            // 
            this.lblDeviceTitle.AutoSize = true;
            this.lblDeviceTitle.Font = new Font("Verdana", 10F);
            this.lblDeviceTitle.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblDeviceTitle.Location = new Point(183, 39);
            this.lblDeviceTitle.Margin = new Padding(3, 7, 3, 8);
            this.lblDeviceTitle.Name = "lblDeviceTitle";
            this.lblDeviceTitle.Size = new Size(92, 17);
            this.lblDeviceTitle.TabIndex = 6;
            this.lblDeviceTitle.Text = "Device Type";
            // 
            // ucExpress
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.table);
            this.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucExpress";
            this.Size = new Size(580, 1022);
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackSensitivity)).EndInit();
            this.pnlSensitivityButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBootloader)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
