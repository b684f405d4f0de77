/*
 * Starts a Node server on a free port, points the TimezoneApiUrl setting at it, and waits until a
 * lookup at 0,0 succeeds before any test runs; Dispose kills the server. The tests check the
 * offsets and names GoogleTimezoneAPI.GetTimezone returns either side of a daylight saving change.
 * They also check that an error status from the server throws, and that the location dialog
 * accepts typed coordinates only once they parse.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// The time zone lookup against the stand-in for Google's Time Zone API, and the location
    /// dialog.
    /// </summary>
    public class LocationTests : IDisposable
    {
        private Process server;

        public LocationTests()
        {
            int port = Standins.FreePort();
            server = Standins.Start("node", "stubs/timezone-api/server.js " + port);
            Properties.Settings.Default.TimezoneApiUrl = string.Format("http://127.0.0.1:{0}/maps/api/timezone/json", port);
            Assert.True(Standins.WaitFor(() =>
            {
                // Any exception means the server is not up yet, so the poll tries again.
                try { GoogleTimezoneAPI.GetTimezone(0, 0, DateTime.UtcNow); return true; }
                catch { return false; }
            }));
        }

        public void Dispose()
        {
            server.Kill();
        }

        [Fact]
        public void OffsetAndNameEitherSideOfADaylightSavingChange()
        {
            var sydney = GoogleTimezoneAPI.GetTimezone(-33.87m, 151.21m, new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc));
            // The earlier Sydney lookup gives eleven hours and the later one ten, so the answer
            // depends on the timestamp passed in.
            Assert.Equal(TimeSpan.FromHours(11), sydney.GetOffset());
            Assert.Equal("Australian Eastern Daylight Time", sydney.timeZoneName);
            sydney = GoogleTimezoneAPI.GetTimezone(-33.87m, 151.21m, new DateTime(2026, 4, 10, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(TimeSpan.FromHours(10), sydney.GetOffset());

            var london = GoogleTimezoneAPI.GetTimezone(51.5m, -0.12m, new DateTime(2026, 3, 20, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(TimeSpan.Zero, london.GetOffset());
            london = GoogleTimezoneAPI.GetTimezone(51.5m, -0.12m, new DateTime(2026, 4, 1, 0, 0, 0, DateTimeKind.Utc));
            Assert.Equal(TimeSpan.FromHours(1), london.GetOffset());
            Assert.Equal("British Summer Time", london.timeZoneName);
        }

        [Fact]
        public void ARefusedLookupThrows()
        {
            // A latitude of 100 is beyond 90, so no zone is found and the thrown message carries
            // the ZERO_RESULTS status.
            var e = Assert.ThrowsAny<Exception>(() => GoogleTimezoneAPI.GetTimezone(100m, 0m, DateTime.UtcNow));
            Assert.Contains("ZERO_RESULTS", e.Message);
        }

        [Fact]
        public void WithoutAMapTheDialogTakesTypedCoordinates()
        {
            var dialog = Ui.Run(() => { var f = new frmFindLocation(); f.Show(); return f; });
            Assert.True(Standins.WaitFor(() => Ui.Run(() => Ui.Field<TableLayoutPanel>(dialog, "tableLayoutPanel1").Visible)));
            // A latitude typed wrong keeps the dialog open, to be corrected.
            Ui.Run(() =>
            {
                Ui.Field<ThemedTextBox>(dialog, "txtLatitude").Text = "north";
                Ui.Field<ThemedTextBox>(dialog, "txtLongitude").Text = "151.21";
                Ui.Field<ThemedButton>(dialog, "btnOk").PerformClick();
            });
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            Assert.True(Ui.Run(() => dialog.Visible));

            Ui.Run(() =>
            {
                Ui.Field<ThemedTextBox>(dialog, "txtLatitude").Text = "-33.87";
                Ui.Field<ThemedButton>(dialog, "btnOk").PerformClick();
            });
            // The corrected latitude, with the longitude typed before, is accepted, and both
            // values come back as decimals in Coordinates.
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(-33.87m, dialog.Coordinates.Latitude);
            Assert.Equal(151.21m, dialog.Coordinates.Longitude);
        }
    }
}
