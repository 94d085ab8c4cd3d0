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
    public class CopyingWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label label1;
        public bool cancel_clicked = false;
        private System.ComponentModel.IContainer components = null;

        public CopyingWindow()
        {
            InitializeComponent();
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
                if (f1.listView1.Items[(int)checked_items[i]].IndentCount != 1)
                    continue;
                try
                {
                    File.Copy(file, (string)this.Tag + "\\" + file.Substring(file.LastIndexOf('\\') + 1));
                }
                catch (Exception ex)
                {
                    ec.AddError(file, ex.Message);
                }
                int percent = (i + 1) * 100 / checked_items.Count;
                this.BeginInvoke(new MethodInvoker(delegate { progressBar1.Value = percent; }));
            }
            ec.ShowErrorWindow();
            this.Invoke(new MethodInvoker(delegate
            {
                GlobalBuffers.working = false;
                Close();
            }));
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
            this.label1.Text = "Copying the checked files...";
            // 
            // CopyingWindow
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
            this.Name = "CopyingWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copying checked files...";
            this.Load += new System.EventHandler(this.CopyingWindow_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
