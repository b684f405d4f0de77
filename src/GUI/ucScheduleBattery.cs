/*
 * A settings page that estimates battery life for a recorder and, in scheduled mode, builds a
 * night-by-night recording schedule and writes it as DATA.DAT to a chosen folder. Every input
 * handler funnels into process(), which shows or hides the control sets for the selected mode,
 * highlights the first missing input and refreshes the estimate. The recording-times strip, the
 * time editor, the location picker and the timezone box share state through ucRecordTimes1, the
 * location field and txtTimezone. generate_schedule reads the same controls when saving. Loading
 * is expected to run when the page is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace GalveRen.GUI
{
    public partial class ucScheduleBattery : UserControl, IMainContent
    {
        #region Implementation of IMainContent

        public void Loading()
        {
            // If a device is connected, this preselects the recording mode it reports.
            load_express_mode();
            // This moves the slider off its designer value of 3, so its ValueChanged handler runs
            // and refreshes the label and the estimate.
            trackDataVolume.Value = 2;

            // Sets the editor label and text for whatever time segment is currently selected
            // before the first full recompute.
            time_edit_selection();
            process();
        }

        /// <summary>
        /// Always reports true.
        /// </summary>
        public bool Unload()
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Both arrays are indexed by trackDataVolume.Value - 1, so slider positions 1..3 map to
        /// entries 0..2.
        /// </summary>
        static readonly string[] volume_labels = new string[] { "Low", "Medium", "High" };
        /// <summary>
        /// These are fractions of the recording time expected to produce data. For example,
        /// "Medium" means 0.1 of the recording period.
        /// </summary>
        static readonly double[] volume_rates = new double[] { 0.05, 0.1, 0.2 };

        /// <summary>
        /// The first two groups each map a set of buttons to a mode or battery type, and raise
        /// SelectionChanged when the choice changes.
        /// </summary>
        ButtonGroup<Express.Mode> mode_buttons = new ButtonGroup<Express.Mode>();
        ButtonGroup<ExpressBatteryEstimate.BatteryType> battery_buttons = new ButtonGroup<ExpressBatteryEstimate.BatteryType>();
        ButtonGroup<bool> relativetime_buttons = new ButtonGroup<bool>();

        /// <summary>
        /// Each HighlightGroup marks the controls that still need input. The Highlight property
        /// keeps at most one of them enabled.
        /// </summary>
        HighlightGroup battery_hl = new HighlightGroup();
        HighlightGroup mode_hl = new HighlightGroup();
        HighlightGroup timezone_hl = new HighlightGroup();
        HighlightGroup location_hl = new HighlightGroup();
        HighlightGroup dates_hl = new HighlightGroup();

        /// <summary>
        /// Order matters here: the Highlight getter returns the first enabled group in this array.
        /// </summary>
        HighlightGroup[] highlights;

        /// <summary>
        /// One estimator instance is reused and overwritten field by field on every process() pass.
        /// </summary>
        ExpressBatteryEstimate estimater = new ExpressBatteryEstimate();

        /// <summary>
        /// These are visibility sets toggled by process(). Schedule-only controls, controls shown
        /// outside scheduled mode, and night-mode controls.
        /// </summary>
        Control[] schedule_controls, nonschedule_controls, night_controls;

        /// <summary>
        /// Null until the user confirms a location in the dialog. Relative-to-sun times cannot be
        /// validated or generated without it.
        /// </summary>
        frmFindLocation.GlobalCoordinate? location;

        public ucScheduleBattery()
        {
            // Must run first, because every group registration below refers to controls created
            // here.
            InitializeComponent();

            mode_buttons.Add(btnModeSchedule, Express.Mode.Scheduled);
            mode_buttons.Add(btnModeNight, Express.Mode.NightOnly);
            mode_buttons.Add(btnModeContinuous, Express.Mode.Continuous);
            // A mode change goes straight to process(), which re-evaluates visibility and the
            // estimate.
            mode_buttons.SelectionChanged += process_input_changed;

            mode_hl.AddRange(
                btnModeSchedule,
                btnModeNight,
                btnModeContinuous);

            battery_buttons.Add(btnBattCZn, ExpressBatteryEstimate.BatteryType.CarbonZinc);
            battery_buttons.Add(btnBattAlkaline, ExpressBatteryEstimate.BatteryType.Alkaline);
            battery_buttons.Add(btnBattLi1v5, ExpressBatteryEstimate.BatteryType.Lithium1v5);
            battery_buttons.Add(btnBattLi3v6, ExpressBatteryEstimate.BatteryType.Lithium3v6);
            battery_buttons.Add(btnBattNiMh, ExpressBatteryEstimate.BatteryType.NiMhNiCd);
            battery_buttons.Add(btnBatt12vSLA, ExpressBatteryEstimate.BatteryType.SLA12v);
            // A battery change first fills in a typical capacity, then recomputes.
            battery_buttons.SelectionChanged += battery_buttons_SelectionChanged;

            battery_hl.AddRange(
                btnBattCZn, btnBattAlkaline, btnBattLi1v5,
                btnBattLi3v6, btnBattNiMh, btnBatt12vSLA);

            location_hl.Add(btnLocation);
            timezone_hl.AddRange(txtTimezone, lblTimezone, btnFindTimezone);
            dates_hl.AddRange(dateFrom, dateTo);

            // All five groups share one highlight colour, so only their position on the page tells
            // the user which input is missing.
            mode_hl.Colour = battery_hl.Colour = timezone_hl.Colour = location_hl.Colour
                = dates_hl.Colour = Style.OrangeTintBackground;

            highlights = new HighlightGroup[]
                {
                    battery_hl,
                    mode_hl,
                    timezone_hl,
                    location_hl,
                    dates_hl,
                };

            relativetime_buttons.Add(btnTimesRelative, true);
            relativetime_buttons.Add(btnTimesFixed, false);
            relativetime_buttons.SelectionChanged += relativetime_SelectionChanged;
            // Recording times default to being relative to sunset and sunrise.
            relativetime_buttons.SelectedValue = true;

            // Every control in this list is visible only in Scheduled mode, including the Save
            // button, whose Visible flag process() uses to size the page.
            schedule_controls = new Control[] { 
                lblRecordTimes, btnTimesRelative, btnTimesFixed, infoRecordingTimes,
                ucRecordTimes1, lblScheduleHours, lblTimeEdit,
                radDeployPeriod, dateFrom, dateTo, lblDeploymentPeriod,
                radRecordRate, trackRecordRate, lblRecordingRate,  btnSaveSchedule
            };
            nonschedule_controls = new Control[] { lblBattEst, lblBatteryEstimate };
            night_controls = new Control[] {
                lblNightHoursTitle, trackNightHours, lblNightHours
            };
        }

        /// <summary>
        /// Leaves the mode unselected when no device is connected or the device reports no mode.
        /// </summary>
        private void load_express_mode()
        {
            Express ex = DeviceManager.Instance.Express;
            if (!ex.Connected)
                return;

            Express.Mode? mode = ex.RecordMode;
            if (mode.HasValue)
                mode_buttons.SelectedValue = mode.Value;
        }

        void battery_buttons_SelectionChanged(object sender, EventArgs e)
        {
            // Setting Text also raises TextChanged, which calls process() once before the explicit
            // call below.
            txtBatteryCapacity.Text = ExpressBatteryEstimate.StandardCapacity(
                battery_buttons.SelectedValue).ToString();
            process();
        }

        private void trackDataVolume_ValueChanged(object sender, EventArgs e)
        {
            // Example: Value 2 shows volume_labels[1], "Medium".
            lblDataVolume.Text = volume_labels[trackDataVolume.Value - 1];
            process();
        }

        /// <summary>
        /// The expected data fraction for the current Data Volume slider. Example: Value 3 gives
        /// 0.2.
        /// </summary>
        private double recording_rate
        {
            get
            {
                return volume_rates[trackDataVolume.Value - 1];
            }
        }

        private void trackNightHours_ValueChanged(object sender, EventArgs e)
        {
            // The slider counts half-hours from 12 to 36, so the range is 6 to 18 hours. Example:
            // 24 shows "12.0 hours".
            lblNightHours.Text = string.Format("{0:f1} hours", trackNightHours.Value / 2.0);
            process();
        }

        /// <summary>
        /// This is the central recompute. It sets visibility, highlights the first missing input,
        /// and either fills the estimate label or, in scheduled mode, couples the deployment dates
        /// and recording rate.
        /// </summary>
        private void process()
        {
            // With no mode selected, both flags are false, so only the non-schedule controls show.
            bool is_scheduled = mode_buttons.HasSelection && mode_buttons.SelectedValue == Express.Mode.Scheduled;
            bool is_night = mode_buttons.HasSelection && mode_buttons.SelectedValue == Express.Mode.NightOnly;

            foreach (Control c in schedule_controls)
                c.Visible = is_scheduled;

            foreach (Control c in nonschedule_controls)
                c.Visible = !is_scheduled;

            foreach (Control c in night_controls)
                c.Visible = is_night;

            // Shrinks the page to 32 pixels below the last visible control: the Save button in
            // scheduled mode, otherwise the battery estimate.
            if (AutoSize)
                Height = 32 + (btnSaveSchedule.Visible ? btnSaveSchedule.Bottom : lblBatteryEstimate.Bottom);

            // Resets the error colour and the estimate, so a pass that stops early leaves no stale
            // result.
            txtBatteryCapacity.ForeColor = ThemedTextBox.DefaultForeColor;
            lblBatteryEstimate.Text = "";

            {
                // Shows the daily recording total. Example: 4h30m displays "4:30 per day". The
                // Hours component drops any whole days.
                TimeSpan period = ucRecordTimes1.TotalPeriod;
                lblScheduleHours.Text = string.Format("{0:d1}:{1:d2} per day", period.Hours, period.Minutes);
            }

            // Battery type and capacity are checked before mode, so only the first missing input
            // gets highlighted.
            if (!battery_buttons.HasSelection || txtBatteryCapacity.Text.Length < 1)
            {
                Highlight = battery_hl;
                return;
            }
            else if (!mode_buttons.HasSelection)
            {
                Highlight = mode_hl;
                return;
            }
            else
            {
                Highlight = null;
            }

            // When parsing fails, the text turns red and TryParse leaves capacity at 0, which is
            // then passed to the estimator.
            int capacity;
            if (!int.TryParse(txtBatteryCapacity.Text, out capacity))
                txtBatteryCapacity.ForeColor = Color.Red;

            estimater.Battery = battery_buttons.SelectedValue;
            estimater.CapacitymAh = capacity;
            estimater.Mode = mode_buttons.SelectedValue;
            estimater.RecordingRate = recording_rate;


            // Scheduled mode ends in this branch and never writes lblBatteryEstimate.
            if (estimater.Mode == Express.Mode.Scheduled)
            {
                bool schedule_valid = true;
                // Null when the timezone text does not match the accepted format.
                TimeSpan? timezone = get_timezone();

                // A missing location outranks a missing timezone, but only when times are relative
                // to the sun.
                if (relativetime_buttons.SelectedValue && !location.HasValue)
                {
                    Highlight = location_hl;
                    schedule_valid = false;
                }
                else if (!timezone.HasValue)
                {
                    Highlight = timezone_hl;
                    schedule_valid = false;
                }

                // Moves the sunrise and sunset shown on the strip to the first deployment date at
                // the chosen location.
                if (relativetime_buttons.SelectedValue && location.HasValue && timezone.HasValue)
                {
                    SolarTimes suntimes = new SolarTimes(location.Value.Latitude, location.Value.Longitude,
                        dateFrom.Value, timezone.Value.TotalMinutes);

                    ucRecordTimes1.Sunrise = suntimes.Sunrise;
                    ucRecordTimes1.Sunset = suntimes.Sunset;
                }

                // Exactly one of the two radios drives the other quantity. Dates set the recording
                // rate, or the rate sets the end date.
                if (radDeployPeriod.Checked)
                {
                    // Counts whole calendar days, ignoring the time of day. Example: 1st to 15th
                    // gives 14.
                    int deployment_period = (int)(dateTo.Value.Date.Subtract(dateFrom.Value.Date).TotalDays);
                    if (deployment_period > 0)
                    {
                        double hours_per_day = estimater.CalculateHoursPerDay(deployment_period);
                        // This scales the slider by the affordable fraction of the scheduled
                        // period, capped at 100%. Example: 3 affordable hours against a 6-hour
                        // period gives 300 × 0.5 = 150. Setting Value re-enters process() through
                        // trackRecordRate_ValueChanged.
                        trackRecordRate.Value = (int)(trackRecordRate.Maximum *
                            Math.Min(1.0, hours_per_day / ucRecordTimes1.TotalPeriod.TotalHours));
                    }
                    else
                    {
                        // Keeps an earlier location or timezone highlight in front of the dates
                        // highlight.
                        if (Highlight == null)
                            Highlight = dates_hl;
                        schedule_valid = false;
                    }
                }
                else if (radRecordRate.Checked)
                {
                    // Example: a 6-hour period at slider 150 of 300 gives 3 recording hours per
                    // day.
                    estimater.RecordingHours = ucRecordTimes1.TotalPeriod.TotalHours
                        * trackRecordRate.Value / trackRecordRate.Maximum;
                    // This moves the end date by the estimated battery life. Changing dateTo
                    // re-enters process() through date_ValueChanged.
                    dateTo.Value = dateFrom.Value.Add(TimeSpan.FromDays(estimater.EstimateDays()));
                }

                // Save stays disabled while any scheduled-mode check has failed.
                btnSaveSchedule.Enabled = schedule_valid;

                return;
            }
            
            if (estimater.Mode == Express.Mode.Continuous)
            {
                estimater.RecordingHours = 24.0;
            }
            else if (estimater.Mode == Express.Mode.NightOnly)
            {
                // Converts the half-hour slider steps into hours, matching the label above.
                estimater.RecordingHours = trackNightHours.Value / 2.0;
            }

            // Example: an estimate of 14.96 days displays "15.0 days".
            lblBatteryEstimate.Text = string.Format("{0:f1} days", estimater.EstimateDays());
        }

        /// <summary>
        /// Shared by both date pickers. It updates the period label and then recomputes.
        /// </summary>
        private void date_ValueChanged(object sender, EventArgs e)
        {
            int enddays = (int)(dateTo.Value.Date.Subtract(dateFrom.Value.Date).TotalDays);
            // A zero or negative span leaves the label empty.
            lblDeploymentPeriod.Text = enddays > 0 ? string.Format("{0:f0} days", enddays) : "";
            process();

            // Redraws the times strip after process() may have moved its sunrise and sunset.
            if (radDeployPeriod.Checked)
                ucRecordTimes1.Invalidate();
        }

        /// <summary>
        /// Clicking either picker selects date-driven mode, so its CheckedChanged handler
        /// recomputes.
        /// </summary>
        private void date_MouseDown(object sender, MouseEventArgs e)
        {
            radDeployPeriod.Checked = true;
        }

        private void trackRecordRate_ValueChanged(object sender, EventArgs e)
        {
            // Integer percentage. Example: 150 of 300 shows "50 %".
            lblRecordingRate.Text = string.Format("{0} %", 100 * trackRecordRate.Value / trackRecordRate.Maximum);
            process();
        }

        /// <summary>
        /// Scroll is raised only by user movement, not by the value process() sets. So only
        /// dragging switches to rate-driven mode.
        /// </summary>
        private void trackRecordRate_Scroll(object sender, EventArgs e)
        {
            radRecordRate.Checked = true;
        }

        private void process_input_changed(object sender, EventArgs e)
        {
            process();
        }

        /// <summary>
        /// This switches between relative and fixed times. It shows the location picker only for
        /// relative times, and shows the manual timezone lookup button only for fixed times.
        /// </summary>
        private void relativetime_SelectionChanged(object sender, EventArgs e)
        {
            bool relative = relativetime_buttons.SelectedValue;

            ucRecordTimes1.TimesRelativeToSun = relative;

            lblLocation.Visible = relative;
            btnLocation.Visible = relative;
            infoLocation.Visible = relative;
            btnFindTimezone.Visible = !relative;

            time_edit_selection();
            process();
        }

        private void ucRecordTimes1_SelectedIndexChanged(object sender, EventArgs e)
        {
            time_edit_selection();
        }

        /// <summary>
        /// Shows the time editor only while a segment of the strip is selected. It labels the
        /// editor by mode and loads that segment's current value.
        /// </summary>
        private void time_edit_selection()
        {
            // Nothing is selected, so the strip shows a prompt and the editor is hidden.
            if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.None)
            {
                ucRecordTimes1.Text = "Click to edit times";
                lblTimeEdit.Text = "";
                txtTimeEdit.Visible = false;
                return;
            }

            ucRecordTimes1.Text = "";
            txtTimeEdit.Visible = true;
            // In fixed mode the values are clock times. In relative mode they are offsets before
            // or after sunset and sunrise.
            if (!relativetime_buttons.SelectedValue)
            {
                if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_Start)
                    lblTimeEdit.Text = "First period start";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_End)
                    lblTimeEdit.Text = "First period end";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_Start)
                    lblTimeEdit.Text = "Second period start";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_End)
                    lblTimeEdit.Text = "Second period end";
            }
            else
            {
                if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_Start)
                    lblTimeEdit.Text = "Start before sunset";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_End)
                    lblTimeEdit.Text = "End after sunset";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_Start)
                    lblTimeEdit.Text = "Start before sunrise";
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_End)
                    lblTimeEdit.Text = "End after sunrise";
            }

            // Writing EditTime raises txtTimeEdit's TextChanged, which writes the same value back
            // into the strip.
            if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_Start)
                EditTime = ucRecordTimes1.T1Start;
            else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_End)
                EditTime = ucRecordTimes1.T1End;
            else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_Start)
                EditTime = ucRecordTimes1.T2Start;
            else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_End)
                EditTime = ucRecordTimes1.T2End;
        }

        /// <summary>
        /// The editor's "hh:mm" text as a TimeSpan. Reading throws when the masked text is
        /// incomplete or not numeric.
        /// </summary>
        private TimeSpan EditTime
        {
            get
            {
                // Hours come from characters 0-1 and minutes from 3-4. The colon at index 2 is
                // skipped.
                return new TimeSpan(
                    int.Parse(txtTimeEdit.Text.Substring(0, 2)),
                    int.Parse(txtTimeEdit.Text.Substring(3, 2)),
                    0);
            }
            set
            {
                // Example: 1h30m shows "01:30". Whole hours come from TotalHours, so any days are
                // folded into the hour count.
                txtTimeEdit.Text = string.Format("{0:d2}:{1:d2}",
                    (int)(value.TotalHours), value.Minutes);
            }
        }

        /// <summary>
        /// Pushes an edited time into the selected segment. A parse failure is swallowed and the
        /// segment keeps its old value, but the strip is still redrawn and the page recomputed.
        /// </summary>
        private void txtTimeEdit_TextChanged(object sender, EventArgs e)
        {
            try
            {
                TimeSpan time = EditTime;
                if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_Start)
                    ucRecordTimes1.T1Start = time;
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T1_End)
                    ucRecordTimes1.T1End = time;
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_Start)
                    ucRecordTimes1.T2Start = time;
                else if (ucRecordTimes1.SelectedIndex == ucRecordTimes.Selection.T2_End)
                    ucRecordTimes1.T2End = time;
            }
            catch
            {
            }

            // Redraws and recomputes even when the parse above failed.
            ucRecordTimes1.Invalidate();
            process();
        }

        /// <summary>
        /// Handles both the location button and the find-timezone button. Cancelling the dialog
        /// clears any earlier location.
        /// </summary>
        private void btnLocation_Click(object sender, EventArgs e)
        {
            using (frmFindLocation frm = new frmFindLocation())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    location = frm.Coordinates;
                    lblTimezone.Text = "Loading...";
                    lblTimezone.Visible = true;
                    // The timezone lookup runs on a pool thread, so the dialog closes without
                    // waiting for the network.
                    ThreadPool.QueueUserWorkItem((o) => { find_timezone(frm.Coordinates); });
                }
                else
                {
                    location = null;
                }

                // Shows the chosen coordinates to five decimals, or "Find" when there is none.
                btnLocation.Text = location.HasValue ? 
                    string.Format("{0:f5}, {1:f5}", frm.Coordinates.Latitude, frm.Coordinates.Longitude) : "Find";
                process();

                ucRecordTimes1.Invalidate();
            }
        }

        /// <summary>
        /// Looks up the offset and zone name for a coordinate. Any failure leaves name null, which
        /// hides the loading label.
        /// </summary>
        private void find_timezone(frmFindLocation.GlobalCoordinate l)
        {
            TimeSpan tz = default(TimeSpan);
            string name = null;

            try
            {
                GoogleTimezoneAPI.TimeZoneResponse tzr = GoogleTimezoneAPI.GetTimezone(l.Latitude, l.Longitude, DateTime.Now);
                tz = tzr.GetOffset();
                name = tzr.timeZoneName;
            }
            catch
            { }

            // Control updates are posted back to the UI thread with BeginInvoke.
            this.BeginInvoke((MethodInvoker)(() =>
                {
                    if (name == null)
                    {
                        lblTimezone.Visible = false;
                        return;
                    }

                    // Example: an offset of -5h30m becomes "-05:30", which get_timezone parses
                    // back. Setting the text triggers process().
                    txtTimezone.Text = string.Format("{0:d2}:{1:d2}", tz.Hours, Math.Abs(tz.Minutes));
                    lblTimezone.Text = name;
                }));
        }

        /// <summary>
        /// Parses the timezone box as an optional sign, 1-2 digit hours and optional ":mm". Returns
        /// null on no match or a parse failure.
        /// </summary>
        private TimeSpan? get_timezone()
        {
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"^([+-])?([0-9]{1,2}(\:[0-9]{2})?)$");
            System.Text.RegularExpressions.Match m = re.Match(txtTimezone.Text);
            if (m.Success)
            {
                try
                {
                    TimeSpan t;

                    // Group 3 is the optional ":mm" part. Example: "+5:30" parses "5:30" as 5h30m,
                    // and "-8" takes FromHours(8) and is then negated.
                    if (m.Groups[3].Success)
                    {
                        t = TimeSpan.Parse(m.Groups[2].Value);
                    }
                    else
                    {
                        t = TimeSpan.FromHours(int.Parse(m.Groups[2].Value));
                    }

                    if (m.Groups[1].Value == "-")
                        t = -t;

                    return t;
                }
                catch
                { }
            }

            return null;
        }

        /// <summary>
        /// A timezone change can move sunrise and sunset, so the page recomputes and the strip
        /// redraws.
        /// </summary>
        private void txtTimezone_TextChanged(object sender, EventArgs e)
        {
            process();
            ucRecordTimes1.Invalidate();
        }

        /// <summary>
        /// Hides the looked-up zone name as soon as the user types their own value.
        /// </summary>
        private void txtTimezone_KeyPress(object sender, KeyPressEventArgs e)
        {
            lblTimezone.Visible = false;
        }

        /// <summary>
        /// Builds a schedule with one sampling table per date from dateFrom to dateTo inclusive,
        /// plus a default table.
        /// </summary>
        private ExpressSchedule generate_schedule()
        {
            // An invalid timezone falls back to a zero offset.
            double tzoffset = get_timezone().GetValueOrDefault().TotalMinutes;
            DateTime first = dateFrom.Value.Date;
            DateTime last = dateTo.Value.Date;

            ExpressSchedule schedule = new ExpressSchedule();
            schedule.DefaultTable.Date = dateFrom.Value;
            schedule.DefaultTable.TimezoneMins = (short)tzoffset;
            schedule.DefaultTable.TimePenaltyUs = (uint)ExpressBatteryEstimate.EquivelantUsPerSector;
            // Example: at rate 0.1 and a 6-hour period (21600 s), this is 2160 ×
            // RecordingSectorsPerSec, truncated, plus one.
            schedule.FreeSectorsPerNight = (uint)(ExpressBatteryEstimate.RecordingSectorsPerSec * recording_rate
                * ucRecordTimes1.TotalPeriod.TotalSeconds) + 1;
            // Example: a 14-day span gives 1e6 / 14 = 71428 sectors; a single night counts as one
            // day rather than dividing by zero.
            schedule.DefaultTable.MaxSectors = (uint)(1e6 / Math.Max(1.0, last.Subtract(first).TotalDays));

            TimeSpan t1start = ucRecordTimes1.T1Start;
            TimeSpan t1end = ucRecordTimes1.T1End;
            TimeSpan t2start = ucRecordTimes1.T2Start;
            TimeSpan t2end = ucRecordTimes1.T2End;

            for (DateTime date = first; date <= last; date = date.AddDays(1.0))
            {
                ExpressSamplingTable daytable = new ExpressSamplingTable();

                // In relative mode, each date gets its own sun times, so the windows shift through
                // the season.
                if (ucRecordTimes1.TimesRelativeToSun)
                {
                    SolarTimes suntimes = new SolarTimes(location.Value.Latitude, location.Value.Longitude, date, tzoffset);
                    // With sunset 18:00, T1Start 0:30 and T1End 3:00, the window runs 17:30 to
                    // 21:00. With sunrise 06:00, T2Start 3:00 and T2End 0:30, it runs 03:00 to
                    // 06:30.
                    t1start = TimeSpan.FromHours(suntimes.Sunset.TotalHours - ucRecordTimes1.T1Start.TotalHours);
                    t1end = TimeSpan.FromHours(suntimes.Sunset.TotalHours + ucRecordTimes1.T1End.TotalHours);
                    t2start = TimeSpan.FromHours(suntimes.Sunrise.TotalHours - ucRecordTimes1.T2Start.TotalHours);
                    t2end = TimeSpan.FromHours(suntimes.Sunrise.TotalHours + ucRecordTimes1.T2End.TotalHours);
                }

                // A segment whose start equals its end records nothing and is not added.
                if (t1start != t1end)
                    daytable.SetRecordingTime(t1start, t1end, (uint)trackRecordRate.Value);
                if (t2start != t2end)
                    daytable.SetRecordingTime(t2start, t2end, (uint)trackRecordRate.Value);

                schedule.SetNight(date, daytable);
            }

            // In relative mode, these variables still hold the last date's times when the default
            // table is filled.
            if (t1start != t1end)
                schedule.DefaultTable.SetRecordingTime(t1start, t1end, (uint)trackRecordRate.Value);
            if (t2start != t2end)
                schedule.DefaultTable.SetRecordingTime(t2start, t2end, (uint)trackRecordRate.Value);

            return schedule;
        }

        /// <summary>
        /// The schedule is built before the folder dialog opens. Declining to replace an existing
        /// file writes nothing.
        /// </summary>
        private void btnSaveSchedule_Click(object sender, EventArgs e)
        {
            ExpressSchedule schedule = generate_schedule();
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.ShowNewFolderButton = false;
                fbd.Description = "Select SD card";
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The file is always named DATA.DAT, placed in the chosen folder.
                    string path = fbd.SelectedPath + @"\DATA.DAT";
                    if (System.IO.File.Exists(path))
                    {
                        if (MessageBox.Show("DATA.DAT file already exists in the selected folder, " +
                            "do you want to replace it?", "Save", MessageBoxButtons.YesNo) == DialogResult.No)
                            return;

                        // The old file is deleted first, because OpenWrite does not truncate and a
                        // shorter new file would otherwise keep old trailing bytes.
                        System.IO.File.Delete(path);
                    }

                    using (System.IO.FileStream stream = System.IO.File.OpenWrite(path))
                    {
                        schedule.ToFile(stream);
                    }
                }
            }
        }

        /// <summary>
        /// This is the single active highlight group. Setting a group enables it and disables every
        /// other group; setting null clears them all.
        /// </summary>
        HighlightGroup Highlight
        {
            get
            {
                foreach (HighlightGroup hl in highlights)
                {
                    if (hl.Enabled)
                        return hl;
                }

                return null;
            }
            set
            {
                foreach (HighlightGroup hl in highlights)
                    hl.Enabled = hl == value;
                // Repaints the table so table_Paint redraws the highlights with the new state.
                table.Invalidate();
            }
        }


        /// <summary>
        /// Passes the table's graphics and background colour to each group in turn to draw its
        /// highlight.
        /// </summary>
        private void table_Paint(object sender, PaintEventArgs e)
        {
            foreach (HighlightGroup hl in highlights)
                hl.DoHighlight(e.Graphics, table.BackColor);
        }
    }
}
