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
    public class MoveCheckedWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.Label label1;
        public bool cancel_clicked = false;
        private string folder;
        private System.ComponentModel.IContainer components = null;

        public MoveCheckedWindow()
        {
            InitializeComponent();
        }

        private void MoveCheckedWindow_Load(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Specify the folder where you want the checked duplicates moved to.";
            fbd.ShowNewFolderButton = true;
            if (fbd.ShowDialog() != DialogResult.OK || fbd.SelectedPath == "")
            {
                this.BeginInvoke(new MethodInvoker(Close));
                return;
            }
            folder = fbd.SelectedPath;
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
                if (i >= f1.listView1.Items.Count || f1.listView1.Items[i].IndentCount != 1 || !f1.listView1.Items[i].Checked)
                    continue;
                string file = f1.listView1.Items[i].Text;
                try
                {
                    File.Move(file, folder + "\\" + file.Substring(file.LastIndexOf('\\') + 1));
                }
                catch (Exception ex)
                {
                    ec.AddError(file, ex.Message);
                    continue;
                }
                if (i > 0 && f1.listView1.Items[i - 1].IndentCount == 0 && (i < f1.listView1.Items.Count - 1 && f1.listView1.Items[i + 1].IndentCount == 0 || i == f1.listView1.Items.Count - 1))
                {
                    f1.listView1.Items.RemoveAt(i);
                    f1.listView1.Items.RemoveAt(i - 1);
                }
                else
                    f1.listView1.Items.RemoveAt(i);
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
            this.label1.Text = "Moving the checked files...";
            // 
            // MoveCheckedWindow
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
            this.Name = "MoveCheckedWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Moving checked files...";
            this.Load += new System.EventHandler(this.MoveCheckedWindow_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
