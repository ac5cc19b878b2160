using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Shell.NET.Core.Engines;
using LR.App;
using LR.Shared;
using LR.Windows.Forms;
using LR.Windows.Forms.Specialized;
using Shell.NET.WhereW;

namespace Shell.NET.TouchW
{
    internal class NamespaceDoc
    {
    }

    /// <summary>
    /// Application for touching files.
    /// </summary>
    public class App : CmdLineApp
    {
        [STAThread]
        static void Main(string[] args) {
            App app = new App();
            MsgBox.MSGBOX_TITLE = app.APP_NAME;
            app.Enter(args);
        }

        protected App() : base(false) {
        }

        protected override int Main() {
            Application.Run(new AppForm(this.m_config, this));
            return 0;
        }
    }

    /// <summary>
    /// The main GUI form.
    /// </summary>
    public class AppForm : Shell.NET.WhereW.AppForm
    {
        private System.Windows.Forms.DateTimePicker m_date;
        private System.Windows.Forms.DateTimePicker m_time;
        private ActionButton cmdToday;
        private ActionButton cmdYesterday;
        private ActionButton cmdTomorrow;
        private ActionButton cmdMidnight;
        private System.Windows.Forms.Label m_lblTime;
        private System.Windows.Forms.Label m_lblDay;
        private ActionButton cmdNow;

        public AppForm() : this(null, null) {
        }

        public AppForm(AppConfig config, CmdLineApp app) : base(config, app) {
            InitializeComponent();

            this.Name = "Shell.NET.TouchW.AppForm";

            // Starts the date picker on today; the handler ignores its arguments, so null is
            // passed.
            cmdToday_Click(null, null);
        }

