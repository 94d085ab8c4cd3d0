/*
 * Drives the four check dialogs of Form1 against one loaded list of two duplicate groups, and
 * asserts which rows end up checked. Start writes the options, makes a temporary folder and a main
 * form, and loads a .dcl built from five files; every test calls it first. Each dialog is opened
 * by pressing a named toolbar or menu item inside Ui.Answer, whose handler fills the dialog's
 * controls and then clicks a button. Results are read back as row indexes through Ui.Checked, and
 * the checked totals through statusBarPanel5.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>Check by folder, by extension, by string, and the special (size) check.</summary>
    public class CheckDialogTests
    {
        /// <summary>
        /// The form under test; Start sets it and every test closes it last.
        /// </summary>
        Form1 f;

        /// <summary>
        /// Rows: 0 header, 1 a/keep.txt (10), 2 b/Match.TXT (20), 3 header, 4 a/match.log (2048),
        /// 5 a/other.txt (30), 6 b/match.txt (5000).
        /// </summary>
        string Start()
        {
            Ui.Options("first_time=0", "dont_warn_ntfs=1", "update_check=1");
            string dir = Ui.Folder();
            f = Ui.MainForm();
            // Rows 1 and 2 form the first group and rows 4 to 6 the second, under headers at rows
            // 0 and 3; the third MakeFile argument is the size in bytes.
            Ui.Load(f, Ui.Dcl(
                new[] { Ui.MakeFile(dir + "/a", "keep.txt", 10, 1), Ui.MakeFile(dir + "/b", "Match.TXT", 20, 1) },
                new[] { Ui.MakeFile(dir + "/a", "match.log", 2048, 1), Ui.MakeFile(dir + "/a", "other.txt", 30, 1), Ui.MakeFile(dir + "/b", "match.txt", 5000, 1) }));
            return dir;
        }

        /// <summary>Checks the listed folders (all others unchecked) in a dialog's folder list.</summary>
        static void Folders(ListView lv, params string[] folders)
        {
            // Every row is set, so folders not named end unchecked; a name must equal the row text
            // exactly, trailing backslash included.
            foreach (ListViewItem lvi in lv.Items)
                lvi.Checked = folders.Contains(lvi.Text);
        }

        [Fact]
        public void CheckInFolderChecksTheFilesOfTheChosenFoldersOrTheFirstOfEachGroup()
        {
            string dir = Start();
            // Only folder b is ticked, which gives rows 2 (b/Match.TXT) and 6 (b/match.txt).
            Ui.Answer(() => Ui.Press(f, "toolStripButton17"), d => { Folders(((CheckAllInFolder)d).listView1, dir + "/b"); Ui.Click("OK")(d); });
            Assert.Equal(new[] { 2, 6 }, Ui.Checked(f));

            // This run starts with rows 2 and 6 checked, and neither stays checked, so the dialog
            // replaces earlier checks instead of adding to them.
            Ui.Answer(() => Ui.Press(f, "toolStripButton17"), d =>
            {
                CheckAllInFolder c = (CheckAllInFolder)d;
                Folders(c.listView1, dir + "/a");
                c.checkBox2.Checked = true;
                Ui.Click("OK")(d);
            });
            // Folder a holds rows 1, 4 and 5; with checkBox2 on, only rows 1 and 4, the first file
            // of each group, end checked.
            Assert.Equal(new[] { 1, 4 }, Ui.Checked(f));
            // 10 + 2048 = 2058 bytes, which is 2.0098 KB, shown as 2.00 KB.
            Assert.Equal("2 items checked (2.00 KB)", f.statusBarPanel5.Text);
            f.Close();
        }

        [Fact]
        public void CheckByExtensionMatchesWithOrWithoutCaseAndTheFirstOfEachGroup()
        {
            Start();
            // Each run clears all checks first, so a result holds only what that one dialog
            // checked.
            Func<Action<CheckAllByExtension>, int[]> run = set =>
            {
                Ui.Press(f, "uncheckAllItemsToolStripMenuItem");
                Ui.Answer(() => Ui.Press(f, "toolStripButton18"), d => { ((CheckAllByExtension)d).textBox1.Text = "txt"; set((CheckAllByExtension)d); Ui.Click("OK")(d); });
                return Ui.Checked(f);
            };
            // Plain "txt" takes all four .txt rows, Match.TXT at row 2 included.
            Assert.Equal(new[] { 1, 2, 5, 6 }, run(d => { }));
            // checkBox3 drops row 2, whose extension differs from "txt" only in case.
            Assert.Equal(new[] { 1, 5, 6 }, run(d => d.checkBox3.Checked = true));
            // With checkBox4, rows 2 and 6 fall out, which leaves keep.txt and other.txt.
            Assert.Equal(new[] { 1, 5 }, run(d => d.checkBox4.Checked = true));
            // Two extensions separated by a semicolon and a space also take row 4, match.log.
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, run(d => d.textBox1.Text = "txt; log"));
            // Row 4 is checked inside the handler, after the clearing, and with checkBox1 it stays
            // checked although "txt" does not match it.
            Assert.Equal(new[] { 1, 2, 4, 5, 6 }, run(d => { f.listView1.Items[4].Checked = true; d.checkBox1.Checked = true; }));   // keeps match.log
            f.Close();
        }

        [Fact]
        public void CheckByStringMatchesWithOrWithoutCaseInTheCheckedFoldersAndTheFirstOfEachGroup()
        {
            string dir = Start();
            string[] listed = null;
            // listed keeps the folder list as the dialog shows it, for the assertion after the
            // first run.
            Func<Action<CheckByString>, int[]> run = set =>
            {
                Ui.Press(f, "uncheckAllItemsToolStripMenuItem");
                Ui.Answer(() => Ui.Press(f, "checkbyString"), d =>
                {
                    CheckByString c = (CheckByString)d;
                    listed = c.listView1.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    c.textBox1.Text = "match";
                    set(c);
                    Ui.Click("OK")(d);
                });
                return Ui.Checked(f);
            };
            // With no options set, "match" finds rows 2, 4 and 6 in any case.
            Assert.Equal(new[] { 2, 4, 6 }, run(d => { }));
            // Folders are listed as the forward-slash path with a backslash at the end.
            Assert.Equal(new[] { dir + "/a\\", dir + "/b\\" }, listed);
            // checkBox2 drops row 2, Match.TXT.
            Assert.Equal(new[] { 4, 6 }, run(d => d.checkBox2.Checked = true));
            // checkBox4 keeps rows 2 and 4 and drops row 6.
            Assert.Equal(new[] { 2, 4 }, run(d => d.checkBox4.Checked = true));
            // With only folder b left ticked, the matches are rows 2 and 6, the two there.
            Assert.Equal(new[] { 2, 6 }, run(d => { d.checkBox3.Checked = true; Folders(d.listView1, dir + "/b\\"); }));
            f.Close();
        }

        [Fact]
        public void CheckSpecialChecksTheFilesWithinTheSizeRange()
        {
            Start();
            // Row 1 is checked beforehand and is unchecked afterwards, so this dialog also
            // replaces earlier checks.
            f.listView1.Items[1].Checked = true;
            Ui.Answer(() => Ui.Press(f, "toolStripButton19"), d =>
            {
                CheckSpecial c = (CheckSpecial)d;
                // The range runs from 15 to 3 KB = 3072 bytes: sizes 20, 2048 and 30 fall inside
                // it, while 10 and 5000 do not.
                c.numericUpDown1.Value = 15;
                c.numericUpDown2.Value = 3;
                c.comboBox2.SelectedIndex = 1;   // KB
                Ui.Click("OK")(d);
            });
            Assert.Equal(new[] { 2, 4, 5 }, Ui.Checked(f));
            // 20 + 2048 + 30 = 2098 bytes, which is 2.0488 KB, shown as 2.04 KB: the two decimals
            // are cut, not rounded.
            Assert.Equal("3 items checked (2.04 KB)", f.statusBarPanel5.Text);
            f.Close();
        }

        [Fact]
        public void CancelChangesNothingAndAnEmptyEntryIsRefused()
        {
            Start();
            // This is the one check that must outlast every refused or cancelled dialog.
            f.listView1.Items[5].Checked = true;
            // OK on an empty extension box brings up the message, and Cancel then closes the
            // dialog.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton18"), d => { Ui.Click("OK")(d); Ui.Click("Cancel")(d); });
            Assert.Contains(seen, s => s.Contains("Please enter at least one extension."));
            seen = Ui.Answer(() => Ui.Press(f, "checkbyString"), d => { Ui.Click("OK")(d); Ui.Click("Cancel")(d); });
            Assert.Contains(seen, s => s.Contains("Please enter the text to look for."));
            // A ticked folder and then a changed size, each followed by Cancel, leave the list's
            // checks as they were.
            Ui.Answer(() => Ui.Press(f, "toolStripButton17"), d => { ((CheckAllInFolder)d).listView1.Items[0].Checked = true; Ui.Click("Cancel")(d); });
            Ui.Answer(() => Ui.Press(f, "toolStripButton19"), d => { ((CheckSpecial)d).numericUpDown2.Value = 100; Ui.Click("Cancel")(d); });
            Assert.Equal(new[] { 5 }, Ui.Checked(f));
            f.Close();
        }
    }
}
