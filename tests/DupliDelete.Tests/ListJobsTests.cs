/*
 * Exercises Form1's result list on lists loaded from .dcl files: saving, check rules and commands,
 * deleting, removing rows, exclusions, hard-link disconnection, scrolling, search, sorting, the
 * update check and size totals. Start writes the options, makes a temporary folder and a form, and
 * LoadTwoGroups gives rows 0 header, 1 a1, 2 a2, 3 header, 4 b1, 5 b2, 6 b3. Select clicks at y =
 * 21 + 21 × row + 5, five pixels into the row under a 21-pixel header, and waits until that row is
 * selected. Counts are read from statusBarPanel1 (items), 2 (sets), 3 (wasted space) and 5
 * (checked or found).
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>The result list's own jobs, on a list loaded from a .dcl file.</summary>
    public class ListJobsTests
    {
        Form1 f;
        string dir;

        Form1 Start(params string[] options)
        {
            // The extra options are appended after the three fixed ones.
            Ui.Options(new[] { "first_time=0", "dont_warn_ntfs=1", "update_check=1" }.Concat(options).ToArray());
            dir = Ui.Folder();
            f = Ui.MainForm();
            return f;
        }

        /// <summary>Two groups: a1 a2 in dir/a, b1 b2 b3 in dir/b.</summary>
        void LoadTwoGroups()
        {
            Ui.Load(f, Ui.Dcl(
                new[] { Ui.MakeFile(dir + "/a", "a1.txt", 10, 5), Ui.MakeFile(dir + "/a", "a2.txt", 10, 5) },
                new[] { Ui.MakeFile(dir + "/b", "b1.txt", 20, 5), Ui.MakeFile(dir + "/b", "b2.txt", 20, 5), Ui.MakeFile(dir + "/b", "b3.txt", 20, 5) }));
        }

        void Select(int row)
        {
            Ui.ClickAt(f.listView1, 200, 21 + 21 * row + 5, () => f.listView1.selectedIndexes.Contains(row));
        }

        [Fact]
        public void SavedListLoadsBackWithTheSameGroupsSizesDatesAndResults()
        {
            Start();
            // a is 2048 bytes and b is 1 byte; the sizes and dates written in the list need not
            // match them.
            string a = Ui.MakeFile(dir, "a.txt", 2048, 3), b = Ui.MakeFile(dir, "b.txt", 1, 4);
            // Each line has four fields separated by ".?."; a line with an empty path heads a
            // group, and its last field is Yes, No, Unknown or empty.
            string[] lines = { ".?..?..?.Yes", a + ".?.2 KB.?.01/02/2020 10:00:00.?.", b + ".?.1 byte.?.01/03/2020 11:00:00.?.",
                               ".?..?..?.No", b + ".?.3 bytes.?.x.?.", ".?..?..?.Unknown", a + ".?.1.5 MB.?.y.?.", ".?..?..?." , b + ".?.1 GB.?.z.?." };
            string dcl = Path.Combine(dir, "in.dcl"), saved = Path.Combine(dir, "out.dcl");
            File.WriteAllLines(dcl, lines);

            Ui.Load(f, dcl);
            Assert.True(f.listView1.Visible);
            // Headers are the rows with IndentCount 0; Yes, No, Unknown and empty give results 1,
            // 2, 3 and 0.
            Assert.Equal(new[] { 1, 2, 3, 0 }, Enumerable.Range(0, 9).Where(i => f.listView1.Items[i].IndentCount == 0).Select(i => f.listView1.Items[i].group_comparison_result).ToArray());
            // Five file lines spread over four groups.
            Assert.Equal("5 items", f.statusBarPanel1.Text);
            Assert.Equal("4 sets", f.statusBarPanel2.Text);
            Ui.Answer(() => Ui.Press(f, "saveFileListToolStripMenuItem"), Ui.FileName(saved));

            // The saved file matches the input line for line, so sizes and dates are written back
            // as they were loaded, x, y and z included.
            Assert.Equal(lines, File.ReadAllLines(saved));
            f.Close();
        }

        [Fact]
        public void CheckRulesMarkTheRightFileOfEachGroup()
        {
            Start();
            // Group 1: sizes 300 100 200, written 20 30 10 minutes ago; group 2: 100 300 200, 10 30 20.
            string[] g1 = { Ui.MakeFile(dir, "p.txt", 300, 20), Ui.MakeFile(dir, "q.txt", 100, 30), Ui.MakeFile(dir, "r.txt", 200, 10) };
            string[] g2 = { Ui.MakeFile(dir, "s.txt", 100, 10), Ui.MakeFile(dir, "t.txt", 300, 30), Ui.MakeFile(dir, "u.txt", 200, 20) };
            // Rows: 0 header, 1 p, 2 q, 3 r, 4 header, 5 s, 6 t, 7 u.
            Ui.Load(f, Ui.Dcl(g1, g2));

            // Smallest is q (100) and s (100), 200 bytes in all; each rule replaces the checks of
            // the one before.
            Ui.Press(f, "toolStripButton5");   // smallest
            Assert.Equal(new[] { 2, 5 }, Ui.Checked(f));
            Assert.Equal("2 items checked (200 bytes)", f.statusBarPanel5.Text);
            Ui.Press(f, "toolStripButton13");  // largest
            Assert.Equal(new[] { 1, 6 }, Ui.Checked(f));
            // q and t were both written 30 minutes ago, the oldest in their groups.
            Ui.Press(f, "toolStripButton14");  // oldest
            Assert.Equal(new[] { 2, 6 }, Ui.Checked(f));
            // r and s, both 10 minutes old.
            Ui.Press(f, "toolStripButton15");  // newest
            Assert.Equal(new[] { 3, 5 }, Ui.Checked(f));
            Ui.Press(f, "toolStripButton12");  // first
            Assert.Equal(new[] { 1, 5 }, Ui.Checked(f));
            Ui.Press(f, "toolStripButton6");   // all but first
            // Everything except rows 1 and 5: q, r, t and u.
            Assert.Equal(new[] { 2, 3, 6, 7 }, Ui.Checked(f));
            // 100 + 200 + 300 + 200 = 800 bytes.
            Assert.Equal("4 items checked (800 bytes)", f.statusBarPanel5.Text);
            f.Close();
        }

        [Fact]
        public void CheckAllUncheckAllInvertAndTheSelectedGroup()
        {
            Start();
            LoadTwoGroups();
            Ui.Press(f, "selectAllToolStripMenuItem");
            // Select all checks every file row but not the headers.
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, Ui.Checked(f));
            Ui.Press(f, "uncheckAllItemsToolStripMenuItem");
            Assert.Empty(Ui.Checked(f));
            Select(5);
            // Row 5 belongs to group b, so rows 4 to 6 get checked.
            Ui.Press(f, "toolStripButton20");  // check the selected group
            Assert.Equal(new[] { 4, 5, 6 }, Ui.Checked(f));
            // Invert flips every file: a1 and a2 turn on, group b turns off.
            Ui.Press(f, "toolStripButton10");  // invert
            Assert.Equal(new[] { 1, 2 }, Ui.Checked(f));
            // 10 + 10 bytes.
            Assert.Equal("2 items checked (20 bytes)", f.statusBarPanel5.Text);
            Select(1);
            // Row 1 belongs to group a, whose two checked files are cleared.
            Ui.Press(f, "toolStripButton25");  // uncheck the selected group
            Assert.Empty(Ui.Checked(f));
            f.Close();
        }

        [Fact]
        public void PageButtonsJumpToCheckedItemsOutOfView()
        {
            Start();
            // 20 groups of three rows make 60 rows; row 58 is 19x.txt, far below the first page.
            var groups = Enumerable.Range(0, 20).Select(g => new[] { Ui.MakeFile(dir, g + "x.txt", 5, 1), Ui.MakeFile(dir, g + "y.txt", 5, 1) }).ToArray();
            Ui.Load(f, Ui.Dcl(groups));
            f.listView1.Items[58].Checked = true;
            // The next-page button turns on once a checked row lies below the view, while the
            // previous-page button stays off because none lies above.
            Assert.True(Ui.Until(() => Ui.Field<ToolStripButton>(f, "toolStripButton22").Enabled));  // timer1
            Assert.False(Ui.Field<ToolStripButton>(f, "toolStripButton21").Enabled);

            Ui.Press(f, "toolStripButton22");
            Assert.True(Ui.Until(() => f.listView1.TopIndex > 0));  // the scroll bar moves the list when it repaints
            // Row 58 is now among the rows shown.
            Assert.InRange(58, f.listView1.TopIndex, f.listView1.TopIndex + f.listView1.ReturnMaxVisibleItems());
            f.listView1.Items[58].Checked = false;
            // The only checked row now lies above the view.
            f.listView1.Items[1].Checked = true;
            Assert.True(Ui.Until(() => Ui.Field<ToolStripButton>(f, "toolStripButton21").Enabled));
            Ui.Press(f, "toolStripButton21");
            Assert.True(Ui.Until(() => f.listView1.TopIndex == 0));

            // Checking checked rows again lists each of them once: unchecked, none is left.
            Ui.Press(f, "toolStripButton12");  // first of each group
            // Select all on top of the first-of-group checks checks rows 1, 4 and so on a second
            // time.
            Ui.Press(f, "selectAllToolStripMenuItem");
            Ui.Press(f, "uncheckAllItemsToolStripMenuItem");
            Assert.Empty(f.listView1.checkedIndexes);
            // With nothing checked, the next-page button turns off again.
            Assert.False(Ui.Field<ToolStripButton>(f, "toolStripButton22").Enabled);
            f.Close();
        }

        [Fact]
        public void DeleteKeyAsksThenDeletesTheFileAndALoneFileTakesItsHeaderWithIt()
        {
            Start();
            LoadTwoGroups();
            // The two paths as the rows show them, used to watch the disk.
            string a1 = f.listView1.Items[1].Text, a2 = f.listView1.Items[2].Text;
            // A click on the row, then the key goes wherever the focus went, as a user's does.
            Select(1);
            // The key's wait ends once a1 is gone from disk, and Yes answers the question.
            var seen = Ui.Answer(() => Ui.Key("Delete", () => !File.Exists(a1)), Ui.Click("Yes"));
            Assert.Contains(seen, s => s.Contains("Are you sure you want to delete the selected file?"));
            // Only a1's row leaves, so 7 rows become 6.
            Assert.Equal(6, f.listView1.Items.Count);

            Select(1);
            // a2 was the last file of group a, so its header goes too.
            Ui.Answer(() => Ui.Key("Delete", () => !File.Exists(a2)), Ui.Click("Yes"));
            // What remains is a header followed by b1, b2 and b3.
            Assert.Equal(new[] { 0, 1, 1, 1 }, Enumerable.Range(0, 4).Select(i => f.listView1.Items[i].IndentCount).ToArray());
            Assert.Equal("3 items", f.statusBarPanel1.Text);

            Select(1);
            // Down moves the selection from row 1 to row 2, b2.
            Ui.Key("Down", () => f.listView1.selectedIndexes.Contains(2));
            bool asked = false;
            // The question is answered No: the key's wait ends once asked is set, and nothing is
            // deleted.
            Ui.Answer(() => Ui.Key("Delete", () => asked), d => { asked = true; Ui.Click("No")(d); });
            Assert.Equal(4, f.listView1.Items.Count);
            Assert.False(f.listView1.DontRedraw);   // the list redraws as its rows change
            f.Close();
        }

        [Fact]
        public void RowDeleteButtonWithAutoRemoveDropsTheGroupLeftWithOneFile()
        {
            // no_confirm skips the question, and auto_remove_1 drops a group that is left with one
            // file.
            Start("no_confirm=1", "auto_remove_1=1");
            LoadTwoGroups();
            string a1 = f.listView1.Items[1].Text, a2 = f.listView1.Items[2].Text;
            // Over row 2 (a2), on the Delete button after the three columns.
            int x = f.listView1.Columns[0].ColumnWidth + f.listView1.Columns[1].ColumnWidth + f.listView1.Columns[2].ColumnWidth + 30;
            // A move over the row comes before the release, as it would with a real pointer.
            Ui.Mouse(f.listView1, "OnMouseMove", x, 21 + 2 * 21 + 5);
            Ui.Mouse(f.listView1, "OnMouseUp", x, 21 + 2 * 21 + 5);

            // a2 is deleted without a question.
            Assert.False(File.Exists(a2));
            Assert.True(File.Exists(a1));
            // a1 is still on disk, but group a, down to one file, left the list along with its
            // header.
            Assert.Equal(new[] { "", "b1.txt", "b2.txt", "b3.txt" }, Ui.Texts(f).Select(t => t.Substring(t.LastIndexOf('\\') + 1)).ToArray());

            Select(3);                                   // the last row of the list, by the Delete key
            // Delete on b3 leaves the header, b1 and b2.
            Ui.Key("Delete", () => f.listView1.Items.Count == 3);
            Assert.Equal(new[] { "", "b1.txt", "b2.txt" }, Ui.Texts(f).Select(t => t.Substring(t.LastIndexOf('\\') + 1)).ToArray());
            f.Close();
        }

        [Fact]
        public void AFileAlreadyGoneIsReportedAndKept()
        {
            Start("no_confirm=1");
            LoadTwoGroups();
            // b1's file is removed from disk but its row stays.
            File.Delete(f.listView1.Items[4].Text);
            Select(4);
            // With no_confirm, the delete button reports the missing file at once, and the row
            // stays.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton26"));
            Assert.Contains(seen, s => s.Contains("does not exist"));
            Assert.Equal(7, f.listView1.Items.Count);

            // The context menu's Delete on a group header: the gone file is reported, the rest go.
            Select(3);
            // The selected row is group b's header; OK closes the report.
            seen = Ui.Answer(() => Ui.Press(f, "toolStripMenuItem4"), Ui.Click("OK"));
            Assert.Contains(seen, s => s.Contains("b1.txt does not exist"));
            // b2 and b3 are deleted and group b leaves the list, b1's row included, so the header,
            // a1 and a2 are left.
            Assert.Equal(3, f.listView1.Items.Count);
            Assert.False(File.Exists(dir + "/b/b2.txt"));
            f.Close();
        }

        [Fact]
        public void RemoveCheckedItemsKeepsEachGroupApartAndRecountsAndGroupsOfOneFileGo()
        {
            Start();
            LoadTwoGroups();
            // Rows 2 and 6, so group a keeps one file and group b keeps two.
            Ui.Tick(f.listView1, 2);                     // the last file of each group
            Ui.Tick(f.listView1, 6);
            Ui.Press(f, "removeAllCheckedItemsFromListToolStripMenuItem");
            // Each group keeps its own header: a1 alone under a, b1 and b2 under b.
            Assert.Equal(new[] { "", "a1.txt", "", "b1.txt", "b2.txt" }, Ui.Texts(f).Select(t => t.Substring(t.LastIndexOf('\\') + 1)).ToArray());
            // New rows 0 and 2 are the headers; both end in state 2, and no file stays checked.
            Assert.Equal(new[] { 2, 2 }, new[] { 0, 2 }.Select(i => f.listView1.Items[i].CheckState).ToArray());
            Assert.Equal("3 items", f.statusBarPanel1.Text);
            Assert.Equal("0 items checked (0 bytes)", f.statusBarPanel5.Text);

            // Drops group a, now a single file, from the list only.
            Ui.Press(f, "removeAllGroupsThatContainOnly1FileToolStripMenuItem");
            Assert.Equal(new[] { "", "b1.txt", "b2.txt" }, Ui.Texts(f).Select(t => t.Substring(t.LastIndexOf('\\') + 1)).ToArray());
            Assert.Equal("2 items", f.statusBarPanel1.Text);
            Assert.True(File.Exists(dir + "/a/a1.txt"));

            // Ticks b2, leaving b1 alone in its group.
            Ui.Tick(f.listView1, 2);
            Ui.Press(f, "removeAllCheckedItemsFromListToolStripMenuItem");
            Assert.Equal("1 item", f.statusBarPanel1.Text);
            f.Close();
        }

        [Fact]
        public void AfterRowsLeaveTheListDeleteSelectedDeletesTheSelectedFileAndUncheckAllLeavesNoneChecked()
        {
            Start();
            LoadTwoGroups();
            string b2 = f.listView1.Items[5].Text, b3 = f.listView1.Items[6].Text;
            // b2 is selected and a1 is ticked.
            Select(5);
            Ui.Tick(f.listView1, 1);
            // a1's row goes, so b2 moves from row 5 to row 4.
            Ui.Press(f, "removeAllCheckedItemsFromListToolStripMenuItem");
            Ui.Press(f, "selectAllToolStripMenuItem");
            // The selection followed b2, which is deleted; b3 now sits at index 5, where the
            // selection was before the removal, and is kept.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton26"), Ui.Click("Yes"));
            Assert.Contains(seen, s => s.Contains("delete the selected file?"));
            Assert.False(File.Exists(b2));
            Assert.True(File.Exists(b3));

            Ui.Press(f, "uncheckAllItemsToolStripMenuItem");
            Assert.Empty(f.listView1.checkedIndexes);
            f.Close();
        }

        [Fact]
        public void AGroupHeadersCheckboxChecksAndUnchecksAllItsFiles()
        {
            Start();
            LoadTwoGroups();
            // Ticking header row 3 checks b1, b2 and b3: 3 × 20 = 60 bytes.
            Ui.Tick(f.listView1, 3);
            Assert.Equal(new[] { 4, 5, 6 }, Ui.Checked(f));
            Assert.Equal("3 items checked (60 bytes)", f.statusBarPanel5.Text);
            // A second tick on the header clears them.
            Ui.Tick(f.listView1, 3);
            Assert.Empty(Ui.Checked(f));
            f.Close();
        }

        [Fact]
        public void AddFolderAsExclusionSavesItAndDropsItsFiles()
        {
            Start();
            Ui.Load(f, Ui.Dcl(new[] { Ui.MakeFile(dir + "/a", "a1.txt", 10, 5), Ui.MakeFile(dir + "/a", "a2.txt", 10, 5) },
                new[] { Ui.MakeFile(dir + "/b", "b1.txt", 20, 5), Ui.MakeFile(dir + "/b", "b2.txt", 20, 5), Ui.MakeFile(dir + "/b/sub", "b3.txt", 20, 5) }));
            // b2 is selected, and the dialog's folder list starts with dir/b.
            Select(5);
            Ui.Answer(() => Ui.Press(f, "addFolderAsexceptionToolStripMenuItem"),
                d => { Ui.AllControls(d).OfType<ListBox>().First().SelectedIndex = 0; Ui.Click("OK")(d); },
                Ui.Click("Yes"));

            // The folder is stored under folder_exclusions with a trailing backslash.
            Assert.Contains(dir + "/b\\", INIReader.ReadPluralSettings(Ui.Ini, "folder_exclusions"));
            // b3, in dir/b/sub, leaves the list as well.
            Assert.Equal(new[] { "", "a1.txt", "a2.txt" }, Ui.Texts(f).Select(t => t.Substring(t.LastIndexOf('\\') + 1)).ToArray());
            f.Close();
        }

        [Fact]
        public void OpenStartsTheRowsFileAndOpenContainingFolderLooksForItsFolder()
        {
            Start();
            string script = Ui.MakeFile(dir + "/run", "open.sh", 1, 1), gone = Ui.MakeFile(dir + "/gone", "g.txt", 1, 1);
            // When run, open.sh creates the file opened.
            File.WriteAllText(script, "#!/bin/sh\ntouch \"" + dir + "/opened\"\n");
            // Made executable so that it can be started.
            Process.Start("chmod", "+x \"" + dir + "/run/open.sh\"").WaitForExit();
            Ui.Load(f, Ui.Dcl(new[] { script, gone }));
            // g.txt's folder is gone before the list is used.
            Directory.Delete(dir + "/gone", true);

            Select(1);
            // Open on row 1 runs the script.
            Ui.Press(f, "toolStripMenuItem5");
            Assert.True(Ui.Until(() => File.Exists(dir + "/opened")));
            Select(2);
            // Open containing folder on row 2 reports the missing folder.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripMenuItem3"));
            Assert.Contains(seen, s => s.Contains("The containing folder of this file does not exist."));
            f.Close();
        }

        [Fact]
        public void DisconnectingAHardLinkedFileGivesItItsOwnCopy()
        {
            Start();
            string a = Ui.MakeFile(dir, "a.txt", 10, 1), b = dir + "\\b.txt", c = dir + "\\c.txt";
            // b and c become hard links to a.
            Process.Start("ln", "\"" + dir + "/a.txt\" \"" + dir + "/b.txt\"").WaitForExit();
            Process.Start("ln", "\"" + dir + "/a.txt\" \"" + dir + "/c.txt\"").WaitForExit();
            Ui.Load(f, Ui.Dcl(new[] { a, b, c }));
            // Rows 0 to 3 get image 2, the mark that hard linking gives.
            for (int i = 0; i < 4; i++)
                f.listView1.Items[i].ImageIndex = 2;

            Select(2);
            var menu = Ui.Field<ContextMenuStrip>(f, "contextMenuStrip1");
            // A right click on row 2, b, opens the context menu, where the disconnect item is
            // visible.
            Ui.Mouse(f.listView1, "OnMouseClick", 200, 21 + 2 * 21 + 5, MouseButtons.Right);
            Assert.True(Ui.Field<ToolStripMenuItem>(f, "disconnectFileFromHardLinkGroupToolStripMenuItem").Visible);
            Ui.Press(f, "disconnectFileFromHardLinkGroupToolStripMenuItem");
            menu.Close();
            // c still follows a, while b does not.
            File.WriteAllText(a, "changed");
            Assert.Equal(new string('A', 10), File.ReadAllText(b));
            Assert.Equal("changed", File.ReadAllText(c));
            // b's row loses its mark.
            Assert.Equal(0, f.listView1.Items[2].ImageIndex);

            Select(0);
            // From the header, the rest of the group is disconnected.
            Ui.Press(f, "disconnectAllFilesFromHardLinkGroupToolStripMenuItem");
            File.WriteAllText(a, "again");
            Assert.Equal("changed", File.ReadAllText(c));

            // A file that cannot be replaced is reported and keeps its mark; no copy is left.
            Process.Start("ln", "\"" + dir + "/a.txt\" \"" + dir + "/d.txt\"").WaitForExit();
            // d is a third link, made immutable so it cannot be replaced.
            Process.Start("chattr", "+i \"" + dir + "/d.txt\"").WaitForExit();
            try
            {
                // Row 1 is pointed at d and marked as linked.
                f.listView1.Items[1].Text = dir + "\\d.txt";
                f.listView1.Items[1].ImageIndex = 2;
                Select(1);
                var seen = Ui.Answer(() => Ui.Press(f, "disconnectFileFromHardLinkGroupToolStripMenuItem"));
                Assert.Contains(seen, s => s.Contains("could not be disconnected"));
                Assert.Equal(2, f.listView1.Items[1].ImageIndex);
                // No copy is left beside the four names.
                Assert.Equal(new[] { "a.txt", "b.txt", "c.txt", "d.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            }
            finally
            {
                // Cleared even after a failure, so the folder can be removed.
                Process.Start("chattr", "-i \"" + dir + "/d.txt\"").WaitForExit();
            }
            f.Close();
        }

        [Fact]
        public void AListAFewRowsLongerThanItsViewScrollsToItsLastRow()
        {
            Start();
            // One header plus rows - 1 files make rows rows, three more than fit in the view.
            int rows = f.listView1.ReturnMaxVisibleItems() + 3;
            Ui.Load(f, Ui.Dcl(Enumerable.Range(1, rows - 1).Select(n => Ui.MakeFile(dir, n + ".txt", 5, 1)).ToArray()));
            f.Location = new System.Drawing.Point(0, 0);       // the bar's arrow on the screen
            Ui.Until(() => false, 1);                           // and the file dialog gone
            // Scrolled to TopIndex 3, where the last row comes into view.
            Ui.ScrollDownTo(f.listView1, 3);                    // the last row
            Ui.Until(() => false, 1);
            Assert.Equal(3, f.listView1.TopIndex);
            f.Close();
        }

        [Fact]
        public void RightClickSelectsTheRowAndOpensTheMenuAndBelowTheRowsDoesNothing()
        {
            Start();
            LoadTwoGroups();
            var menu = Ui.Field<ContextMenuStrip>(f, "contextMenuStrip1");
            // A right click at y = 21 + 105 + 5 = 131, on row 5.
            Ui.Mouse(f.listView1, "OnMouseClick", 200, 21 + 5 * 21 + 5, MouseButtons.Right);
            Assert.True(menu.Visible);
            Assert.Equal(new[] { 5 }, f.listView1.selectedIndexes.Cast<int>().ToArray());
            menu.Close();

            // Row 12 lies below the seven rows: no menu opens, and the selection stays on 5.
            Ui.Mouse(f.listView1, "OnMouseClick", 200, 21 + 12 * 21 + 5, MouseButtons.Right);
            Assert.False(menu.Visible);
            Assert.Equal(new[] { 5 }, f.listView1.selectedIndexes.Cast<int>().ToArray());
            f.Close();
        }

        [Fact]
        public void SearchBoxHighlightsMatchesAndClearingRestoresTheTotals()
        {
            Start();
            LoadTwoGroups();
            // Checks a2.
            Ui.Tick(f.listView1, 2);
            var box = Ui.Field<ToolStripTextBox>(f, "toolStripTextBox1");
            // Each change of the text starts a search thread; the next step waits until it ends.
            Func<bool> ended = () => !Ui.Field<System.Threading.Thread>(f, "search_thread").IsAlive;
            // Upper-case text still finds b2.txt.
            box.Text = "B2.TXT";
            Assert.True(Ui.Until(() => f.statusBarPanel5.Text == "1 item found" && ended()));
            // The matching row 5 is lightly highlighted.
            Assert.Equal(new[] { 5 }, f.listView1.lightlyHighlightedIndexes.Cast<int>().ToArray());
            // The next-page button now steps through search matches.
            Assert.Equal("Jump to next page of search matches", Ui.Field<ToolStripButton>(f, "toolStripButton22").ToolTipText);

            box.Text = "";
            Assert.True(Ui.Until(() => f.statusBarPanel5.Text.Contains("checked") && ended()));
            Assert.Empty(f.listView1.lightlyHighlightedIndexes);
            Assert.Equal("5 items", f.statusBarPanel1.Text);
            Assert.Equal(new[] { 2 }, Ui.Checked(f));          // the search leaves the checks alone
            // Group a, with one of its two files checked, shows state 3 on its header.
            Assert.Equal(3, f.listView1.Items[0].CheckState);
            f.Close();
        }

        [Fact]
        public void HeaderClickSortsFilesInsideEachGroupAndKeepsEqualKeysAndChecks()
        {
            Start();
            // Group 1 is c, a and b, written 10, 30 and 20 minutes ago; group 2 is z and y, both
            // 10.
            string[] g1 = { Ui.MakeFile(dir, "c.txt", 3, 10), Ui.MakeFile(dir, "a.txt", 3, 30), Ui.MakeFile(dir, "b.txt", 3, 20) };
            string[] g2 = { Ui.MakeFile(dir, "z.txt", 4, 10), Ui.MakeFile(dir, "y.txt", 4, 10) };
            Ui.Load(f, Ui.Dcl(g1, g2));
            f.listView1.Items[2].Checked = true;   // a.txt
            Func<string> order = () => string.Join(" ", Ui.Texts(f).Select(t => t == "" ? "|" : t.Substring(t.LastIndexOf('\\') + 1, 1)));

            // x = 10, y = 5 lands on the File header.
            Ui.Mouse(f.listView1, "OnMouseClick", 10, 5);     // File
            // Sorted inside each group with the headers in place, and a's check moves with it to
            // row 1.
            Assert.Equal("| a b c | y z", order());
            Assert.Equal(1, f.listView1.SortOrder);
            Assert.True(f.listView1.Columns[0].Sorted);
            Assert.Equal(new[] { 1 }, Ui.Checked(f));
            Ui.Mouse(f.listView1, "OnMouseClick", 10, 5);     // File again: descending
            // Descending puts a, and its check, at row 3.
            Assert.Equal("| c b a | z y", order());
            Assert.Equal(2, f.listView1.SortOrder);
            Assert.Equal(new[] { 3 }, Ui.Checked(f));

            // x past the first two column widths lands in Date Modified.
            int date_x = f.listView1.Columns[0].ColumnWidth + f.listView1.Columns[1].ColumnWidth + 10;
            Ui.Mouse(f.listView1, "OnMouseClick", date_x, 5); // Date Modified: z and y are equal
            // Oldest first gives a, b, c; z and y are equal and keep their order.
            Assert.Equal("| a b c | z y", order());
            Assert.False(f.listView1.Columns[0].Sorted);

            // Scrolled sideways, a click sorts by the header drawn under it.
            HScrollBar h = f.listView1.hScrollBar1;
            // Clicks near the right end of the horizontal bar until it scrolls.
            Ui.ClickAt(h, h.Width - 30, h.Height / 2, () => h.Value > 0);
            // Column 1 is drawn from Columns[0].ColumnWidth minus the scroll offset, so the click
            // lands five pixels into it.
            Ui.ClickAt(f.listView1, f.listView1.Columns[0].ColumnWidth - h.Value + 5, 5, () => f.listView1.Columns[1].Sorted);
            Assert.True(f.listView1.Columns[1].Sorted);
            f.Close();
        }

        [Fact]
        public void UpdateCheckPromptsForANewerVersionUntilTheUserSaysNo()
        {
            // update_check is 0 here, while every other test sets it to 1.
            Ui.Options("first_time=0", "dont_warn_ntfs=1", "update_check=0");
            // Serves the stubs/update-server folder over HTTP on local port 80.
            var server = Process.Start(new ProcessStartInfo("python3", "-m http.server 80 --bind 127.0.0.1 --directory \"" + Application.StartupPath + "/../../../../../stubs/update-server\"") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            try
            {
                // Waits until the port accepts connections.
                Assert.True(Ui.Until(() => { try { new System.Net.Sockets.TcpClient("127.0.0.1", 80).Close(); return true; } catch { return false; } }));
                Form1 f = new Form1();
                // The update question is answered No, after which dont_notify holds the offered
                // version.
                var seen = Ui.Answer(() => { f.Show(); Ui.Until(() => INIReader.ReadSettings(Ui.Ini, "dont_notify") != ""); }, Ui.Click("No"));
                f.Close();
                Assert.Contains(seen, s => s.Contains(" 0.2 is available"));
                Assert.Equal("0.2", INIReader.ReadSettings(Ui.Ini, "dont_notify"));

                f = new Form1();
                // A second start waits a while and sees no window, as 0.2 was declined.
                seen = Ui.Answer(() => { f.Show(); Ui.Until(() => false, 3); });
                f.Close();
                Assert.Empty(seen);
            }
            finally
            {
                // The server stops even when an assertion fails.
                server.Kill();
            }
        }

        [Fact]
        public void TotalsParseEverySizeUnit()
        {
            Start();
            string a = Ui.MakeFile(dir, "a.txt", 1, 1);
            // Group 1 lists 1 byte, 2 bytes and 1.5 KB, group 2 lists 2 MB and 1 GB; the totals
            // come from these texts, not from a's 1 byte on disk.
            string[] lines = { ".?..?..?.", a + ".?.1 byte.?.d.?.", a + ".?.2 bytes.?.d.?.", a + ".?.1.5 KB.?.d.?.",
                               ".?..?..?.", a + ".?.2 MB.?.d.?.", a + ".?.1 GB.?.d.?." };
            string dcl = Path.Combine(dir, "sizes.dcl");
            File.WriteAllLines(dcl, lines);
            Ui.Load(f, dcl);
            // Wasted space counts every file of a group but its first: 2 + 1536 + 1 GB.
            Assert.Equal("1.00 GB in wasted space", f.statusBarPanel3.Text);
            f.listView1.Items[2].Checked = true;
            f.listView1.Items[3].Checked = true;
            // Rows 2 and 3: 2 + 1536 = 1538 bytes, 1.50 KB.
            Assert.Equal("2 items checked (1.50 KB)", f.TotalCheckedItems());
            f.listView1.Items[5].Checked = true;
            // Row 5 adds 2 MB, so 2 MB plus 1538 bytes shows as 2.00 MB.
            Assert.Equal("3 items checked (2.00 MB)", f.TotalCheckedItems());
            f.Close();
        }
    }
}
