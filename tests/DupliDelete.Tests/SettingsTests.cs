/*
 * Checks the INI settings reader and writer on a temporary file, the first start of the main form,
 * and that an exception reaching the message loop is shown in a dialog the program survives when
 * it is ignored. The last test runs the program's own entry point and steers it with a WinForms
 * timer that clicks the File menu through the mouse helper, so the order of ticks, dialogs and the
 * final close matters.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

namespace DupliDelete.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ValueMissingKeyAndPluralListReadBackAsWritten()
        {
            string ini = Path.GetTempFileName();
            File.WriteAllLines(ini, new[] { "a=1", "folder_exclusions=/x", "b=two", "folder_exclusions=/y" });

            INIWriter.WriteSettings(ini, "b", "three");
            // The plural list is written where its first entry stood: the old /x and /y lines are
            // dropped, the empty entry is kept as "folder_exclusions=", and b stays after them, as
            // the final assertion expects.
            INIWriter.WritePluralSettings(ini, "folder_exclusions", new[] { "/y", "", "/z" });

            Assert.Equal("three", INIReader.ReadSettings(ini, "b"));
            Assert.Equal(1, INIReader.ReadSettingsInt(ini, "a"));
            // A missing key reads back as an empty string and, as a number, as 0.
            Assert.Equal("", INIReader.ReadSettings(ini, "missing"));
            Assert.Equal(0, INIReader.ReadSettingsInt(ini, "missing"));
            Assert.Equal(new[] { "/y", "", "/z" }, INIReader.ReadPluralSettings(ini, "folder_exclusions"));
            Assert.Equal(new[] { "a=1", "folder_exclusions=/y", "folder_exclusions=", "folder_exclusions=/z", "b=three" }, File.ReadAllLines(ini));
        }

        [Fact]
        public void FirstStartWelcomesWritesEmptyExclusionsAndAppliesSettingsToTheList()
        {
            Ui.Options();
            Form1 f = new Form1();
            var seen = Ui.Answer(() => f.Show());

            Assert.Contains(seen, s => s.StartsWith("Welcome!"));
            Assert.Equal(3, f.listView1.Columns.Count);
            Assert.Equal(new[] { "File", "Size", "Date Modified" }, new[] { f.listView1.Columns[0].Text, f.listView1.Columns[1].Text, f.listView1.Columns[2].Text });
            Assert.True(f.listView1.Button);      // show_delete=1
            Assert.False(f.listView1.Button2);    // show_link=0
            Assert.True(f.listView1.SemiSelect);  // highlight_items=1
            Assert.Equal("DupliDelete 0.1", f.Text);
            // Showing the form once turns first_time off, so later starts skip the welcome.
            Assert.Equal(0, INIReader.ReadSettingsInt(Ui.Ini, "first_time"));
            f.Close();
        }

        [Fact]
        public void AnErrorThatReachesTheMessageLoopIsShownAndTheProgramGoesOnWhenIgnored()
        {
            Ui.Options("first_time=0", "dont_warn_ntfs=1", "update_check=1");
            string bad = Path.Combine(Ui.Folder(), "notes.dcl");
            File.WriteAllText(bad, "not a list");
            bool alive = false, ignored = false;
            int step = 0;
            // File > Load file list by the real mouse, once the program's own window is up.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                Form1 main = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                // Nothing is clicked while the main form is not open yet or while a modal window,
                // such as the file chooser or the error dialog, is showing.
                if (main == null || Application.OpenForms.Cast<Form>().Any(w => w.Modal))
                    return;
                ToolStripMenuItem file = Ui.Field<ToolStripMenuItem>(main, "fileToolStripMenuItem");
                ToolStripItem item = file.DropDown.Visible ? Ui.Field<ToolStripMenuItem>(main, "loadFileListToolStripMenuItem") : file;
                // File is clicked again every half second until its menu is open, then Load once.
                if (step >= 0 && (file.DropDown.Visible || step++ % 5 == 0))
                {
                    Ui.ClickAt(item.Owner, item.Bounds.X + 10, item.Bounds.Y + item.Bounds.Height / 2, () => true);
                    if (file.DropDown.Visible)
                        step = -1;
                }
                // The program is closed from its own message loop only: a close made while the
                // error dialog's loop is still winding down ends that loop, and Run never returns.
                else if (ignored && !new System.Diagnostics.StackTrace().GetFrames().Any(fr => fr.GetMethod().Name == "ShowDialog"))
                {
                    t.Stop();
                    // alive records that the main window is still visible after the error was
                    // ignored.
                    alive = main.Visible;
                    main.Close();
                }
            };
            t.Start();
            // The entry point runs the whole program; Ui.FileName answers the load dialog with the
            // bad list, and the last handler sets ignored and presses Ignore so the timer can then
            // close the program.
            var seen = Ui.Answer(() => typeof(Form1).Assembly.EntryPoint.Invoke(null, null), Ui.FileName(bad), d => { ignored = true; Ui.Click("Ignore")(d); });
            t.Dispose();   // used after the run, so the collector does not take the ticking timer
            Assert.Contains(seen, s => s.Contains("An unhandled exception has occurred"));
            Assert.True(alive);
        }
    }
}
