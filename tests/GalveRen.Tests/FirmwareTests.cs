/*
 * Drives firmware flashing both through the Detector page and through ExpressBootloader directly,
 * using the recorder process's JSON state to see which version it ended up with. The page tests
 * start the recorder as a normal device or as a bare bootloader, then wait with a longer limit for
 * it to come back on the new version. The direct tests use the private bootloader helper and
 * collect its Progress messages, checking how Reprogram rejects damaged files and retries a
 * refused sector. Dispose waits until neither a recorder nor a bootloader is seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// Upgrading and recovering firmware through DeviceManager and ExpressBootloader, against the
    /// stand-in recorder's bootloader.
    /// </summary>
    public class FirmwareTests : IDisposable
    {
        private string state = Path.Combine(Standins.Devices, "firmware.json");
        private System.Diagnostics.Process recorder;
        private ucExpress page;

        public FirmwareTests()
        {
            // Deleting the state file makes each test start from the recorder's first firmware
            // version.
            File.Delete(state);
            page = (ucExpress)Ui.Menu("menuDetector");
        }

        public void Dispose()
        {
            Standins.Stop(recorder);
            Assert.True(Standins.WaitFor(() => !DeviceManager.Instance.Express.Connected && DeviceManager.Instance.ExpressBootloader == null));
        }

        private string shown(string label)
        {
            return Ui.Run(() => Ui.Field<ThemedLabel>(page, label).Text);
        }

        [Fact]
        public void UpgradeNowFlashesTheBundledFirmwareAndTheRecorderComesBackWithIt()
        {
            recorder = Standins.Recorder(state);
            Assert.True(Standins.WaitFor(() => shown("lblFirmwareVersion") == "V5.00" && Ui.Run(() => Ui.Field<ThemedButton>(page, "btnFirmware").Visible)));
            var progress = new List<int>();
            ProgressBar bar = Ui.Field<ProgressBar>(page, "progressProgramming");

            Ui.Run(() => Ui.Field<ThemedButton>(page, "btnFirmware").PerformClick());
            Assert.True(Standins.WaitFor(() =>
            {
                // The bar is sampled on every poll, so the test can tell that it moved rather than
                // jumped to the end.
                progress.Add(Ui.Run(() => bar.Value));
                return Standins.RecorderState(state).Contains("V5.10") && DeviceManager.Instance.Express.Connected;
            }, 60));
            Assert.True(progress.Distinct().Count() > 2, "the progress bar moves");
            Assert.True(Standins.WaitFor(() => shown("lblFirmwareVersion") == "V5.10"));
            // Once the bundled version is installed, the upgrade button is hidden.
            Assert.False(Ui.Run(() => Ui.Field<ThemedButton>(page, "btnFirmware").Visible));
        }

        [Fact]
        public void ABootloaderAloneIsFlashedAsSoonAsItIsFound()
        {
            recorder = Standins.Recorder(state, "--bootloader");
            Assert.True(Standins.WaitFor(() => Standins.RecorderState(state).Contains("V5.10") && DeviceManager.Instance.Express.Connected, 60));
            Assert.True(Standins.WaitFor(() => shown("lblSerialNumber") == "EX10006"));
        }

        /// <summary>
        /// A bootloader only this test talks to: its descriptor lies outside the program's devices
        /// folder, so the Detector page does not flash it.
        /// </summary>
        private ExpressBootloader bootloader(string options, List<string> messages)
        {
            string devices = Path.Combine(Standins.Devices, "apart");
            string descriptor = Path.Combine(devices, "hid-recorder5");
            recorder = Standins.Recorder(state, "--bootloader " + options, devices);
            Assert.True(Standins.WaitFor(() => File.Exists(descriptor)));
            var bl = new ExpressBootloader(descriptor);
            bl.Progress += (s, e) => messages.Add(e.Message);
            return bl;
        }

        [Fact]
        public void ReprogramRefusesAFileWithoutItsHeaderOrWithAWrongCrc()
        {
            var messages = new List<string>();
            using (ExpressBootloader bl = bootloader("", messages))
            {
                // The resource is cloned so it stays intact for the other tests.
                byte[] firmware = (byte[])Properties.Resources.ExpressFirmware.Clone();
                // An 'X' in the first byte breaks the header. Flipping one bit at byte 100 keeps
                // the header but changes the CRC. Both rejections report the same message.
                firmware[0] = (byte)'X';
                Assert.False(bl.Reprogram(firmware));
                firmware = (byte[])Properties.Resources.ExpressFirmware.Clone();
                firmware[100] ^= 1;
                Assert.False(bl.Reprogram(firmware));
            }
            Assert.Equal(new[] { "Invalid firmware file", "Invalid firmware file" }, messages);
        }

        [Fact]
        public void ReprogramRetriesASectorTheBootloaderRefused()
        {
            var messages = new List<string>();
            // The bootloader refuses block 63, so "Sector 63" is reported twice, for the refused
            // write and for its retry, and the run still succeeds.
            using (ExpressBootloader bl = bootloader("--drop-block 63", messages))
                Assert.True(bl.Reprogram(Properties.Resources.ExpressFirmware));
            Assert.Equal(2, messages.Count(m => m == "Sector 63"));
            Assert.Equal("Programming complete.", messages.Last());
        }

        [Fact]
        public void Crc16MatchesItsPublishedCheckValue()
        {
            var crc = new CRC16();
            crc.Update(Encoding.ASCII.GetBytes("123456789"));
            // The CRC of the ASCII digits 1 to 9 is compared with a fixed check value.
            Assert.Equal(0x29B1, crc.Value);
        }
    }
}
