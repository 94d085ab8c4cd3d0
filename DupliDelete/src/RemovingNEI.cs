using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Removes from the owner's list the files that no longer exist, with progress.
    /// </summary>
    public class RemovingNEI : ProgressWindow
    {
        public RemovingNEI()
        {
            this.Text = "Removing nonexistent entries...";
            this.label1.Text = "Removing the entries whose files no longer exist...";
            this.Load += new System.EventHandler(this.RemovingNEI_Load);
        }

        private void RemovingNEI_Load(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(RemoveEntries));
            t.Start();
        }

        /// <summary>
        /// Walks the owner's list from the end and removes each file row whose file is gone; a
        /// header goes with its last file, by the rule the other removals use.
        /// </summary>
        private void RemoveEntries()
        {
            Form1 f1 = (Form1)this.Owner;
            GlobalBuffers.working = true;
            f1.listView1.DontRedraw = true;
            int count = f1.listView1.Items.Count;
            for (int i = count - 1; i > -1 && !cancel_clicked; i--)
            {
                if (f1.listView1.Items[i].IndentCount == 1 && !File.Exists(f1.listView1.Items[i].Text))
                {
                    if (i > 0 && f1.listView1.Items[i - 1].IndentCount == 0 && ((i < f1.listView1.Items.Count - 1 && f1.listView1.Items[i + 1].IndentCount == 0) || i == f1.listView1.Items.Count - 1))
                    {
                        f1.listView1.Items.RemoveAt(i);
                        f1.listView1.Items.RemoveAt(i - 1);
                        i--;
                    }
                    else
                        f1.listView1.Items.RemoveAt(i);
                }
                int percent = (count - i) * 100 / count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            f1.listView1.DontRedraw = false;
            GlobalBuffers.listview_out = (ListViewItem[])f1.listView1.Items.ToArray(typeof(ListViewItem));
            this.Invoke(new MethodInvoker(delegate
            {
                GlobalBuffers.working = false;
                f1.listView1.Invalidate();
                f1.TotalItems();
                f1.statusBarPanel5.Text = f1.TotalCheckedItems();
                f1.EnableArrows(false);
                Close();
            }));
        }
    }
}
