/*
 * The main window is a single shared instance that pairs each button in a left-hand menu panel
 * with a content control, and shows one of those controls at a time in the content panel.
 * Switching screens asks the current content whether it may unload, then adds the new content,
 * tells it that it is loading, and repaints the menu so a gold bar marks the active button. Window
 * maximised state and position are saved to settings on closing and restored on load.
 * Device-change messages go to the device manager and to the SD card screen. A finished update
 * check can raise a clickable alert strip that leads to Settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GalveRen.GUI
{
    public class frmMain : Form
    {
        private static frmMain instance;
        /// <summary>
        /// The form is created on the first read and reused afterwards; with a private constructor,
        /// this is the only way other code obtains it.
        /// </summary>
        public static frmMain Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new frmMain();
                }
                return instance;
            }
        }

        /// <summary>
        /// A dictionary of buttons in the context menu, and their associated content.
        /// </summary>
        Dictionary<MenuButton, Control> menu =
            new Dictionary<MenuButton, Control>();

        /// <summary>
        /// Holds the registration returned in OnLoad; it is reset to IntPtr.Zero once unregistered,
        /// so OnClosing releases it at most once.
        /// </summary>
        IntPtr devNotifyHandle;

        private IContainer components;
        private Panel pnlMenu;
        private Panel pnlContent;
        private PictureBox pictureBox1;
        private MenuButton menuDetector;
        private MenuButton menuSettings;
        private MenuButton menuSDCard;
        private MenuButton menuSchedule;
        private Panel pnlAlert;
        private ThemedLabel lblAlert;

        private frmMain()
        {
            // This must run before the dictionary is filled, because the menu button fields it
            // creates are the dictionary keys.
            InitializeComponent();

            // Manually populating here is simpler than both managing via a long
            // arguments list in the constructor and looking up an arbitrary
            // initialisation order to pass in objects previously added.
            menu.Add(menuDetector, new ucExpress());
            menu.Add(menuSchedule, new ucScheduleBattery());
            menu.Add(menuSDCard, new ucSdCard());
            menu.Add(menuSettings, new ucSoftwareUpdate());

            // Set after InitializeComponent, so this icon replaces the one the designer loads from
            // resources.
            Icon = Properties.Resources.Welnovex_Bat_Yellow;
            Text = string.Format("{0} - {1}", Application.ProductName, Application.ProductVersion);

            // We believe that sometimes .Save isn't always saving these settings. To get around the problem, we
            // always reload before accessing these particular settings, and we will save them after they are
            // changed.
            GalveRen.Properties.Settings.Default.Reload();

            // Upgrade carries settings over from a previous install; clearing the flag and saving
            // makes this happen once, not on every start.
            if (GalveRen.Properties.Settings.Default.UpgradeRequired)
            {
                GalveRen.Properties.Settings.Default.Upgrade();
                GalveRen.Properties.Settings.Default.UpgradeRequired = false;
                GalveRen.Properties.Settings.Default.Save();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The event can be raised off the UI thread; the handler marshals itself back.
            UpdateManager.Instance.CheckComplete += new EventHandler(UpdateManager_CheckComplete);

            // Done in OnLoad rather than the constructor so the window handle already exists.
            devNotifyHandle = ExpressBootloader.RegisterDeviceNotification(this.Handle);

            // Only the position is restored; the size stays at the designer's value.
            if (GalveRen.Properties.Settings.Default.WindowMaximised)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.Location = GalveRen.Properties.Settings.Default.WindowLocation;
            }

            // The Detector screen is the first content shown.
            menu_select(menuDetector);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (devNotifyHandle != IntPtr.Zero)
            {
                ExpressBootloader.UnregisterDeviceNotification(devNotifyHandle);
                devNotifyHandle = IntPtr.Zero;
            }

            // Save the current form position. But if we're currently maximised,
            // store this separately. The stored value is used during form load to know
            // whether or not to maximise.
            GalveRen.Properties.Settings.Default.WindowMaximised = (WindowState == FormWindowState.Maximized);
            // A maximised window's location is not its restore position, so it is not stored. A
            // minimised window's location is off-screen, so its restore position is stored instead.
            if (!GalveRen.Properties.Settings.Default.WindowMaximised)
            {
                GalveRen.Properties.Settings.Default.WindowLocation = WindowState == FormWindowState.Minimized ? RestoreBounds.Location : Location;
            }
            GalveRen.Properties.Settings.Default.Save();

            base.OnClosing(e);
        }

        /// <summary>
        /// Device changes go to the device manager first; the SD card screen re-checks drives only
        /// when it is the sole content. The base call keeps default handling for every message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == ExpressBootloader.WM_DEVICECHANGE)
            {
                DeviceManager.Instance.DeviceChange(m);
                if ((this.pnlContent.Controls.Count == 1) && (pnlContent.Controls[0] is ucSdCard))
                {
                    ((ucSdCard)pnlContent.Controls[0]).CheckDriveChange();
                }
            }
            base.WndProc(ref m);
        }

        private void UpdateManager_CheckComplete(object sender, EventArgs e)
        {
            // Re-posts the same arguments to the UI thread and returns, so the logic below always
            // runs on that thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandler(UpdateManager_CheckComplete), new object[] { sender, e });
                return;
            }
            // No alert is shown while Settings is already open, because the alert's click would
            // only navigate there.
            if (UpdateManager.Instance.UpdateIsAvailable && selected_menu() != menuSettings)
            {
                ShowAlert(string.Format("Upgrade available! Click to install {0}.", UpdateManager.Instance.UpdateInfo.Version), Style.RedTintBackground, upgrade_now);
            }
        }

        /// <summary>
        /// Click callback for the currently shown alert; each ShowAlert replaces it, and null makes
        /// a click just hide the strip.
        /// </summary>
        EventHandler alert_click;
        /// <summary>
        /// Add an alert at the top of the window.
        /// </summary>
        public void ShowAlert(string message, Color colour, EventHandler click)
        {
            lblAlert.Text = message;
            lblAlert.BackColor = colour;
            pnlAlert.Visible = true;
            pnlAlert.BringToFront();
            alert_click = click;
        }

        private void lblAlert_Click(object sender, EventArgs e)
        {
            // Hidden before the callback runs, so a callback that calls ShowAlert leaves its new
            // alert visible.
            pnlAlert.Visible = false;

            if (alert_click != null) alert_click(sender, e);
        }


        private void upgrade_now(object sender, EventArgs e)
        {
            menu_select(menuSettings);
        }

        /// <summary>
        /// Show the requested content, if appropriate after checking on the current content.
        /// </summary>
        /// <param name="btn"></param>
        private void menu_select(MenuButton btn)
        {
            // Throws KeyNotFoundException for a button that is not in the dictionary.
            Control content = menu[btn];

            if (pnlContent.Controls.Count > 0)
            {
                var current = pnlContent.Controls[0];
                // An Unload that returns false vetoes the switch and leaves the current screen in
                // place. This also applies when the same button is chosen again.
                if ((current is IMainContent) && (!((IMainContent)current).Unload()))
                {
                    // Abort
                    return;
                }
            }

            // Clear removes the controls without disposing them, so the same instances are reused
            // when the user returns to that screen.
            pnlContent.Controls.Clear();

            if (content != null)
            {
                pnlContent.Controls.Add(content);
                content.Location = new Point(0, 0);

                if (content is IMainContent)
                {
                    ((IMainContent)content).Loading();
                }
                content.Select();
            }

            // Forces pnlMenu_Paint to redraw the highlight for the new selection.
            pnlMenu.Invalidate();
        }

        /// <summary>
        /// Find the menu that opens the current content.
        /// </summary>
        /// <returns></returns>
        private MenuButton selected_menu()
        {
            // Returns null when nothing, several controls, or a control not in the dictionary is
            // shown; this check also keeps First below from throwing.
            if (pnlContent.Controls.Count != 1) return null;
            if (!menu.ContainsValue(pnlContent.Controls[0])) return null;

            return menu.Where(x => x.Value == pnlContent.Controls[0]).Select(x => x.Key).First();
        }

        private void menuButton_Click(object sender, EventArgs e)
        {
            if (!(sender is MenuButton)) return;
            MenuButton button = (MenuButton)sender;
            menu_select(button);
        }

        private void menuSDCard_DragEnter(object sender, DragEventArgs e)
        {
            // This handler is to aid in navigating in and out of the SD Card
            // screen when carrying out a drag to that menu option.
            menu_select(menuSDCard);
        }

        private void pnlMenu_Paint(object sender, PaintEventArgs e)
        {
            MenuButton btn = selected_menu();
            if (btn == null) return;
            // A zero-height strip at the button's vertical middle is inflated to 80 px. For
            // menuSchedule (Top 136, Bottom 256) this gives y 156–236, running from x 139 to the
            // panel's right edge at 150.
            Rectangle select = new Rectangle(btn.Right, (btn.Top + btn.Bottom) / 2,
                pnlMenu.Right - btn.Right, 0);
            select.Inflate(0, 40);
            using (Brush gold = new SolidBrush(GalveRen.GUI.Style.AnabatGold))
            {
                e.Graphics.FillRectangle(gold, select);

                // A 3 px gold strip along the panel's right edge joins the highlight to the
                // content area.
                Rectangle border = new Rectangle(pnlMenu.Right - 3, 0, 3, pnlMenu.Height);
                e.Graphics.FillRectangle(gold, border);
            }
        }

        /// <summary>
        /// Lets other code open the Schedule screen; the current content can still veto the switch.
        /// </summary>
        public void GotoSchedule()
        {
            menu_select(this.menuSchedule);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four menu buttons are stacked 128 px apart, and each Click is wired to
        /// menuButton_Click. pnlAlert is added first, so it sits above pnlContent in z-order.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
            this.pnlMenu = new Panel();
            this.menuSettings = new MenuButton();
            this.menuSDCard = new MenuButton();
            this.menuSchedule = new MenuButton();
            this.menuDetector = new MenuButton();
            this.pictureBox1 = new PictureBox();
            this.pnlContent = new Panel();
            this.pnlAlert = new Panel();
            this.lblAlert = new ThemedLabel();
            this.pnlMenu.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlAlert.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlMenu
            //
            this.pnlMenu.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
            this.pnlMenu.BackColor = Color.FromArgb(255, 205, 0);
            this.pnlMenu.Controls.Add(this.menuSettings);
            this.pnlMenu.Controls.Add(this.menuSDCard);
            this.pnlMenu.Controls.Add(this.menuSchedule);
            this.pnlMenu.Controls.Add(this.menuDetector);
            this.pnlMenu.Controls.Add(this.pictureBox1);
            this.pnlMenu.Location = new Point(0, 0);
            this.pnlMenu.Margin = new Padding(3, 4, 3, 4);
            this.pnlMenu.Name = "pnlMenu";
            this.pnlMenu.Size = new Size(150, 655);
            this.pnlMenu.TabIndex = 1;
            this.pnlMenu.Paint += new PaintEventHandler(this.pnlMenu_Paint);
            //
            // menuSettings
            //
            this.menuSettings.BackColor = Color.FromArgb(255, 205, 0);
            this.menuSettings.FlatAppearance.BorderSize = 0;
            this.menuSettings.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 205, 0);
            this.menuSettings.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 205, 0);
            this.menuSettings.FlatStyle = FlatStyle.Flat;
            this.menuSettings.Font = new Font("Verdana", 12F);
            this.menuSettings.Image = GalveRen.Properties.Resources.Settings;
            this.menuSettings.ImageAlign = ContentAlignment.TopCenter;
            this.menuSettings.Location = new Point(11, 392);
            this.menuSettings.Name = "menuSettings";
            this.menuSettings.Padding = new Padding(0, 16, 0, 2);
            this.menuSettings.Size = new Size(128, 120);
            this.menuSettings.TabIndex = 0;
            this.menuSettings.Text = "Settings";
            this.menuSettings.TextAlign = ContentAlignment.BottomCenter;
            this.menuSettings.UseVisualStyleBackColor = false;
            this.menuSettings.Click += new EventHandler(this.menuButton_Click);
            //
            // menuSDCard
            //
            this.menuSDCard.AllowDrop = true;
            this.menuSDCard.BackColor = Color.FromArgb(255, 205, 0);
            this.menuSDCard.FlatAppearance.BorderSize = 0;
            this.menuSDCard.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 205, 0);
            this.menuSDCard.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 205, 0);
            this.menuSDCard.FlatStyle = FlatStyle.Flat;
            this.menuSDCard.Font = new Font("Verdana", 12F);
            this.menuSDCard.Image = GalveRen.Properties.Resources.sd_card_yellow;
            this.menuSDCard.ImageAlign = ContentAlignment.TopCenter;
            this.menuSDCard.Location = new Point(11, 264);
            this.menuSDCard.Name = "menuSDCard";
            this.menuSDCard.Padding = new Padding(0, 16, 0, 2);
            this.menuSDCard.Size = new Size(128, 120);
            this.menuSDCard.TabIndex = 0;
            this.menuSDCard.Text = "SD Card";
            this.menuSDCard.TextAlign = ContentAlignment.BottomCenter;
            this.menuSDCard.UseVisualStyleBackColor = false;
            this.menuSDCard.Click += new EventHandler(this.menuButton_Click);
            this.menuSDCard.DragEnter += new DragEventHandler(this.menuSDCard_DragEnter);
            //
            // menuSchedule
            //
            this.menuSchedule.BackColor = Color.FromArgb(255, 205, 0);
            this.menuSchedule.FlatAppearance.BorderSize = 0;
            this.menuSchedule.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 205, 0);
            this.menuSchedule.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 205, 0);
            this.menuSchedule.FlatStyle = FlatStyle.Flat;
            this.menuSchedule.Font = new Font("Verdana", 12F);
            this.menuSchedule.Image = GalveRen.Properties.Resources.calendat_battery;
            this.menuSchedule.ImageAlign = ContentAlignment.TopCenter;
            this.menuSchedule.Location = new Point(11, 136);
            this.menuSchedule.Name = "menuSchedule";
            this.menuSchedule.Padding = new Padding(0, 16, 0, 2);
            this.menuSchedule.Size = new Size(128, 120);
            this.menuSchedule.TabIndex = 0;
            this.menuSchedule.Text = "Schedule";
            this.menuSchedule.TextAlign = ContentAlignment.BottomCenter;
            this.menuSchedule.UseVisualStyleBackColor = false;
            this.menuSchedule.Click += new EventHandler(this.menuButton_Click);
            //
            // menuDetector
            //
            this.menuDetector.BackColor = Color.FromArgb(255, 205, 0);
            this.menuDetector.FlatAppearance.BorderSize = 0;
            this.menuDetector.FlatAppearance.MouseDownBackColor = Color.FromArgb(255, 205, 0);
            this.menuDetector.FlatAppearance.MouseOverBackColor = Color.FromArgb(255, 205, 0);
            this.menuDetector.FlatStyle = FlatStyle.Flat;
            this.menuDetector.Font = new Font("Verdana", 12F);
            this.menuDetector.Image = GalveRen.Properties.Resources.Express;
            this.menuDetector.ImageAlign = ContentAlignment.TopCenter;
            this.menuDetector.Location = new Point(11, 8);
            this.menuDetector.Name = "menuDetector";
            this.menuDetector.Padding = new Padding(0, 16, 0, 2);
            this.menuDetector.Size = new Size(128, 120);
            this.menuDetector.TabIndex = 0;
            this.menuDetector.Text = "Detector";
            this.menuDetector.TextAlign = ContentAlignment.BottomCenter;
            this.menuDetector.UseVisualStyleBackColor = false;
            this.menuDetector.Click += new EventHandler(this.menuButton_Click);
            //
            // pictureBox1
            //
            this.pictureBox1.Anchor = AnchorStyles.Bottom;
            this.pictureBox1.Image = GalveRen.Properties.Resources.WelnovexSystems_Logo_WHITE;
            this.pictureBox1.Location = new Point(15, 603);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(116, 49);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            //
            // pnlContent
            //
            this.pnlContent.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.pnlContent.AutoScroll = true;
            this.pnlContent.Location = new Point(156, 0);
            this.pnlContent.Margin = new Padding(3, 4, 3, 4);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new Size(619, 652);
            this.pnlContent.TabIndex = 2;
            //
            // pnlAlert
            //
            this.pnlAlert.BorderStyle = BorderStyle.FixedSingle;
            this.pnlAlert.Controls.Add(this.lblAlert);
            this.pnlAlert.Location = new Point(150, 0);
            this.pnlAlert.Name = "pnlAlert";
            this.pnlAlert.Size = new Size(625, 32);
            this.pnlAlert.TabIndex = 0;
            this.pnlAlert.Visible = false;
            //
            // lblAlert
            //
            this.lblAlert.Dock = DockStyle.Fill;
            this.lblAlert.Font = new Font("Verdana", 12F);
            this.lblAlert.ForeColor = Color.FromArgb(83, 86, 90);
            this.lblAlert.Location = new Point(0, 0);
            this.lblAlert.Name = "lblAlert";
            this.lblAlert.Size = new Size(623, 30);
            this.lblAlert.TabIndex = 0;
            this.lblAlert.Text = "themedLabel1";
            this.lblAlert.TextAlign = ContentAlignment.MiddleCenter;
            this.lblAlert.Click += new EventHandler(this.lblAlert_Click);
            //
            // frmMain
            //
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(774, 652);
            this.Controls.Add(this.pnlAlert);
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.pnlMenu);
            this.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = Color.FromArgb(83, 86, 90);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(3, 4, 3, 4);
            this.MinimumSize = new Size(790, 610);
            this.Name = "frmMain";
            this.Text = "frmMain";
            this.pnlMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlAlert.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
