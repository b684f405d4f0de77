/*
 * Tests the Schedule page and the types behind it: ExpressBatteryEstimate, ExpressSchedule,
 * ExpressSamplingTable, SolarTimes and ucRecordTimes. Page tests click buttons and set controls on
 * the UI thread, then read either the battery estimate label or the bytes of a generated schedule.
 * The other tests build the types on their own and check their numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// The Schedule page: battery estimate and the schedule file.
    /// </summary>
    public class ScheduleTests
    {
        private ucScheduleBattery page = (ucScheduleBattery)Ui.Menu("menuSchedule");

        private T field<T>(string name) { return Ui.Field<T>(page, name); }
        private void click(string button) { Ui.Run(() => field<ThemedButton>(button).PerformClick()); }
        private string estimate() { return Ui.Run(() => field<ThemedLabel>("lblBatteryEstimate").Text); }
        /// <summary>
        /// The label ends in " days", which is stripped before parsing.
        /// </summary>
        private double days() { return double.Parse(estimate().Replace(" days", "")); }

        [Fact]
        public void EstimateFollowsBatteryModeCapacityVolumeAndNightHours()
        {
            click("btnTimesRelative");
            // Clearing the battery group by hand and then calling process directly should
            // highlight the missing battery type.
            Ui.Run(() => Ui.Field<ButtonGroup<ExpressBatteryEstimate.BatteryType>>(page, "battery_buttons").SelectedButton = null);
            Ui.Run(() => Ui.Call(page, "process"));
            Assert.True(Ui.Run(() => field<HighlightGroup>("battery_hl").Enabled), "a missing battery is highlighted");

            click("btnBattAlkaline");
            Assert.Equal("2500", Ui.Run(() => field<ThemedTextBox>("txtBatteryCapacity").Text));
            click("btnModeContinuous");
            double continuous = days();
            click("btnModeNight");
            Ui.Run(() => field<TrackBar>("trackNightHours").Value = 24);
            // Shorter nights make the batteries last longer, and even the longest night setting
            // outlasts continuous recording.
            double twelve_hours = days();
            Ui.Run(() => field<TrackBar>("trackNightHours").Value = 16);
            Assert.True(days() > twelve_hours && twelve_hours > continuous);

            double medium = days();
            Ui.Run(() => field<TrackBar>("trackDataVolume").Value = 3);
            Assert.True(days() < medium, "more data drains the batteries faster");

            Ui.Run(() => field<ThemedTextBox>("txtBatteryCapacity").Text = "5000");
            Assert.True(days() > medium);
            click("btnBattLi3v6");
            Assert.Equal("2400", Ui.Run(() => field<ThemedTextBox>("txtBatteryCapacity").Text));
            // Text that is not a number turns the box red.
            Ui.Run(() => field<ThemedTextBox>("txtBatteryCapacity").Text = "lots");
            Assert.Equal(System.Drawing.Color.Red, Ui.Run(() => field<ThemedTextBox>("txtBatteryCapacity").ForeColor));
        }

        [Fact]
        public void HoursPerDayForADeploymentLastExactlyThatLong()
        {
            var estimate = new ExpressBatteryEstimate { Battery = ExpressBatteryEstimate.BatteryType.Alkaline, CapacitymAh = 2500, RecordingRate = 0.1 };
            // Asking for the hours per day that make a 20-day deployment, then feeding them back,
            // gives 20 days to six places. A 10000-day deployment gets 0 hours.
            estimate.RecordingHours = estimate.CalculateHoursPerDay(20);
            Assert.Equal(20, estimate.EstimateDays(), 6);
            Assert.Equal(0, estimate.CalculateHoursPerDay(10000));
        }

        [Fact]
        public void SavedScheduleHoldsTheDefaultTableAndOneSectorPerNight()
        {
            click("btnBattAlkaline");
            click("btnModeSchedule");
            click("btnTimesFixed");
            Ui.Run(() =>
            {
                field<ThemedTextBox>("txtTimezone").Text = "+9:30";
                // The two windows, 19:00 to 22:00 and 04:30 to 06:00, total 4.5 hours. The +9:30
                // timezone becomes 570 minutes at offset 18.
                var times = field<ucRecordTimes>("ucRecordTimes1");
                times.T1End = TimeSpan.FromHours(22);
                times.T1Start = TimeSpan.FromHours(19);
                times.T2End = TimeSpan.FromHours(6);
                times.T2Start = TimeSpan.FromHours(4.5);
                field<ThemedRadio>("radDeployPeriod").Checked = true;
                field<DateTimePicker>("dateFrom").Value = new DateTime(2027, 1, 30);
                // The period covers three nights inclusive, so the file holds four sectors of 512
                // bytes.
                field<DateTimePicker>("dateTo").Value = new DateTime(2027, 2, 1);
            });
            Assert.True(Ui.Run(() => field<ThemedButton>("btnSaveSchedule").Enabled));
            var file = new MemoryStream();
            Ui.Run(() => ((ExpressSchedule)Ui.Call(page, "generate_schedule")).ToFile(file));
            byte[] b = file.ToArray();

            Assert.Equal(4 * 512, b.Length);
            int rate = Ui.Run(() => field<TrackBar>("trackRecordRate").Value);
            // Every sector repeats the common fields: its own index at offset 1, the timezone, the
            // total at 88 and the sampling table from 96 on, followed by 128 bytes of 255.
            for (int sector = 0; sector < 4; sector++)
            {
                int s = sector * 512;
                Assert.Equal(240, b[s]);
                Assert.Equal(sector, BitConverter.ToInt32(b, s + 1));
                Assert.Equal(570, BitConverter.ToInt16(b, s + 18));
                // 4.5 hours is 16200 seconds, scaled by the rate over 300.
                Assert.Equal((uint)(4.5 * 3600 * rate / 300), BitConverter.ToUInt32(b, s + 88));
                // The table holds one 16-bit slot per ten minutes, six an hour. Slot 114 (19:00)
                // holds the rate, slot 132 (22:00) is off, and slot 27 (04:30) holds the rate
                // again.
                Assert.Equal(rate, BitConverter.ToUInt16(b, s + 96 + 2 * (19 * 6)));
                Assert.Equal(0, BitConverter.ToUInt16(b, s + 96 + 2 * (22 * 6)));
                Assert.Equal(rate, BitConverter.ToUInt16(b, s + 96 + 2 * 27));
                Assert.True(b.Skip(s + 384).Take(128).All(x => x == 255));
            }
            var first = new DateTime(2027, 1, 30);
            for (int night = 1; night < 4; night++)
            {
                DateTime date = first.AddDays(night - 1);
                // Night sectors 1 to 3 carry their date as whole days counted from the base date
                // in the code at offset 64, and as day and month at 72 and 73.
                Assert.Equal((uint)(date - new DateTime(2000, 1, 1)).TotalDays, BitConverter.ToUInt32(b, night * 512 + 64));
                Assert.Equal(date.Day, b[night * 512 + 72]);
                Assert.Equal(date.Month, b[night * 512 + 73]);
            }
        }

        [Fact]
        public void SamplingTableRunsPastMidnight()
        {
            var table = new ExpressSamplingTable();
            table.SetRecordingTime(TimeSpan.FromHours(18), TimeSpan.FromHours(6), 300);
            Assert.Equal(12u * 3600, table.TotalSeconds());
            var bytes = new MemoryStream();
            table.ToFile(bytes);
            Assert.Equal(288, bytes.Length);
            // The 288 bytes are 144 two-byte slots of ten minutes each. Slots 0 to 35 cover
            // midnight to 05:50, slot 36 (06:00) is off, and recording resumes at slot 108
            // (18:00).
            ushort[] slots = Enumerable.Range(0, 144).Select(i => BitConverter.ToUInt16(bytes.ToArray(), 2 * i)).ToArray();
            Assert.Equal(300, slots[0]);
            Assert.Equal(300, slots[35]);
            Assert.Equal(0, slots[36]);
            Assert.Equal(300, slots[108]);
        }

        [Fact]
        public void SunTimesMatchPublishedTimesInSydneyAndLondon()
        {
            var sydney = new SolarTimes(-33.87m, 151.21m, new DateTime(2026, 12, 21), 660);
            // Each time must fall within four minutes of the expected minute of the day.
            Assert.InRange(sydney.Sunrise.TotalMinutes, 5 * 60 + 41 - 4, 5 * 60 + 41 + 4);
            Assert.InRange(sydney.Sunset.TotalMinutes, 20 * 60 + 5 - 4, 20 * 60 + 5 + 4);
            var london = new SolarTimes(51.5m, -0.12m, new DateTime(2026, 6, 21), 60);
            Assert.InRange(london.Sunrise.TotalMinutes, 4 * 60 + 43 - 4, 4 * 60 + 43 + 4);
            Assert.InRange(london.Sunset.TotalMinutes, 21 * 60 + 21 - 4, 21 * 60 + 21 + 4);
        }

        [Fact]
        public void RecordTimesConvertBetweenSunRelativeAndFixed()
        {
            var strip = new ucRecordTimes { Sunset = TimeSpan.FromHours(19), Sunrise = TimeSpan.FromHours(6) };
            strip.T1Start = TimeSpan.FromHours(1);
            strip.T1End = TimeSpan.FromHours(2);
            strip.T2Start = TimeSpan.FromHours(1);
            strip.T2End = TimeSpan.FromHours(0.5);

            // Relative times count from the sun. T1Start, 1 hour before the 19:00 sunset, gives
            // 18:00, and T1End, 2 hours after, gives 21:00. The second window runs from 1 hour
            // before to 0.5 hours after the 06:00 sunrise, so 05:00 to 06:30. 3 plus 1.5 hours
            // makes the 4.5 total.
            strip.TimesRelativeToSun = false;
            Assert.Equal(TimeSpan.FromHours(18), strip.T1Start);
            Assert.Equal(TimeSpan.FromHours(21), strip.T1End);
            Assert.Equal(TimeSpan.FromHours(5), strip.T2Start);
            Assert.Equal(TimeSpan.FromHours(6.5), strip.T2End);
            Assert.Equal(TimeSpan.FromHours(4.5), strip.TotalPeriod);

            // Switching back restores the sun-relative offsets unchanged.
            strip.TimesRelativeToSun = true;
            Assert.Equal(TimeSpan.FromHours(1), strip.T1Start);
            Assert.Equal(TimeSpan.FromHours(2), strip.T1End);
            Assert.Equal(TimeSpan.FromHours(1), strip.T2Start);
            Assert.Equal(TimeSpan.FromHours(0.5), strip.T2End);
        }
    }
}
