/*
 * Runs Form1's file jobs on real files in a temporary folder, then checks both the disk and the
 * result list. Start writes the options and opens the form. LoadTwoGroups builds rows 0 header, 1
 * a1, 2 a2, 3 header, 4 b1, 5 b2 and 6 b3. Names turns the list into file names, with "|" standing
 * for a header. Each job starts from its menu or toolbar item inside Ui.Answer, whose handlers
 * answer the windows that follow in the order they open, with Ui.Wait where a progress window
 * comes. Tests that make a file immutable with chattr +i always clear that flag in a finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>Delete checked, delete a folder, the temp cleaner, remove missing entries, copy and move.</summary>
    public class FileJobsTests
    {
        Form1 f;
        string dir;

        void Start(params string[] groups_of_files)
        {
            Ui.Options("first_time=0", "dont_warn_ntfs=1", "update_check=1");
            dir = Ui.Folder();
            f = Ui.MainForm();
        }

        /// <summary>Groups a1 a2 (dir/a), b1 b2 b3 (dir/b), loaded from a .dcl.</summary>
        void LoadTwoGroups()
        {
            Ui.Load(f, Ui.Dcl(
                new[] { Ui.MakeFile(dir + "/a", "a1.txt", 10, 5), Ui.MakeFile(dir + "/a", "a2.txt", 10, 5) },
                new[] { Ui.MakeFile(dir + "/b", "b1.txt", 20, 5), Ui.MakeFile(dir + "/b", "b2.txt", 20, 5), Ui.MakeFile(dir + "/b", "b3.txt", 20, 5) }));
        }

        string[] Names()
        {
            // Headers have empty text; a file row keeps only what follows its last backslash.
            return Ui.Texts(f).Select(t => t == "" ? "|" : t.Substring(t.LastIndexOf('\\') + 1)).ToArray();
        }

        [Fact]
        public void DeleteCheckedRemovesExactlyTheCheckedFilesAndReportsAVanishedOne()
        {
            Start();
            LoadTwoGroups();
            // Checks a2, b1 and b2; b2 is then removed from disk so that deleting it fails.
            foreach (int i in new[] { 2, 4, 5 })
                f.listView1.Items[i].Checked = true;
            File.Delete(dir + "/b/b2.txt");

            // Yes confirms, Ui.Wait lets the job run, and OK closes the error report.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton4"), Ui.Click("Yes"), Ui.Wait, Ui.Click("OK"));

            Assert.Contains(seen, s => s.StartsWith("Errors: The following files could not be deleted."));
            // b2 stays listed because it could not be deleted; a2 and b1 leave the list.
            Assert.Equal(new[] { "|", "a1.txt", "|", "b2.txt", "b3.txt" }, Names());
            Assert.False(File.Exists(dir + "/a/a2.txt") || File.Exists(dir + "/b/b1.txt"));
            Assert.True(File.Exists(dir + "/a/a1.txt") && File.Exists(dir + "/b/b3.txt"));
            Assert.True(Ui.Until(() => !GlobalBuffers.working));  // DeleteAll's last step on the UI thread
            // The three remaining rows are a1, b2 and b3.
            Assert.Equal("3 items", f.statusBarPanel1.Text);
            f.Close();
        }

        [Fact]
        public void CancelStopsDeletingChecked()
        {
            Start();
            // 150 groups of two 1-byte files make 300 files in all.
            var groups = Enumerable.Range(0, 150).Select(g => new[] { Ui.MakeFile(dir, g + "x", 1, 1), Ui.MakeFile(dir, g + "y", 1, 1) }).ToArray();
            Ui.Load(f, Ui.Dcl(groups));
            // Checks every file row.
            Ui.Press(f, "selectAllToolStripMenuItem");

            // The progress window is told to cancel as soon as it appears.
            Ui.Answer(() => Ui.Press(f, "toolStripButton4"), Ui.Click("Yes"), d => ((DeletingWindow)d).cancel_clicked = true);

            Assert.True(Ui.Until(() => !GlobalBuffers.working));
            int left = Directory.GetFiles(dir).Length;
            // Some files went and some stayed: at least one of each.
            Assert.InRange(left, 1, 299);
            // Every file still on disk keeps its row, and no deleted file does.
            Assert.Equal(left, Ui.Texts(f).Count(t => t != ""));
            f.Close();
        }

        [Fact]
        public void DeleteContainingFolderRemovesItsFilesAndRowsAndReportsWhatStays()
        {
            Start();
            // b3 lies in a subfolder, and locked.txt sits beside it on disk but is not in the
            // list.
            string[] b = { Ui.MakeFile(dir + "/b", "b1.txt", 20, 5), Ui.MakeFile(dir + "/b", "b2.txt", 20, 5), Ui.MakeFile(dir + "/b/sub", "b3.txt", 20, 5) };
            string locked = Ui.MakeFile(dir + "/b/sub", "locked.txt", 1, 5);
            Ui.Load(f, Ui.Dcl(new[] { Ui.MakeFile(dir + "/a", "a1.txt", 10, 5), Ui.MakeFile(dir + "/a", "a2.txt", 10, 5) }, b));
            int painted = 0;
            // Records the row count at each repaint, which shows that the list was redrawn after
            // its rows left.
            f.listView1.Paint += (s, e) => painted = f.listView1.Items.Count;
            // chattr +i makes locked.txt immutable, so deleting folder b cannot remove everything.
            System.Diagnostics.Process.Start("chattr", "+i \"" + dir + "/b/sub/locked.txt\"").WaitForExit();
            try
            {
                // A mouse down at y = 21 + 84 + 5 = 110 selects row 4, b1.
                Ui.Mouse(f.listView1, "OnMouseDown", 200, 21 + 4 * 21 + 5);  // b1
                // The window closes before its thread updates the list and the totals.
                var seen = Ui.Answer(() => { Ui.Press(f, "toolStripMenuItem6"); Ui.Until(() => f.statusBarPanel1.Text == "2 items"); },
                    d => { ((DeleteFolder)d).listBox1.SelectedIndex = ((DeleteFolder)d).listBox1.Items.Count - 1; Ui.Click("OK")(d); },
                    Ui.Click("Yes"), Ui.Wait, Ui.Click("OK"));

                // The last entry of the DeleteFolder list leads to the prompt for dir/b, b1's own
                // folder.
                Assert.Contains(seen, s => s.Contains("You are about to delete \"" + dir + "/b\""));
                Assert.Contains(seen, s => s.Contains("The following could not be deleted."));
                Assert.True(File.Exists(locked));
                Assert.False(b.Any(File.Exists));
                Assert.Equal(new[] { "|", "a1.txt", "a2.txt" }, Names());
                // The repaint shows the three rows that remain: the header, a1 and a2.
                Assert.True(Ui.Until(() => painted == 3));
            }
            finally
            {
                // Clears the flag even when an assertion fails, so the folder can be removed
                // later.
                System.Diagnostics.Process.Start("chattr", "-i \"" + dir + "/b/sub/locked.txt\"").WaitForExit();
            }
            f.Close();
        }

        [Fact]
        public void TempCleanerListsFileLessFolderTreesAndDeletesOnlyTheChecked()
        {
            Start();
            // An eight-character random part keeps these folder names apart from anything else in
            // the shared temp folder.
            string id = Guid.NewGuid().ToString("N").Substring(0, 8);
            string junk = Path.Combine(Path.GetTempPath(), "ddjunk" + id), kept = Path.Combine(Path.GetTempPath(), "ddkept" + id), full = Path.Combine(Path.GetTempPath(), "ddfull" + id);
            // junk and kept hold only folders, while full holds a file in its subfolder.
            Directory.CreateDirectory(junk + "/a/b");
            Directory.CreateDirectory(kept + "/c");
            Ui.MakeFile(full + "/d", "f.txt", 1, 1);
            string[] listed = null;

            // The first window is answered with OK, and the cleaner's list window comes next.
            Ui.Answer(() => Ui.Press(f, "advancedTempCleanerToolStripMenuItem"), Ui.Click("OK"), d =>
            {
                ListView lv = ((AdvancedJunkCleaner)d).listView1;
                listed = lv.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                // Only junk is checked, so kept must survive the deletion.
                lv.Items.Cast<ListViewItem>().First(i => i.Text == junk).Checked = true;
                Ui.Click("Delete checked")(d);
                d.Close();
            });

            Assert.Contains(junk, listed);
            Assert.Contains(kept, listed);
            // A tree that contains a file is not listed.
            Assert.DoesNotContain(full, listed);
            Assert.False(Directory.Exists(junk));
            Assert.True(Directory.Exists(kept + "/c") && File.Exists(full + "/d/f.txt"));
            // The test removes what it left in the temp folder.
            Directory.Delete(kept, true);
            Directory.Delete(full, true);
            f.Close();
        }

        [Fact]
        public void RemovingNonexistentEntriesDropsGoneFilesAndLoneHeaders()
        {
            Start();
            LoadTwoGroups();
            // Group a loses both of its files and group b loses one.
            File.Delete(dir + "/a/a1.txt");
            File.Delete(dir + "/a/a2.txt");
            File.Delete(dir + "/b/b2.txt");
            Ui.Answer(() => Ui.Press(f, "removeAllNonexistentEntriesFromListToolStripMenuItem"), Ui.Wait);
            // Group a's header goes along with its files, and b keeps b1 and b3.
            Assert.Equal(new[] { "|", "b1.txt", "b3.txt" }, Names());
            Assert.Equal("2 items", f.statusBarPanel1.Text);
            f.Close();
        }

        [Fact]
        public void CopyCheckedCopiesIntoTheChosenFolderAndReportsANameAlreadyThere()
        {
            Start();
            LoadTwoGroups();
            string target = Ui.Folder();
            // A b1.txt with other contents already sits in the target.
            File.WriteAllText(target + "/b1.txt", "already here");
            // Rows 1 (a1) and 4 (b1) are checked.
            f.listView1.Items[1].Checked = true;
            f.listView1.Items[4].Checked = true;

            // Ui.Browse answers the folder dialog with the target folder.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton16"), Ui.Browse(target), Ui.Wait, Ui.Click("OK"));

            Assert.Contains(seen, s => s.StartsWith("Errors: The following files could not be copied."));
            // a1 arrives whole, at 10 bytes.
            Assert.Equal(10, new FileInfo(target + "/a1.txt").Length);
            // The existing b1.txt is not overwritten; the clash is reported instead.
            Assert.Equal("already here", File.ReadAllText(target + "/b1.txt"));
            Assert.True(File.Exists(dir + "/a/a1.txt"));
            // Copying leaves all seven rows in place.
            Assert.Equal(7, f.listView1.Items.Count);
            f.Close();
        }

        [Fact]
        public void MoveCheckedMovesTheFilesAndDropsTheirRows()
        {
            Start();
            LoadTwoGroups();
            string target = Ui.Folder();
            // The rows are checked out of order: a2, a1, then b3.
            f.listView1.Items[2].Checked = true;
            f.listView1.Items[1].Checked = true;
            f.listView1.Items[6].Checked = true;

            // In this job the wait comes before the folder dialog.
            Ui.Answer(() => Ui.Press(f, "toolStripButton7"), Ui.Wait, Ui.Browse(target));

            Assert.True(File.Exists(target + "/a1.txt") && File.Exists(target + "/a2.txt") && File.Exists(target + "/b3.txt"));
            Assert.False(File.Exists(dir + "/a/a1.txt"));
            // Group a is emptied and its header goes; b keeps b1 and b2.
            Assert.Equal(new[] { "|", "b1.txt", "b2.txt" }, Names());
            Assert.Equal("2 items", f.statusBarPanel1.Text);
            f.Close();
        }
    }
}
