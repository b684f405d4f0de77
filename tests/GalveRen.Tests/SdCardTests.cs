/*
 * Inserts and removes cards by running stubs/sdcard.sh, and reads the page's list through its item
 * text. The card names carry this process's id, so concurrent runs do not share cards. Dispose
 * removes both cards, deletes their image files and returns to the Detector page.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    /// <summary>
    /// The SD Card page, with stand-in cards (stubs/sdcard.sh) put in while it is shown.
    /// </summary>
    public class SdCardTests : IDisposable
    {
        private ucSdCard page = (ucSdCard)Ui.Menu("menuSDCard");
        private string card1 = "GR" + Process.GetCurrentProcess().Id + "A", card2 = "GR" + Process.GetCurrentProcess().Id + "B";

        private static void card(string action, string name)
        {
            // Waiting for the script to exit ensures the card is in or out before the test
            // continues.
            Standins.Start("bash", string.Format("stubs/sdcard.sh {0} {1}", action, name)).WaitForExit();
        }

        public void Dispose()
        {
            foreach (string name in new[] { card1, card2 })
            {
                card("remove", name);
                File.Delete("/tmp/galveren-sdcard-" + name + ".img");
            }
            Ui.Menu("menuDetector");
        }

        private string[] listed()
        {
            return Ui.Run(() => Ui.Field<ListBox>(page, "lstCards").Items.Cast<object>().Select(x => x.ToString()).ToArray());
        }

        [Fact]
        public void CardsPutInAreListedAndFilesDroppedAreCopiedToTheOneSelected()
        {
            string file = Path.Combine(Path.GetTempPath(), "DATA.DAT");
            File.WriteAllBytes(file, new byte[1024 * 1024]);
            var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // Before any card is put in, no listed entry starts at the root "/", and the drop must
            // not create a file there.
            Assert.DoesNotContain(listed(), x => x.StartsWith("/ "));
            Ui.Run(() => Ui.Call(page, "ucSdCard_DragDrop", page, drop));
            Assert.False(File.Exists("/DATA.DAT"));

            card("insert", card1);
            // The page is expected to notice a new card without being reloaded, so the test polls.
            Assert.True(Standins.WaitFor(() => listed().Any(x => x.StartsWith("/media/" + card1))));
            card("insert", card2);
            Assert.True(Standins.WaitFor(() => listed().Any(x => x.StartsWith("/media/" + card2))));

            Ui.Run(() => Ui.Field<ListBox>(page, "lstCards").SelectedIndex = listed().ToList().FindIndex(x => x.StartsWith("/media/" + card2)));
            string before = listed().First(x => x.StartsWith("/media/" + card2));
            Ui.Run(() => Ui.Call(page, "ucSdCard_DragDrop", page, drop));

            Assert.Equal(1024 * 1024, new FileInfo("/media/" + card2 + "/DATA.DAT").Length);
            Assert.False(File.Exists("/media/" + card1 + "/DATA.DAT"));
            // The copy relists the cards, so the free space shown for the second card changes.
            Assert.NotEqual(before, listed().First(x => x.StartsWith("/media/" + card2)));
        }
    }
}
