/*
 * A settings page for online updates that shows the current or available version, lets the user
 * check for or install an update, and shows download progress. It reads its state from the shared
 * UpdateManager instance, and load_update_status rebuilds the labels, button, progress bar and
 * highlight from that state whenever a click, a finished check or a failed download changes it.
 * Loading must run before any events arrive, since it attaches the handlers. Download events are
 * moved onto the UI thread before controls are touched, and a successful download launches the
 * file and exits the application.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;

namespace GalveRen.GUI
{
    public class ucSoftwareUpdate : UserControl, IMainContent
    {
        /// <summary>
        /// Set by the first Loading call so that the UpdateManager handlers are attached only once,
        /// however often the page is shown.
        /// </summary>
        private bool loaded = false;

        private HighlightGroup update_highlight = new HighlightGroup();

        public ucSoftwareUpdate()
        {
            InitializeComponent();

            // The highlight group covers the version label, button, info label and progress bar,
            // and is drawn behind them in table_Paint.
            update_highlight.AddRange(new Control[] { lblSoftwareVersion, btnCheckUpdates, lblUpdateInfo, progressBar1 });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Maps the version label's bounds into this control's coordinates, then grows them by
            // 10 on each side and moves them 50 down. For a label at (183,45) sized 44×18, this
            // gives (173,85) sized 64×38.
            Rectangle match_box = RectangleToClient(lblSoftwareVersion.RectangleToScreen(lblSoftwareVersion.DisplayRectangle));
            match_box.Inflate(10, 10);
            match_box.Offset(0, 50);

            using (Brush b = new SolidBrush(Color.FromArgb(177, 255, 100))) { e.Graphics.FillRectangle(b, match_box); }
            e.Graphics.DrawRectangle(Pens.Black, match_box);

            e.Graphics.DrawRectangle(Pens.Red, 10, 10, 50, 50);
        }
        private void btnCheckUpdates_Click(object sender, EventArgs e)
        {
            // The button's text is the state here, and it is set by load_update_status, so these
            // strings must match the ones assigned there.
            if (btnCheckUpdates.Text == "Install")
            {
                UpdateManager.Instance.DownloadUpdate();
                // Passing false lets the refresh show Downloading... only when the client reports
                // that it is downloading.
                load_update_status(false);
                return;
            }
            else if (btnCheckUpdates.Text == "Check Now")
            {
                UpdateManager.Instance.CheckNow();
                // Passing true shows Checking... even if the manager does not yet report Checking.
                load_update_status(true);
            }
        }
        public void Loading()
        {
            if (!loaded)
            {
                loaded = true;

                UpdateManager.Instance.CheckComplete += Instance_CheckComplete;
                UpdateManager.Instance.UpdateClient.Progress += UpdateClient_Progress;
                UpdateManager.Instance.UpdateClient.DownloadComplete += UpdateClient_DownloadComplete;
            }

            load_update_status(); 
        }
        public bool Unload()
        {
            // Returning false keeps the user on this page while a download is running.
            if (UpdateManager.Instance.UpdateClient.Downloading) //deny leave page
                return false;
            return true;
        }
        private void Instance_CheckComplete(object sender, EventArgs e)
        {
            // BeginInvoke posts the refresh to the control's UI thread, whichever thread raised
            // the event.
            this.BeginInvoke((MethodInvoker)(() =>
            {
                load_update_status();
            }));
        }
        private void load_update_status(bool checking = false)
        {
            // An error outranks an available update in the info label. The version label keeps its
            // previous text in this case.
            if (!String.IsNullOrEmpty(UpdateManager.Instance.ErrorMessage))
            {
                lblUpdateInfo.Visible = true;
                lblUpdateInfo.Text = UpdateManager.Instance.ErrorMessage;
            }
            else if (UpdateManager.Instance.UpdateIsAvailable)
            {
                lblSoftwareVersion.Text = String.Format("{0} - Update Available", UpdateManager.Instance.UpdateInfo.Version);
                lblUpdateInfo.Visible = true;
                lblUpdateInfo.Text = UpdateManager.Instance.UpdateInfo.Message;
            }
            else
            {
                lblSoftwareVersion.Text = System.Windows.Forms.Application.ProductVersion;
                lblUpdateInfo.Visible = false;
            }

            progressBar1.Visible = UpdateManager.Instance.UpdateClient.Downloading;

            // The button state is chosen in priority order: downloading, then update available,
            // then checking, then idle.
            if (UpdateManager.Instance.UpdateClient.Downloading)
            {
                btnCheckUpdates.Text = "Downloading...";
                btnCheckUpdates.Enabled = false;
            }
            else if (UpdateManager.Instance.UpdateIsAvailable)
            {
                btnCheckUpdates.Text = "Install";
                btnCheckUpdates.Enabled = true;
            }
            else if (checking || UpdateManager.Instance.Checking)
            {
                btnCheckUpdates.Text = "Checking...";
                btnCheckUpdates.Enabled = false;
            }
            else
            {
                btnCheckUpdates.Text = "Check Now";
                btnCheckUpdates.Enabled = true;
            }

            // The highlight is turned off during a check. It is orange for an update or an error,
            // and green otherwise.
            update_highlight.Enabled = !UpdateManager.Instance.Checking;
            update_highlight.Colour = UpdateManager.Instance.UpdateIsAvailable || !String.IsNullOrEmpty(UpdateManager.Instance.ErrorMessage) ? Style.OrangeTintBackground : Style.GreenTintBackground;
            // Invalidating the table raises table_Paint, which redraws the highlight with the new
            // colour.
            table.Invalidate();
        }
        private void table_Paint(object sender, PaintEventArgs e)
        {
            update_highlight.DoHighlight(e.Graphics, table.BackColor);
        }
        private void UpdateClient_Progress(object sender, DownloadProgressChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>    
                {
                    UpdateClient_Progress(sender, e);
                }));
                return;
            }

            // Without a content length the total is -1, and the bar runs as a marquee instead.
            progressBar1.Style = e.TotalBytesToReceive < 0 ? ProgressBarStyle.Marquee : ProgressBarStyle.Blocks;
            if (e.TotalBytesToReceive < 0) return;
            // Both byte counts are cast to int for the bar. For example, 1,250,000 of 5,000,000
            // bytes fills a quarter of it.
            progressBar1.Maximum = (int)e.TotalBytesToReceive;
            progressBar1.Value = (int)e.BytesReceived;
        }
        private void UpdateClient_DownloadComplete(object sender, DownloadCompleteEventArgs e)
        {
            // The handler calls itself again through BeginInvoke, so the code below runs only on
            // the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    UpdateClient_DownloadComplete(sender, e);
                }));
                return;
            }

            if (e.Successful)
            {
                // The downloaded file is started before the application exits.
                Process.Start(e.Filename);
                System.Windows.Forms.Application.Exit();
            }
            else
            {
                // On failure the page is rebuilt from the manager's current state, which
                // re-enables the button once downloading stops.
                load_update_status();
            }
        }

        #region Components

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCheckUpdates = new GalveRen.GUI.ThemedButton();
            this.themedLabel1 = new GalveRen.GUI.ThemedLabel();
            this.lblSoftwareVersion = new GalveRen.GUI.ThemedLabel();
            this.lblUpdateInfo = new GalveRen.GUI.ThemedLabel();
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.AutoSize = true;
            this.table.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.table.ColumnCount = 3;
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.table.Controls.Add(this.btnCheckUpdates, 2, 1);
            this.table.Controls.Add(this.themedLabel1, 0, 1);
            this.table.Controls.Add(this.lblSoftwareVersion, 1, 1);
            this.table.Controls.Add(this.progressBar1, 2, 2);
            this.table.Controls.Add(this.lblUpdateInfo, 1, 3);
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 4;
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.Size = new System.Drawing.Size(600, 118);
            this.table.TabIndex = 0;
            this.table.Paint += new System.Windows.Forms.PaintEventHandler(this.table_Paint);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.progressBar1.Location = new System.Drawing.Point(423, 75);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(137, 10);
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Visible = false;
            // 
            // btnCheckUpdates
            // 
            this.btnCheckUpdates.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCheckUpdates.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnCheckUpdates.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheckUpdates.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnCheckUpdates.ForeColor = System.Drawing.Color.White;
            this.btnCheckUpdates.Location = new System.Drawing.Point(420, 40);
            this.btnCheckUpdates.Margin = new System.Windows.Forms.Padding(0);
            this.btnCheckUpdates.Name = "btnCheckUpdates";
            this.btnCheckUpdates.Size = new System.Drawing.Size(140, 27);
            this.btnCheckUpdates.TabIndex = 2;
            this.btnCheckUpdates.Text = "Check Now";
            this.btnCheckUpdates.UseVisualStyleBackColor = false;
            this.btnCheckUpdates.Click += new System.EventHandler(this.btnCheckUpdates_Click);
            // 
            // themedLabel1
            // 
            this.themedLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel1.AutoSize = true;
            this.themedLabel1.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel1.Location = new System.Drawing.Point(22, 45);
            this.themedLabel1.Name = "themedLabel1";
            this.themedLabel1.Size = new System.Drawing.Size(135, 18);
            this.themedLabel1.TabIndex = 3;
            this.themedLabel1.Text = "Online Updates";
            // 
            // lblSoftwareVersion
            // 
            this.lblSoftwareVersion.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSoftwareVersion.AutoSize = true;
            this.lblSoftwareVersion.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblSoftwareVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblSoftwareVersion.Location = new System.Drawing.Point(183, 45);
            this.lblSoftwareVersion.Name = "lblSoftwareVersion";
            this.lblSoftwareVersion.Size = new System.Drawing.Size(44, 18);
            this.lblSoftwareVersion.TabIndex = 4;
            this.lblSoftwareVersion.Text = "1.00";
            // 
            // lblUpdateInfo
            // 
            this.lblUpdateInfo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUpdateInfo.AutoSize = true;
            this.table.SetColumnSpan(this.lblUpdateInfo, 2);
            this.lblUpdateInfo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblUpdateInfo.Location = new System.Drawing.Point(183, 95);
            this.lblUpdateInfo.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lblUpdateInfo.Name = "lblUpdateInfo";
            this.lblUpdateInfo.Size = new System.Drawing.Size(99, 16);
            this.lblUpdateInfo.TabIndex = 5;
            this.lblUpdateInfo.Text = "themedLabel2";
            // 
            // ucSoftwareUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.table);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ucSoftwareUpdate";
            this.Size = new System.Drawing.Size(600, 118);
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This panel's Paint event draws the update highlight behind the controls it lays out.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel table;
        private ThemedButton btnCheckUpdates;
        private ThemedLabel themedLabel1;
        private ThemedLabel lblSoftwareVersion;
        private ThemedLabel lblUpdateInfo;
        private System.Windows.Forms.ProgressBar progressBar1;
        #endregion

    }
}
