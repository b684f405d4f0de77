namespace GalveRen.GUI
{
    partial class ucScheduleBattery
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            this.components = new System.ComponentModel.Container();
            this.table = new System.Windows.Forms.TableLayoutPanel();
            this.lblNightHoursTitle = new GalveRen.GUI.ThemedLabel();
            this.trackNightHours = new System.Windows.Forms.TrackBar();
            this.lblNightHours = new GalveRen.GUI.ThemedLabel();
            this.btnBattCZn = new GalveRen.GUI.ThemedButton();
            this.btnBattAlkaline = new GalveRen.GUI.ThemedButton();
            this.btnBattLi1v5 = new GalveRen.GUI.ThemedButton();
            this.btnBattLi3v6 = new GalveRen.GUI.ThemedButton();
            this.btnBattNiMh = new GalveRen.GUI.ThemedButton();
            this.btnBatt12vSLA = new GalveRen.GUI.ThemedButton();
            this.themedLabel4 = new GalveRen.GUI.ThemedLabel();
            this.themedLabel5 = new GalveRen.GUI.ThemedLabel();
            this.themedLabel2 = new GalveRen.GUI.ThemedLabel();
            this.themedLabel1 = new GalveRen.GUI.ThemedLabel();
            this.btnModeContinuous = new GalveRen.GUI.ThemedButton();
            this.btnModeNight = new GalveRen.GUI.ThemedButton();
            this.btnModeSchedule = new GalveRen.GUI.ThemedButton();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.radDeployPeriod = new GalveRen.GUI.ThemedRadio();
            this.btnSaveSchedule = new GalveRen.GUI.ThemedButton();
            this.radRecordRate = new GalveRen.GUI.ThemedRadio();
            this.trackRecordRate = new System.Windows.Forms.TrackBar();
            this.lblRecordingRate = new GalveRen.GUI.ThemedLabel();
            this.lblBattEst = new GalveRen.GUI.ThemedLabel();
            this.lblBatteryEstimate = new GalveRen.GUI.ThemedLabel();
            this.lblRecordTimes = new GalveRen.GUI.ThemedLabel();
            this.themedLabel3 = new GalveRen.GUI.ThemedLabel();
            this.trackDataVolume = new System.Windows.Forms.TrackBar();
            this.txtBatteryCapacity = new GalveRen.GUI.ThemedTextBox();
            this.txtTimeEdit = new System.Windows.Forms.MaskedTextBox();
            this.ucRecordTimes1 = new GalveRen.GUI.ucRecordTimes();
            this.btnTimesRelative = new GalveRen.GUI.ThemedButton();
            this.btnTimesFixed = new GalveRen.GUI.ThemedButton();
            this.lblTimeEdit = new GalveRen.GUI.ThemedLabel();
            this.infoBatteryCapacity = new System.Windows.Forms.PictureBox();
            this.infoRecordingTimes = new System.Windows.Forms.PictureBox();
            this.lblDataVolume = new GalveRen.GUI.ThemedLabel();
            this.btnLocation = new GalveRen.GUI.ThemedButton();
            this.txtTimezone = new GalveRen.GUI.ThemedTextBox();
            this.lblLocation = new GalveRen.GUI.ThemedLabel();
            this.themedLabel6 = new GalveRen.GUI.ThemedLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.infoLocation = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.lblScheduleHours = new GalveRen.GUI.ThemedLabel();
            this.lblDeploymentPeriod = new GalveRen.GUI.ThemedLabel();
            this.themedLabel7 = new GalveRen.GUI.ThemedLabel();
            this.lblTimezone = new GalveRen.GUI.ThemedLabel();
            this.btnFindTimezone = new GalveRen.GUI.ThemedButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackNightHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackRecordRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackDataVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoBatteryCapacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoRecordingTimes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // table
            // 
            this.table.ColumnCount = 4;
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table.Controls.Add(this.lblNightHoursTitle, 0, 12);
            this.table.Controls.Add(this.trackNightHours, 1, 12);
            this.table.Controls.Add(this.lblNightHours, 3, 12);
            this.table.Controls.Add(this.btnBattCZn, 1, 1);
            this.table.Controls.Add(this.btnBattAlkaline, 2, 1);
            this.table.Controls.Add(this.btnBattLi1v5, 1, 2);
            this.table.Controls.Add(this.btnBattLi3v6, 2, 2);
            this.table.Controls.Add(this.btnBattNiMh, 1, 3);
            this.table.Controls.Add(this.btnBatt12vSLA, 2, 3);
            this.table.Controls.Add(this.themedLabel4, 0, 1);
            this.table.Controls.Add(this.themedLabel5, 0, 7);
            this.table.Controls.Add(this.themedLabel2, 2, 5);
            this.table.Controls.Add(this.themedLabel1, 0, 5);
            this.table.Controls.Add(this.btnModeContinuous, 1, 9);
            this.table.Controls.Add(this.btnModeNight, 1, 8);
            this.table.Controls.Add(this.btnModeSchedule, 1, 7);
            this.table.Controls.Add(this.dateTo, 1, 26);
            this.table.Controls.Add(this.dateFrom, 1, 25);
            this.table.Controls.Add(this.radDeployPeriod, 0, 25);
            this.table.Controls.Add(this.btnSaveSchedule, 1, 32);
            this.table.Controls.Add(this.radRecordRate, 0, 28);
            this.table.Controls.Add(this.trackRecordRate, 1, 28);
            this.table.Controls.Add(this.lblRecordingRate, 3, 28);
            this.table.Controls.Add(this.lblBattEst, 0, 13);
            this.table.Controls.Add(this.lblBatteryEstimate, 1, 13);
            this.table.Controls.Add(this.lblRecordTimes, 0, 14);
            this.table.Controls.Add(this.themedLabel3, 0, 11);
            this.table.Controls.Add(this.trackDataVolume, 1, 11);
            this.table.Controls.Add(this.txtBatteryCapacity, 1, 5);
            this.table.Controls.Add(this.txtTimeEdit, 1, 18);
            this.table.Controls.Add(this.ucRecordTimes1, 1, 16);
            this.table.Controls.Add(this.btnTimesRelative, 1, 14);
            this.table.Controls.Add(this.btnTimesFixed, 2, 14);
            this.table.Controls.Add(this.lblTimeEdit, 1, 17);
            this.table.Controls.Add(this.infoBatteryCapacity, 3, 5);
            this.table.Controls.Add(this.infoRecordingTimes, 3, 14);
            this.table.Controls.Add(this.lblDataVolume, 3, 11);
            this.table.Controls.Add(this.btnLocation, 1, 20);
            this.table.Controls.Add(this.txtTimezone, 1, 21);
            this.table.Controls.Add(this.lblLocation, 0, 20);
            this.table.Controls.Add(this.themedLabel6, 0, 21);
            this.table.Controls.Add(this.pictureBox1, 3, 21);
            this.table.Controls.Add(this.infoLocation, 3, 20);
            this.table.Controls.Add(this.pictureBox2, 3, 16);
            this.table.Controls.Add(this.lblScheduleHours, 3, 17);
            this.table.Controls.Add(this.lblDeploymentPeriod, 1, 30);
            this.table.Controls.Add(this.themedLabel7, 0, 30);
            this.table.Controls.Add(this.lblTimezone, 1, 22);
            this.table.Controls.Add(this.btnFindTimezone, 1, 23);
            this.table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table.Location = new System.Drawing.Point(0, 0);
            this.table.Name = "table";
            this.table.RowCount = 34;
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table.Size = new System.Drawing.Size(600, 1100);
            this.table.TabIndex = 2;
            this.table.Paint += new System.Windows.Forms.PaintEventHandler(this.table_Paint);
            // 
            // lblNightHoursTitle
            // 
            this.lblNightHoursTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblNightHoursTitle.AutoSize = true;
            this.lblNightHoursTitle.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblNightHoursTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblNightHoursTitle.Location = new System.Drawing.Point(37, 423);
            this.lblNightHoursTitle.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblNightHoursTitle.MinimumSize = new System.Drawing.Size(0, 57);
            this.lblNightHoursTitle.Name = "lblNightHoursTitle";
            this.lblNightHoursTitle.Size = new System.Drawing.Size(105, 57);
            this.lblNightHoursTitle.TabIndex = 6;
            this.lblNightHoursTitle.Text = "Night Hours";
            // 
            // trackNightHours
            // 
            this.trackNightHours.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.table.SetColumnSpan(this.trackNightHours, 2);
            this.trackNightHours.Location = new System.Drawing.Point(180, 425);
            this.trackNightHours.Margin = new System.Windows.Forms.Padding(0);
            this.trackNightHours.Maximum = 36;
            this.trackNightHours.Minimum = 12;
            this.trackNightHours.Name = "trackNightHours";
            this.trackNightHours.Size = new System.Drawing.Size(240, 45);
            this.trackNightHours.TabIndex = 10;
            this.trackNightHours.TickFrequency = 10;
            this.trackNightHours.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackNightHours.Value = 24;
            this.trackNightHours.ValueChanged += new System.EventHandler(this.trackNightHours_ValueChanged);
            // 
            // lblNightHours
            // 
            this.lblNightHours.AutoSize = true;
            this.lblNightHours.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblNightHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblNightHours.Location = new System.Drawing.Point(423, 423);
            this.lblNightHours.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblNightHours.Name = "lblNightHours";
            this.lblNightHours.Size = new System.Drawing.Size(79, 18);
            this.lblNightHours.TabIndex = 11;
            this.lblNightHours.Text = "12 hours";
            // 
            // btnBattCZn
            // 
            this.btnBattCZn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBattCZn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBattCZn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBattCZn.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBattCZn.ForeColor = System.Drawing.Color.White;
            this.btnBattCZn.Location = new System.Drawing.Point(180, 34);
            this.btnBattCZn.Margin = new System.Windows.Forms.Padding(0);
            this.btnBattCZn.Name = "btnBattCZn";
            this.btnBattCZn.Size = new System.Drawing.Size(115, 27);
            this.btnBattCZn.TabIndex = 7;
            this.btnBattCZn.Text = "Carbon Zinc";
            this.btnBattCZn.UseVisualStyleBackColor = false;
            // 
            // btnBattAlkaline
            // 
            this.btnBattAlkaline.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBattAlkaline.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBattAlkaline.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBattAlkaline.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBattAlkaline.ForeColor = System.Drawing.Color.White;
            this.btnBattAlkaline.Location = new System.Drawing.Point(305, 34);
            this.btnBattAlkaline.Margin = new System.Windows.Forms.Padding(0);
            this.btnBattAlkaline.Name = "btnBattAlkaline";
            this.btnBattAlkaline.Size = new System.Drawing.Size(115, 27);
            this.btnBattAlkaline.TabIndex = 7;
            this.btnBattAlkaline.Text = "Alkaline";
            this.btnBattAlkaline.UseVisualStyleBackColor = false;
            // 
            // btnBattLi1v5
            // 
            this.btnBattLi1v5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBattLi1v5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBattLi1v5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBattLi1v5.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBattLi1v5.ForeColor = System.Drawing.Color.White;
            this.btnBattLi1v5.Location = new System.Drawing.Point(180, 66);
            this.btnBattLi1v5.Margin = new System.Windows.Forms.Padding(0);
            this.btnBattLi1v5.Name = "btnBattLi1v5";
            this.btnBattLi1v5.Size = new System.Drawing.Size(115, 27);
            this.btnBattLi1v5.TabIndex = 7;
            this.btnBattLi1v5.Text = "1.5v Lithium";
            this.btnBattLi1v5.UseVisualStyleBackColor = false;
            // 
            // btnBattLi3v6
            // 
            this.btnBattLi3v6.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBattLi3v6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBattLi3v6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBattLi3v6.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBattLi3v6.ForeColor = System.Drawing.Color.White;
            this.btnBattLi3v6.Location = new System.Drawing.Point(305, 66);
            this.btnBattLi3v6.Margin = new System.Windows.Forms.Padding(0);
            this.btnBattLi3v6.Name = "btnBattLi3v6";
            this.btnBattLi3v6.Size = new System.Drawing.Size(115, 27);
            this.btnBattLi3v6.TabIndex = 7;
            this.btnBattLi3v6.Text = "3.6v Lithium";
            this.btnBattLi3v6.UseVisualStyleBackColor = false;
            // 
            // btnBattNiMh
            // 
            this.btnBattNiMh.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnBattNiMh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBattNiMh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBattNiMh.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBattNiMh.ForeColor = System.Drawing.Color.White;
            this.btnBattNiMh.Location = new System.Drawing.Point(180, 98);
            this.btnBattNiMh.Margin = new System.Windows.Forms.Padding(0);
            this.btnBattNiMh.Name = "btnBattNiMh";
            this.btnBattNiMh.Size = new System.Drawing.Size(115, 27);
            this.btnBattNiMh.TabIndex = 7;
            this.btnBattNiMh.Text = "NiMh / NiCd";
            this.btnBattNiMh.UseVisualStyleBackColor = false;
            // 
            // btnBatt12vSLA
            // 
            this.btnBatt12vSLA.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnBatt12vSLA.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnBatt12vSLA.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBatt12vSLA.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnBatt12vSLA.ForeColor = System.Drawing.Color.White;
            this.btnBatt12vSLA.Location = new System.Drawing.Point(305, 98);
            this.btnBatt12vSLA.Margin = new System.Windows.Forms.Padding(0);
            this.btnBatt12vSLA.Name = "btnBatt12vSLA";
            this.btnBatt12vSLA.Size = new System.Drawing.Size(115, 27);
            this.btnBatt12vSLA.TabIndex = 7;
            this.btnBatt12vSLA.Text = "12V SLA";
            this.btnBatt12vSLA.UseVisualStyleBackColor = false;
            // 
            // themedLabel4
            // 
            this.themedLabel4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel4.AutoSize = true;
            this.themedLabel4.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel4.Location = new System.Drawing.Point(33, 39);
            this.themedLabel4.Name = "themedLabel4";
            this.themedLabel4.Size = new System.Drawing.Size(113, 18);
            this.themedLabel4.TabIndex = 6;
            this.themedLabel4.Text = "Battery Type";
            // 
            // themedLabel5
            // 
            this.themedLabel5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel5.AutoSize = true;
            this.themedLabel5.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel5.Location = new System.Drawing.Point(21, 231);
            this.themedLabel5.Name = "themedLabel5";
            this.themedLabel5.Size = new System.Drawing.Size(137, 18);
            this.themedLabel5.TabIndex = 6;
            this.themedLabel5.Text = "Recording Mode";
            // 
            // themedLabel2
            // 
            this.themedLabel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.themedLabel2.AutoSize = true;
            this.themedLabel2.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel2.Location = new System.Drawing.Point(303, 167);
            this.themedLabel2.Name = "themedLabel2";
            this.themedLabel2.Size = new System.Drawing.Size(44, 18);
            this.themedLabel2.TabIndex = 11;
            this.themedLabel2.Text = "mAh";
            // 
            // themedLabel1
            // 
            this.themedLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel1.AutoSize = true;
            this.themedLabel1.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel1.Location = new System.Drawing.Point(18, 167);
            this.themedLabel1.Name = "themedLabel1";
            this.themedLabel1.Size = new System.Drawing.Size(144, 18);
            this.themedLabel1.TabIndex = 6;
            this.themedLabel1.Text = "Battery Capacity";
            // 
            // btnModeContinuous
            // 
            this.btnModeContinuous.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnModeContinuous.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnModeContinuous, 2);
            this.btnModeContinuous.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModeContinuous.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnModeContinuous.ForeColor = System.Drawing.Color.White;
            this.btnModeContinuous.Location = new System.Drawing.Point(180, 290);
            this.btnModeContinuous.Margin = new System.Windows.Forms.Padding(0);
            this.btnModeContinuous.Name = "btnModeContinuous";
            this.btnModeContinuous.Size = new System.Drawing.Size(240, 27);
            this.btnModeContinuous.TabIndex = 7;
            this.btnModeContinuous.Text = "Continuous";
            this.btnModeContinuous.UseVisualStyleBackColor = false;
            // 
            // btnModeNight
            // 
            this.btnModeNight.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnModeNight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnModeNight, 2);
            this.btnModeNight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModeNight.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnModeNight.ForeColor = System.Drawing.Color.White;
            this.btnModeNight.Location = new System.Drawing.Point(180, 258);
            this.btnModeNight.Margin = new System.Windows.Forms.Padding(0);
            this.btnModeNight.Name = "btnModeNight";
            this.btnModeNight.Size = new System.Drawing.Size(240, 27);
            this.btnModeNight.TabIndex = 7;
            this.btnModeNight.Text = "Night";
            this.btnModeNight.UseVisualStyleBackColor = false;
            // 
            // btnModeSchedule
            // 
            this.btnModeSchedule.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnModeSchedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnModeSchedule, 2);
            this.btnModeSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModeSchedule.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnModeSchedule.ForeColor = System.Drawing.Color.White;
            this.btnModeSchedule.Location = new System.Drawing.Point(180, 226);
            this.btnModeSchedule.Margin = new System.Windows.Forms.Padding(0);
            this.btnModeSchedule.Name = "btnModeSchedule";
            this.btnModeSchedule.Size = new System.Drawing.Size(240, 27);
            this.btnModeSchedule.TabIndex = 7;
            this.btnModeSchedule.Text = "Schedule";
            this.btnModeSchedule.UseVisualStyleBackColor = false;
            // 
            // dateTo
            // 
            this.dateTo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.table.SetColumnSpan(this.dateTo, 2);
            this.dateTo.Location = new System.Drawing.Point(180, 932);
            this.dateTo.Margin = new System.Windows.Forms.Padding(0);
            this.dateTo.Name = "dateTo";
            this.dateTo.Size = new System.Drawing.Size(240, 23);
            this.dateTo.TabIndex = 8;
            this.dateTo.ValueChanged += new System.EventHandler(this.date_ValueChanged);
            this.dateTo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.date_MouseDown);
            // 
            // dateFrom
            // 
            this.dateFrom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.table.SetColumnSpan(this.dateFrom, 2);
            this.dateFrom.Location = new System.Drawing.Point(180, 900);
            this.dateFrom.Margin = new System.Windows.Forms.Padding(0);
            this.dateFrom.Name = "dateFrom";
            this.dateFrom.Size = new System.Drawing.Size(240, 23);
            this.dateFrom.TabIndex = 8;
            this.dateFrom.ValueChanged += new System.EventHandler(this.date_ValueChanged);
            this.dateFrom.MouseDown += new System.Windows.Forms.MouseEventHandler(this.date_MouseDown);
            // 
            // radDeployPeriod
            // 
            this.radDeployPeriod.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radDeployPeriod.AutoSize = true;
            this.radDeployPeriod.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radDeployPeriod.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.radDeployPeriod.Location = new System.Drawing.Point(8, 901);
            this.radDeployPeriod.Name = "radDeployPeriod";
            this.radDeployPeriod.Size = new System.Drawing.Size(164, 22);
            this.radDeployPeriod.TabIndex = 9;
            this.radDeployPeriod.TabStop = true;
            this.radDeployPeriod.Text = "Deployment Dates";
            this.radDeployPeriod.UseVisualStyleBackColor = true;
            this.radDeployPeriod.CheckedChanged += new System.EventHandler(this.process_input_changed);
            // 
            // btnSaveSchedule
            // 
            this.btnSaveSchedule.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSaveSchedule.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnSaveSchedule, 2);
            this.btnSaveSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSchedule.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnSaveSchedule.ForeColor = System.Drawing.Color.White;
            this.btnSaveSchedule.Location = new System.Drawing.Point(180, 1122);
            this.btnSaveSchedule.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveSchedule.Name = "btnSaveSchedule";
            this.btnSaveSchedule.Size = new System.Drawing.Size(240, 27);
            this.btnSaveSchedule.TabIndex = 7;
            this.btnSaveSchedule.Text = "Save Schedule";
            this.btnSaveSchedule.UseVisualStyleBackColor = false;
            this.btnSaveSchedule.Click += new System.EventHandler(this.btnSaveSchedule_Click);
            // 
            // radRecordRate
            // 
            this.radRecordRate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.radRecordRate.AutoSize = true;
            this.radRecordRate.Checked = true;
            this.radRecordRate.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radRecordRate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.radRecordRate.Location = new System.Drawing.Point(21, 997);
            this.radRecordRate.Name = "radRecordRate";
            this.radRecordRate.Size = new System.Drawing.Size(138, 22);
            this.radRecordRate.TabIndex = 9;
            this.radRecordRate.TabStop = true;
            this.radRecordRate.Text = "Recording Rate";
            this.radRecordRate.UseVisualStyleBackColor = true;
            this.radRecordRate.CheckedChanged += new System.EventHandler(this.process_input_changed);
            // 
            // trackRecordRate
            // 
            this.trackRecordRate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.table.SetColumnSpan(this.trackRecordRate, 2);
            this.trackRecordRate.Location = new System.Drawing.Point(180, 992);
            this.trackRecordRate.Margin = new System.Windows.Forms.Padding(0);
            this.trackRecordRate.Maximum = 300;
            this.trackRecordRate.Name = "trackRecordRate";
            this.trackRecordRate.Size = new System.Drawing.Size(240, 32);
            this.trackRecordRate.TabIndex = 10;
            this.trackRecordRate.TickFrequency = 10;
            this.trackRecordRate.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackRecordRate.Value = 300;
            this.trackRecordRate.Scroll += new System.EventHandler(this.trackRecordRate_Scroll);
            this.trackRecordRate.ValueChanged += new System.EventHandler(this.trackRecordRate_ValueChanged);
            // 
            // lblRecordingRate
            // 
            this.lblRecordingRate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRecordingRate.AutoSize = true;
            this.lblRecordingRate.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblRecordingRate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblRecordingRate.Location = new System.Drawing.Point(423, 999);
            this.lblRecordingRate.Name = "lblRecordingRate";
            this.lblRecordingRate.Size = new System.Drawing.Size(61, 18);
            this.lblRecordingRate.TabIndex = 11;
            this.lblRecordingRate.Text = "100 %";
            // 
            // lblBattEst
            // 
            this.lblBattEst.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblBattEst.AutoSize = true;
            this.lblBattEst.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblBattEst.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblBattEst.Location = new System.Drawing.Point(16, 487);
            this.lblBattEst.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
            this.lblBattEst.Name = "lblBattEst";
            this.lblBattEst.Size = new System.Drawing.Size(147, 18);
            this.lblBattEst.TabIndex = 6;
            this.lblBattEst.Text = "Battery Estimate";
            // 
            // lblBatteryEstimate
            // 
            this.lblBatteryEstimate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBatteryEstimate.AutoSize = true;
            this.lblBatteryEstimate.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblBatteryEstimate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblBatteryEstimate.Location = new System.Drawing.Point(183, 487);
            this.lblBatteryEstimate.Name = "lblBatteryEstimate";
            this.lblBatteryEstimate.Size = new System.Drawing.Size(72, 18);
            this.lblBatteryEstimate.TabIndex = 12;
            this.lblBatteryEstimate.Text = "15 days";
            // 
            // lblRecordTimes
            // 
            this.lblRecordTimes.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblRecordTimes.AutoSize = true;
            this.lblRecordTimes.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblRecordTimes.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblRecordTimes.Location = new System.Drawing.Point(18, 519);
            this.lblRecordTimes.Name = "lblRecordTimes";
            this.lblRecordTimes.Size = new System.Drawing.Size(143, 18);
            this.lblRecordTimes.TabIndex = 6;
            this.lblRecordTimes.Text = "Recording Times";
            // 
            // themedLabel3
            // 
            this.themedLabel3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.themedLabel3.AutoSize = true;
            this.themedLabel3.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel3.Location = new System.Drawing.Point(33, 359);
            this.themedLabel3.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.themedLabel3.MinimumSize = new System.Drawing.Size(0, 57);
            this.themedLabel3.Name = "themedLabel3";
            this.themedLabel3.Size = new System.Drawing.Size(114, 57);
            this.themedLabel3.TabIndex = 6;
            this.themedLabel3.Text = "Data Volume";
            // 
            // trackDataVolume
            // 
            this.trackDataVolume.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.table.SetColumnSpan(this.trackDataVolume, 2);
            this.trackDataVolume.LargeChange = 1;
            this.trackDataVolume.Location = new System.Drawing.Point(180, 361);
            this.trackDataVolume.Margin = new System.Windows.Forms.Padding(0);
            this.trackDataVolume.Maximum = 3;
            this.trackDataVolume.Minimum = 1;
            this.trackDataVolume.Name = "trackDataVolume";
            this.trackDataVolume.Size = new System.Drawing.Size(240, 45);
            this.trackDataVolume.TabIndex = 10;
            this.trackDataVolume.TickFrequency = 10;
            this.trackDataVolume.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackDataVolume.Value = 3;
            this.trackDataVolume.ValueChanged += new System.EventHandler(this.trackDataVolume_ValueChanged);
            // 
            // txtBatteryCapacity
            // 
            this.txtBatteryCapacity.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtBatteryCapacity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBatteryCapacity.Font = new System.Drawing.Font("Verdana", 10F);
            this.txtBatteryCapacity.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.txtBatteryCapacity.Location = new System.Drawing.Point(180, 164);
            this.txtBatteryCapacity.Margin = new System.Windows.Forms.Padding(0);
            this.txtBatteryCapacity.Name = "txtBatteryCapacity";
            this.txtBatteryCapacity.Size = new System.Drawing.Size(115, 24);
            this.txtBatteryCapacity.TabIndex = 13;
            this.txtBatteryCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBatteryCapacity.TextChanged += new System.EventHandler(this.process_input_changed);
            // 
            // txtTimeEdit
            // 
            this.txtTimeEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtTimeEdit.AsciiOnly = true;
            this.txtTimeEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.txtTimeEdit.Location = new System.Drawing.Point(180, 644);
            this.txtTimeEdit.Margin = new System.Windows.Forms.Padding(0, 4, 0, 5);
            this.txtTimeEdit.Mask = "00:00";
            this.txtTimeEdit.Name = "txtTimeEdit";
            this.txtTimeEdit.PromptChar = ' ';
            this.txtTimeEdit.Size = new System.Drawing.Size(115, 23);
            this.txtTimeEdit.TabIndex = 15;
            this.txtTimeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimeEdit.ValidatingType = typeof(System.DateTime);
            this.txtTimeEdit.TextChanged += new System.EventHandler(this.txtTimeEdit_TextChanged);
            // 
            // ucRecordTimes1
            // 
            this.ucRecordTimes1.BackColor = System.Drawing.Color.White;
            this.table.SetColumnSpan(this.ucRecordTimes1, 2);
            this.ucRecordTimes1.Location = new System.Drawing.Point(180, 576);
            this.ucRecordTimes1.Margin = new System.Windows.Forms.Padding(0);
            this.ucRecordTimes1.Name = "ucRecordTimes1";
            this.ucRecordTimes1.SelectedIndex = GalveRen.GUI.ucRecordTimes.Selection.None;
            this.ucRecordTimes1.Size = new System.Drawing.Size(240, 32);
            this.ucRecordTimes1.Sunrise = System.TimeSpan.Parse("06:00:00");
            this.ucRecordTimes1.Sunset = System.TimeSpan.Parse("18:00:00");
            this.ucRecordTimes1.T1End = System.TimeSpan.Parse("03:00:00");
            this.ucRecordTimes1.T1Start = System.TimeSpan.Parse("00:30:00");
            this.ucRecordTimes1.T2End = System.TimeSpan.Parse("00:30:00");
            this.ucRecordTimes1.T2Start = System.TimeSpan.Parse("03:00:00");
            this.ucRecordTimes1.TabIndex = 14;
            this.ucRecordTimes1.TimesRelativeToSun = true;
            this.ucRecordTimes1.SelectedIndexChanged += new System.EventHandler(this.ucRecordTimes1_SelectedIndexChanged);
            // 
            // btnTimesRelative
            // 
            this.btnTimesRelative.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnTimesRelative.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnTimesRelative.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimesRelative.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnTimesRelative.ForeColor = System.Drawing.Color.White;
            this.btnTimesRelative.Location = new System.Drawing.Point(180, 514);
            this.btnTimesRelative.Margin = new System.Windows.Forms.Padding(0);
            this.btnTimesRelative.Name = "btnTimesRelative";
            this.btnTimesRelative.Size = new System.Drawing.Size(115, 27);
            this.btnTimesRelative.TabIndex = 7;
            this.btnTimesRelative.Text = "Relative";
            this.btnTimesRelative.UseVisualStyleBackColor = false;
            // 
            // btnTimesFixed
            // 
            this.btnTimesFixed.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnTimesFixed.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.btnTimesFixed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTimesFixed.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnTimesFixed.ForeColor = System.Drawing.Color.White;
            this.btnTimesFixed.Location = new System.Drawing.Point(305, 514);
            this.btnTimesFixed.Margin = new System.Windows.Forms.Padding(0);
            this.btnTimesFixed.Name = "btnTimesFixed";
            this.btnTimesFixed.Size = new System.Drawing.Size(115, 27);
            this.btnTimesFixed.TabIndex = 7;
            this.btnTimesFixed.Text = "Fixed";
            this.btnTimesFixed.UseVisualStyleBackColor = false;
            // 
            // lblTimeEdit
            // 
            this.lblTimeEdit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTimeEdit.AutoSize = true;
            this.table.SetColumnSpan(this.lblTimeEdit, 2);
            this.lblTimeEdit.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblTimeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblTimeEdit.Location = new System.Drawing.Point(180, 615);
            this.lblTimeEdit.Margin = new System.Windows.Forms.Padding(0);
            this.lblTimeEdit.Name = "lblTimeEdit";
            this.lblTimeEdit.Size = new System.Drawing.Size(74, 18);
            this.lblTimeEdit.TabIndex = 6;
            this.lblTimeEdit.Text = "T1 Start";
            // 
            // infoBatteryCapacity
            // 
            this.infoBatteryCapacity.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.infoBatteryCapacity.Location = new System.Drawing.Point(426, 166);
            this.infoBatteryCapacity.Margin = new System.Windows.Forms.Padding(6);
            this.infoBatteryCapacity.Name = "infoBatteryCapacity";
            this.infoBatteryCapacity.Size = new System.Drawing.Size(21, 20);
            this.infoBatteryCapacity.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.infoBatteryCapacity.TabIndex = 16;
            this.infoBatteryCapacity.TabStop = false;
            this.toolTip1.SetToolTip(this.infoBatteryCapacity, "A typical capacity for the selected battery type will be shown automatically.\r\nIf you know the capacity of your battery, enter it here.");
            // 
            // infoRecordingTimes
            // 
            this.infoRecordingTimes.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.infoRecordingTimes.Location = new System.Drawing.Point(426, 518);
            this.infoRecordingTimes.Margin = new System.Windows.Forms.Padding(6);
            this.infoRecordingTimes.Name = "infoRecordingTimes";
            this.infoRecordingTimes.Size = new System.Drawing.Size(21, 20);
            this.infoRecordingTimes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.infoRecordingTimes.TabIndex = 16;
            this.infoRecordingTimes.TabStop = false;
            this.toolTip1.SetToolTip(this.infoRecordingTimes, "Recording times can be specified in relation to sunset and sunrise times, \r\nor as" +
                    " fixed times.");
            // 
            // lblDataVolume
            // 
            this.lblDataVolume.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblDataVolume.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblDataVolume.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.lblDataVolume.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblDataVolume.Location = new System.Drawing.Point(423, 359);
            this.lblDataVolume.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblDataVolume.Name = "lblDataVolume";
            this.lblDataVolume.Size = new System.Drawing.Size(131, 45);
            this.lblDataVolume.TabIndex = 11;
            this.lblDataVolume.Text = "High";
            this.toolTip1.SetToolTip(this.lblDataVolume, "Data Volume is a rough indication of how much recording you expect to occur.");
            // 
            // btnLocation
            // 
            this.btnLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnLocation, 2);
            this.btnLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLocation.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnLocation.ForeColor = System.Drawing.Color.White;
            this.btnLocation.Location = new System.Drawing.Point(180, 706);
            this.btnLocation.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.btnLocation.Name = "btnLocation";
            this.btnLocation.Size = new System.Drawing.Size(240, 27);
            this.btnLocation.TabIndex = 7;
            this.btnLocation.Text = "Find";
            this.btnLocation.UseVisualStyleBackColor = false;
            this.btnLocation.Click += new System.EventHandler(this.btnLocation_Click);
            // 
            // txtTimezone
            // 
            this.txtTimezone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTimezone.Font = new System.Drawing.Font("Verdana", 10F);
            this.txtTimezone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.txtTimezone.Location = new System.Drawing.Point(180, 772);
            this.txtTimezone.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.txtTimezone.Name = "txtTimezone";
            this.txtTimezone.Size = new System.Drawing.Size(115, 24);
            this.txtTimezone.TabIndex = 17;
            this.txtTimezone.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtTimezone.TextChanged += new System.EventHandler(this.txtTimezone_TextChanged);
            this.txtTimezone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTimezone_KeyPress);
            // 
            // lblLocation
            // 
            this.lblLocation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Font = new System.Drawing.Font("Verdana", 11.25F);
            this.lblLocation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblLocation.Location = new System.Drawing.Point(7, 711);
            this.lblLocation.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblLocation.MinimumSize = new System.Drawing.Size(0, 57);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(166, 57);
            this.lblLocation.TabIndex = 6;
            this.lblLocation.Text = "Deployment Location";
            // 
            // themedLabel6
            // 
            this.themedLabel6.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel6.AutoSize = true;
            this.themedLabel6.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel6.Location = new System.Drawing.Point(46, 775);
            this.themedLabel6.Name = "themedLabel6";
            this.themedLabel6.Size = new System.Drawing.Size(87, 18);
            this.themedLabel6.TabIndex = 6;
            this.themedLabel6.Text = "Timezone";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.pictureBox1.Location = new System.Drawing.Point(426, 774);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(21, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, "Enter the timezone at the deployment location");
            // 
            // infoLocation
            // 
            this.infoLocation.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.infoLocation.Location = new System.Drawing.Point(426, 710);
            this.infoLocation.Margin = new System.Windows.Forms.Padding(6);
            this.infoLocation.Name = "infoLocation";
            this.infoLocation.Size = new System.Drawing.Size(21, 20);
            this.infoLocation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.infoLocation.TabIndex = 16;
            this.infoLocation.TabStop = false;
            this.toolTip1.SetToolTip(this.infoLocation, "The deployment location is used to calculate sunrise and sunset times.");
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::GalveRen.Properties.Resources.info_21x20;
            this.pictureBox2.Location = new System.Drawing.Point(426, 582);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(6);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(21, 20);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 16;
            this.pictureBox2.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox2, "Hover over the moon or sun to see sunset and sunrise times.\r\nClick on a time perio" +
                    "d to edit.  The total time is shown below.");
            // 
            // lblScheduleHours
            // 
            this.lblScheduleHours.AutoSize = true;
            this.lblScheduleHours.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblScheduleHours.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblScheduleHours.Location = new System.Drawing.Point(423, 615);
            this.lblScheduleHours.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblScheduleHours.Name = "lblScheduleHours";
            this.lblScheduleHours.Size = new System.Drawing.Size(79, 18);
            this.lblScheduleHours.TabIndex = 11;
            this.lblScheduleHours.Text = "12 hours";
            // 
            // lblDeploymentPeriod
            // 
            this.lblDeploymentPeriod.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDeploymentPeriod.AutoSize = true;
            this.table.SetColumnSpan(this.lblDeploymentPeriod, 2);
            this.lblDeploymentPeriod.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblDeploymentPeriod.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblDeploymentPeriod.Location = new System.Drawing.Point(183, 1063);
            this.lblDeploymentPeriod.Name = "lblDeploymentPeriod";
            this.lblDeploymentPeriod.Size = new System.Drawing.Size(75, 18);
            this.lblDeploymentPeriod.TabIndex = 11;
            this.lblDeploymentPeriod.Text = "2 weeks";
            // 
            // themedLabel7
            // 
            this.themedLabel7.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.themedLabel7.AutoSize = true;
            this.themedLabel7.Font = new System.Drawing.Font("Verdana", 12F);
            this.themedLabel7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.themedLabel7.Location = new System.Drawing.Point(8, 1063);
            this.themedLabel7.Name = "themedLabel7";
            this.themedLabel7.Size = new System.Drawing.Size(163, 18);
            this.themedLabel7.TabIndex = 6;
            this.themedLabel7.Text = "Deployment Period";
            // 
            // lblTimezone
            // 
            this.lblTimezone.AutoSize = true;
            this.table.SetColumnSpan(this.lblTimezone, 3);
            this.lblTimezone.Font = new System.Drawing.Font("Verdana", 12F);
            this.lblTimezone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.lblTimezone.Location = new System.Drawing.Point(180, 807);
            this.lblTimezone.Margin = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.lblTimezone.MinimumSize = new System.Drawing.Size(0, 25);
            this.lblTimezone.Name = "lblTimezone";
            this.lblTimezone.Size = new System.Drawing.Size(29, 25);
            this.lblTimezone.TabIndex = 18;
            this.lblTimezone.Text = "TZ";
            this.lblTimezone.Visible = false;
            // 
            // btnFindTimezone
            // 
            this.btnFindTimezone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(83)))), ((int)(((byte)(86)))), ((int)(((byte)(90)))));
            this.table.SetColumnSpan(this.btnFindTimezone, 2);
            this.btnFindTimezone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindTimezone.Font = new System.Drawing.Font("Verdana", 10F);
            this.btnFindTimezone.ForeColor = System.Drawing.Color.White;
            this.btnFindTimezone.Location = new System.Drawing.Point(180, 834);
            this.btnFindTimezone.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.btnFindTimezone.Name = "btnFindTimezone";
            this.btnFindTimezone.Size = new System.Drawing.Size(240, 27);
            this.btnFindTimezone.TabIndex = 7;
            this.btnFindTimezone.Text = "Find Timezone";
            this.btnFindTimezone.UseVisualStyleBackColor = false;
            this.btnFindTimezone.Visible = false;
            this.btnFindTimezone.Click += new System.EventHandler(this.btnLocation_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ucScheduleBattery
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.table);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ucScheduleBattery";
            this.Size = new System.Drawing.Size(600, 1100);
            this.table.ResumeLayout(false);
            this.table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackNightHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackRecordRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackDataVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoBatteryCapacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoRecordingTimes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.TableLayoutPanel table;
        private ThemedButton btnModeContinuous;
        private ThemedButton btnModeNight;
        private ThemedButton btnModeSchedule;
        private ThemedLabel themedLabel5;
        private ThemedButton btnSaveSchedule;
        private ThemedButton btnBattLi3v6;
        private ThemedButton btnBattNiMh;
        private ThemedButton btnBattAlkaline;
        private ThemedLabel themedLabel4;
        private ThemedLabel lblRecordTimes;
        private System.Windows.Forms.DateTimePicker dateFrom;
        private System.Windows.Forms.DateTimePicker dateTo;
        private ThemedRadio radRecordRate;
        private ThemedRadio radDeployPeriod;
        private System.Windows.Forms.TrackBar trackRecordRate;
        private ThemedLabel lblRecordingRate;
        private ThemedLabel lblDeploymentPeriod;
        private ThemedLabel lblBattEst;
        private ThemedLabel lblBatteryEstimate;
        private ThemedButton btnBattCZn;
        private ThemedButton btnBatt12vSLA;
        private ThemedButton btnBattLi1v5;
        private ThemedLabel themedLabel1;
        private ThemedTextBox txtBatteryCapacity;
        private ThemedLabel themedLabel2;
        private ThemedLabel lblNightHoursTitle;
        private System.Windows.Forms.TrackBar trackNightHours;
        private ThemedLabel lblNightHours;
        private ThemedLabel themedLabel3;
        private System.Windows.Forms.TrackBar trackDataVolume;
        private ThemedLabel lblDataVolume;
        private ucRecordTimes ucRecordTimes1;
        private ThemedLabel lblTimeEdit;
        private System.Windows.Forms.MaskedTextBox txtTimeEdit;
        private ThemedButton btnTimesRelative;
        private ThemedButton btnTimesFixed;
        private ThemedLabel lblLocation;
        private ThemedButton btnLocation;
        private ThemedLabel lblScheduleHours;
        private System.Windows.Forms.PictureBox infoBatteryCapacity;
        private System.Windows.Forms.PictureBox infoRecordingTimes;

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox infoLocation;
        private ThemedLabel themedLabel6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ThemedTextBox txtTimezone;
        private ThemedLabel lblTimezone;
        private System.Windows.Forms.PictureBox pictureBox2;
        private ThemedLabel themedLabel7;
        private ThemedButton btnFindTimezone;
    }
}
