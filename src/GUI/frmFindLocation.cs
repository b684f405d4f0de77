/*
 * Lets the user pick a latitude and longitude, either from a map page loaded into an embedded
 * browser or, when no page is available, from two typed fields. OnLoad loads the page and starts a
 * two-second check; if the browser still has no document, or the page navigates to a
 * "noconnection" URL, no_internet swaps the browser for the manual-entry panel. The OK handler
 * reads from whichever input is showing, fills Coordinates, and closes with OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using GalveRen.Properties;
using System.Text.RegularExpressions;

namespace GalveRen.GUI
{
    public class frmFindLocation : Form
    {
        public struct GlobalCoordinate { public decimal Latitude, Longitude; }

        private IContainer components;
        private WebBrowser webBrowser1;
        private ThemedButton btnOk;
        private ThemedButton btnCancel;
        private ThemedLabel lblStatus;
        private ThemedTextBox txtLatitude;
        private ThemedTextBox txtLongitude;
        private TableLayoutPanel tableLayoutPanel1;
        private ThemedLabel themedLabel1;
        private ThemedLabel themedLabel2;

        /// <summary>
        /// The result the caller reads after the dialog closes with OK; only btnOk_Click assigns
        /// it, from the typed fields or from the page.
        /// </summary>
        public GlobalCoordinate Coordinates { get; set; }

        public frmFindLocation()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The page comes from embedded resource HTML set as document text, not from navigating
            // to an address.
            webBrowser1.DocumentText = Resources.GoogleMapsGeocode;
            // A browser that has no page after a while can't show the map: offer typed coordinates.
            Timer check = new Timer() { Interval = 2000 };
            check.Tick += (sender, args) => { check.Stop(); if (webBrowser1.Document == null) no_internet(); };
            check.Start();
        }

        /// <summary>
        /// Returns false at the first missing piece (no document, no element with id "location",
        /// empty value, no "number, number" pair) and leaves Coordinates unchanged. Example:
        /// "-33.86, 151.21" gives group 1 "-33.86" and group 3 "151.21"; groups 2 and 4 are only
        /// the optional fractional parts.
        /// </summary>
        private bool set_coordinates_from_map()
        {
            var doc = webBrowser1.Document;
            if (doc == null)
                return false;
            var field = doc.GetElementById("location");
            if (field == null)
                return false;
            var value = field.GetAttribute("value");
            if (string.IsNullOrEmpty(value))
                return false;
            var r = new Regex(@"(\-?\d+(\.\d+)?),\s*(\-?\d+(\.\d+)?)");
            var match = r.Match(value);
            if (!match.Success)
                return false;
            Coordinates = new GlobalCoordinate()
            {
                Latitude = decimal.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
                Longitude = decimal.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture)
            };
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The panel becomes visible only through no_internet, so this picks manual entry over
            // reading the map.
            if (tableLayoutPanel1.Visible)
            {
                try
                {
                    // Typed values parse with the current culture. If either fails, Coordinates
                    // keeps its previous value and the dialog stays open for them to be corrected.
                    Coordinates = new GlobalCoordinate()
                    {
                        Latitude = decimal.Parse(txtLatitude.Text),
                        Longitude = decimal.Parse(txtLongitude.Text)
                    };
                }
                catch
                {
                    return;
                }
                DialogResult = DialogResult.OK;
            }
            else if (set_coordinates_from_map()) DialogResult = DialogResult.OK;
            else DialogResult = DialogResult.Cancel;
            // Reached when either path succeeds, or when the map could not supply a location,
            // which closes as Cancel.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Shows the panel holding the latitude and longitude fields in place of the browser; the
        /// change is never reversed.
        /// </summary>
        private void no_internet()
        {
            tableLayoutPanel1.Visible = true;
            webBrowser1.Visible = false;
        }

        private void webBrowser1_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // The page signals a lost connection by navigating to such a URL; cancelling keeps the
            // browser from loading it.
            if (e.Url.OriginalString.Contains("noconnection"))
            {
                no_internet();
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            webBrowser1 = new WebBrowser();
            btnOk = new ThemedButton();
            btnCancel = new ThemedButton();
            lblStatus = new ThemedLabel();
            txtLatitude = new ThemedTextBox();
            txtLongitude = new ThemedTextBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            themedLabel2 = new ThemedLabel();
            themedLabel1 = new ThemedLabel();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // webBrowser1
            webBrowser1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webBrowser1.Location = new Point(0, 0);
            webBrowser1.MinimumSize = new Size(20, 20);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new Size(723, 427);
            webBrowser1.TabIndex = 0;
            webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
            // btnOk
            btnOk.Anchor = AnchorStyles.Bottom;
            btnOk.BackColor = Color.FromArgb(83, 86, 90);
            btnOk.FlatStyle = FlatStyle.Flat;
            btnOk.Font = new Font("Verdana", 10F);
            btnOk.ForeColor = Color.White;
            btnOk.Location = new Point(214, 443);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(130, 27);
            btnOk.TabIndex = 1;
            btnOk.Text = "Use Location";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += new EventHandler(btnOk_Click);
            // btnCancel
            btnCancel.Anchor = AnchorStyles.Bottom;
            btnCancel.BackColor = Color.FromArgb(83, 86, 90);
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Verdana", 10F);
            btnCancel.ForeColor = Color.White;
            btnCancel.Location = new Point(381, 443);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(130, 27);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // lblStatus
            lblStatus.Anchor = AnchorStyles.None;
            lblStatus.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(lblStatus, 2);
            lblStatus.Font = new Font("Verdana", 12F);
            lblStatus.ForeColor = Color.FromArgb(83, 86, 90);
            lblStatus.Location = new Point(19, 14);
            lblStatus.Name = "lblStatus";
            tableLayoutPanel1.SetRowSpan(lblStatus, 2);
            lblStatus.Size = new Size(604, 36);
            lblStatus.TabIndex = 3;
            lblStatus.Text = "No internet connection available, connect to the internet to use Google Maps to find your location.";
            lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            // txtLatitude
            txtLatitude.Anchor = AnchorStyles.Left;
            txtLatitude.BorderStyle = BorderStyle.FixedSingle;
            txtLatitude.Font = new Font("Verdana", 10F);
            txtLatitude.ForeColor = Color.FromArgb(83, 86, 90);
            txtLatitude.Location = new Point(321, 100);
            txtLatitude.Margin = new Padding(0);
            txtLatitude.Name = "txtLatitude";
            txtLatitude.Size = new Size(130, 24);
            txtLatitude.TabIndex = 4;
            // txtLongitude
            txtLongitude.Anchor = AnchorStyles.Left;
            txtLongitude.BorderStyle = BorderStyle.FixedSingle;
            txtLongitude.Font = new Font("Verdana", 10F);
            txtLongitude.ForeColor = Color.FromArgb(83, 86, 90);
            txtLongitude.Location = new Point(321, 132);
            txtLongitude.Margin = new Padding(0);
            txtLongitude.Name = "txtLongitude";
            txtLongitude.Size = new Size(130, 24);
            txtLongitude.TabIndex = 5;
            // tableLayoutPanel1
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableLayoutPanel1.Controls.Add(lblStatus, 0, 0);
            tableLayoutPanel1.Controls.Add(txtLongitude, 1, 4);
            tableLayoutPanel1.Controls.Add(txtLatitude, 1, 3);
            tableLayoutPanel1.Controls.Add(themedLabel2, 0, 4);
            tableLayoutPanel1.Controls.Add(themedLabel1, 0, 3);
            tableLayoutPanel1.Location = new Point(41, 41);
            tableLayoutPanel1.Margin = new Padding(32);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new Size(642, 367);
            tableLayoutPanel1.TabIndex = 6;
            tableLayoutPanel1.Visible = false;
            // themedLabel2
            themedLabel2.Anchor = AnchorStyles.None;
            themedLabel2.AutoSize = true;
            themedLabel2.Font = new Font("Verdana", 12F);
            themedLabel2.ForeColor = Color.FromArgb(83, 86, 90);
            themedLabel2.Location = new Point(116, 135);
            themedLabel2.Name = "themedLabel2";
            themedLabel2.Size = new Size(89, 18);
            themedLabel2.TabIndex = 3;
            themedLabel2.Text = "Longitude";
            themedLabel2.TextAlign = ContentAlignment.MiddleLeft;
            // themedLabel1
            themedLabel1.Anchor = AnchorStyles.None;
            themedLabel1.AutoSize = true;
            themedLabel1.Font = new Font("Verdana", 12F);
            themedLabel1.ForeColor = Color.FromArgb(83, 86, 90);
            themedLabel1.Location = new Point(122, 103);
            themedLabel1.Name = "themedLabel1";
            themedLabel1.Size = new Size(76, 18);
            themedLabel1.TabIndex = 3;
            themedLabel1.Text = "Latitude";
            themedLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // frmFindLocation
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(724, 482);
            ControlBox = false;
            Controls.Add(tableLayoutPanel1);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(webBrowser1);
            Name = "frmFindLocation";
            Text = "Find Location";
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
