/*
 * Copies the checked file rows of the owner's list into the folder path held in Tag, on a worker
 * thread with progress and Cancel. Failures are collected in an ErrorClass and shown together once
 * the loop ends, before the window closes.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Copies the owner's checked files into the folder given in Tag, with progress and Cancel.
    /// </summary>
    public class CopyingWindow : ProgressWindow
    {
        public CopyingWindow()
        {
            this.Text = "Copying checked files...";
            this.label1.Text = "Copying the checked files...";
            this.Load += new System.EventHandler(this.CopyingWindow_Load);
        }

        private void CopyingWindow_Load(object sender, EventArgs e)
        {
            Thread t = new Thread(new ThreadStart(CopyChecked));
            t.Start();
        }

        /// <summary>
        /// Copies each checked file into the folder given in Tag; the list is not changed.
        /// </summary>
        private void CopyChecked()
        {
            Form1 f1 = (Form1)this.Owner;
            ErrorClass ec = new ErrorClass(f1, "The following files could not be copied.");
            ArrayList checked_items = f1.GlobalBuffers_GetCheckedIndexes();
            GlobalBuffers.working = true;
            for (int i = 0; i < checked_items.Count && !cancel_clicked; i++)
            {
                string file = f1.listView1.Items[(int)checked_items[i]].Text;
                // Only file rows are copied. Checked header rows are skipped, but they still count
                // toward the progress.
                if (f1.listView1.Items[(int)checked_items[i]].IndentCount != 1)
                    continue;
                try
                {
                    // The target is the Tag folder plus the text after the last backslash.
                    // File.Copy without overwrite throws when the target exists, so a second file
                    // with the same name goes to the error list.
                    File.Copy(file, (string)this.Tag + "\\" + file.Substring(file.LastIndexOf('\\') + 1));
                }
                catch (Exception ex)
                {
                    ec.AddError(file, ex.Message);
                }
                // For 3 checked rows, the second row gives (2 * 100) / 3 = 66.
                int percent = (i + 1) * 100 / checked_items.Count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            // ShowErrorWindow moves itself to the owner's thread and shows nothing if no error was
            // added.
            ec.ShowErrorWindow();
            this.Invoke(new MethodInvoker(delegate
            {
                GlobalBuffers.working = false;
                Close();
            }));
        }
    }
}
