using System;
using System.IO;
using Shell.NET.Core.Engines;
using Xunit;

public class EngineTests : IDisposable
{
    private string m_dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public EngineTests() {
        Directory.CreateDirectory(this.m_dir);
    }

    public void Dispose() {
        Directory.Delete(this.m_dir, true);
    }

    /// <summary>
    /// Rows: includes ignore case; "?" matches one character; includes split on ";" and "|",
    /// skipping empty and blank entries; excludes ignore case; "*.txt" does not match "a.txt.bak".
    /// </summary>
    [Theory]
    [InlineData("*.TXT", "", "a.txt", true)]
    [InlineData("?.txt", "", "ab.txt", false)]
    [InlineData("x.dat;;*.log| ", "", "b.log", true)]
    [InlineData("*.txt", "B*", "b.txt", false)]
    [InlineData("*.txt", "", "a.txt.bak", false)]
    public void PatternRules(string include, string exclude, string name, bool touched) {
        File.WriteAllText(Path.Combine(this.m_dir, name), "");
        TouchEngine engine = new TouchEngine();
        engine.Includes.Add(include);
        engine.Excludes.Add(exclude);
        engine.BaseDirectory = this.m_dir;
        int count = 0;
        engine.OnFileTouched += delegate { count++; };
        engine.DoTouch();
        Assert.Equal(touched ? 1 : 0, count);
    }

    [Theory]
    [InlineData("missing")]
    [InlineData("")]
    public void MissingBaseDirectoryIsAnErrorThatNamesIt(string dir) {
        TouchEngine engine = new TouchEngine();
        engine.Includes.Add("new.txt");
        // The empty name is not combined, since Path.Combine would give the existing m_dir.
        engine.BaseDirectory = dir.Length > 0 ? Path.Combine(this.m_dir, dir) : dir;
        Exception e = Assert.Throws<DirectoryNotFoundException>(() => engine.DoTouch());
        Assert.Contains("'" + engine.BaseDirectory + "'", e.Message);
        // Nothing is created, not even the included file.
        Assert.Empty(Directory.GetFileSystemEntries(this.m_dir));
    }
}
