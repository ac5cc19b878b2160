// Stand-in for the maker's LR.Windows.Forms library: MsgBox, ResultsList, PathTextBox and
// CultureSelector, with only what TouchW uses.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LR.Windows.Forms
{
    /// <summary>
    /// Message boxes under the application's title.
    /// </summary>
    public class MsgBox
    {
        public static string MSGBOX_TITLE = "";

        public static void Error(string text) {
            MessageBox.Show(text, MSGBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// A list of results: a line for each file, relative to BaseDirectory, with indented lines
    /// under it.
    /// </summary>
    public class ResultsList : ListBox
    {
        public bool ShowFilename { get; set; }

        public string BaseDirectory { get; set; }

        public void Clear() {
            this.Items.Clear();
        }

        public void AddLineFilename(string fname) {
            string dir = Path.GetFullPath(this.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (this.ShowFilename) {
                this.Items.Add(fname.StartsWith(dir) ? fname.Substring(dir.Length) : fname);
            }
        }

        public void AddLine(string fname, string fmt, params object[] args) {
            this.Items.Add("    " + String.Format(fmt, args));
        }
    }

    /// <summary>
    /// A text box for a path, with its selection button, that takes a dropped file or directory or
    /// one chosen with the button: the full path of a folder when SelectFolder is set, else the
    /// file's name.
    /// </summary>
    public class PathTextBox : UserControl
    {
        private TextBox m_txtPath = new TextBox();
        private Button m_btnSelect = new Button();
        private ToolTip m_tooltip = new ToolTip();

        public PathTextBox() {
            this.m_txtPath.AllowDrop = true;
            this.m_txtPath.Dock = DockStyle.Fill;
            this.m_txtPath.DragEnter += new DragEventHandler(this.m_txtPath_DragEnter);
            this.m_txtPath.DragDrop += new DragEventHandler(this.m_txtPath_DragDrop);
            this.m_btnSelect.Dock = DockStyle.Right;
            this.m_btnSelect.Text = "...";
            this.m_btnSelect.Font = new System.Drawing.Font(this.Font.FontFamily, 6);
            this.m_btnSelect.Width = 24;
            this.m_btnSelect.Click += new EventHandler(this.m_btnSelect_Click);
            this.m_tooltip.ShowAlways = true;
            this.Controls.Add(this.m_txtPath);
            this.Controls.Add(this.m_btnSelect);
        }

        public bool SelectFolder { get; set; }

        public override string Text {
            get { return this.m_txtPath.Text; }
            set { this.m_txtPath.Text = value; }
        }

        public string Tooltip {
            get { return this.m_tooltip.GetToolTip(this.m_txtPath); }
            set {
                this.m_tooltip.SetToolTip(this.m_txtPath, value);
                this.m_tooltip.SetToolTip(this.m_btnSelect, value);
            }
        }

        private void SetPath(string path) {
            this.Text = this.SelectFolder ? Path.GetFullPath(path) : Path.GetFileName(path);
        }

        private void m_btnSelect_Click(object sender, EventArgs e) {
            if (this.SelectFolder) {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.SelectedPath = this.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    this.SetPath(dlg.SelectedPath);
                }
            } else {
                OpenFileDialog dlg = new OpenFileDialog();
                if (dlg.ShowDialog(this) == DialogResult.OK) {
                    this.SetPath(dlg.FileName);
                }
            }
        }

        private void m_txtPath_DragEnter(object sender, DragEventArgs e) {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void m_txtPath_DragDrop(object sender, DragEventArgs e) {
            string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (paths != null && paths.Length > 0) {
                this.SetPath(paths[0]);
            }
        }
    }

    /// <summary>
    /// A list of the specific cultures, on the current one; with AutoSet, the chosen one becomes
    /// the current thread's culture and UI culture.
    /// </summary>
    public class CultureSelector : UserControl
    {
        private ComboBox m_cboCulture = new ComboBox();

        public CultureSelector() {
            this.m_cboCulture.Dock = DockStyle.Top;
            this.m_cboCulture.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cboCulture.Sorted = true;
            this.m_cboCulture.Items.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures));
            this.m_cboCulture.SelectedItem = CultureInfo.CurrentCulture;
            this.m_cboCulture.SelectedIndexChanged += new EventHandler(this.m_cboCulture_SelectedIndexChanged);
            this.Controls.Add(this.m_cboCulture);
        }

        public bool AutoSet { get; set; }

        private void m_cboCulture_SelectedIndexChanged(object sender, EventArgs e) {
            CultureInfo culture = (CultureInfo)this.m_cboCulture.SelectedItem;
            if (this.AutoSet && culture != null) {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
