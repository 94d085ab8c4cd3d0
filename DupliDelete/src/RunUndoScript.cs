using System;
using System.IO;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Shows an undo script that Form1.ParseUndoScript has read into listView1 (its path is in
    /// Tag); Run carries it out through Form1.ExecuteUndoScript.
    /// </summary>
    public class RunUndoScript : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        public RunUndoScript()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // File.Copy refuses an existing destination, so the link that replaced each file goes
            // first, but only where its source is there to restore it.
            foreach (ListViewItem lvi in listView1.Items)
            {
                if (File.Exists(lvi.SubItems[2].Text) && File.Exists(lvi.SubItems[1].Text))
                    File.Delete(lvi.SubItems[2].Text);
            }
            try
            {
                ((Form1)this.Owner).ExecuteUndoScript((string)this.Tag);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "DupliDelete", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            foreach (ListViewItem lvi in listView1.Items)
                lvi.SubItems[3].Text = File.Exists(lvi.SubItems[2].Text) ? "Restored" : "Not restored";
            button1.Enabled = false;
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void RunUndoScript_Load(object sender, EventArgs e)
        {
            // The rows came before the window: laid out again, the list draws its column headers
            // under Mono.
            listView1.BeginUpdate();
            listView1.EndUpdate();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(560, 240);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Action";
            this.columnHeader1.Width = 60;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Source";
            this.columnHeader2.Width = 200;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Destination";
            this.columnHeader3.Width = 200;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Result";
            this.columnHeader4.Width = 90;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(396, 260);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 1;
            this.button1.Text = "&Run";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(487, 260);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 2;
            this.button2.Text = "&Close";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // RunUndoScript
            // 
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(584, 292);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunUndoScript";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Run undo script";
            this.Load += new System.EventHandler(this.RunUndoScript_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
