/*
 * Exercises the Detector page and DeviceManager's Express against a recorder process whose
 * settings live in a JSON file, which tests read to see what was really sent. The constructor
 * deletes that file, opens the page and starts the process, so each test gets a fresh recorder.
 * Dispose stops the process and waits for the disconnect, so the next test does not see the old
 * recorder. Tests either call Express directly or click the page's controls, then poll until the
 * UI or the file catches up.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// The Detector page's jobs through DeviceManager and Express, against the stand-in recorder.
    /// </summary>
    public class DetectorTests : IDisposable
    {
        private string state = Path.Combine(Standins.Devices, "detector.json");
        private System.Diagnostics.Process recorder;

        private ucExpress page;

        /// <summary>
        /// Plugs a new recorder in while the main window shows the Detector page, and waits for the
        /// page to have read it.
        /// </summary>
        public DetectorTests()
        {
            // A missing state file starts the recorder with fresh settings, which the clock test
            // depends on.
            File.Delete(state);
            page = (ucExpress)Ui.Menu("menuDetector");
            recorder = Standins.Recorder(state);
            // Waiting for the divider button as well as Connected ensures the page has finished
            // reading the recorder before a test clicks anything.
            Assert.True(Standins.WaitFor(() => Express.Connected && Ui.Run(() => Ui.Field<ThemedButton>(page, "btnDataDiv32").Visible)));
        }

        public void Dispose()
        {
            Standins.Stop(recorder);
            Assert.True(Standins.WaitFor(() => !Express.Connected));
        }

        private Express Express { get { return DeviceManager.Instance.Express; } }

        [Fact]
        public void ShowsTheRecordersDetails()
        {
            Assert.True(Express.Connected);
            Assert.Equal("EX10006", Express.ID);
            Assert.Equal("H2", Express.HardwareRevision);
            Assert.Equal("V5.00", Express.SoftwareRevision);
        }

        [Fact]
        public void SetsTheClockToThisComputersTime()
        {
            DateTime? before = Express.RTCTime;
            Assert.True((DateTime.Now - before.Value).TotalDays > 365, "a new recorder's clock starts at its epoch");
            Express.RTCTime = DateTime.Now;
            // Three seconds either way allows for the round trip to the recorder.
            Assert.InRange((Express.RTCTime.Value - DateTime.Now).TotalSeconds, -3, 3);
        }

        [Fact]
        public void SetsTheTimezoneEitherSideOfUtc()
        {
            // Timezones are minutes from UTC: 570 is +9:30 and -210 is -3:30, as the timezone
            // entry test below shows.
            Express.Timezone = 570;
            Assert.Equal(570, Express.Timezone);
            Assert.Contains("\"timezone\": 570", Standins.RecorderState(state));
            Express.Timezone = -210;
            Assert.Equal(-210, Express.Timezone);
        }

        [Fact]
        public void SetsSensitivityModeAndDataDivider()
        {
            Express.Sensitivity = 115;
            Express.RecordMode = Express.Mode.Scheduled;
            Express.DataDivider = 32;
            Assert.Equal(115, Express.Sensitivity);
            Assert.Equal(Express.Mode.Scheduled, Express.RecordMode);
            Assert.Equal(32, Express.DataDivider);
        }

        [Fact]
        public void ACommandAnsweredOnlyWithQuestionMarksOrNotAtAllFails()
        {
            string reply;
            Assert.False(Express.Command("x", out reply));
            Assert.Equal("?", reply);
            // "K1" waits for its second digit, so the recorder says nothing.
            Assert.False(Express.Command("K1", out reply, 300));
            Assert.Equal("", reply);
            // The "4" completes the "K1" sent before, so the recorder takes K14 and the
            // sensitivity reads back as 0x14, which is 20.
            Assert.True(Express.Command("4", out reply));
            Assert.Equal(0x14, Express.Sensitivity);
        }

        [Fact]
        public void PageFollowsTheRecorderPluggedOutAndIn()
        {
            Func<string> serial = () => Ui.Run(() => Ui.Field<ThemedLabel>(page, "lblSerialNumber").Text);
            Assert.True(Standins.WaitFor(() => serial() == "EX10006"));
            // Setting the top value before unplugging lets the final check show that it survives
            // the replug.
            Express.Sensitivity = 255;

            Standins.Stop(recorder);
            Assert.True(Standins.WaitFor(() => serial() == "No Detector Found"));
            Assert.Equal(Properties.Resources.ExpressConnectInstructions, Ui.Run(() => Ui.Field<ThemedLabel>(page, "lblInstructions").Text));
            // With no recorder connected, the recovery button shows the bootloader picture.
            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnRecovery").PerformClick());
            Assert.True(Ui.Run(() => Ui.Field<PictureBox>(page, "picBootloader").Visible));

            // Restarting with the same state file brings back the same serial number and settings.
            recorder = Standins.Recorder(state);
            Assert.True(Standins.WaitFor(() => serial() == "EX10006"));
            // The top level the recorder reads back sits on the trackbar's last notch.
            Assert.True(Standins.WaitFor(() => Ui.Run(() => Ui.Field<ThemedLabel>(page, "lblSensitivity").Text) == "11"));
        }

        [Fact]
        public void PageSendsChangesAndShowsWhatTheRecorderReadsBack()
        {
            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnDataDiv32").PerformClick());
            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnSensitivityHigh").PerformClick());
            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnModeSchedule").PerformClick());
            // The three clicks are checked in the recorder's own state rather than through
            // Express, which proves they were actually sent.
            Assert.True(Standins.WaitFor(() => Standins.RecorderState(state).Contains("\"divider\": 32")
                && Standins.RecorderState(state).Contains("\"sensitivity\": 115")
                && Standins.RecorderState(state).Contains("\"mode\": 2")));
            Assert.True(Standins.WaitFor(() => Ui.Run(() => Ui.Field<ThemedButton>(page, "btnCreateSchedule").Visible)));

            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnCreateSchedule").PerformClick());
            // Create Schedule swaps the main content panel to the Schedule page. The next line
            // returns to the Detector page for later tests.
            Assert.IsType<ucScheduleBattery>(Ui.Run(() => Ui.Field<Panel>(Ui.Main, "pnlContent").Controls[0]));
            Ui.Menu("menuDetector");
        }

        [Fact]
        public void TimezoneEntryEnablesSetOnlyWhenWellFormed()
        {
            Ui.Run(() => Ui.Call(page, "txtTimezone_KeyPress", null, new KeyPressEventArgs('x')));
            Ui.Run(() => Ui.Field<ThemedTextBox>(page, "txtTimezone").Text = "+9:3x");
            Assert.False(Ui.Run(() => Ui.Field<ThemedButton>(page, "btnTimezone").Enabled));
            // -3:30 is sent as -210 minutes, and the box then shows the value read back, padded to
            // -03:30.
            Ui.Run(() => Ui.Field<ThemedTextBox>(page, "txtTimezone").Text = "-3:30");
            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnTimezone").PerformClick());
            Assert.True(Standins.WaitFor(() => Standins.RecorderState(state).Contains("\"timezone\": -210")));
            Assert.True(Standins.WaitFor(() => Ui.Run(() => Ui.Field<ThemedTextBox>(page, "txtTimezone").Text) == "-03:30"));
        }
    }
}
