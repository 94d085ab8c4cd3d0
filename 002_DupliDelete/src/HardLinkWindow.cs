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
    public class HardLinkWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label label1;
        public bool cancel_clicked = false;
        public bool create_undo_list = false;
        public string undo_list_path = "";
        private System.ComponentModel.IContainer components = null;

        public HardLinkWindow()
        {
            InitializeComponent();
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

        private void button1_Click(object sender, System.EventArgs e)
        {
            cancel_clicked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(225, 105);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 23);
            this.button1.TabIndex = 7;
            this.button1.Text = "&Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(7, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(303, 99);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 42);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(288, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(6, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Replacing duplicates by hard links...";
            // 
            // HardLinkWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 130);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HardLinkWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Creating hard links...";
            this.Load += new System.EventHandler(this.HardLinkWindow_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
