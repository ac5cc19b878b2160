using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;

namespace Shell.NET.Core.Engines
{
    /// <summary>
    /// Finds the files below BaseDirectory, subfolders too, whose names match an include and no
    /// exclude. An entry of Includes or Excludes may hold several patterns split by ; or |, with the
    /// wildcards * and ?; case is ignored.
    /// </summary>
    public class WhereEngine
    {
        public delegate void FileScanned(string fname);

        public event FileScanned OnFileScanned;

        protected bool m_stopped;

        public StringCollection Includes { get; } = new StringCollection();

        public StringCollection Excludes { get; } = new StringCollection();

        public string BaseDirectory { get; set; }

        public void Stop() {
            this.m_stopped = true;
        }

        protected static List<string> Patterns(StringCollection entries) {
            List<string> patterns = new List<string>();
            foreach (string entry in entries) {
                foreach (string pattern in entry.Split(';', '|')) {
                    if (pattern.Trim().Length > 0) {
                        patterns.Add(pattern.Trim());
                    }
                }
            }
            return patterns;
        }

        protected static bool Matches(List<string> patterns, string name) {
            foreach (string pattern in patterns) {
                string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                if (Regex.IsMatch(name, regex, RegexOptions.IgnoreCase)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The full paths of the matching files, until Stop is called.
        /// </summary>
        protected IEnumerable<string> Files() {
            if (!Directory.Exists(this.BaseDirectory)) {
                throw new DirectoryNotFoundException("Base directory not found: '" + this.BaseDirectory + "'");
            }
            List<string> includes = Patterns(this.Includes), excludes = Patterns(this.Excludes);
            foreach (string fname in Directory.GetFiles(Path.GetFullPath(this.BaseDirectory), "*", SearchOption.AllDirectories)) {
                if (this.OnFileScanned != null) {
                    this.OnFileScanned(fname);
                }
                if (this.m_stopped) {
                    yield break;
                }
                string name = Path.GetFileName(fname);
                if (Matches(includes, name) && !Matches(excludes, name)) {
                    yield return fname;
                }
            }
        }
    }

    /// <summary>
    /// Sets the last-write and last-access time of the files that WhereEngine finds to OptRefdate,
    /// and creates in BaseDirectory the missing files that an include without wildcards names.
    /// </summary>
    public class TouchEngine : WhereEngine
    {
        public delegate void FileCreated(string fname);

        public delegate void FileTouched(string fname, DateTime from, DateTime to);

        public event FileCreated OnFileCreated;

        public event FileTouched OnFileTouched;

        public DateTime OptRefdate { get; set; } = DateTime.Now;

        public void DoTouch() {
            foreach (string fname in this.Files()) {
                DateTime from = File.GetLastWriteTime(fname);
                this.SetTime(fname);
                if (this.OnFileTouched != null) {
                    this.OnFileTouched(fname, from, this.OptRefdate);
                }
            }
            List<string> excludes = Patterns(this.Excludes);
            foreach (string name in Patterns(this.Includes)) {
                string fname = Path.Combine(Path.GetFullPath(this.BaseDirectory), name);
                if (this.m_stopped || name.IndexOfAny(new char[] { '*', '?' }) >= 0 || File.Exists(fname) || Matches(excludes, name)) {
                    continue;
                }
                File.Create(fname).Close();
                this.SetTime(fname);
                if (this.OnFileCreated != null) {
                    this.OnFileCreated(fname);
                }
            }
        }

        private void SetTime(string fname) {
            File.SetLastWriteTime(fname, this.OptRefdate);
            File.SetLastAccessTime(fname, this.OptRefdate);
        }
    }
}
