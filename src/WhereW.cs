using System;
using System.Drawing;
using System.Windows.Forms;
using Shell.NET.Core.Engines;
using LR.App;
using LR.Windows.Forms;
using LR.Windows.Forms.Specialized;

namespace Shell.NET.WhereW
{
    /// <summary>
    /// The base of the search windows: the fields of a file search, the Search and Stop buttons
    /// and the results list. A derived form runs its engine in Scan().
    /// </summary>
    public abstract class AppForm : System.Windows.Forms.Form
    {
        protected TabControl m_tabHeader;
        protected TabPage m_tabMain;
        protected TabPage m_tabOptions;
        protected Panel m_pnlMainFooter;
        protected Panel m_pnlOptionsFooter;
        protected Panel m_pnlStartStop;
        protected Label m_lblCurrentFile;
        protected PathTextBox m_baseDirectory;
        protected PathTextBox m_txtInclude;
        protected PathTextBox m_txtExclude;
        protected ResultsList m_listResults;
        protected ActionButton m_btnSearch;
        protected ActionButton m_btnStop;
        protected CultureSelector m_selnCulture;
        protected WhereEngine m_engine;
        private Label m_lblInclude;
        private Label m_lblExclude;
        private Label m_lblBaseDirectory;

        protected AppForm(AppConfig config, CmdLineApp app) {
            InitializeComponent();

            // The command line gives the directory, the include and the exclude, in that order.
            PathTextBox[] fields = { this.m_baseDirectory, this.m_txtInclude, this.m_txtExclude };
            // A null config, or fewer than three arguments, leaves the remaining fields as the
            // designer set them; any argument past the third is ignored.
            for (int i = 0; config != null && i < config.Args.Length && i < fields.Length; i++) {
                fields[i].Text = config.Args[i];
            }
        }

        protected abstract void Scan();

        /// <summary>
        /// Call only after m_engine is assigned, and only once per engine: each call adds another
        /// handler.
        /// </summary>
        protected void SetupEngine() {
            this.m_engine.OnFileScanned += new WhereEngine.FileScanned(this.OnFileScanned);
        }

