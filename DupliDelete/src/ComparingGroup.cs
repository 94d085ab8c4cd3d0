/*
 * Walks the owner's list on a worker thread, treating each row with IndentCount 0 as a group
 * header and the IndentCount 1 rows right after it as that group's files. Each file is compared
 * byte by byte against the group's first file, and the header keeps the highest code seen. The
 * progress bar moves through BeginInvoke, so the worker never waits for the window. The closing
 * steps run through Invoke on the window's thread: they clear GlobalBuffers.working, redraw the
 * list and close the window.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Compares the files of every group in the owner's list byte by byte and sets each header's
    /// group_comparison_result: 1 all identical, 2 not all identical, 3 a file could not be read.
    /// Cancel stops after the group being compared.
    /// </summary>
    public class ComparingGroup : ProgressWindow
    {
        public ComparingGroup()
        {
            this.Text = "Comparing...";
            this.label1.Text = "Comparing the files of each group byte by byte...";
            this.Load += new System.EventHandler(this.ComparingGroup_Load);
        }

        private void ComparingGroup_Load(object sender, EventArgs e)
        {
            // working is set before the thread starts and stays true until the worker's last step
            // clears it on the window's thread.
            GlobalBuffers.working = true;
            Thread t = new Thread(new ThreadStart(CompareGroups));
            t.Start();
        }

        private void CompareGroups()
        {
            Form1 f1 = (Form1)this.Owner;
            int count = f1.listView1.Items.Count;
            // The row count is read once, and cancel_clicked is checked only between rows, so
            // Cancel takes effect after the current group.
            for (int i = 0; i < count && !cancel_clicked; i++)
            {
                if (f1.listView1.Items[i].IndentCount != 0)
                    continue;
                ArrayList files = new ArrayList();
                // Collecting stops at the first row that is not indented, which is the next
                // header. A header with one file or none leaves files.Count at most 1, so it keeps
                // result 1.
                for (int j = i + 1; j < count && f1.listView1.Items[j].IndentCount == 1; j++)
                    files.Add(f1.listView1.Items[j].Text);
                int result = 1;
                for (int j = 1; j < files.Count; j++)
                    result = Math.Max(result, CompareFiles((string)files[0], (string)files[j]));
                f1.listView1.Items[i].group_comparison_result = result;
                // Progress counts rows, headers included: row index 4 of 10 rows gives (5 * 100) /
                // 10 = 50.
                int percent = (i + 1) * 100 / count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            this.Invoke(new MethodInvoker(delegate
            {
                GlobalBuffers.working = false;
                f1.listView1.Invalidate();
                Close();
            }));
        }

        /// <summary>
        /// 1 when both files hold the same bytes, 2 when they differ, 3 when one cannot be read.
        /// </summary>
        public static int CompareFiles(string a, string b)
        {
            try
            {
                using (FileStream fa = File.OpenRead(a), fb = File.OpenRead(b))
                {
                    // Files of different lengths are decided as different without reading them.
                    if (fa.Length != fb.Length)
                        return 2;
                    byte[] ba = new byte[65536], bb = new byte[65536];
                    int n;
                    while ((n = fa.Read(ba, 0, ba.Length)) > 0)
                    {
                        int m = 0;
                        while (m < n)
                        {
                            // Read may return fewer bytes than asked, so fb is read until it holds
                            // as many bytes as fa's chunk. A return of 0 means fb ended early.
                            int r = fb.Read(bb, m, n - m);
                            if (r == 0)
                                return 2;
                            m += r;
                        }
                        for (int k = 0; k < n; k++)
                            if (ba[k] != bb[k])
                                return 2;
                    }
                    return 1;
                }
            }
            catch (Exception)
            {
                // Any failure to open or read either file gives 3.
                return 3;
            }
        }
    }
}
