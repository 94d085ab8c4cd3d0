using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// For each group of the owner's list with exactly one checked file K, replaces every other
    /// file X of the group by a hard link to K, as Windows makes one: fsutil hardlink create X K.
    /// X is set aside first and put back when the link fails. With create_undo_list, writes one
    /// line per replaced file to undo_list_path, in the format ParseUndoScript reads.
    /// </summary>
    public class HardLinkWindow : ProgressWindow
    {
        public bool create_undo_list = false;
        public string undo_list_path = "";

        public HardLinkWindow()
        {
            this.Text = "Creating hard links...";
            this.label1.Text = "Replacing duplicates by hard links...";
            this.Load += new System.EventHandler(this.HardLinkWindow_Load);
        }

        private void HardLinkWindow_Load(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(LinkGroups));
            t.Start();
        }

        private void LinkGroups()
        {
            Form1 f1 = (Form1)this.Owner;
            ErrorClass ec = new ErrorClass(f1, "The following files could not be replaced by hard links.");
            ArrayList undo = new ArrayList();
            int count = f1.listView1.Items.Count;
            GlobalBuffers.working = true;
            for (int i = 0; i < count && !cancel_clicked; i++)
            {
                if (f1.listView1.Items[i].IndentCount != 0)
                    continue;
                int last = i;
                int checked_index = -1, checked_count = 0;
                while (last + 1 < count && f1.listView1.Items[last + 1].IndentCount == 1)
                {
                    last++;
                    if (f1.listView1.Items[last].Checked)
                    {
                        checked_index = last;
                        checked_count++;
                    }
                }
                // A group without exactly one checked file is passed over.
                if (checked_count != 1)
                    continue;
                string k = f1.listView1.Items[checked_index].Text;
                bool linked = false;
                for (int j = i + 1; j <= last; j++)
                {
                    if (j == checked_index)
                        continue;
                    string x = f1.listView1.Items[j].Text;
                    string error = Link(x, k);
                    if (error != null)
                    {
                        ec.AddError(x, error);
                        continue;
                    }
                    undo.Add("<copy>\"" + k + "\",?,\"" + x + "\"");
                    f1.listView1.Items[j].ImageIndex = 2;
                    linked = true;
                }
                if (linked)
                {
                    f1.listView1.Items[i].ImageIndex = 2;
                    f1.listView1.Items[checked_index].ImageIndex = 2;
                }
                int percent = (i + 1) * 100 / count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            if (create_undo_list)
                File.WriteAllLines(undo_list_path, (string[])undo.ToArray(typeof(string)));
            GlobalBuffers.listview_out = (ListViewItem[])f1.listView1.Items.ToArray(typeof(ListViewItem));
            ec.ShowErrorWindow();
            this.Invoke(new MethodInvoker(delegate
            {
                GlobalBuffers.working = false;
                f1.listView1.Invalidate();
                Close();
            }));
        }

        /// <summary>
        /// Makes x a hard link to k; returns null, or why it failed, with x as it was.
        /// </summary>
        private static string Link(string x, string k)
        {
            string aside = x + ".hardlink_old";
            try
            {
                File.Move(x, aside);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            string output;
            try
            {
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("fsutil", "hardlink create \"" + x + "\" \"" + k + "\"");
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;
                System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi);
                output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode == 0 && File.Exists(x))
                {
                    File.Delete(aside);
                    return null;
                }
            }
            catch (Exception ex)
            {
                output = ex.Message;
            }
            if (File.Exists(x))
                File.Delete(x);
            File.Move(aside, x);
            return output.Trim();
        }
    }
}
