using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
                    if (queue.Count > 0)
                        queue.Dequeue()(f);
                    else
                        f.Close();
                }
            };
            t.Start();
            try { action(); }
            finally { t.Stop(); t.Dispose(); }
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

        public static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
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