        /// <summary>
        /// Docking is laid out from the last-added control back, so the header takes the top, the
        /// label the bottom, and the list, added first, fills the rest.
        /// </summary>
        private void InitializeComponent() {
            this.m_tabHeader = new TabControl();
            this.m_tabMain = new TabPage();
            this.m_tabOptions = new TabPage();
            this.m_pnlMainFooter = new Panel();
            this.m_pnlOptionsFooter = new Panel();
            this.m_pnlStartStop = new Panel();
            this.m_lblCurrentFile = new Label();
            this.m_lblInclude = new Label();
            this.m_lblExclude = new Label();
            this.m_lblBaseDirectory = new Label();
            this.m_baseDirectory = new PathTextBox();
            this.m_txtInclude = new PathTextBox();
            this.m_txtExclude = new PathTextBox();
            this.m_listResults = new ResultsList();
            this.m_btnSearch = new ActionButton();
            this.m_btnStop = new ActionButton();
            this.m_selnCulture = new CultureSelector();
            this.m_tabHeader.SuspendLayout();
            this.m_tabMain.SuspendLayout();
            this.m_tabOptions.SuspendLayout();
            this.m_pnlOptionsFooter.SuspendLayout();
            this.m_pnlMainFooter.SuspendLayout();
            this.m_pnlStartStop.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabHeader
            // 
            this.m_tabHeader.Controls.Add(this.m_tabMain);
            this.m_tabHeader.Controls.Add(this.m_tabOptions);
            this.m_tabHeader.Dock = DockStyle.Top;
            this.m_tabHeader.Size = new Size(632, 192);
            this.m_tabHeader.TabIndex = 0;
            // 
            // m_tabMain
            // 
            this.m_tabMain.Controls.Add(this.m_lblInclude);
            this.m_tabMain.Controls.Add(this.m_txtInclude);
            this.m_tabMain.Controls.Add(this.m_lblExclude);
            this.m_tabMain.Controls.Add(this.m_txtExclude);
            this.m_tabMain.Controls.Add(this.m_lblBaseDirectory);
            this.m_tabMain.Controls.Add(this.m_baseDirectory);
            this.m_tabMain.Controls.Add(this.m_pnlMainFooter);
            this.m_tabMain.Text = "Main";
            // 
            // m_lblInclude
            // 
            this.m_lblInclude.Location = new Point(8, 10);
            this.m_lblInclude.Size = new Size(112, 16);
            this.m_lblInclude.Text = "Include:";
            // 
            // m_txtInclude
            // 
            this.m_txtInclude.Location = new Point(128, 8);
            // 
            // m_lblExclude
            // 
            this.m_lblExclude.Location = new Point(8, 42);
            this.m_lblExclude.Size = new Size(112, 16);
            this.m_lblExclude.Text = "Exclude:";
            // 
            // m_txtExclude
            // 
            this.m_txtExclude.Location = new Point(128, 40);
            // 
            // m_lblBaseDirectory
            // 
            this.m_lblBaseDirectory.Location = new Point(8, 74);
            this.m_lblBaseDirectory.Size = new Size(112, 16);
            this.m_lblBaseDirectory.Text = "Base directory:";
            // 
            // m_baseDirectory
            // 
            this.m_baseDirectory.Location = new Point(128, 72);
            this.m_baseDirectory.SelectFolder = true;
            // 
            // m_pnlMainFooter
            // 
            this.m_pnlMainFooter.Controls.Add(this.m_pnlStartStop);
            this.m_pnlMainFooter.Dock = DockStyle.Bottom;
            // 
            // m_pnlStartStop
            // 
            this.m_pnlStartStop.Controls.Add(this.m_btnSearch);
            this.m_pnlStartStop.Controls.Add(this.m_btnStop);
            this.m_pnlStartStop.Size = new Size(200, 56);
            // 
            // m_btnSearch
            // 
            this.m_btnSearch.Click += new EventHandler(this.m_btnSearch_Click);
            // 
            // m_btnStop
            // 
            this.m_btnStop.Text = "Stop";
            this.m_btnStop.Visible = false;
            this.m_btnStop.Click += new EventHandler(this.m_btnStop_Click);
            // 
            // m_tabOptions
            // 
            this.m_tabOptions.Controls.Add(this.m_pnlOptionsFooter);
            this.m_tabOptions.Size = new Size(624, 160);
            this.m_tabOptions.Text = "Options";
            // 
            // m_pnlOptionsFooter
            // 
            this.m_pnlOptionsFooter.Controls.Add(this.m_selnCulture);
            this.m_pnlOptionsFooter.Dock = DockStyle.Bottom;
            this.m_pnlOptionsFooter.Size = new Size(624, 40);
            // 
            // m_listResults
            // 
            this.m_listResults.Dock = DockStyle.Fill;
            // 
            // m_lblCurrentFile
            // 
            this.m_lblCurrentFile.Dock = DockStyle.Bottom;
            // 
            // AppForm
            // 
            this.Controls.Add(this.m_listResults);
            this.Controls.Add(this.m_lblCurrentFile);
            this.Controls.Add(this.m_tabHeader);
            this.m_tabHeader.ResumeLayout(false);
            this.m_tabMain.ResumeLayout(false);
            this.m_tabOptions.ResumeLayout(false);
            this.m_pnlOptionsFooter.ResumeLayout(false);
            this.m_pnlMainFooter.ResumeLayout(false);
            this.m_pnlStartStop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void OnFileScanned(string fname) {
            this.m_lblCurrentFile.Text = fname;
            // Lets the window handle input while the engine runs, so that Stop can be pressed.
            Application.DoEvents();
        }

        /// <summary>
        /// The finally brings Search back whether Scan returns, is stopped or throws; a thrown
        /// error ends as a message box and is not rethrown.
        /// </summary>
        private void m_btnSearch_Click(object sender, EventArgs e) {
            this.m_btnSearch.Visible = false;
            this.m_btnStop.Visible = true;
            try {
                this.Scan();
            } catch (Exception ex) {
                MsgBox.Error(ex.Message);
            } finally {
                this.m_btnStop.Visible = false;
                this.m_btnSearch.Visible = true;
            }
        }

        private void m_btnStop_Click(object sender, EventArgs e) {
            this.m_engine.Stop();
        }
    }
}
