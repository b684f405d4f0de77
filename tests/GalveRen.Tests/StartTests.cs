/*
 * Opens each page from its menu item and checks its type, then exercises ButtonGroup. Setting
 * SelectedValue in code selects the matching button without raising SelectionChanged, a click
 * raises it once, and a value with no button leaves nothing selected.
 */
using System.Windows.Forms;
using GalveRen.GUI;
using Xunit;

namespace GalveRen.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensAndEachMenuLoadsItsPage()
        {
            Assert.True(Ui.Run(() => Ui.Main.Visible));
            Assert.IsType<ucScheduleBattery>(Ui.Menu("menuSchedule"));
            Assert.IsType<ucSdCard>(Ui.Menu("menuSDCard"));
            Assert.IsType<ucSoftwareUpdate>(Ui.Menu("menuSettings"));
            // The Detector page is opened last, which is where the other tests' cleanup also
            // leaves the main window.
            Assert.IsType<ucExpress>(Ui.Menu("menuDetector"));
        }

        [Fact]
        public void ButtonGroupSelectsOnClickOnlyRaisingForClicks()
        {
            var group = new ButtonGroup<int>();
            Button four = new Button(), eight = new Button();
            group.Add(four, 4);
            group.Add(eight, 8);
            int raised = 0;
            group.SelectionChanged += (s, e) => raised++;

            group.SelectedValue = 8;
            Assert.Same(eight, group.SelectedButton);
            Assert.Equal(0, raised);

            four.PerformClick();
            Assert.Equal(4, group.SelectedValue);
            Assert.Equal(1, raised);

            group.SelectedValue = 16;
            Assert.False(group.HasSelection);
        }
    }
}
