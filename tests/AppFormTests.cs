using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LR.App;
using Shell.NET.TouchW;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// These tests share Application.OpenForms and the thread culture, so test parallelization is
/// turned off for the assembly.
/// </summary>
public class AppFormTests : IDisposable
{
    /// <summary>
    /// The tests never set this time, so a file still at OLD was not touched.
    /// </summary>
    private static readonly DateTime OLD = new DateTime(2001, 2, 3, 4, 5, 6);
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own empty temp folder, which
    /// Dispose deletes recursively.
    /// </summary>
    private string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public AppFormTests() {
        Directory.CreateDirectory(Path.Combine(this.m_dir, "sub"));
    }

    public void Dispose() {
        Directory.Delete(this.m_dir, true);
    }

    // Opens the main window as App.Main does, on the given command line.
    private static AppForm Open(params string[] args) {
        // Passing true lets Activator use a non-public constructor.
        CmdLineApp app = (CmdLineApp)Activator.CreateInstance(typeof(App), true);
        // AMissingDirectoryShowsAnErrorAndTouchesNothing expects this title on the error box.
        LR.Windows.Forms.MsgBox.MSGBOX_TITLE = app.APP_NAME;
        AppForm form = new AppForm(new AppConfig(args), app);
        form.Show();
        return form;
    }

    /// <summary>
    /// Private fields of a base class are not found through a derived type, hence the climb; a name
    /// no type declares runs past object to a null type and throws NullReferenceException.
    /// </summary>
    private static T Get<T>(object obj, string name) {
        for (Type type = obj.GetType(); ; type = type.BaseType) {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (field != null) {
                return (T)field.GetValue(obj);
            }
        }
    }

    private static void Click(AppForm form, params string[] buttons) {
        foreach (string name in buttons) {
            // Turns to the button's tab first, as a user does: a hidden button takes no click.
            Button button = Get<Button>(form, name);
            Control page = button.Parent;
            while (!(page is TabPage)) {
                page = page.Parent;
            }
            Get<TabControl>(form, "m_tabHeader").SelectedTab = (TabPage)page;
            button.PerformClick();
        }
    }

    private static string[] Lines(AppForm form) {
        ListBox list = Get<ListBox>(form, "m_listResults");
        string[] lines = new string[list.Items.Count];
        // CopyTo into a string array throws unless every item is a string.
        list.Items.CopyTo(lines, 0);
        return lines;
    }

    private string Old(string name) {
        string fname = Path.Combine(this.m_dir, name);
        File.WriteAllText(fname, name);
        File.SetLastWriteTime(fname, OLD);
        return fname;
    }

    [Fact]
    public void StartsOnTodayWithTheOptionButtons() {
        using (AppForm form = Open()) {
            Assert.Equal(DateTime.Today, Get<DateTimePicker>(form, "m_date").Value.Date);
            foreach (string name in new string[] { "cmdToday", "cmdYesterday", "cmdTomorrow", "cmdMidnight", "cmdNow" }) {
                Assert.NotNull(Get<LR.Windows.Forms.Specialized.ActionButton>(form, name).Icon);
            }
        }
    }

    [Fact]
    public void TouchesMatchingFilesInSubfolders() {
        // B.LOG checks case-insensitive matching in a subfolder; c.dat is not included and
        // skip.txt is excluded.
        string a = Old("a.txt"), b = Old("sub/B.LOG"), c = Old("c.dat"), skip = Old("sub/skip.txt");
        using (AppForm form = Open(this.m_dir, "*.txt;*.log", "skip.*")) {
            Get<DateTimePicker>(form, "m_date").Value = new DateTime(2010, 5, 6);
            // Only the time of day is taken from this picker, and the 500 ms are dropped: the date
            // 2010-05-06 and the time 07:08:09 give the chosen time.
            Get<DateTimePicker>(form, "m_time").Value = new DateTime(2000, 1, 1, 7, 8, 9, 500);
            Click(form, "m_btnSearch");
            DateTime chosen = new DateTime(2010, 5, 6, 7, 8, 9);
            Assert.Equal(chosen, File.GetLastWriteTime(a));
            Assert.Equal(chosen, File.GetLastWriteTime(b));
            Assert.Equal(OLD, File.GetLastWriteTime(c));
            Assert.Equal(OLD, File.GetLastWriteTime(skip));
            Assert.Contains("a.txt", Lines(form));
            Assert.Contains(Path.Combine("sub", "B.LOG"), Lines(form));
            // The time line is four spaces, then the new and the old time in "G" format, joined by
            // a space, a tab and a space.
            Assert.Contains("    " + chosen.ToString("G") + " \t " + OLD.ToString("G"), Lines(form));
        }
    }

    [Fact]
    public void CreatesAMissingIncludedFile() {
        using (AppForm form = Open(this.m_dir, "new.txt")) {
            Click(form, "cmdYesterday", "cmdMidnight", "m_btnSearch");
            string fname = Path.Combine(this.m_dir, "new.txt");
            Assert.Equal(DateTime.Today.AddDays(-1), File.GetLastWriteTime(fname));
            // Yesterday and Midnight give yesterday at 00:00, and a missing include without
            // wildcards is created.
            Assert.Equal(new string[] { "    Created: " + fname }, Lines(form));
        }
    }

