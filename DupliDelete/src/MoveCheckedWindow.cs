/*
 * Asks the user for a destination folder when the window loads, then moves the owner form's
 * checked file rows there on a background thread. The worker walks the checked indexes from last
 * to first, so removing a row never shifts a row still to be processed. It reports progress
 * through the form's own thread. At the end it refreshes the owner's totals and closes the window;
 * moves that fail are gathered and shown together.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Asks for a folder and moves the owner's checked files there, with progress and Cancel;
    /// the moved rows leave the list.
    /// </summary>
    public class MoveCheckedWindow : ProgressWindow
    {
        private string folder;

        public MoveCheckedWindow()
        {
            this.Text = "Moving checked files...";
            this.label1.Text = "Moving the checked files...";
            this.Load += new System.EventHandler(this.MoveCheckedWindow_Load);
        }

        private void MoveCheckedWindow_Load(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Specify the folder where you want the checked duplicates moved to.";
            fbd.ShowNewFolderButton = true;
            // A cancelled dialog or an empty path ends the window without moving anything.
            if (fbd.ShowDialog() != DialogResult.OK || fbd.SelectedPath == "")
            {
                // Close is queued to run after the Load handler has returned, rather than being
                // called from inside it.
                this.BeginInvoke(new MethodInvoker(Close));
                return;
            }
            folder = fbd.SelectedPath;
            // The moving runs off the UI thread, so every later touch of this window's controls
            // goes through BeginInvoke or Invoke.
            Thread t = new Thread(new ThreadStart(MoveChecked));
            t.Start();
        }

        /// <summary>
        /// Moves each checked file into the chosen folder and removes its row by DeleteAll's rule:
        /// a header goes with the last file of its group. Walks from the end so a removal never
        /// shifts a row still to be moved.
        /// </summary>
        private void MoveChecked()
        {
            Form1 f1 = (Form1)this.Owner;
            ErrorClass ec = new ErrorClass(f1, "The following files could not be moved.");
            ArrayList checked_items = f1.GlobalBuffers_GetCheckedIndexes();
            GlobalBuffers.working = true;
            f1.listView1.DontRedraw = true;
            for (int i1 = checked_items.Count - 1; i1 > -1 && !cancel_clicked; i1--)
            {
                int i = (int)checked_items[i1];
                // Stale indexes past the shrunken list, header rows (indent other than 1) and
                // unchecked rows are skipped.
                if (i >= f1.listView1.Items.Count || f1.listView1.Items[i].IndentCount != 1 || !f1.listView1.Items[i].Checked)
                    continue;
                string file = f1.listView1.Items[i].Text;
                try
                {
                    // The destination keeps only the part of the name after the last backslash; if
                    // the move throws, the row stays and the error is recorded.
                    File.Move(file, folder + "\\" + file.Substring(file.LastIndexOf('\\') + 1));
                }
                catch (Exception ex)
                {
                    ec.AddError(file, ex.Message);
                    continue;
                }
                // A header is removed with its file when the file is its only child. For rows
                // H,F,H,F,F, moving index 1 removes rows 1 and 0, while moving index 4 removes
                // only row 4.
                if (i > 0 && f1.listView1.Items[i - 1].IndentCount == 0 && (i < f1.listView1.Items.Count - 1 && f1.listView1.Items[i + 1].IndentCount == 0 || i == f1.listView1.Items.Count - 1))
                {
                    f1.listView1.Items.RemoveAt(i);
                    f1.listView1.Items.RemoveAt(i - 1);
                }
                else
                    f1.listView1.Items.RemoveAt(i);
                // With 4 checked items, the first pass (i1=3) gives (4-3)*100/4 = 25.
                int percent = (checked_items.Count - i1) * 100 / checked_items.Count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            f1.listView1.DontRedraw = false;
            GlobalBuffers.listview_out = (ListViewItem[])f1.listView1.Items.ToArray(typeof(ListViewItem));
            ec.ShowErrorWindow();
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