        protected override void Scan() {
            TouchEngine engine = new TouchEngine();

            this.m_engine = engine;
            this.SetupEngine();

            engine.OnFileCreated += new Shell.NET.Core.Engines.TouchEngine.FileCreated(OnFileCreated);
            engine.OnFileTouched += new Shell.NET.Core.Engines.TouchEngine.FileTouched(OnFileTouched);

            this.m_listResults.ShowFilename = true;
            this.m_listResults.BaseDirectory = this.m_baseDirectory.Text;
            // Clears earlier results before DoTouch starts raising the events subscribed above.
            this.m_listResults.Clear();
            
            engine.Includes.Add(this.m_txtInclude.Text);
            engine.Excludes.Add(this.m_txtExclude.Text);
            engine.BaseDirectory = this.m_baseDirectory.Text;

            // The reference time must be set before DoTouch, which applies it to every matched or
            // created file.
            engine.OptRefdate = this.SelectedDateTime();

            engine.DoTouch();
        }

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppForm));
            this.m_lblDay = new System.Windows.Forms.Label();
            this.m_date = new System.Windows.Forms.DateTimePicker();
            this.m_lblTime = new System.Windows.Forms.Label();
            this.m_time = new System.Windows.Forms.DateTimePicker();
            this.cmdToday = new LR.Windows.Forms.Specialized.ActionButton();
            this.cmdYesterday = new LR.Windows.Forms.Specialized.ActionButton();
            this.cmdTomorrow = new LR.Windows.Forms.Specialized.ActionButton();
            this.cmdMidnight = new LR.Windows.Forms.Specialized.ActionButton();
            this.cmdNow = new LR.Windows.Forms.Specialized.ActionButton();
            this.m_tabHeader.SuspendLayout();
            this.m_tabMain.SuspendLayout();
            this.m_tabOptions.SuspendLayout();
            this.m_pnlOptionsFooter.SuspendLayout();
            this.m_pnlMainFooter.SuspendLayout();
            this.m_pnlStartStop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_baseDirectory
            // 
            this.m_baseDirectory.Name = "m_baseDirectory";
            this.m_baseDirectory.Size = new System.Drawing.Size(488, 21);
            this.m_baseDirectory.TabIndex = 16;
            this.m_baseDirectory.Tooltip = "Enter or drag and drop a directory, or use the selection button.";
            // 
            // m_txtInclude
            // 
            this.m_txtInclude.Name = "m_txtInclude";
            this.m_txtInclude.Size = new System.Drawing.Size(488, 21);
            this.m_txtInclude.TabIndex = 8;
            this.m_txtInclude.Tooltip = "Enter or drag and drop a filename, or use the selection button. Use the ; or | ch" +
                "aracters to indicate multiple patterns.";
            // 
            // m_txtExclude
            // 
            this.m_txtExclude.Name = "m_txtExclude";
            this.m_txtExclude.Size = new System.Drawing.Size(488, 21);
            this.m_txtExclude.TabIndex = 12;
            this.m_txtExclude.Tooltip = "Enter or drag and drop a filename, or use the selection button. Use the ; or | ch" +
                "aracters to indicate multiple patterns.";
            // 
            // m_listResults
            // 
            this.m_listResults.Name = "m_listResults";
            this.m_listResults.Size = new System.Drawing.Size(632, 226);
            this.m_listResults.TabIndex = 21;
            // 
            // m_tabHeader
            // 
            this.m_tabHeader.Name = "m_tabHeader";
            this.m_tabHeader.Size = new System.Drawing.Size(632, 192);
            // 
            // m_tabMain
            // 
            this.m_tabMain.Name = "m_tabMain";
            this.m_tabMain.Size = new System.Drawing.Size(624, 160);
            this.m_tabMain.TabIndex = 6;
            this.m_tabMain.Text = "Main";
            // 
            // m_tabOptions
            // 
            this.m_tabOptions.Controls.Add(this.cmdNow);
            this.m_tabOptions.Controls.Add(this.cmdMidnight);
            this.m_tabOptions.Controls.Add(this.cmdTomorrow);
            this.m_tabOptions.Controls.Add(this.cmdYesterday);
            this.m_tabOptions.Controls.Add(this.cmdToday);
            this.m_tabOptions.Controls.Add(this.m_time);
            this.m_tabOptions.Controls.Add(this.m_lblTime);
            this.m_tabOptions.Controls.Add(this.m_date);
            this.m_tabOptions.Controls.Add(this.m_lblDay);
            this.m_tabOptions.Name = "m_tabOptions";
            this.m_tabOptions.Controls.SetChildIndex(this.m_pnlOptionsFooter, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.m_lblDay, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.m_date, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.m_lblTime, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.m_time, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.cmdToday, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.cmdYesterday, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.cmdTomorrow, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.cmdMidnight, 0);
            this.m_tabOptions.Controls.SetChildIndex(this.cmdNow, 0);
            this.m_lblCurrentFile.Name = "m_lblCurrentFile";
            this.m_lblCurrentFile.Size = new System.Drawing.Size(603, 28);
            this.m_lblCurrentFile.TabIndex = 29;
            // 
            // m_pnlOptionsFooter
            // 
            this.m_pnlOptionsFooter.Name = "m_pnlOptionsFooter";
            // 
            // m_pnlMainFooter
            // 
            this.m_pnlMainFooter.Name = "m_pnlMainFooter";
            this.m_pnlMainFooter.Size = new System.Drawing.Size(624, 56);
            this.m_pnlMainFooter.TabIndex = 20;
            // 
            // m_pnlStartStop
            // 
            this.m_pnlStartStop.Location = new System.Drawing.Point(416, 0);
            this.m_pnlStartStop.Name = "m_pnlStartStop";
            this.m_pnlStartStop.TabIndex = 21;
            // 
            // m_btnStop
            // 
            this.m_btnStop.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_btnStop.Location = new System.Drawing.Point(8, 8);
            this.m_btnStop.Name = "m_btnStop";
            this.m_btnStop.Size = new System.Drawing.Size(184, 40);
            this.m_btnStop.TabIndex = 19;
            // 
            // m_btnSearch
            // 
            this.m_btnSearch.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_btnSearch.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.m_btnSearch.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.m_btnSearch.HoverForeColor = System.Drawing.Color.White;
            this.m_btnSearch.Icon = ((System.Drawing.Icon)(resources.GetObject("m_btnSearch.Icon")));
            this.m_btnSearch.Image = null;
            this.m_btnSearch.Location = new System.Drawing.Point(8, 8);
            this.m_btnSearch.Name = "m_btnSearch";
            this.m_btnSearch.NormalBackColor = System.Drawing.Color.Transparent;
            this.m_btnSearch.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.m_btnSearch.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.m_btnSearch.Size = new System.Drawing.Size(184, 40);
            this.m_btnSearch.TabIndex = 20;
            this.m_btnSearch.Text = "Search";
            // 
            // m_selnCulture
            // 
            this.m_selnCulture.AutoSet = true;
            this.m_selnCulture.BackColor = System.Drawing.Color.Transparent;
            this.m_selnCulture.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_selnCulture.Location = new System.Drawing.Point(512, 0);
            this.m_selnCulture.Name = "m_selnCulture";
            this.m_selnCulture.Size = new System.Drawing.Size(120, 40);
            this.m_selnCulture.TabIndex = 2;
            // 
            // m_lblDay
            // 
            this.m_lblDay.BackColor = System.Drawing.Color.Transparent;
            this.m_lblDay.Location = new System.Drawing.Point(8, 10);
            this.m_lblDay.Name = "m_lblDay";
            this.m_lblDay.Size = new System.Drawing.Size(72, 16);
            this.m_lblDay.TabIndex = 0;
            this.m_lblDay.Text = "Date:";
            // 
            // m_date
            // 
            this.m_date.Location = new System.Drawing.Point(88, 8);
            this.m_date.Name = "m_date";
            this.m_date.ShowUpDown = true;
            this.m_date.TabIndex = 0;
            // 
            // m_lblTime
            // 
            this.m_lblTime.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTime.Location = new System.Drawing.Point(8, 44);
            this.m_lblTime.Name = "m_lblTime";
            this.m_lblTime.Size = new System.Drawing.Size(72, 16);
            this.m_lblTime.TabIndex = 1;
            this.m_lblTime.Text = "Time:";
            // 
            // m_time
            // 
            this.m_time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.m_time.Location = new System.Drawing.Point(88, 42);
            this.m_time.Name = "m_time";
            this.m_time.ShowUpDown = true;
            this.m_time.TabIndex = 2;
            // 
            // cmdToday
            // 
            this.cmdToday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdToday.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdToday.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.cmdToday.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.cmdToday.HoverForeColor = System.Drawing.Color.White;
            this.cmdToday.Icon = ((System.Drawing.Icon)(resources.GetObject("cmdToday.Icon")));
            this.cmdToday.Image = null;
            this.cmdToday.Location = new System.Drawing.Point(128, 112);
            this.cmdToday.Name = "cmdToday";
            this.cmdToday.NormalBackColor = System.Drawing.Color.Transparent;
            this.cmdToday.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.cmdToday.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.cmdToday.Size = new System.Drawing.Size(112, 24);
            this.cmdToday.TabIndex = 3;
            this.cmdToday.Text = "Today";
            this.cmdToday.Click += new System.EventHandler(this.cmdToday_Click);
            // 
            // cmdYesterday
            // 
            this.cmdYesterday.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdYesterday.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdYesterday.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.cmdYesterday.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.cmdYesterday.HoverForeColor = System.Drawing.Color.White;
            this.cmdYesterday.Icon = ((System.Drawing.Icon)(resources.GetObject("cmdYesterday.Icon")));
            this.cmdYesterday.Image = null;
            this.cmdYesterday.Location = new System.Drawing.Point(8, 112);
            this.cmdYesterday.Name = "cmdYesterday";
            this.cmdYesterday.NormalBackColor = System.Drawing.Color.Transparent;
            this.cmdYesterday.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.cmdYesterday.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.cmdYesterday.Size = new System.Drawing.Size(112, 24);
            this.cmdYesterday.TabIndex = 4;
            this.cmdYesterday.Text = "Yesterday";
            this.cmdYesterday.Click += new System.EventHandler(this.cmdYesterday_Click);
            // 
            // cmdTomorrow
            // 
            this.cmdTomorrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdTomorrow.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdTomorrow.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.cmdTomorrow.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.cmdTomorrow.HoverForeColor = System.Drawing.Color.White;
            this.cmdTomorrow.Icon = ((System.Drawing.Icon)(resources.GetObject("cmdTomorrow.Icon")));
            this.cmdTomorrow.Image = null;
            this.cmdTomorrow.Location = new System.Drawing.Point(248, 112);
            this.cmdTomorrow.Name = "cmdTomorrow";
            this.cmdTomorrow.NormalBackColor = System.Drawing.Color.Transparent;
            this.cmdTomorrow.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.cmdTomorrow.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.cmdTomorrow.Size = new System.Drawing.Size(112, 24);
            this.cmdTomorrow.TabIndex = 5;
            this.cmdTomorrow.Text = "Tomorrow";
            this.cmdTomorrow.Click += new System.EventHandler(this.cmdTomorrow_Click);
            // 
            // cmdMidnight
            // 
            this.cmdMidnight.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdMidnight.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.cmdMidnight.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.cmdMidnight.HoverForeColor = System.Drawing.Color.White;
            this.cmdMidnight.Icon = ((System.Drawing.Icon)(resources.GetObject("cmdMidnight.Icon")));
            this.cmdMidnight.Image = null;
            this.cmdMidnight.Location = new System.Drawing.Point(416, 40);
            this.cmdMidnight.Name = "cmdMidnight";
            this.cmdMidnight.NormalBackColor = System.Drawing.Color.Transparent;
            this.cmdMidnight.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.cmdMidnight.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.cmdMidnight.Size = new System.Drawing.Size(112, 24);
            this.cmdMidnight.TabIndex = 6;
            this.cmdMidnight.Text = "Midnight";
            this.cmdMidnight.Click += new System.EventHandler(this.cmdMidnight_Click);
            // 
            // cmdNow
            // 
            this.cmdNow.DialogResult = System.Windows.Forms.DialogResult.None;
            this.cmdNow.HoverBackColor = System.Drawing.Color.SlateBlue;
            this.cmdNow.HoverBorderColor = System.Drawing.Color.SlateBlue;
            this.cmdNow.HoverForeColor = System.Drawing.Color.White;
            this.cmdNow.Icon = ((System.Drawing.Icon)(resources.GetObject("cmdNow.Icon")));
            this.cmdNow.Image = null;
            this.cmdNow.Location = new System.Drawing.Point(296, 40);
            this.cmdNow.Name = "cmdNow";
            this.cmdNow.NormalBackColor = System.Drawing.Color.Transparent;
            this.cmdNow.NormalBorderColor = System.Drawing.Color.DarkBlue;
            this.cmdNow.NormalForeColor = System.Drawing.Color.DarkBlue;
            this.cmdNow.Size = new System.Drawing.Size(112, 24);
            this.cmdNow.TabIndex = 7;
            this.cmdNow.Text = "Now";
            this.cmdNow.Click += new System.EventHandler(this.cmdNow_Click);
            // 
            // AppForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AppForm";
            this.Text = "Shell.NET - Touch";
            this.m_tabHeader.ResumeLayout(false);
            this.m_tabMain.ResumeLayout(false);
            this.m_tabOptions.ResumeLayout(false);
            this.m_pnlOptionsFooter.ResumeLayout(false);
            this.m_pnlMainFooter.ResumeLayout(false);
            this.m_pnlStartStop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void OnFileCreated(string fname) {
            m_listResults.AddLine(fname, Localizer.GetString("msgCreated"), fname);
        }

        private void OnFileTouched(string fname, DateTime from, DateTime to) {
            string fmt = Localizer.GetString("fmtDateTime");
            this.m_listResults.AddLineFilename(fname);
            // The placeholders are swapped on purpose: {1} is the new time and {0} the old, so the
            // new time is shown first.
            m_listResults.AddLine(fname, "{1:" + fmt + "} \t {0:" + fmt + "}",
                from, to);
        }

        private DateTime SelectedDateTime() {
            DateTime sd = this.m_date.Value;
            DateTime st = this.m_time.Value;
            // Takes the calendar day from m_date and the time of day from m_time. Milliseconds are
            // dropped, so a picked time of 14:30:05.750 gives 14:30:05. The result has
            // DateTimeKind.Unspecified.
            return new DateTime(sd.Year, sd.Month, sd.Day, st.Hour, st.Minute, st.Second);
        }

        private void cmdYesterday_Click(object sender, System.EventArgs e) {
            m_date.Value = DateTime.Today.AddDays(-1);
        }

        private void cmdToday_Click(object sender, System.EventArgs e) {
            m_date.Value = DateTime.Today;
        }

        private void cmdTomorrow_Click(object sender, System.EventArgs e) {
            m_date.Value = DateTime.Today.AddDays(1);
        }

        private void cmdMidnight_Click(object sender, System.EventArgs e) {
            // Only the time of day is read from m_time by SelectedDateTime, so the date part of
            // this value has no effect; only the 00:00:00 matters.
            m_time.Value = new DateTime(1966,6,15,0,0,0);
        }

        private void cmdNow_Click(object sender, System.EventArgs e) {
            // As with Midnight, only the hour, minute and second of Now are used.
            m_time.Value = System.DateTime.Now;
        }
    }
}
