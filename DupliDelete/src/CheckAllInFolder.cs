using System;
using System.Windows.Forms;

namespace DupliDelete
{
    /// <summary>
    /// Lists the folders of the list (GlobalBuffers.folders) with checkboxes. OK sets
    /// GlobalBuffers.folders_ok_clicked and puts the checked folders in
    /// CheckInFolder.folders_to_check; checkBox2 checks only the first matching file of each group.
    /// </summary>
    public class CheckAllInFolder : System.Windows.Forms.Form
    {
        public System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

        public CheckAllInFolder()
        {
            InitializeComponent();
        }

        private void CheckAllInFolder_Load(object sender, EventArgs e)
        {
            GlobalBuffers.folders_ok_clicked = false;
            foreach (ListViewItem folder in GlobalBuffers.folders)
                listView1.Items.Add(folder.Text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            CheckInFolder.folders_to_check.Clear();
            foreach (ListViewItem lvi in listView1.Items)
            {
                if (lvi.Checked)
                    CheckInFolder.folders_to_check.Add(lvi.Text);
            }
            GlobalBuffers.folders_ok_clicked = true;
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            GlobalBuffers.folders_ok_clicked = false;
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Location = new System.Drawing.Point(12, 12);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(400, 200);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Check the files in these folders";
            this.columnHeader1.Width = 380;
            // 
            // checkBox2
            // 
            this.checkBox2.Location = new System.Drawing.Point(12, 218);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(400, 20);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "Check only the first matching file of each group";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(236, 244);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(85, 25);
            this.button1.TabIndex = 2;
            this.button1.Text = "&OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(327, 244);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(85, 25);
            this.button2.TabIndex = 3;
            this.button2.Text = "&Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // CheckAllInFolder
            // 
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(424, 276);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckAllInFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check files in folders";
            this.Load += new System.EventHandler(this.CheckAllInFolder_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
