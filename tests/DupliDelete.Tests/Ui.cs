using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DupliDelete;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DupliDelete.Tests
{
    /// <summary>
    /// Test helpers: options.ini as a new install has it, and answers for the modal windows that
    /// a job opens (message boxes and dialogs), since under Mono they would wait for a person.
    /// </summary>
    static class Ui
    {
        public static string Ini { get { return Application.StartupPath + "\\options.ini"; } }

        /// <summary>Resets options.ini to the shipped one, then sets key=value pairs.</summary>
        public static void Options(params string[] pairs)
        {
            File.Copy(Path.Combine(Application.StartupPath, "shipped_options.ini"), Path.Combine(Application.StartupPath, "options.ini"), true);
            foreach (string p in pairs)
                INIWriter.WriteSettings(Ini, p.Substring(0, p.IndexOf('=')), p.Substring(p.IndexOf('=') + 1));
        }

        /// <summary>
        /// Runs the action; each modal window that opens meanwhile is handed to the next handler,
        /// which answers it. Returns the titles and texts of the windows answered.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] handlers)
        {
            List<string> seen = new List<string>();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(handlers);
            HashSet<Form> done = new HashSet<Form>();
            Exception failed = null;
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || !f.Visible || done.Contains(f))
                        continue;
                    done.Add(f);
                    seen.Add(f.Text + ": " + string.Join(" ", AllControls(f).OfType<Label>().Select(l => l.Text)) + Describe(f));
                    // Answered after this tick returns, so a window that the answer opens in
                    // turn is seen by a later tick.
                    Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : (w => w.Close());
                    // A progress window can close itself before a tick sees it; its Wait is then
                    // passed over, so the next window still gets its own answer.
                    if (answer == Wait && !(f is ProgressWindow || f is DeletingFolderWindow || f is FindingDialog))
                        answer = queue.Count > 0 ? queue.Dequeue() : (w => w.Close());
                    // An answer that fails closes its window, and the test fails with its error:
                    // Mono drops an exception thrown in BeginInvoke, and the window would wait.
                    Form form = f;
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        try { answer(form); }
                        catch (Exception e) { failed = failed ?? e; form.Close(); }
                    }));
                }
            };
            t.Start();
            try { action(); }
            finally { t.Stop(); t.Dispose(); }
            if (failed != null)
                throw new InvalidOperationException("The answer to a window failed", failed);
            return seen;
        }

        static string Describe(Form f)
        {
            // Mono's message box draws its text itself; it keeps it in a private field.
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? "" : (string)fi.GetValue(f);
        }

        /// <summary>A handler that clicks the button whose text, without '&amp;', is given.</summary>
        public static Action<Form> Click(string button)
        {
            return f => AllControls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        public static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in AllControls(child))
                    yield return g;
            }
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>A handler that types a path into a file dialog and presses its Open or Save.</summary>
        public static Action<Form> FileName(string path)
        {
            return f =>
            {
                AllControls(f).Where(c => c.GetType() == typeof(ComboBox)).Last().Text = path;
                AllControls(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            };
        }

        /// <summary>A handler that picks a folder in a folder browser and presses OK.</summary>
        public static Action<Form> Browse(string path)
        {
            return f =>
            {
                ((FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).SelectedPath = path;
                Click("OK")(f);
            };
        }

        /// <summary>A handler that leaves a progress window to finish by itself.</summary>
        public static readonly Action<Form> Wait = f => { };

        /// <summary>Pumps the UI thread until the condition holds (or the seconds pass).</summary>
        public static bool Until(Func<bool> condition, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>Raises a control's own mouse event (OnMouseMove, OnMouseDown, ...).</summary>
        public static void Mouse(Control c, string on, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            c.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(MouseEventArgs) }, null)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
        [DllImport("libX11.so.6")] static extern IntPtr XStringToKeysym(string name);
        [DllImport("libX11.so.6")] static extern uint XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, UIntPtr delay);
        static IntPtr x_display_open;
        static IntPtr x_display { get { return x_display_open != IntPtr.Zero ? x_display_open : (x_display_open = XOpenDisplay(IntPtr.Zero)); } }

        /// <summary>
        /// A click of the real mouse (through the X server, as a user's click comes) at a point of
        /// the control, then the UI thread pumped until the condition holds.
        /// </summary>
        public static void ClickAt(Control c, int x, int y, Func<bool> until)
        {
            System.Drawing.Point p = c.PointToScreen(new System.Drawing.Point(x, y));
            XTestFakeMotionEvent(x_display, -1, p.X, p.Y, UIntPtr.Zero);
            XTestFakeButtonEvent(x_display, 1, true, UIntPtr.Zero);
            XTestFakeButtonEvent(x_display, 1, false, UIntPtr.Zero);
            XFlush(x_display);
            Until(until);
        }

        /// <summary>
        /// Clicks the list's down arrow (on the screen) until its top row is the given one; a
        /// click lost under load is tried again.
        /// </summary>
        public static void ScrollDownTo(CustomControls.ListViewPlus lv, int top_index)
        {
            for (int n = 0; n < top_index + 5 && lv.TopIndex < top_index; n++)
            {
                int top = lv.TopIndex;
                ClickAt(lv.vScrollBar1, 8, lv.vScrollBar1.Height - 8, () => lv.TopIndex > top);
            }
        }

        /// <summary>Clicks a row's checkbox (the list at its top) where the list draws it.</summary>
        public static void Tick(CustomControls.ListViewPlus lv, int row)
        {
            int state = lv.Items[row].CheckState;
            Until(() => lv.Items[row].IndentCount == 0 || lv.Items[row].IndentFactor > 0);   // painted
            ClickAt(lv, lv.Items[row].IndentCount == 0 ? 12 : lv.Items[row].IndentFactor - 9, 21 + 21 * row + 8, () => lv.Items[row].CheckState != state);
        }

        /// <summary>
        /// A key of the real keyboard (an X keysym name such as "Delete"): it reaches whatever
        /// control holds the focus.
        /// </summary>
        public static void Key(string keysym, Func<bool> until)
        {
            uint code = XKeysymToKeycode(x_display, XStringToKeysym(keysym));
            XTestFakeKeyEvent(x_display, code, true, UIntPtr.Zero);
            XTestFakeKeyEvent(x_display, code, false, UIntPtr.Zero);
            XFlush(x_display);
            Until(until);
        }

        static readonly string root = Path.Combine(Path.GetTempPath(), "duplidelete-tests");

        static Ui()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        /// <summary>A fresh folder for one test's files, under one root that each run clears.</summary>
        public static string Folder()
        {
            string dir = Path.Combine(root, Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a file of the given size (filled with fill), last written minutes_ago, and
        /// returns its path as the list shows it: folder + "\\" + name.
        /// </summary>
        public static string MakeFile(string folder, string name, int size, int minutes_ago, byte fill = 65)
        {
            Directory.CreateDirectory(folder);
            string path = folder + "\\" + name;
            File.WriteAllBytes(path, Enumerable.Repeat(fill, size).ToArray());
            File.SetLastWriteTime(path, DateTime.Now.AddMinutes(-minutes_ago));
            return path;
        }

        /// <summary>
        /// Writes a .dcl list (ImportList's format) of the given groups of files, each file with
        /// its size and date; a group's header carries "Yes".
        /// </summary>
        public static string Dcl(params string[][] groups)
        {
            var lines = new System.Collections.Generic.List<string>();
            foreach (string[] g in groups)
            {
                lines.Add(".?..?..?.Yes");
                foreach (string p in g)
                {
                    long n = new FileInfo(p).Length;
                    lines.Add(p + ".?." + n + (n == 1 ? " byte" : " bytes") + ".?." + new FileInfo(p).LastWriteTime + ".?.");
                }
            }
            string dcl = Path.Combine(Folder(), "list.dcl");
            File.WriteAllLines(dcl, lines);
            return dcl;
        }

        /// <summary>Opens a .dcl through File > Load file list, as a user does.</summary>
        public static void Load(Form1 f, string dcl)
        {
            Answer(() => Field<ToolStripMenuItem>(f, "loadFileListToolStripMenuItem").PerformClick(), FileName(dcl));
        }

        public static void Press(Form1 f, string item)
        {
            object o = Field<object>(f, item);
            if (o is ToolStripItem)
                ((ToolStripItem)o).PerformClick();
        }

        public static string[] Texts(Form1 f)
        {
            return Enumerable.Range(0, f.listView1.Items.Count).Select(i => f.listView1.Items[i].Text).ToArray();
        }

        public static int[] Checked(Form1 f)
        {
            return Enumerable.Range(0, f.listView1.Items.Count).Where(i => f.listView1.Items[i].IndentCount == 1 && f.listView1.Items[i].CheckState == 1).ToArray();
        }

        /// <summary>A Form1 shown as the program shows it, with the result columns made.</summary>
        public static Form1 MainForm()
        {
            Form1 f = new Form1();
            Answer(() => f.Show());
            return f;
        }
    }
}
