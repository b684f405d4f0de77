/*
 * Lists the ready drives, except the one holding the runtime's core library, as cards, and copies
 * files dropped on the list or the page to the selected card. Loading and every copy rebuild the
 * list through CheckDriveChange, which keeps the selection by drive name. The drag handlers pass
 * the dropped paths to CopyToCard and show any error in the status label.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GalveRen.GUI
{
    /// <summary>
    /// Lists the SD cards present (the computer's ready drives, less the one the system runs from)
    /// and copies files dropped on the page to the card selected.
    /// </summary>
    public class ucSdCard : UserControl, IMainContent
    {
        private ThemedLabel lblTitle;
        private ListBox lstCards;
        private ThemedLabel lblStatus;

        public ucSdCard()
        {
            InitializeComponent();
        }

        public void Loading()
        {
            CheckDriveChange();
        }

        public bool Unload()
        {
            return true;
        }

        /// <summary>
        /// Lists the cards again, keeping the selection where the card is still there.
        /// </summary>
        public void CheckDriveChange()
        {
            // Read before Clear, because clearing the items also drops the selection.
            string selected = SelectedCard;
            lstCards.Items.Clear();
            // The root of the core library's location is taken as the system drive and is left out
            // of the list.
            string system = Path.GetPathRoot(typeof(object).Assembly.Location);
            foreach (DriveInfo drive in DriveInfo.GetDrives().Where(d => d.IsReady && !string.Equals(d.Name, system, StringComparison.OrdinalIgnoreCase)))
                lstCards.Items.Add(new Card(drive));
            if (lstCards.Items.Count > 0)
                lstCards.SelectedIndex = Math.Max(0, lstCards.Items.Cast<Card>().ToList().FindIndex(c => c.Drive.Name == selected));
        }

        /// <summary>
        /// Root folder of the card selected, or null with none.
        /// </summary>
        public string SelectedCard
        {
            get { return lstCards.SelectedItem == null ? null : ((Card)lstCards.SelectedItem).Drive.Name; }
        }

        /// <summary>
        /// Copies the files to the card selected, asking before one is replaced.
        /// </summary>
        public void CopyToCard(string[] files)
        {
            string card = SelectedCard;
            if (card == null) return;
            int copied = 0;
            // Paths that are not existing files, such as folders, are skipped. Each file lands in
            // the card's root under its own name.
            foreach (string file in files.Where(File.Exists))
            {
                string target = Path.Combine(card, Path.GetFileName(file));
                if (File.Exists(target) && MessageBox.Show(Path.GetFileName(file) + " already exists on the card, do you want to replace it?",
                        "SD Card", MessageBoxButtons.YesNo) == DialogResult.No)
                    continue;
                // Overwriting is allowed here because either the user agreed above or no file was
                // there.
                File.Copy(file, target, true);
                copied++;
            }
            // Relisting refreshes the free space shown for the card.
            CheckDriveChange();
            lblStatus.Text = string.Format("{0} file(s) copied to {1}", copied, card);
        }

        private void ucSdCard_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void ucSdCard_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // An exception from any copy stops the remaining files, and the error is shown
                // instead of the count.
                CopyToCard((string[])e.Data.GetData(DataFormats.FileDrop));
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Copying failed: " + ex.Message;
            }
        }

        private class Card
        {
            public DriveInfo Drive;
            public Card(DriveInfo drive) { Drive = drive; }
            public override string ToString()
            {
                // There are 1048576 bytes to a MB, so 524288000 bytes free shows as 500.0 MB free.
                return string.Format("{0} {1} - {2:f1} MB free", Drive.Name, Drive.VolumeLabel, Drive.AvailableFreeSpace / 1048576.0);
            }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new ThemedLabel();
            this.lstCards = new ListBox();
            this.lblStatus = new ThemedLabel();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new Point(22, 48);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "SD Cards - drop files here to copy them to the card selected";
            //
            // lstCards
            //
            this.lstCards.AllowDrop = true;
            this.lstCards.Font = new Font("Verdana", 10F);
            this.lstCards.ForeColor = Style.AnabatCharcoal;
            this.lstCards.Location = new Point(25, 80);
            this.lstCards.Name = "lstCards";
            this.lstCards.Size = new Size(560, 200);
            this.lstCards.DragEnter += new DragEventHandler(this.ucSdCard_DragEnter);
            this.lstCards.DragDrop += new DragEventHandler(this.ucSdCard_DragDrop);
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new Font("Verdana", 10F);
            this.lblStatus.Location = new Point(22, 294);
            this.lblStatus.Name = "lblStatus";
            //
            // ucSdCard
            //
            this.AllowDrop = true;
            this.BackColor = Color.White;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lstCards);
            this.Controls.Add(this.lblStatus);
            this.Name = "ucSdCard";
            this.Size = new Size(600, 320);
            this.DragEnter += new DragEventHandler(this.ucSdCard_DragEnter);
            this.DragDrop += new DragEventHandler(this.ucSdCard_DragDrop);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
