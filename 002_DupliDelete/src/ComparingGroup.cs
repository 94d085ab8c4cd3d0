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
    public class ComparingGroup : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button button1;
        public bool cancel_clicked = false;

        public ComparingGroup()
        {
            InitializeComponent();
        }

        private void ComparingGroup_Load(object sender, EventArgs e)
        {
            GlobalBuffers.working = true;
            Thread t = new Thread(new ThreadStart(CompareGroups));
            t.Start();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            cancel_clicked = true;
        }

        private void CompareGroups()
        {
            Form1 f1 = (Form1)this.Owner;
            int count = f1.listView1.Items.Count;
            for (int i = 0; i < count && !cancel_clicked; i++)
            {
                if (f1.listView1.Items[i].IndentCount != 0)
                    continue;
                ArrayList files = new ArrayList();
                for (int j = i + 1; j < count && f1.listView1.Items[j].IndentCount == 1; j++)
                    files.Add(f1.listView1.Items[j].Text);
                int result = 1;
                for (int j = 1; j < files.Count; j++)
                    result = Math.Max(result, CompareFiles((string)files[0], (string)files[j]));
                f1.listView1.Items[i].group_comparison_result = result;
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
                    if (fa.Length != fb.Length)
                        return 2;
                    byte[] ba = new byte[65536], bb = new byte[65536];
                    int n;
                    while ((n = fa.Read(ba, 0, ba.Length)) > 0)
                    {
                        int m = 0;
                        while (m < n)
                        {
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
                return 3;
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Location = new System.Drawing.Point(7, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(303, 80);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 14);
            this.label1.Name = "label1";
            this.label1.Text = "Comparing the files of each group byte by byte...";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 42);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(288, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(225, 88);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(86, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "&Cancel";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ComparingGroup
            // 
            this.ClientSize = new System.Drawing.Size(317, 116);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ComparingGroup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Comparing...";
            this.Load += new System.EventHandler(this.ComparingGroup_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
