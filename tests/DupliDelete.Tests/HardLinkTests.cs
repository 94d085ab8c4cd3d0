/*
 * Tests replacing duplicates with hard links to the checked file, the undo script written along
 * the way, and a link that cannot be made. Hard linking starts from toolStripButton3 and is
 * answered with two Yes or No windows, then a file name for the script and a wait. The script is
 * then run through the RunUndoScript window. SameFile tells whether two paths share their data by
 * appending to the first one and comparing, so every call changes a file's contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    /// <summary>Hard links (stubs/fsutil on PATH) and the undo script.</summary>
    public class HardLinkTests
    {
        Form1 f;
        string dir;

        void Start()
        {
            Ui.Options("first_time=0", "dont_warn_ntfs=1", "update_check=1");
            dir = Ui.Folder();
            f = Ui.MainForm();
        }

        /// <summary>
        /// A character appended to a shows up in b only when both paths name the same data.
        /// </summary>
        static bool SameFile(string a, string b)
        {
            File.AppendAllText(a, "+");
            return File.ReadAllText(a) == File.ReadAllText(b);
        }

        [Fact]
        public void HardLinkingSharesTheCheckedFileAndTheUndoScriptGivesEachPathItsOwnCopyAgain()
        {
            Start();
            string a = Ui.MakeFile(dir, "a.txt", 8, 1), k = Ui.MakeFile(dir, "k.txt", 8, 1), c = Ui.MakeFile(dir, "c.txt", 8, 1);
            string d = Ui.MakeFile(dir, "d.txt", 4, 1), e = Ui.MakeFile(dir, "e.txt", 4, 1);
            Ui.Load(f, Ui.Dcl(new[] { a, k, c }, new[] { d, e }));
            f.listView1.Items[2].Checked = true;   // k; the second group has none checked
            string script = Path.Combine(dir, "undo.dds");

            // The windows come in this order: two Yes questions, a file dialog for undo.dds, then
            // the progress wait.
            Ui.Answer(() => Ui.Press(f, "toolStripButton3"), Ui.Click("Yes"), Ui.Click("Yes"), Ui.FileName(script), Ui.Wait);

            // a and c now share k's data, while the second group, with nothing checked, is left
            // alone.
            Assert.True(SameFile(k, a) && SameFile(k, c));
            Assert.False(SameFile(d, e));
            // Rows 0 to 3, the header and group 1, carry image 2; group 2's three rows carry -1.
            Assert.Equal(new[] { 2, 2, 2, 2, -1, -1, -1 }, Enumerable.Range(0, 7).Select(i => f.listView1.Items[i].ImageIndex).ToArray());
            // One line for each linked path: <copy>, the kept file, ?, and the path to restore.
            Assert.Equal(new[] { "<copy>\"" + k + "\",?,\"" + a + "\"", "<copy>\"" + k + "\",?,\"" + c + "\"" }, File.ReadAllLines(script));

            ListView rows = null;
            Ui.Answer(() => Ui.Press(f, "runUndoScriptToolStripMenuItem"), Ui.FileName(script), w =>
            {
                rows = ((RunUndoScript)w).listView1;
                Ui.Click("Run")(w);
                w.Close();
            });
            // The first row reads action Copy, source k, target a, result Restored.
            Assert.Equal(new[] { "Copy", k, a, "Restored" }, rows.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
            // After the run, a and c are separate files again.
            Assert.False(SameFile(k, a) || SameFile(k, c));
            // Both copies came from k, so a's text matches the start of c's.
            Assert.Equal(File.ReadAllText(a), File.ReadAllText(c).Substring(0, File.ReadAllText(a).Length));
            f.Close();
        }

        [Fact]
        public void TheUndoScriptKeepsAFileItCannotRestore()
        {
            Start();
            string a = Ui.MakeFile(dir, "a.txt", 8, 1), k = Ui.MakeFile(dir, "k.txt", 8, 1);
            Ui.Load(f, Ui.Dcl(new[] { a, k }));
            // Ticking row 2 checks k.
            Ui.Tick(f.listView1, 2);               // k stays, a becomes a link to it
            string script = Path.Combine(dir, "undo.dds");
            Ui.Answer(() => Ui.Press(f, "toolStripButton3"), Ui.Click("Yes"), Ui.Click("Yes"), Ui.FileName(script), Ui.Wait);
            // With k deleted, a is left as the only name of the shared data, and there is nothing
            // to copy back from.
            File.Delete(k);

            Ui.Answer(() => Ui.Press(f, "runUndoScriptToolStripMenuItem"), Ui.FileName(script), w => { Ui.Click("Run")(w); w.Close(); });
            // a keeps its eight original bytes.
            Assert.Equal(new string('A', 8), File.ReadAllText(a));
            f.Close();
        }

        [Fact]
        public void AFailedLinkKeepsTheFileAndIsReported()
        {
            Start();
            string a = Ui.MakeFile(dir, "a.txt", 8, 1), k = Ui.MakeFile(dir, "k.txt", 8, 1);
            Ui.Load(f, Ui.Dcl(new[] { a, k }));
            f.listView1.Items[2].Checked = true;
            File.Delete(k);                        // nothing to link to

            // The second question is answered No, and no file dialog follows.
            var seen = Ui.Answer(() => Ui.Press(f, "toolStripButton3"), Ui.Click("Yes"), Ui.Click("No"), Ui.Wait, Ui.Click("OK"));

            Assert.Contains(seen, s => s.StartsWith("Errors: The following files could not be replaced by hard links."));
            Assert.Equal(new string('A', 8), File.ReadAllText(a));
            // Apart from the .dcl, a.txt is the only file left; no temporary file remains.
            Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(dir).Where(p => !p.EndsWith(".dcl")).Select(Path.GetFileName).ToArray());
            // The header gets no hard-link image.
            Assert.Equal(-1, f.listView1.Items[0].ImageIndex);
            f.Close();
        }
    }
}