    [Fact]
    public void DateAndTimeButtonsPickTheTime() {
        using (AppForm form = Open()) {
            DateTimePicker date = Get<DateTimePicker>(form, "m_date"), time = Get<DateTimePicker>(form, "m_time");
            Click(form, "cmdTomorrow", "cmdMidnight");
            Assert.Equal(DateTime.Today.AddDays(1), date.Value.Date);
            Assert.Equal(TimeSpan.Zero, time.Value.TimeOfDay);
            Click(form, "cmdYesterday", "cmdNow");
            Assert.Equal(DateTime.Today.AddDays(-1), date.Value.Date);
            Assert.InRange(time.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            Click(form, "cmdToday");
            Assert.Equal(DateTime.Today, date.Value.Date);
        }
    }

    [Theory]
    [InlineData("missing")]
    [InlineData("")]
    public void AMissingDirectoryShowsAnErrorAndTouchesNothing(string dir) {
        string title = null;
        // A message box is modal, so the click does not return until the box is closed; this timer
        // ticks inside its loop, notes the title and closes it.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += delegate {
            // The copy lets forms close without changing the collection being enumerated.
            foreach (Form open in new System.Collections.ArrayList(Application.OpenForms)) {
                if (!(open is AppForm)) {
                    title = open.Text;
                    open.Close();
                }
            }
        };
        // The empty name is passed as is, because Path.Combine(m_dir, "") gives m_dir, which
        // exists.
        using (AppForm form = Open(dir.Length > 0 ? Path.Combine(this.m_dir, dir) : dir, "new.txt")) {
            timer.Start();
            Click(form, "m_btnSearch");
            timer.Stop();
            Assert.Equal("TouchW", title);
            Assert.False(File.Exists(Path.Combine(this.m_dir, "new.txt")));
            Assert.True(Get<Button>(form, "m_btnSearch").Visible);
        }
    }

    [Fact]
    public void StopEndsTheTouch() {
        string[] files = { Old("a.txt"), Old("b.txt"), Old("c.txt") };
        using (AppForm form = Open(this.m_dir, "*.txt;d.txt")) {
            // Presses Stop when the engine looks at the file after the first one touched.
            Get<Label>(form, "m_lblCurrentFile").TextChanged += delegate {
                if (Lines(form).Length > 0) {
                    Click(form, "m_btnStop");
                }
            };
            Click(form, "m_btnSearch");
            // Exactly one of the three files was touched, and Stop came before d.txt was created.
            Assert.Single(files, fname => File.GetLastWriteTime(fname) != OLD);
            Assert.False(File.Exists(Path.Combine(this.m_dir, "d.txt")));
        }
    }

    [Fact]
    public void TheChosenCultureFormatsTheTimes() {
        // The culture selector changes the thread's cultures; the finally restores them so later
        // tests format as before.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
        Old("a.txt");
        try {
            using (AppForm form = Open(this.m_dir, "a.txt")) {
                ComboBox cultures = (ComboBox)Get<Control>(form, "m_selnCulture").Controls[0];
                cultures.SelectedItem = new CultureInfo("de-DE");
                Click(form, "m_btnSearch");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.EndsWith(" \t 03.02.2001 04:05:06", Lines(form)[1]);
            }
        } finally {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }

    [Fact]
    public void PathFieldsTakeDroppedPaths() {
        using (AppForm form = Open()) {
            // Pairs of field name and dropped path; the base directory is dropped first because
            // the include field is then expected to hold the path relative to it.
            string[] drops = { "m_baseDirectory", Path.Combine(this.m_dir, "sub", ".."), "m_txtInclude", Path.Combine(this.m_dir, "sub") };
            for (int i = 0; i < drops.Length; i += 2) {
                TextBox text = Get<TextBox>(Get<Control>(form, drops[i]), "m_txtPath");
                DataObject data = new DataObject(DataFormats.FileDrop, new string[] { drops[i + 1] });
                // OnDragDrop is protected, so it is called through reflection to run the drop
                // handlers without a real drag.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(text,
                    new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
            }
            Assert.Equal(this.m_dir, Get<Control>(form, "m_baseDirectory").Text);
            Assert.Equal("sub", Get<Control>(form, "m_txtInclude").Text);
        }
    }

    [Fact]
    public void TheCommandLineFillsTheFields() {
        CmdLineApp app = (CmdLineApp)Activator.CreateInstance(typeof(App), true);
        string[] fields = null;
        // Enter runs its own message loop; once the window is idle this reads the fields and
        // closes it to end that loop.
        EventHandler idle = delegate {
            Form form = Application.OpenForms[0];
            fields = new string[] { Get<Control>(form, "m_baseDirectory").Text, Get<Control>(form, "m_txtInclude").Text, Get<Control>(form, "m_txtExclude").Text };
            form.Close();
        };
        Application.Idle += idle;
        Assert.Equal(0, app.Enter(new string[] { this.m_dir, "*.txt", "skip.txt" }));
        // The handler is removed so that it cannot close the windows of later tests.
        Application.Idle -= idle;
        Assert.Equal(new string[] { this.m_dir, "*.txt", "skip.txt" }, fields);
    }
}
