/*
 * Drives the main window's search, compare, options and about commands against real files in a
 * scratch folder, then checks the grouped rows, status-bar texts and settings they leave behind.
 * Each test calls Start first, which writes the settings, makes the folder and opens the main
 * form. Write and MakeTree then lay files under that folder, Search opens the criteria dialog from
 * the toolbar and fills it, and Groups reduces the list to strings that can be compared. The form
 * and folder are kept in the fields f and dir, so every helper needs Start to have run.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>The search (ScanCriteria, FindingDialog), Compare, Options and About.</summary>
    public class SearchTests
    {
        /// <summary>
        /// The main form under test; set by Start and read by every helper and assertion.
        /// </summary>
        Form1 f;
        string dir;

        void Start(params string[] options)
        {
            // The three base options always come before the test's own, so a test only adds what
            // differs; first_time=0 keeps away the welcome message that the first-start test in
            // SettingsTests expects.
            Ui.Options(new[] { "first_time=0", "dont_warn_ntfs=1", "update_check=1" }.Concat(options).ToArray());
            dir = Ui.Folder();
            f = Ui.MainForm();
        }

        void Write(string rel, string content)
        {
            // The parent folders are made first because File.WriteAllText does not create them; a
            // path such as skip/deeper/y.txt needs two new levels.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, rel)));
            File.WriteAllText(Path.Combine(dir, rel), content);
        }

        /// <summary>Search through the toolbar's Search button; the criteria dialog is filled as given.</summary>
        System.Collections.Generic.List<string> Search(Action<ScanCriteria> fill, params Action<Form>[] then)
        {
            // Every search adds dir itself as a folder, lets the test change the criteria, then
            // presses OK, so folders a fill adds come after dir.
            Action<Form> criteria = d =>
            {
                ScanCriteria sc = (ScanCriteria)d;
                sc.textBox1.Text = dir;
                Ui.Click("Add")(sc);
                fill(sc);
                Ui.Click("OK")(sc);
            };
            // The criteria handler answers the first dialog and the test's handlers answer the
            // later ones; with none given, Ui.Wait handles the next one.
            return Ui.Answer(() => Ui.Press(f, "toolStripButton2"), new[] { criteria }.Concat(then.Length > 0 ? then : new[] { Ui.Wait }).ToArray());
        }

        string[] Groups()
        {
            // Each group as its sorted file names, the groups sorted.
            var groups = new System.Collections.Generic.List<string>();
            // A row with IndentCount 0 starts a group and the indented rows after it are its
            // files, so this relies on each header row coming before its members; only the part
            // after the last backslash is kept.
            for (int i = 0; i < f.listView1.Items.Count; i++)
            {
                if (f.listView1.Items[i].IndentCount == 0)
                    groups.Add("");
                else
                    groups[groups.Count - 1] += " " + f.listView1.Items[i].Text.Substring(f.listView1.Items[i].Text.LastIndexOf('\\') + 1);
            }
            // Sorting the names in each group and then the groups makes the result independent of
            // search order; two tiny.log rows, for example, become "tiny.log tiny.log".
            return groups.Select(g => string.Join(" ", g.Trim().Split(' ').OrderBy(n => n))).OrderBy(g => g).ToArray();
        }

        void MakeTree()
        {
            Write("one/a.txt", "hello world");
            Write("two/a_copy.txt", "hello world");
            Write("two/other.txt", "hello_world");     // same size, other content
            Write("skip/x.txt", "hello world");        // in an excluded folder
            Write("skip/deeper/y.txt", "hello world"); // under it
            // 5000 bytes puts the .dat pair above the 1 KB cap of the content test, so only the
            // size test finds them.
            Write("one/big.dat", new string('z', 5000));
            Write("two/big2.dat", new string('z', 5000));
            Write("one/tiny.log", "ab");
            Write("two/deep/tiny.log", "ab");
        }

        [Fact]
        public void SearchByContentGroupsEqualFilesAndSkipsExclusionsAndSizeLimits()
        {
            Start();
            // The entry mixes '/' and '\\', ends in a backslash and follows an empty entry, yet
            // the test expects both skip and skip/deeper to be left out.
            INIWriter.WritePluralSettings(Ui.Ini, "folder_exclusions", new[] { "", dir + "/skip\\" });
            MakeTree();
            Search(sc => { sc.checkBox2.Checked = true; sc.numericUpDown2.Value = 1; sc.comboBox2.SelectedIndex = 1; });  // at most 1 KB

            // Five files are searched (a.txt, a_copy.txt, other.txt and the two tiny.log);
            // other.txt matches a.txt in size only and is dropped, and the .dat files are over the
            // cap.
            Assert.Equal(new[] { "a.txt a_copy.txt", "tiny.log tiny.log" }, Groups());
            Assert.True(f.listView1.Visible);
            Assert.All(Enumerable.Range(0, f.listView1.Items.Count).Where(i => f.listView1.Items[i].IndentCount == 0), i => Assert.Equal(1, f.listView1.Items[i].group_comparison_result));
            string row = f.listView1.Items[1].Text;
            // The row is expected to be the real folder, a backslash and the name; replacing
            // backslashes lets GetFileName split it on a platform that uses '/'.
            Assert.Equal(new FileInfo(row).DirectoryName + "\\" + Path.GetFileName(row.Replace('\\', '/')), row);
            Assert.Equal("4 items", f.statusBarPanel1.Text);
            Assert.Equal("2 sets", f.statusBarPanel2.Text);
            // 13 bytes: one extra copy of the 11-byte "hello world" plus one extra copy of the
            // 2-byte tiny.log.
            Assert.Equal("13 bytes in wasted space", f.statusBarPanel3.Text);
            Assert.StartsWith("Searched 5 files in", f.statusBarPanel4.Text);
            Assert.Equal("0 items checked (0 bytes)", f.statusBarPanel5.Text);
            Assert.False(f.filelist_mode);
            Assert.Equal(3, GlobalBuffers.folders.Count);  // one, two, two/deep
            f.Close();
        }

        [Fact]
        public void AListLoadedAfterASearchShowsAndKeepsItsOwnTotals()
        {
            Start();
            MakeTree();
            Search(sc => { });
            // A row is ticked before the load so the checks below show that loading resets the
            // checked count to zero.
            Ui.Tick(f.listView1, 1);
            string a = Ui.MakeFile(dir + "/list", "a.txt", 3, 1);
            Ui.Load(f, Ui.Dcl(new[] { a, a, a }));
            // Loading a list clears the "Searched ..." text the search left in panel 4.
            Assert.Equal("", f.statusBarPanel4.Text);
            Assert.Equal("0 items checked (0 bytes)", f.statusBarPanel5.Text);
            // Ticking after the load recounts from the loaded list, three rows in one set, and
            // panel 4 stays empty.
            Ui.Tick(f.listView1, 1);
            Assert.Equal("3 items", f.statusBarPanel1.Text);
            Assert.Equal("1 set", f.statusBarPanel2.Text);
            Assert.Equal("", f.statusBarPanel4.Text);
            f.Close();
        }

        [Fact]
        public void SearchBySizeWithExtensionsAndAMinimumGroupsEqualSizes()
        {
            Start("search_mode=size");
            MakeTree();
            // The extensions come as a bare upper-case TXT and a *.dat pattern, and both are
            // expected to match; checkBox1 with numericUpDown1 sets a minimum of 3, while the .log
            // files are outside the extension list.
            Search(sc => { sc.textBox2.Text = "TXT; *.dat"; sc.checkBox1.Checked = true; sc.numericUpDown1.Value = 3; });

            // In size mode other.txt joins the 11-byte group although its content differs, and the
            // skip files are found because this test writes no exclusions.
            Assert.Equal(new[] { "a.txt a_copy.txt other.txt x.txt y.txt", "big.dat big2.dat" }, Groups());
            // A size-only group carries comparison result 0, against 1 for the content-compared
            // groups in the first test.
            Assert.Equal(0, f.listView1.Items[0].group_comparison_result);
            f.Close();
        }

        [Fact]
        public void FoldersThatOverlapFindEachFileOnce()
        {
            Start();
            Write("top/a.txt", "same");
            Write("top/sub/b.txt", "same");
            Write("top/sub/only.txt", "unique");
            Search(sc =>
            {
                // dir, top/sub and then top/ are all added and overlap; "Searched 3 files" shows
                // each file is counted once.
                foreach (string folder in new[] { dir + "/top/sub", dir + "/top/" })
                {
                    sc.textBox1.Text = folder;
                    Ui.Click("Add")(sc);
                }
            });
            Assert.Equal(new[] { "a.txt b.txt" }, Groups());
            Assert.StartsWith("Searched 3 files in", f.statusBarPanel4.Text);
            f.Close();
        }

        [Fact]
        public void AnEmptyFolderListIsRefusedAndASearchThatFindsNothingSaysSo()
        {
            Start();
            // OK with no folder added brings the refusal message; Cancel then closes the criteria
            // dialog so the call can return.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton2"), d => { Ui.Click("OK")(d); Ui.Click("Cancel")(d); });
            Assert.Contains(seen, s => s.Contains("Please add at least one folder"));

            Write("only.txt", "x");
            // The handlers wait for the search, then dismiss the "No duplicate files were found."
            // message with OK.
            seen = Search(sc => { }, Ui.Wait, Ui.Click("OK"));
            Assert.Contains(seen, s => s.Contains("No duplicate files were found."));
            Assert.False(f.listView1.Visible);
            f.Close();
        }

        [Fact]
        public void CancelStopsTheSearchAndLeavesTheListAsItWas()
        {
            // Content mode makes the search read file bodies, which is what lets the pipe hold it
            // open below.
            Start("search_mode=cbad");
            string kept = Ui.MakeFile(dir + "/list", "kept.txt", 3, 1);
            Ui.Load(f, Ui.Dcl(new[] { kept, kept }));
            // The search reads a named pipe of the same size as empty.txt and waits there until
            // something opens it for writing, so it is still running when Cancel is clicked; the
            // pipe is then opened and closed until the search has ended.
            Write("wait/empty.txt", "");
            System.Diagnostics.Process.Start("mkfifo", "\"" + dir + "/wait/pipe\"").WaitForExit();

            var seen = Search(sc => { }, d =>
            {
                Ui.Click("Cancel")(d);
                Ui.Until(() =>
                {
                    // Once the search holds the pipe open, Mono refuses this open as a sharing
                    // violation; the search then reads the pipe to its end by itself.
                    try { new FileStream(dir + "/wait/pipe", FileMode.Open, FileAccess.ReadWrite).Dispose(); }
                    catch (IOException) { }
                    return !GlobalBuffers.working;
                });
            });
            Assert.Contains(seen, s => s.StartsWith("Searching for duplicates"));
            // The list loaded before the search, an empty header row and two kept rows, must be
            // unchanged after Cancel.
            Assert.Equal(new[] { "", kept, kept }, Ui.Texts(f));
            Assert.False(GlobalBuffers.working);
            f.Close();
        }

        [Fact]
        public void CompareMarksEachGroupIdenticalDifferentOrUnreadable()
        {
            Start("search_mode=size");
            string p = Ui.MakeFile(dir, "p", 10, 1), p2 = Ui.MakeFile(dir, "p2", 10, 1);
            string q = Ui.MakeFile(dir, "q", 10, 1), q2 = Ui.MakeFile(dir, "q2", 10, 1, 66);
            string r = Ui.MakeFile(dir, "r", 10, 1), r2 = Ui.MakeFile(dir, "r2", 10, 1);
            Ui.Load(f, Ui.Dcl(new[] { p, p2 }, new[] { q, q2 }, new[] { r, r2 }));
            // r2 is deleted after the load, so its group cannot be read when Compare runs.
            File.Delete(r2);

            Ui.Answer(() => Ui.Press(f, "toolStripButton1"), d => { });
            // Rows 0, 3 and 6 are the headers of the three two-file groups; the expected 1, 2 and
            // 3 stand for identical, different and unreadable.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { 0, 3, 6 }.Select(i => f.listView1.Items[i].group_comparison_result).ToArray());
            Assert.False(GlobalBuffers.working);

            // A searched list in content mode has been compared already: the command is refused.
            INIWriter.WriteSettings(Ui.Ini, "search_mode", "cbad");
            // Clearing filelist_mode makes the list count as a search result, which with content
            // mode brings the refusal.
            f.filelist_mode = false;
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton1"));
            Assert.Contains(seen, s => s.Contains("this command is not available"));
            f.Close();
        }

        [Fact]
        public void OptionsAreSavedAndTakeEffect()
        {
            Start();
            INIWriter.WritePluralSettings(Ui.Ini, "folder_exclusions", new[] { "/a", "/b" });
            bool shown = false;
            Ui.Answer(() => Ui.Press(f, "optionsToolStripMenuItem"), d =>
            {
                Options o = (Options)d;
                // shown records that the dialog opened with the saved values: show_delete on,
                // content mode, the start-up update box clear and both exclusions listed.
                shown = o.checkBox1.Checked && o.radioButton1.Checked && !o.checkBox6.Checked && o.listBox1.Items.Count == 2;
                o.checkBox1.Checked = false;     // show_delete
                o.checkBox6.Checked = true;      // update check at start
                o.radioButton2.Checked = true;   // by size
                o.listBox1.SelectedIndex = 0;
                Ui.Click("Remove")(o);
                Ui.Click("OK")(o);
            });
            Assert.True(shown);

            // Turning show_delete off hides the list's delete button at once, without a restart.
            Assert.False(f.listView1.Button);
            Assert.Equal("size", INIReader.ReadSettings(Ui.Ini, "search_mode"));
            // Ticking the start-up update box is stored as update_check=0, so the box and the
            // stored flag are inverted.
            Assert.Equal("0", INIReader.ReadSettings(Ui.Ini, "update_check"));
            Assert.Equal(new[] { "/b" }, INIReader.ReadPluralSettings(Ui.Ini, "folder_exclusions"));
            f.Close();
        }

        [Fact]
        public void AboutShowsTheNameAndVersion()
        {
            Start();
            string text = null;
            Ui.Answer(() => Ui.Press(f, "aboutToolStripMenuItem"), d => { text = ((About)d).label1.Text; d.Close(); });
            Assert.StartsWith("DupliDelete\nVersion 0.1", text);
            f.Close();
        }
    }
}
